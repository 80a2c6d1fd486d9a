/*
 * Runs the main game screen: the level bar, coin display, buy button for the current firework,
 * buff indicators and the background light show. Init reads the save, sets up the display, picks
 * the firework to sell, and registers button handlers, dispatcher events and a per-frame OnUpdate
 * callback; Close removes the same set. Other code reaches the layout through the getter methods
 * and starts effects through PlayMergeEffect, GetExperienceEffect and ShowWindowLight. OnUpdate
 * drives two timed pieces of state: the background light fill and the flying experience effect,
 * whose arrival invokes mergeGetExperienceCb.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class MainPanel : PririTo.UIObject
{
    /// <summary>
    /// Phases of the background light. Open fills BgLight over 0.1 s, WaitToClose holds it full for
    /// 0.2 s, and Close drains it over 0.1 s. None leaves it idle until ShowTowerLight starts the
    /// cycle again.
    /// </summary>
    private enum BgLightTowerState
    {
        None,
        Open,
        WaitToClose,
        Close
    }

    public MainPanelCom m_panel;

    private List<EmptyItemCom> emptyItemPosition;
    private Image cdImg;
    private Firework currentFirework;

    private float ownExperience;
    
    /// <summary>
    /// Game time when the current light phase began; each phase measures its elapsed time from
    /// here.
    /// </summary>
    private float changeWindowLightTime;
    /// <summary>
    /// Game time when the tower sprite was last turned off; RandomLightTower waits 3 s after it.
    /// </summary>
    private float closeTowerTime;
    private List<WindowLightCom> windowLightComList;
    private const float BGLIGHTTOWER_OPENTIME = 0.1f;
    private const float BGLIGHTTOWER_CLOSETIME = 0.1f;
    private const float BGLIGHTTOWER_WAITTOCLOSETIME = 0.2f;
    private BgLightTowerState currentLightTowerState;

    /// <summary>
    /// Transform of the flying experience effect, whether OnUpdate should move it, and its target
    /// in the effect group's local space.
    /// </summary>
    private Transform getExpTrans;
    private bool canMoveGetExpTrans;
    private Vector3 getExpTransDes;

    /// <summary>
    /// Invoked once the experience effect reaches the level display.
    /// </summary>
    public Action mergeGetExperienceCb;

    private SpeedUpBuff speedUpBuff;
    private AddRevenueBuff addRevenueBuff;
    /// <summary>
    /// Discount rate passed to GetFireworkCost for the shown price. It is refreshed in Init and
    /// OnGetBuff.
    /// </summary>
    private float reduceCost;
    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<MainPanelCom>();
        cdImg = m_panel.BuyBtn.GetComponent<Image>();

        ownExperience = SaveStatic.GetOwnExperience();

        m_panel.LevelTxt.text = SaveStatic.GetLevel().ToString();
        Mgr.analyMgr.Event("PlayerOpenLevel", SaveStatic.GetLevel().ToString());
        m_panel.LevelSlider.value = SaveStatic.GetOwnExperience() / SaveStatic.GetTotalExperience();
        windowLightComList = new List<WindowLightCom>();
        m_panel.BgLightTower.enabled = false;
        m_panel.BgLight.fillAmount = (0);
        m_panel.BgBehindLight.gameObject.SetActive(false);
        m_panel.GroundLight.gameObject.SetActive(false);
        // Setting this at start keeps the tower flash from firing during the first 3 s.
        closeTowerTime = TimeScaleStatic.inst.GetGameTime();
        // The target is taken 0.1 s later, not during Init. Until then getExpTransDes is
        // Vector3.zero, the effect group's origin.
        SupportBehavior.inst.AddCbAfter(0.1f, delegate ()
        {
            getExpTransDes = GetEffectGroup().InverseTransformPoint(m_panel.LevelTrans.position);
        });
        reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        // Passing the current balance makes the coin text animation start and end at the same
        // value.
        ResetCurrentFirework(SaveStatic.GetCoin());
        AddListener();
        InitWindowLightList();
        AddBuffController();
    }

    private void AddListener()
    {
        this.m_panel.BuyBtn.onClick.AddListener(OnClickMainPanelBtn);
        this.m_panel.UpgradeBtn.onClick.AddListener(OnClickUpgradeBtn);
        this.m_panel.NextAreaBtn.onClick.AddListener(OnClickNextAreaBtn);
        this.m_panel.SpeedUpBtn.onClick.AddListener(OnClickSpeedUpBtn);
        this.m_panel.AdPackageBtn.onClick.AddListener(OnClickAdPackageBtn);
        this.m_panel.GiftBtn.onClick.AddListener(OnClickGiftBtn);
        EvtDispatcher.AddListener(Events.OnChangeCoin, OnChangeCoin);
        EvtDispatcher.AddListener(Events.OnGetExperience, OnGetExperience);
        EvtDispatcher.AddListener(Events.OnShowSpeedUpBuff, OnShowSpeedUpBuff);
        EvtDispatcher.AddListener(Events.OnShowAddRevenueBuff, OnShowAddRevenueBuff);
        EvtDispatcher.AddListener(Events.OnBuyFireworkResult, OnBuyFireworkResult);
        EvtDispatcher.AddListener(Events.OnCloseShowOtherPanel, OnGetBuff);
        EvtDispatcher.AddListener(Events.OnAskForReadyForTurntableGuide, OnAskForReadyForTurntableGuide);
        EvtDispatcher.AddListener(Events.OnChangeShowCoinPerMin, OnChangeShowCoinPerMin);
        // OnUpdate runs every frame through SupportBehavior until Close removes it.
        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    private void OnChangeShowCoinPerMin(object[] args)
    {
        var fireworkList = SaveStatic.GetItemComDic();
        long showCoinPerMinu = 0;
        for (int i = 0; i < fireworkList.Count; i++)
        {
            // Only fireworks with id below 5 count toward the shown income. The per-minute sum is
            // turned into per second once, after the loop.
            if (fireworkList[i].id < 5)
            {
                showCoinPerMinu += SaveStatic.GetFireworkOfflinePerMinu(fireworkList[i].itemType);
            }
        }
        // Integer division truncates, so 150 coins a minute shows as 2/s. CoinPerMin is assigned
        // this per-second figure.
        showCoinPerMinu /= 60;
        GameStatic.CoinPerMin = showCoinPerMinu;
        m_panel.CoinPerMinText.text = StringUtils.GetNumStr(showCoinPerMinu) + "/s";
    }

    private void OnAskForReadyForTurntableGuide(object[] args)
    {
        // args[0] must be the GuidePanel asking. The gift button is registered with it before it
        // is told this panel is ready.
        GuidePanel guidePanel = (GuidePanel)args[0];
        guidePanel.AddGuideObject(m_panel.GiftBtn.gameObject);
        guidePanel.OnFinishAskForReadyForTurntableGuide();
    }
    private void OnClickAdPackageBtn()
    {
        AdPackagePanel adPackagePanel = Mgr.uiMgr.Add<AdPackagePanel>();
    }
    public void OnClickGiftBtn()
    {
        GiftPanel giftPanel = Mgr.uiMgr.Add<GiftPanel>();
        giftPanel.AddBuff(speedUpBuff, addRevenueBuff);
    }

    /// <summary>
    /// Runs when another panel closes. The discount may have changed, so the rate and the price
    /// text are reloaded.
    /// </summary>
    private void OnGetBuff(object[] args)
    {
        reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        m_panel.BuyBtnTxt.text = StringUtils.GetNumStr(SaveStatic.GetFireworkCost(currentFirework, reduceCost));
    }
    private void OnBuyFireworkResult(object[] args)
    {
        // args[1] says whether the purchase went through; false shows the no-parking-space
        // message.
        bool isBought = (bool)args[1];
        if (!isBought)
        {
            ShowEnoughSpaceRemind(Const.NOENOUGH_PARKSPACE);
        }
    }

    /// <summary>
    /// Creates a fresh GameObject for each buff component and shows each indicator only when
    /// HasBuff reports it active. The same two components are later handed to GiftPanel and
    /// SpeedUpPanel.
    /// </summary>
    private void AddBuffController()
    {
        GameObject speedUpGO = new GameObject();
        speedUpGO.name = "SpeedUpBuffController";
        speedUpBuff = speedUpGO.AddComponent<SpeedUpBuff>();
        bool isSpeedUp = speedUpBuff.HasBuff();
        m_panel.SpeedUpBuff.gameObject.SetActive(isSpeedUp);

        GameObject addRevenueGO = new GameObject();
        addRevenueGO.name = "AddRevenueBuffController";
        addRevenueBuff = addRevenueGO.AddComponent<AddRevenueBuff>();
        bool isAddRevenue = addRevenueBuff.HasBuff();
        m_panel.AddRevenueBuff.gameObject.SetActive(isAddRevenue);
        m_panel.AddRevenueBuffText.text = "x" + SaveStatic.GetAddRevenueBuffRate();
    }

    public AddRevenueBuff GetAddRevenueBuff()
    {
        return addRevenueBuff;
    }

    public void OnClickSpeedUpBtn()
    {
        SpeedUpPanel speedUpPanel = Mgr.uiMgr.Add<SpeedUpPanel>();
        speedUpPanel.AddSpeedUpBuffController(speedUpBuff);
        Mgr.audioMgr.PlayButtonPress();
    }

    private void OnShowSpeedUpBuff(object[] args)
    {
        bool isSpeedUp = (bool)args[0];
        m_panel.SpeedUpBuff.gameObject.SetActive(isSpeedUp);
    }

    private void OnShowAddRevenueBuff(object[] args)
    {
        bool isAddRevenue = (bool)args[0];
        m_panel.AddRevenueBuff.gameObject.SetActive(isAddRevenue);
        m_panel.AddRevenueBuffText.text = "x" + SaveStatic.GetAddRevenueBuffRate();
    }

    public void PlayMergeEffect(Vector3 pos)
    {
        EffectFactory.inst.PlayMergeEff(GetEffectGroup().InverseTransformPoint(pos), GetEffectGroup());
    }
    public void GetExperienceEffect(Vector3 pos)
    {
        // Only one flying effect is tracked, so a second call replaces getExpTrans before the
        // first one arrives.
        getExpTrans = EffectFactory.inst.PlayGetExperienceEff(GetEffectGroup().InverseTransformPoint(pos), GetEffectGroup());
        canMoveGetExpTrans = true;
    }

    private void OnUpdate()
    {
        switch (currentLightTowerState)
        {
            case BgLightTowerState.Open:
                // Example: 0.05 s into Open, the fill is 0.05 / 0.1 = 0.5. Past 0.1 s it is set to
                // 1 and the glow objects turn on.
                float openWaitTime = TimeScaleStatic.inst.GetGameTime() - changeWindowLightTime;
                if (openWaitTime > BGLIGHTTOWER_OPENTIME)
                {
                    m_panel.BgLight.fillAmount = 1;
                    m_panel.BgBehindLight.gameObject.SetActive(true);
                    m_panel.GroundLight.gameObject.SetActive(true);
                    currentLightTowerState = BgLightTowerState.WaitToClose;
                    changeWindowLightTime = TimeScaleStatic.inst.GetGameTime();
                }
                else
                {
                    m_panel.BgLight.fillAmount = (openWaitTime / BGLIGHTTOWER_OPENTIME);
                }
                break;
            case BgLightTowerState.WaitToClose:
                float waitCloseWaitTime = TimeScaleStatic.inst.GetGameTime() - changeWindowLightTime;
                if (waitCloseWaitTime > BGLIGHTTOWER_WAITTOCLOSETIME)
                {
                    currentLightTowerState = BgLightTowerState.Close;
                    changeWindowLightTime = TimeScaleStatic.inst.GetGameTime();
                }
                break;
            case BgLightTowerState.Close:
                float closeWaitTime = TimeScaleStatic.inst.GetGameTime() - changeWindowLightTime;
                if (closeWaitTime > BGLIGHTTOWER_CLOSETIME)
                {
                    m_panel.BgLight.fillAmount = (0);
                    m_panel.BgBehindLight.gameObject.SetActive(false);
                    m_panel.GroundLight.gameObject.SetActive(false);
                    currentLightTowerState = BgLightTowerState.None;
                    changeWindowLightTime = TimeScaleStatic.inst.GetGameTime();
                }
                else
                {
                    // Mirrors Open: 0.025 s into Close, the fill is 1 − 0.25 = 0.75.
                    m_panel.BgLight.fillAmount = (1.0f - (closeWaitTime / BGLIGHTTOWER_CLOSETIME));
                }
                break;
        }
        MoveGetExpTrans();
    }

    private void MoveGetExpTrans()
    {
        if (canMoveGetExpTrans == false)
        {
            return;
        }
        Vector3 currentPos = getExpTrans.localPosition;
        // Arrival counts as being within 50 units in local space. The effect is then disposed and
        // mergeGetExperienceCb runs once.
        if (Vector3.Distance(currentPos, getExpTransDes) < 50)
        {
            canMoveGetExpTrans = false;
            EffectFactory.inst.DisposeGetExperienceEff();
            mergeGetExperienceCb?.Invoke();
        }
        else
        {
            // Lerp by deltaTime × 2.5 closes a share of the remaining gap each frame, so the
            // effect slows as it nears the target. At 60 fps that share is about 4 % per frame.
            getExpTrans.localPosition = Vector3.Lerp(currentPos, getExpTransDes, TimeScaleStatic.inst.GetGameTimeDeltaTime() * 2.5f);
        }
    }
    private void OnGetExperience(object[] args)
    {
        m_panel.LevelTxt.text = SaveStatic.GetLevel().ToString();
        m_panel.LevelSlider.value = SaveStatic.GetOwnExperience() / SaveStatic.GetTotalExperience();
    }

    private void OnClickNextAreaBtn()
    {
        Mgr.audioMgr.PlayButtonPress();
        var regionShowPanel =  Mgr.uiMgr.Add<RegionShowPanel>();
    }

    /// <summary>
    /// Affordability is checked with the discount rate, the same price the button shows and the
    /// purchase charges.
    /// </summary>
    private void OnClickMainPanelBtn()
    {
        // The rate is read fresh from the save here instead of using the cached reduceCost.
        long coin = SaveStatic.GetCoin();
        float reduceCostRate = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        long currentBuyCost = SaveStatic.GetFireworkCost(currentFirework, reduceCostRate);
        if (coin >= currentBuyCost)
        {
            Mgr.audioMgr.PlayBuyClip();
            EvtDispatcher.Trigger(Events.OnBuyFirework, currentFirework,false, true);
            // The balance read before the purchase becomes the starting value, so the coin text
            // animates from the old balance to the new one.
            ResetCurrentFirework(coin);
            Mgr.analyMgr.Event("BuyMainPanel");
        }
        else
        {
            Mgr.audioMgr.PlayButtonPress();
            ShowEnoughSpaceRemind(Const.NOENOUGH_MONEY);
        }
    }

    private void OnClickUpgradeBtn()
    {
        Mgr.audioMgr.PlayButtonPress();
        ShopPanel shopPanel = Mgr.uiMgr.Add<ShopPanel>();
    }

    private void ResetCurrentFirework(long fromCoin)
    {
        // The id from GetSendFireworkIdAdPackage is used directly as an index into the save's
        // firework list.
        List<Firework> fireworkList = SaveStatic.GetFireWorkList();
        int currentFireworkId = FireworkModel.inst.GetSendFireworkIdAdPackage();
        currentFirework = fireworkList[currentFireworkId];
        ResetInfo(fromCoin);
    }

    private void ResetInfo(long fromCoin)
    {
        m_panel.BuyBtnImg.overrideSprite = FireworkModel.inst.GetSpriteWithId(currentFirework.id);

        m_panel.BuyBtnTxt.text = StringUtils.GetNumStr(SaveStatic.GetFireworkCost(currentFirework, reduceCost));

        // The coin text animates from fromCoin to the saved balance.
        CoinTextController.Inst.SetTextAnim(m_panel.CoinTxt, fromCoin, SaveStatic.GetCoin());

        // The shop guide is considered only while the save flag asks for it and no GuidePanel is
        // open, so a second guide is not stacked on one already showing.
        if (SaveStatic.GetNeedToShowShopGuide()
            && Mgr.uiMgr.Get<GuidePanel>() == null)
        {
            JudgeNeedToShowShopGuide();
        }
    }

    /// <summary>
    /// Shows the upgrade guide when the current firework is not the one GetCanBuyFireworkId returns
    /// and its discounted price is higher than that of the list entry at index currentFirework.id.
    /// </summary>
    private void JudgeNeedToShowShopGuide()
    {
        long currentFireworkMiddleCost = SaveStatic.GetFireworkCost(currentFirework, reduceCost);
        List<Firework> fireworkList = SaveStatic.GetFireWorkList();
        Firework canUpgradeFirework = fireworkList[currentFirework.id];
        if (currentFirework.id != FireworkModel.inst.GetCanBuyFireworkId()
            && SaveStatic.GetFireworkCost(currentFirework, reduceCost) > SaveStatic.GetFireworkCost(canUpgradeFirework, reduceCost))
        {
            GuidePanel guidePanel = Mgr.uiMgr.Add<GuidePanel>();
            guidePanel.ShowShopGuide(m_panel.UpgradeBtn.gameObject);
        }
    }
    private void OnChangeCoin(object[] args)
    {
        // args[0] is used as the starting balance for the coin animation.
        long a = (long)args[0];
        ResetCurrentFirework(a);
    }

    /// <summary>
    /// The getters below expose containers and positions from MainPanelCom, so other code can
    /// parent items and place effects on this screen.
    /// </summary>
    public Transform GetEmptyItemGroup()
    {
        return m_panel.EmptyItemGroup;
    }

    public Transform GetEmptyItemLine1()
    {
        return m_panel.EmptyItemLine1;
    }
    public Transform GetEmptyItemLine2()
    {
        return m_panel.EmptyItemLine2;
    }
    public Transform GetLauncherItemGroup()
    {
        return m_panel.LauncherItemGroup;
    }

    public Transform GetEffectGroup()
    {
        return m_panel.EffectGroup;
    }

    public Button GetMainPanelBtn()
    {
        return m_panel.BuyBtn;
    }

    public Transform ItemParent()
    {
        return m_panel.ItemGroup;
    }

    public Vector3 GetCreateEffectPos()
    {
        return m_panel.CreateEffectPos.localPosition;
    }

    public Transform StopItemParent()
    {
        return m_panel.StopItemGroup;
    }

    private void InitWindowLightList()
    {
        // Front lights are added to the list before back lights, and every light starts hidden.
        WindowLightCom[] tempListFront = m_panel.WindowLightGroupFront.GetComponentsInChildren<WindowLightCom>();
        WindowLightCom[] tempListBehind = m_panel.WindowLightGroupBehind.GetComponentsInChildren<WindowLightCom>();
        for (int i = 0; i < tempListFront.Length; i++)
        {
            tempListFront[i].Hide();
            windowLightComList.Add(tempListFront[i]);
        }
        for (int i = 0; i < tempListBehind.Length; i++)
        {
            tempListBehind[i].Hide();
            windowLightComList.Add(tempListBehind[i]);
        }
    }

    public void ShowWindowLight(ItemType itype)
    {
        int windowLightNum = GetWindowLightNum(itype);
        // Picks windowLightNum different lights at random by removing each choice from a copy of
        // the list.
        List<WindowLightCom> unopenedWindowLightList = new List<WindowLightCom>(windowLightComList);
        List<WindowLightCom> windowLightCom = new List<WindowLightCom>();
        for (int i = 0; i < windowLightNum; i++)
        {
            var windowlightCom = unopenedWindowLightList[UnityEngine.Random.Range(0, unopenedWindowLightList.Count)];
            windowLightCom.Add(windowlightCom);
            unopenedWindowLightList.Remove(windowlightCom);
        }
        // Delays and durations grow by random steps, so the lights switch on one after another.
        // The first waits 0.1–0.2 s and each next one waits 0.1–0.2 s longer. Each stays lit 0.5–1
        // s longer than the one before.
        float constraintTime = UnityEngine.Random.Range(0.1f, 0.2f);
        float sustainedTime = UnityEngine.Random.Range(0.5f, 1f);
        for (int i = 0; i < windowLightNum; i++)
        {
            windowLightCom[i].OpenLight(constraintTime, sustainedTime);
            constraintTime += UnityEngine.Random.Range(0.1f, 0.2f);
            sustainedTime += UnityEngine.Random.Range(0.5f, 1f);
        }
        ShowTowerLight();
    }

    private void ShowTowerLight()
    {
        currentLightTowerState = BgLightTowerState.Open;
        changeWindowLightTime = TimeScaleStatic.inst.GetGameTime();
        RandomLightTower();
    }

    private void RandomLightTower()
    {
        // Integer Range(0, 6) returns 0 to 5, so the tower flashes on about one call in six. It
        // flashes only when it is off and 3 s have passed since it last turned off, and it stays
        // on for 0.1 s.
        int randLight = UnityEngine.Random.Range(0, 6);
        if (randLight == 0 && !m_panel.BgLightTower.enabled
            && TimeScaleStatic.inst.GetGameTime() - closeTowerTime > 3)
        {
            m_panel.BgLightTower.enabled = true;
            SupportBehavior.inst.AddCbAfter(0.1f, delegate ()
            {
                m_panel.BgLightTower.enabled = false;
                closeTowerTime = TimeScaleStatic.inst.GetGameTime();
            });
        }
    }

    /// <summary>
    /// Shared by the no-money and no-space messages. DORestart replays both tweens from the start
    /// on each call.
    /// </summary>
    public void ShowEnoughSpaceRemind(string s)
    {
        m_panel.EnoughSpaceRemind.gameObject.SetActive(true);
        m_panel.RemindImgAnim.DORestart();
        m_panel.RemindTextAnim.DORestart();
        m_panel.RemindText.text = s;
    }

    private int GetWindowLightNum(ItemType itype)
    {
        // The count scales with the item type's value relative to the largest ItemType value, and
        // is never below 5. Example: with largest value 20 and 30 lights, type 10 gives 15, and
        // type 2 gives 3, which becomes 5.
        int max = -1;
        Array itemTypeValues = Enum.GetValues(typeof(ItemType));
        foreach (int value in itemTypeValues)
        {
            if (value > max)
            {
                max = value;
            }
        }
        return Mathf.Max(5, (int)((float)itype / max * windowLightComList.Count));
    }
    /// <summary>
    /// Removes every handler that AddListener registered, plus the OnUpdate callback, before
    /// calling base.Close.
    /// </summary>
    public override void Close()
    {
        this.m_panel.BuyBtn.onClick.RemoveListener(OnClickMainPanelBtn);
        this.m_panel.UpgradeBtn.onClick.RemoveListener(OnClickUpgradeBtn);
        this.m_panel.NextAreaBtn.onClick.RemoveListener(OnClickNextAreaBtn);
        this.m_panel.SpeedUpBtn.onClick.RemoveListener(OnClickSpeedUpBtn);
        this.m_panel.AdPackageBtn.onClick.RemoveListener(OnClickAdPackageBtn);
        this.m_panel.GiftBtn.onClick.RemoveListener(OnClickGiftBtn);
        EvtDispatcher.RemoveListener(Events.OnChangeCoin, OnChangeCoin);
        EvtDispatcher.RemoveListener(Events.OnGetExperience, OnGetExperience);
        EvtDispatcher.RemoveListener(Events.OnShowSpeedUpBuff, OnShowSpeedUpBuff);
        EvtDispatcher.RemoveListener(Events.OnShowAddRevenueBuff, OnShowAddRevenueBuff);
        EvtDispatcher.RemoveListener(Events.OnBuyFireworkResult, OnBuyFireworkResult);
        EvtDispatcher.RemoveListener(Events.OnCloseShowOtherPanel, OnGetBuff);
        EvtDispatcher.RemoveListener(Events.OnAskForReadyForTurntableGuide, OnAskForReadyForTurntableGuide);
        EvtDispatcher.RemoveListener(Events.OnChangeShowCoinPerMin, OnChangeShowCoinPerMin);
        CoinTextController.Inst.OnDestroy();
        SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        base.Close();
    }
}
