/*
 * Plays each of the game's features from a fresh start and checks what a player or host would see:
 * scene names, UI texts, PlayerPrefs values and the lines that the stubs log for sounds,
 * particles, vibration and ads. Every test inherits GameTest's setup, so PlayerPrefs begin empty,
 * the random seed is 7 and the network counts as reachable. Input comes as host commands through
 * Run, with waits given in seconds, and loops of Engine.Frame are used where a test must stop at
 * an event. Most tests reach Main through ToMain, and movement tests call NoWords so that no
 * flying word ends the run early.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, played from its start.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Splash_SetsEnergyAndLoadsMenuAfterThreeSeconds()
    {
        // PlayerPrefs start empty in each test, so this 15 was written by the splash itself before
        // any time has passed.
        Assert.Equal(15, PlayerPrefs.GetInt("Energy"));
        // Checking at 2.9 s and again at 3.0 s pins the switch to Menu to the three-second mark
        // within a tenth of a second.
        Run("wait 2.9");
        Assert.Equal("Splash", Scene);
        Run("wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Menu_ShowsStatusKeptBetweenRunsAndKeyERefills()
    {
        Run("wait 3.1");
        // On an empty PlayerPrefs file the menu shows full energy and lives and a best score of 0.
        Assert.Equal(("15/15", "5/5", "最高分:0"), (Text("EnergyText"), Text("LifeText"), Text("HighestScore")));
        PlayerPrefs.SetInt("Energy", 7);
        PlayerPrefs.SetInt("HighestScore", 42);
        // Starting the game again over the same file must show the saved 7 and 42, so the status
        // comes from PlayerPrefs and not from the last run's objects.
        Scenes.Start();
        Run("wait 3.1");
        Assert.Equal(("7/15", "最高分:42"), (Text("EnergyText"), Text("HighestScore")));
        // Key E refills both values to their maximum, here from 7/15 back to 15/15.
        Run("key E", "wait 0.1");
        Assert.Equal(("15/15", "5/5"), (Text("EnergyText"), Text("LifeText")));
    }

    [Fact]
    public void StartButton_SpendsThreeEnergyMovesTheIconAndLoadsMain()
    {
        Run("wait 3", "click StartButton", "wait 0.2");
        // 15 minus the 3 that a start costs.
        Assert.Equal(12, PlayerPrefs.GetInt("Energy"));
        var icon = GameObject.Find("Energy(Clone)").transform.position;
        // By 0.2 s the cloned icon has left the menu icon's place, and by 0.3 s it has moved
        // again, so it travels over several frames before Main loads at 0.6 s.
        Assert.NotEqual(GameObject.Find("Energy").transform.position, icon);
        Run("wait 0.1");
        Assert.NotEqual(icon, GameObject.Find("Energy(Clone)").transform.position);
        Run("wait 0.3");
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void EnergyAd_AddsFiveOnlineAndNothingOffline()
    {
        // A later ad shown through the public play method pays nothing again.
        Run("wait 3", "click GetEnergyAds", "call AdManager.PlayInterestitialAd", "wait 0.1");
        Assert.Contains("ad: rewardedVideo", Log);
        // 15 plus 5 gives 20, above the 15 shown as the maximum, so the reward is not capped.
        Assert.Equal(("20/15", "获取体力"), (Text("EnergyText"), Text("GetEnergyAdsText")));
        Run("offline", "click GetEnergyAds", "wait 0.1");
        // Offline, the click pays nothing: energy stays at 20 and the label turns red with the
        // unavailable-network text.
        Assert.Equal(("20/15", "网络不可用"), (Text("EnergyText"), Text("GetEnergyAdsText")));
        Assert.Equal(Color.red, GameObject.Find("GetEnergyAdsText").GetComponent<Text>().color);
    }

    [Fact]
    public void LifeAd_AddsTwoLives()
    {
        Run("wait 3", "click GetLifeAds", "wait 0.1");
        // 5 plus 2 gives 7, again above the shown maximum of 5.
        Assert.Equal(("7/5", "获取复活币"), (Text("LifeText"), Text("GetLifeAdsText")));
    }

    [Fact]
    public void AdManager_ShowsBannerOnceAndEachPlacement()
    {
        Run("wait 4", "call AdManager.PlayInterestitialAd", "call AdManager.PlayRewardedVideoAd");
        // After four seconds and two more ads, the banner line still appears exactly once, and
        // each placement logs its ad line directly followed by its completion line.
        Assert.Single(Log.Split('\n'), l => l == "banner: banner at BOTTOM_CENTER");
        Assert.Contains("ad: video\nintertitial done", Log);
        Assert.Contains("ad: rewardedVideo\nrewarded done", Log);
    }

    [Fact]
    public void UpdateDanmu_AddsTheServersNewWordsAndKeepsThemWhenItIsGone()
    {
        Run("wait 3");
        string a = Fresh(), b = a + "b";
        int before = TextFile.Words.Count;
        // The served list holds a new word, a word already known, a one-character word, a
        // nine-character phrase, a second new word and a repeat of the first; only the two new
        // words may be added.
        using (Serve(a, TextFile.Words[0], "好", "这句话有九个字长啊", b, a))
        {
            // The click falls inside the using block, so the server is up for it and closed before
            // the later click.
            Run("click UpdateDanmu", "wait 0.1");
        }
        // Exactly a then b are appended, in that order, so known words, repeats and the other two
        // entries are dropped.
        Assert.Equal(new[] { a, b }, TextFile.Words.Skip(before));
        Assert.Equal("下载完成", Text("UpdateDanmuText"));
        // The done label still shows 2.9 s after the click and is gone by 3.2 s.
        Run("wait 2.8");
        Assert.Equal("下载完成", Text("UpdateDanmuText"));
        Run("wait 0.3");
        Assert.Equal("更新弹幕", Text("UpdateDanmuText"));
        // Split gives one more piece than the number of matches, so a difference of 1 means
        // exactly one new refused connection, and the word list keeps its two additions.
        int failures = Log.Split("Connection refused").Length;
        Run("click UpdateDanmu");
        Assert.Equal(failures + 1, Log.Split("Connection refused").Length);
        Assert.Equal(before + 2, TextFile.Words.Count);
        // The unavailable-network label appears 0.1 s after going offline, without any click.
        Run("offline", "wait 0.1");
        Assert.Equal("网络不可用", Text("UpdateDanmuText"));
    }

    [Fact]
    public void DanmuButtons_ShowExactlyTheChosenArrow()
    {
        Run("wait 3", "click Two_Public", "wait 0.1");
        Assert.Equal(DanmuChoose.Two_Public, DanmuPanel.Instance.danmuChoose);
        // Of the three arrows, only the second one, for the chosen button, is active.
        Assert.Equal(new[] { false, true, false }, DanmuPanel.Instance.Arrows.Select(a => a.activeSelf));
    }

    [Fact]
    public void Player_FallsOntoBricksMovesWhileHeldAndDoubleJumps()
    {
        ToMain();
        NoWords();
        // Takes the layer at y -3 and its first shown brick, since each layer hides some of its
        // bricks.
        var brick = Object.FindObjectsOfType<Bricks>().Single(b => b.transform.position.y == -3).GetComponentsInChildren<BoxCollider2D>().First(b => b.gameObject.activeSelf);
        Player.transform.position = brick.transform.position + new Vector3(0, 2);
        Land();
        float ground = Player.transform.position.y;
        // Standing height, equal to two decimal places, with the player set down 2 units above the
        // brick.
        Assert.Equal(-2.1f, ground, 2);
        Run("press ButtonUp", "wait 0.2");
        float first = Player.transform.position.y;
        Run("press ButtonUp", "wait 0.2");
        // Each of the two presses 0.2 s apart lifts the player by more than 2, so the second press
        // made in the air is a second jump.
        Assert.True(first > ground + 2 && Player.transform.position.y > first + 2);
        Land();
        Run("key Space", "wait 0.2");
        Assert.True(Player.transform.position.y > ground + 2);
        Land();
        float start = Player.transform.position.x;
        Run("press ButtonRight", "wait 0.2", "release ButtonRight", "wait 1");
        float x = Player.transform.position.x;
        // Holding right for 0.2 s and then waiting 1 s must move the player more than 0.3 to the
        // right; left is checked the same way.
        Assert.True(x > start + 0.3f);
        Run("press ButtonLeft", "wait 0.2", "release ButtonLeft", "wait 1");
        Assert.True(Player.transform.position.x < x - 0.3f);
        x = Player.transform.position.x;
        Run("wait 0.3");
        // Once the button is released the player stays put over 0.3 s, so there is no drift after
        // release.
        Assert.Equal(x, Player.transform.position.x, 2);
    }

    [Fact]
    public void MapGenerator_AddsLayersAheadAndRemovesThoseFarAbove()
    {
        ToMain();
        NoWords();
        var layers = Object.FindObjectsOfType<Bricks>();
        Assert.Contains(layers, b => b.transform.position.y == -30);
        foreach (var layer in layers)
        {
            var bricks = layer.GetComponentsInChildren<SpriteRenderer>();
            // Every layer has at least one brick shown and at least one hidden, all of one colour
            // other than white.
            Assert.InRange(bricks.Count(b => b.gameObject.activeSelf), 1, bricks.Length - 1);
            Assert.Single(bricks.Select(b => b.color).Distinct());
            Assert.NotEqual(Color.white, bricks[0].color);
        }
        Player.transform.position = new Vector3(0, -200);
        Run("wait 0.1");
        layers = Object.FindObjectsOfType<Bricks>();
        Assert.DoesNotContain(layers, b => b.transform.position.y == -30);
        // 0.1 s after the player is moved to -200, the layer at -30 is gone and layers below -200
        // exist.
        Assert.Contains(layers, b => b.transform.position.y < -200);
    }

    [Fact]
    public void Camera_FollowsThePlayerIntoTheBand()
    {
        ToMain();
        NoWords();
        Player.transform.position = new Vector3(0, -20);
        Run("wait 3");
        var follow = Object.FindObjectOfType<CameraFollow>();
        // After 3 s the player lies between the two markers, allowing 0.1 below B1, and the camera
        // has followed below -15.
        Assert.InRange(Player.transform.position.y, follow.B1.position.y - 0.1f, follow.B2.position.y);
        Assert.True(follow.transform.position.y < -15);
    }

    [Fact]
    public void ScoreText_ShowsTheDepthReached()
    {
        ToMain();
        NoWords();
        Land();
        Run("wait 0.1");
        // The score is the absolute value of the truncated height: y -2.1 gives (int) -2, shown as
        // "2".
        Assert.Equal(Math.Abs((int)Player.transform.position.y).ToString(), Text("ScoreText"));
        Assert.Contains("sound: Coin2", Log);
    }

    [Fact]
    public void TextGenerator_SendsWordsAcrossUntilTheLeftEdge()
    {
        ToMain();
        var word = Object.FindObjectOfType<MoveText>();
        // Waits up to 500 frames for the first word; Unity's Object bool is false while there is
        // none.
        for (int i = 0; i < 500 && !word; i++)
        {
            Engine.Frame();
            word = Object.FindObjectOfType<MoveText>();
        }
        Assert.Contains(word.GetComponent<TextMesh>().text, TextFile.Words);
        Assert.InRange(word.Speed, 2, 10);
        // Words fly at a speed between 2 and 10, on whole-number rows at or below 0.
        Assert.True(word.transform.position.y <= 0 && word.transform.position.y == (int)word.transform.position.y);
        float x = word.transform.position.x;
        Run("wait 0.1");
        Assert.True(word.transform.position.x < x);
        for (int i = 0; i < 1000 && word; i++)
        {
            Engine.Frame();
        }
        // The word is destroyed after its last x passes the screen's left edge; for a camera at x
        // 0 of size 5 that edge is (0 - 0.5) * 2 * 5 * 1080 / 1920 = -2.8125.
        Assert.True(!word && word.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3()).x);
    }

    [Fact]
    public void Word_KillsThePlayerThenOffersTheCoinAndLaterGiveUp()
    {
        ToMain();
        WaitForDeath();
        Run("wait 0.1");
        Assert.Null(Player);
        Assert.NotNull(GameObject.Find("Rip"));
        // The particles, vibration and death sound are logged in this order.
        Assert.Contains("particles: Particles\nvibrate\nsound: Die3", Log);
        Assert.False(Manager.ContinueUI.activeSelf);
        Run("wait 1");
        // The continue panel stays hidden for a moment after death, then shows with the coin
        // option, since lives are left.
        Assert.True(Shown(Manager.ContinueUI, Manager.ReliveByCoinUI));
        Assert.False(Manager.NoLifeCoinUI.activeSelf || GameObject.Find("GiveUp"));
        Run("wait 2");
        // The give-up button appears only about three seconds after death.
        Assert.NotNull(GameObject.Find("GiveUp"));
    }

    [Fact]
    public void ReliveByCoin_SpendsALifeAndRespawnsAtTheTombstone()
    {
        ToMain();
        WaitForDeath();
        Run("wait 1.5", "click ReliveByCoin", "wait 0.02");
        // 5 lives minus the one spent.
        Assert.Equal(4, PlayerPrefs.GetInt("Life"));
        // The player comes back at the tombstone's height, equal to one decimal place, and play
        // resumes.
        Assert.Equal(GameObject.Find("Rip").transform.position.y, Player.transform.position.y, 1);
        Assert.Equal(Manager.GameState.Running, Manager.gameState);
    }

    [Fact]
    public void ReliveByAds_PlaysAnAdThenRespawnsHalfASecondLater()
    {
        Run("wait 3");
        // Zero lives, saved in the menu before Main, so only the ad option to continue may show.
        PlayerPrefs.SetInt("Life", 0);
        ToMain();
        WaitForDeath();
        Run("wait 1.5");
        Assert.False(Manager.ReliveByCoinUI.activeSelf);
        Run("click ReliveByAds", "wait 0.4");
        Assert.Contains("ad: rewardedVideo", Log);
        Assert.Null(Player);
        Run("wait 0.2");
        // Absent at 0.4 s and back by 0.6 s after the click, with lives still 0, so the ad
        // replaces the coin.
        Assert.NotNull(Player);
        Assert.Equal(0, PlayerPrefs.GetInt("Life"));
    }

    [Fact]
    public void GiveUp_ShowsScoreBestAndKillingWordPanelByPanel()
    {
        ToMain();
        var killer = WaitForDeath();
        string score = Text("ScoreText");
        // The panel text is made black first, so the later colour check does not rest on the
        // text's starting white.
        Manager.ScoreUI[3].GetComponentInChildren<Text>().color = new Color(0, 0, 0);
        Run("wait 3.1", "click GiveUp", "wait 0.02");
        // The panels open one at a time: only the first after 0.02 s, all four by 1.52 s.
        Assert.Equal(new[] { true, false, false, false }, Manager.ScoreUI.Select(s => s.activeSelf));
        Run("wait 1.5");
        Assert.True(Shown(Manager.ScoreUI));
        // With a best of 0, the dying score also becomes the new best, and it is saved.
        Assert.Equal(("分数:" + score, "最高分:" + score), (Text("ScoreUI1Text"), Text("ScoreUI2Text")));
        Assert.Equal((killer.text, killer.color), (Text("ScoreUI4Text"), GameObject.Find("ScoreUI4Text").GetComponent<Text>().color));
        Assert.Equal(score, PlayerPrefs.GetInt("HighestScore").ToString());
        // The word generator is removed once the score is shown.
        Assert.Null(Object.FindObjectOfType<TextGenerator>());
    }

    [Fact]
    public void Restart_RestartButtonGoesToMenuAndKeyRAndReloadSceneReload()
    {
        ToMain();
        var first = Manager;
        Run("key R", "wait 0.1");
        // Key R and ReloadScene each load Main anew, with a new Manager.
        Assert.NotSame(first, Manager);
        Assert.Equal("Main", Scene);
        first = Manager;
        Run("call Manager.ReloadScene", "wait 0.1");
        Assert.NotSame(first, Manager);
        WaitForDeath();
        Run("wait 3.1", "click GiveUp", "wait 2", "click RestartButton", "wait 0.1");
        // After giving up, the restart button leads to Menu, not Main.
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void SoundManager_PlaysNamedClipsAndPianoInTurn()
    {
        ToMain();
        Run("call SoundManager.PlayPiano", "call SoundManager.PlayPiano", "call SoundManager.PlayPiano", "call SoundManager.PlayPiano");
        // Four calls play Do, Re, Mi and then Do again, so the piano cycles through three notes.
        Assert.Contains("sound: Do\nsound: Re\nsound: Mi\nsound: Do", Log);
        Run("press ButtonUp");
        // Pressing the jump button logs the jump sound as the last line.
        Assert.EndsWith("sound: Jump\n", Log);
    }
}
