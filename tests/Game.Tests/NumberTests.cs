// The number section's jobs, driven through the example's scene and actions.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the number section: the train, counting, the random picture, touch-the-number, the sprite
/// puzzle and the number balloons. Each test launches and enters the section with "click
/// btnNumber". It then steps game time with "wait" and reads positions, sprites and trace lines.
/// Seeds passed to Launch fix the random choices, so the tests that need a particular number or
/// balloon depend on their seed. Sound times are measured against Game.Now or read from the trace
/// stamps with Game.Times.
/// </summary>
public class NumberTests
{
    [Fact]
    public void TheTrainSaysEachNumberAsItArrivesAndATouchedNumberJumpsWithNotes()
    {
        Game.Launch();
        Game.Do("click btnNumber");
        // The time of entering the section; the sound times checked below are measured from it.
        double entered = Game.Now;
        Transform root = Game.Find("firstScreenNumber(Clone)").transform;
        Game.Do("wait 0.75");
        // After 0.75 s only the first note has appeared.
        Assert.True(Game.Find("whiteNote1") != null && Game.Find("whiteNote2") == null);
        Game.Do("wait 1.25");
        Transform five = Game.Find("train5").transform;
        float restY = five.localPosition.y;
        Game.Do("touch train5");
        Assert.Equal("sound five", Game.Trace.Last());
        // A touched number rises 0.22 units. The check compares to three decimals.
        Assert.Equal(restY + 0.22f, five.localPosition.y, 3);
        // A tap on the raised number does not lift it again.
        Game.Do("touch train5");
        Assert.Equal(restY + 0.22f, five.localPosition.y, 3);
        Game.Do("wait 1.2");
        // About 1.2 s after the touch, twelve falling notes lie within 1.6 units horizontally of
        // the number.
        Assert.Equal(12, root.GetComponentsInChildren<MoveObject>().Count(m => m.name == "falling note(Clone)" && System.Math.Abs(m.transform.position.x - five.position.x) < 1.6));
        Game.Do("wait 0.1");
        // 0.1 s later, about 1.3 s after the touch, the number is back at its resting height.
        Assert.Equal(restY, five.localPosition.y, 3);
        Game.Do("wait 3");
        // The first "one", "two" and "three" are heard 1.5, 3.5 and 5.5 s after entry, two seconds
        // apart, rounded to a tenth.
        Assert.Equal(new[] { 1.5, 3.5, 5.5 }, new[] { "one", "two", "three" }.Select(n => System.Math.Round(Game.Times("sound " + n)[0] - entered, 1)));
        Assert.NotNull(Game.Find("pop(Clone)"));
    }

