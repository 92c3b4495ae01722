// The alphabet section's jobs, driven through the example's scene and actions.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game afresh, drives it with string commands (click, wait, drag), and checks
/// the recorded trace lines and the state of objects found by name.
/// </summary>
public class AlphabetTests
{
    [Fact]
    public void OpeningScreenGirlAnimatesAndTalksEveryEightSeconds()
    {
        Game.Launch();
        Game.Do("click btnAlphabet");
        // The clock is read before any wait, so the greeting times below are measured from
        // entering the section.
        double entered = Game.Now;
        Animator girl = Game.Find("firstScreenAlphabet(Clone)").GetComponentInChildren<Animator>();
        Game.Do("wait 1");
        Assert.True(girl.enabled);
        Game.Do("wait 1.5");
        Assert.False(girl.enabled);
        // Entry plus 1, 1.5 and 15 seconds of waiting is 17.5 s in total; greetings at about 0.8,
        // 8.8 and 16.8 s make exactly three.
        Game.Do("wait 15");
        var said = Game.Times("sound girl hello");
        Assert.Equal(3, said.Count);
        Assert.InRange(said[0] - entered, 0.75, 0.85);
        // The third argument is a precision of one decimal place, so any gap that rounds to 8.0
        // passes.
        Assert.Equal(8, said[1] - said[0], 1);
    }

    [Fact]
    public void AWordIsSaidThenSpelledLetterByLetterThenPrompted()
    {
        Game.Launch();
        Game.Do("click btnAlphabet", "click wordMonkey", "wait 12");
        // The expected order is the whole word, then its six letters, then the word again; any
        // other AlphabetSounds line in the trace would break the match.
        Assert.Equal(new[] { "monkey", "m", "o", "n", "k", "e", "y", "monkey" }.Select(s => "sound AlphabetSounds/" + s),
            Game.Trace.Where(l => l.StartsWith("sound AlphabetSounds/")));
        var said = Game.Times("sound AlphabetSounds/m");
        Assert.Equal(1.5, said[0] - Game.Times("sound AlphabetSounds/monkey")[0], 1);
        Transform screen = Game.Find("readMonkey(Clone)").transform;
        // Only children whose sprite name starts with "letter" are kept, so the other sprites on
        // the reading screen are dropped.
        SpriteRenderer[] letters = Enumerable.Range(0, screen.childCount).Select(i => screen.GetChild(i).GetComponent<SpriteRenderer>())
            .Where(r => r.sprite.name.StartsWith("letter")).ToArray();
        Assert.Equal("letter m,letter o,letter n,letter k,letter e,letter y", string.Join(",", letters.Select(r => r.sprite.name)));
        float[] x = letters.Select(r => r.transform.position.x).ToArray(), y = letters.Select(r => r.transform.position.y).ToArray();
        // The first four letters (m, o, n, k) sit on the upper row, starting at x -3 with steps of
        // 1.2 and then 1.02; e and y wrap to a second row that starts again at x -3.
        Assert.Equal(new[] { -3f, -1.8f, -0.6f, 0.42f, -3f, -1.98f }, x, new FloatEq());
        // The upper row is at y 1 and the wrapped row at y -0.1.
        Assert.Equal(new[] { 1f, 1f, 1f, 1f, -0.1f, -0.1f }, y, new FloatEq());

        Game.Do("wait 12");
        var prompts = Game.Times("sound prompt monkey");
        // With precision 1, the repeated prompt must come back about 6 seconds after the first
        // one.
        Assert.Equal(6, prompts[1] - prompts[0], 1);
        Game.Do("click wordCat", "wait 0.1");
        Assert.Null(Game.Find("readMonkey(Clone)"));
        Assert.NotNull(Game.Find("readCat(Clone)"));
    }

