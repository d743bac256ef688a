/*
 * Runs the game end to end through a Scene, with a fresh temporary persistentDataPath for each
 * test and the console captured into log. This lets a test check both the screen text that
 * Scene.Show returns and what the stubs write through Debug.Log, such as ad requests, opened URLs,
 * sounds and Android intents. Open jumps to a level and pack, and Play sends text commands one at
 * a time. Restart destroys the canvas and builds a new Scene over the same data folder, so only
 * what is kept in that folder carries over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly string start;
    private Scene scene;

    public GameTests()
    {
        // A new random folder per test means no PlayerPrefs.json exists yet, and because the
        // PlayerPrefs stub reloads on a path change, no values leak in from an earlier test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Set before the Scene is built, so output written while the game starts up is captured
        // too.
        Console.SetOut(log);
        scene = new Scene();
        start = scene.Show();
    }

    public void Dispose()
    {
        GameObject.Destroy(scene.canvas);
    }

    private void Restart()
    {
        // Only the canvas is rebuilt; the data path and the captured log stay the same.
        Dispose();
        scene = new Scene();
        scene.Show();
    }

    private string Open(int levelId, int packId)
    {
        WordGameManager.instance.OpenGame(levelId, packId);
        return scene.Show();
    }

    /// <summary>
    /// Returns the screen after the last command only, or an empty string when no command is given.
    /// </summary>
    private string Play(params string[] commands)
    {
        string screen = string.Empty;
        foreach (string command in commands)
        {
            scene.Command(command);
            screen = scene.Show();
        }
        return screen;
    }

    [Fact]
    public void PlayingALevelSwapsTheTilesAlongTheSlide()
    {
        Assert.StartsWith("tiles: R T A S", Open(0, 1));
        // "slide 3 0" moves the tile at index 3 to index 0 and shifts the ones between it one
        // place right, so R T A S becomes S R T A.
        Assert.StartsWith("tiles: S R T A", Play("slide 3 0"));
    }

    [Fact]
    public void WinningShowsTheFoundWordsAndNextOpensTheNextPack()
    {
        Open(0, 1);
        string screen = Play("slide 2 1", "slide 3 0", "slide 3 1", "slide 3 2");
        Assert.Contains("WinScreen/Star 2: RATS\nWinScreen/Star 2/Lit", screen);
        Assert.DoesNotContain("WinScreen/Star 1/Lit", screen);
        // Checked in the log because the ad stub only writes this line.
        Assert.Contains("Interstitial ad asked for", log.ToString());
        screen = Play("press WinScreen.NextLevel");
        Assert.StartsWith("tiles: L M I E", screen);
        Assert.DoesNotContain("Rate", screen);
    }

    [Fact]
    public void ABonusWordIsLitAndSaved()
    {
        Open(0, 1);
        Assert.Contains("Bonus 2/Lit", Play("slide 2 1"));
        // After Restart, Bonus 2 is still shown as lit, so the found bonus word must have been
        // kept in the data folder.
        Restart();
        Assert.Contains("Bonus 2: RATS\nBonus 2/Lit", Open(0, 1));
    }

    [Fact]
    public void TheTutorialsGuideThePlayer()
    {
        Assert.Contains("Tutorial: Slide the I tile to the middle to make PIE", start);
        Assert.Contains("Tutorial: Slide the A tile to the middle to make CAT", Open(1, 0));
        string screen = Play("slide 2 1");
        Assert.Contains("Tutorial: Find bonus words to fill up the free hints bar.", screen);
        Assert.Contains("Tutorial: Now slide the A to the left to make ACT.", screen);
        Assert.Contains("tiles: A C T\nTutorial: Now slide the A to the left to make ACT.\nWinScreen", Play("slide 1 0"));
    }

    [Fact]
    public void TheTutorialLocksSlotsAndGoesBackAStepOnAReleaseThatSpellsNothing()
    {
        Assert.StartsWith("tiles: P E I", Play("slide 0 1"));
        Assert.StartsWith("tiles: P E I", Play("slide 2 2", "slide 1 2"));
    }

    [Fact]
    public void TheRatePromptComesAfterTheFirstPackOnlyOnce()
    {
        Open(1, 0);
        Play("slide 2 1", "slide 1 0");
        Assert.Contains("Rate/Data: Are you enjoying\nRate/Data2: <b>Word Tiles?</b>", Play("press WinScreen.NextLevel"));
        Assert.Contains("Rate/Data: Would you like", Play("press RateScript.Accept"));
        // A second Accept leaves the prompt for the next level, and the log shows a market URL
        // built from Application.identifier.
        Assert.StartsWith("tiles: R T A S", Play("press RateScript.Accept"));
        Assert.Contains("Open URL: market://details?id=com.valradorgames.wordtiles", log.ToString());
        // The same route after Restart skips the prompt, which shows that the prompt having been
        // shown is kept across scenes.
        Restart();
        Open(1, 0);
        Play("slide 2 1", "slide 1 0");
        Assert.StartsWith("tiles: R T A S", Play("press WinScreen.NextLevel"));
    }

    [Fact]
    public void NextLevelOpensTheNextLevelOrTheFinalScreen()
    {
        Play("slide 2 1");
        Assert.StartsWith("tiles: C T A", Play("press WinScreen.NextLevel"));
        Open(0, 2);
        Play("slide 2 1");
        Assert.Contains("WinScreen/FinalScreen", Play("press WinScreen.NextLevel"));
    }

    [Fact]
    public void TheSettingsSwitchSoundsAndOpenTheContactMail()
    {
        Assert.Contains("Settings/Version: Version: 1.0", Play("press SettingsMenu.Open"));
        Play("toggle Sfx");
        // Toggling Sfx off makes the toggle's own sound play at volume 0.
        Assert.EndsWith("Sound Sound0 at volume 0\n", log.ToString());
        Play("press SettingsMenu.Contact");
        // Spaces in the subject and body appear as %20 in the opened mailto URL.
        Assert.Contains("Open URL: mailto:support@valradorgames.com?subject=Word%20Tiles%20ValraDor&body=Your%20Message", log.ToString());
        Assert.DoesNotContain("Settings", Play("press SettingsMenu.Close"));
    }

    [Fact]
    public void SoundsPlayAtTheSavedVolumes()
    {
        // Music is switched off and then the scene is rebuilt, which checks that each channel's
        // volume is restored from saved data.
        Play("press SettingsMenu.Open", "toggle Music");
        Restart();
        Play("slide 2 1");
        Assert.Contains("Sound Music at volume 0\n", log.ToString());
        Assert.Contains("Sound Sound6 at volume 1\n", log.ToString());
    }

    [Fact]
    public void SharingSavesAPngAndSendsItsPath()
    {
        Play("press ShareScreenshot.ShareScreenshotMethod");
        // Single fails unless exactly one PNG was written to the data folder.
        string png = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        // The expected text comes from the AndroidJavaObject stub's ToString, which chains the
        // constructor with each Call; addFlags(1) is that stub's value for
        // FLAG_GRANT_READ_URI_PERMISSION.
        Assert.Contains("putExtra(android.content.Intent.EXTRA_STREAM, androidx.core.content.FileProvider.getUriForFile("
            + "com.unity3d.player.UnityPlayer.currentActivity, com.valradorgames.wordtiles.fileprovider, java.io.File(" + png + "))).addFlags(1)", log.ToString());
        Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser(", log.ToString());
    }

    [Fact]
    public void SecondPressesThatCameTooSoonAreIgnored()
    {
        // Two presses are sent back to back with no Show between them; the Close is dropped, so
        // the settings menu stays open.
        scene.Command("press SettingsMenu.Open");
        scene.Command("press SettingsMenu.Close");
        Assert.Contains("Settings/Version", scene.Show());
        Open(1, 0);
        Play("slide 2 1", "slide 1 0", "press WinScreen.NextLevel", "press RateScript.Accept");
        // Called directly right after the Accept, this is ignored, and the screen still shows the
        // second question rather than the first.
        scene.canvas.transform.GetComponentsInChildren<RateScript>().Single().OpenRateScreen(null);
        Assert.Contains("Rate/Data: Would you like", scene.Show());
    }
}