    [Fact]
    public void CountingShowsItemsOneByOneWithDigitsNamesAndSummaryThenRepeats()
    {
        Game.Launch();
        // number3 opens the counting screen. After 1.6 s only the first apple is shown.
        Game.Do("click btnNumber", "click number3", "wait 1.6");
        Transform screen = Game.Find("count3(Clone)").transform;
        Assert.True(Game.Find("apple1") != null && Game.Find("apple2") == null);
        Game.Do("wait 4.5");
        // 4.5 s later the count has reached three, followed by the summary line.
        Assert.Equal(new[] { "sound one", "sound two", "sound three", "sound 3 apples" }, Game.Trace.TakeLast(4));
        // The screen's last child carries the digit sprite.
        Assert.Equal("digit 3", screen.GetChild(screen.childCount - 1).GetComponent<SpriteRenderer>().sprite.name);
        Game.Do("wait 3.5");
        Assert.Null(Game.Find("apple3"));
        // 3.5 s later the items are cleared and counting starts again, so "one" has been heard
        // twice.
        Assert.Equal(2, Game.Count("sound one"));

        Game.Do("click number12", "wait 15.1");
        screen = Game.Find("count12(Clone)").transform;
        Assert.Equal("sound ten", Game.Trace.Last());
        // For twelve, after 15.1 s the count has reached ten. The digit children at indexes 2 and
        // 3 show 1 and 0.
        Assert.Equal(new[] { "digit 1", "digit 0" }, Enumerable.Range(2, 2).Select(i => screen.GetChild(i).GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void TheTrailingButtonSpawnsARandomPicture()
    {
        Game.Launch();
        Game.Do("click btnNumber", "click btnRandom");
        // Exactly one of the three pictures is spawned.
        Assert.Single(new[] { "ball(Clone)", "kite(Clone)", "duck(Clone)" }, n => Game.Find(n) != null);
    }

    [Fact]
    public void TouchTheNumberShowsItsDigitsAndJudgesTheTaps()
    {
        // Seed 2 fixes which number is asked.
        Game.Launch(seed: 2);
        Game.Do("click btnNumber", "click leftButton2", "wait 2.1");
        SpriteRenderer[] digits = Game.Find("TouchNumberDesign(Clone)").GetComponentsInChildren<SpriteRenderer>().Where(r => r.sprite.name.StartsWith("digit")).ToArray();
        // The first digit object's name is the whole number being asked, not just its first digit.
        int n = int.Parse(digits[0].name);
        Assert.Equal(n >= 10 ? 2 : 1, digits.Length);
        string[] names = { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen",
            "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen", "twenty" };
        Assert.Equal("sound " + names[n - 1], Game.Trace.Last());
        // Picks a tap that is not the answer: tap 2 when the answer is 1, otherwise tap 1.
        int wrong = n == 1 ? 2 : 1;
        RectTransform label = (RectTransform)Game.Find("tap" + wrong).transform.GetChild(0);
        float rest = label.anchoredPosition.x;
        Game.Do("click tap" + wrong);
        // A wrong tap shakes the label sideways, and 0.3 s later it is back where it started.
        Assert.NotEqual(rest, label.anchoredPosition.x);
        Game.Do("wait 0.3");
        Assert.Equal(rest, label.anchoredPosition.x);
        Assert.StartsWith("sound ExpressionSounds/wrong", Game.Trace.Last());
        Game.Do("click tap" + wrong, "click tap" + wrong, "click tap" + wrong);
        Image right = Game.Get<Image>("tap" + n);
        // After four wrong taps in all, the right tap turns red as a hint.
        Assert.Equal(Color.red, right.color);

        Game.Do("click tap" + n, "wait 0.5");
        // The right tap says the number again, then the Right sound. TakeLast(2).Take(1) picks the
        // second-to-last line.
        Assert.Equal(new[] { "sound " + names[n - 1] }, Game.Trace.TakeLast(2).Take(1));
        Assert.StartsWith("sound ExpressionSounds/Right", Game.Trace.Last());
        // Destroyed engine objects compare equal to null only through ==, so Assert.Null would not
        // see them as gone.
        Assert.All(digits, d => Assert.True(d == null));
        Assert.Equal(Color.white, right.color);
        Assert.NotNull(Game.Find("number blast(Clone)"));
        // The shake of the wrong tap just before the right one still ends where it began.
        Assert.Equal(rest, label.anchoredPosition.x);
    }

    /// <summary>
    /// Matching the parent numberCanvas2 picks the puzzle's object when other objects share its
    /// name. First throws if none is found.
    /// </summary>
    static GameObject PuzzlePart(string name) => Engine.AllObjects().First(g => g.name == name && g.transform.parent?.name == "numberCanvas2");

    [Fact]
    public void SpritePuzzleFreesThePiecesAndTakesEachBackOnItsOwnSlot()
    {
        Game.Launch();
        Game.Do("click btnNumber", "click rightButton1", "drag Monkey Branch", "wait 0.1");
        Collider2D piece1 = Game.Get<Collider2D>("piece1"), piece2 = Game.Get<Collider2D>("piece2");
        // Dragging the monkey onto the branch frees the pieces: their colliders turn on and their
        // rigidbodies stop being kinematic.
        Assert.True(piece1.enabled && !piece1.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(Game.Get<Collider2D>("Branch").isTrigger);
        Assert.False(Game.Get<Collider2D>("slot1").enabled);
        Game.Do("wait 1.5");
        // slot1's collider turns on only after about 1.5 s.
        Assert.True(Game.Get<Collider2D>("slot1").enabled);

        Game.Do("drag piece2 slot1", "wait 0.1");
        Assert.True(piece2.enabled);
        // A piece let go on a wrong slot sits at that slot's position and stays enabled, so it can
        // still be dragged.
        Assert.Equal((Vector2)Game.Find("slot1").transform.position, (Vector2)piece2.transform.position);
        // A piece let go on a wrong slot can still be picked up and taken to its own.
        Game.Do("drag piece2 slot2", "wait 0.1");
        // On its own slot a piece is disabled and set at its local origin.
        Assert.True(!piece2.enabled && piece2.transform.localPosition == Vector3.zero);
        Game.Do("drag piece1 slot1", "wait 0.1");
        Assert.True(!piece1.enabled && piece1.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(Vector3.zero, piece1.transform.localPosition);
        Assert.NotNull(Game.Find("spark(Clone)"));

        // A piece let go in an edge strip is pulled back inside the play bounds, not to a corner.
        Transform piece3 = Game.Find("piece3").transform;
        Game.Do("drag piece3 edgeRight", "wait 0.1");
        // A drop in the right edge strip sets x to maxWidth and y to 0.
        Assert.Equal(GameManager.instance.maxWidth, piece3.position.x, 3);
        Assert.Equal(0f, piece3.position.y, 3);
    }

    [Fact]
    public void IgnoreCollisionKeepsItsPairFromTriggering()
    {
        Game.Launch();
        // Set before entering, so the pairing is in place when the puzzle starts. The branch then
        // stays a trigger and the pieces stay off.
        PuzzlePart("Monkey").GetComponent<IgnoreCollision>().ignoreCollisionWith = PuzzlePart("Branch").transform;
        Game.Do("click btnNumber", "click rightButton1", "drag Monkey Branch", "wait 0.1");
        Assert.True(Game.Get<Collider2D>("Branch").isTrigger);
        Assert.False(Game.Get<Collider2D>("piece1").enabled);
    }

    [Fact]
    public void NumberBalloonsCarryOneOrTwoDigitsAndSayTheirName()
    {
        Game.Launch(seed: 3);
        Game.Do("click btnNumber", "click rightButton2", "wait 8");
        // Keeps only balloons whose charName parses as a positive number.
        BalloonTouch[] numbers = Game.All<BalloonTouch>("Balloon").Where(b => int.TryParse(b.charName, out int v) && v > 0).ToArray();
        Assert.NotEmpty(numbers);
        // Child 1 has a sprite only for numbers from 10 up.
        Assert.All(numbers, b => Assert.Equal(int.Parse(b.charName) >= 10, b.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite != null));
        // A balloon with no otherPrefab is picked.
        BalloonTouch balloon = numbers.First(b => b.otherPrefab == null);
        Game.TouchAt(balloon.transform.position);
        Game.Do("wait 0.5");
        Assert.Equal("sound " + balloon.buttonSound.name, Game.Trace.Last());
        // The sound matches the clip of CountPanel's child at index number minus 1; for example,
        // balloon 7 uses child 6.
        Assert.Equal(Game.Find("CountPanel").transform.GetChild(int.Parse(balloon.charName) - 1).GetComponent<AudioSource>().clip, balloon.buttonSound);
        // Coming back to the balloons replaces the big banner: the earlier one is destroyed.
        Game.Do("click leftButton1", "click rightButton2");
        // Re-entering loads the smart banner a second time and destroys the first one once.
        Assert.Equal(2, Game.Count("ad banner smart Bottom loaded and shown"));
        Assert.Equal(1, Game.Count("ad banner smart Bottom destroyed"));
    }
}
