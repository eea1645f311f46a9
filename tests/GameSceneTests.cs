/*
 * Play-through tests of the game scene: each test starts a run, advances simulated time with wait
 * commands, taps named buttons or places items ahead of the player, then checks positions,
 * velocities, counters, HUD texts, windows and the saved preferences file. The cases cover the
 * platform layout and its recycling, where items spawn, running and jumping, what pickups, enemies
 * and missiles do, pausing, the game-over flow with its video offer, and leaving a run by restart
 * or main menu.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Session supplies the helpers used unqualified here, such as Do, Find, Player and prefs.
/// </summary>
public class GameSceneTests : Session
{
    [Fact]
    public void PlatformsAreLaidEndToEndAndTheOneBehindMovesAhead()
    {
        StartGame();
        GameManager game = Find<GameManager>();
        // The checks read each ground platform as 60 units long, so x[i + 1] - x[i] - 60 is the
        // gap after platform i.
        float[] x = game.Platforms.Select(p => p.transform.position.x).ToArray();
        Assert.Equal(0, x[0]);
        Assert.All(game.Platforms, p => Assert.Equal(-4.5f, p.transform.position.y));
        // The first gap is exactly 2: with x[0] = 0, x[1] is 62.
        Assert.Equal(2, x[1] - x[0] - 60, 3);
        for (int i = 1; i < 4; i++)
        {
            float gap = x[i + 1] - x[i] - 60;
            Assert.InRange(gap, 1.99f, 10.01f);
            // A gap of 3 or more needs an upper platform at y -2 centred on platform i (x[i] +
            // 30), and the gap after it is back to 2.
            if (gap < 3) continue;
            Assert.Contains(game.UpperPlatforms, u => u.transform.position.y == -2 && System.Math.Abs(u.transform.position.x - x[i] - 30) < 0.01);
            if (i < 3) Assert.Equal(2, x[i + 2] - x[i + 1] - 60, 3);
        }
        // Passing the start of the second platform sends the first one to the front: it follows
        // x[4] with a normal 2 to 10 gap, while the others keep their place.
        RunJumping(() => game.Player.transform.position.x > x[1] + 1);
        Assert.InRange(game.Platforms[0].transform.position.x - x[4] - 60, 1.99f, 10.01f);
        Assert.Equal(x[1], game.Platforms[1].transform.position.x);
    }

    [Fact]
    public void SpawnPointsDropOntoTheirPlatformAndRecycledPlatformsLoseTheirItems()
    {
        StartGame();
        GameManager game = Find<GameManager>();
        string[] kinds = { "Coin", "CoinPack", "Enemy", "Bonus speed", "Bonus shield" };
        Transform points = game.Platforms[0].transform.GetChild(0);
        // The first platform's current items, which must be destroyed once it is recycled.
        GameObject[] old = Enumerable.Range(0, points.childCount).Select(i => points.GetChild(i).GetChild(0).gameObject).ToArray();
        foreach (GameObject platform in game.Platforms.Concat(game.UpperPlatforms.Where(u => u.transform.position.y == -2)))
            for (int i = 0; i < platform.transform.GetChild(0).childCount; i++)
            {
                Transform point = platform.transform.GetChild(0).GetChild(i);
                // Every spawn point has dropped to 1.5 above its platform, e.g. -3 on a ground
                // platform at -4.5, and holds one tagged item.
                Assert.Equal(platform.transform.position.y + 1.5f, point.position.y, 3);
                Assert.Equal(1, point.childCount);
                Assert.Contains(point.GetChild(0).gameObject.tag, kinds);
            }
        RunJumping(() => game.Platforms[0].transform.position.x > 200);
        Assert.All(old, item => Assert.True(item == null));
        // After recycling, the same points hold exactly one new item each.
        for (int i = 0; i < points.childCount; i++) Assert.Equal(1, points.GetChild(i).childCount);

        // A point with nothing below it stays where it is; the others still drop.
        GameObject ledge = new GameObject("Ledge");
        // The default 1 x 1 box spans x -50.5 to -49.5 and y -0.5 to 0.5, so only the point at x
        // -50 has the ledge under it.
        ledge.transform.position = new Vector3(-50, 0, 0);
        ledge.AddComponent<BoxCollider2D>();
        GameObject spots = new GameObject("Points"), over = new GameObject("Point"), beyond = new GameObject("Point");
        spots.transform.parent = ledge.transform;
        beyond.transform.parent = over.transform.parent = spots.transform;
        beyond.transform.position = new Vector3(-60, 3, 0);
        over.transform.position = new Vector3(-50, 3, 0);
        ledge.AddComponent<PlatformManager>();
        Do("wait 0.1");
        Assert.Equal(3, beyond.transform.position.y);
        // It lands 1.5 above the ledge's y of 0, the same rule as on the platforms.
        Assert.Equal(1.5f, over.transform.position.y, 3);
    }

    [Fact]
    public void ThePlayerRunsAt12AndJumpsOnlyFromTheGround()
    {
        StartGame();
        ClearTrack();
        Do("wait 3.5");
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        // After 3.5 s the run speed is 12 and the player stands at -3.6, 0.9 above the ground
        // platforms.
        Assert.Equal(12, body.velocity.x);
        Assert.Equal(-3.6f, Player.transform.position.y, 2);
        Assert.Equal(1.2f, Player.BgAnim[0].speed, 3);
        float zoom = Camera.main.orthographicSize;
        Do("wait 0.1");
        // The camera zooms out while running, up to an orthographic size of 7, and trails the
        // player within 1 unit behind to 7 ahead.
        Assert.True(Camera.main.orthographicSize > zoom || zoom == 7);
        Assert.InRange(Camera.main.transform.position.x, Player.transform.position.x - 1, Player.transform.position.x + 7);
        Do("tap Jump", "wait 0.1");
        float lift = body.velocity.y;
        Assert.True(lift > 5);
        Do("tap Jump", "wait 0.1");
        // A second tap in the air adds no lift, since gravity has lowered the speed since the
        // first jump; in the air the camera zooms back in.
        Assert.True(body.velocity.y < lift);
        Assert.True(Camera.main.orthographicSize < zoom);
    }

    [Fact]
    public void PickupsAddCoinsAndEnemiesCostHealthUnlessABonusRuns()
    {
        StartGame();
        ClearTrack();
        Do("wait 3");
        PlatformManager items = Find<PlatformManager>();
        int coins = GlobalData.Coin, round = Find<InterfaceManager>().RoundCoin;
        float health = Player.Health;
        // Items go 1.5 units apart ahead of the player: coin, coin pack, enemy, Bonus[1], enemy.
        GameObject coin = Ahead(items.Coin, 1.5f);
        Ahead(items.CoinPack, 3);
        GameObject enemy = Ahead(items.Enemy, 4.5f);
        Ahead(items.Bonus[1], 6);
        GameObject shielded = Ahead(items.Enemy, 7.5f);
        Do("wait 1");
        Assert.Equal(round + 1, Find<InterfaceManager>().RoundCoin);
        Assert.Equal(coins + 1, GlobalData.Coin);
        Assert.True(coin == null && enemy == null);
        // After one second the round and saved coin totals are up by exactly 1, and only the first
        // enemy is gone, costing one health.
        Assert.Equal(health - 1, Player.Health);
        // The enemy after Bonus[1] stays in place and costs nothing, and the shield effect is
        // already off again.
        Assert.True(shielded != null);
        Assert.False(Player.shieldEffect.activeSelf);
        Ahead(items.Bonus[0], 1.5f);
        Ahead(items.Enemy, 5);
        Do("wait 0.5");
        // Bonus[0] raises the speed to 20 and the enemy 5 units ahead costs no health; 5 s later
        // the speed is 12 again.
        Assert.Equal(20, Player.SpeedMove);
        Assert.Equal(health - 1, Player.Health);
        Do("wait 5");
        Assert.Equal(12, Player.SpeedMove);
    }

    [Fact]
    public void PastTheMarkAWarningThenAMissileComesAtThePlayersHeight()
    {
        StartGame();
        GameManager game = Find<GameManager>();
        // Enough health to keep the run going until the missile is tested.
        Player.Health = 99;
        RunJumping(() => game.Warning.activeSelf);
        Assert.True(Find<InterfaceManager>().publicDist > 250);
        float height = game.Warning.transform.position.y;
        // The warning shows once the distance passes 250, at the player's height at that moment;
        // the missile keeps that height.
        Assert.Equal(Player.transform.position.y, height, 2);
        RunJumping(() => Engine.Objects.Any(o => o.name == "Bullet(Clone)"), 3.1f);
        Assert.Equal(1, Count("Shoot"));
        GameObject missile = Engine.Objects.First(o => o.name == "Bullet(Clone)");
        Assert.Equal(height, missile.transform.position.y, 2);
        float start = missile.transform.position.x;
        // The missile moves toward smaller x, more than 1 unit within 1 s, and is gone within 2.5
        // s more.
        RunJumping(() => missile.transform.position.x < start - 1, 1);
        RunJumping(() => missile == null, 2.5f);
        RunJumping(() => Player.SpeedMove == 12 && !Player.shieldEffect.activeSelf);
        float health = Player.Health;
        // With any bonus over, a missile placed right at the player costs one health.
        Ahead(game.Bullet, 0);
        Do("wait 0.1");
        Assert.Equal(health - 1, Player.Health);
    }

    [Fact]
    public void TheHudShowsCoinsHealthAndDistancesLive()
    {
        StartGame();
        ClearTrack();
        Do("wait 3.5");
        // DistanceTitle reads as a number followed by " m".
        int Shown() { return int.Parse(TextOf("DistanceTitle").Replace(" m", "")); }
        Assert.Equal(Find<InterfaceManager>().RoundCoin.ToString(), TextOf("CoinTitle"));
        Assert.Equal(Player.Health.ToString(), TextOf("HealthTitle"));
        // The distance shown is about the player's x plus 10.
        Assert.InRange(Shown(), Player.transform.position.x + 9.5f, Player.transform.position.x + 10.5f);
        Assert.Equal("best: " + TextOf("DistanceTitle"), TextOf("BestDistanceTitle"));
        Assert.Equal("30", TextOf("FpsText"));
        int before = Shown();
        Do("wait 0.5");
        // Half a second at speed 12 is 6 units, so the figure rises by 5 to 7.
        Assert.InRange(Shown(), before + 5, before + 7);
    }

    [Fact]
    public void PauseFreezesThePlayerAndSoundSwitchesTheMusic()
    {
        StartGame();
        ClearTrack();
        Do("wait 3.5", "tap Pause", "wait 0.1");
        Assert.True(Named("PauseWindow").activeSelf);
        float x = Player.transform.position.x;
        Do("wait 1");
        // While paused the player's x does not change.
        Assert.Equal(x, Player.transform.position.x);
        Do("tap Sound", "wait 0.1");
        Assert.False(GlobalData.MusicOn);
        Assert.Equal("Sound off", Named("Sound").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(Named("Music").GetComponent<AudioSource>().enabled);
        Do("tap Sound", "wait 0.1");
        Assert.True(Named("Music").GetComponent<AudioSource>().enabled);
        Do("tap ClosePause", "wait 0.2");
        // Closing the pause takes effect only after a delay: 0.2 s later Pause is still set, and
        // by 0.3 s the window is hidden.
        Assert.True(GameManager.Pause);
        Do("wait 0.1");
        Assert.False(Named("PauseWindow").activeSelf);
        Do("wait 0.1");
        Assert.True(Player.transform.position.x > x);
    }

    [Fact]
    public void GameOverAddsTheRoundsCoinsAndOffersTheVideoEveryThirdTime()
    {
        File.WriteAllText(prefs, "Coin=1400\n");
        StartGame();
        GameObject watch = Named("WatchVideoWindow"), results = Named("GameOverWindow");
        // Without jumps the player falls below -7.9.
        WaitFor(() => Player.transform.position.y < -7.9f);
        int coins = GlobalData.Coin, round = Find<InterfaceManager>().RoundCoin;
        // The video offer opens within 0.2 s of the fall; by then two interstitials have been
        // shown in all.
        WaitFor(() => watch.activeSelf, 0.2f);
        Assert.Equal(2, Count("Interstitial interstitial-unit shown"));
        Do("wait 3");
        Assert.InRange(Named("Timer").GetComponent<UnityEngine.UI.Slider>().value, 29, 31);
        Assert.False(results.activeSelf);
        Do("wait 3.1");
        // 6.1 s into the offer it closes and the results open.
        Assert.True(results.activeSelf && !watch.activeSelf);
        // The round's coins are added to the saved total, and the best distance is saved as a
        // whole number.
        Assert.Equal(coins + round, GlobalData.Coin);
        Assert.Contains("Coin=" + (coins + round), File.ReadAllText(prefs));
        Assert.Contains("BestDistance=" + (int)GlobalData.BestDistance, File.ReadAllText(prefs));
        Do("tap Restart", "wait 0.3");
        WaitFor(() => Named("GameOverWindow").activeSelf);
        Assert.False(Named("WatchVideoWindow").activeSelf);
        // After a restart the second game over skips the video offer, and ShowVideoCount is 2.
        Assert.Equal(2, GlobalData.ShowVideoCount);
    }

    [Fact]
    public void TheGameOverVideoDoublesTheRoundsCoinsOnce()
    {
        StartGame();
        WaitFor(() => Named("WatchVideoWindow").activeSelf);
        int coins = GlobalData.Coin, round = Find<InterfaceManager>().RoundCoin;
        Assert.True(round > 0);
        Do("tap ShowVideo");
        // Showing the video doubles the round's coins at once, opens the results and credits the
        // doubled amount.
        Assert.Equal(2 * round, Find<InterfaceManager>().RoundCoin);
        Assert.True(Named("GameOverWindow").activeSelf);
        Assert.Equal(coins + 2 * round, GlobalData.Coin);
        Find<Admob_Runner>().ShowRewardedVideo();
        // A second rewarded video leaves the doubled amount unchanged.
        Assert.Equal(2 * round, Find<InterfaceManager>().RoundCoin);
    }

    [Fact]
    public void RestartGivesAFreshRunAndMainMenuTheMenuWithoutLoading()
    {
        StartGame();
        PlayerController first = Player;
        Do("wait 3.5", "tap Pause", "tap Restart", "wait 0.3");
        Assert.True(first == null);
        Assert.Equal("Game", Scene());
        Assert.Equal(0, Find<InterfaceManager>().RoundCoin);
        Assert.False(GameManager.Pause);
        // The restarted run has a new player near the start, with no coins and no pause.
        Assert.InRange(Player.transform.position.x, 1, 5);
        Do("tap Pause", "tap MainMenu", "wait 0.4");
        Assert.Equal("Main", Scene());
        // Reaching the menu from a run skips the loading window and ends with the black panel
        // closing.
        Assert.False(Named("LoadingWindows").activeSelf);
        Assert.Equal("BlackPanelClose", Find<MainManager>().BlackPanel.state);
    }
}
