/*
 * Holds references to the shop window's images, buttons, texts, slider and remind tweens, which
 * Awake looks up by fixed child paths so that ShopPanel can use them as fields. The paths have to
 * match the prefab hierarchy: a missing path makes transform.Find return null, and the
 * GetComponent call that follows then throws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image ShopAreaImg;
    public Image ViewportImg;
    public Transform ShopContentGroup;
    public Button FireworkBtn;
    public Button ShopBtn;
    public Button CloseBtn;
    public Text CoinText;
    public Text LevelText;
    public Slider LevelSlider;
    public Text CoinPerMinText;
    public Image FireworkDefault;
    public Image FireworkPressed;
    public Image ShopDefault;
    public Image ShopPressed;
    public Transform EnoughSpaceRemind;
    public DOTweenAnimation RemindImgAnim;
    public DOTweenAnimation RemindTextAnim;
    public Text RemindText;
    private void Awake()
    {
        // Every field is assigned here, so values set in the Inspector are overwritten when Awake
        // runs.
        BgImg = transform.Find("Bg").GetComponent<Image>();

        ShopAreaImg = transform.Find("Middle/ShopArea").GetComponent<Image>();
        ViewportImg = transform.Find("Middle/ShopArea/Viewport").GetComponent<Image>();
        ShopContentGroup = transform.Find("Middle/ShopArea/Viewport/Content");

        FireworkBtn = transform.Find("Middle/TypeGroup/Firework/FireworkBtn").GetComponent<Button>();
        ShopBtn = transform.Find("Middle/TypeGroup/Shop/ShopBtn").GetComponent<Button>();
        CloseBtn = transform.Find("Middle/CloseBtn").GetComponent<Button>();

        CoinText = transform.Find("Up/Coin/Bg/CoinTxt").GetComponent<Text>();
        LevelText = transform.Find("Up/Level/LvText").GetComponent<Text>();
        LevelSlider = transform.Find("Up/Level/LvSlider").GetComponent<Slider>();
        CoinPerMinText = transform.Find("Up/CoinPerMin/Bg/CoinPerMinText").GetComponent<Text>();

        // Each tab button holds a default and a pressed image as children, and ShopPanel.SetBtn
        // shows one image from each pair.
        FireworkDefault = transform.Find("Middle/TypeGroup/Firework/FireworkBtn/FireworkDefault").GetComponent<Image>();
        FireworkPressed = transform.Find("Middle/TypeGroup/Firework/FireworkBtn/FireworkPressed").GetComponent<Image>();
        ShopDefault = transform.Find("Middle/TypeGroup/Shop/ShopBtn/ShopDefault").GetComponent<Image>();
        ShopPressed = transform.Find("Middle/TypeGroup/Shop/ShopBtn/ShopPressed").GetComponent<Image>();

        // The EnoughSpaceRemind node and its Text child each supply two fields: the node gives its
        // transform and tween, and the child gives its tween and Text.
        EnoughSpaceRemind = transform.Find("Middle/EnoughSpaceRemind");
        RemindImgAnim = transform.Find("Middle/EnoughSpaceRemind").GetComponent<DOTweenAnimation>();
        RemindTextAnim = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<DOTweenAnimation>();
        RemindText = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<Text>();
    }

}
