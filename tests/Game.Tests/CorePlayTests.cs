/*
 * Each test edits a fresh player record through HostRun.Finished and plays a script of
 * newline-separated commands (show, click, drag, press, release, wait) against object paths under
 * the UI root. It then checks the text the host prints and the PlayerInfo that host.Player()
 * returns. Printed sections begin with "== show", so splitting on it leaves the text before the
 * first show at index 0 and each show at the index after. Items and Layout write a board as id and
 * type pairs, so a whole board can be compared as one string such as "6:2".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PririTo;
using Xunit;

// Core play (buy, move, merge, launch, recycle, level up, packages, restore), played through the
// host on a board written before the run, with the tutorials finished.
public class CorePlayTests
{
    /// <summary>
    /// Paths are built by plain concatenation, so each prefix ends in a slash; Buy clicks the buy
    /// button and then waits 0.3 seconds.
    /// </summary>
    const string M = "UI/UIRoot/MainPanel/";
    const string G = M + "Middle/EmptyItemGroup/";
    const string Buy = "click " + M + "Bottom/BuyBtn\nwait 0.3\n";

    /// <summary>
    /// Reads the arguments as id, type pairs: Items(5, 1, 6, 2) gives id 5 of type 1 and id 6 of
    /// type 2. An odd count reads past the end of the array and throws IndexOutOfRangeException.
    /// </summary>
    static List<ItemSave> Items(params int[] idType)
    {
        var list = new List<ItemSave>();
        for (int i = 0; i < idType.Length; i += 2)
        {
            list.Add(new ItemSave { id = idType[i], itemType = (ItemType)idType[i + 1] });
        }
        return list;
    }

    /// <summary>
    /// Prints the saved items in list order as id:type joined by commas, so a board built from
    /// Items(5, 1, 6, 2) and left unchanged prints "5:1,6:2".
    /// </summary>
    static string Layout(PlayerInfo p)
    {
        return string.Join(",", p.itemComList.Select(i => i.id + ":" + (int)i.itemType));
    }

    /// <summary>
    /// Counts non-overlapping occurrences from how much shorter the text gets once they are
    /// removed: "ab ab" with "ab" gives (5 - 1) / 2 = 2. An empty part divides by zero.
    /// </summary>
    static int Count(string s, string part)
    {
        return (s.Length - s.Replace(part, "").Length) / part.Length;
    }

    [Fact]
    public void BuyChargesTheShownDiscountedPriceFillsTheFirstFreeSlotAndRefusesWhenFull()
    {
        // Discount level 5 halves the price: 50 shown, 110 coins buy one, the last free slot.
        var host = HostRun.Finished(p =>
        {
            p.coin = 110;
            p.reduceCostShop = 5;
            p.itemComList = Items(5, 1, 6, 1, 7, 1, 8, 1, 9, 1, 10, 1, 11, 1, 12, 1, 13, 1);
        });
        // Trace: the first buy leaves 110 - 50 = 60 coins and the shown price rises to 53. With
        // ids 5 to 13 taken, the item lands at 14. The second buy is refused for lack of space
        // even though 60 covers 53, so the 60 coins stay.
        string o = host.Play("show " + M + "Bottom\n" + Buy + "show " + M + "Bottom\n" + Buy + "show " + M + "Middle\n");
        Assert.Contains("BuyTxt text=\"50\"", o);
        Assert.Contains("BuyTxt text=\"53\"", o);
        Assert.Contains("EnoughSpaceRemind/Text text=\"No More Parking Spaces\"", o);
        PlayerInfo s = host.Player();
        Assert.Equal(60, s.coin);
        Assert.Equal(1, s.fireworkList[0].ownNum);
        Assert.Equal(1f, s.ownExperience);
        Assert.Contains("14:1", Layout(s));
        Assert.DoesNotContain("[Exception]", o);
    }

    [Fact]
    public void DragPlacesSwapsLaunchesReturnsHomeAndComesBackFromNowhere()
    {
        var host = HostRun.Finished(p =>
        {
            p.currentItemType = ItemType.Two;
            p.itemComList = Items(5, 1, 6, 2);
        });
        // Trace: the first drag moves id 5 into the empty id 14. The second drops the type 2 item
        // on it and the two swap, so id 6 now holds type 1. The third sends that item to the
        // launcher, where it is saved as id 0, and leaves a placeholder at id 6.
        string o = host.Play("drag " + G + "Line1/Slot0 " + G + "Line2/Slot4\nwait 0.5\n"
            + "drag " + G + "Line1/Slot1 " + G + "Line2/Slot4\nwait 0.5\n"
            + "drag " + G + "Line1/Slot1 " + M + "Middle/LauncherItemGroup/Launcher0\nwait 0.5\n"
            + "show " + M + "Middle/StopItemGroup\n");
        Assert.Contains("StopItemGroup/ItemStop [button] sprite=cannon_1", o);
        PlayerInfo s = host.Player();
        Assert.Equal("0:1,14:2", Layout(s));
        Assert.Equal(6, s.placeHolderDic.Single().idItemStopCom);

        // Tapping the placeholder brings the item home; a drop over no slot sends it back.
        o = host.Play("click " + G + "Line1/Slot1\nwait 0.5\n"
            + "drag " + G + "Line2/Slot4 " + M + "Up/Level\nwait 0.5\n"
            + "show " + M + "Middle/StopItemGroup\n");
        Assert.DoesNotContain("ItemStop", o);
        s = host.Player();
        Assert.Equal("6:1,14:2", Layout(s));
        Assert.Empty(s.placeHolderDic);
        Assert.DoesNotContain("[Exception]", o);
    }

    [Fact]
    public void MergeMakesTheNextKindAddsExperienceAndShowsANewKind()
    {
        var host = HostRun.Finished(p => p.itemComList = Items(5, 1, 6, 1));
        // The two type 1 items at ids 5 and 6 merge into one type 2 item at id 6, and the one
        // experience point gained shows as slider 0.1.
        string o = host.Play("drag " + G + "Line1/Slot0 " + G + "Line1/Slot1\nwait 2\nshow\n"
            + "click UI/UIRoot/FireworkShowPanel/Bottom/EnsureBtn\nwait 0.5\nshow\n");
        string[] shows = o.Split("== show");
        Assert.Contains("ItemGroup/cannon_1 sprite=cannon_2", shows[1]);
        Assert.Equal(1, Count(shows[1], "Normal/Icon sprite=cannon_2"));
        Assert.Contains("FireworkShowPanel/Middle/NewFirework/NewFireworkImg sprite=cannon_2", shows[1]);
        Assert.Contains("LvSlider slider=0.1", shows[1]);
        Assert.DoesNotContain("FireworkShowPanel", shows[2]);
        PlayerInfo s = host.Player();
        Assert.Equal("6:2", Layout(s));
        Assert.Equal(ItemType.Two, s.currentItemType);
        Assert.Equal(1f, s.ownExperience);
    }

    [Fact]
    public void PressingAnItemMarksTheOtherGridItemsOfItsKindUntilReleased()
    {
        var host = HostRun.Finished(p => p.itemComList = Items(5, 1, 6, 1, 7, 1, 8, 2));
        string o = host.Play("press " + G + "Line1/Slot0\nshow " + M + "Middle/StopItemGroup\n"
            + "release\nshow " + M + "Middle/StopItemGroup\n");
        string[] shows = o.Split("== show");
        // Pressing id 5 marks only the two other type 1 items and not the type 2 item at id 8; the
        // second marker prints as MergeRemindObj#2.
        Assert.Equal(2, Count(shows[1], "StopItemGroup/MergeRemindObj"));
        Assert.Contains("StopItemGroup/MergeRemindObj#2\n", shows[1]);
        Assert.Equal(0, Count(shows[2], "MergeRemindObj"));
        Assert.DoesNotContain("[Exception]", o);
    }

    [Fact]
    public void LauncherFiresBlastsAndPaysTheIncomeTimesTheRevenueBuff()
    {
        // Type 3 pays 142 a shot; a running x2 revenue buff makes it 284.
        var host = HostRun.Finished(p =>
        {
            p.currentItemType = ItemType.Three;
            p.itemComList = Items(0, 3);
            p.haveAddRevenueBuff = true;
            p.addRevenueBuffRate = 2;
        }, r =>
        {
            // The buff starts at the current time and lasts 600 seconds, far longer than the 3 +
            // 2.2 + 4 = 9.2 seconds this run waits, so it covers the shot.
            r.addRevenueBeginTime = TimeUtils.GetDateTimeStr();
            r.addRevenueDurationTime = 600;
        });
        // 142 times rate 2 is 284, and 1284 - 284 = 1000 is the coin count before the shot, so
        // exactly one payment lands.
        string o = host.Play("wait 3\nshow " + M + "Middle/ItemGroup\nwait 2.2\nshow " + M + "Middle/BgGroup\n"
            + "wait 4\nshow " + M + "Middle/BgGroup\n");
        Assert.Contains("CdImg fill=0.", o);
        Assert.Contains("EffectGroup/Projectile/projectile_1", o);
        Assert.Contains("UiEffect/GetCoinEffect#1 text=\"+284\"", o);
        Assert.Contains("EffectGroup/BlastEffect/blast_3", o);
        Assert.Equal(1284, host.Player().coin);
    }

    [Fact]
    public void RecycleRefundsAFifthOfTheDiscountedPriceAndKeepsTheNewestKind()
    {
        // Earnings level 6 must not touch the refund: 20% of 100 less 55% is 9.
        var host = HostRun.Finished(p =>
        {
            p.coin = 0;
            p.reduceCostShop = 6;
            p.addOfflineShop = 6;
            p.currentItemType = ItemType.Two;
            p.itemComList = Items(5, 1, 6, 2);
        });
        string bin = M + "Middle/RecycleTrans/RecycleImg";
        string o = host.Play("drag " + G + "Line1/Slot0 " + bin + "\nwait 0.5\nshow " + M + "Middle/BgGroup/EffectGroup\n"
            + "drag " + G + "Line1/Slot1 " + bin + "\nwait 0.3\nshow " + M + "Middle/EnoughSpaceRemind\n"
            + Buy + "show " + M + "Middle/EnoughSpaceRemind\n");
        Assert.Contains("UiEffect/RecycleEffect", o);
        Assert.Contains("text=\"We Suggest You Don't Remove Newest Firework\"", o);
        // 9 coins do not buy the 45 shown, whatever the Earnings level.
        Assert.Contains("text=\"No Enough Money\"", o);
        PlayerInfo s = host.Player();
        // Only the refund for id 5 arrived: the newest kind at id 6 was kept, and the refused buy
        // took nothing.
        Assert.Equal(9, s.coin);
        Assert.Equal("6:2", Layout(s));
    }

    [Fact]
    public void LevelThreeRewardUnlocksALauncherAndEnsureCloses()
    {
        var host = HostRun.Finished(p =>
        {
            p.level = 2;
            p.ownExperience = 19;
        });
        // At level 2 with 19 experience, the one point a buy gives (as in the buy test) triggers
        // the level-up; experience then restarts at 0 and Launcher2 unlocks.
        string o = host.Play(Buy + "wait 0.7\nshow UI/UIRoot/LevelUpPanel\nshow " + M + "Middle/LauncherItemGroup/Launcher2\n"
            + "click UI/UIRoot/LevelUpPanel/Down/EnsureBtn\nwait 0.3\nshow UI/UIRoot\n");
        Assert.Contains("LevelText text=\"3\"", o);
        Assert.Contains("LauncherRewardNumText text=\"+1\"", o);
        Assert.Contains("Launcher2/Unlock/UnlockImg", o);
        Assert.Contains("LvText text=\"3\"", o);
        Assert.DoesNotContain("LevelUpPanel", o.Split("== show").Last());
        PlayerInfo s = host.Player();
        Assert.Equal(3, s.level);
        Assert.Equal(0f, s.ownExperience);
        Assert.True(s.launcherItemArray[2]);
    }

    [Fact]
    public void PackagesArriveWrappedOpenOnATapAndAFreeOneComesEvery30Seconds()
    {
        var host = HostRun.Finished(p =>
        {
            p.currentItemType = ItemType.Three;
            p.needToGetAdPackageNum = 4;
        });
        string items = "show " + M + "Middle/ItemGroup\n";
        // With the shop open, no free firework comes.
        string o = host.Play("wait 3\n" + items + "click " + G + "Line1/Slot0\nwait 0.8\n" + items + "wait 28\n" + items
            + "click " + M + "Bottom/UpgradeBtn\nwait 31\n" + items);
        // Tapping a package opens it into a type 1 item and leaves 3 wrapped. By the third show, 3
        // + 0.8 + 28 = 31.8 seconds have passed and one free package has brought the count back to
        // 4. The fourth show, after 31 seconds with the shop open, still has 4.
        string[] shows = o.Split("== show");
        Assert.Equal(4, Count(shows[1], "FireworkPackage [button]"));
        Assert.Equal(3, Count(shows[2], "FireworkPackage [button]"));
        Assert.Equal(1, Count(shows[2], "Normal/Icon sprite=cannon_1"));
        Assert.Equal(4, Count(shows[3], "FireworkPackage [button]"));
        Assert.Equal(4, Count(shows[4], "FireworkPackage [button]"));
        Assert.Equal(0, host.Player().needToGetAdPackageNum);
        Assert.DoesNotContain("[Exception]", o);
    }

    [Fact]
    public void RestartRestoresLauncherPlaceholderCoinsAndLevel()
    {
        var host = HostRun.Finished(p =>
        {
            p.coin = 2070;
            p.level = 4;
            p.ownExperience = 8;
            p.currentItemType = ItemType.Two;
            p.itemComList = Items(0, 1, 5, 2);
            // The save has the type 1 item on the launcher as id 0 with its placeholder at id 6.
            // Clicking Line1/Slot1, the slot of id 6, brings the item home, which gives "5:2,6:1".
            p.placeHolderDic = new List<ItemStopSave> { new ItemStopSave { idItemCom = 0, idItemStopCom = 6, itemType = ItemType.One } };
        });
        string o = host.Play("wait 1\nshow\nclick " + G + "Line1/Slot1\nwait 0.5\n");
        Assert.Contains("CoinTxt text=\"2.07K\"", o);
        Assert.Contains("LvText text=\"4\"", o);
        Assert.Contains("LvSlider slider=0.1", o);
        Assert.Contains("StopItemGroup/ItemStop [button] sprite=cannon_1", o);
        Assert.Contains("cannon_1/Normal/Cd/CdImg fill=", o);
        Assert.Contains("ItemGroup/cannon_2 sprite=cannon_2", o);
        // The restored placeholder still calls its item home.
        PlayerInfo s = host.Player();
        Assert.Equal("5:2,6:1", Layout(s));
        Assert.Empty(s.placeHolderDic);
    }
}
