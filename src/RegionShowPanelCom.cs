/*
 * Looks up the region screen's scroll view, close button, top-bar widgets, next-region buy button
 * and reminder pieces by child path in Awake. The reminder node and its Text child each supply
 * both a component and a tween.
 */
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class RegionShowPanelCom : MonoBehaviour
{
    //最上层引用
    public Image BgImg;
    public ScrollRect RegionAreaSRct;
    public Button CloseBtn;

    public Text CoinText;
    public Text LevelText;
    public Slider LevelSlider;
    public Text CoinPerMinText;

    public Button ItemNextBtn;

    public Transform EnoughSpaceRemind;
    public Text EnoughSpaceRemindText;
    [SerializeField]
    public DG.Tweening.DOTweenAnimation RemindImgAnim;//弹停
    [SerializeField]
    public DG.Tweening.DOTweenAnimation RemindTextAnim;//淡出

    private void Awake()
    {
        BgImg = transform.Find("Bg").GetComponent<Image>();
        RegionAreaSRct = transform.Find("Middle/RegionArea").GetComponent<ScrollRect>();
        CloseBtn = transform.Find("Middle/CloseBtn").GetComponent<Button>();

        CoinText = transform.Find("Up/Coin/Bg/CoinTxt").GetComponent<Text>();
        LevelText = transform.Find("Up/Level/LvText").GetComponent<Text>();
        LevelSlider = transform.Find("Up/Level/LvSlider").GetComponent<Slider>();
        CoinPerMinText = transform.Find("Up/CoinPerMin/Bg/CoinPerMinText").GetComponent<Text>();
        // The buy button sits deep inside the scroll view content, so this path breaks if that
        // content's hierarchy changes.
        ItemNextBtn = transform.Find("Middle/RegionArea/RegionGroup/ItemNext/Buy").GetComponent<Button>();

        EnoughSpaceRemind = transform.Find("Middle/EnoughSpaceRemind");
        EnoughSpaceRemindText = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<Text>();
        // RemindImgAnim and RemindTextAnim are the DOTweenAnimation components that
        // RegionShowPanel restarts on each next-region click.
        RemindImgAnim = transform.Find("Middle/EnoughSpaceRemind").GetComponent<DG.Tweening.DOTweenAnimation>();
        RemindTextAnim = transform.Find("Middle/EnoughSpaceRemind/Text").GetComponent<DG.Tweening.DOTweenAnimation>();
    }
}
