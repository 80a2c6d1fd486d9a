using UnityEngine;
using UnityEngine.UI;

public class GiftPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image ShowObjImg;
    public Button CloseBtn;
    public Transform GiftPlate;
    public Button WatchVideoBtn;
    public GiftPanelLightGroupControlCom giftPanelLightGroupControlCom;

    /// <summary>
    /// GiftPlate is kept as a bare Transform. The others need their components present on the named
    /// children.
    /// </summary>
    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();
        ShowObjImg = transform.Find("Middle/ShowObj").GetComponent<Image>();
        CloseBtn = transform.Find("Down/CloseBtn").GetComponent<Button>();
        GiftPlate = transform.Find("Middle/ShowObj/Gift/GiftPlate");
        WatchVideoBtn = transform.Find("Middle/ShowObj/WatchVideoBtn").GetComponent<Button>();
        giftPanelLightGroupControlCom = transform.Find("Middle/ShowObj/Gift/LightGroup").GetComponent<GiftPanelLightGroupControlCom>();
    }
}
