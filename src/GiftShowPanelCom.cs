/*
 * Caches the message text, the confirm button, the reward icon and four background images in Awake
 * by child path. GiftShowPanel writes the icon sprite and message text and listens to the confirm
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftShowPanelCom : MonoBehaviour 
{
    public Image BgImg;
    public Text MessageTxt;
    public Button EnsureBtn;
    public Image Bg1Img;
    public Image Bg2Img;
    public Image Bg3Img;
    public Image LevelGoodImg;

    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();
        MessageTxt = transform.Find("Middle/Message").GetComponent<Text>();
        EnsureBtn = transform.Find("Down/EnsureBtn").GetComponent<Button>();
        Bg1Img = transform.Find("Middle/Level/Bg1").GetComponent<Image>();
        Bg2Img = transform.Find("Middle/Level/Bg2").GetComponent<Image>();
        Bg3Img = transform.Find("Middle/Level/Bg3").GetComponent<Image>();
        LevelGoodImg = transform.Find("Middle/Level/LevelImg/LevelGoodImg").GetComponent<Image>();
    }
}
