// The number and piano sections' parts of the scene.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Built like Alphabet on four canvases: counting pictures with number buttons, the touch
    /// panel, the sprite puzzle, and the counting panel with its balloon game.
    /// </summary>
    static void Numbers(Transform[] canvases)
    {
        for (int n = 1; n <= 20; n++)
        {
            // There is one reading prefab per number, named "count1" to "count20".
            GameObject read = Prefab("count" + n);
            ReadNumbers r = Add<ReadNumbers>(read);
            (r.number, r.spritePosition) = (n, new Vector3(-1, 3, 0));
            // The clip name turns plural from two on: "1 apple", then "2 apples".
            Audio(read, n + " " + (n == 1 ? "apple" : "apples"));
            Sr(Obj("Picture", read.transform, new Vector3(-5, 3, 0)), "apple tree");
            Transform items = Obj("Items", read.transform).transform;
            // Number n gets n apples, all inactive, ten to a row. Apple 13 (i = 12) lands at x -6
            // + 1.2 × 2 = -3.6 and y 1 - 1.5 × 1 = -0.5.
            for (int i = 0; i < n; i++) Sr(Obj("apple" + (i + 1), items, new Vector3(-6 + 1.2f * (i % 10), 1 - 1.5f * (i / 10), 0), false), "apple");
            // Number buttons run 0.8 apart, from x -7.6 for 1 to 7.6 for 20. Each has its number's
            // spoken name and calls alphabet_Click with its reading prefab.
            Audio(Btn("number" + n, canvases[0], "number " + n, new Vector3(n * 0.8f - 8.4f, -4, 0), gm, "alphabet_Click", read.transform).gameObject, NumberNames[n - 1]);
        }
        Button random = Btn("btnRandom", canvases[0], "random picture", new Vector3(-6, 3, 0));
        NumberRandomPrefab pictures = Add<NumberRandomPrefab>(random.gameObject);
        // Each picture is an effect with a three-second destroyTime and a sprite of the same name.
        pictures.allPrefabs = new[] { "ball", "kite", "duck" }.Select(p => { GameObject g = Effect(p, 3f); Sr(g, p); return g.transform; }).ToArray();
        // GenerateRandomPreFab is called with no arguments.
        random.onClick.AddListener(pictures, "GenerateRandomPreFab");
        // btnMore gets no listener.
        Btn("btnMore", canvases[0], "more", new Vector3(6, 3, 0));

        GameObject first = Prefab("firstScreenNumber");
        TrainNumbers train = Add<TrainNumbers>(first);
        (train.popPrefab, train.allSprites, train.musicNotePrefab) = (Effect("pop").transform, gm.musicalNoteSprites, Faller("note"));
        WhiteNotes(first.transform);
        Sr(Obj("Scenery", first.transform, new Vector3(0, 0, 3)), "railway");
        // Lowered so that the numbers rest at local y 1.1, in JumpAnimal's band below 1.3.
        GameObject carriages = Obj("Train", first.transform, new Vector3(0, -3.1f, 0));
        // The train moves to x -30 at speed 0.5 and keeps its y.
        MoveObject move = Add<MoveObject>(carriages);
        (move.newPosition, move.speed) = (new Vector3(-30, -3.1f, 0), 0.5f);
        for (int i = 0; i < 12; i++)
        {
            // Each number is placed at world y -2, which is local y 1.1 under the train at -3.1;
            // the numbers stand 1.5 apart from x 0.
            GameObject number = Obj("train" + (i + 1), carriages.transform, new Vector3(1.5f * i, -2, 0));
            Sr(number, "number " + (i + 1));
            Add<Animator>(number);
            Box<Collider2D>(number);
            Audio(number, NumberNames[i]);
        }
        gm.firstScreenNumber = first.transform;

        Transform touchPanel = Obj("NumberPanel", canvases[1], new Vector3(0, -3, 0), true, true).transform;
        for (int n = 1; n <= 20; n++)
        {
            // Tap buttons run 0.7 apart, from x -6.8 for 1 to 6.5 for 20, and each passes its
            // number as text to alphabet_Touch.
            Button b = Btn("tap" + n, touchPanel, "button", new Vector3(0.7f * n - 7.5f, -3, 0), gm, "alphabet_Touch", n.ToString());
            Audio(b.gameObject, NumberNames[n - 1]);
            Label(b, n.ToString(), true);
        }
        // The arrow buttons have no listeners.
        Btn("tapLeft", touchPanel, "arrow left", new Vector3(-8, -3, 0));
        Btn("tapRight", touchPanel, "arrow right", new Vector3(8, -3, 0));
        GameObject touch = Prefab("TouchNumberDesign");
        TouchNumberGame game = Add<TouchNumberGame>(touch);
        (game.blastParticle, game.spritePosition) = (Effect("number blast"), new Vector3(0, 1, 0));
        TouchSounds(touch);
        gm.TouchNumberDesignPrefab = touch.transform;

        SpritePuzzle(canvases[2]);

        // Labels "1" to "20" pair with the spoken names and make buttons "balloonNumber1" to
        // "balloonNumber20".
        AnimatedPanel(canvases[3], "CountPanel", "balloonNumber", Enumerable.Range(1, 20).Select(n => n.ToString()).ToArray(), NumberNames);
        gm.balloonGameNumber = Balloons("balloonGameNumber", 2);
    }

    static void WhiteNotes(Transform parent)
    {
        Transform notes = Obj("WhiteNotes", parent, new Vector3(0, 3.5f, 0)).transform;
        // Five inactive notes with Animators stand 2 apart, from x -4 to 4, at y 3.5.
        for (int i = 0; i < 5; i++) Add<Animator>(Obj("whiteNote" + (i + 1), notes, new Vector3(2 * i - 4, 3.5f, 0), false));
    }

    static void SpritePuzzle(Transform canvas)
    {
        for (int i = 1; i <= 3; i++)
        {
            // The slots and the Branch stand behind (z 1), so a touch picks the piece or Monkey over them.
            GameObject slot = Obj("slot" + i, canvas, new Vector3(3 * i - 6, -2.5f, 1));
            // The two tags tell a slot apart from its piece.
            slot.tag = "StaticAlphabet";
            Sr(slot, "outline " + i);
            // The slots' triggers start disabled, and so do the pieces' colliders.
            Box<Collider2D>(slot, 1f, 1f, true).enabled = false;
            Add<ButtonDropped>(slot);
            // The piece is the slot's child but stands above it at world y 3; slot and piece share
            // x 3i - 6, that is -3, 0 and 3.
            GameObject piece = Obj("piece" + i, slot.transform, new Vector3(3 * i - 6, 3, 0));
            piece.tag = "MovingAlphabet";
            Sr(piece, "shape " + i);
            Add<Rigidbody2D>(piece).isKinematic = true;
            Box<Collider2D>(piece).enabled = false;
            Add<MoveButton>(piece);
        }
        GameObject branch = Obj("Branch", canvas, new Vector3(5, 3.5f, 1));
        Sr(branch, "branch");
        // The Branch gets a 2 by 0.6 trigger.
        Box<Collider2D>(branch, 2f, 0.6f, true);
        Add<StartFallingScript>(branch);
        GameObject monkey = Obj("Monkey", canvas, new Vector3(-6, -2, 0));
        Sr(monkey, "monkey");
        Box<Collider2D>(monkey);
        Add<Rigidbody2D>(monkey);
        Add<MoveButton>(monkey);
        // gm.frontUI is set in Build, so Build must run before this line.
        Add<IgnoreCollision>(monkey).ignoreCollisionWith = gm.frontUI.transform;
        foreach (int side in new[] { -1, 1 })
        {
            // The edges sit at x -8.5 and 8.5 as triggers 2 wide and 12 tall, each with
            // OutOfScreen.
            GameObject edge = Obj(side < 0 ? "edgeLeft" : "edgeRight", canvas, new Vector3(8.5f * side, 0, 0));
            Box<Collider2D>(edge, 2f, 12f, true);
            Add<OutOfScreen>(edge);
        }
    }

    /// <summary>
    /// A key's index sets both its sound, "piano " + Keys[i], and the number passed to its handler,
    /// from 0 for c to 7 for c1.
    /// </summary>
    static readonly string[] Keys = { "c", "d", "e", "f", "g", "a", "b", "c1" };

    static void Piano(Transform[] canvases)
    {
        GameObject note = Prefab("MusicalNote");
        Add<MusicalNotePrefab>(note);
        GameObject noteSprite = Obj("Sprite", note.transform);
        Sr(noteSprite, null);
        // The note's sprite child has a MoveObject with speed 2, but it starts disabled.
        Add<MoveObject>(noteSprite).speed = 2f;
        // GetComponent returns the MoveObject just added, the only one on that object.
        noteSprite.GetComponent<MoveObject>().enabled = false;

        GameObject keyboard = Obj("Keyboard", canvases[0], new Vector3(0, -3.5f, 0), true, true);
        PianoButtonOnClick onClick = Add<PianoButtonOnClick>(keyboard);
        // The keys are named "keyC" to "keyC1" and call PianoButtonOnClick.OnClick with their
        // index.
        Keyboard(keyboard.transform, "key", onClick, "OnClick");
        KeyMarks(canvases[0]);
        GameObject train = Prefab("pianoTrain");
        Add<Piano>(train).musicNotePrefab = note.transform;
        WhiteNotes(train.transform);
        GameObject farm = Obj("Farm", train.transform, new Vector3(0, 1.5f, 2));
        PianoFarm pianoFarm = Add<PianoFarm>(farm);
        // Sun and cloud start inactive at x -6 and -2, while windmill and tree stay active, with
        // Animators, at x 2 and 6.
        pianoFarm.hiddenObjects = new[] { "sun", "cloud" }.Select((n, i) => { GameObject g = Obj(n, farm.transform, new Vector3(4 * i - 6, 3, 2), false); Sr(g, n); return g.transform; }).ToArray();
        pianoFarm.animateObjects = new[] { "windmill", "tree" }.Select((n, i) => { GameObject g = Obj(n, farm.transform, new Vector3(4 * i + 2, 1.5f, 2)); Sr(g, n); Add<Animator>(g); return g.transform; }).ToArray();
        Transform carriages = Obj("Train", train.transform, new Vector3(0, 0, 0)).transform;
        Sr(Obj("Engine", carriages, new Vector3(-5, 0, 0)), "engine");
        // Lowered so that the animals rest at local y 1.1, in JumpAnimal's band below 1.3.
        Transform animals = Obj("Animals", carriages, new Vector3(0, -1.1f, 0)).transform;
        string[] names = { "cow", "duck", "pig", "sheep" };
        for (int i = 0; i < names.Length; i++)
        {
            // Each animal is placed at world y 0, which is local y 1.1 under Animals at -1.1; the
            // animals stand 2.5 apart from x -3.
            GameObject animal = Obj(names[i], animals, new Vector3(2.5f * i - 3, 0, 0));
            Sr(animal, names[i]);
            Add<Animator>(animal);
            Box<Collider2D>(animal, 1.5f, 1.5f);
            Audio(animal, names[i] + " sound");
        }
        GameObject scenery = Obj("Scenery", train.transform, new Vector3(0, -1, 3));
        Parallax scroll = Add<Parallax>(scenery);
        (scroll.speed, scroll.isLooping) = (new Vector2(2, 0), true);
        for (int i = 0; i < 3; i++) Add<SpriteRenderer>(Obj("hills" + (i + 1), scenery.transform, new Vector3(8 * i - 8, -1, 3))).sprite = new Sprite("hills", 8, 3);
        gm.pianoTrainPrefab = train.transform;

        GameObject row = Obj("PianoRow", canvases[1], new Vector3(0, -3.5f, 0), true, true);
        PianoSong song = Add<PianoSong>(row);
        Audio(row, "reward");
        // Song keys, named "songKeyC" to "songKeyC1", send their index to Piano_onclick.
        Keyboard(row.transform, "songKey", song, "Piano_onclick");
        KeyMarks(canvases[1]);
        song.piano = row;
        song.musicNotePrefab = note.transform;
        GameObject curtain = Prefab("curtain");
        Add<CurtainMove>(curtain);
        foreach (int side in new[] { -1, 1 })
        {
            // The halves sit at x -4.5 and 4.5, at z -1 in front of the rest.
            GameObject half = Obj(side < 0 ? "CurtainLeft" : "CurtainRight", curtain.transform, new Vector3(4.5f * side, 0, -1));
            Sr(half, "curtain");
            // Each half has two MoveObjects: the first aims down to y 0 and the second up to y 10,
            // both at speed 6 and both disabled at the start.
            MoveObject down = Add<MoveObject>(half), up = Add<MoveObject>(half);
            (down.newPosition, down.speed, down.enabled) = (new Vector3(4.5f * side, 0, -1), 6f, false);
            (up.newPosition, up.speed, up.enabled) = (new Vector3(4.5f * side, 10, -1), 6f, false);
        }
        song.curtainPrefab = curtain.transform;
        gm.pianoSongGamePrefab = SongGame();

        gm.dancingAnimalsPrefab = DancingAnimals(note);

        GameObject notePanel = Obj("NotePanel", canvases[3], new Vector3(0, -4, 0), true, true);
        BalloonGameMusic music = Add<BalloonGameMusic>(notePanel);
        // There is one button per note sprite, four from Build, from x -3 to 3. Each plays its
        // melody first and then calls OnButton_Click with its index.
        for (int i = 0; i < gm.musicalNoteSprites.Length; i++)
        {
            Button b = Btn("noteButton" + (i + 1), notePanel.transform, "note " + (i + 1), new Vector3(2 * i - 3, -4, 0));
            b.onClick.AddListener(Audio(b.gameObject, "melody " + (i + 1)), "Play");
            b.onClick.AddListener(music, "OnButton_Click", i);
        }
        gm.balloonGameMusic = Balloons("balloonGameMusic", 3);
    }

    // Eight keys c to c1, each wired to its own sound and to the handler with its index.
    static void Keyboard(Transform parent, string prefix, Object handler, string method)
    {
        for (int i = 0; i < Keys.Length; i++)
        {
            // Key i sits at x 1.2i - 4.2, from -4.2 to 4.2. Its listeners run in order: its sound,
            // then the handler with i.
            Button key = Btn(prefix + Keys[i].ToUpper(), parent, "key", new Vector3(1.2f * i - 4.2f, -3.5f, 0));
            key.onClick.AddListener(Audio(key.gameObject, "piano " + Keys[i]), "Play");
            key.onClick.AddListener(handler, method, i);
        }
    }

    static void KeyMarks(Transform canvas)
    {
        Transform marks = Obj("KeyMarks", canvas, new Vector3(0, -2.5f, 0), true, true).transform;
        // The marks line up one unit above the keys; their Images start disabled, which Show
        // prints as " off".
        for (int i = 0; i < Keys.Length; i++) Img(Obj("mark" + Keys[i].ToUpper(), marks, new Vector3(1.2f * i - 4.2f, -2.5f, 0), true, true), "key mark").enabled = false;
    }

    static Transform SongGame()
    {
        GameObject root = Prefab("pianoSongGame");
        // The full train starts at x 12 and moves to x -5.2 at speed 3.1.
        GameObject full = Obj("FullTrain", root.transform, new Vector3(12, 0.98f, 0));
        MoveObject move = Add<MoveObject>(full);
        (move.newPosition, move.speed) = (new Vector3(-5.2f, 0.98f, 0), 3.1f);
        Transform wagons = Obj("Wagons", full.transform, full.transform.position).transform;
        Transform bgs = Obj("SongBgs", root.transform, new Vector3(0, 0, 4)).transform;
        // Four song backgrounds start inactive, each with its own falling flowers and leaves.
        Transform[] songBgs = Enumerable.Range(1, 4).Select(k =>
        {
            GameObject bg = Obj("SongBg" + k, bgs, new Vector3(0, 0, 4), false);
            Sr(bg, "song scene " + k);
            FallingObjects falling = Add<FallingObjects>(bg);
            (falling.objectPrefab, falling.allSprites, falling.delaySpeed) = (Faller("flower"), new[] { Spr("flower"), Spr("leaf") }, 0.8f);
            (falling.startPositionY, falling.endPositionY, falling.maxLeft, falling.maxRight) = (6, -6, -7, 7);
            return bg.transform;
        }).ToArray();
        for (int k = 1; k <= 4; k++)
        {
            // Wagon k sits at x 12 + 1.6k, from 13.6 to 18.4, and carries its song number, its own
            // candy blast and all four backgrounds.
            GameObject wagon = Obj("wagon" + k, wagons, new Vector3(full.transform.position.x + 1.6f * k, 0.98f, 0));
            Sr(wagon, "wagon " + k);
            Box<Collider2D>(wagon, 1.4f, 1f);
            TrainWagons w = Add<TrainWagons>(wagon);
            (w.songNumber, w.candyBlast, w.songBgs) = (k, Effect("candy blast").transform, songBgs);
        }
        return root.transform;
    }

    static Transform DancingAnimals(GameObject note)
    {
        GameObject root = Prefab("dancingAnimals");
        GameObject rays = Obj("Rays", root.transform, new Vector3(0, 0, 3));
        Add<DancingGameRays>(rays);
        for (int i = 0; i < 3; i++) Sr(Obj("ray" + (i + 1), rays.transform, new Vector3(3 * i - 3, 1, 3)), "ray");
        Transform animals = Obj("Animals", root.transform).transform;
        // Each name is paired with its index, which places the dancers at x -4, 0 and 4.
        foreach (var (name, i) in new[] { "bear", "cat", "frog" }.Select((n, i) => (n, i)))
        {
            Button b = Btn("dancer" + char.ToUpper(name[0]) + name.Substring(1), animals, name, new Vector3(4 * i - 4, -1, 0));
            MusicalGame dance = Add<MusicalGame>(b.gameObject);
            dance.musicNotePrefab = note;
            // Each dancer's six-second song loops.
            Audio(b.gameObject, name + " song", 6f).loop = true;
            Add<Animator>(b.gameObject);
            b.onClick.AddListener(dance, "OnClick");
        }
        GameObject backdrop = Obj("Backdrop", root.transform, new Vector3(0, 0, 4));
        Add<SpriteRenderer>(backdrop).sprite = new Sprite("stage", 4, 3);
        Add<AutoStretchSprite>(backdrop);
        Add<ChangeColors>(backdrop);
        GameObject star = Obj("Decoration", root.transform, new Vector3(6, 3, 0));
        Sr(star, "star");
        RotateObject turn = Add<RotateObject>(star);
        (turn.singleRotate, turn.speed) = (true, 8f);
        Box<Collider2D>(star);
        Audio(star, "chime");
        return root.transform;
    }
}
