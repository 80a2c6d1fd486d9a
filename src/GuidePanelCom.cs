/*
 * Holds the guide panel's scene references for GuidePanel, filling every field in Awake by looking
 * up children under fixed hierarchy paths relative to this object. The Bg child supplies three
 * components at once: the Guide highlight controller, the Button whose clicks GuidePanel judges,
 * and the Image whose colour it fades.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuidePanelCom : MonoBehaviour
{
    /// <summary>
    /// These fields are public so GuidePanel can read them. Any values set in the Inspector are
    /// overwritten by Awake.
    /// </summary>
    public Image BgImg;
    public Transform GuideShop;
    public Transform GuideGroup, GuideShopTalk, Pet;
    public Button StepContinueBtn;
    public Guide GuideController;

    public Transform Guide1;
    public Transform Guide2;
    public Transform Guide3;
    public Transform Guide4;
    public Transform Guide5;
    public Transform Guide6;
    public Transform Guide7;
    public Transform Guide8;
    public Transform Guide9;
    public Transform Guide11;
    public Transform Guide12;
    public Transform Guide13;
    public Transform Guide14;
    public Transform Guide15;
    public Transform Guide17;
    public Transform Guide18;
    public Transform Guide19;
    public Transform Guide20;
    public Transform Guide21;
    /// <summary>
    /// Transform.Find returns null for a path that does not exist. A missing Bg therefore makes the
    /// GetComponent calls throw, while a missing GuideN leaves that field null until GuidePanel
    /// uses it. Renaming or moving a child means changing its path here.
    /// </summary>
    void Awake()
    {
        GuideController = transform.Find("Bg").GetComponent<Guide>();
        StepContinueBtn = transform.Find("Bg").GetComponent<Button>();
        BgImg = transform.Find("Bg").GetComponent<Image>();

        Guide1 = transform.Find("Middle/GuideGroup/Guide1");
        Guide2 = transform.Find("Middle/GuideGroup/Guide2");
        Guide3 = transform.Find("Middle/GuideGroup/Guide3");
        Guide4 = transform.Find("Middle/GuideGroup/Guide4");
        Guide5 = transform.Find("Middle/GuideGroup/Guide5");
        Guide6 = transform.Find("Middle/GuideGroup/Guide6");
        Guide7 = transform.Find("Middle/GuideGroup/Guide7");
        Guide8 = transform.Find("Middle/GuideGroup/Guide8");
        Guide9 = transform.Find("Middle/GuideGroup/Guide9");
        Guide11 = transform.Find("Middle/GuideGroup/Guide11");
        Guide12 = transform.Find("Middle/GuideGroup/Guide12");
        Guide13 = transform.Find("Middle/GuideGroup/Guide13");
        Guide14 = transform.Find("Middle/GuideGroup/Guide14");
        Guide15 = transform.Find("Middle/GuideGroup/Guide15");
        Guide17 = transform.Find("Middle/GuideGroup/Guide17");
        Guide18 = transform.Find("Middle/GuideGroup/Guide18");
        Guide19 = transform.Find("Middle/GuideGroup/Guide19");
        Guide20 = transform.Find("Middle/GuideGroup/Guide20");
        Guide21 = transform.Find("Middle/GuideGroup/Guide21");

        GuideGroup = transform.Find("Middle/GuideGroup");
        Pet = transform.Find("Middle/Pet");

        GuideShop = transform.Find("Middle/GuideGroup/GuideShop");
        GuideShopTalk = transform.Find("Middle/GuideGroup/GuideShopTalk");

    }
}
