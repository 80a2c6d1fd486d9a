/*
 * Caches player progress in static fields and writes each change through to the saved PlayerInfo
 * record. Most getters read the save only while their cache still holds a marker value (null, -1,
 * ItemType.None, GiftType.None or an unset init flag), and serve memory after that. Setters load
 * PlayerInfo, change the saved record and the cache in the same way, then save; coin changes fire
 * Events.OnChangeCoin. The price, earnings and shop tables are plain functions of an id or a shop
 * level, and GetOffline folds in the offline shop level.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveStatic
{
    //在背包界面显示的礼物
    private static List<Item> itemGroup;

    //可以合成的背包礼物列表
    private static List<ItemSave> itemComList;

    //红包的类型
    private static ItemType currentItemType;

    //发射器的array
    private static bool[] launcherItemArray;

    //地面的array
    private static bool[] emptyItemArray;

    //创建存储的dis
    private static List<ItemStopSave> placeHolderDic;

    //reduceCostShop的广告次数
    private static int[] reduceCostShopAdArray;

    //addOfflineShop的广告次数存储
    private static int[] addOfflineShopAdArray;

    //一小时奖励次数存储
    private static bool[] speedUpAwardNum;

    //是否拥有3倍buff
    private static bool haveSpeedUpBuff;
    //是否初始化过3倍buff
    private static bool haveInitSpeedUpBuff;

    //是否拥有二倍收益buff
    private static bool haveAddRevenueBuff;
    //是否初始化过二倍收益buff
    private static bool haveInitAddRevenueBuff;

    //强制引导是否已经完成
    private static bool isFinishForceGuide;
    //是否已經初始化過
    private static bool haveInitIsFinishForceGuide;

    //广告引导商店是否完成
    private static bool isFinishAdsGuide;
    //是否初始化过广告引导
    private static bool haveInitIsFinishAdsGuide;

    //是否可以领取网络礼包
    private static bool readyToGetAdPackage;
    //是否初始化过是否能够领取网络礼包
    public static bool initReadyToGetAdPackage;

    //是否需要进入商店引导
    private static bool needToShowShopGuide;
    //是否初始化过是否需要显示商店引导
    private static bool haveInitNeedToShowShopGuide;

    //添加道具到itemGroup里面
    public static void AddItemList(Item item)
    {
        // Appends to both the saved record and the cached list; the cache is not loaded here, so
        // GetItemList must have run first.
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.itemGroup.Add(item);
        itemGroup.Add(item);
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取itemGroup
    public static List<Item> GetItemList()
    {
        if (itemGroup == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            // The cache is a new list, so adding to it does not add to the loaded record's list.
            itemGroup = p.itemGroup.Count > 0 ? new List<Item>(p.itemGroup) : new List<Item>();
        }
        return itemGroup;
    }

    //添加新烟花
    public static void AddFireworkInitLv()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Advances the saved counter and the cached enum value by one step each.
        p.fireworkInitLv++;
        fireworkInitLv = fireworkInitLv + 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取最大的烟花类型
    public static ItemType GetFireworkInitType()
    {
        // ItemType.None marks the cache as unloaded; on first read the saved int is cast to the
        // enum.
        if (fireworkInitLv == ItemType.None)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            fireworkInitLv = (ItemType)p.fireworkInitLv;
        }
        return fireworkInitLv;
    }

    //根据烟花ID获取放烟花的cd
    public static float GetPlayFireworkCd(int id)
    {
        // Every id gets the same 5 second cooldown, and the id is not used.
        return 5f;
    }

    //获取放烟花的最小cd
    public static float GetPlayFireworkMinCd()
    {
        return 7f;
    }

    //获取金钱
    public static long GetCoin()
    {
        // -1 marks the cache as unloaded, so a saved balance of -1 would be reread from the save
        // on every call.
        if (coin == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            coin = p.coin;

        }
        return coin;
    }

    //设置金钱
    public static void SetCoin(long c)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        long lastC = p.coin;
        p.coin = c;
        coin = c;
        Mgr.saveMgr.Save<PlayerInfo>(p);
        // The event carries the balance from before the change, so listeners can compare it with
        // GetCoin.
        EvtDispatcher.Trigger(Events.OnChangeCoin, lastC);
    }

    //获取烟花的集合
    public static List<Firework> GetFireWorkList()
    {
        // An empty cache counts as unloaded, so when the saved list is also empty, every call
        // reloads it.
        if (fireworkList.Count == 0)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            fireworkList = new List<Firework>(p.fireworkList);
        }
        return fireworkList;
    }

    //增加新的烟花到存储列表中
    public static void AddFireworkList(Firework f)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Ids stay unique in the saved list: an id already present leaves both lists and the save
        // untouched.
        for (int i = 0; i < p.fireworkList.Count; i ++)
        {
            if (p.fireworkList[i].id == f.id)
            {
                return;
            }
        }
        // Separate copies go into the record and the cache, so later ownNum changes must be made
        // to both, as BuyFirework does.
        p.fireworkList.Add(new Firework(f));
        fireworkList.Add(new Firework(f));
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //根据烟花ID获取烟花的价格
    public static long GetFireworkCost(Firework f, float reduceCost)
    {
        // The price grows geometrically with ownNum and is cut by the fraction reduceCost.
        // Example: id 1 with ownNum 2 and reduceCost 0.25 gives 100 * 1.07^2 * 0.75 = 85.87, which
        // truncates to 85.
        long c = GetFireworkInitCost(f.id);
        long result = 0;
        if (f.id == 1)
        {
            result = (long)(c * Mathf.Pow(1.07f, f.ownNum)*(1-reduceCost));
        }
        else
        {
            // Every other id uses a growth factor of 1.175. Example: id 2 with ownNum 1 and no
            // discount gives 1500 * 1.175, which truncates to 1762.
            result = (long)(c * Mathf.Pow(1.175f, f.ownNum)*(1 - reduceCost));
        }
        return result;
    }

    //根据烟花ID获取基准价格
    static long GetFireworkInitCost(int id)
    {
        // Ids outside 1 to 20 fall to the default branch and cost 0.
        long cost = 0;
        switch (id)
        {
            case 1:
                cost = 100;
                break;
            case 2:
                cost = 1500;
                break;
            case 3:
                cost = 4800;
                break;
            case 4:
                cost = 14880;
                break;
            case 5:
                cost = 46200;
                break;
            case 6:
                cost = 143000;
                break;
            case 7:
                cost = 443300;
                break;
            case 8:
                cost = 1374000;
                break;
            case 9:
                cost = 9850000;
                break;
            case 10:
                cost = 14512000;
                break;
            case 11:
                cost = 49340000;
                break;
            case 12:
                cost = 172691000;
                break;
            case 13:
                cost = 621689000;
                break;
            case 14:
                cost = 1902000000;
                break;
            case 15:
                cost = 3802000000;
                break;
            case 16:
                cost = 5500000000;
                break;
            case 17:
                cost = 7800000000;
                break;
            case 18:
                cost = 100;
                break;
            case 19:
                cost = 100;
                break;
            case 20:
                cost = 100;
                break;
            default:
                break;
        }
        return cost;
    }

    //购买烟花
    public static void BuyFirework(int id)
    {
        // Matches by id in the cached list and increments the same index in the saved list, so
        // both lists must hold fireworks in the same order. An id that is not found changes
        // nothing, but the save still happens.
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        for (int i = 0; i < fireworkList.Count; i++)
        {
            if (fireworkList[i].id == id)
            {
                fireworkList[i].ownNum++;
                p.fireworkList[i].ownNum++;
            }
        }
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //设置背包中商品可以合成的字典
    public static void SetItemComDic(List<ItemSave> iList)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // After the old saved list is cleared, the record and the cache both hold iList itself, so
        // later edits to iList reach both.
        p.itemComList.Clear();
        p.itemComList = iList;
        itemComList = iList;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取背包中商品可以合成的字典
    public static List<ItemSave> GetItemComDic()
    {
        if (itemComList == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            // Loads a new list here, unlike the setter, which shares the caller's list.
            itemComList = new List<ItemSave>(p.itemComList);
        }
        return itemComList;
    }

    //获取红包类型
    public static ItemType GetCurrentItemType()
    {
        // ItemType.None marks the cache as unloaded.
        if (currentItemType == ItemType.None)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            currentItemType = p.currentItemType;
        }
        return currentItemType;
    }

    //增加红包类型
    public static void AddCurrentItemType()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.currentItemType = p.currentItemType + 1;
        currentItemType = currentItemType + 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取烟花离线收益
    public static long GetOffline(int id)
    {
        // Unknown ids leave offline at 0, so the scaling below also yields 0.
        long offline = 0;
        switch (id)
        {
            case 1:
                offline = 4;
                break;
            case 2:
                offline = 9;
                break;
            case 3:
                offline = 19;
                break;
            case 4:
                offline = 40;
                break;
            case 5:
                offline = 85;
                break;
            case 6:
                offline = 178;
                break;
            case 7:
                offline = 375;
                break;
            case 8:
                offline = 790;
                break;
            case 9:
                offline = 1663;
                break;
            case 10:
                offline = 3502;
                break;
            case 11:
                offline = 7372;
                break;
            case 12:
                offline = 15520;
                break;
            case 13:
                offline = 32673;
                break;
            case 14:
                offline = 68785;
                break;
            case 15:
                offline = 144811;
                break;
            case 16:
                offline = 304865;
                break;
            case 17:
                offline = 641822;
                break;
            case 18:
                offline = 1351000;
                break;
            case 19:
                offline = 2845000;
                break;
            case 20:
                offline = 5989000;
                break;
            default:
                break;
        }
        // Every entry is scaled by 7.5 and raised by the Earnings upgrade. For example, id 1 gives
        // 4 * 1.5 * 5 = 30, or 31 at Earnings level 1 (+5%).
        offline = (long)(offline * 1.5f * 5 * (1 + GetAddOfflineShopResult(GetAddOfflineShopLv())));
        return offline;
    }

    //获取离线收益的最大值
    public static long GetMaxOffline()
    {
        // Uses only Const values: the initial amount times FRICTION_OFFLINE raised to the tenth
        // power, with no player state read.
        return (long)(Const.INIT_OFFLINE * Mathf.Pow(Const.FRICTION_OFFLINE, 10));
    }

    //获取发射器矩阵
    public static bool[] GetLauncherItemArray()
    {
        // The cache keeps the array reference taken from the loaded record.
        if (launcherItemArray == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            launcherItemArray = p.launcherItemArray;
        }
        return launcherItemArray;
    }

    //增加发射器矩阵
    public static void AddLauncherItemArray(int num)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Sets up to num false slots to true, lowest index first, and stops once num slots are set
        // or the array ends; num 0 sets nothing.
        int enableNum = 0;
        for (int i = 0; i < p.launcherItemArray.Length; i ++)
        {
            if (enableNum == num)
                break;
            if (p.launcherItemArray[i] == false)
            {
                p.launcherItemArray[i] = true;
                // The cached array is written as well, so GetLauncherItemArray must have loaded it
                // first.
                launcherItemArray[i] = true;
                enableNum++;
            }
        }
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取地表矩阵
    public static bool[] GetEmptyItemArray()
    {
        if (emptyItemArray == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            emptyItemArray = p.emptyItemArray;
        }
        return emptyItemArray;
    }

    //增加地表矩阵
    public static void AddEmptyItemArray(int num)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // The array is treated as two equal halves, each filled with true from its start; adding 0
        // returns before anything is saved.
        int finalNum = p.emptyItemNum + num;
        if (finalNum == p.emptyItemNum)
            return;
        // Example: with length 8 (left 4), emptyItemNum 3 and num 2, finalNum is 5 and finalLeft
        // 2. Slots 0-1 and 4-5 become true and 2-3 and 6-7 false, then the odd extra sets slot 6,
        // giving five true slots.
        int finalLeft = finalNum / 2;
        int left = p.emptyItemArray.Length / 2;
        for (int i = 0; i < finalLeft; i++)
        {
            p.emptyItemArray[i] = true;
            emptyItemArray[i] = true;
        }
        for (int i = finalLeft; i < left; i++)
        {
            p.emptyItemArray[i] = false;
            emptyItemArray[i] = false;
        }

        for (int i = left; i < left + finalLeft; i++)
        {
            p.emptyItemArray[i] = true;
            emptyItemArray[i] = true;
        }
        for (int i = left + finalLeft; i < left * 2; i++)
        {
            p.emptyItemArray[i] = false;
            emptyItemArray[i] = false;
        }
        // An odd count puts its extra slot in the second half, right after that half's run of true
        // slots.
        if (finalLeft * 2 != finalNum)
        {
            p.emptyItemArray[left + finalLeft] = true;
            emptyItemArray[left + finalLeft] = true;
        }
        // The stored count is the running total, so the next call adds to it.
        p.emptyItemNum = finalNum;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取玩家等级
    public static int GetLevel()
    {
        // -1 marks the cache as unloaded.
        if (level == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            level = p.level;
        }
        return level;
    }

    //增加玩家等级
    public static void AddLevel()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.level += 1;
        level += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取当前等级的总经验
    public static float GetTotalExperience()
    {
        // At level 1 the exponent is 0, so the total equals Const.INIT_TOTALEXPERIENCE, and each
        // later level multiplies it by FRICTION_TOTALEXPERIENCE.
        return Const.INIT_TOTALEXPERIENCE * Mathf.Pow(Const.FRICTION_TOTALEXPERIENCE, GetLevel() - 1);
    }

    //获取合成所需经验
    public static float GetMergeExperience()
    {
        // Equals 1 at level 1 and is multiplied by FRICTION_MERGEEXPERIENCE for each level above
        // that.
        return Mathf.Pow(Const.FRICTION_MERGEEXPERIENCE, GetLevel() - 1);
    }

    //获取已拥有经验
    public static float GetOwnExperience()
    {
        if (ownExperience == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            ownExperience = p.ownExperience;
        }
        return ownExperience;
    }

    //设置已拥有经验
    public static void SetOwnExperience(float exp)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.ownExperience = exp;
        ownExperience = exp;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //设置已存储放置板的实体dic
    public static void SetPlaceHolderDic(List<ItemStopSave> itemStopDic)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.placeHolderDic.Clear();
        // Both lists are cleared and refilled item by item, so they end up with the same items
        // without sharing itemStopDic; the cache must already be loaded.
        placeHolderDic.Clear();
        foreach (ItemStopSave i in itemStopDic)
        {
            p.placeHolderDic.Add(i);
            placeHolderDic.Add(i);
        }
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取已存储放置板的实体dic
    public static List<ItemStopSave> GetPlaceHolderDic()
    {
        if (placeHolderDic == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            placeHolderDic = new List<ItemStopSave>(p.placeHolderDic);
        }
        // Returns a copy, so callers can change it freely; only SetPlaceHolderDic stores changes.
        return new List<ItemStopSave>(placeHolderDic);
    }

    //获取可用的广告次数
    public static int GetCurrentAdNum()
    {
        if (currentAdNum == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            currentAdNum = p.currentAdNum;
        }
        return currentAdNum;
    }

    //使用广告次数
    public static void UseAd(int lv)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // The amount depends on lv through GetShopNeedAd: 1 for levels 0-3, 2 for 4-7 and 3
        // otherwise.
        p.currentAdNum -= GetShopNeedAd(lv);
        currentAdNum -= GetShopNeedAd(lv);
        Mgr.saveMgr.Save<PlayerInfo>(p);
        // Fires the coin event with the current balance, where SetCoin passes the previous one.
        EvtDispatcher.Trigger(Events.OnChangeCoin, p.coin);
    }

    //增加可用广告次数
    public static void AddAdNum()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.currentAdNum += 1;
        currentAdNum += 1;
        // The spendable count and the lifetime total each rise by one.
        p.totalAdNum += 1;
        totalAdNum += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //增加离线商店的等级
    public static void AddAddOfflineShopLv()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.addOfflineShop += 1;
        // One level per call; GetAddOfflineShopResult maps the level to the bonus that GetOffline
        // applies.
        addOfflineShop += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取离线商店的等级
    public static int GetAddOfflineShopLv()
    {
        if (addOfflineShop == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            addOfflineShop = p.addOfflineShop;
        }
        return addOfflineShop;
    }

    //增加冷却时间缩短商店的等级
    public static void AddReduceCostShopLv()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.reduceCostShop += 1;
        reduceCostShop += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取冷却时间缩短商店的等级
    public static int GetReduceCostShopLv()
    {
        if (reduceCostShop == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            reduceCostShop = p.reduceCostShop;
        }
        // -1 marks the cache as unloaded.
        return reduceCostShop;
    }

    //获取减少发射成本的广告次数
    public static int[] GetReduceCostShopAdArray()
    {
        if (reduceCostShopAdArray == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            reduceCostShopAdArray = p.reduceCostShopAdArray;
        }
        return reduceCostShopAdArray;
    }

    //增加减少发射成本的广告次数
    public static void AddReduceCostShopAdArray(int i)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // i must be a valid index in both the saved and the cached array.
        p.reduceCostShopAdArray[i] += 1;
        reduceCostShopAdArray[i] += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取添加离线收益的广告次数
    public static int[] GetAddOfflineShopAdArray()
    {
        if (addOfflineShopAdArray == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            addOfflineShopAdArray = p.addOfflineShopAdArray;
        }
        return addOfflineShopAdArray;
    }

    //增加将离线收益的广告次数
    public static void AddAddOfflineShopAdArray(int i)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.addOfflineShopAdArray[i] += 1;
        addOfflineShopAdArray[i] += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取根据购买次数获取增加离线收益的倍率
    public static float GetAddOfflineShopResult(int n)
    {
        // n counts purchases; 0, negatives and anything above 10 give 0. Example: 4 purchases give
        // 0.4, which GetOffline turns into a factor of 1.4.
        float result = 0;
        switch (n)
        {
            case 0:
                result = 0;
                break;
            case 1:
                result = 0.05f;
                break;
            case 2:
                result = 0.1f;
                break;
            case 3:
                result = 0.2f;
                break;
            case 4:
                result = 0.4f;
                break;
            case 5:
                result = 0.7f;
                break;
            case 6:
                result = 1.1f;
                break;
            case 7:
                result = 1.6f;
                break;
            case 8:
                result = 2.25f;
                break;
            case 9:
                result = 5f;
                break;
            case 10:
                result = 8f;
                break;
            default:
                result = 0;
                break;
        }
        return result;
    }

    //获取进入一级二级三级商店需要的广告次数
    public static int GetShopNeedAd(int lv)
    {
        int need = 0;
        // A negative lv falls through to the last branch and needs 3, as do levels 8 and up.
        if (lv >= 0 && lv <= 3)
        {
            need = 1;
        }
        else if (lv >= 4 && lv < 8)
        {
            need = 2;
        }
        else
        {
            need = 3;
        }
        return need;
    }

    //获取根据购买次数获取减少发射成本的倍率
    public static float GetReduceCostShopResult(int n)
    {
        // 0, negatives and values above 10 give 0. Example: n 5 gives 0.5, which halves a price
        // when used as reduceCost in GetFireworkCost.
        float result = 0;
        switch (n)
        {
            case 1:
                result = 0.05f;
                break;
            case 2:
                result = 0.15f;
                break;
            case 3:
                result = 0.25f;
                break;
            case 4:
                result = 0.35f;
                break;
            case 5:
                result = 0.5f;
                break;
            case 6:
                result = 0.55f;
                break;
            case 7:
                result = 0.6f;
                break;
            case 8:
                result = 0.65f;
                break;
            case 9:
                result = 0.75f;
                break;
            case 10:
                result = 0.85f;
                break;
            default:
                result = 0;
                break;
        }
        return result;
    }

    //获取发射不同烟花的每分钟离线收益
    public static long GetFireworkOfflinePerMinu(ItemType iType)
    {
        // The ItemType value is used as the firework id. Example: id 1 at offline shop level 0
        // gives 30 * 60 / 5 = 360.
        return (long)(GetOffline((int)iType) * 60 / GetPlayFireworkCd((int)iType));
    }

    //获取发射每小时奖励的次数
    public static bool[] GetSpeedUpAwardNum()
    {
        if (speedUpAwardNum == null)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            speedUpAwardNum = p.speedUpAwardNum;
        }
        return speedUpAwardNum;
    }

    //设置发射每小时奖励的次数
    public static void SetSpeedUpAwardNum(bool[] sAward)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Stores the given array reference in both the record and the cache.
        p.speedUpAwardNum = sAward;
        speedUpAwardNum = sAward;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //设置是否拥有3倍buff
    public static void SetSpeedUpBuff(bool b)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.haveSpeedUpBuff = b;
        haveSpeedUpBuff = b;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //是否拥有3倍buff
    public static bool GetHaveSpeedUpBuff()
    {
        // A separate init flag is needed because false is a valid saved value and cannot mark the
        // cache as unloaded.
        if (!haveInitSpeedUpBuff)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            haveInitSpeedUpBuff = true;
            haveSpeedUpBuff = p.haveSpeedUpBuff;
        }
        return haveSpeedUpBuff;
    }

    //设置是否拥有二倍收益buff
    public static void SetHaveAddRevenueBuff(bool b, int rate = 1)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.haveAddRevenueBuff = b;
        haveAddRevenueBuff = b;

        // rate is saved even when b is false, and callers that omit it store 1.
        p.addRevenueBuffRate = rate;
        addRevenueBuffRate = rate;

        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取二倍收益buff的数值
    public static int GetAddRevenueBuffRate()
    {
        // -1 marks the cache as unloaded.
        if (addRevenueBuffRate == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            addRevenueBuffRate = p.addRevenueBuffRate;
        }
        return addRevenueBuffRate;
    }

    //是否拥有二倍收益buff
    public static bool GetHaveAddRevenueBuff()
    {
        if (!haveInitAddRevenueBuff)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            haveInitAddRevenueBuff = true;
            haveAddRevenueBuff = p.haveAddRevenueBuff;
        }
        return haveAddRevenueBuff;
    }

    //强制引导是否已经完成
    public static bool GetIsFinishGuide()
    {
        if (!haveInitIsFinishForceGuide)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            isFinishForceGuide = p.isFinishForceGuide;
        }
        return isFinishForceGuide;
    }

    //设置强制引导是否已经完成
    public static void SetIsFinishGuide(bool b)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.isFinishForceGuide = b;
        isFinishForceGuide = b;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //广告商店引导是否已经完成
    public static bool GetIsFinishAdsGuide()
    {
        if (!haveInitIsFinishAdsGuide)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            haveInitIsFinishAdsGuide = true;
            isFinishAdsGuide = p.isFinishAdsGuide;
        }
        return isFinishAdsGuide;
    }

    //设置广告商店引导是否已经完成
    public static void SetIsFinishAdsGuide(bool b)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.isFinishAdsGuide = b;
        isFinishAdsGuide = b;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取强制引导的当前步骤
    public static int GetForceGuideStep()
    {
        if (forceGuideStep == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            forceGuideStep = p.forceGuideStep;
        }
        return forceGuideStep;
    }

    //增加强制引导的当前步骤
    public static void AddForceGuideStep()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.forceGuideStep += 1;
        forceGuideStep += 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //减少强制引导的当前步骤
    public static void DownForceGuideStep()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.forceGuideStep -= 1;
        forceGuideStep -= 1;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //保存经验和等级
    public static void SaveExperienceAndLevel(float exp, int lv)
    {
        // Writes experience and level with a single load and save.
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.ownExperience = exp;
        ownExperience = exp;

        p.level = lv;
        level = lv;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //购买烟花
    public static void BuyFirework(int id, bool isAddAd, long c, float exp, int lv)
    {
        // Applies a purchase in one save: experience, coin and level are replaced by the given
        // values, and ownNum rises only when isAddAd is true.
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.ownExperience = exp;
        ownExperience = exp;

        long lastC = p.coin;
        p.coin = c;
        coin = c;

        if (isAddAd)
        {
            for (int i = 0; i < fireworkList.Count; i++)
            {
                if (fireworkList[i].id == id)
                {
                    fireworkList[i].ownNum++;
                    // Uses the same index pairing between cache and record as the other
                    // BuyFirework.
                    p.fireworkList[i].ownNum++;
                }
            }
        }

        p.level = lv;
        level = lv;
        Mgr.saveMgr.Save<PlayerInfo>(p);
        // Like SetCoin, the event carries the balance from before the change.
        EvtDispatcher.Trigger(Events.OnChangeCoin, lastC);
    }

    //获取音效
    public static bool GetSound()
    {
        // Reads the save on every call and keeps no cache.
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        return p.canPlaySound;
    }

    //获取音乐
    public static bool GetBgm()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        return p.canPlayBgm;
    }

    //设置是否可以领取广告包
    public static void SetReadyToGetAdPackage(bool b)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.readyToGetAdPackage = b;
        readyToGetAdPackage = b;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取是否可以领取广告包
    public static bool GetReadyToGetAdPackage()
    {
        // The init flag is public, so other code can clear it to force a reload from the save.
        if (!SaveStatic.initReadyToGetAdPackage)
        {
            SaveStatic.initReadyToGetAdPackage = true;
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            readyToGetAdPackage = p.readyToGetAdPackage;
        }
        return readyToGetAdPackage;
    }

    //获取是现在在领取第几个网络礼包
    public static int GetNeedToGetAdPackageNum()
    {
        if (needToGetAdPackageNum == -1)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            needToGetAdPackageNum = p.needToGetAdPackageNum;
        }
        return needToGetAdPackageNum;
    }

    //设置是现在在领取第几个网络礼包
    public static void SetNeedToGetAdPackageNum(int num)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Negative values are clamped to 0 before being cached and saved.
        needToGetAdPackageNum = Mathf.Max(0, num);
        p.needToGetAdPackageNum = needToGetAdPackageNum;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //获取进入引导购物区以后玩家可能默认购买的物品
    public static GiftType GetGuideGiftType()
    {
        // GiftType.None marks the cache as unloaded, so a saved None is reread on every call.
        if (guideGetGiftType == GiftType.None)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            guideGetGiftType = p.guideGetGiftType;
        }
        return guideGetGiftType;
    }

    //设置进入引导购物区以后玩家可能默认购买的物品
    public static void SetGuideGiftType(GiftType gT)
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        p.guideGetGiftType = gT;
        guideGetGiftType = gT;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //标记已经执行
    public static void FinishNeedToShowShopGuide()
    {
        PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
        // Clears the saved needToJudgeShowShopGuide field and the cached needToShowShopGuide
        // together.
        p.needToJudgeShowShopGuide = false;
        needToShowShopGuide = false;
        Mgr.saveMgr.Save<PlayerInfo>(p);
    }

    //判断是否需要显示商店引导
    public static bool GetNeedToShowShopGuide()
    {
        if (!haveInitNeedToShowShopGuide)
        {
            PlayerInfo p = Mgr.saveMgr.Load<PlayerInfo>();
            needToShowShopGuide = p.needToJudgeShowShopGuide;
        }
        return needToShowShopGuide;
    }

    //烟花的初始类型
    static ItemType fireworkInitLv = ItemType.None;

    //金钱
    static long coin = -1;

    //烟花的集合
    static List<Firework> fireworkList = new List<Firework>();

    //玩家当前等级
    static int level = -1;

    //玩家当前经验
    static float ownExperience = -1;

    //当前拥有的广告次数
    static int currentAdNum = -1;

    //曾经共出现的广告次数
    static int totalAdNum = -1;

    //增加离线收益的商店的等级
    static int addOfflineShop = -1;

    //减少发射成本的商店的等级
    static int reduceCostShop = -1;

    //二倍收益的倍率
    static int addRevenueBuffRate = -1;

    //强制引导进行到了哪一步
    static int forceGuideStep = -1;

    //道具大富翁区域领取第几个网络礼包(0就是可以领取)
    static int needToGetAdPackageNum = -1;

    //进入引导购物区以后玩家可能默认购买的物品
    static GiftType guideGetGiftType = GiftType.None;
}
