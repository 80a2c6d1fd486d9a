/*
 * Looks up the offline reward panel's close and video buttons, reward amount text and top-bar
 * coin, level and rate widgets by child path in Awake. Fields not assigned there keep whatever the
 * inspector set, or stay null.
 */
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class OfflinePanelCom : MonoBehaviour
{
    //最上层引用
    public Image GameObjectImg;
    public Button CloseBtn;//关闭按钮
    public Text SubTitleTxt;//副标题

    public Text MoneyText;
    public Button WatchVideoBtn;//看广告
    public Image BgImg;//渐变背景

    public Slider LvSliderSld;//滑条进度
    public Image LvImg;//等级图片
    public Text LvTextTxt;//等级文字
    public Text CoinTxt;//金币

    public Image BackgroundImg;//顶部条条背景
    public Image FillImg;//里面进度的颜色
    public Text CoinText;
    public Text LevelText;
    public Slider LevelSlider;

    public Text CoinPerMinText;

    private void Awake()
    {
        GameObjectImg = transform.Find("Middle/GameObject").GetComponent<Image>();
        CloseBtn = transform.Find("Middle/CloseBtn").GetComponent<Button>();
        SubTitleTxt = transform.Find("Middle/SubTitle").GetComponent<Text>();
        MoneyText = transform.Find("Middle/MoneyText").GetComponent<Text>();
        WatchVideoBtn = transform.Find("Middle/WatchVideoBtn").GetComponent<Button>();

        // These top-bar paths match MainPanelCom and RegionShowPanelCom. A missing node throws in
        // Awake because GetComponent is chained on the Find result.
        CoinText = transform.Find("Up/Coin/Bg/CoinTxt").GetComponent<Text>();
        LevelText = transform.Find("Up/Level/LvText").GetComponent<Text>();
        LevelSlider = transform.Find("Up/Level/LvSlider").GetComponent<Slider>();
        CoinPerMinText = transform.Find("Up/CoinPerMin/Bg/CoinPerMinText").GetComponent<Text>();
    }
}
