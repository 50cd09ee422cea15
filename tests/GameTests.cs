/*
 * Plays the game through the same command lines the example reads, via Example.Run, and checks
 * screens, prefs, statics and printed output. xUnit makes a new GameTests for each test, and its
 * constructor empties a temp prefs file, resets the Controls statics and sends Console output to a
 * StringWriter that the asserts search. Load builds the scene and runs one frame; StartBunny then
 * clicks from the main menu through the world and character pick to a running bunny. Obj, Shown
 * and Colour look objects up by path, inactive ones included.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics and in the prefs, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// One prefs file in the temp folder serves every test; the tests run one at a time, so they
    /// never use it at once.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
    readonly StringWriter log = new StringWriter();

    // Each test starts from empty prefs and the statics as a fresh start has them.
    public GameTests()
    {
        // File.Delete does nothing when the file is absent. Open then finds no file, starts with
        // empty prefs and points Save at this path.
        File.Delete(prefs);
        PlayerPrefs.Open(prefs);
        // Statics outlive Host.Load, so values left by an earlier test would carry over without
        // this.
        Controls.health = 100;
        Controls.score = 0;
        Controls.jet = false;
        // Sounds, ads, shares and the exceptions the host prints all land in log, where the
        // asserts look for them.
        Console.SetOut(log);
    }

    static void Load()
    {
        Host.Load(Example.Build);
        // One frame, so every active script has run Start before the first command.
        Host.Frame();
    }

    static void Run(params string[] lines)
    {
        // Calls Example.Run directly, without Main's catch, so a bad command fails the test.
        foreach (var line in lines) Example.Run(line);
    }

    static GameObject Obj(string path) => Host.Find(path);
    /// <summary>
    /// Uses activeInHierarchy, so a child counts as hidden while any parent is.
    /// </summary>
    static bool Shown(string path) => Obj(path).activeInHierarchy;
    static GameObject Bunny => Obj("bunny");
    static string Colour(string path) => Obj(path).GetComponent<Image>().color.ToString();

    void StartBunny()
    {
        Load();
        Run("click OnPlayClicked", "click OnGreenValleyClicked", "click OnBunnyClicked", "frames 1");
        // The host prints a script's exception instead of throwing it, so only the log shows that
        // starting went wrong.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void MainMenuAppliesSavedChoicesAndEscapeOpensQuitOnlyThere()
    {
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("highcarrot1", 7);
        Load();
        Assert.True(SoundManager.Instance.musicSource.mute && SoundManager.Instance.soundSource.mute);
        Assert.True(Shown("soundOn"));
        Assert.False(Shown("soundOff"));
        Assert.Equal("7", Obj("carrotscore").GetComponent<Text>().text);

        // Escape on the world screen opens no quit screen; after a fresh Load it does, on the main
        // menu.
        Run("click OnPlayClicked", "key escape");
        Assert.False(Shown("quietScreen"));
        Load();
        Run("key escape");
        Assert.True(Shown("quietScreen"));
        Run("click OnQuitClick");
        Assert.True(Host.quitting);
    }

    [Fact]
    public void PlayOpensWorldSelectAndClearsTheSavedPicks()
    {
        PlayerPrefs.SetString("character", "bunny");
        PlayerPrefs.SetString("climate", "2");
        Load();
        Run("click OnPlayClicked");
        Assert.True(Shown("EnvironmentScreen"));
        Assert.False(Shown("MainScreen"));
        Assert.Equal("0", PlayerPrefs.GetString("character"));
        Assert.Equal("0", PlayerPrefs.GetString("climate"));
        // The Admob in use prints this only for an interstitial that was loaded earlier.
        Assert.Contains("ad: interstitial shown", log.ToString());
    }

    [Fact]
    public void WorldsUnlockOnceForCarrotsAndStayOpen()
    {
        PlayerPrefs.SetInt("highcarrot1", 600);
        Load();
        Run("click OnPlayClicked", "click OnDesertClicked");
        Assert.True(Shown("EnvironmentScreen"));
        // Desert stays locked with 600 carrots: the screen stays and no unlock is saved.
        Assert.Equal(0, PlayerPrefs.GetInt("checklockvalue2"));

        Run("click OnSnowClicked", "frames 1");
        // Snow is unlocked for 500 of the 600 carrots, leaving 100; a second pick below costs
        // nothing.
        Assert.Equal(100, PlayerPrefs.GetInt("highcarrot1"));
        Assert.Equal(1, PlayerPrefs.GetInt("checklockvalue1"));
        Assert.True(Shown("selectCharacter") && Shown("snow") && Shown("playingSnow"));
        Assert.False(Shown("standingFloor"));

        Run("click backtoenveroement", "click OnSnowClicked");
        Assert.Equal(100, PlayerPrefs.GetInt("highcarrot1"));
        Assert.True(Shown("selectCharacter"));

        Run("click backtoenveroement", "click OnGreenValleyClicked", "frames 1");
        Assert.Equal("0", PlayerPrefs.GetString("climate"));
        Assert.False(Shown("snow"));
        Assert.True(Shown("standingFloor") && Shown("playingGreen") && Shown("startingGreenValley"));
        Assert.False(Shown("startingSnow"));
    }

    [Fact]
    public void BennyStaysLockedAndAStartResetsTheRun()
    {
        Load();
        Run("click OnPlayClicked", "click OnGreenValleyClicked", "click OnBennyClicked");
        Assert.False(Shown("benny"));
        Assert.True(Shown("selectCharacter"));

        Run("click OnBunnyClicked", "frames 60", "touch bunny coin1");
        Controls.health = 40;
        // A second start resets the run: tile1 is gone, score is 0, health is 100, coin1 is back
        // and the bunny is at x 0.
        Run("click OnBunnyClicked");
        // Host.Find gives null once tile1 has been destroyed and dropped from Host.objects at the
        // end of the click.
        Assert.Null(Obj("tile1"));
        Assert.Equal(0, Controls.score);
        Assert.Equal(100, Controls.health);
        Assert.True(Obj("coin1").GetComponent<Collider2D>().enabled && Obj("coin1").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, Bunny.transform.position.x);
    }

    [Fact]
    public void PlayerRunsRightUnlessHeldAndTheCameraFollows()
    {
        StartBunny();
        float x = Bunny.transform.position.x;
        Run("frames 60");
        // 60 frames are one second of game time; the test expects 25 units in it, to 3 decimal
        // places.
        Assert.Equal(x + 25, Bunny.transform.position.x, 3);
        Assert.Equal(Bunny.transform.position.x, Obj("camera").transform.position.x);
        Assert.True(Shown("bunny/run"));

        Run("click bunnystoppress", "frames 10");
        Assert.Equal(x + 25, Bunny.transform.position.x, 3);
        Assert.True(Shown("bunny/idle"));
        Assert.False(Shown("bunny/run"));
    }

    [Fact]
    public void JumpsNeedGround()
    {
        StartBunny();
        var body = Bunny.GetComponent<Rigidbody2D>();
        Run("click bunnyjumppress", "frames 2");
        // No stub code damps or integrates velocity, so these values show exactly what the scripts
        // added or set.
        Assert.Equal(1200, body.velocity.y);
        Assert.False(Bunny.GetComponent<Controls>().onGround);

        Run("touch bunny/feet standingFloor");
        Assert.True(Bunny.GetComponent<Controls>().onGround);
        Run("click bunnyjumprelease", "key up");
        // Back on the ground, the up key takes vertical velocity from 1200 to 1500.
        Assert.Equal(1500, body.velocity.y);
        Assert.True(Bunny.GetComponent<Animator>().GetBool("Ground"));

        // Lifted to y 5, the feet sit at 4.5, 5 above the floor's top edge at -0.5 and far past
        // the 0.2 radius, so the up key adds nothing and Ground turns false.
        Bunny.transform.position = new Vector3(0, 5, 0);
        Run("key up");
        Assert.Equal(1500, body.velocity.y);
        Assert.False(Bunny.GetComponent<Animator>().GetBool("Ground"));
    }

    [Fact]
    public void PickupsScoreHealAndHurtOnce()
    {
        StartBunny();
        Run("touch bunny coin1", "touch bunny coin1");
        // The second touch of the same coin scores nothing.
        Assert.Equal(1, Controls.score);

        Controls.health = 50;
        Run("touch bunny carrot1");
        // A carrot heals 10 but not past 100: 50 gives 60 and 95 gives 100. Both carrots count
        // into highcarrot1.
        Assert.Equal(60, Controls.health);
        Controls.health = 95;
        Run("touch bunny Carrot2");
        Assert.Equal(100, Controls.health);
        Assert.Equal(2, PlayerPrefs.GetInt("highcarrot1"));

        Run("touch bunny worm1");
        Assert.Equal(95, Controls.health);
        // The newline pins the whole line to the clip name coin; carriage returns are dropped so
        // the check holds with Windows line ends.
        Assert.Contains("sound: coin\n", log.ToString().Replace("\r", ""));
        Assert.Contains("sound: carrot", log.ToString());
        Assert.Contains("sound: worm", log.ToString());
    }

    [Fact]
    public void JetFliesForTenSeconds()
    {
        StartBunny();
        Run("touch bunny jetMagnet", "frames 1");
        Assert.True(Controls.jet);
        Assert.True(Shown("bunny/jetpack2") && Shown("jetGauge"));
        Assert.Equal(0, Bunny.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal("green", Colour("jetGauge/jetFill"));
        Assert.Contains("sound: jet", log.ToString());
        Assert.Contains("sound: beep", log.ToString());

        Run("frames 300");
        Assert.Equal("yellow", Colour("jetGauge/jetFill"));
        Assert.InRange(Bunny.transform.position.y, 19, 20);
        Run("frames 200");
        Assert.Equal("red", Colour("jetGauge/jetFill"));
        Run("frames 99");
        // 1 + 300 + 200 + 99 frames make 600, ten seconds at 1/60 s, when the jet ends; it beeps
        // ten times in all.
        Assert.False(Controls.jet);
        Assert.Equal(10, log.ToString().Split('\n').Count(line => line.Trim() == "sound: beep"));
        Run("frames 1");
        // The jetpack and gauge are hidden one frame later, and gravity is back at 15.
        Assert.False(Shown("bunny/jetpack2") || Shown("jetGauge"));
        Assert.Equal(15, Bunny.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void HealthBarColoursFollowHealth()
    {
        StartBunny();
        Assert.True(Controls.health < 100);
        foreach (var (health, colour) in new[] { (20f, "red"), (40f, "yellow"), (60f, "green") })
        {
            Controls.health = health;
            Run("frames 1");
            // Each value takes one frame to show: 20 gives red, 40 gives yellow and 60 gives
            // green.
            Assert.Equal(colour, Colour("healthBar/healthFill"));
        }
    }

    [Fact]
    public void GameOverKeepsTheHighScoreOnlyWhenBeaten()
    {
        StartBunny();
        Run("touch bunny coin1", "touch bunny coin2");
        // Health 0.01 ends the run within a frame, and the score of 2 from the two coins is saved
        // as the string "2".
        Controls.health = 0.01f;
        Run("frames 1");
        Assert.True(Shown("gameOver"));
        Assert.False(Shown("bunny"));
        Assert.Equal(100, Controls.health);
        Assert.Equal("2", PlayerPrefs.GetString("highScore"));
        Assert.Contains("sound: death", log.ToString());

        Run("click OnRestartClicked", "frames 1", "touch bunny coin1", "touch bunny lowerFloor", "frames 1");
        Assert.True(Shown("gameOver"));
        Assert.False(Shown("bunny"));
        // A later run scoring 1 ends by touching lowerFloor and leaves the higher 2 in place.
        Assert.Equal("2", PlayerPrefs.GetString("highScore"));
    }

    [Fact]
    public void PauseStopsTimeAndMainMenuReloadsTheScene()
    {
        StartBunny();
        Run("click OnPauseClicked", "frames 10");
        float x = Bunny.transform.position.x;
        Run("frames 10");
        Assert.True(Shown("pauseScreen"));
        Assert.Equal(x, Bunny.transform.position.x);

        Run("click OnResumeClicked", "frames 10");
        Assert.False(Shown("pauseScreen"));
        Assert.True(Bunny.transform.position.x > x);

        var bunny = Bunny;
        Run("click OnMainClicked", "frames 1");
        // The reload builds the scene anew, so the bunny found now is a different object.
        Assert.NotSame(bunny, Bunny);
        Assert.True(Shown("MainScreen"));
        Assert.False(Shown("GameplayScreen") || Shown("bunny"));
    }

    [Fact]
    public void SoundChoiceFlipsAndLastsToTheNextStart()
    {
        Load();
        Run("click OnSoundClicked");
        Assert.True(SoundManager.Instance.musicSource.mute && SoundManager.Instance.soundSource.mute);
        Assert.True(Shown("soundOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Run("click OnSoundClicked");
        Assert.False(SoundManager.Instance.musicSource.mute || SoundManager.Instance.soundSource.mute);
        Assert.True(Shown("soundOff"));

        Run("click SoundOff");
        // Open clears the prefs in memory and rereads the file, so only what was saved to disk
        // survives, as on a fresh start.
        PlayerPrefs.Open(prefs);
        Load();
        Assert.True(SoundManager.Instance.soundSource.mute);
        Run("click SoundOn");
        PlayerPrefs.Open(prefs);
        Load();
        Assert.False(SoundManager.Instance.soundSource.mute);
    }

    [Fact]
    public void ScreensOpenAndClose()
    {
        StartBunny();
        Run("touch bunny coin1", "click OnSettingClick");
        Assert.True(Shown("settingbg"));
        Assert.Equal("settinganim", Obj("settingbg").GetComponent<Animator>().played);
        Run("click OnSettingClick");
        Assert.False(Shown("settingbg"));

        Run("click OnOptionClick");
        Assert.True(Shown("options"));
        Run("click OnHelpClick");
        Assert.True(Shown("help") && !Shown("options"));
        Run("click OnOptionBackClick");
        Assert.True(Shown("options") && !Shown("help"));
        Run("click OnHighScoreClicked");
        Assert.True(Shown("highscore"));
        // The one coin taken in this run shows as 1 in scoreH.
        Assert.Equal("1", Obj("scoreH").GetComponent<Text>().text);
        Run("click OnCancelClicked");
        Assert.True(Shown("MainScreen") && !Shown("highscore"));
    }

    [Fact]
    public void LinksShareRateAndMoreGames()
    {
        Load();
        Run("click ShareButton", "click RateButton", "click MoreGames");
        Assert.Contains("share: Super Bunny Jump! https://example.com/rate", log.ToString());
        Assert.Contains("open: https://example.com/rate", log.ToString());
        Assert.Contains("open: https://example.com/more", log.ToString());
    }

    [Fact]
    public void FloorDestroyerRemovesWhatHitsIt()
    {
        Load();
        // Touch ends with the host's end of frame, so the destroy has taken effect when the assert
        // runs.
        Run("touch tile1 destroyer");
        Assert.Null(Obj("tile1"));
    }

    [Fact]
    public void CheckInternetTellsWhetherThisMachineHasAnAddress()
    {
        Load();
        Run("click CheckInternet", "click CheckInternet bunny");
        // bool.ToString gives True or False. Both clicks, one on GUIManager and one on bunny, must
        // print that value for whether this machine has a working IPv4 address.
        string expected = "CheckInternet: " + (Network.player.ipAddress != "0.0.0.0");
        Assert.Equal(2, log.ToString().Split('\n').Count(line => line.Trim() == expected));
    }
}
