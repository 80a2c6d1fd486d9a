/*
 * Finds the shop result panel's image, message text and confirm button by fixed child paths in
 * Awake, replacing any values set in the inspector.
 */
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class ShopOtherShowPanelCom : MonoBehaviour
{
    //最上层引用
    public Image ShopOtherShowImg;
    public Text ShopOtherShowMessage;
    public Button ShopOtherShowBtn;

    private void Awake()
    {
        ShopOtherShowImg = transform.Find("Middle/Level/LevelImg/LevelGoodImg").GetComponent<Image>();
        ShopOtherShowMessage = transform.Find("Middle/Message").GetComponent<Text>();
        ShopOtherShowBtn = transform.Find("Down/EnsureBtn").GetComponent<Button>();
    }
}
