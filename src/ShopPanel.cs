/*
 * Runs the shop window, which has two tabs sharing one scrolling content group: a firework tab
 * that lists each saved firework and a shop tab that lists add-reward and reduce-cost upgrade
 * items by level. Init wires the button and event listeners, draws the coin, level and income
 * header, fills the firework tab and marks it pressed. Switching tabs destroys every item in the
 * content group and builds the other list. Coin-change events rerun the header refresh, and Close
 * has to undo each listener that AddListener added.
 */
using PririTo;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopPanel : UIObject
{
    public ShopPanelCom m_panel;

    /// <summary>
    /// Resource names of the item prefabs, loaded through the asset manager each time a tab is
    /// built.
    /// </summary>
    private const string SHOPFIREWORKITEMNAME = "ShopFireworkItem";
    private const string SHOPREWARDITEMNAME = "ShopRewardItem";
    private const string SHOPSPEEDITEMNAME = "ShopSpeedItem";

    /// <summary>
    /// InitShopPanel loads these prefabs and CreateItem instantiates them, so CreateItem has to run
    /// after InitShopPanel has loaded them.
    /// </summary>
    GameObject prefabAddOffline;
    GameObject prefabReduceCost;

    /// <summary>
    /// Game time at Init, which OnClickCloseBtn uses to ignore close clicks that come within 0.5 of
    /// opening.
    /// </summary>
    private float openTime;

    public override void Init()
    {
        base.Init();
        // The panel component has to be fetched first, because every later step reads its fields.
        m_panel = m_go.GetComponent<ShopPanelCom>();
        AddListener();
        InitCoinAndLevel(SaveStatic.GetCoin());
        // The firework tab is the default, so its list is built here and SetBtn(0) marks it
        // pressed.
        InitFireworkPanel();
        SetBtn(0);

        openTime = TimeScaleStatic.inst.GetGameTime();
    }

    /// <summary>
    /// Selects which tab button looks pressed: 0 for the firework tab and 1 for the shop tab, while
    /// any other value changes nothing. Each button's targetGraphic is pointed at the image left
    /// visible, so the button transition acts on the image the player sees.
    /// </summary>
    void SetBtn(int n)
    {
        if (n == 0)
        {
            m_panel.FireworkBtn.targetGraphic = m_panel.FireworkPressed;
            m_panel.FireworkPressed.gameObject.SetActive(true);
            m_panel.FireworkDefault.gameObject.SetActive(false);

            m_panel.ShopBtn.targetGraphic = m_panel.ShopDefault;
            m_panel.ShopPressed.gameObject.SetActive(false);
            m_panel.ShopDefault.gameObject.SetActive(true);
        }
        else if (n==1)
        {
            m_panel.FireworkBtn.targetGraphic = m_panel.FireworkDefault;
            m_panel.FireworkPressed.gameObject.SetActive(false);
            m_panel.FireworkDefault.gameObject.SetActive(true);

            m_panel.ShopBtn.targetGraphic = m_panel.ShopPressed;
            m_panel.ShopPressed.gameObject.SetActive(true);
            m_panel.ShopDefault.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The value in fromCoin is where the coin text animation starts and the saved coin count is
    /// where it ends.
    /// </summary>
    void InitCoinAndLevel(long fromCoin)
    {
        // Coin, level text, experience bar and income text are all reread from the save data on
        // each call, so OnChangeCoin only needs to pass the old coin value.
        CoinTextController.Inst.SetTextAnim(m_panel.CoinText, fromCoin, SaveStatic.GetCoin());
        m_panel.LevelText.text = SaveStatic.GetLevel().ToString();
        // The bar fill is the ratio of the two experience values as SaveStatic returns them.
        m_panel.LevelSlider.value = SaveStatic.GetOwnExperience() / SaveStatic.GetTotalExperience();
        m_panel.CoinPerMinText.text = StringUtils.GetNumStr(GameStatic.CoinPerMin) + "/s";
    }

    private void InitFireworkPanel()
    {
        List<Firework> fireworkList = SaveStatic.GetFireWorkList();
        // One prefab is loaded and cloned once per saved firework, in list order; an empty list
        // leaves the content group empty.
        GameObject go = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, SHOPFIREWORKITEMNAME);
        for (int i = 0; i < fireworkList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(go);
            item.transform.SetParent(m_panel.ShopContentGroup);
            item.Reset();

            ShopFireworkItemCom shopFireworkItemCom = item.GetMissingComponent<ShopFireworkItemCom>();
            shopFireworkItemCom.Init(fireworkList[i]);
            // Each item gets ShowEnoughSpaceRemind as its callback for showing the remind message.
            shopFireworkItemCom.ShowEnoughSpaceRemindCb = ShowEnoughSpaceRemind;
        }
    }

    private void InitShopPanel()
    {
        prefabAddOffline = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, SHOPREWARDITEMNAME);
        prefabReduceCost = Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, SHOPSPEEDITEMNAME);

        // The array lengths give the number of levels for each upgrade type, and the saved level
        // values are used as indexes into them.
        int[] rdArray = SaveStatic.GetAddOfflineShopAdArray();
        int[] rcArray = SaveStatic.GetReduceCostShopAdArray();

        int rdIndex = SaveStatic.GetAddOfflineShopLv();
        int rcIndex = SaveStatic.GetReduceCostShopLv();
        // Items are created in this order: the current-index item of each type, then lower
        // indexes, then higher ones, and an index equal to the array length skips the current
        // item. For example, rdIndex 2 with five AddReward levels creates indexes 2, 0, 1, 3, 4,
        // which show as levels 3, 1, 2, 4, 5, with the ReduceCost items placed at each phase.
        if (rdIndex < rdArray.Length)
            CreateItem(ShopTotalItemType.AddReward, rdIndex);
        if (rcIndex < rcArray.Length)
            CreateItem(ShopTotalItemType.ReduceCost, rcIndex);
        for (int i = 0; i < rdIndex; i++)
        {
            CreateItem(ShopTotalItemType.AddReward, i);
        }
        for (int i = 0; i < rcIndex; i++)
        {
            CreateItem(ShopTotalItemType.ReduceCost, i);
        }
        for (int i = rdIndex + 1; i < rdArray.Length; i++)
        {
            CreateItem(ShopTotalItemType.AddReward, i);
        }
        for (int i = rcIndex + 1; i < rcArray.Length; i++)
        {
            CreateItem(ShopTotalItemType.ReduceCost, i);
        }
    }

    /// <summary>
    /// Clones the prefab for the given type into the content group and initializes it with a
    /// 1-based level, so index 0 shows as level 1; any type other than AddReward or ReduceCost
    /// creates nothing.
    /// </summary>
    private void CreateItem(ShopTotalItemType sType, int lv)
    {
        if (sType == ShopTotalItemType.AddReward)
        {
            var g = GameObject.Instantiate(prefabAddOffline);
            g.transform.SetParent(m_panel.ShopContentGroup);
            g.Reset();
            ShopTotalItemCom shopTotalItemCom = g.GetComponent<ShopTotalItemCom>();
            shopTotalItemCom.Init(ShopTotalItemType.AddReward, lv + 1);
        }
        else if (sType == ShopTotalItemType.ReduceCost)
        {
            var g = GameObject.Instantiate(prefabReduceCost);
            g.transform.SetParent(m_panel.ShopContentGroup);
            g.Reset();
            ShopTotalItemCom shopTotalItemCom = g.GetComponent<ShopTotalItemCom>();
            shopTotalItemCom.Init(ShopTotalItemType.ReduceCost, lv + 1);
        }
    }

    /// <summary>
    /// Shows the remind banner with text s and restarts both of its tweens, so repeated calls
    /// replay the animation from the start.
    /// </summary>
    public void ShowEnoughSpaceRemind(string s)
    {
        m_panel.EnoughSpaceRemind.gameObject.SetActive(true);
        m_panel.RemindImgAnim.DORestart();
        m_panel.RemindTextAnim.DORestart();
        m_panel.RemindText.text = s;
    }
    #region Listener
    /// <summary>
    /// Each listener added here has a matching removal in CloseListener, so adding one without the
    /// other leaves a handler attached after the panel closes.
    /// </summary>
    void AddListener()
    {
        m_panel.FireworkBtn.onClick.AddListener(OnClickFirework);
        m_panel.ShopBtn.onClick.AddListener(OnClickShop);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);

        EvtDispatcher.AddListener(Events.OnChangeCoin, OnChangeCoin);
        EvtDispatcher.AddListener(Events.OnCloseShowOtherPanel, OnCloseShowOtherPanel);
    }

    /// <summary>
    /// Switches the content to the shop tab exactly as a click on the shop button does, including
    /// the button sound.
    /// </summary>
    private void OnCloseShowOtherPanel(object[] args)
    {
        OnClickShop();
    }

    private void OnChangeCoin(object[] args)
    {
        // The first event argument has to be a boxed long, because unboxing any other numeric type
        // throws InvalidCastException. The header then animates from this value to the saved coin
        // count.
        long coin = (long)args[0];
        InitCoinAndLevel(coin);
    }

    private void OnClickCloseBtn()
    {
        // Ignores clicks that come within 0.5 game-time units of Init.
        if (TimeScaleStatic.inst.GetGameTime() - openTime < 0.5f)
            return;

        Mgr.audioMgr.PlayBackwards();
        Mgr.uiMgr.Close<ShopPanel>();
    }

    void CloseListener()
    {
        m_panel.FireworkBtn.onClick.RemoveListener(OnClickFirework);
        m_panel.ShopBtn.onClick.RemoveListener(OnClickShop);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);

        EvtDispatcher.RemoveListener(Events.OnChangeCoin, OnChangeCoin);
        EvtDispatcher.RemoveListener(Events.OnCloseShowOtherPanel, OnCloseShowOtherPanel);
    }

    void OnClickFirework()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every child is visited. SetActive(false) hides each child at once, so the old
        // and new lists never show together.
        for (int i = 0; i < m_panel.ShopContentGroup.childCount; i++)
        {
            Transform t = m_panel.ShopContentGroup.GetChild(i);
            t.gameObject.SetActive(false);
            GameObject.Destroy(t.gameObject);
        }
        InitFireworkPanel();
        SetBtn(0);

        Mgr.audioMgr.PlayButtonPress();
    }

    void OnClickShop()
    {
        // This is the same teardown as OnClickFirework, after which the shop list is rebuilt from
        // the current saved levels.
        for (int i = 0; i < m_panel.ShopContentGroup.childCount; i++)
        {
            Transform t = m_panel.ShopContentGroup.GetChild(i);
            t.gameObject.SetActive(false);
            GameObject.Destroy(t.gameObject);
        }
        InitShopPanel();
        SetBtn(1);

        Mgr.audioMgr.PlayButtonPress();
    }
    #endregion

    public override void Close()
    {

        CloseListener();

        // InitCoinAndLevel handed the coin text to CoinTextController, so it is taken back here
        // before base.Close runs.
        CoinTextController.Inst.RemoveText(m_panel.CoinText);

        base.Close();
    }
}
