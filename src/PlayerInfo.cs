/*
 * Holds the player's saved progress: board items, fireworks, coins, level, shop and ad counters,
 * buffs, guide progress and sound settings. InitDefault fills every field with the values of a new
 * game, including fixed-size arrays for slots and shop tiers.
 */
using PririTo;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo : BaseSaveInfo
{
    public List<Vector3> emptyItemPosition;
    public List<Item> itemGroup;
    public int createFireworkCdLv;
    public float fireworkInitLv;
    public int playFireworkCdLv;
    public long coin;
    public List<Firework> fireworkList;
    public List<ItemSave> itemComList;
    public ItemType currentItemType;
    public int level;
    public bool[] launcherItemArray;
    public bool[] emptyItemArray;
    public int emptyItemNum;
    public float ownExperience;
    public int currentAdNum;
    public int totalAdNum;
    public int addOfflineShop;
    public int reduceCostShop;
    public int[] addOfflineShopAdArray;
    public int[] reduceCostShopAdArray;
    public List<ItemStopSave> placeHolderDic;
    public bool[] speedUpAwardNum;
    public bool haveSpeedUpBuff;
    public bool haveAddRevenueBuff;
    public bool isFinishForceGuide;
    public int forceGuideStep;
    public bool isFinishAdsGuide;
    public bool canPlaySound;
    public bool canPlayBgm;
    public int needToGetAdPackageNum;
    public int addRevenueBuffRate;
    public bool readyToGetAdPackage;
    public GiftType guideGetGiftType;
    public bool needToJudgeShowShopGuide;
    /// <summary>
    /// Runs for a fresh save and replaces every list and array with a new one.
    /// </summary>
    public override void InitDefault()
    {
        emptyItemPosition = new List<Vector3>();
        itemGroup = new List<Item>();
        createFireworkCdLv = 0;
        fireworkInitLv = 1;
        playFireworkCdLv = 1;
        // A new player starts with 1000 coins at level 1.
        coin = 1000;
        fireworkList = new List<Firework>();
        itemComList = new List<ItemSave>();
        placeHolderDic = new List<ItemStopSave>();
        currentItemType = ItemType.One;
        level = 1;
        ownExperience = 0;
        currentAdNum = 0;
        totalAdNum = 0;
        addOfflineShop = 0;
        reduceCostShop = 0;
        // A rate of 1 leaves revenue unchanged until a buff raises it.
        addRevenueBuffRate = 1;
        // Both shop ad arrays have 10 entries, each starting at 0.
        addOfflineShopAdArray = new int[10];
        for (int i = 0; i < addOfflineShopAdArray.Length; i++)
        {
            addOfflineShopAdArray[i] = 0;
        }
        reduceCostShopAdArray = new int[10];
        for (int i = 0; i < reduceCostShopAdArray.Length; i++)
        {
            reduceCostShopAdArray[i] = 0;
        }
        haveSpeedUpBuff = false;
        haveAddRevenueBuff = false;
        isFinishForceGuide = false;
        isFinishAdsGuide = false;
        // Guide steps are counted from 1.
        forceGuideStep = 1;
        // All 5 speed-up award entries start as true.
        speedUpAwardNum = new bool[5];
        for (int i = 0; i < speedUpAwardNum.Length; i++)
        {
            speedUpAwardNum[i] = true;
        }
        // Of the 5 launcher slots, only indices 0 and 1 start as true.
        launcherItemArray = new bool[5];
        for (int i = 0; i < launcherItemArray.Length; i++)
        {
            launcherItemArray[i] = false;
        }
        launcherItemArray[0] = true;
        launcherItemArray[1] = true;
        // All 10 empty-item entries start as true, so emptyItemNum starts at 10 to match that
        // count.
        emptyItemArray = new bool[10];
        for (int i = 0; i < emptyItemArray.Length; i++)
        {
            emptyItemArray[i] = true;
        }
        emptyItemNum = 10;
        canPlaySound = true;
        canPlayBgm = true;
        needToGetAdPackageNum = 0;
        readyToGetAdPackage = false;
        guideGetGiftType = GiftType.None;
        needToJudgeShowShopGuide = true;
    }
}
