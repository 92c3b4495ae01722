// The piano section's jobs, driven through the example's scene and actions.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the piano section: free play with the farm train, the song game, the dancing animals and
/// the music balloons. Mark finds a key's highlight image by the name of its grandparent canvas,
/// since each canvas has marks with the same names. Checks for states that hold only for a moment,
/// such as the peak of a fade or a spin, use Game.Sometime to test them frame by frame.
/// </summary>
public class PianoTests
{
    /// <summary>
    /// Throws if the matching object has no grandparent or no match exists.
    /// </summary>
    static Image Mark(string key, string canvas) =>
        Engine.AllObjects().First(g => g.name == "mark" + key && g.transform.parent.parent.name == canvas).GetComponent<Image>();

    [Fact]
    public void FreePlayKeysMarkAndSendANoteWhileTheFarmTrainLivesOn()
    {
        Game.Launch();
        Game.Do("click btnPiano", "wait 0.75");
        Transform train = Game.Find("pianoTrain(Clone)").transform;
        // The train is parented to pianoCanvas0.
        Assert.Same(Game.Find("pianoCanvas0").transform, train.parent);
        Assert.True(Game.Find("whiteNote1") != null && Game.Find("whiteNote2") == null);

        Game.Do("click keyE", "wait 0.1");
        GameObject note = Game.Find("MusicalNote(Clone)");
        SpriteRenderer noteSprite = note.GetComponentInChildren<SpriteRenderer>();
        // The note fades in, and only then fades out.
        float alpha = 0;
        // alpha keeps the highest alpha seen so far. The condition returns at the first frame
        // where alpha drops or passes 0.99. The next assert fails if the note faded before it was
        // fully shown.
        Assert.True(Game.Sometime(() => noteSprite.color.a < alpha || (alpha = noteSprite.color.a) > 0.99f, 0.6f));
        Assert.Equal(1f, noteSprite.color.a, 3);
        Assert.Contains("sound piano e", Game.Trace);
        Assert.True(Mark("E", "pianoCanvas0").enabled);
        // The pressed key's mark is scaled above 1.05.
        Assert.True(Mark("E", "pianoCanvas0").transform.localScale.x > 1.05f);
        // The note then fades below 0.05 within 1.2 s.
        Assert.True(Game.Sometime(() => noteSprite.color.a < 0.05f, 1.2f));
        Game.Do("click keyG");
        // Only the last pressed key stays marked.
        Assert.False(Mark("E", "pianoCanvas0").enabled);
        Assert.True(Mark("G", "pianoCanvas0").enabled);
        Game.Do("wait 1.7");
        // The note object is destroyed about 1.7 s later.
        Assert.True(note == null);

        Transform cow = Game.Find("cow").transform;
        float restY = cow.localPosition.y;
        Game.Do("touch cow");
        Assert.Equal("sound cow sound", Game.Trace.Last());
        // Animator index 3 while the animal reacts, then back to 1 about 2.1 s after the touch.
        Assert.Equal(3, cow.GetComponent<Animator>().GetInteger("index"));
        Assert.Equal(restY + 0.22f, cow.localPosition.y, 3);
        // A tap on the raised animal does not lift it again.
        Game.Do("touch cow");
        Assert.Equal(restY + 0.22f, cow.localPosition.y, 3);
        Game.Do("wait 1.7");
        // 1.7 s after the touch the train holds five notes.
        Assert.Equal(5, train.GetComponentsInChildren<MusicalNotePrefab>().Length);
        Game.Do("wait 0.4");
        Assert.Equal(1, cow.GetComponent<Animator>().GetInteger("index"));
        Assert.Equal(restY, cow.localPosition.y, 3);

        PianoFarm farm = train.GetComponentInChildren<PianoFarm>();
        // Within 2.1 s, some hidden farm object appears or some animation starts.
        Assert.True(Game.Sometime(() => farm.hiddenObjects.Any(h => h.gameObject.activeSelf) || farm.animateObjects.Any(a => a.GetComponent<Animator>().GetBool("start")), 2.1f));
        // The scenery's left part moves to the right end once it has left the camera's view.
        Transform hills1 = Game.Find("hills1").transform, hills3 = Game.Find("hills3").transform;
        Assert.True(hills1.position.x > hills3.position.x);
        // hills1 has moved to exactly 8 units right of hills3.
        Assert.Equal(8f, hills1.position.x - hills3.position.x, 3);
    }

