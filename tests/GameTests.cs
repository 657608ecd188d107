/*
 * Plays the game's scenes end to end as xUnit tests: each test opens a scene through Host, feeds
 * it key presses, touches, clicks and run time, then checks Host.objects, PlayerPrefs,
 * Time.timeScale and the captured console output. Host, PlayerPrefs and Time are static and
 * shared, so the constructor resets them before every test, and the assembly attribute turns off
 * parallel runs so tests cannot disturb one another. The static helpers turn common player actions
 * and lookups into one call each.
 */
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
    /// <summary>
    /// Collects everything the game writes to the console, so tests can count or search log lines
    /// such as "music plays" or the banner message.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        // Both streams go into output, so a message is caught whichever stream the game writes it
        // to.
        Console.SetOut(output);
        Console.SetError(output);
        // Without this, NUM_TIMES, scores and the sound setting would carry over between tests and
        // results would depend on test order.
        PlayerPrefs.DeleteAll();
        // A fixed seed makes random spawns and the boost amount repeat from run to run; tests
        // still assert ranges rather than exact values.
        UnityEngine.Random.InitState(1);
        // Some tests shorten frameTime; since Host is static, it is put back here or later tests
        // would run at the wrong step.
        Host.frameTime = Host.Step;
        GameScenes.Register();
    }

    static void Open(string scene)
    {
        // The extra 0.1 s of run time lets the new scene's objects start up before any assertion
        // looks at them.
        Host.Load(scene);
        Host.Run(0.1f);
    }

    /// <summary>
    /// Inactive objects are skipped, so a hidden panel yields null just like a destroyed one; Count
    /// below counts inactive objects too.
    /// </summary>
    static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Throws if no such active object exists or it has no Text component.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static int Count(string name) => Host.objects.Count(o => o.name == name);

    static int Pref(string key) => PlayerPrefs.GetInt(key);

    static void Fire(float seconds)
    {
        // Five presses per requested second, each followed by 0.18 s of run time; Fire(6), for
        // example, makes 30 presses over 5.4 s.
        for (var i = 0; i < seconds * 5; i++)
        {
            Host.Key(KeyCode.F);
            Host.Run(0.18f);
        }
    }

    // Keeps the board in the air, out of the enemies' way, firing.
    static void Hide(float seconds)
    {
        var board = Find("board").transform;
        // Counts 50 iterations per requested second to match the 0.02 s run step in the last
        // branch; iterations that press a key do not call Run themselves.
        for (var i = 0; i < seconds * 50; i++)
        {
            // Below -5 the board is pushed up with W; otherwise every tenth iteration fires.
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
        // Only missiles within 1 unit of the gun's x are counted, so earlier shots that have
        // already flown off do not add to the result.
        var x = Find("shootPos").transform.position.x;
        return Host.objects.Count(o => o.tag == "characterMissile" && o.activeInHierarchy && Math.Abs(o.transform.position.x - x) < 1);
    }

    // Puts a copy of a prefab where a scene object stands.
    static void Spawn(string prefab, string at) =>
        UnityEngine.Object.Instantiate(Host.objects.First(o => o.name == prefab), Find(at).transform.position, Quaternion.identity);

    [Fact]
    public void PlayShowsTheStoryTheFirstFourTimesThenTheLevel()
    {
        // Five plays from the menu: the story missile must show on the first four and not on the
        // fifth, and every play must reach the level 5 s after the click.
        for (var i = 1; i <= 5; i++)
        {
            Open(Scenes.MENU);
            Host.Click("Play");
            Host.Run(2);
            Assert.Equal(i <= 4, Find("storyMissile(Clone)") != null);
            Host.Run(3);
            Assert.Equal(Scenes.LEVEL, Host.scene);
        }
        // The play counter stops at 4 instead of reaching 5.
        Assert.Equal(4, Pref(PlayerPrefsCons.NUM_TIMES));
    }

    [Fact]
    public void SoundSwitchesIsKeptAndAppliedAtSceneStartAndMusicPicksAgain()
    {
        Open(Scenes.MENU);
        Host.Click("Sound");
        // With cleared prefs, the first click turns sound on: the label, the listener volume and
        // the saved pref all change together.
        Assert.Equal(("SOUND ON", 1f, 1), (Text("Sound text"), AudioListener.volume, Pref(PlayerPrefsCons.SOUND)));
        AudioListener.volume = 0;
        // Volume was forced to 0 just above, so reaching 1 again shows the level reads the saved
        // pref when it starts.
        Open(Scenes.LEVEL);
        Assert.Equal(1f, AudioListener.volume);
        Open(Scenes.MENU);
        Host.Click("Sound");
        Assert.Equal(("SOUND OFF", 0f), (Text("Sound text"), AudioListener.volume));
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
        // quit is static, so it is cleared here for the tests that follow.
        Host.quit = false;
    }

    [Fact]
    public void LeaderboardBlinksAfterANewBestAndAClickReportsAndShowsIt()
    {
        PlayerPrefs.SetInt(PlayerPrefsCons.HIGHESTSCORE, 7);
        PlayerPrefs.SetInt(PlayerPrefsCons.CHECK_LEADERBOARD, 1);
        Open(Scenes.MENU);
        var animator = Find("Leaderboard").GetComponent<Animator>();
        // Opening the menu with the flag at 1 starts the blink and resets the flag to 0; the click
        // then stops the blink and reports the best score of 7.
        Assert.Equal((true, 0), (animator.GetBool("blink"), Pref(PlayerPrefsCons.CHECK_LEADERBOARD)));
        Host.Click("Leaderboard");
        Assert.False(animator.GetBool("blink"));
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: 7", output.ToString());
    }

    [Fact]
    public void BannerShowsOnceReady()
    {
        Open(Scenes.MENU);
        Assert.Contains("banner banner shown", output.ToString());
    }

    [Fact]
    public void TheBoostAdGivesAllOrHalfOnceOrLogsAnError()
    {
        Open(Scenes.MENU);
        // Takes the number after the '+' in the label; for example a label ending "+15" gives 15.
        int Boost() => int.Parse(Text("ScoreBoost text").Split('+')[1]);
        var boost = Boost();
        Assert.InRange(boost, 10, 29);
        // The button blinks only when the boost is 20 or more.
        Assert.Equal(boost >= 20, Find("ScoreBoost").GetComponent<Animator>().GetBool("blink"));
        // nextAd decides how the next ad ends; a failed ad keeps the menu open and logs an error.
        Host.nextAd = ShowResult.Failed;
        Host.Click("ScoreBoost");
        Assert.Equal(Scenes.MENU, Host.scene);
        Assert.Contains("error: Video failed to show", output.ToString());
        Host.nextAd = ShowResult.Skipped;
        Host.Click("ScoreBoost");
        Host.Run(0.1f);
        // A skipped ad gives half the boost with integer division, so a boost of 15 starts the
        // level at 7.
        Assert.Equal("HIT SCORE : " + boost / 2, Text("HIT SCORE"));
        Open(Scenes.MENU);
        boost = Boost();
        Host.Click("ScoreBoost");
        Host.Run(0.1f);
        Assert.Equal("HIT SCORE : " + boost, Text("HIT SCORE"));
        // Reopening the level directly starts from 0, so a boost is used once only.
        Open(Scenes.LEVEL);
        Assert.Equal("HIT SCORE : 0", Text("HIT SCORE"));
    }

    [Fact]
    public void KeysAndLeftTouchesMoveTheBoardAndLeaveAMarker()
    {
        // A 5 ms frame gives finer movement for the height checks.
        Host.frameTime = 0.005f;
        Open(Scenes.LEVEL);
        var board = Find("board").transform;
        var floor = board.position.y;
        Host.Key(KeyCode.W);
        Host.Run(0.2f);
        Assert.True(board.position.y > floor + 1);
        Host.Key(KeyCode.S);
        Host.Run(0.2f);
        Assert.True(board.position.y < floor + 0.5f);
        // A touch on the left, high up, jumps and leaves a tap marker; a low one at y 50 drops the
        // board; the marker is gone once 0.8 s have passed.
        Host.Touch(100, 400);
        Assert.NotNull(Find("tap(Clone)"));
        Assert.Contains("board plays jump", output.ToString());
        Host.Run(0.2f);
        Assert.True(board.position.y > floor + 1);
        Host.Touch(100, 50);
        Host.Run(0.2f);
        Assert.True(board.position.y < floor + 0.5f);
        Host.Run(0.4f);
        Assert.Null(Find("tap(Clone)"));
    }

    [Fact]
    public void AShotFliesRightRecoilsAndAHitDestroysTheEnemyAndScores()
    {
        Host.frameTime = 0.005f;
        Open(Scenes.LEVEL);
        var gun = Find("gun").transform;
        var x = gun.position.x;
        // A touch on the right fires: within 0.1 s the missile is more than 2 units right of the
        // gun and the gun has moved left.
        Host.Touch(700, 240);
        var missile = Find("missile(Clone)").transform;
        Host.Run(0.1f);
        Assert.True(missile.position.x > x + 2);
        Assert.True(gun.position.x < x);
        Assert.NotNull(Find("shootGas"));
        // Fires one round at a time, up to 50 times, until the first hit is scored.
        for (var i = 0; i < 50 && Text("HIT SCORE") == "HIT SCORE : 0"; i++)
        {
            Fire(0.2f);
        }
        Assert.Equal("HIT SCORE : 1", Text("HIT SCORE"));
        Assert.NotNull(Find("explosion(Clone)"));
    }

    [Fact]
    public void AGiftComesWithinAMinuteAndGivesMoreMissilesWhileItsSliderCountsDown15Seconds()
    {
        Open(Scenes.LEVEL);
        var seconds = 0f;
        // seconds grows by 0.2 per round; the gift slider must appear between 30 and 70 of those
        // counted seconds.
        for (; seconds < 70 && !Find("GiftSlider"); seconds += 0.2f)
        {
            Fire(0.2f);
        }
        Assert.InRange(seconds, 30, 70);
        var slider = Find("GiftSlider").GetComponent<Slider>();
        Assert.Equal(15, slider.value);
        // While the gift lasts, one shot sends 2 or 3 missiles; the slider drops 1 per second of
        // Hide and, at 0, hides and shots go back to 1.
        Assert.InRange(Shot(), 2, 3);
        Hide(1);
        Assert.Equal(14, slider.value);
        Hide(14.1f);
        Assert.Equal(0, slider.value);
        Assert.Null(Find("GiftSlider"));
        Assert.Equal(1, Shot());
        // A gift box placed on the body is collected and resets the slider to 15.
        Spawn("giftBox", "body");
        Host.Run(0.04f);
        Assert.Equal(15, slider.value);
        Assert.True(Find("stars(Clone)").transform.right.x < 1);
        Hide(2);
        Assert.Equal(13, slider.value);
    }

    [Fact]
    public void EnemiesComeJumpAndShootAndTheEdgeRemovesThem()
    {
        Open(Scenes.LEVEL);
        var seen = new System.Collections.Generic.List<(string name, float x, float y)>();
        // Records every active enemy every 0.2 s for 200 rounds, then checks there are four kinds,
        // that none is seen far past the left edge and that blackMouth rises above -7.5.
        for (var i = 0; i < 200; i++)
        {
            Hide(0.2f);
            seen.AddRange(Host.objects.Where(o => o.tag == "enemy" && o.activeInHierarchy).Select(o => (o.name, o.transform.position.x, o.transform.position.y)));
        }
        Assert.Equal(new[] { "blackMouth(Clone)", "enemy(Clone)", "enemyBomb(Clone)", "shooter(Clone)" }, seen.Select(e => e.name).Distinct().Order());
        Assert.InRange(seen.Min(e => e.x), -16.5f, -13);
        Assert.True(seen.Where(e => e.name == "blackMouth(Clone)").Max(e => e.y) > -7.5f);
    }

    [Fact]
    public void TheGeneratorSpeedsUpThenSetsUpOneNewGeneratorPerPosition()
    {
        Open(Scenes.LEVEL);
        // No new generator after 34 s; after 60 s more, exactly two exist.
        Hide(34);
        Assert.Null(Find("newGenerator(Clone)"));
        Hide(60);
        Assert.Equal(2, Count("newGenerator(Clone)"));
    }

    [Fact]
    public void AMissileDestroysWhatItHitsButTheEdgeFloorBodyAndGiftAndAnEnemyBombBlowsUpOnTheBody()
    {
        Open(Scenes.LEVEL);
        Spawn("giftBox", "HIT SCORE");
        Host.Run(0.02f);
        // Missiles placed on the floor, edge and body leave them standing but destroy the gift;
        // every missile is gone and three explosions remain.
        foreach (var target in new[] { "floor", "Destroyer", "body", "giftBox(Clone)" })
        {
            Spawn("missile", target);
        }
        Host.Run(0.02f);
        Assert.All(new[] { "floor", "Destroyer", "body" }, target => Assert.NotNull(Find(target)));
        Assert.Null(Find("giftBox(Clone)"));
        Assert.Equal((0, 3), (Count("missile(Clone)"), Count("explosion(Clone)")));
        // An enemy bomb on the body adds a fourth explosion and removes the board.
        Spawn("enemyBomb", "body");
        Host.Run(0.02f);
        Assert.Equal((0, 4), (Count("enemyBomb(Clone)"), Count("explosion(Clone)")));
        Assert.Null(Find("board"));
    }

    [Fact]
    public void AnEnemyOnTheBodyBlastsTheCharacterAndTheBestMovesOnlyWhenBeaten()
    {
        // Runs once with a best of 99 and once with 0, waiting up to 30 s after firing for the
        // board to go.
        foreach (var best in new[] { 99, 0 })
        {
            PlayerPrefs.SetInt(PlayerPrefsCons.HIGHESTSCORE, best);
            Open(Scenes.LEVEL);
            Fire(6);
            for (var i = 0; i < 300 && Find("board"); i++)
            {
                Host.Run(0.1f);
            }
            Assert.NotNull(Find("BlastCharacter"));
            var score = int.Parse(Text("HIT SCORE").Split(": ")[1]);
            Assert.Equal(best == 0, Find("BestScore") != null);
            // The last score is always saved; the best and the leaderboard flag change only in the
            // run that started from a best of 0.
            Assert.Equal((score, Math.Max(score, best), best == 0 ? 1 : 0), (Pref(PlayerPrefsCons.LASTSCORE), Pref(PlayerPrefsCons.HIGHESTSCORE), Pref(PlayerPrefsCons.CHECK_LEADERBOARD)));
            // The menu loads 3.1 s after the blast.
            Host.Run(3.1f);
            Assert.Equal(Scenes.MENU, Host.scene);
        }
    }

    [Fact]
    public void PauseStopsTimeAndCloseRunsItAgain()
    {
        Open(Scenes.LEVEL);
        Host.Click("Pause");
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, pressing F and running 10 s must not add or remove any object.
        var count = Host.objects.Count;
        Host.Key(KeyCode.F);
        Host.Run(10);
        Assert.Equal(count, Host.objects.Count);
        Host.Click("Resume");
        Assert.Null(Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Host.Click("Pause");
        Host.Click("PlayAgain");
        // PlayAgain reloads the level without raising the play counter.
        Assert.Equal((Scenes.LEVEL, 0), (Host.scene, Pref(PlayerPrefsCons.NUM_TIMES)));
    }

    [Fact]
    public void HomeAsksAndYesGoesToTheMenuWhereTimeRunsAgain()
    {
        Open(Scenes.LEVEL);
        Host.Click("Pause");
        Host.Click("Home");
        Host.Click("No");
        Assert.Null(Find("HomeView"));
        Host.Click("Home");
        Host.Click("Yes");
        // Run lets the pending scene load take effect before checking the scene and time scale.
        Host.Run(0.1f);
        Assert.Equal((Scenes.MENU, 1f), (Host.scene, Time.timeScale));
    }
}
