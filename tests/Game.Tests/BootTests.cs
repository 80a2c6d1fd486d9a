/*
 * Runs the game twice through the test host: a first start must show the opening coin, level and
 * price with the first guide step and leave a player save, and a restart must read a table placed
 * in the data folder instead of the shipped one.
 */
using System;
using System.IO;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstStartShowsMainScreenAndGuideThenRestoresFromSaves()
    {
        var host = new HostRun();
        string first = host.Play("show");
        Assert.Contains("MainPanel/Up/Coin/Bg/CoinTxt text=\"1K\"", first);
        Assert.Contains("MainPanel/Up/Level/LvText text=\"1\"", first);
        Assert.Contains("MainPanel/Bottom/BuyBtn/BuyTxt text=\"100\"", first);
        Assert.Contains("GuidePanel/Middle/GuideGroup/Guide1", first);
        Assert.DoesNotContain("[Exception]", first);
        Assert.Contains("\"coin\"", host.Save("playerinfo.sav"));

        // A table in the data folder (a hot update) is read in place of the shipped one.
        DataSources table;
        using (var f = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "StreamingAssets/Protos/DataSources.bytes")))
            table = ProtoBuf.Serializer.Deserialize<DataSources>(f);
        // Only the first firework's image changes, so cannon_2 on the buy button in the second run
        // shows that the data-folder table was read.
        table.m_FireworkData[0].PrefabImg = "cannon_2";
        Directory.CreateDirectory(Path.Combine(host.DataPath, "Protos"));
        using (var f = File.Create(Path.Combine(host.DataPath, "Protos/DataSources.bytes")))
            ProtoBuf.Serializer.Serialize(f, table);

        string second = host.Play("show");
        Assert.Contains("BuyBtn/BuyImg sprite=cannon_2", second);
        Assert.Contains("CoinTxt text=\"1K\"", second);
        Assert.Contains("GuidePanel/Middle/GuideGroup/Guide1", second);
    }
}
