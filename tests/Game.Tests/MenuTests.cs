// The launch and the first menu's jobs, driven through the example's scene and actions.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the launch and the first menu by driving Game.Launch and Game.Do actions, then reading
/// the trace, the scene objects and the save file. Each test starts from Game.Launch, which resets
/// the game's statics and uses a new temporary save folder unless one is passed in. Passing the
/// same folder again plays the game again on the same save. Trace checks compare lines with their
/// time stamps removed, so the wording and order of each line matter. The tests run one at a time
/// because the statics and the trace are shared.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Reads the first three values of savedGame.dat in this order: an Int32 format, an Int32 play
    /// count and a bool rated flag. The file must already exist in Game.SaveFolder, so call this
    /// only after a launch.
    /// </summary>
    static (int format, int plays, bool rated) Save()
    {
        // The using declaration closes the file when the method returns, so a later launch or
        // File.Create in the same test can open it again.
        using var r = new BinaryReader(File.OpenRead(Path.Combine(Game.SaveFolder, "savedGame.dat")));
        return (r.ReadInt32(), r.ReadInt32(), r.ReadBoolean());
    }

    [Fact]
    public void EachLoadCountsAPlayInTheSaveFileAndAnotherFormatLeavesTheDefaults()
    {
        Game.Launch();
        // The first launch in a fresh folder writes format 2, one play and not rated.
        Assert.Equal((2, 1, false), Save());
        // Reusing the folder keeps the save, so the play count goes from 1 to 2.
        Game.Launch(folder: Game.SaveFolder);
        Assert.Equal((2, 2, false), Save());
        // Overwrites the save with format 1, 40 plays, rated true and an extra bool. Because the
        // format differs, the next launch ignores these values and starts again from one play,
        // unrated.
        using (var w = new BinaryWriter(File.Create(Path.Combine(Game.SaveFolder, "savedGame.dat")))) { w.Write(1); w.Write(40); w.Write(true); w.Write(true); }
        Game.Launch(folder: Game.SaveFolder);
        Assert.Equal((2, 1, false), Save());
    }

    [Fact]
    public void LaunchPicksTheBannerByTheScreenDiagonalAndHidesIt()
    {
        Game.Launch();
        // With the 440 dpi that Launch sets, the 320x32 banner is chosen. On the menu it is loaded
        // and shown, then hidden at once.
        Assert.Equal(new[] { "scene loaded 0", "ad banner 320x32 Bottom loaded and shown", "ad banner 320x32 Bottom hidden" }, Game.Trace);
        // A dpi of zero, followed by a scene reload without a relaunch, makes the size choice fall
        // back to the smart banner.
        Screen.dpi = 0f;
        Engine.LoadScene();
        Assert.Contains("ad banner smart Bottom loaded and shown", Game.Trace);
    }

    [Fact]
    public void TheLoadTimeInterstitialMayShowOnlyFromTheThirdPlay()
    {
        // Counts how many of the eight seeds show the interstitial on their third play.
        int shown = 0;
        for (int seed = 1; seed <= 8; seed++)
        {
            // A separate folder for each seed makes the play count start from one again.
            string folder = Game.NewFolder();
            for (int play = 1; play <= 3; play++)
            {
                Game.Launch(seed, folder);
                bool show = Game.Heard("ad interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown");
                if (play < 3) Assert.False(show);
                else if (show) shown++;
            }
        }
        // A count between 1 and 7 out of 8 shows that the third-play interstitial is random,
        // neither always nor never shown. The seeds are fixed, so the count is the same on every
        // run.
        Assert.InRange(shown, 1, 7);
    }

    [Fact]
    public void EnteringASectionShowsItsLevelIconsAndOpeningScreen()
    {
        Game.Launch();
        Game.Do("click btnNumber");
        Assert.True(Find("numberLevel").activeSelf);
        Assert.False(Find("alphabetLevel").activeSelf || Find("pianoLevel").activeSelf);
        Assert.False(Find("centerPanel").activeSelf || Find("firstScene").activeSelf);
        Assert.Equal(new[] { "count numbers", "touch numbers", "number puzzle", "balloons" },
            new[] { "leftButton1", "leftButton2", "rightButton1", "rightButton2" }.Select(b => Find(b).transform.GetChild(0).GetComponent<Image>().sprite.name));
        Assert.NotNull(Game.Find("firstScreenNumber(Clone)"));
        // Skip(3) drops the three launch lines (scene load, banner shown, banner hidden). What
        // remains are the two interstitial loads and the banner shown again on entering the
        // section.
        Assert.Equal(new[] { "ad interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded (child-directed)",
            "ad interstitial YOUR_IN_HOUSE_INTERSTITIAL_AD_UNIT_ID loaded (child-directed)", "ad banner 320x32 Bottom shown" }, Game.Trace.Skip(3));
    }

    /// <summary>
    /// Unlike Game.Find, this also returns inactive objects, which the activeSelf checks need.
    /// First throws if no object has the name.
    /// </summary>
    static GameObject Find(string name) => Engine.AllObjects().First(g => g.name == name);

    [Fact]
    public void ExitReloadsToTheMenuWithAnInterstitialThenQuits()
    {
        Game.Launch();
        Game.Do("click btnAlphabet", "click btnExit");
        // Exit from a section reloads scene 0, so the load line appears twice.
        Assert.Equal(2, Game.Count("scene loaded 0"));
        Assert.Contains("ad interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Game.Trace);
        Assert.True(Game.Find("centerPanel") != null && !Find("alphabetLevel").activeSelf);
        // The reload counts as another load, so the saved play count rises to 2.
        Assert.Equal(2, Save().plays);
        Game.Do("click btnExit");
        Assert.True(Engine.QuitRequested);
        Assert.Equal("quit", Game.Trace.Last());
    }

    [Fact]
    public void OnTheThirdPlayExitArmsTheRateUsBoxInsteadOfTheInterstitial()
    {
        string folder = Game.NewFolder();
        // Three launches in one folder bring the play count to 3.
        for (int i = 0; i < 3; i++) Game.Launch(folder: folder);
        Game.ClearTrace();
        // The short wait lets the reload triggered by exit run before the checks.
        Game.Do("click btnPiano", "click btnExit", "wait 0.1");
        Assert.DoesNotContain("ad interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Game.Trace);
        Assert.NotNull(Game.Find("rateUs(Clone)"));
        // Armed only on the first load of a launch.
        Game.Do("click Close", "click btnPiano", "click btnExit", "wait 0.1");
        // A second exit in the same launch does not spawn the box again.
        Assert.Null(Game.Find("rateUs(Clone)"));
    }

    [Fact]
    public void ChildLockNeedsATwoSecondHoldAndGuardsTheMenus()
    {
        Game.Launch();
        // A 1.5 second hold is too short to turn the lock on.
        Game.Do("hold btnchildLock 1.5");
        Assert.False(GameManager.isChildLock);
        Game.Do("hold btnchildLock 2");
        Assert.True(GameManager.isChildLock);
        Assert.Equal("locked", Game.Get<Image>("btnchildLock").sprite.name);
        Assert.Equal("sound boing", Game.Trace.Last());

        // While locked, plain clicks on leftButton2 and btnExit do nothing: no game opens and no
        // reload happens.
        Game.Do("click btnAlphabet", "click leftButton2", "click btnExit");
        Assert.False(Find("alphabetCanvas1").activeSelf);
        Assert.Equal(1, Game.Count("scene loaded 0"));
        Game.Do("hold leftButton2 0.5");
        // The text counts down during a hold: after 0.5 s it reads 2, after 1.5 s it reads 1.
        Assert.Equal("Press for 2 seconds to Exit", Find("HoldText").GetComponent<Text>().text);
        Game.Do("hold leftButton2 1.5");
        Assert.Equal("Press for 1 seconds to Exit", Find("HoldText").GetComponent<Text>().text);
        Assert.False(Find("alphabetCanvas1").activeSelf);
        Game.Do("hold leftButton2 2");
        Assert.True(Find("alphabetCanvas1").activeSelf);

        // The lock outlives the reload and shows its sprite again.
        Game.Do("hold btnExit 2");
        // Only Launch resets statics, so isChildLock survives this scene reload.
        Assert.Equal(2, Game.Count("scene loaded 0"));
        Assert.Equal("locked", Game.Get<Image>("btnchildLock").sprite.name);
    }

    [Fact]
    public void MuteIsAHoldThatPausesSoundUntilHeldAgain()
    {
        Game.Launch();
        Game.Do("hold btnVolume 2");
        Assert.True(AudioListener.pause);
        Assert.Equal("sound off", Game.Get<Image>("btnVolume").sprite.name);
        Game.Do("click btnAlphabet", "click leftButton2");
        // Sounds are still traced while muted, marked with "(muted)".
        Assert.Contains("sound click (muted)", Game.Trace);
        Game.Do("hold btnExit 0.1", "wait 0.1");
        // The reload keeps the muted sprite, because AudioListener.pause persists across scene
        // loads.
        Assert.Equal("sound off", Game.Get<Image>("btnVolume").sprite.name);
        Game.Do("hold btnVolume 2");
        Assert.False(AudioListener.pause);
        Assert.Equal("sound on", Game.Get<Image>("btnVolume").sprite.name);
        Assert.Equal("sound boing", Game.Trace.Last());
    }

    [Fact]
    public void RateUsStarsThenOkOpensTheStoreOrTheMailAndSavesTheRating()
    {
        Game.Launch();
        // On the menu, leftButton1 opens the rate box. Picking star4 fills stars 1 to 4.
        Game.Do("click leftButton1", "click star4");
        Assert.Equal(new[] { "star full", "star full", "star full", "star full", "star empty" },
            Enumerable.Range(1, 5).Select(i => Game.Get<Image>("star" + i).sprite.name));
        Assert.True(Game.Find("Ok") != null && Game.Find("Message") != null && Game.Find("Hand") == null);
        Game.Do("hold Ok 2");
        // Four stars open the store page and log the chosen stars with a play count of 1.
        Assert.Equal(new[] { "url market://details?id=com.kids.Alphabet.number.piano.Game.Free", "analytics rateapp ratestar=4 timesplayed=1" }, Game.Trace.TakeLast(2));
        Assert.True(Save().rated);
        Assert.Null(Game.Find("rateUs(Clone)"));

        Game.Do("click leftButton1", "click star3", "hold Ok 2");
        // Three stars open a mail link instead, found in the second-to-last trace line.
        Assert.StartsWith("url mailto:", Game.Trace[^2]);
        Game.Do("click leftButton1", "hold Never 2");
        // Never reports the star last chosen, which is 3.
        Assert.Equal("analytics rateNever ratestar=3 timesplayed=1", Game.Trace.Last());
        Game.Do("click leftButton1", "click Close");
        Assert.Null(Game.Find("rateUs(Clone)"));
    }

    [Fact]
    public void FirstMenuLinksOpenThePublisherShareAndStorePage()
    {
        Game.Launch();
        Game.Do("click leftButton2", "click rightButton1", "click rightButton2");
        // Trace[3] is the first line after the three launch lines, so it belongs to the publisher
        // search.
        Assert.StartsWith("url market://search?q=pub:", Game.Trace[3]);
        Assert.Contains("android android.content.Intent.setAction(android.content.Intent.ACTION_SEND)", Game.Trace);
        Assert.Contains("android com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", Game.Trace);
        Assert.Equal("url market://details?id=com.kids.Alphabet.number.piano.Game", Game.Trace.Last());
    }

    [Fact]
    public void CrossPromotionOpensFiveStorePagesAndAUnityAd()
    {
        Game.Launch();
        Game.Do("click app1", "click app2", "click app3", "click app4", "click app5", "click app6");
        // app1 to app5 each open a store page, and app6 shows a video ad instead.
        Assert.Equal(5, Game.Trace.Count(l => l.StartsWith("url market://details?id=")));
        Assert.Equal("ad unity video shown", Game.Trace.Last());
    }
}
