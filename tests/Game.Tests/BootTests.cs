// J1: boot to the main menu through the host's scenes, and the boot's own branch on saved data.
using Xunit;

public class BootTests
{
    [Fact]
    public void BootsThroughBothScenesToTheMainMenuWithANewWallet()
    {
        var game = new GameRun();
        // Ten seconds of play carry the boot through both of the host's scenes. On an empty data
        // directory the wallet starts at its defaults of 1000 coins and 20 diamonds.
        string screen = game.Run("wait 10", "screen");
        Assert.Contains("[MainUI]", screen);
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1000", screen);
        Assert.Contains("MainUI/BuyCoinPanel/diamond: 20", screen);
        Assert.Contains("[sevenDayRewardUI]", screen);
    }

    [Fact]
    public void ASecondStartReadsTheSavedWalletAndPetDataInsteadOfTheDefaults()
    {
        var first = new GameRun();
        first.Run("wait 10", "press sevenDayRewardUI OnSure", "wait 1");
        Assert.Contains("no file at", first.Log.ToString());
        // The second run is given the first run's data directory, so it reads the prefs saved
        // after the seven-day reward was taken: 1000 + 500 = 1500 coins, with no missing-file log
        // line.
        var second = new GameRun(first.Data);
        string screen = second.Run("wait 10", "screen");
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1500", screen);
        Assert.DoesNotContain("no file at", second.Log.ToString());
        Assert.DoesNotContain("Exception", second.Log.ToString());
    }
}
