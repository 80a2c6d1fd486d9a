/*
 * Gives every fact its own HostRun, built from a finished-tutorial save through Game, which plays
 * a script of show, click, drag and wait commands. Each fact then checks two things: the dumps
 * that Shows cuts out of the output, and the saved PlayerInfo read back through host.Player().
 * Count counts literal occurrences of a path fragment, so expected numbers are row or label counts
 * inside one dump. Prices, coins and item types in the asserts are traced from the values that
 * Game and each fact's set action put into the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PririTo;
using Xunit;

// The shop (tabs, buying from the list, upgrades by video, the ad upgrade offer and the
// free newest firework), played through the host from a finished-tutorial save.
public class ShopTests
{
    const string Shop = "UI/UIRoot/ShopPanel";
    const string Content = Shop + "/Middle/ShopArea/Viewport/Content";
    const string Row = Content + "/ShopFireworkItem(Clone)";
    const string Open = "click UI/UIRoot/MainPanel/Bottom/UpgradeBtn\nwait 1\n";

    // A rich player past both tutorials; 'set' changes the rest.
    static HostRun Game(Action<PlayerInfo> set)
    {
        // The base save has a million coins, level 10 and twenty fireworks with ids 1 to 20, which
        // is why the Firework tab lists twenty rows. The set action runs last, so it can override
        // any of these.
        return HostRun.Finished(p =>
        {
            p.coin = 1000000;
            p.level = 10;
            for (int i = 1; i <= 20; i++) p.fireworkList.Add(new Firework { id = i });
            set(p);
        });
    }

    /// <summary>
    /// Regex.Escape makes parentheses, dots and slashes in paths count literally.
    /// </summary>
    static int Count(string s, string part) => Regex.Matches(s, Regex.Escape(part)).Count;

    // What each 'show PATH' printed, in order.
    static List<string> Shows(string path, string output)
    {
        var list = new List<string>();
        // The search needs the exact path followed by a newline, so asking for Row does not also
        // pick up "Row#8". at++ steps past each header so the same header is not found again, and
        // each slice ends at the first "== end" after its header.
        for (int at = 0; (at = output.IndexOf("== show " + path + "\n", at, StringComparison.Ordinal)) >= 0; at++)
            list.Add(output.Substring(at, output.IndexOf("== end", at, StringComparison.Ordinal) - at));
        return list;
    }

    [Fact]
    public void OpenShopSwitchTabsAndClose()
    {
        // Earnings at its last level: the Shop tab has no row in progress for it (it threw before).
        HostRun host = Game(p => { p.currentItemType = ItemType.Five; p.addOfflineShop = 10; });
        string o = host.Play(Open + "show " + Shop + "\nclick " + Shop + "/Middle/TypeGroup/Shop/ShopBtn\nwait 1\nshow " + Content +
            "\nclick " + Shop + "/Middle/TypeGroup/Firework/FireworkBtn\nwait 1\nshow " + Content +
            "\nclick " + Shop + "/Middle/CloseBtn\nwait 1\nshow UI/UIRoot");
        Assert.DoesNotContain("[Exception]", o);
        string first = Shows(Shop, o)[0];
        Assert.Contains("Up/Coin/Bg/CoinTxt text=\"1M\"", first);
        Assert.Contains("Up/Level/LvText text=\"10\"", first);
        Assert.Contains("CoinPerMinText text=\"0/s\"", first);
        Assert.Contains("FireworkBtn/FireworkPressed", first);
        // One Name label per firework row, so all twenty fireworks are listed.
        Assert.Equal(20, Count(first, "/Name text=\"No."));
        Assert.Contains(Row + "/BuyBtn/Unlock/Text text=\"100\"", first); // No.01..03 buyable
        Assert.Equal(3, Count(first, "/BuyBtn/Unlock/Text"));
        // The trailing newline counts only the Show node itself and not paths below it.
        Assert.Equal(2, Count(first, "/BuyBtn/Show\n"));                 // No.04, No.05 shown
        Assert.Contains("Icon sprite=cannon_6_unlock", first);            // No.06.. locked
        List<string> tabs = Shows(Content, o);
        string shopTab = tabs[0];
        Assert.Equal(0, Count(shopTab, "ShopFireworkItem"));
        // Ten levels each for Earnings and Discount.
        Assert.Equal(10, Count(shopTab, "Name text=\"Earnings(Lv."));
        Assert.Equal(10, Count(shopTab, "Name text=\"Discount(Lv."));
        Assert.Contains(Content + "/ShopSpeedItem(Clone)/Unlock/BuyBtn/Text text=\"0/1\"", shopTab);
        Assert.Contains(Content + "/ShopSpeedItem(Clone)#2/Off text=\"15% off\"", shopTab);
        // Only the speed row still has a buy label, since addOfflineShop 10 leaves no Earnings
        // level to buy.
        Assert.Equal(1, Count(shopTab, "/Unlock/BuyBtn/Text"));          // all Earnings levels got
        string back = tabs[1];
        Assert.Equal(20, Count(back, "/Name text=\"No."));
        Assert.Equal(0, Count(back, "Earnings"));
        // The first dump of UI/UIRoot comes after CloseBtn, so the shop must be gone by then.
        Assert.DoesNotContain("ShopPanel", Shows("UI/UIRoot", o)[0]);
    }

    [Fact]
    public void BuyFromListChargesRowPriceRaisesItOnceAndStopsOnFullGrid()
    {
        HostRun host = Game(p => p.currentItemType = ItemType.Five);
        string buy = "click " + Row + "/BuyBtn\nwait 0.5\n";
        // Nine more buy commands follow the show, making eleven buys. The tenth fills the ten-slot
        // grid, and the eleventh brings up EnoughSpaceRemind.
        string o = host.Play(Open + buy + buy + "show " + Row + "\n" + string.Concat(Array.ConvertAll(new int[9], _ => buy)) +
            "show " + Shop + "/Middle/EnoughSpaceRemind");
        Assert.DoesNotContain("[Exception]", o);
        // 100 then 107: the session price follows the saved count (it counted each buy twice).
        Assert.Contains(Row + "/BuyBtn/Unlock/Text text=\"114\"", Shows(Row, o)[0]);
        Assert.Contains("EnoughSpaceRemind/Text text=\"No More Parking Spaces\"", o);
        PlayerInfo s = host.Player();
        Assert.Equal(10, s.itemComList.Count);
        Assert.All(s.itemComList, i => Assert.Equal(ItemType.One, i.itemType));
        Assert.Equal(10, s.fireworkList[0].ownNum);
        long paid = 0;
        // This mirrors a float power truncated to long: 100, 107, 114, 122, and so on. A double
        // would round some steps differently.
        for (int n = 0; n < 10; n++) paid += (long)(100 * (float)Math.Pow(1.07f, n));
        Assert.Equal(1000000 - paid, s.coin);
    }

    [Fact]
    public void UpgradesByVideoCountWatchesThenRaiseLevelDiscountAndEarnings()
    {
        // Earnings level 5 needs two videos; Discount level 2 one (its row is second in the list).
        HostRun host = Game(p => { p.currentItemType = ItemType.Five; p.addOfflineShop = 4; p.reduceCostShop = 1; });
        // The first ShopRewardItem row is Earnings, so this taps the Earnings upgrade.
        string earn = "click " + Content + "/ShopRewardItem(Clone)/Unlock/BuyBtn\nwait 1\n";
        string ensure = "click UI/UIRoot/ShopOtherShowPanel/Down/EnsureBtn\nwait 1\n";
        string o = host.Play(Open + "click " + Shop + "/Middle/TypeGroup/Shop/ShopBtn\nwait 1\n" + earn +
            "show " + Content + "/ShopRewardItem(Clone)\n" + earn + "show UI/UIRoot/ShopOtherShowPanel\n" + ensure +
            "click " + Content + "/ShopSpeedItem(Clone)/Unlock/BuyBtn\nwait 1\nshow UI/UIRoot/ShopOtherShowPanel\n" + ensure +
            "show UI/UIRoot/MainPanel/Bottom\nclick " + Shop + "/Middle/TypeGroup/Firework/FireworkBtn\nwait 1\nshow " + Row);
        Assert.DoesNotContain("[Exception]", o);
        // After one of the two videos, the label reads 1/2.
        Assert.Contains("ShopRewardItem(Clone)/Unlock/BuyBtn/Text text=\"1/2\"", o);
        Assert.Equal(2, Count(o, "== show UI/UIRoot/ShopOtherShowPanel"));
        Assert.Contains("Middle/Message text=\"All earnings up 70%\"", o);
        Assert.Contains("Middle/Message text=\"All cost down 15%\"", o);
        // 100 less 15% is 85.
        Assert.Contains("BuyTxt text=\"85\"", o);                          // the main Buy label follows
        string row = Shows(Row, o)[0];
        Assert.Contains("BuyBtn/Unlock/Text text=\"85\"", row);          // 100 less 15%
        Assert.Contains("ReduceCost/Text text=\"15%\\noff\"", row);
        // Per the fact's comments, 30 + 70% of 30 = 51.
        Assert.Contains("Reward text=\"51/shoot\"", row);                 // 30 + 70%
        PlayerInfo s = host.Player();
        Assert.Equal(5, s.addOfflineShop);
        // Slot 4 holds the watches counted for level 5, which the two videos made 2.
        Assert.Equal(2, s.addOfflineShopAdArray[4]);
        Assert.Equal(2, s.reduceCostShop);
    }

    [Fact]
    public void AdOfferAfter300sGivesBestBuyableOnWatchAndChosenOnEnsure()
    {
        HostRun host = Game(p => p.currentItemType = ItemType.Eight);     // best buyable: 6
        string buy = "click " + Row + "/BuyBtn\nwait 1\n";
        const string panel = "UI/UIRoot/AdFireworkUpPanel";
        // The first buy pays 100. The buy after 300 s opens the offer, and watching gives a Six.
        // The next buy after another 300 s is accepted through Ensure, which gives the chosen One.
        string o = host.Play(Open + buy + "wait 300\n" + buy + "show " + panel + "\nclick " + panel + "/Middle/WatchVideoBtn\nwait 1\n" +
            "wait 300\n" + buy + "click " + panel + "/Down/EnsureBtn\nwait 1\nshow UI/UIRoot");
        Assert.DoesNotContain("[Exception]", o);
        Assert.Contains(panel + "/Middle/FireworkCurrent sprite=cannon_1", o);
        Assert.Contains(panel + "/Middle/Firework/FireworkNext sprite=cannon_6", o);
        Assert.DoesNotContain("AdFireworkUpPanel", Shows("UI/UIRoot", o)[0]);
        PlayerInfo s = host.Player();
        Assert.Equal(new[] { ItemType.One, ItemType.Six, ItemType.One }, s.itemComList.ConvertAll(i => i.itemType).ToArray());
        // The Ensure buy pays 107 again, and ownNum stays 1, so neither the video buy nor the
        // Ensure buy raises the row's count or price.
        Assert.Equal(1000000 - 100 - 107 - 107, s.coin);                  // the offer saves no price rise
        Assert.Equal(1, s.fireworkList[0].ownNum);
    }

    [Fact]
    public void AdOfferBuysNothingWhenAPackageFillsTheGridWhileItIsOpen()
    {
        // A full grid with a package waiting: a merge frees a slot just before the buy opens the
        // offer, and the package takes that slot while the offer is open.
        HostRun host = Game(p =>
        {
            p.currentItemType = ItemType.Eight;
            // These ten extra items fill the grid before play starts.
            for (int i = 5; i < 15; i++) p.itemComList.Add(new ItemSave { id = i, itemType = ItemType.One });
            p.needToGetAdPackageNum = 1;
            p.readyToGetAdPackage = true;
        });
        const string grid = "UI/UIRoot/MainPanel/Middle/EmptyItemGroup/Line1/";
        const string panel = "UI/UIRoot/AdFireworkUpPanel";
        // The wait passes the 300 s mark before the drag merges Slot0 into Slot1, freeing one slot
        // just before the buy.
        string o = host.Play("wait 300.2\ndrag " + grid + "Slot0 " + grid + "Slot1\nclick UI/UIRoot/MainPanel/Bottom/UpgradeBtn\nwait 0.1\n" +
            "click " + Row + "/BuyBtn\nwait 1\nshow " + panel + "\nclick " + panel + "/Down/EnsureBtn\nwait 1\nshow " + Shop + "/Middle/EnoughSpaceRemind");
        Assert.DoesNotContain("[Exception]", o);
        Assert.Contains(panel + "/Down/EnsureBtn [button]", o);
        Assert.Contains("EnoughSpaceRemind/Text text=\"No More Parking Spaces\"", o);
        PlayerInfo s = host.Player();
        Assert.Equal(10, s.itemComList.Count);
        // Nothing was charged, since no item could be placed.
        Assert.Equal(1000000, s.coin);
    }

    [Fact]
    public void NewestBuyableRowTurnsToVideoAfter300sAndGivesItFree()
    {
        // Too few coins for No.08: back in the coin state its button is off, whatever the ad.
        HostRun host = Game(p => { p.currentItemType = ItemType.Ten; p.coin = 100; });
        // "#8" selects the eighth row clone, which the Name check below confirms is No.08.
        string row8 = Row + "#8";
        // At 298 s the row is still in its coin state; the 2 s wait reaches 300 s and turns it to
        // video.
        string o = host.Play(Open + "wait 298\nshow " + Content + "\nwait 2\nshow " + row8 + "\nclick " + row8 + "/BuyBtn\nwait 1\nshow " + row8);
        Assert.DoesNotContain("[Exception]", o);
        Assert.Contains(row8 + "/Name text=\"No.08\"", Shows(Content, o)[0]);
        Assert.Contains(row8 + "/BuyBtn/Unlock/Text", Shows(Content, o)[0]);
        List<string> shows = Shows(row8, o);
        Assert.Contains(row8 + "/BuyBtn/Ad\n", shows[0]);
        Assert.Contains(row8 + "/BuyBtn [button]", shows[0]);
        Assert.Contains("BuyBtn/Unlock/Text", shows[1]);
        Assert.Contains(row8 + "/BuyBtn [button off]", shows[1]);
        PlayerInfo s = host.Player();
        // The video gives exactly one Eight without spending the 100 coins, and fireworkList[7]
        // (No.08) now counts one owned.
        Assert.Equal(ItemType.Eight, Assert.Single(s.itemComList).itemType);
        Assert.Equal(100, s.coin);
        Assert.Equal(1, s.fireworkList[7].ownNum);
    }
}
