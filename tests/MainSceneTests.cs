/*
 * Tests of the menu scene: each launches it, sometimes over a prefs file written beforehand, then
 * waits, drags the character scroller or taps named buttons and checks the restored or saved data,
 * the selected character, the button sprites, the coin total and the scene that ends up loaded.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Session
{
    [Fact]
    public void LaunchRestoresSavedDataAndShowsTheLoadingWindowFor5Seconds()
    {
        File.WriteAllText(prefs, "Coin=777\nBestDistance=42\nOpenCharaters2=1\n");
        Launch();
        Assert.Equal(777, GlobalData.Coin);
        Assert.Equal(42, GlobalData.BestDistance);
        // Only OpenCharaters2 was saved, yet index 0 is open too.
        Assert.Equal(new[] { 1, 0, 1, 0 }, GlobalData.OpenCharaters);
        Assert.Equal("777", TextOf("Coins"));
        Do("wait 4.9");
        Assert.True(Named("LoadingWindows").activeSelf);
        Assert.DoesNotContain("Interstitial", Output);
        Do("wait 0.2");
        Assert.False(Named("LoadingWindows").activeSelf);
        // The loading window is still up at 4.9 s and gone by 5.1 s, and the first interstitial
        // comes only after it closes.
        Assert.Equal(1, Count("Interstitial interstitial-unit shown"));
        Assert.Equal("BlackPanelClose", Find<MainManager>().BlackPanel.state);
    }

    [Fact]
    public void DraggingSnapsToTheNearestCharacterAndStylesItsButton()
    {
        Launch();
        Do("wait 5.5", "drag -2", "wait 1");
        ScrollerCharaters scroller = Find<ScrollerCharaters>();
        Assert.Equal(1, scroller.NumberSelectedCharater());
        // After the loading window a drag of -2 snaps to character 1, with the content at x -13.
        Assert.Equal(-13, scroller.content.position.x, 1);
        Assert.InRange(((RectTransform)scroller.Players[1].transform).rect.width, 145, 150);
        Assert.InRange(((RectTransform)scroller.Players[0].transform).rect.width, 100, 105);
        // The selected button widens to 145 to 150 and turns dark; the others stay 100 to 105
        // wide.
        Assert.InRange(scroller.Players[1].GetComponent<Image>().color.r, 0, 0.05f);
        // A locked character turns the Play sprite into Buy.
        Assert.Equal("Buy", Find<MainManager>().PlayButtonImage.sprite.name);
        Do("drag 3", "wait 1");
        Assert.Equal(0, scroller.NumberSelectedCharater());
        Assert.Equal("Play", Find<MainManager>().PlayButtonImage.sprite.name);
    }

    [Fact]
    public void PlayOnALockedCharacterBuysItWhenTheCoinsSuffice()
    {
        File.WriteAllText(prefs, "Coin=2000\n");
        Launch();
        Do("wait 5.5", "drag -3", "wait 1", "tap Play");
        // Character 1 costs 1500: 2000 coins leave 500, saved with the unlock.
        Assert.Equal(500, GlobalData.Coin);
        Assert.Equal(1, GlobalData.OpenCharaters[1]);
        Assert.Contains("Coin=500", File.ReadAllText(prefs));
        Assert.Contains("OpenCharaters1=1", File.ReadAllText(prefs));
        Do("drag -4", "wait 1", "tap Play", "wait 1");
        // With 500 coins character 2 stays locked, nothing is spent, the coin title plays NoMoney
        // and the menu stays loaded.
        Assert.Equal("NoMoney", Find<MainManager>().CoinTitle.GetComponent<Animator>().state);
        Assert.Equal(500, GlobalData.Coin);
        Assert.Equal(0, GlobalData.OpenCharaters[2]);
        Assert.Equal("Main", Scene());
    }

    [Fact]
    public void PlayOnAnUnlockedCharacterLoadsTheGameWithItsHead()
    {
        File.WriteAllText(prefs, "OpenCharaters3=1\n");
        Launch();
        Do("wait 5.5", "drag -11", "wait 1", "tap Play", "wait 0.4");
        Assert.Equal("Main", Scene());
        // The black panel opens first; the Game scene follows 0.4 to 0.6 s after the tap, using
        // the chosen head.
        Assert.Equal("BlackPanelOpen", Find<MainManager>().BlackPanel.state);
        Do("wait 0.2");
        Assert.Equal("Game", Scene());
        Assert.Equal(3, GlobalData.CurrentPlayer);
        Assert.Equal("Head 3", Player.HeadImage.sprite.name);
    }

    [Fact]
    public void WatchingTheMenuVideoAdds500CoinsOnce()
    {
        Launch();
        Do("wait 5.5", "tap WatchVideo");
        Assert.True(Named("VideoWindows").activeSelf);
        Do("tap CloseVideoWindows", "wait 0.3");
        Assert.False(Named("VideoWindows").activeSelf);
        Do("tap WatchVideo", "tap ShowVideo", "wait 0.3");
        // Closing the window grants nothing; watching gives 600 coins, saved, and hides the offer,
        // and a later rewarded video adds nothing.
        Assert.Equal(600, GlobalData.Coin);
        Assert.Contains("Coin=600", File.ReadAllText(prefs));
        Assert.False(Named("WatchVideo").activeSelf);
        Assert.False(Named("VideoWindows").activeSelf);
        Find<Admob_Runner>().ShowRewardedVideo();
        Assert.Equal(600, GlobalData.Coin);
    }

    [Fact]
    public void KeyDDeletesAllSavedDataInBothScenes()
    {
        File.WriteAllText(prefs, "Coin=5\n");
        Launch();
        Do("key D");
        // D empties the prefs file in the menu and again after Play has started the game.
        Assert.Equal("", File.ReadAllText(prefs));
        Do("tap Play", "wait 0.6");
        File.WriteAllText(prefs, "Coin=5\n");
        Do("key D");
        Assert.Equal("", File.ReadAllText(prefs));
    }
}
