/*
 * Shows one level of an ad-funded shop upgrade, either the earnings boost or the cost discount.
 * Init reads this level's ad count and the upgrade's percentage from SaveStatic. ShowAdNum
 * compares the level with the owned upgrade level to show the got, progress or locked child. Each
 * watched reward ad adds one to the level's count. When the count reaches
 * SaveStatic.GetShopNeedAd, the shop level rises and ShopOtherShowPanel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTotalItemCom : MonoBehaviour
{
    public Button buyBtn;
    public Text buyBtnText;
    public Text buyBtnResultText;
    private ShopTotalItemType shopTotalItemType;

    public Transform get;
    public Transform lockTrans;
    public Transform unLockTrans;
    public Text fireworkText;
    private float lastCheckADTime;
    
    /// <summary>
    /// One-based level this row stands for; the count arrays and GetShopNeedAd are indexed with
    /// level - 1.
    /// </summary>
    private int level;

    /// <summary>
    /// Per-level ad counts read at Init, used for the progress text and the level-up check.
    /// </summary>
    private int[] addOfflineShopAdArray;

    private int[] reduceCostShopAdArray;

    public Image ItemImg;
    public Text fireworkName;


    private void Awake()
    {
        buyBtn.onClick.AddListener(OnClickBuyBtn);
        get.gameObject.SetActive(false);
        lockTrans.gameObject.SetActive(false);
        unLockTrans.gameObject.SetActive(false);
    }

    public void Init(ShopTotalItemType s, int l)
    {
        shopTotalItemType = s;
        level = l;
        lastCheckADTime = TimeScaleStatic.inst.GetGameTime();

        switch (shopTotalItemType)
        {
            case ShopTotalItemType.AddReward:
                addOfflineShopAdArray = SaveStatic.GetAddOfflineShopAdArray();
                // Shows watched ads over needed ads for this level, for example 1/3.
                buyBtnText.text = addOfflineShopAdArray[this.level - 1] + "/" +
                                  SaveStatic.GetShopNeedAd(this.level - 1);
                float addReward = SaveStatic.GetAddOfflineShopResult(level);
                // A fraction such as 0.05 becomes 5 followed by %.
                buyBtnResultText.text = "All earnings up" + ((addReward * 100).ToString("0")) + "%";
                ItemImg.overrideSprite = ShopOthersModel.inst.prefabAddOfflineImg[this.level - 1];
                fireworkName.text = "Earnings(Lv." + this.level + ")";
                break;
            case ShopTotalItemType.ReduceCost:
                reduceCostShopAdArray = SaveStatic.GetReduceCostShopAdArray();
                buyBtnText.text = reduceCostShopAdArray[this.level - 1] + "/" +
                                  SaveStatic.GetShopNeedAd(this.level - 1);
                float cost = SaveStatic.GetReduceCostShopResult(level);
                buyBtnResultText.text = "All cost down" + ((cost * 100).ToString("0")) + "%";
                ItemImg.overrideSprite = ShopOthersModel.inst.prefabReduceCostImg[this.level - 1];
                fireworkText.text = (cost * 100).ToString("0") + "% off";
                fireworkName.text = "Discount(Lv." + this.level + ")";
                break;
            default:
                break;
        }

        ShowAdNum();
    }

    private void ShowAdNum()
    {
        // The level being worked on is one past the owned shop level. For example, owned level 2
        // makes 3 current: rows 1 and 2 show got, row 3 shows progress, and rows 4 and up show
        // locked.
        int curLevel = 0;
        switch (shopTotalItemType)
        {
            case ShopTotalItemType.AddReward:
                curLevel = SaveStatic.GetAddOfflineShopLv() + 1;
                break;
            case ShopTotalItemType.ReduceCost:
                curLevel = SaveStatic.GetReduceCostShopLv() + 1;
                break;
        }

        if (level < curLevel)
        {
            //解锁get
            get.gameObject.SetActive(true);
            lockTrans.gameObject.SetActive(false);
            unLockTrans.gameObject.SetActive(false);
        }
        else if (curLevel == level)
        {
            //显示数量
            get.gameObject.SetActive(false);
            lockTrans.gameObject.SetActive(false);
            unLockTrans.gameObject.SetActive(true);
        }
        else
        {
            get.gameObject.SetActive(false);
            lockTrans.gameObject.SetActive(true);
            unLockTrans.gameObject.SetActive(false);
        }
    }

    private void OnClickBuyBtn()
    {
        Mgr.audioMgr.PlayButtonPress();
        switch (shopTotalItemType)
        {
            case ShopTotalItemType.AddReward:
                if (Mgr.adMgr.IsRADReady())
                {
                    Mgr.adMgr.ShowRAD(flag =>
                        {
                            Mgr.analyMgr.Event("AdOthersAddReward");
                            // Logs the shop level before it is raised below.
                            Mgr.analyMgr.Event("OthersAddRewardLevel", SaveStatic.GetAddOfflineShopLv() + "", false);

                            // Counts this ad toward the row's level, then raises
                            // Events.OnCloseShowOtherPanel before the level-up check.
                            SaveStatic.AddAddOfflineShopAdArray(level-1);
                            
                            EvtDispatcher.Trigger(Events.OnCloseShowOtherPanel);
                            // The level rises only when the count for this level reaches the
                            // number of ads it needs.
                            if (addOfflineShopAdArray[level-1] >= SaveStatic.GetShopNeedAd(level-1))
                            {
                                SaveStatic.AddAddOfflineShopLv();
                                var shopOtherShowPanel = Mgr.uiMgr.Add<ShopOtherShowPanel>();
                                shopOtherShowPanel.ShowReward(shopTotalItemType);
                            }
                        }, Const.BUYTOTALREVENUEUP_REWARD_EVT);
                }

                break;
            case ShopTotalItemType.ReduceCost:
                if (Mgr.adMgr.IsRADReady())
                {
                    // Same flow as the earnings boost, using the reduce-cost count and level.
                    Mgr.adMgr.ShowRAD(flag =>
                        {
                            Mgr.analyMgr.Event("AdOthersReduceCost");
                            Mgr.analyMgr.Event("OthersReduceCostLevel", SaveStatic.GetReduceCostShopLv() + "", false);

                            SaveStatic.AddReduceCostShopAdArray(level-1);

                            EvtDispatcher.Trigger(Events.OnCloseShowOtherPanel);
                            if (reduceCostShopAdArray[level-1] >= SaveStatic.GetShopNeedAd(level-1))
                            {
                                SaveStatic.AddReduceCostShopLv();
                                var shopOtherShowPanel = Mgr.uiMgr.Add<ShopOtherShowPanel>();
                                shopOtherShowPanel.ShowReward(shopTotalItemType);
                            }
                        }, Const.BUYTOTALREVENUEUP_REWARD_EVT);
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Polls every 0.5 s of game time so the button is clickable only while a reward ad is ready,
    /// whatever state the row shows.
    /// </summary>
    private void Update()
    {
        if (TimeScaleStatic.inst.GetGameTime() - lastCheckADTime > 0.5f)
        {
            lastCheckADTime = TimeScaleStatic.inst.GetGameTime();
            buyBtn.interactable = Mgr.adMgr.IsRADReady();
        }
    }

    private void OnDestroy()
    {
        buyBtn.onClick.RemoveListener(OnClickBuyBtn);
    }
}
