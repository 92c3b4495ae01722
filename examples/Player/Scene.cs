// Builds the game's one scene in code, as the Unity editor would have laid it out: the objects,
// their components and the field values the Inspector would set, with blank placeholder sprites
// and clips named after what they show or say. The sections' parts are in Scene.*.cs.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Build sets this before the sections are built, and the sections read it. SpritePuzzle needs
    /// gm.frontUI, and the number and piano sections need gm.musicalNoteSprites, so Build must fill
    /// those first.
    /// </summary>
    static GameManager gm;
    static Transform hud;
    /// <summary>
    /// The array is indexed from zero, so number n uses NumberNames[n - 1], such as "three" for 3.
    /// </summary>
    static readonly string[] NumberNames = { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten",
        "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen", "twenty" };
    static readonly string Letters = "abcdefghijklmnopqrstuvwxyz";

    public static void Build()
    {
        // The MainCamera tag lets Camera.main find this camera for the screen conversions in
        // Actions; an orthographic size of 5 shows world y from -5 to 5.
        GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        Add<Camera>(cam).orthographicSize = 5;

        GameObject manager = Obj("GameManager");
        gm = Add<GameManager>(manager);
        Add<AdmobIntegration>(manager);
        Audio(manager, "click");
        Audio(manager, "boing");
        gm.gameData = new GameData();
        // The three backgrounds stand at z 5, behind the rest, and only back starts active.
        gm.back = Sr(Obj("back", null, new Vector3(0, 0, 5)), "background");
        gm.backFull = Sr(Obj("backFull", null, new Vector3(0, 0, 5), false), "full background");
        gm.backBalloon = Sr(Obj("backBalloon", null, new Vector3(0, 0, 5), false), "balloon background");
        GameObject front = Obj("frontUI", null, new Vector3(0, 0, 1));
        gm.frontUI = Sr(front, "frame");
        // The frame's collider starts disabled.
        Box<PolygonCollider2D>(front, 18, 10).enabled = false;

        // There is one sprite per letter in the order of Letters, so 'c' is index 2.
        gm.AlphabetSprites = Letters.Select(c => Spr("letter " + c)).ToArray();
        gm.numberSprites = Enumerable.Range(0, 10).Select(i => Spr("digit " + i)).ToArray();
        gm.musicalNoteSprites = Enumerable.Range(1, 4).Select(i => Spr("note " + i)).ToArray();
        gm.menuSprites = new[] { "read letters", "touch letters", "letter puzzle", "balloons", "count numbers", "touch numbers",
            "number puzzle", "piano", "piano songs", "dancing animals" }.Select(Spr).ToArray();
        gm.lockSprites = new[] { Spr("locked"), Spr("unlocked") };
        gm.volumeSprites = new[] { Spr("sound on"), Spr("sound off") };

        hud = Obj("HUD", null, Vector3.zero, true, true).transform;
        Add<Canvas>(hud.gameObject);
        // One inactive panel and its Text are shared by every hold button in the HUD.
        GameObject panel = Obj("HoldPanel", hud, new Vector3(0, 2, 0), false, true);
        Text panelText = Add<Text>(Obj("HoldText", panel.transform, Vector3.zero, true, true));
        gm.btnExit = Btn("btnExit", hud, "exit", new Vector3(-8, 4.4f, 0));
        // Ids are counted per component type. PressandHold takes 0 for exit and 1 to 4 for the
        // menu buttons; PressandHoldSetting takes 1 and 2 here and 3 and 4 in RateUs.
        Hold<PressandHold>(gm.btnExit, 0, panel, panelText);
        gm.btnchildLock = Btn("btnchildLock", hud, "unlocked", new Vector3(7, 4.4f, 0));
        Hold<PressandHoldSetting>(gm.btnchildLock, 1, panel, panelText, "lock", "unlock");
        gm.btnVolume = Btn("btnVolume", hud, "sound on", new Vector3(8, 4.4f, 0));
        Hold<PressandHoldSetting>(gm.btnVolume, 2, panel, panelText, "mute", "unmute");
        Button[] menu = new[] { "leftButton1", "leftButton2", "rightButton1", "rightButton2" }.Select((n, i) =>
        {
            // The first two buttons go left at x -8 and the last two right at x 8, at y 1 and then
            // -1; rightButton2 (i = 3) sits at (8, -1).
            Button b = Btn(n, hud, "menu button", new Vector3(i < 2 ? -8 : 8, 1 - 2 * (i % 2), 0));
            Img(Obj("Icon", b.transform, b.transform.position, true, true), "menu icon");
            Hold<PressandHold>(b, i + 1, panel, panelText);
            return b;
        }).ToArray();
        (gm.leftButton1, gm.leftButton2, gm.rightButton1, gm.rightButton2) = (menu[0], menu[1], menu[2], menu[3]);

        gm.centerPanel = Obj("centerPanel", hud, Vector3.zero, true, true);
        string[] sections = { "btnAlphabet", "btnNumber", "btnPiano" };
        for (int i = 0; i < 3; i++)
            Btn(sections[i], gm.centerPanel.transform, sections[i], new Vector3(4 * i - 4, 0, 0), gm, "DesignLevel", i + 1);
        gm.firstScene = Obj("firstScene", hud, Vector3.zero, true, true);
        for (int i = 1; i <= 6; i++)
            Btn("app" + i, gm.firstScene.transform, "app " + i, new Vector3(2.4f * i - 8.4f, -3.5f, 0), gm, "AppAdClick", i);

        // The section levels have no parent and start inactive.
        gm.alphabetLevel = Obj("alphabetLevel", null, Vector3.zero, false, true);
        gm.numberLevel = Obj("numberLevel", null, Vector3.zero, false, true);
        gm.pianoLevel = Obj("pianoLevel", null, Vector3.zero, false, true);
        Transform[] alphabet = Canvases(gm.alphabetLevel, "alphabet"), numbers = Canvases(gm.numberLevel, "number"),
            piano = Canvases(gm.pianoLevel, "piano");
        gm.rateUsPrefab = RateUs();
        gm.sparkParticle = Effect("spark");
        gm.touchSparkPrefab = Effect("touch spark");
        GameObject letter = Prefab("AlphabetSprite");
        Sr(letter, null);
        Add<Animator>(letter);
        gm.AlphabetSpritePrefab = letter;
        // Alphabet, Numbers and Piano run after gm's sprites, levels and canvases exist, because
        // they read them.
        Alphabet(alphabet);
        Numbers(numbers);
        Piano(piano);
    }

    static Transform[] Canvases(GameObject level, string section) => Enumerable.Range(0, 4).Select(i =>
    {
        // Each level gets four canvases, named such as "alphabetCanvas0" to "alphabetCanvas3", and
        // only the first starts active.
        GameObject c = Obj(section + "Canvas" + i, level.transform, Vector3.zero, i == 0, true);
        Add<Canvas>(c);
        return c.transform;
    }).ToArray();

    static GameObject RateUs()
    {
        GameObject root = Prefab("rateUs", true);
        Add<Canvas>(root);
        RateUsStarClick stars = Add<RateUsStarClick>(root);
        stars.starImages = new[] { Spr("star empty"), Spr("star full") };
        // Star i passes its index 0 to 4 to OnStarClick; the stars stand from x -4 to 4.
        stars.btnStars = Enumerable.Range(0, 5).Select(i => Btn("star" + (i + 1), root.transform, "star empty", new Vector3(2 * i - 4, 1, 0), stars, "OnStarClick", i)).ToArray();
        GameObject panel = Obj("RateHoldPanel", root.transform, new Vector3(0, 3, 0), false, true);
        Text panelText = Add<Text>(Obj("RateHoldText", panel.transform, Vector3.zero, true, true));
        stars.btnOk = Btn("Ok", root.transform, "ok", new Vector3(-2, -2, 0));
        // The Ok button starts hidden.
        stars.btnOk.gameObject.SetActive(false);
        Hold<PressandHoldSetting>(stars.btnOk, 3, panel, panelText, "rate", "rate");
        Hold<PressandHoldSetting>(Btn("Never", root.transform, "never", new Vector3(2, -2, 0)), 4, panel, panelText, "never ask", "never ask");
        Btn("Close", root.transform, "close", new Vector3(4, 3, 0), stars, "RateClose");
        stars.textMessage = Add<Text>(Obj("Message", root.transform, new Vector3(0, -1, 0), false, true));
        stars.textMessage.text = "Thank you!";
        stars.handImage = Img(Obj("Hand", root.transform, new Vector3(0, 0, 0), true, true), "hand");
        return root;
    }

    // Helpers in the Inspector's terms.
    static GameObject Obj(string name, Transform parent = null, Vector3 position = default, bool active = true, bool rect = false)
    {
        var g = new GameObject(name, rect ? new[] { typeof(RectTransform) } : new System.Type[0]);
        // The parent is set before the position, so every position in this scene is a world
        // position, not one relative to the parent.
        if (parent != null) g.transform.SetParent(parent);
        g.transform.position = position;
        // Deactivating after parenting leaves the inactive object in its place in the hierarchy.
        if (!active) g.SetActive(false);
        return g;
    }

    static GameObject Prefab(string name, bool rect = false)
    {
        // Prefab roots have no parent and sit at the origin.
        GameObject g = Obj(name, null, Vector3.zero, true, rect);
        g.MarkAsPrefab();
        return g;
    }

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    static Sprite Spr(string name) => new Sprite(name);

    static SpriteRenderer Sr(GameObject g, string sprite)
    {
        SpriteRenderer r = Add<SpriteRenderer>(g);
        // A null name leaves the renderer with no sprite.
        if (sprite != null) r.sprite = Spr(sprite);
        return r;
    }

    static Image Img(GameObject g, string sprite)
    {
        Image i = Add<Image>(g);
        i.sprite = Spr(sprite);
        return i;
    }

    static AudioSource Audio(GameObject g, string clip, float length = 1f)
    {
        AudioSource a = Add<AudioSource>(g);
        // Clips last one second unless a length is given.
        a.clip = new AudioClip(clip, length);
        return a;
    }

    static T Box<T>(GameObject g, float width = 1f, float height = 1f, bool trigger = false) where T : Collider2D
    {
        T c = Add<T>(g);
        c.size = new Vector2(width, height);
        c.isTrigger = trigger;
        return c;
    }

    static Button Btn(string name, Transform parent, string sprite, Vector3 position, Object target = null, string method = null, params object[] args)
    {
        GameObject g = Obj(name, parent, position, true, true);
        Img(g, sprite);
        Button b = Add<Button>(g);
        // A listener is added only when a method is named, and the extra arguments go with it.
        if (method != null) b.onClick.AddListener(target, method, args);
        return b;
    }

    static void Hold<T>(Button b, int id, GameObject panel, Text text, string enable = null, string disable = null) where T : MonoBehaviour
    {
        T h = Add<T>(b.gameObject);
        // Each hold component type gets its own fields set; the setting type also takes its enable
        // and disable texts.
        if (h is PressandHold p) (p.buttonId, p.textPanel, p.secondsText) = (id, (RectTransform)panel.transform, text);
        if (h is PressandHoldSetting s)
            (s.buttonId, s.textPanel, s.secondsText, s.displayTextEnable, s.displayTextDisable) = (id, (RectTransform)panel.transform, text, enable, disable);
    }

    static GameObject Effect(string name, float life = 2f)
    {
        GameObject g = Prefab(name);
        Add<ParticleSystem>(g);
        // Effects carry a destroyTime of two seconds unless a life is given.
        Add<DestroyParticle>(g).destroyTime = life;
        return g;
    }
}