    [Fact]
    public void SongGameGuidesKeyByKeyThenRewardsAndPlaysTheSongBack()
    {
        Game.Launch();
        // The 6 second wait lets the song game's opening finish.
        Game.Do("click btnPiano", "click leftButton2", "wait 6");
        Transform curtain = Game.Find("CurtainLeft").transform;
        Game.Do("touch wagon1", "wait 0.5");
        Assert.NotNull(Game.Find("candy blast(Clone)"));
        // A wagon touched before a song starts gives a candy blast and leaves every wagon
        // inactive, while the curtain goes up.
        Assert.All(Game.All<TrainWagons>("wagon1").Concat(Game.All<TrainWagons>("wagon2")), w => Assert.False(w.activated));
        Assert.True(curtain.position.y > 1);
        Assert.True(Game.Find("SongBg1") != null && Game.Find("SongBg2") == null);
        // FullTrain is off to the left, past -5.3.
        Assert.True(Game.Find("FullTrain").transform.position.x < -5.3f);

        Game.Do("wait 2.5");
        string[] keys = { "C", "D", "E", "F", "G", "A", "B", "C1" };
        Assert.True(Mark("C", "pianoCanvas1").enabled);
        Assert.True(Game.Get<TrainWagons>("wagon1").activated);
        Game.Do("click songKeyD");
        // A wrong key leaves the mark on C.
        Assert.True(Mark("C", "pianoCanvas1").enabled);
        int played = 0;
        // Clicks whichever key is marked until the reward sounds, capped at 40 clicks so a stuck
        // guide cannot loop forever. The song takes 25 keys.
        for (; !Game.Heard("sound reward") && played < 40; played++)
            Game.Do("click songKey" + keys.First(k => Mark(k, "pianoCanvas1").enabled));
        Assert.Equal(25, played);
        Assert.DoesNotContain(keys, k => Mark(k, "pianoCanvas1").enabled);
        Assert.True(Game.Get<MoveObject>("FullTrain").isMoving);
        Game.ClearTrace();
        Game.Do("wait 1.9");
        // 1.9 s later the curtain is down and nothing has sounded.
        Assert.Equal(0f, curtain.position.y, 3);
        Assert.Empty(Game.Trace);
        Game.Do("wait 15");
        // The playback replays the song: its first seven notes, and 25 piano notes in all.
        Assert.Equal(new[] { "c", "c", "d", "c", "f", "e", "c" }.Select(k => "sound piano " + k), Game.Trace.Take(7));
        Assert.Equal(25, Game.Trace.Count(l => l.StartsWith("sound piano")));

        // Entering the game again gives a fresh curtain that the wagons can raise.
        Game.Do("click leftButton2", "wait 6", "touch wagon2", "wait 0.5");
        // Only one curtain exists, so the earlier one is gone.
        Assert.Single(Game.All<CurtainMove>("curtain(Clone)"));
        Assert.True(Game.Find("CurtainLeft").transform.position.y > 1);
        // Another wagon mid-song moves the guide to the new song's first key alone.
        Game.Do("wait 2.5", "click songKeyC", "click songKeyC");
        // After two C presses, the guide has moved on to G.
        Assert.True(Mark("G", "pianoCanvas1").enabled);
        Game.Do("touch wagon1", "wait 7");
        // Touching wagon1 mid-song leaves only C, the new song's first key, marked.
        Assert.Equal(new[] { "C" }, keys.Where(k => Mark(k, "pianoCanvas1").enabled));
        Assert.DoesNotContain(Game.Trace, l => l.StartsWith("exception"));
    }

    [Fact]
    public void DancingAnimalsToggleTheirSongDanceAndNotes()
    {
        Game.Launch();
        Game.Do("click btnPiano", "click rightButton1", "click dancerBear", "wait 1");
        Transform bear = Game.Find("dancerBear").transform;
        Assert.Contains("sound bear song", Game.Trace);
        Assert.True(bear.GetComponent<Animator>().GetBool("play"));
        // Tapping the bear starts its song and dance, and after 1 s it carries two notes.
        Assert.Equal(2, bear.GetComponentsInChildren<MusicalNotePrefab>().Length);
        // The song loops, so a tap after the clip's length stops the dance.
        Game.Do("wait 6", "click dancerBear", "wait 2");
        // A tap after 6 s stops the song and the dance and clears the notes.
        Assert.False(bear.GetComponent<AudioSource>().isPlaying || bear.GetComponent<Animator>().GetBool("play"));
        Assert.Empty(bear.GetComponentsInChildren<MusicalNotePrefab>());

        Transform backdrop = Game.Find("Backdrop").transform;
        Assert.Equal(10f / 3f, backdrop.localScale.y, 3);
        // The backdrop scales to 10/3 ≈ 3.333 high and 16/9 × 10/4 ≈ 4.444 wide.
        Assert.Equal(16f / 9f * 10f / 4f, backdrop.localScale.x, 3);
        Assert.NotEqual(Color.white, backdrop.GetComponent<SpriteRenderer>().color);
        SpriteRenderer[] rays = Game.Find("Rays").GetComponentsInChildren<SpriteRenderer>();
        // Some ray fades below half alpha within 4 s.
        Assert.True(Game.Sometime(() => rays.Any(r => r.color.a < 0.5f), 4));

        Transform star = Game.Find("Decoration").transform;
        Game.Do("touch Decoration");
        Assert.Equal("sound chime", Game.Trace.Last());
        // The star spins past 90 degrees within 0.5 s and is back at rest 1 s later.
        Assert.True(Game.Sometime(() => Quaternion.Angle(star.rotation, Quaternion.identity) > 90, 0.5f));
        Game.Do("wait 1");
        Assert.Equal(0f, Quaternion.Angle(star.rotation, Quaternion.identity), 1);
    }

    [Fact]
    public void MusicBalloonsCarryNoteSymbolsAndSoundsAndANoteButtonZooms()
    {
        Game.Launch(seed: 6);
        Game.Do("click btnPiano", "click rightButton2", "wait 5");
        // Seed 6 ensures that a plain music balloon exists after 5 s.
        BalloonTouch balloon = Game.All<BalloonTouch>("Balloon").First(b => b.charName == "music" && b.otherPrefab == null);
        string symbol = balloon.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name;
        Game.TouchAt(balloon.transform.position);
        Game.Do("wait 0.5");
        // The sound name is the symbol sprite's name without its first five characters.
        Assert.Equal("sound melody " + symbol.Substring(5), Game.Trace.Last());

        Transform button = Game.Find("noteButton2").transform;
        Game.Do("click noteButton2");
        Assert.Equal("sound melody 2", Game.Trace.Last());
        // The note button grows above 1.05 within 0.3 s.
        Assert.True(Game.Sometime(() => button.localScale.x > 1.05f, 0.3f));
    }
}
