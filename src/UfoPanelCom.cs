/*
 * Looks up the UFO window's background, image and two buttons by fixed child paths on wake, for
 * UfoPanel to use; each path has to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class UfoPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image GameObjectImg;
    public Button WatchVideoBtn;
    public Button CloseBtn;

    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();

        GameObjectImg = transform.Find("Middle/GameObject").GetComponent<Image>();
        WatchVideoBtn = transform.Find("Middle/ShowObj/WatchVideoBtn").GetComponent<Button>();
        CloseBtn = transform.Find("Down/CloseBtn").GetComponent<Button>();
    }
}