    /// <summary>
    /// The hash is the same constant for every float, so matching is decided only by Equals, which
    /// allows a difference of up to 0.001.
    /// </summary>
    class FloatEq : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 1e-3;
        public int GetHashCode(float f) => 0;
    }

    /// <summary>
    /// The letter on show is the sprite object with a one-character name; the result is null while
    /// no letter is shown.
    /// </summary>
    static string ShownLetter() => Game.Find("TouchAlphabetDesign(Clone)").GetComponentsInChildren<SpriteRenderer>()
        .Select(r => r.name).FirstOrDefault(n => n.Length == 1);

    [Fact]
    public void TouchTheLetterRewardsTheRightButtonAndHintsAfterFourMisses()
    {
        Game.Launch();
        Game.Do("click btnAlphabet", "click leftButton2", "wait 2.1");
        string letter = ShownLetter();
        Assert.Equal(new[] { "sound touch", "sound AlphabetSounds/" + letter }, Game.Trace.Where(l => l == "sound touch" || l.StartsWith("sound AlphabetSounds/")));
        // Any letter other than the one shown works as a wrong answer: "A" is used unless the
        // shown letter is "a", in which case "B" is used.
        string wrong = letter == "a" ? "B" : "A";
        RectTransform label = (RectTransform)Game.Find("btn" + wrong).transform.GetChild(0);
        Vector2 rest = label.anchoredPosition;
        Game.Do("click btn" + wrong);
        // A wrong tap shakes the button's label sideways, and after half a second the label is
        // back at its resting x.
        Assert.NotEqual(rest.x, label.anchoredPosition.x);
        Game.Do("wait 0.5");
        Assert.Equal(rest.x, label.anchoredPosition.x);
        Assert.StartsWith("sound ExpressionSounds/wrong", Game.Trace.Last());
        Image right = Game.Get<Image>("btn" + letter.ToUpper());
        // Three wrong taps in total still leave the right button white; the fourth one turns it
        // red and sets its animator's "wrong" flag as a hint.
        Game.Do("click btn" + wrong, "click btn" + wrong);
        Assert.Equal(Color.white, right.color);
        Game.Do("click btn" + wrong);
        Assert.Equal(Color.red, right.color);
        Assert.True(right.GetComponentInChildren<Animator>().GetBool("wrong"));

        // A right tap spawns the blast, plays the Right sound, hides the letter and clears the red
        // hint.
        Game.Do("click btn" + letter.ToUpper(), "wait 0.5");
        Assert.NotNull(Game.Find("letter blast(Clone)"));
        Assert.StartsWith("sound ExpressionSounds/Right", Game.Trace.Last());
        Assert.Null(ShownLetter());
        Assert.Equal(Color.white, right.color);
        // The shake of the wrong tap just before the right one still ends where it began.
        Assert.Equal(rest.x, label.anchoredPosition.x);
        // A new letter appears 1.1 s later.
        Game.Do("wait 1.1");
        Assert.NotNull(ShownLetter());
    }

    [Fact]
    public void TheHintAlsoComesAfterFourUnansweredRepeats()
    {
        Game.Launch();
        Game.Do("click btnAlphabet", "click leftButton2", "wait 2.1");
        Image right = Game.Get<Image>("btn" + ShownLetter().ToUpper());
        // With no answer at all, the right button is still white at 23.1 s after the click (2.1 +
        // 21) and red one second later.
        Game.Do("wait 21");
        Assert.Equal(Color.white, right.color);
        Game.Do("wait 1");
        Assert.Equal(Color.red, right.color);
        // Five letter sounds: the first announcement followed by four repeats.
        Assert.Equal(5, Game.Trace.Count(l => l.StartsWith("sound AlphabetSounds/")));
    }

    [Fact]
    public void DragPuzzleFreesTheTilesTakesEachOnItsOwnSlotAndCelebrates()
    {
        Game.Launch();
        Game.Do("click btnAlphabet", "click rightButton1");
        // The second canvas replaces the first, so the left buttons are gone.
        Assert.True(Game.Find("alphabetCanvas2") != null && Game.Find("leftButton1") == null && Game.Find("backFull") != null);
        Assert.True(Game.Get<PolygonCollider2D>("frontUI").enabled);
        Collider2D tile = Game.Get<Collider2D>("tileA");
        // The tiles stay switched off until the monkey is dragged onto the starter.
        Assert.False(tile.enabled);

        Game.Do("drag Monkey Starter", "wait 1");
        Assert.Equal(new[] { "sound monkey go", "sound monkey", "sound letters fall" }, Game.Trace.TakeLast(3));
        // Freed tiles fall as non-kinematic physics bodies, and the starter is disabled so it
        // cannot fire twice.
        Assert.True(tile.enabled && !tile.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(Game.Get<Collider2D>("Starter").enabled);

        // A tile dropped on the wrong slot stays free.
        Game.Do("drag tileA slotB");
        Assert.True(tile.enabled);
        Game.Do("drag tileA slotA", "wait 0.5");
        // On its own slot, a tile is switched off and snapped to its parent's origin, with a
        // spark, the letter sound twice and then the Right sound.
        Assert.False(tile.enabled);
        Assert.Equal(Vector3.zero, tile.transform.localPosition);
        Assert.NotNull(Game.Find("spark(Clone)"));
        Assert.Equal(new[] { "sound a", "sound a" }, Game.Trace.Where(l => l == "sound a"));
        Assert.StartsWith("sound ExpressionSounds/Right", Game.Trace.Last());

        // Filling the last two slots completes the puzzle and starts the celebration.
        Game.Do("drag tileB slotB", "drag tileC slotC", "wait 0.1");
        Assert.Equal("sound celebration", Game.Trace.Last());
        Assert.NotNull(Game.Find("falling star(Clone)"));
        var candies = new System.Collections.Generic.HashSet<GameObject>();
        // The trace is sampled every 0.1 s for 6 s, and a set collects the distinct candy objects,
        // since candies are created and removed while the loop runs.
        for (int i = 0; i < 60; i++)
        {
            Game.Do("wait 0.1");
            candies.UnionWith(Game.All<Transform>("candy(Clone)").Select(t => t.gameObject));
        }
        Assert.Equal(5, candies.Count);
        // The starter is armed again, and the Monkey still on it starts the next round.
        Assert.Equal(2, Game.Count("sound monkey go"));
        Assert.True(tile.enabled);
    }

    [Fact]
    public void BalloonsRiseAndPopWithTheirLetterWhileTheSceneryChanges()
    {
        // A fixed seed makes the random balloon layout the same on every run.
        Game.Launch(seed: 4);
        Game.Do("click btnAlphabet", "click rightButton2", "wait 4");
        BalloonTouch[] balloons = Game.All<BalloonTouch>("Balloon");
        Assert.InRange(balloons.Length, 3, 4);
        // A letter balloon has a one-character name and no other prefab attached.
        BalloonTouch letter = balloons.First(b => b.charName.Length == 1 && b.otherPrefab == null);
        Animator buttonAnimator = Game.Find("letter" + letter.charName.ToUpper()).GetComponentInChildren<Animator>();
        Game.TouchAt(letter.transform.position);
        // Touching the balloon hides its sprite at once and raises the matching button's "state"
        // flag; the letter sound comes half a second later, and the flag drops 2 seconds after
        // that.
        Assert.False(letter.GetComponent<SpriteRenderer>().enabled);
        Assert.True(buttonAnimator.GetBool("state"));
        Game.Do("wait 0.5");
        Assert.Equal("sound " + letter.charName, Game.Trace.Last());
        Game.Do("wait 2");
        Assert.False(buttonAnimator.GetBool("state"));

        Game.Do("wait 1");
        Assert.NotNull(Game.Find("giraffe(Clone)"));
        Button[] panel = Game.Find("LetterPanel").GetComponentsInChildren<Button>();
        // The scenery change brings in a giraffe, and at some point during the checked span a
        // letter-panel button grows past 1.05 times its size.
        Assert.True(Game.Sometime(() => panel.Any(b => b.transform.localScale.x > 1.05f), 2));
        Game.Do("wait 6");
        // After six more seconds, the first child of the balloon game has been switched off.
        Assert.False(Game.Find("balloonGameAlphabet(Clone)").transform.GetChild(0).gameObject.activeSelf);
    }
}
