/*
 * Caches the main game screen's widgets by looking up fixed child paths under its own transform
 * when Awake runs, so other code can use the public fields without wiring them by hand. The fields
 * come from three branches of the hierarchy: "Up" (coins, level, buffs, ad and gift buttons),
 * "Middle" (item slots, background lights, effects, recycle area and reminder) and "Bottom" (buy,
 * upgrade, next-area and speed-up buttons). Awake assigns every field, so any value set in the
 * inspector is replaced by the lookup result.
 */
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class MainPanelCom : MonoBehaviour
{
    //最上层引用
    public Transform EmptyItemGroup;
    public Transform EmptyItemLine1;
    public Transform EmptyItemLine2;//上面的空位图标层
    public Transform ItemGroup;//上面的道具层
    public Transform LauncherItemGroup;
    public Transform EffectGroup;

    public Button BuyBtn;//购买发射
    public Image BuyBtnImg;
    public Text BuyBtnTxt;//购买发射按钮的文字
    public Button UpgradeBtn;//升级
    public Button NextAreaBtn;

    public Text CoinTxt;
    public Text LevelTxt;//左上角货币与等级信息
    public Transform LevelTrans;
    public Slider LevelSlider;

    public Transform CreateEffectPos;//烟花创建地点
    public Transform WindowLightGroupBehind;//后景窗户灯组
    public Transform WindowLightGroupFront;//前景窗户灯组
    public Image BgLight;//后景光底板
    public Image BgLightTower;//烟花塔后面
    public Transform Up;
    public Transform Middle;

    public Transform RecycleTrans;
    public RectTransform RecycleImg;//回收按钮
    public Button SpeedUpBtn;//加速按钮
    public Transform SpeedUpBuff;//加速Buff
    public Transform AddRevenueBuff;//加收益Buff
    [SerializeField]
    public Text AddRevenueBuffText;//加收益Buff的文本
    public Transform SpeedUpAnimTrans;//加速Buff动画位置
    public Transform AddRevenueAnimTrans;//加收益Buff动画位置
    public Transform EnoughSpaceRemind;//空间不足提醒
    [SerializeField]
    public DG.Tweening.DOTweenAnimation RemindImgAnim;//弹停
    [SerializeField]
    public DG.Tweening.DOTweenAnimation RemindTextAnim;//淡出
    [SerializeField]
    public Text RemindText;

    public Transform StopItemGroup;
    public Transform BgBehindLight;
    public Transform GroundLight;
    public Transform RemoveNewestFirework;//去除最新的烟花
    public Button AdPackageBtn;//广告礼包按钮
    public Button GiftBtn;//礼物按钮
    public Button Test;//测试按钮

    public Text CoinPerMinText;

    /// <summary>
    /// Paths are relative to this object. Transform.Find returns null for a missing child. A
    /// renamed child therefore leaves a plain Transform field null without warning, while every
    /// line that chains GetComponent throws a NullReferenceException here in Awake.
    /// </summary>
    private void Awake()
    {
        Up = transform.Find("Up");
        Middle = transform.Find("Middle");
        EmptyItemGroup = transform.Find("Middle/EmptyItemGroup");
        EmptyItemLine1 = transform.Find("Middle/EmptyItemGroup/Line1");
        EmptyItemLine2 = transform.Find("Middle/EmptyItemGroup/Line2");
        ItemGroup = transform.Find("Middle/ItemGroup");
        LauncherItemGroup = transform.Find("Middle/LauncherItemGroup");
        EffectGroup = transform.Find("Middle/BgGroup/EffectGroup");
        // BuyBtnImg and BuyBtnTxt are children of BuyBtn, so callers can change the buy button's
        // icon and label separately from its click handling.
        BuyBtn = transform.Find("Bottom/BuyBtn").GetComponent<Button>();
        BuyBtnImg = transform.Find("Bottom/BuyBtn/BuyImg").GetComponent<Image>();
        BuyBtnTxt = transform.Find("Bottom/BuyBtn/BuyTxt").GetComponent<Text>();
        UpgradeBtn = transform.Find("Bottom/UpgradeBtn").GetComponent<Button>();
        NextAreaBtn = transform.Find("Bottom/NextAreaBtn").GetComponent<Button>();

        // The top-bar paths Up/Coin/Bg/CoinTxt, Up/Level/LvText and Up/Level/LvSlider are the same
        // ones OfflinePanelCom and RegionShowPanelCom use, so all three screens read one shared
        // top-bar layout.
        CoinTxt = transform.Find("Up/Coin/Bg/CoinTxt").GetComponent<Text>();
        LevelTxt = transform.Find("Up/Level/LvText").GetComponent<Text>();
        LevelTrans = transform.Find("Up/Level/LvImg");
        LevelSlider = transform.Find("Up/Level/LvSlider").GetComponent<Slider>();
        CreateEffectPos = transform.Find("Middle/BgGroup/EffectGroup/CreateEffectPos");
        WindowLightGroupFront = transform.Find("Middle/BgGroup/WindowLightGroupFront");
        WindowLightGroupBehind = transform.Find("Middle/BgGroup/WindowLightGroupBehind");
        BgLight = transform.Find("Middle/BgGroup/BgLight").GetComponent<Image>();
        BgLightTower = transform.Find("Middle/BgGroup/BgLightTower").GetComponent<Image>();
        // GetComponent<Transform> on a Transform returns that same Transform, so RecycleTrans is
        // simply the found child.
        RecycleTrans = transform.Find("Middle/RecycleTrans").GetComponent<Transform>();
        // RecycleImg is fetched as a RectTransform, not an Image, so callers get its rect and
        // anchors rather than its graphic.
        RecycleImg = transform.Find("Middle/RecycleTrans/RecycleImg").GetComponent<RectTransform>();
        SpeedUpBtn = transform.Find("Bottom/SpeedUpBtn").GetComponent<Button>();
        SpeedUpBuff = transform.Find("Up/BuffGroup/SpeedUpBuff");
        AddRevenueBuff = transform.Find("Up/BuffGroup/AddRevenueBuff");
        // The revenue buff text sits under the AddRevenue node, which is also assigned to
        // AddRevenueAnimTrans below, so animating that node moves the text with it.
        AddRevenueBuffText = transform.Find("Up/BuffGroup/AddRevenueBuff/AddRevenue/Text").GetComponent<Text>();
        SpeedUpAnimTrans = transform.Find("Up/BuffGroup/SpeedUpBuff/Speed");
        AddRevenueAnimTrans = transform.Find("Up/BuffGroup/AddRevenueBuff/AddRevenue");
        EnoughSpaceRemind = transform.Find("Middle/EnoughSpaceRemind");
        // The EnoughSpaceRemind node supplies both the Transform above and the DOTweenAnimation
        // for the image. Its Text child supplies a second DOTweenAnimation and the Text itself.
        // RegionShowPanel drives the same pair by activating the node and calling DORestart on
        // both.
        RemindImgAnim = transform.Find("Middle/EnoughSpaceRemind").GetComponent<DG.Tweening.DOTweenAnimation>();
        RemindTextAnim = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<DG.Tweening.DOTweenAnimation>();
        RemindText = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<Text>();
        StopItemGroup = transform.Find("Middle/StopItemGroup");
        BgBehindLight = transform.Find("Middle/BgGroup/BgBehindLight");
        GroundLight = transform.Find("Middle/BgGroup/GroundLight");
        RemoveNewestFirework = transform.Find("Middle/RemoveNewestFirework");
        AdPackageBtn = transform.Find("Up/AdPackageBtn").GetComponent<Button>();
        GiftBtn = transform.Find("Up/GiftBtn").GetComponent<Button>();

        // Up/Test must exist even though the button is hidden right after. A missing node throws
        // here.
        Test = transform.Find("Up/Test").GetComponent<Button>();


        // This is the only SetActive call in Awake, so every other looked-up object keeps the
        // active state it has in the prefab.
        Test.gameObject.SetActive(false);

        // The coins-per-minute label uses the same path as in the other two panel components. Both
        // panels that write to it append "/s" to the value.
        CoinPerMinText = transform.Find("Up/CoinPerMin/Bg/CoinPerMinText").GetComponent<Text>();
    }
}
