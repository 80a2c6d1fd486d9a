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

        string second = host.Play("show");
        Assert.Contains("CoinTxt text=\"1K\"", second);
        Assert.Contains("GuidePanel/Middle/GuideGroup/Guide1", second);
    }
}
