using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes through the engine stand-in, as a player would.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Console.SetError(output);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Host.quit = false;
        GameScenes.Register();
    }

    static void Open(string scene)
    {
        Host.Load(scene);
        Host.Run(0.1f);
    }

    static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    static int Count(string name) => Host.objects.Count(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static void Fire(float seconds)
    {
        for (var i = 0; i < seconds * 5; i++)
        {
            Host.Key(KeyCode.F);
            Host.Run(0.18f);
        }
    }

    static void WaitForDeath()
    {
        for (var i = 0; i < 300 && Find("board"); i++)
        {
            Host.Run(0.1f);
        }
        Assert.Null(Find("board"));
    }

    // Keeps the board in the air, out of the enemies' way, firing.
    static void Hide(float seconds)
    {
        var board = Find("board").transform;
        for (var i = 0; i < seconds * 50; i++)
        {
            if (board.position.y < -5)
            {
                Host.Key(KeyCode.W);
            }
            else if (i % 10 == 0)
            {
                Host.Key(KeyCode.F);
            }
            else
            {
                Host.Run(0.02f);
            }
        }
    }

    // Fires once; how many missiles leave the gun.
    static int Shot()
    {
        Host.Key(KeyCode.F);
        var x = Find("shootPos").transform.position.x;
        return Host.objects.Count(o => o.tag == "characterMissile" && o.activeInHierarchy && Math.Abs(o.transform.position.x - x) < 1);
    }

    // Puts a copy of a prefab where a scene object stands.
    static GameObject Spawn(string prefab, string at) =>
        UnityEngine.Object.Instantiate(Host.objects.First(o => o.name == prefab), Find(at).transform.position, Quaternion.identity);

    [Fact]
    public void PlayShowsTheStoryTheFirstFourTimesThenTheLevel()
    {
        for (var i = 1; i <= 5; i++)
        {
            Open(Scenes.MENU);
            Assert.True(Host.Click("Play"));
            Host.Run(2);
            Assert.Equal(i <= 4 ? Scenes.STORY : Scenes.LEVEL, Host.scene);
            Assert.Equal(i <= 4, Find("storyMissile(Clone)") != null);
            Host.Run(3);
            Assert.Equal(Scenes.LEVEL, Host.scene);
        }
        Assert.Equal(4, PlayerPrefs.GetInt(PlayerPrefsCons.NUM_TIMES));
    }

    [Fact]
    public void SoundSwitchesIsKeptAndAppliedAtEachSceneStartAndMusicPicksAgain()
    {
        Open(Scenes.MENU);
        Host.Click("Sound");
        Assert.Equal("SOUND ON", Text("Sound text"));
        Assert.Equal(1, AudioListener.volume);
        Time.timeScale = 0;
        AudioListener.volume = 0;
        Open(Scenes.LEVEL);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Open(Scenes.MENU);
        Assert.Equal("SOUND ON", Text("Sound text"));
        Host.Click("Sound");
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt(PlayerPrefsCons.SOUND), AudioListener.volume));
        Host.Run(44);
        Assert.Equal(3, output.ToString().Split("music plays").Length - 1);
    }

    [Fact]
    public void CreditsOpenAndClose()
    {
        Open(Scenes.MENU);
        Host.Click("Credit");
        Assert.NotNull(Find("CreditView"));
        Host.Click("Close");
        Assert.Null(Find("CreditView"));
    }

    [Fact]
    public void QuitAsksNoHidesTheQuestionYesQuits()
    {
        Open(Scenes.MENU);
        Host.Click("Quit");
        Host.Click("No");
        Assert.Null(Find("QuitPanel"));
        Host.Click("Quit");
        Host.Click("Yes");
        Assert.True(Host.quit);
    }

    [Fact]
    public void LeaderboardBlinksAfterANewBestAndAClickReportsAndShowsIt()
    {
        PlayerPrefs.SetInt(PlayerPrefsCons.HIGHESTSCORE, 7);
        PlayerPrefs.SetInt(PlayerPrefsCons.CHECK_LEADERBOARD, 1);
        Open(Scenes.MENU);
        var animator = Find("Leaderboard").GetComponent<Animator>();
        Assert.True(animator.GetBool("blink"));
        Host.Click("Leaderboard");
        Assert.False(animator.GetBool("blink"));
        Assert.Contains("signed in", output.ToString());
        Assert.Matches("leaderboard LEADERBOARD_ID_PLACEHOLDER: 7", output.ToString());
    }

    [Fact]
    public void BannerShowsOnceReady()
    {
        Open(Scenes.MENU);
        Assert.Contains("banner banner shown", output.ToString());
    }

    [Fact]
    public void AFinishedAdStartsTheLevelWithTheWholeBoostOnce()
    {
        Open(Scenes.MENU);
        var boost = int.Parse(Text("ScoreBoost text").Split('+')[1]);
        Assert.InRange(boost, 10, 29);
        Assert.Equal(boost >= 20, Find("ScoreBoost").GetComponent<Animator>().GetBool("blink"));
        Assert.True(Host.Click("ScoreBoost"));
        Host.Run(0.1f);
        Assert.Equal("HIT SCORE : " + boost, Text("HIT SCORE"));
        Open(Scenes.LEVEL);
        Assert.Equal("HIT SCORE : 0", Text("HIT SCORE"));
    }

    [Fact]
    public void ASkippedAdGivesHalfTheBoostAFailedOneLogsAnErrorAndStays()
    {
        Open(Scenes.MENU);
        var boost = int.Parse(Text("ScoreBoost text").Split('+')[1]);
        Host.nextAd = ShowResult.Failed;
        Host.Click("ScoreBoost");
        Assert.Equal(Scenes.MENU, Host.scene);
        Assert.Contains("error: Video failed to show", output.ToString());
        Host.nextAd = ShowResult.Skipped;
        Host.Click("ScoreBoost");
        Host.Run(0.1f);
        Assert.Equal("HIT SCORE : " + boost / 2, Text("HIT SCORE"));
    }

    [Fact]
    public void KeysAndLeftTouchesMoveTheBoardAndLeaveAMarker()
    {
        Open(Scenes.LEVEL);
        var board = Find("board").transform;
        var floor = board.position.y;
        Host.Key(KeyCode.W);
        Host.Run(0.2f);
        Assert.True(board.position.y > floor + 1);
        Host.Key(KeyCode.S);
        Host.Run(0.2f);
        Assert.True(board.position.y < floor + 0.5f);
        Host.Touch(100, 400);
        Assert.NotNull(Find("tap(Clone)"));
        Host.Run(0.2f);
        Assert.True(board.position.y > floor + 1);
        Assert.Contains("board plays jump", output.ToString());
        Host.Touch(100, 50);
        Host.Run(0.2f);
        Assert.True(board.position.y < floor + 0.5f);
    }

    [Fact]
    public void AShotFliesRightRecoilsAndAHitDestroysTheEnemyAndScores()
    {
        Open(Scenes.LEVEL);
        var gun = Find("gun").transform.position.x;
        Host.Touch(700, 240);
        var missile = Find("missile(Clone)").transform;
        var x = missile.position.x;
        Host.Run(0.1f);
        Assert.True(missile.position.x > x + 1);
        Assert.True(Find("gun").transform.position.x < gun);
        Assert.NotNull(Find("shootGas"));
        for (var i = 0; i < 50 && Text("HIT SCORE") == "HIT SCORE : 0"; i++)
        {
            Fire(0.2f);
        }
        Assert.Equal("HIT SCORE : 1", Text("HIT SCORE"));
        Assert.NotNull(Find("explosion(Clone)"));
    }

    [Fact]
    public void AGiftComesWithinAMinuteAndStartsTheSliderAtFifteenCountingDownThenHides()
    {
        Open(Scenes.LEVEL);
        var seconds = 0;
        for (; seconds < 70 && !Find("GiftSlider"); seconds++)
        {
            Fire(1);
        }
        Assert.InRange(seconds, 30, 69);
        var slider = Find("GiftSlider").GetComponent<Slider>();
        Assert.Equal(15, slider.value);
        Hide(1);
        Assert.Equal(14, slider.value);
        Hide(14);
        Assert.Equal(0, slider.value);
        Assert.Null(Find("GiftSlider"));
        Spawn("giftBox", "body");
        Host.Run(0.02f);
        Assert.Equal(15, slider.value);
        Hide(2);
        Assert.Equal(13, slider.value);
    }

    [Fact]
    public void AShotAfterAGiftFiresTwoOrThreeMissilesThenOneAfterFifteenSeconds()
    {
        Open(Scenes.LEVEL);
        Spawn("giftBox", "body");
        Host.Run(0.04f);
        Assert.True(Find("stars(Clone)").transform.right.x < 1);
        Assert.InRange(Shot(), 2, 3);
        Hide(15);
        Assert.Equal(1, Shot());
    }

    [Fact]
    public void EnemiesComeJumpAndShootTheEdgeRemovesThemAndTimersClearExplosions()
    {
        Open(Scenes.LEVEL);
        Host.Touch(100, 240);
        Host.Run(0.4f);
        Assert.NotNull(Find("tap(Clone)"));
        Host.Run(0.2f);
        Assert.Null(Find("tap(Clone)"));
        var seen = new System.Collections.Generic.HashSet<string>();
        var (lowest, highestJump) = (0f, -10f);
        for (var i = 0; i < 200; i++)
        {
            Hide(0.2f);
            foreach (var o in Host.objects.Where(o => o.tag == "enemy" && o.activeInHierarchy))
            {
                seen.Add(o.name);
                lowest = Math.Min(lowest, o.transform.position.x);
                highestJump = Math.Max(highestJump, o.name == "blackMouth(Clone)" ? o.transform.position.y : -10);
            }
        }
        Assert.Superset(new System.Collections.Generic.HashSet<string> { "enemy(Clone)", "blackMouth(Clone)", "shooter(Clone)", "enemyBomb(Clone)" }, seen);
        Assert.InRange(lowest, -16.5f, -13);
        Assert.True(highestJump > -8);
    }

    [Fact]
    public void TheGeneratorSpeedsUpThenSetsUpOneNewGeneratorPerPosition()
    {
        Open(Scenes.LEVEL);
        Hide(34);
        Assert.Equal(0, Count("newGenerator(Clone)"));
        Hide(60);
        Assert.Equal(2, Count("newGenerator(Clone)"));
    }

    [Fact]
    public void AMissileDestroysWhatItHitsButTheEdgeFloorBodyAndGift()
    {
        Open(Scenes.LEVEL);
        Spawn("giftBox", "HIT SCORE");
        Host.Run(0.02f);
        foreach (var target in new[] { "floor", "Destroyer", "body", "giftBox(Clone)" })
        {
            Spawn("missile", target);
        }
        Host.Run(0.02f);
        Assert.All(new[] { "floor", "Destroyer", "body" }, target => Assert.NotNull(Find(target)));
        Assert.Null(Find("giftBox(Clone)"));
        Assert.Equal((0, 3, 1), (Count("missile(Clone)"), Count("explosion(Clone)"), Count("stars(Clone)")));
    }

    [Fact]
    public void AnEnemyOnTheBodyBlastsTheCharacterAndANewBestIsSaved()
    {
        Open(Scenes.LEVEL);
        Fire(6);
        WaitForDeath();
        var score = int.Parse(Text("HIT SCORE").Split(": ")[1]);
        Assert.True(score > 0);
        Assert.NotNull(Find("BlastCharacter"));
        Assert.NotNull(Find("BestScore"));
        Assert.Equal((score, score, 1), (PlayerPrefs.GetInt(PlayerPrefsCons.LASTSCORE), PlayerPrefs.GetInt(PlayerPrefsCons.HIGHESTSCORE), PlayerPrefs.GetInt(PlayerPrefsCons.CHECK_LEADERBOARD)));
        Host.Run(3.1f);
        Assert.Equal(Scenes.MENU, Host.scene);
    }

    [Fact]
    public void TheBestScoreMovesOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt(PlayerPrefsCons.HIGHESTSCORE, 99);
        Open(Scenes.LEVEL);
        Fire(6);
        WaitForDeath();
        Assert.Null(Find("BestScore"));
        Assert.Equal((99, 0), (PlayerPrefs.GetInt(PlayerPrefsCons.HIGHESTSCORE), PlayerPrefs.GetInt(PlayerPrefsCons.CHECK_LEADERBOARD)));
    }

    [Fact]
    public void PauseStopsTimeAndCloseRunsItAgain()
    {
        Open(Scenes.LEVEL);
        Host.Click("Pause");
        Assert.Equal(0, Time.timeScale);
        var enemies = Host.objects.Count;
        Host.Run(10);
        Assert.Equal(enemies, Host.objects.Count);
        Host.Click("Resume");
        Assert.Null(Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Host.Click("Pause");
        Host.Click("PlayAgain");
        Assert.Equal((Scenes.LEVEL, 0), (Host.scene, PlayerPrefs.GetInt(PlayerPrefsCons.NUM_TIMES)));
    }

    [Fact]
    public void HomeAsksAndYesGoesToTheMenu()
    {
        Open(Scenes.LEVEL);
        Host.Click("Home");
        Host.Click("No");
        Assert.Null(Find("HomeView"));
        Host.Click("Home");
        Host.Click("Yes");
        Assert.Equal(Scenes.MENU, Host.scene);
    }
}
