// The alphabet section's parts of the scene: reading buttons, the opening screen, the touch
// panel and game, the UI drag puzzle, and the letter panel with its balloon game. The balloon
// game and its effects are shared with the other sections.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// The four canvases hold, in order, the reading buttons, the touch panel, the puzzle and the
    /// letter panel.
    /// </summary>
    static void Alphabet(Transform[] canvases)
    {
        string[] words = { "a", "b", "cat", "monkey" };
        foreach (string w in words)
        {
            // Each word's names take a capital first letter, so "cat" makes "readCat" and
            // "wordCat".
            GameObject read = Prefab("read" + char.ToUpper(w[0]) + w.Substring(1));
            ReadSpelling r = Add<ReadSpelling>(read);
            (r.audioWord, r.spritePosition, r.breakLineAtChar) = (w, new Vector3(-3, 1, 0), w.Length > 5 ? 5 : 0);
            Audio(read, "prompt " + w);
            Sr(Obj("Picture", read.transform, new Vector3(3, 1, 0)), "picture " + w);
            // The word buttons sit at x -6 + 4 × index, that is -6, -2, 2 and 6; IndexOf finds
            // each word once because the words differ. A click calls alphabet_Click with the
            // word's reading prefab.
            Btn("word" + char.ToUpper(w[0]) + w.Substring(1), canvases[0], "word " + w, new Vector3(-6 + 4 * System.Array.IndexOf(words, w), -3.5f, 0), gm, "alphabet_Click", read.transform);
        }

        GameObject first = Prefab("firstScreenAlphabet");
        Add<FirstScreenRepeat>(first);
        Audio(first, "girl hello");
        Girl(first.transform);
        gm.firstScreenAlphabet = first.transform;

        GameObject touchPanel = Obj("TouchPanel", canvases[1], new Vector3(0, -3, 0), true, true);
        gm.touchAlphabetPanel = (RectTransform)touchPanel.transform;
        foreach (char c in Letters)
        {
            // Letter buttons run 0.6 apart, from x -7.5 for 'a' to 7.5 for 'z', and each passes
            // its letter to alphabet_Touch.
            Button b = Btn("btn" + char.ToUpper(c), touchPanel.transform, "button", new Vector3(0.6f * (c - 'a') - 7.5f, -3, 0), gm, "alphabet_Touch", c.ToString());
            // The true flag gives the label an Animator.
            Label(b, c.ToString().ToUpper(), true);
        }
        GameObject touch = Prefab("TouchAlphabetDesign");
        TouchAlphabetGame game = Add<TouchAlphabetGame>(touch);
        (game.blastParticle, game.spritePosition) = (Effect("letter blast"), new Vector3(0, 1, 0));
        TouchSounds(touch);
        gm.TouchAlphabetDesignPrefab = touch.transform;

        Puzzle(canvases[2]);

        // Buttons show capitals and play clips named by the small letters, so label "A" with clip
        // "a" makes button "letterA".
        AnimatedPanel(canvases[3], "LetterPanel", "letter", Letters.Select(c => c.ToString().ToUpper()).ToArray(), Letters.Select(c => c.ToString()).ToArray());
        // Each Balloons call builds its own balloon game; the gametype is 1 here, 2 for numbers
        // and 3 for music.
        gm.balloonGameAlphabet = Balloons("balloonGameAlphabet", 1);
    }

    // A panel of buttons that zoom in turn, each saying its own sound when clicked.
    static void AnimatedPanel(Transform canvas, string name, string prefix, string[] labels, string[] clips)
    {
        Transform panel = Obj(name, canvas, new Vector3(0, -4, 0), true, true).transform;
        Add<AnimateButtons>(panel.gameObject);
        for (int i = 0; i < labels.Length; i++)
        {
            // Button i sits at x 0.6 × i - 7.5, the same spacing as the letter touch panel.
            Button b = Btn(prefix + labels[i], panel, "button", new Vector3(0.6f * i - 7.5f, -4, 0));
            // The sound's Play is added as a listener before the label is made, so a click plays
            // it through the button itself.
            b.onClick.AddListener(Audio(b.gameObject, clips[i]), "Play");
            Label(b, labels[i], false, "state");
        }
    }

    static Text Label(Button b, string text, bool wrongAnimator, string parameter = null)
    {
        // The label is a child of the button at the button's position, so events sent to the label
        // reach the button through Send's upward walk.
        GameObject g = Obj("Text", b.transform, b.transform.position, true, true);
        Text t = Add<Text>(g);
        t.text = text;
        // With neither the flag nor a parameter, the label has only its Text.
        if (wrongAnimator || parameter != null) Add<Animator>(g);
        return t;
    }

    static void Girl(Transform parent)
    {
        GameObject girl = Obj("Girl", parent, new Vector3(-6, -1, 0));
        Sr(girl, "girl");
        // The Animator starts disabled, which Show prints as " still".
        Add<Animator>(girl).enabled = false;
    }

    // Touch sound, intro, right/wrong feedback, in that order, and the girl.
    static void TouchSounds(GameObject g)
    {
        Audio(g, "touch");
        Audio(g, "intro");
        Audio(g, "feedback");
        Girl(g.transform);
    }

    static void Puzzle(Transform canvas)
    {
        // Labels and rows hang under separate parents, so the letter labels are not inside the
        // drop slots.
        Transform labels = Obj("Labels", canvas, Vector3.zero, true, true).transform;
        Transform rows = Obj("Rows", canvas, Vector3.zero, true, true).transform;
        Audio(rows.gameObject, "right wrong");
        string word = "abc";
        for (int i = 0; i < word.Length; i++)
        {
            string c = word[i].ToString();
            // Column i stands at x -4 + 2.5i, that is -4, -1.5 and 1, all at y 2.
            Transform labelRow = Obj("LabelRow" + i, labels, new Vector3(-4 + 2.5f * i, 2, 0), true, true).transform;
            Add<Text>(Obj("Label", labelRow, labelRow.position, true, true)).text = c.ToUpper();
            Transform row = Obj("Row" + i, rows, new Vector3(-4 + 2.5f * i, 2, 0), true, true).transform;
            // Each slot holds its letter's tile as a child and carries a layout group and a Drop
            // component.
            GameObject slot = Obj("slot" + c.ToUpper(), row, row.position, true, true);
            Img(slot, "slot " + c);
            Add<HorizontalLayoutGroup>(slot);
            Add<Drop>(slot);
            GameObject tile = Obj("tile" + c.ToUpper(), slot.transform, slot.transform.position, true, true);
            Img(tile, "tile " + c);
            Add<Button>(tile);
            Add<CanvasGroup>(tile);
            // The tile's body is kinematic and its collider starts disabled.
            Add<Rigidbody2D>(tile).isKinematic = true;
            Box<Collider2D>(tile).enabled = false;
            Audio(tile, c);
            Add<Drag>(tile);
            Add<Text>(Obj("Text", tile.transform, tile.transform.position, true, true)).text = c.ToUpper();
        }

        GameObject starter = Obj("Starter", canvas, new Vector3(5, 2, 0), true, true);
        EnableMoving moving = Add<EnableMoving>(starter);
        moving.candyPrefab = Effect("candy", 1.5f).transform;
        FallingObjects falling = Add<FallingObjects>(starter);
        (falling.objectPrefab, falling.allSprites, falling.delaySpeed) = (Faller("star"), new[] { Spr("star"), Spr("heart") }, 0.5f);
        (falling.startPositionY, falling.endPositionY, falling.maxLeft, falling.maxRight) = (6, -6, -7, 7);
        Audio(starter, "monkey go");
        Audio(starter, "celebration");
        Audio(starter, "letters fall");
        // The starter gets a 1.5 by 1.5 trigger.
        Box<Collider2D>(starter, 1.5f, 1.5f, true);

        GameObject monkey = Obj("Monkey", canvas, new Vector3(-6, -2, 0));
        Sr(monkey, "monkey");
        Add<Animator>(monkey);
        Audio(monkey, "monkey");
        Box<Collider2D>(monkey);
        // Unlike the tiles, Monkey's body is not set kinematic.
        Add<Rigidbody2D>(monkey);
        Add<MoveButton>(monkey);
    }

    // A falling, spinning object that removes itself.
    static Transform Faller(string name)
    {
        // Names take a "falling " prefix, such as "falling star".
        GameObject g = Prefab("falling " + name);
        Add<MoveObject>(g);
        Add<RotateObject>(g);
        Add<DestroyParticle>(g).destroyTime = 4f;
        Sr(Obj("Sprite", g.transform), name);
        return g.transform;
    }

    static Transform Balloons(string name, int gametype)
    {
        GameObject root = Prefab(name);
        BalloonGame game = Add<BalloonGame>(root);
        game.gametype = gametype;
        // Every Balloons call makes new "balloon", "giraffe", bird and effect roots, so the scene
        // holds several objects with each of these names, and Actions.Find returns the first
        // active one in hierarchy order.
        GameObject container = Prefab("balloon");
        GameObject balloon = Obj("Balloon", container.transform);
        Sr(balloon, "balloon");
        Add<Animator>(balloon);
        Add<MoveObject>(balloon);
        Add<BalloonTouch>(balloon);
        Audio(balloon, "face pop");
        Box<Collider2D>(balloon, 1f, 1.2f);
        Sr(Obj("FaceOrSymbol", balloon.transform), null);
        // The face and second-digit renderers start with no sprite; the digit is placed at (0.35,
        // 0.56).
        Sr(Obj("SecondDigit", balloon.transform, new Vector3(0.35f, 0.56f, 0)), null);
        game.balloonPrefab = container.transform;
        // The twelve sprites are numbered balloons at indexes 0 to 9, the angry balloon at 10 and
        // the candy balloon at 11.
        game.balloonSprites = Enumerable.Range(0, 12).Select(i => Spr(i == 10 ? "angry balloon" : i == 11 ? "candy balloon" : "balloon " + i)).ToArray();
        game.blastPrefabs = new[] { Effect("pop").transform, Effect("firework").transform, Effect("candy blast").transform };
        game.balloonFaces = new[] { Spr("smile"), Spr("wink") };
        game.birdPrefabs = new[] { Bird("bird"), Bird("angry bird") };
        game.Backgrounds = Enumerable.Range(0, 3).Select(i =>
        {
            // Three skies sit at z 4 under the game root, and only Bg0 starts active.
            GameObject bg = Obj("Bg" + i, root.transform, new Vector3(0, 0, 4), i == 0);
            Sr(bg, "sky " + i);
            return bg;
        }).ToArray();
        GameObject giraffe = Prefab("giraffe");
        // The giraffe starts at x 9, with a parallax speed of 1.5 on x and a destroyTime of 14.
        giraffe.transform.position = new Vector3(9, -3, 0);
        Sr(giraffe, "giraffe");
        Add<Animator>(giraffe);
        Parallax walk = Add<Parallax>(giraffe);
        walk.speed = new Vector2(1.5f, 0);
        Add<DestroyParticle>(giraffe).destroyTime = 14f;
        game.girraffe = giraffe;
        return root.transform;
    }

    static Transform Bird(string name)
    {
        GameObject g = Prefab(name);
        Add<BirdSmiling>(g);
        MoveObject move = Add<MoveObject>(g);
        (move.newPosition, move.speed) = (new Vector3(0, 8, 0), 1f);
        Audio(g, name);
        Sr(g, name);
        Add<DestroyParticle>(g).destroyTime = 6f;
        return g.transform;
    }
}
