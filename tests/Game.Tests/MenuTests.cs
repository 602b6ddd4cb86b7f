// J2-J5: the daily reward, the menu panels and keys, the activity banner in the popup queue, and the music, through
// the host's scene and commands; and the branches they rest on (day 3 honey, a second claim the same day, the sell pack
// from the third login day, the back key on the bare menu).
using System.IO;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the MainUI component off the UIManager instance's MainUI object, so the tests can
    /// check its panels, buttons and sprites as dynamic fields.
    /// </summary>
    static dynamic Menu(GameRun game) { return game.Self("UIManager").MainUI.GetComponent(game.Type("MainUI")); }

    [Fact]
    public void TheDailyRewardGivesTheFirstDaysCoinsWithATip()
    {
        var game = new GameRun();
        // The ten-second wait lets start-up reach the menu with the daily reward panel open.
        // Pressing OnSure claims the reward and closes the panel.
        string screen = game.Run("wait 10", "press sevenDayRewardUI OnSure", "screen");
        Assert.DoesNotContain("[sevenDayRewardUI]", screen);
        Assert.Contains("SDKLinkUI/AlertTip(Clone): 恭喜获得金币x500", screen);
        // The third-day test shows 1000 coins after a claim that pays no coins. So here 1000 + 500
        // = 1500.
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1500", screen);
        // Four more seconds are enough for the tip to leave the screen.
        Assert.DoesNotContain("AlertTip", game.Run("wait 4", "screen"));
    }

    [Fact]
    public void TheThirdDayGivesHoneyAndASecondClaimThatDayIsRefused()
    {
        // The saved loginDay value makes this claim pay honey instead of coins, so the coin count
        // stays at its starting 1000.
        var game = new GameRun(before: g => g.Save("loginDay=0_2_1"));
        string screen = game.Run("wait 10", "press sevenDayRewardUI OnSure", "screen");
        Assert.Contains("AlertTip(Clone): 恭喜获得蜂蜜x2", screen);
        Assert.Contains("MainUI/BuyCoinPanel/coin: 1000", screen);
        // A new GameRun on the same data folder is a restart that keeps the saved claim. The menu
        // then shows straight away, with no reward panel.
        screen = new GameRun(game.Data).Run("wait 10", "screen");
        Assert.Contains("[MainUI]", screen);
        Assert.DoesNotContain("[sevenDayRewardUI]", screen);
    }

    [Fact]
    public void TheMenuPanelsOpenAndCloseAndTheExitPanelQuits()
    {
        var game = new GameRun();
        // OnSetBtn opens the settings panel and OnMute mutes. A second press of each, further
        // down, undoes it.
        game.Run("wait 10", "press sevenDayRewardUI OnSure", "press MainUI OnSetBtn", "press MainUI OnMute");
        dynamic menu = Menu(game);
        Assert.True(menu.setPanel.activeSelf);
        Assert.Equal("zy-5", menu.musicSprite.spriteName);
        // Muting sets the MusicManager's AudioSource volume to 0, and unmuting brings it back to
        // 1.
        Assert.Equal(0f, (float)game.Self("MusicManager").audio.volume);
        game.Run("press MainUI OnMute", "press MainUI OnSetBtn");
        Assert.False(menu.setPanel.activeSelf);
        Assert.Equal(1f, (float)game.Self("MusicManager").audio.volume);
        // On a fresh save the sell pack button is hidden; only the third-login-day test below
        // shows it.
        Assert.False(menu.sellpaymentBtn.activeSelf);
        Assert.True(menu.moreGameBtn.activeSelf);
        Assert.Contains("aboutUI/about: 名称:熊出没之熊大快跑", game.Run("press MainUI OnAbout", "screen"));
        Assert.DoesNotContain("[aboutUI]", game.Run("press aboutUI OnCancel", "screen"));
        Assert.Contains("[helpUI]", game.Run("press MainUI OnHelp", "screen"));
        // With the help panel open, Escape closes that panel. On the bare menu, as in the next
        // test, Escape ends the game instead.
        Assert.DoesNotContain("[helpUI]", game.Run("key Escape", "screen"));
        // Confirming in the exit panel opened from "more games" opens the more-games page. It
        // quits through Application.Quit, not through the SDK's exit call.
        game.Run("press MainUI OnMoreGame", "press ExitUI OnSure");
        Assert.Contains("PaymentJoy more-games page", game.Log.ToString());
        Assert.DoesNotContain("PaymentJoy exitGame", game.Log.ToString());
        Assert.Contains("Application.Quit", game.Log.ToString());
    }

    [Fact]
    public void TheBackKeyOnTheBareMenuEndsTheGame()
    {
        var game = new GameRun();
        game.Run("wait 10", "press sevenDayRewardUI OnSure", "key Escape");
        Assert.Contains("PaymentJoy exitGame", game.Log.ToString());
        // QuitRequested is a static field on the engine host, read here by reflection with a null
        // instance.
        Assert.True((bool)game.Type("UnityEngine.EngineHost").GetField("QuitRequested").GetValue(null));
    }

    [Fact]
    public void TheSellPackShowsFromTheThirdLoginDay()
    {
        // Two login days are already counted, so this start makes the third.
        var game = new GameRun(before: g => g.Save("totalLoginDayReg=2", "lastLoginDayReg=0"));
        game.Run("wait 10");
        Assert.True(Menu(game).sellpaymentBtn.activeSelf);
    }

    [Fact]
    public void AnActivityOnOfferShowsAfterTheDailyRewardAndItsImageOpensItsPage()
    {
        // The gamecenter.json file is written into the data folder before start-up, so the
        // activity is on offer from the first frame.
        var game = new GameRun(before: g => File.WriteAllText(Path.Combine(g.Data, "gamecenter.json"),
            "{\"activity\": {\"type\": 3, \"image\": \"http://cdn.example/act.png\", \"value\": \"http://example.com/act\"}}"));
        Assert.DoesNotContain("[ActivityPanel]", game.Run("wait 10", "screen"));
        // The activity panel waits in the popup queue behind the daily reward and shows only once
        // that reward is claimed.
        Assert.Contains("[ActivityPanel]", game.Run("press sevenDayRewardUI OnSure", "screen"));
        // A tap on the image closes the panel and opens the URL given as the activity's value.
        Assert.DoesNotContain("[ActivityPanel]", game.Run("press ActivityPanel onImageClick", "screen"));
        Assert.Contains("OpenURL http://example.com/act", game.Log.ToString());
    }

    [Fact]
    public void MusicPlaysTheHouseClipInTheMenuAndTheRunAndHatchClipsWhenCalled()
    {
        var game = new GameRun();
        game.Run("wait 10");
        // Two separate AudioSources: the music manager's, and the one used for hatching.
        dynamic music = game.Self("MusicManager").audio, hatch = game.Self("PetEggMusicManager").audio;
        Assert.Equal("houseBGM", (string)music.clip.name);
        Assert.True(music.loop && music.isPlaying);
        // PlayBackgroundMusic swaps the clip on the same source, and PlayHatchMusic starts the
        // hatch source.
        game.Run("press MusicManager PlayBackgroundMusic", "press PetEggMusicManager PlayHatchMusic");
        Assert.Equal("background", (string)music.clip.name);
        Assert.True(hatch.isPlaying);
        game.Run("wait 2");
        // Two seconds later the hatch clip has stopped, so it plays once and does not loop.
        Assert.False(hatch.isPlaying);
    }
}
