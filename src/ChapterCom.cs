/*
 * Runs the merge board: it builds a list of item containers (launcher slots first, then two rows
 * of board slots), restores saved items and placeholders from SaveStatic, and responds to
 * dispatched drag, pointer, purchase, guide and ad-package events. InitIItemList numbers the
 * containers in list order, so a container's id equals its index, and every handler indexes
 * iItemContainerList by id. A drop goes through FinishMoveLauncher or FinishMove into Place,
 * Merge, ChangeTwoItemPos or ReturnBack. Each of these updates the in-memory items and placeholder
 * records, then persists them through SaveItemList and SaveItemStopCom. Purchases and merges feed
 * GetExperience, whose level-up result opens a LevelUpPanel and refreshes slot unlocks. OnDestroy
 * removes the listeners that Awake adds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ChapterCom : BaseFSMCom
{
    /// <summary>
    /// Added to the UI manager in Init; supplies every layout transform, button and effect group
    /// used here, and calls OnMergeGetExperienceCb back.
    /// </summary>
    MainPanel mainPanel;
    /// <summary>
    /// Index equals container id; launcher containers occupy indices 0 to launcherItemComNum - 1,
    /// and board containers follow.
    /// </summary>
    List<IItemContainer> iItemContainerList;
    ItemFactory itemFactory;
    /// <summary>
    /// Running counter used by InitIItemList to number containers; it starts at 0 and ends equal to
    /// the container count.
    /// </summary>
    int id;
    /// <summary>
    /// Sum of the child counts of the two board rows, set in InitIItemList.
    /// </summary>
    int emptyItemComNum;
    /// <summary>
    /// Boundary between launcher and board containers: a container index below this value is a
    /// launcher.
    /// </summary>
    int launcherItemComNum;
    /// <summary>
    /// Experience toward the next level; loaded from the save, raised by GetExperience and reset to
    /// 0 on a level-up.
    /// </summary>
    float ownExperience;

    const float PLACEON_LAUNCHER_SCALE = 0.8f;

    /// <summary>
    /// Fetched once from the main panel and handed to every container in InitLockMessage.
    /// </summary>
    Vector3 createEffectPos;
    /// <summary>
    /// Placeholder records: idItemStopCom is the container where the placeholder is drawn, and
    /// idItemCom is the container that currently holds the item it stands for. The whole list is
    /// persisted through SaveItemStopCom.
    /// </summary>
    List<ItemStopSave> itemStopDic;
    /// <summary>
    /// Merge-hint markers created by ShowMergeRemind and cleared in HideMergeRemind.
    /// </summary>
    List<Transform> mergeRemindObj;
    UfoControllerCom uCon;
    GuidePanel guidePanel;

    /// <summary>
    /// Level value that is saved with the experience; GetExperience sets it to the saved level or
    /// to that level plus one.
    /// </summary>
    int level;

    /// <summary>
    /// Game-time stamps from TimeScaleStatic. Init starts all of them at startTime, and OnUpdate
    /// and OnJudgeFireworkUp compare them against cooldowns.
    /// </summary>
    float needToGetAdPackageStartTime;
    float startTime;
    float sendFireworkTime;
    float fireworkUpTime;

    /// <summary>
    /// Sorting order of the main panel's canvas, captured 0.3 s after Init. OnUpdate sends free
    /// fireworks only while the UI manager's total layer equals this value.
    /// </summary>
    int canvasSortOrder;

    /// <summary>
    /// Set at the end of InitItemList; OnUpdate does nothing until the saved items have been
    /// recreated.
    /// </summary>
    bool finishInitItem;


    protected override void Awake()
    {
        // Init builds the containers and listeners that the rest of the class depends on, so it
        // runs before any event can arrive.
        Init();
        Mgr.audioMgr.PlayBGM();       
    }

    private void Init()
    {
        // InitIItemList must run before InitLockMessage, because InitLockMessage indexes the
        // container list. InitGuidePanel runs before the delayed callback below fires, so
        // guidePanel already exists when CreateItem and InitItemStopCom use it for guide steps 3,
        // 4 and 8.
        itemFactory = new ItemFactory();
        itemStopDic = new List<ItemStopSave>();
        mergeRemindObj = new List<Transform>();
        mainPanel = Mgr.uiMgr.Add<MainPanel>();
        mainPanel.mergeGetExperienceCb = OnMergeGetExperienceCb;
        createEffectPos = mainPanel.GetCreateEffectPos();
        startTime = TimeScaleStatic.inst.GetGameTime();
        needToGetAdPackageStartTime = startTime;
        ownExperience = SaveStatic.GetOwnExperience();
        sendFireworkTime = startTime;
        fireworkUpTime = startTime;
        GameStatic.ShowShopFreeFireworkStartTime = startTime;

        AddListener();
        InitIItemList();
        InitLockMessage();
        // Saved items and placeholders are recreated 0.3 s later rather than at once; the canvas
        // sort order is read at the same moment.
        SupportBehavior.inst.AddCbAfter(0.3f, 
            () =>
            {
                string eventName = ((int)SaveStatic.GetCurrentItemType()).ToString();
                Mgr.analyMgr.Event("FireworkOpenLevel", 
                eventName);
                canvasSortOrder = mainPanel.m_panel.GetComponent<Canvas>().sortingOrder;
                InitItemList();
                InitItemStopCom();

                // Pending ad packages left over from a previous session are marked ready, so
                // OnUpdate hands them out again.
                if (SaveStatic.GetNeedToGetAdPackageNum() != 0)
                {
                    SaveStatic.SetReadyToGetAdPackage(true);
                }
            });

        InitGuidePanel();

        AddOfflineRewardCounter();
    }

    private void InitGuidePanel()
    {
        // Steps 10-15 of an unfinished ads guide resume through the else branch below.
        if (!SaveStatic.GetIsFinishGuide() && (SaveStatic.GetIsFinishAdsGuide() || SaveStatic.GetForceGuideStep() < 10))
        {
            guidePanel = Mgr.uiMgr.Add<GuidePanel>();
            guidePanel.AddBuyFireworkBtn(mainPanel.m_panel.BuyBtn.gameObject);

            // Steps 19, 20 and 21 reopen the gift panel and raise the guide canvas above it.
            if (SaveStatic.GetForceGuideStep() == 19 || SaveStatic.GetForceGuideStep() == 20
                || SaveStatic.GetForceGuideStep() == 21)
            {
                mainPanel.OnClickGiftBtn();
                guidePanel.ChangeCanvasSortOrder();
            }
        }

       else if (!SaveStatic.GetIsFinishAdsGuide() && SaveStatic.GetForceGuideStep() >= 10)
        {
            // Steps 13 and 14 reopen the speed-up panel before the guide panel is added on top.
            if (SaveStatic.GetForceGuideStep() == 13 || SaveStatic.GetForceGuideStep() == 14)
            {
                mainPanel.OnClickSpeedUpBtn();
            }

            guidePanel = Mgr.uiMgr.Add<GuidePanel>();
            guidePanel.AddBuyFireworkBtn(mainPanel.m_panel.BuyBtn.gameObject);
        }
       
    }
    /// <summary>
    /// Runs after Awake, so mainPanel already exists when the UFO controller reads its Middle scale
    /// and effect group.
    /// </summary>
    private void Start()
    {
        AddUfo();
    }

    private void AddUfo()
    {
        // The controller gets a fresh empty GameObject of its own; a click on the UFO calls
        // ShowUfoPanel.
        GameObject go = new GameObject();
        uCon = go.AddComponent<UfoControllerCom>();
        uCon.Init(mainPanel.m_panel.Middle.localScale.x,mainPanel.GetEffectGroup());

        uCon.clickUfoBtnCb = ShowUfoPanel;
    }

    private void ShowUfoPanel()
    {
        // The new UfoPanel is given the main panel's current revenue buff.
        UfoPanel panel = Mgr.uiMgr.Add<UfoPanel>();
        panel.InitAddRevenueBuff(mainPanel.GetAddRevenueBuff());
    }

    #region eventsListener
    /// <summary>
    /// Each listener registered here has a matching RemoveListener in OnDestroy. OnUpdate is driven
    /// by SupportBehavior's update list, not by a Unity Update method on this component.
    /// </summary>
    private void AddListener()
    {
        EvtDispatcher.AddListener(Events.OnStartDrag, OnStartDrag);
        EvtDispatcher.AddListener(Events.OnPointerDown, OnPointerDown);
        EvtDispatcher.AddListener(Events.OnEndDrag, OnEndDrag);
        EvtDispatcher.AddListener(Events.OnPointerUp, OnPointerUp);
        EvtDispatcher.AddListener(Events.OnBuyFirework, OnBuyFirework);
        EvtDispatcher.AddListener(Events.OnClickPackageFirework, OnFinishShakeCreateEff);
        EvtDispatcher.AddListener(Events.OnAskForLauncherGuide, OnAskForLauncherGuide);
        EvtDispatcher.AddListener(Events.OnShowAdsGuide, OnShowAdsGuide);
        EvtDispatcher.AddListener(Events.OnAskForReadyForSpeedUpAdsGuide, OnAskForReadyForSpeedUpAdsGuide);
        EvtDispatcher.AddListener(Events.OnGetAdPackage, OnGetAdPackage);
        EvtDispatcher.AddListener(Events.OnReadyToGetAdPackage, OnReadyToGetAdPackage);

        SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
    }

    private void OnReadyToGetAdPackage(object[] args)
    {
        // Only sets the flag; the pending count is raised separately by the OnGetAdPackage event.
        SaveStatic.SetReadyToGetAdPackage(true);
    }

    private void OnUpdate()
    {
        // Two independent timers run here, and both wait until at least 1 s of game time has
        // passed since startup.
        if (finishInitItem)
        {
            // Ad-package delivery hands out one package every 0.5 s while the ready flag is set
            // and the pending count is non-zero. For example, a count of 4 empties after about 2 s
            // if the board has room.
            if (TimeScaleStatic.inst.GetGameTime() - startTime >= 1 && SaveStatic.GetReadyToGetAdPackage()
            && SaveStatic.GetNeedToGetAdPackageNum() != 0
            && TimeScaleStatic.inst.GetGameTime() - needToGetAdPackageStartTime >= 0.5f)
            {
                // The timer restarts even when the board is full; in that case OnGetAdPackage
                // creates nothing and the count stays as it is.
                needToGetAdPackageStartTime = TimeScaleStatic.inst.GetGameTime();
                List<Firework> fList = SaveStatic.GetFireWorkList();
                int id = FireworkModel.inst.GetSendFireworkIdAdPackage();
                // The ad-package id is used directly as a list index, whereas the free-send id
                // below is shifted down by one.
                OnGetAdPackage(fList[id], true);
            }

            // Free fireworks start only once the highest reached item type is 3 or more. They
            // follow the SENDFIREWORK_CD cooldown and wait while the UI layer differs from
            // canvasSortOrder.
            if ((int)SaveStatic.GetCurrentItemType() >= 3
            && TimeScaleStatic.inst.GetGameTime() - startTime >= 1
            && TimeScaleStatic.inst.GetGameTime() - sendFireworkTime >= Const.SENDFIREWORK_CD
            && Mgr.uiMgr.GetTotalUILayer() == canvasSortOrder)
            {
                sendFireworkTime = TimeScaleStatic.inst.GetGameTime();
                List<Firework> fList = SaveStatic.GetFireWorkList();
                int id = FireworkModel.inst.GetSendFireworkId();
                // Passing false leaves the pending ad-package count unchanged.
                OnGetAdPackage(fList[id-1], false);
            }
        }
    }

    private void OnGetAdPackage(Firework f,bool needToReduceNum)
    {
        // Only board containers are candidates. With no free slot the call does nothing and no
        // count is consumed.
        int num = GetCreateItemPosition();
        if (num >= 0)
        {          
            // The item is created as a package and then SetDown is called on it.
            var itemCom = CreateItem(num, FireworkModel.inst.GetTypeWithId(f.id), 0, true);
            if (needToReduceNum)
            {
                SaveStatic.SetNeedToGetAdPackageNum(SaveStatic.GetNeedToGetAdPackageNum()-1);
            }
            itemCom.SetDown();

            // This also runs for free sends, so the ready flag is cleared whenever the pending
            // count is already 0.
            if (SaveStatic.GetNeedToGetAdPackageNum() == 0)
            {
                SaveStatic.SetReadyToGetAdPackage(false);
            }
        }
    }

    private void OnGetAdPackage(object[] args)
    {
        // Each event adds four packages; they are handed out only after OnReadyToGetAdPackage or a
        // restart sets the ready flag.
        SaveStatic.SetNeedToGetAdPackageNum(SaveStatic.GetNeedToGetAdPackageNum() + 4);
    }

    private void AddOfflineRewardCounter()
    {
        // Keeps a single offline counter in the scene, creating it only if none is found.
        OffLineTimeCounterCom oCom = FindObjectOfType<OffLineTimeCounterCom>();
        if (oCom == null)
        {
            GameObject go = new GameObject("OffLine Counter");
            go.AddComponent<OffLineTimeCounterCom>();
        }
    }

    private void OnAskForReadyForSpeedUpAdsGuide(object[] args)
    {
        // Requires guidePanel to exist; it highlights the speed-up button for the ads guide.
        guidePanel.SetCanvasLayer();
        guidePanel.AddGuideObject(mainPanel.m_panel.SpeedUpBtn.gameObject);
        guidePanel.OnFinishAskForReadyForSpeedUpAdsGuide();
    }


    private void OnShowAdsGuide(object[] args)
    {
        // Replaces any earlier guidePanel reference with a newly added panel.
        guidePanel = Mgr.uiMgr.Add<GuidePanel>();
    }

    private void OnAskForLauncherGuide(object[] args)
    {
        // Launchers are scanned first, so the first container holding an item is highlighted. If
        // no container holds one, only the launcher container at index 0 is highlighted.
        for(int i = 0; i < iItemContainerList.Count; i++)
        {
            if(iItemContainerList[i].itemCom!=null)
            {
                guidePanel.AddGuideObject(iItemContainerList[i].itemCom.gameObject);
                break;
            }
        }

        guidePanel.AddGuideObject(iItemContainerList[0].gameObject);
        guidePanel.ReadyToShowLauncherGuide();
    }

    private void OnFinishShakeCreateEff(object[] args)
    {
        // args[0] must be a Transform; its world position is converted into the effect group's
        // local space for the effect.
        Transform t = (Transform)args[0];
        EffectFactory.inst.PlayPackageEff(mainPanel.m_panel.EffectGroup.InverseTransformPoint(t.position),
            mainPanel.m_panel.EffectGroup);     
    }

    /// <summary>
    /// Decides whether a button purchase becomes an ad-upgrade offer or a direct purchase. The
    /// caller has already confirmed that a free board slot exists.
    /// </summary>
    private void OnJudgeFireworkUp(Firework f,bool needToAddNum)
    {
        ItemType type = FireworkModel.inst.GetTypeWithId(f.id);
        int canBuyid = FireworkModel.inst.GetCanBuyFireworkId();
        ItemType canBuyType = FireworkModel.inst.GetTypeWithId(canBuyid);
        // The offer appears only when the best purchasable type has reached
        // FIREWORK_UP_INIT_LEVEL, the requested type differs from it, FIREWORK_UP_CD has elapsed
        // and a rewarded ad is ready.
        if((int)canBuyType>=Const.FIREWORK_UP_INIT_LEVEL
            &&type != canBuyType
            && TimeScaleStatic.inst.GetGameTime() - fireworkUpTime >= Const.FIREWORK_UP_CD
            && Mgr.adMgr.IsRADReady())
        {
            fireworkUpTime = TimeScaleStatic.inst.GetGameTime();
            AdFireworkUpPanel panel = Mgr.uiMgr.Add<AdFireworkUpPanel>();
            panel.InitFirework(f);
            // The purchase finishes later in OnFinishAdFireworkUpPanel, which looks up a free slot
            // again.
            panel.OnWatchVideo = OnFinishAdFireworkUpPanel;
        }
        else
        {
            int num = GetCreateItemPosition();
            ItemType type1 = FireworkModel.inst.GetTypeWithId(f.id);
            int buyId = f.id;
            CreateItem(num, type1, 0, true);
            long coin = 0;
            // When needToAddNum is false the coin total passed to BuyFirework is unchanged, so the
            // item is free.
            if (needToAddNum)
            {
                float reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
                coin = SaveStatic.GetCoin() - SaveStatic.GetFireworkCost(f, reduceCost);
            }
            else
            {
                coin = SaveStatic.GetCoin();
            }
            // GetExperience runs before BuyFirework, so the updated ownExperience and level are
            // the values that get saved.
            bool canLevelUp = GetExperience();
            SaveStatic.BuyFirework(buyId, true, coin, ownExperience, level);
            EvtDispatcher.Trigger(Events.OnGetExperience);
            EvtDispatcher.Trigger(Events.OnBuyFireworkResult, new object[] { f, true });
            if (canLevelUp)
            {
                Mgr.uiMgr.Add<LevelUpPanel>();
                GetLevelUpReward();
            }
        }
    }

    private void OnFinishAdFireworkUpPanel(bool b,Firework f)
    {
        // The slot is looked up again because time has passed while the panel was open; if the
        // grid has filled meanwhile, nothing is bought.
        int num = GetCreateItemPosition();
        if (num < 0)
        {
            EvtDispatcher.Trigger(Events.OnBuyFireworkResult, new object[] { f, false });
            return;
        }
        ItemType type1 = FireworkModel.inst.GetTypeWithId(f.id);
        int buyId = f.id;
        // A declined offer creates the requested type; an accepted one creates the best
        // purchasable type instead. In both cases the coin cost is computed from f, the firework
        // originally requested.
        if (!b)
        {
            CreateItem(num, type1, 0, true);
        }
        else
        {
            buyId = FireworkModel.inst.GetCanBuyFireworkId();
            ItemType type2 = FireworkModel.inst.GetTypeWithId(buyId);
            CreateItem(num, type2, 0, true);
        }
        float reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        long coin = SaveStatic.GetCoin() - SaveStatic.GetFireworkCost(f, reduceCost);
        bool canLevelUp = GetExperience();
        // The purchase is recorded under buyId, with false as the second argument.
        SaveStatic.BuyFirework(buyId, false, coin, ownExperience, level);
        EvtDispatcher.Trigger(Events.OnGetExperience);
        EvtDispatcher.Trigger(Events.OnBuyFireworkResult, new object[] { f, true });

        if (canLevelUp)
        {
            Mgr.uiMgr.Add<LevelUpPanel>();
            GetLevelUpReward();
        }
    }


    private void OnBuyFirework(object[] args)
    {
        // The event arguments are, in order, the Firework, whether the purchase came from the buy
        // button, and whether coins are charged.
        Firework f = (Firework)args[0];
        bool isFromBtn = (bool)args[1];
        bool needToAddNum = (bool)args[2];
        int num = GetCreateItemPosition();
        if (num >= 0)
        {
            // Button purchases go through the ad-upgrade check and finish there, so the code below
            // only handles non-button purchases.
            if (isFromBtn)
            {
                OnJudgeFireworkUp(f, needToAddNum);
                return;
            }
            else
            {
                CreateItem(num, FireworkModel.inst.GetTypeWithId(f.id), 0, isFromBtn);
            }
        }
        else
        {
            // A full board reports failure to listeners and charges nothing.
            EvtDispatcher.Trigger(Events.OnBuyFireworkResult, new object[] { f, false });
            return;
        }

        float reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        long coin = 0;
        bool canLevelUp = GetExperience();
        if (!needToAddNum)
        {
            coin = SaveStatic.GetCoin();
        }
        else
        {
            coin = SaveStatic.GetCoin() - SaveStatic.GetFireworkCost(f, reduceCost);
        }

        // Passes needToAddNum through, so free non-button purchases are recorded without a cost.
        SaveStatic.BuyFirework(f.id, needToAddNum, coin, ownExperience, level);
        EvtDispatcher.Trigger(Events.OnGetExperience);
        EvtDispatcher.Trigger(Events.OnBuyFireworkResult, new object[] { f, true });

        if (canLevelUp)
        {
            Mgr.uiMgr.Add<LevelUpPanel>();
            GetLevelUpReward();
        }
    }

    private void ShowLayout(bool b)
    {
        // Enables or disables the board's vertical group and both row groups together; the code
        // shown here only enables them.
        HorizontalOrVerticalLayoutGroup emptyItemVec = mainPanel.GetEmptyItemGroup().GetComponent<HorizontalOrVerticalLayoutGroup>();
        HorizontalOrVerticalLayoutGroup emptyItemLine1 = mainPanel.GetEmptyItemLine1().GetComponent<HorizontalOrVerticalLayoutGroup>();
        HorizontalOrVerticalLayoutGroup emptyItemLine2 = mainPanel.GetEmptyItemLine2().GetComponent<HorizontalOrVerticalLayoutGroup>();
        emptyItemLine1.enabled = b;
        emptyItemLine2.enabled = b;
        emptyItemVec.enabled = b;
    }

    /// <summary>
    /// Applies the saved unlock flags: launcher flags map to indices 0 to L - 1, and board flags
    /// map to L onward. For example, 5 launcher flags and 10 board flags must match 15 containers.
    /// GetLevelUpReward calls this again after a level-up.
    /// </summary>
    private void InitLockMessage()
    {
        ShowLayout(true);
        bool[] launcherArray = SaveStatic.GetLauncherItemArray();
        for (int i = 0; i < launcherArray.Length; i++)
        {
            iItemContainerList[i].UnlockItem(launcherArray[i]);
            iItemContainerList[i].InitCreateEffectPos(createEffectPos);
        }
        bool[] itemArray = SaveStatic.GetEmptyItemArray();
        // On a count mismatch the launchers have already been unlocked, but no board container is.
        if (itemArray.Length + launcherArray.Length != iItemContainerList.Count)
        {
            Debug.LogError("Wrong Merge and Place pos Num");
            return;
        }
        for (int i = launcherArray.Length; i < iItemContainerList.Count; i++)
        {
            iItemContainerList[i].UnlockItem(itemArray[i - launcherArray.Length]);
        }
    }

    private void InitItemStopCom()
    {
        // Each saved placeholder is recreated through CreateItemStop, which appends a new record
        // and saves the list again.
        List<ItemStopSave> dic = SaveStatic.GetPlaceHolderDic();
        float delayTime = 0;
        for (int i = 0; i < dic.Count; i++)
        {
            CreateItemStop(dic[i].idItemStopCom, dic[i].idItemCom, dic[i].itemType,delayTime);
            delayTime += 0.1f;
        }

        // At guide step 8 the only placeholder's button becomes the guide target, and a click on
        // it finishes the guide step. OnFinishLauncherGuide fires whether or not a placeholder is
        // found.
        if(SaveStatic.GetForceGuideStep() == 8)
        {
            if(itemStopDic.Count==1 &&
                iItemContainerList[itemStopDic[0].idItemStopCom].itemStopCom!=null)
            {
                Button guideBtn = iItemContainerList[itemStopDic[0].idItemStopCom].itemStopCom.transform.
                    GetComponentInChildren<Button>();
                guidePanel.AddGuideObject(guideBtn.gameObject);
                guideBtn.onClick.AddListener(guidePanel.OnFinishCallBack);
            }
            EvtDispatcher.Trigger(Events.OnFinishLauncherGuide);
        }
    }

    private void InitIItemList()
    {
        // Containers are added in this order: launchers, row 1, row 2. The id counter rises in the
        // same order, which keeps each id equal to its list index.
        iItemContainerList = new List<IItemContainer>();

        Transform launcherItem = mainPanel.GetLauncherItemGroup();
        launcherItemComNum = launcherItem.childCount;
        for (int i = 0; i < launcherItem.childCount; i++)
        {
            LauncherItemCom lCom = launcherItem.GetChild(i).gameObject.GetMissingComponent<LauncherItemCom>();
            lCom.id = id++;
            iItemContainerList.Add(lCom);
        }


        Transform emptyItemLine1 = mainPanel.GetEmptyItemLine1();
        int emptyItemLine1Num = emptyItemLine1.childCount;
        for (int i = 0; i < emptyItemLine1.childCount; i++)
        {
            EmptyItemCom emptyCom = emptyItemLine1.GetChild(i).gameObject.GetMissingComponent<EmptyItemCom>();
            emptyCom.id = id++;
            iItemContainerList.Add(emptyCom);
        }

        Transform emptyItemLine2 = mainPanel.GetEmptyItemLine2();
        int emptyItemLine2Num = emptyItemLine2.childCount;
        for (int i = 0; i < emptyItemLine2.childCount; i++)
        {
            EmptyItemCom emptyCom = emptyItemLine2.GetChild(i).gameObject.GetMissingComponent<EmptyItemCom>();
            emptyCom.id = id++;
            iItemContainerList.Add(emptyCom);
        }

        emptyItemComNum = emptyItemLine1Num + emptyItemLine2Num;
    }

    private void InitItemList()
    {
        List<ItemSave> temDic = SaveStatic.GetItemComDic();
        float delayTime = 0.1f;
        // Saved ids are used directly as container indices. Each item's delay grows by 0.1 s, so
        // three saved items use 0.1, 0.2 and 0.3 s; CreateItem uses the delay only for launcher
        // visuals.
        foreach (ItemSave i in temDic)
        {
            CreateItem(i.id, i.itemType, delayTime);
            delayTime += 0.1f;

        }
        // Enables the OnUpdate timers and asks the display to refresh the coins-per-minute figure.
        finishInitItem = true;
        EvtDispatcher.Trigger(Events.OnChangeShowCoinPerMin);
    }

    private void OnStartDrag(object[] args)
    {
        // args[1] must be the dragged ItemCom; the source container is found by matching the
        // ownItem.
        ItemCom itemCom = (ItemCom)args[1];
        int containerId = -1;
        for (int i = 0; i < iItemContainerList.Count; i++)
        {
            if (iItemContainerList[i].itemCom != null
                && iItemContainerList[i].itemCom.ownItem.Equals(itemCom.ownItem))
            {
                containerId = iItemContainerList[i].id;
                break;
            }
        }

        // Dragging out of a container with id 5 or above leaves a placeholder in that slot,
        // pointing at that same slot. Dragging out of a lower id shows that container's launcher
        // image.
        if (containerId >= 5)
        {
            CreateItemStop(containerId, containerId, itemCom.ownItem.itemType);
        }
        else if (containerId != -1)
        {
            iItemContainerList[containerId].SetLauncherImg(true);
        }
    }

    private void OnPointerDown(object[] args)
    {
        ItemCom itemCom = (ItemCom)args[1];
        ShowMergeRemind(itemCom);
    }

    private void OnPointerUp(object[] args)
    {
        HideMergeRemind();
    }

    private void OnEndDrag(object[] args)
    {
        PointerEventData eventData = (PointerEventData)args[0];
        ItemCom itemCom = (ItemCom)args[1];
        // Recycling is blocked during guide steps 4 and 6. Recycling applies only when the drop
        // point lies inside the recycle image.
        if (SaveStatic.GetForceGuideStep() != 4 && SaveStatic.GetForceGuideStep() != 6
            && RectTransformUtility.RectangleContainsScreenPoint(mainPanel.m_panel.RecycleImg,
                                             eventData.position, eventData.pressEventCamera))
        {
            // An item of the highest reached type cannot be recycled; a reminder is shown and the
            // drop is then handled as a normal move.
            if (itemCom.ownItem.itemType != SaveStatic.GetCurrentItemType())
            {
                OnRecycleItem(itemCom);
                HideMergeRemind();
                return;
            }
            else
            {
                mainPanel.ShowEnoughSpaceRemind(Const.REMOVENEWESTFIREWORK);
            }
        }

        int containerId = -1;
        for (int i = 0; i < iItemContainerList.Count; i++)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(iItemContainerList[i].rect, eventData.position,
                eventData.pressEventCamera))
            {
                containerId = iItemContainerList[i].id;
                break;
            }
        }

        // A container id of -1 means the drop was outside every container; FinishMove returns the
        // item to its slot in that case.
        if (containerId < launcherItemComNum && containerId!=-1)
        {
            FinishMoveLauncher(containerId, itemCom);
        }
        else
        {
            FinishMove(containerId, itemCom);


        }
        EvtDispatcher.Trigger(Events.OnChangeShowCoinPerMin);
    }
    private void ShowMergeRemind(ItemCom iCom)
    {
        List<Vector3> posList = new List<Vector3>();
        // Only board containers are scanned. Another item matches when it has the same type and is
        // not a package, and each match gets a marker at its saved position under the stop-item
        // parent.
        for (int i = launcherItemComNum; i < iItemContainerList.Count; i++)
        {
            if (iItemContainerList[i].itemCom != null && !iItemContainerList[i].itemCom.Equals(iCom) &&
                iItemContainerList[i].itemCom.ownItem.itemType.Equals(iCom.ownItem.itemType) &&
                !iItemContainerList[i].itemCom.isPackage)
            {
                posList.Add(iItemContainerList[i].itemCom.ownItem.itemPosition);
            }
        }

        for (int i = 0; i < posList.Count; i++)
        {
            Transform mergeRemindTran = itemFactory.CreateMergeRemindObj(
                           mainPanel.StopItemParent().transform,
                           posList[i]);
            mergeRemindObj.Add(mergeRemindTran);
        }
    }

    private void HideMergeRemind()
    {
        // The factory disposes of all markers, so the local list is simply emptied.
        itemFactory.DisposeMergeRemindObj();
        mergeRemindObj.Clear();
    }



    /// <summary>
    /// idItemStop is the container where the placeholder is drawn, and idItemCom is the container
    /// that holds the item. Each call appends a record and saves the whole list at once.
    /// </summary>
    private void CreateItemStop(int idItemStop, int idItemCom, ItemType itemType, float delayTime = 0)
    {
        IItemContainer iContainer = iItemContainerList[idItemStop];

        Transform iTran = itemFactory.CreateItemStop(itemType,
                        mainPanel.StopItemParent(),
                        mainPanel.StopItemParent().InverseTransformPoint(iContainer.transform.position));

        ItemStopCom itemStopCom = iTran.gameObject.GetMissingComponent<ItemStopCom>();

        Item iItem = new Item
        {
            itemType = itemType,
            itemPosition = iTran.localPosition
        };

        itemStopCom.ownItem = iItem;
        itemStopCom.onClickItemStop = OnClickItemStopBtn;
        iContainer.itemStopCom = itemStopCom;
        ItemStopSave itemStopSave = new ItemStopSave();
        itemStopSave.idItemStopCom = idItemStop;
        itemStopSave.idItemCom = idItemCom;
        itemStopSave.itemType = itemType;
        itemStopDic.Add(itemStopSave);

        SaveItemStopCom();
    }

    private void OnClickItemStopBtn(ItemStopCom istop)
    {
        // Two lookups are needed: first the container showing the clicked placeholder, then that
        // placeholder's record, to find where its item currently is.
        int idstop = -1;
        for (int i = 0; i < iItemContainerList.Count; i++)
        {
            if (iItemContainerList[i].itemStopCom != null
                && iItemContainerList[i].itemStopCom.Equals(istop))
            {
                idstop = i;
                break;
            }
        }

        int containerId = -1;
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemStopCom == idstop)
            {
                containerId = itemStopDic[i].idItemCom;
                break;
            }
        }

        if (containerId != -1)
        {
            iItemContainerList[containerId].SetLauncherImg(true);
            // Sends the item back to the placeholder's slot. ReturnBack also removes the
            // placeholder, and the launcher the item leaves shows its launcher image again.
            ReturnBack(iItemContainerList[containerId].itemCom, idstop);
        }

        EvtDispatcher.Trigger(Events.OnChangeShowCoinPerMin);

    }

    private void SaveItemStopCom()
    {
        SaveStatic.SetPlaceHolderDic(itemStopDic);
    }

    /// <summary>
    /// Refunds the firework's cost times RECYCLE_RATE, truncated to a whole number. For example, a
    /// cost of 1000 at a rate of 0.5 refunds 500. If the type is not in the firework list, the item
    /// is removed without a refund.
    /// </summary>
    private void OnRecycleItem(ItemCom ic)
    {
        float reduceCost = SaveStatic.GetReduceCostShopResult(SaveStatic.GetReduceCostShopLv());
        List<Firework> temDic = SaveStatic.GetFireWorkList();
        int idTemp = FireworkModel.inst.GetIdWithType(ic.ownItem.itemType);
        int currentId = -1;
        for (int i = 0; i < temDic.Count; i++)
        {
            if (temDic[i].id == idTemp)
            {
                currentId = i;
                break;
            }
        }

        if (currentId != -1)
        {
            long cost = SaveStatic.GetFireworkCost(temDic[currentId], reduceCost);
            SaveStatic.SetCoin(SaveStatic.GetCoin() + (long)(cost * Const.RECYCLE_RATE));
        }
        // Deactivating the object hides it at once, because Unity's Destroy takes effect at the
        // end of the frame.
        ic.gameObject.SetActive(false);
        Destroy(ic.gameObject);
        ic.belongTo.FinishLauncherFirework();
        ic.belongTo.ClearItemCom();
        // Removes any placeholder that was tracking this item's container.
        DestroyItemStop(ic.belongTo.id);
        SaveItemList();
        SaveItemStopCom();
        mainPanel.m_panel.RecycleImg.transform.localScale = Vector3.one;
        EffectFactory.inst.PlayRecycleEffect(
            mainPanel.GetEffectGroup().InverseTransformPoint(ic.transform.position), mainPanel.GetEffectGroup());

        EvtDispatcher.Trigger(Events.OnChangeShowCoinPerMin);
    }

    private void FinishMoveLauncher(int n, ItemCom i)
    {
        // Guide step 4 rejects every launcher drop. Step 6 accepts only a drop onto an empty,
        // placeable launcher at index 0.
        if (SaveStatic.GetForceGuideStep() == 4)
        {
            ReturnBack(i, i.belongTo.id);
        }
        else if (SaveStatic.GetForceGuideStep() == 6)
        {
            if (n == 0)
            {
                if (iItemContainerList[n].itemCom == null && iItemContainerList[n].canPlace)
                {
                    Place(n, i);
                }
                else
                {
                    ReturnBack(i, i.belongTo.id);
                }
            }
            else
            {
                ReturnBack(i, i.belongTo.id);
            }
        }
        else if (iItemContainerList[n].itemCom == null && iItemContainerList[n].canPlace)
        {
            Place(n, i);
        }
        else
        {
            // A merge needs the same type in a different container and a target that is not a
            // package. A swap needs a different type; unlike the board rule, a package target can
            // be swapped here.
            if (iItemContainerList[n].itemCom != null &&
                iItemContainerList[n].itemCom.ownItem.itemType == i.ownItem.itemType &&
                iItemContainerList[n] != i.belongTo &&
                !iItemContainerList[n].itemCom.isPackage)
            {
                Merge(n, i);
            }
            else if (iItemContainerList[n].itemCom != null &&
                iItemContainerList[n].itemCom.ownItem.itemType != i.ownItem.itemType &&
                iItemContainerList[n] != i.belongTo)
            {
                ChangeTwoItemPos(i, iItemContainerList[n].itemCom);
            }
            else
            {
                ReturnBack(i, i.belongTo.id);
            }
        }

    }

    private void FinishMove(int n, ItemCom i)
    {
        // Guide step 4 allows only merges on the board, and step 6 rejects every board drop so the
        // player is led to the launcher.
        if (n < 0)
        {
            ReturnBack(i, i.belongTo.id);
        }
        else if (SaveStatic.GetForceGuideStep() == 4)
        {
            if (iItemContainerList[n].itemCom != null &&
               iItemContainerList[n].itemCom.ownItem.itemType == i.ownItem.itemType &&
               iItemContainerList[n] != i.belongTo &&
               !iItemContainerList[n].itemCom.isPackage)
            {
                Merge(n, i);
            }
            else
            {
                ReturnBack(i, i.belongTo.id);
            }
        }
        else if (SaveStatic.GetForceGuideStep() == 6)
        {
            ReturnBack(i, i.belongTo.id);
        }
        else
        {
            // Placing on the board also requires that no placeholder occupies the slot.
            if (iItemContainerList[n].itemCom == null && iItemContainerList[n].itemStopCom == null 
                && iItemContainerList[n].canPlace)
            {
                Place(n, i);
            }
            else if (iItemContainerList[n].itemCom != null &&
                iItemContainerList[n].itemCom.ownItem.itemType == i.ownItem.itemType &&
                iItemContainerList[n] != i.belongTo &&
                 !iItemContainerList[n].itemCom.isPackage)
            {
                Merge(n, i);
            }
            else if (iItemContainerList[n].itemCom != null &&
                iItemContainerList[n].itemCom.ownItem.itemType != i.ownItem.itemType &&
                iItemContainerList[n] != i.belongTo &&
                !iItemContainerList[n].itemCom.isPackage)
            {
                ChangeTwoItemPos(i, iItemContainerList[n].itemCom);
            }
            else
            {
                ReturnBack(i, i.belongTo.id);
            }
        }

    }



    /// <summary>
    /// Moves an item into the empty container n and releases its old container. A launcher
    /// destination starts the launcher and re-points the item's placeholder record. A board
    /// destination removes the placeholder.
    /// </summary>
    private void Place(int n, ItemCom itemCom)
    {
        // Finishing guide step 6 by placing on launcher 0 ends the launcher guide and points the
        // guide at the only placeholder's button.
        if (SaveStatic.GetForceGuideStep() == 6 && n == 0)
        {
            EvtDispatcher.Trigger(Events.OnFinishLauncherGuide);
            if (itemStopDic.Count == 1 &&
               iItemContainerList[itemStopDic[0].idItemStopCom].itemStopCom != null)
            {
                Button guideBtn = iItemContainerList[itemStopDic[0].idItemStopCom].itemStopCom.transform.
                    GetComponentInChildren<Button>();
                guidePanel.AddGuideObject(guideBtn.gameObject);
                guideBtn.onClick.AddListener(guidePanel.OnFinishCallBack);
            }
        }
        Vector3 localPos = iItemContainerList[n].transform.position;
        localPos = mainPanel.GetEmptyItemGroup().InverseTransformPoint(localPos);
        itemCom.transform.localPosition = localPos;
        itemCom.ownItem.itemPosition = localPos;

        int idTemp = itemCom.belongTo.id;
        itemCom.belongTo.FinishLauncherFirework();
        itemCom.belongTo.ClearItemCom();

        iItemContainerList[n].itemCom = itemCom;
        itemCom.belongTo = iItemContainerList[n];

        itemCom.SetScale(false);
        itemCom.SetDrag(true);
        if (n < launcherItemComNum)
        {
            itemCom.SetScale(true);
            itemCom.SetDrag(true);
            iItemContainerList[n].SetLauncherImg(false);
            iItemContainerList[n].
                StartLauncherFirework(mainPanel.GetEffectGroup(), (int)itemCom.ownItem.itemType);
            iItemContainerList[n].OnPlayBlastCb = OnPlayBlast;


            // Keeps the placeholder tracking the item. For example, dragging from launcher 2 to
            // launcher 3 changes the record's item container from 2 to 3.
            ChangeItemStop(idTemp, itemCom.belongTo.id);
        }
        else
        {
            DestroyItemStop(idTemp);

        }

        SaveItemList();
        SaveItemStopCom();
    }

    /// <summary>
    /// Moves an item back into container id and animates it there. The id is usually the item's own
    /// container, or the placeholder's slot when called from OnClickItemStopBtn.
    /// </summary>
    private void ReturnBack(ItemCom itemCom, int id)
    {
        itemCom.ReturnBack(mainPanel.ItemParent().InverseTransformPoint(iItemContainerList[id].transform.position));
        Vector3 localPos = iItemContainerList[id].transform.position;
        localPos = mainPanel.GetEmptyItemGroup().InverseTransformPoint(localPos);
        itemCom.ownItem.itemPosition = localPos;

        int idTemp = itemCom.belongTo.id;
        itemCom.belongTo.FinishLauncherFirework();
        itemCom.belongTo.ClearItemCom();
        iItemContainerList[id].itemCom = itemCom;
        itemCom.belongTo = iItemContainerList[id];

        itemCom.SetScale(false);
        itemCom.SetDrag(true);
        if (id < launcherItemComNum)
        {
            itemCom.SetScale(true);
            itemCom.SetDrag(true);
            iItemContainerList[id].SetLauncherImg(false);
            Debug.Log("有点大" + id + "呵呵" + itemCom.ownItem.itemType);
            iItemContainerList[id].
                StartLauncherFirework(mainPanel.GetEffectGroup(), (int)itemCom.ownItem.itemType);
            iItemContainerList[id].OnPlayBlastCb = OnPlayBlast;

            ChangeItemStop(idTemp, itemCom.belongTo.id);
        }
        else
        {
            // For example, clicking the placeholder in slot 7 whose item sits on launcher 2 calls
            // this with id 7. Launcher 2 is cleared, the item moves to 7, and the record for item
            // container 2 is removed together with its placeholder.
            DestroyItemStop(idTemp);

        }



        SaveItemList();
        SaveItemStopCom();
    }

    private void ChangeTwoItemPos(ItemCom first, ItemCom second)
    {

        // Placeholder ids are read before the two ReturnBack calls, because those calls re-point
        // or delete records keyed by these containers.
        int idInit = first.belongTo.id;
        int idTarget = second.belongTo.id;
        int idInitItemStop = -1;
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemCom == idTarget)
            {
                idInitItemStop = itemStopDic[i].idItemStopCom;
                break;
            }
        }

        int idTargetItemStop = -1;
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemCom == idInit)
            {
                idTargetItemStop = itemStopDic[i].idItemStopCom;
                break;
            }
        }

        ReturnBack(second, idInit);
        ReturnBack(first, idTarget);
        // The second ReturnBack clears first's old container, which by then holds second, so both
        // assignments are restored here.
        iItemContainerList[idInit].itemCom = second;
        iItemContainerList[idTarget].itemCom = first;

        first.ShowChangePosAnim();
        second.ShowChangePosAnim();


        DestroyItemStop(first.belongTo.id);
        DestroyItemStop(second.belongTo.id);

        // The placeholder that belonged to the target container is rebuilt for the same container,
        // now with first's type.
        if (idInitItemStop != -1)
        {
            CreateItemStop(idInitItemStop, idTarget, first.ownItem.itemType);

        }

        // When both containers are launchers, the other placeholder is rebuilt as well, and both
        // launchers restart with their new types.
        if (idInit < 5 && idTarget < 5)
        {
            CreateItemStop(idTargetItemStop, idInit, second.ownItem.itemType);

            iItemContainerList[idInit].FinishLauncherFirework();
            iItemContainerList[idTarget].FinishLauncherFirework();
            iItemContainerList[idInit].
                StartLauncherFirework(mainPanel.GetEffectGroup(), (int)second.ownItem.itemType);
            iItemContainerList[idTarget].
                StartLauncherFirework(mainPanel.GetEffectGroup(), (int)first.ownItem.itemType);
        }


        SaveItemStopCom();
        SaveItemList();
    }

    /// <summary>
    /// Re-points only the first record whose item container is idInit; if none matches, nothing
    /// changes.
    /// </summary>
    private void ChangeItemStop(int idInit, int idCurrent)
    {
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemCom == idInit)
            {
                itemStopDic[i].idItemCom = idCurrent;
                break;
            }
        }
    }

    /// <summary>
    /// Removes only the first record whose item container is idInit, after destroying its
    /// placeholder object and clearing the container's reference. If none matches, nothing happens.
    /// </summary>
    private void DestroyItemStop(int idInit)
    {
        int idTemp = -1;
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemCom == idInit)
            {
                idTemp = i;
                break;
            }
        }
        if (idTemp != -1)
        {
            Destroy(iItemContainerList[itemStopDic[idTemp].idItemStopCom].itemStopCom.gameObject);
            iItemContainerList[itemStopDic[idTemp].idItemStopCom].itemStopCom = null;
            itemStopDic.RemoveAt(idTemp);
        }

    }

    private void OnPlayBlast(ItemType i)
    {
        mainPanel.ShowWindowLight(i);
    }

    /// <summary>
    /// The dragged item is consumed and the target item in container n is upgraded by one type
    /// value. For example, two items of value 7 leave one item of value 8. ItemType.Twenty is the
    /// cap, so two Twenty items merge into a Twenty.
    /// </summary>
    private void Merge(int n, ItemCom itemCom)
    {
        ItemType temType = ItemType.None;
        if (itemCom.ownItem.itemType != ItemType.Twenty)
        {
            temType = ++itemCom.ownItem.itemType;
        }
        else
        {
            temType = itemCom.ownItem.itemType;
        }
        itemCom.gameObject.SetActive(false);
        Destroy(itemCom.gameObject);
        ItemCom targetItemCom = iItemContainerList[n].itemCom;
        targetItemCom.ownItem.itemType = temType;
        DestroyItemStop(itemCom.belongTo.id);
        itemCom.belongTo.FinishLauncherFirework();
        itemCom.belongTo.ClearItemCom();

        // A launcher target is restarted so it fires the upgraded type.
        if (n < 5)
        {
            iItemContainerList[n].FinishLauncherFirework();
            iItemContainerList[n].StartLauncherFirework(mainPanel.GetEffectGroup(), (int)temType);
        }
        targetItemCom.ShowMergeAnimation();
        JudgeCurrentItemType(temType);

        // The target's placeholder record, if any, takes the new type and its image is redrawn to
        // match.
        int idTemp = -1;
        for (int i = 0; i < itemStopDic.Count; i++)
        {
            if (itemStopDic[i].idItemCom == n)
            {
                idTemp = i;
                break;
            }
        }
        if (idTemp != -1)
        {
            itemStopDic[idTemp].itemType = temType;
            ItemFactory.ChangeItemStopImg(iItemContainerList[itemStopDic[idTemp].idItemStopCom].itemStopCom, temType);
        }


        SaveItemList();
        SaveItemStopCom();

        Mgr.audioMgr.PlayChestExplode();
    }
    #endregion


    private void OnMergeGetExperienceCb()
    {
        // Experience and level are saved here because this path records no purchase. While a
        // GuidePanel is open, no level-up panel appears and the unlock refresh is skipped, but the
        // new level is still saved.
        bool canLevelUp = GetExperience();
        SaveStatic.SaveExperienceAndLevel(ownExperience, level);
        EvtDispatcher.Trigger(Events.OnGetExperience);
        if (canLevelUp&&Mgr.uiMgr.Get<GuidePanel>()==null)
        {
            Mgr.uiMgr.Add<LevelUpPanel>();
            GetLevelUpReward();
        }
    }


    #region LevelUp
    private void GetLevelUpReward()
    {
        // Re-applies the saved unlock flags, so slots unlocked by the new level take effect. This
        // also re-enables the layout groups.
        InitLockMessage();
    }

    /// <summary>
    /// Snaps every item and placeholder onto its container's current position in the item parent's
    /// local space. It is scheduled 0.1 s after a level-up, after the unlock refresh has run.
    /// </summary>
    private void LevelUpChangePos()
    {
        for (int i = 0; i < iItemContainerList.Count; i++)
        {
            Vector3 localPos = mainPanel.ItemParent().InverseTransformPoint(iItemContainerList[i].transform.position);
            if (iItemContainerList[i].itemCom != null)
            {
                iItemContainerList[i].itemCom.ownItem.itemPosition = localPos;
                iItemContainerList[i].itemCom.transform.localPosition = localPos;
            }
            if (iItemContainerList[i].itemStopCom != null)
            {
                iItemContainerList[i].itemStopCom.transform.localPosition = localPos;
            }
        }
    }

    #endregion

    #region 获取经验
    /// <summary>
    /// Adds one merge's worth of experience. Reaching the total required moves to the next level
    /// and resets experience to 0, discarding any excess. For example, 90 + 15 against a total of
    /// 100 gives level + 1 and 0 experience. The caller persists the result.
    /// </summary>
    private bool GetExperience()
    {
        bool canLevelUp;
        float deltaExperience = SaveStatic.GetMergeExperience();
        float totalExperience = SaveStatic.GetTotalExperience();

        if (deltaExperience + ownExperience >= totalExperience)
        {
            level = SaveStatic.GetLevel() + 1;
            ownExperience = 0;
            canLevelUp = true;

            SupportBehavior.inst.AddCbAfter(0.1f, () =>
            {
                LevelUpChangePos();
            });
        }
        else
        {
            level = SaveStatic.GetLevel();
            ownExperience = ownExperience + deltaExperience;
            canLevelUp = false;

        }
        return canLevelUp;
    }
    #endregion


    private void JudgeCurrentItemType(ItemType itemType)
    {
        // Only a type above the highest reached one counts. For example, merging up to 6 while the
        // highest is 5 logs the event, advances the saved type and shows the new-firework panel.
        if ((int)itemType > (int)SaveStatic.GetCurrentItemType())
        {
            string eventName = ((int)itemType).ToString();
            Mgr.analyMgr.Event("FireworkUpgradeLevel", 
                eventName);

            SaveStatic.AddCurrentItemType();
            Mgr.uiMgr.Add<FireworkShowPanel>();
        }
    }

    #region createItem
    /// <summary>
    /// Returns the first board index with no item, no placeholder and canPlace set. Launchers are
    /// never chosen, and -1 means the board is full.
    /// </summary>
    private int GetCreateItemPosition()
    {
        for (int i = launcherItemComNum; i < iItemContainerList.Count; i++)
        {
            if (iItemContainerList[i].itemCom == null
                && iItemContainerList[i].itemStopCom == null
                && iItemContainerList[i].canPlace)
            {
                return i;
            }
        }
        return -1;
    }

    private void OnPlayMergeEffect(ItemCom ic)
    {
        mainPanel.PlayMergeEffect(ic.transform.position);
    }

    private void OnGetExperienceEffect(ItemCom ic)
    {
        mainPanel.GetExperienceEffect(ic.transform.position);
    }

    /// <summary>
    /// Creates an item in container num and registers it on both sides: the container points at the
    /// item and the item points back. For a launcher, the launcher image, firework and scale are
    /// applied after delayTime. A board item appears at once.
    /// </summary>
    private ItemCom CreateItem(int num, ItemType itemType, float delayTime = 0,bool isPackage=false)
    {
        IItemContainer iContainer = iItemContainerList[num];
        Transform iTran = itemFactory.CreateItem(itemType,
                                                    mainPanel.ItemParent(),
                                                    mainPanel.ItemParent().InverseTransformPoint(iContainer.transform.position));
        Item iItem = new Item();
        iItem.itemType = itemType;
        iItem.itemPosition = iTran.localPosition;
        ItemCom itemCom = iTran.gameObject.GetMissingComponent<ItemCom>();
        itemCom.PlayMergeEffect = OnPlayMergeEffect;
        itemCom.PlayGetExperienceEffect = OnGetExperienceEffect;
        itemCom.ownItem = iItem;
        itemCom.belongTo = iItemContainerList[num];
        iContainer.itemCom = itemCom;
        if (num < launcherItemComNum)
        {
            SupportBehavior.inst.AddCbAfter(delayTime, () =>
            {
                iItemContainerList[num].SetLauncherImg(false);
                iItemContainerList[num].
                    StartLauncherFirework(mainPanel.GetEffectGroup(), (int)itemType);
                itemCom.SetScale(true);
                itemCom.SetDrag(true);
                iItemContainerList[num].OnPlayBlastCb = OnPlayBlast;
            });
        }

        // The save happens before the package flag is applied; the item type and container are the
        // values that get saved.
        SaveItemList();
        if (isPackage)
        {
            itemCom.BecomePackage();
        }

        // Guide steps 3 and 4 require guidePanel to exist; each new item becomes a guide target.
        if(SaveStatic.GetForceGuideStep()==3 || SaveStatic.GetForceGuideStep() == 4)
        {
            guidePanel.AddGuideObject(itemCom.gameObject);
            guidePanel.InitAddClickBtnNum();
        }

        return itemCom;
    }

    /// <summary>
    /// Rebuilds the saved item list from scratch, with one entry per container that holds an item,
    /// keyed by container id.
    /// </summary>
    private void SaveItemList()
    {
        List<ItemSave> temDic = new List<ItemSave>();
        ItemSave temItemSave = new ItemSave();
        for (int i = 0; i < iItemContainerList.Count; i++)
        {
            if (iItemContainerList[i].itemCom != null)
            {
                temItemSave.id = iItemContainerList[i].id;
                temItemSave.itemType = iItemContainerList[i].itemCom.ownItem.itemType;
                temDic.Add(temItemSave);
            }
        }
        SaveStatic.SetItemComDic(temDic);
    }

    #endregion



    void OnDestroy()
    {
        EvtDispatcher.RemoveListener(Events.OnEndDrag, OnEndDrag);
        EvtDispatcher.RemoveListener(Events.OnBuyFirework, OnBuyFirework);
        EvtDispatcher.RemoveListener(Events.OnAskForLauncherGuide, OnAskForLauncherGuide);
        EvtDispatcher.RemoveListener(Events.OnStartDrag, OnStartDrag);
        EvtDispatcher.RemoveListener(Events.OnClickPackageFirework, OnFinishShakeCreateEff);
        EvtDispatcher.RemoveListener(Events.OnShowAdsGuide, OnShowAdsGuide);
        EvtDispatcher.RemoveListener(Events.OnAskForReadyForSpeedUpAdsGuide, OnAskForReadyForSpeedUpAdsGuide);
        EvtDispatcher.RemoveListener(Events.OnGetAdPackage, OnGetAdPackage);
        EvtDispatcher.RemoveListener(Events.OnReadyToGetAdPackage, OnReadyToGetAdPackage);
        EvtDispatcher.RemoveListener(Events.OnPointerDown, OnPointerDown);
        EvtDispatcher.RemoveListener(Events.OnPointerUp, OnPointerUp);
        // Guards against the SupportBehavior instance already being gone during teardown.
        if (SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
        // Only launcher containers have their blast callbacks cleared, along with their items'
        // effect callbacks.
        for (int i = 0; i < launcherItemComNum; i++)
        {
            iItemContainerList[i].OnPlayBlastCb = null;
            if (iItemContainerList[i].itemCom != null)
            {
                iItemContainerList[i].itemCom.PlayMergeEffect = null;
                iItemContainerList[i].itemCom.PlayGetExperienceEffect = null;
            }


        }
    }  
}
