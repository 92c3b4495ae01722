/*
 * Drives a kids' learning app scene from one object: a main menu at Level 0 and three sections,
 * chosen in DesignLevel, that activate alphabetLevel, numberLevel or pianoLevel, each with four
 * sub-screens switched by MenuButtonClick. Each screen change destroys the one spawned prefab held
 * in the static currentObject before it instantiates the next one. It also recolors the UI through
 * ChangeUIColor and makes ad calls on an optional AdmobIntegration. Exit returns to the menu by
 * resetting Level and reloading the scene. Static fields such as the lock, mute, rate-us flag and
 * load counter survive that reload, so Start restores button sprites and can show a rate-us box
 * requested before the reload. Awake loads the saved data and bumps its play counter, and that
 * counter gates the load-time interstitial and the rate-us prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System;
using System.Linq;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The current section, shared statically: 0 is the main menu and 1 to 3 select the sections
    /// set up in DesignLevel. Awake and Exit reset it to 0.
    /// </summary>
    private static int level = 0;
    public static int Level
    {
        get{
            return level;
        }
        set
        {
            level = value;
        }
    }
    /// <summary>
    /// Falls back to Camera.main in Start when left unassigned.
    /// </summary>
    public Camera myCamera;
    /// <summary>
    /// Set in Start to the world-space top-right screen corner minus a one-unit inset; maxHeight is
    /// set the same way.
    /// </summary>
    public float maxWidth;
    public float maxHeight;
    public GameObject sparkParticle;
    public SpriteRenderer backFull, backBalloon, back, frontUI;
    public Button btnExit, btnVolume, btnchildLock;
    public GameObject alphabetLevel, numberLevel, pianoLevel, centerPanel;
    public Button leftButton1, leftButton2, rightButton1, rightButton2;
    public GameObject firstScene;
    public string alphabetClickedName = string.Empty;
    public Transform balloonGameAlphabet, balloonGameNumber, balloonGameMusic;
    //Values we need
    public int buttonsMatchedCount;
    public int buttonsCount;

    /// <summary>
    /// Static holder of the one prefab instance spawned for the current screen; every screen change
    /// moves it to oldObject and destroys it through DestroyPrefabObject before spawning the next.
    /// Because it is static it outlives a scene reload, but Unity's null check reports a destroyed
    /// object as null.
    /// </summary>
    static Transform currentObject;
    static Transform oldObject;
    public GameObject AlphabetSpritePrefab;
    public Sprite[] AlphabetSprites;

    public Transform TouchAlphabetDesignPrefab;
    public RectTransform touchAlphabetPanel;

    public Sprite[] numberSprites;
    public Transform TouchNumberDesignPrefab;
    /// <summary>
    /// Filled by GetNumberSound, in button order, with the AudioSource of each number button that
    /// has one.
    /// </summary>
    public AudioSource[] numberAudios = new AudioSource[20];

    public Sprite[] musicalNoteSprites;
    public Transform pianoSongGamePrefab,pianoTrainPrefab;
    public Transform dancingAnimalsPrefab;

    public Transform firstScreenAlphabet, firstScreenNumber;
    
    public Sprite[] menuSprites;
    /// <summary>
    /// Replaced in Start by the second AudioSource on this object, so the object needs at least
    /// two.
    /// </summary>
    public AudioSource boingSoundForRotate;

    public GameObject touchSparkPrefab;

    /// <summary>
    /// Taken from this object in Awake and may be missing, so each ad call checks it for null
    /// first.
    /// </summary>
    private AdmobIntegration admob;
    /// <summary>
    /// Diagonal screen size in inches, computed in Awake.
    /// </summary>
    public float screenInch;
    public GameData gameData;

    public GameObject rateUsPrefab;
    private GameObject rateUs;
    /// <summary>
    /// Static so that a request made in Exit survives the scene reload and is acted on by
    /// ShowRateUs in the next Start.
    /// </summary>
    private static bool showRateUsBox ;
    /// <summary>
    /// Counts Start calls since the process began; a value of 1 means the first scene load of the
    /// session, which gates the load-time interstitial and the rate-us request in Exit.
    /// </summary>
    private static int gameLoadTimes;
    /// <summary>
    /// isChildLock and isMute are static so their state survives Exit's scene reload; Start
    /// repaints the buttons from them.
    /// </summary>
    public static bool isChildLock;
    public static bool isMute;
    public Sprite[] lockSprites;
    public Sprite[] volumeSprites;
    public int rateStarCount;

    /// <summary>
    /// Singleton reference; a second GameManager destroys its own GameObject in Awake.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Runs on every load of the scene, including Exit's reload, so timesPlayed counts scene loads
    /// rather than app launches. After saving, it resets the level and requests the banner, which
    /// Start hides again until a section opens.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != null)
            Destroy(gameObject);

        // The data is loaded before the counter bump, and the bumped counter is written straight
        // back with DataHelper.Save.
        DataHelper.Load();
        gameData.timesPlayed += 1;
        DataHelper.Save(gameData);

        Level = 0;
        // Pythagoras on the pixel size, divided by dots per inch: a 1080 by 1920 screen at 440 dpi
        // gives sqrt(4852800) ≈ 2203 pixels, about 5.0 inches. A dpi of 0 makes the result
        // Infinity.
        screenInch = Mathf.Sqrt((Screen.width * Screen.width) + (Screen.height * Screen.height)) / Screen.dpi;
        admob = GetComponent<AdmobIntegration>();
        if (admob != null)
        {
            admob.RequestBanner();
        }
    }    

    void Start()
    {
        if (myCamera == null)
        {
            myCamera = Camera.main;
        }
        // Incremented before ShowInteristitialOnLoad reads it, so the first Start of the session
        // sees 1.
        gameLoadTimes += 1;
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        // For an orthographic camera at the origin with size 5 on a 16:9 screen, the corner maps
        // to about (8.89, 5), giving maxWidth 7.89 and maxHeight 4.
        Vector3 worldCorner = myCamera.ScreenToWorldPoint(upperCorner);
        float insetX = 1f;
        float insetY = 1f;
        maxWidth = worldCorner.x - insetX;
        maxHeight = worldCorner.y - insetY;
        // Only the non-default states are painted here; the off states rely on the sprites already
        // set in the scene.
        if (isChildLock)
        {
            btnchildLock.GetComponent<Image>().sprite = lockSprites[0];
        }
        if (isMute)
        {
            btnVolume.GetComponent<Image>().sprite = volumeSprites[1];
        }
        boingSoundForRotate = GetComponents<AudioSource>()[1];
        GetNumberSound();
        if (admob != null)
        {
            // Hides the banner requested in Awake while the menu shows; DesignLevel shows it again
            // when a section opens.
            admob.HideAllBanner();
        }
        ShowInteristitialOnLoad();
        // Shows the box only if showRateUsBox was set before the reload, typically by Exit.
        ShowRateUs();
    }

    /// <summary>
    /// Flips the panel rather than setting it, so DesignLevel's two calls hide centerPanel and
    /// firstScene only if they were active; a second DesignLevel without a reload would show them
    /// again.
    /// </summary>
    public void TogglePanel(GameObject panel)
    {
        panel.SetActive(!panel.activeSelf);
    }

    /// <summary>
    /// Opens a section from the menu. It stores levelId in Level, destroys the previous spawned
    /// prefab, activates exactly one section root, sets the sub-menu icons from menuSprites and
    /// spawns that section's first screen. Indices up to 9 of menuSprites are read, so the array
    /// needs at least ten sprites.
    /// </summary>
    public void DesignLevel(int levelId)
    {
        Level = levelId;
        if (currentObject != null)
        {
            oldObject = currentObject;
            DestroyPrefabObject();
        }        
        switch (Level)
        {
            case 1:
                numberLevel.SetActive(false);
                pianoLevel.SetActive(false);
                alphabetLevel.SetActive(true);
                leftButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[0];
                leftButton2.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[1];
                rightButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[2];
                TogglePanel(centerPanel);
                TogglePanel(firstScene);
                currentObject = Instantiate(firstScreenAlphabet);
                // Range's upper bound is exclusive, so this picks 1 to 12; only 1 to 6 have colors
                // in ChangeUIColor, and the rest leave everything white.
                ChangeUIColor(UnityEngine.Random.Range(1, 13));
                break;
            case 2:
                pianoLevel.SetActive(false);
                alphabetLevel.SetActive(false);
                numberLevel.SetActive(true);
                leftButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[4];
                leftButton2.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[5];
                rightButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[6];
                TogglePanel(centerPanel);
                TogglePanel(firstScene);
                currentObject = Instantiate(firstScreenNumber);
                ChangeUIColor(UnityEngine.Random.Range(1, 13));
                break;
            case 3:
                alphabetLevel.SetActive(false);
                numberLevel.SetActive(false);
                pianoLevel.SetActive(true);
                leftButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[7];
                leftButton2.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[8];
                rightButton1.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[9];
                TogglePanel(centerPanel);
                TogglePanel(firstScene);
                currentObject = Instantiate(pianoTrainPrefab);
                // Parents the piano prefab under the first Canvas found beneath pianoLevel,
                // inactive ones included; MenuButtonClick treats that same Canvas as
                // levelObjects[0].
                currentObject.parent = pianoLevel.GetComponentsInChildren<Canvas>(true)[0].transform;
                break;
            // Any other id, including 0, hides all three section roots without toggling the panels
            // or spawning anything.
            default:
                numberLevel.SetActive(false);
                pianoLevel.SetActive(false);
                alphabetLevel.SetActive(false);
                break;
        }
        // The fourth sub-menu icon is the same for every section.
        rightButton2.transform.GetChild(0).GetComponent<Image>().sprite = menuSprites[3];
        if (admob != null)
        {
            // Ads are preloaded and the banner is shown each time a section opens.
            admob.RequestInterstitial();
            admob.RequestInterstitialInHouse();
            admob.ShowBanner();
        }
    }

    /// <summary>
    /// From the menu this quits the app. From a section it may request the rate-us box and shows an
    /// interstitial unless that box is coming. It then hides banners and reloads the current scene
    /// with Level 0.
    /// </summary>
    public void Exit()
    {
        if (Level == 0)
        {
            Application.Quit();
        }
        else
        {
            // Asks only on the first scene load of the session, after more than two saved plays,
            // and only while the player has neither rated nor declined. The third play always
            // asks; later plays ask on a coin flip, since Range(1, 3) yields 1 or 2.
            if(gameLoadTimes == 1 && gameData != null && gameData.timesPlayed > 2 && !gameData.isRateUs)
            {                
                int randomCount = UnityEngine.Random.Range(1, 3);
                if(gameData.timesPlayed == 3 || randomCount == 1)
                {
                    showRateUsBox = true;
                }
            }
            // Skipped while the rate-us box is pending, so the player does not get both on the
            // same return to the menu.
            if (admob != null && !showRateUsBox)
            {
                admob.Showinterstitial();
            }
            if (admob != null)
            {
                admob.HideAllBanner();
            }
            Level = 0;
            // Reloading rebuilds the scene while static fields keep their values; this is how the
            // rate-us request reaches ShowRateUs in the next Start.
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    /// <summary>
    /// Ids 1 to 5 open a store listing through the market scheme and fall back to the web listing
    /// if OpenURL throws. Id 6 shows a Unity ad. Any other id only clears the currentObject
    /// reference and leaves the object itself in the scene.
    /// </summary>
    public void AppAdClick(int appId)
    {
        switch (appId)
        {
            case 1:
                try
                {
                    Application.OpenURL("market://details?id=com.baby.kidsgames.babyfirstword&hl=en");
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.baby.kidsgames.babyfirstword&hl=en");
                }
                break;
            case 2:
                try
                {
                    Application.OpenURL("market://details?id=com.freeBabyGames.kidsColorsAndShapes");
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.freeBabyGames.kidsColorsAndShapes");
                }
                break;
            case 3:
                try
                {
                    Application.OpenURL("market://details?id=com.kids.preschool.learning.games");
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.kids.preschool.learning.games");
                }
                break;
            case 4:
                try
                {
                    Application.OpenURL("market://details?id=com.freeBabyGames.balloonPopKids");
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.freeBabyGames.balloonPopKids");
                }
                break;
            case 5:
                try
                {
                    Application.OpenURL("market://details?id=com.firststep.alphabats");
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.firststep.alphabats");
                }
                break;
            case 6:
                ShowUnityAd();
                break;
            default:
                currentObject = null;
                break;
        }
    }

    /// <summary>
    /// Inside a section, buttonId 1 to 4 picks one of the section's four sub-screens. It clears the
    /// spawned prefab, resets the backgrounds, plays the first AudioSource, shows an in-house
    /// interstitial and spawns the matching prefab. On the menu (Level 0) the same ids run the
    /// rate-us, publisher search, share and store actions.
    /// </summary>
    public void MenuButtonClick(int buttonId)
    {
        if (currentObject != null)
        {
            oldObject = currentObject;
            DestroyPrefabObject();
        }
        // Each sub-screen starts from the plain background; buttons 3 and 4 swap in backFull or
        // backBalloon below.
        backFull.gameObject.SetActive(false);
        backBalloon.gameObject.SetActive(false);
        back.gameObject.SetActive(true);
        // Holds the Canvases below the section root, inactive ones included, in hierarchy order.
        // Indices 0 to 3 are the four sub-screens, so each root needs at least four, and a Canvas
        // on the root itself would take index 0.
        Canvas[] levelObjects = null;
        switch (Level)
        {
            case 1:
                levelObjects = alphabetLevel.GetComponentsInChildren<Canvas>(true);
                break;
            case 2:
                levelObjects = numberLevel.GetComponentsInChildren<Canvas>(true);
                break;
            case 3:
                levelObjects = pianoLevel.GetComponentsInChildren<Canvas>(true);
                break;
        }
        if (Level != 0)
        {
            if (admob != null)
            {
                admob.ShowinterstitialInHouse();
                admob.RequestInterstitialInHouse();
            }
            GetComponent<AudioSource>().Play();
            switch (buttonId)
            {                
                case 1:
                    // Each case hides the other three sub-screens before showing its own, so
                    // exactly one stays active.
                    levelObjects[1].gameObject.SetActive(false);
                    levelObjects[2].gameObject.SetActive(false);
                    levelObjects[3].gameObject.SetActive(false);
                    levelObjects[0].gameObject.SetActive(true);
                    if (Level == 1)
                    {
                        ChangeUIColor(UnityEngine.Random.Range(1, 13));
                        currentObject = Instantiate(firstScreenAlphabet);
                    }
                    else if (Level == 2)
                    {
                        ChangeUIColor(UnityEngine.Random.Range(1, 13));
                        currentObject = Instantiate(firstScreenNumber);
                    }
                    else if (Level == 3)
                    {
                        ChangeUIColor(4);
                        currentObject = Instantiate(pianoTrainPrefab);
                        currentObject.parent = levelObjects[0].transform;
                    }
                    if(admob!=null)
                    {
                        // The big banner is off for the first three sub-screens and on only for
                        // the fourth.
                        admob.ShowBigBanner(false);
                    }
                    break;

                case 2:
                    levelObjects[2].gameObject.SetActive(false);
                    levelObjects[3].gameObject.SetActive(false);
                    levelObjects[0].gameObject.SetActive(false);
                    levelObjects[1].gameObject.SetActive(true);
                    if (Level == 1)
                    {
                        ChangeUIColor(UnityEngine.Random.Range(1, 13));
                        currentObject = Instantiate(TouchAlphabetDesignPrefab);
                        if (currentObject != null)
                        {
                            currentObject.parent = levelObjects[1].transform;
                        }
                    }
                    else if (Level == 2)
                    {
                        ChangeUIColor(UnityEngine.Random.Range(1, 13));
                        currentObject = Instantiate(TouchNumberDesignPrefab);
                        if (currentObject != null)
                        {
                            currentObject.parent = levelObjects[1].transform;
                        }
                    }
                    else if (Level == 3)
                    {
                        ChangeUIColor(5);
                        currentObject = Instantiate(pianoSongGamePrefab);
                        currentObject.parent = levelObjects[1].transform;
                        // Resets the PianoSong on the first child of that canvas, if one is there.
                        PianoSong pianoSong = levelObjects[1].transform.GetChild(0).GetComponent<PianoSong>();
                        if (pianoSong != null)
                        {
                            pianoSong.Reset();
                        }
                    }
                    if (admob != null)
                    {
                        admob.ShowBigBanner(false);
                    }
                    break;

                case 3:
                    levelObjects[1].gameObject.SetActive(false);
                    levelObjects[0].gameObject.SetActive(false);
                    levelObjects[3].gameObject.SetActive(false);
                    levelObjects[2].gameObject.SetActive(true);
                    // The alphabet and number sections spawn nothing for this sub-screen. Instead
                    // they enable frontUI's collider, hide all four sub-menu buttons and switch to
                    // the full background.
                    if (Level == 1 || Level == 2)
                    {
                        frontUI.GetComponent<PolygonCollider2D>().enabled = true;
                        EnableSubMenu(false);
                        backFull.gameObject.SetActive(true);
                        back.gameObject.SetActive(false);
                        ChangeUIColor(10);
                    }
                    else if (Level == 3)
                    {
                        ChangeUIColor(1);
                        currentObject = Instantiate(dancingAnimalsPrefab);
                        if (currentObject != null)
                        {
                            currentObject.parent = levelObjects[2].transform;
                        }
                    }
                    if (admob != null)
                    {
                        admob.ShowBigBanner(false);
                    }
                    break;

                case 4:
                    levelObjects[1].gameObject.SetActive(false);
                    levelObjects[2].gameObject.SetActive(false);
                    levelObjects[0].gameObject.SetActive(false);
                    levelObjects[3].gameObject.SetActive(true);
                    backBalloon.gameObject.SetActive(true);
                    back.gameObject.SetActive(false);
                    // Each section spawns its own balloon prefab, which is then parented under the
                    // fourth canvas.
                    switch (Level)
                    {
                        case 1:
                            ChangeUIColor(UnityEngine.Random.Range(1, 13));
                            currentObject = Instantiate(balloonGameAlphabet);
                            break;
                        case 2:
                            ChangeUIColor(UnityEngine.Random.Range(1, 13));
                            currentObject = Instantiate(balloonGameNumber);
                            break;
                        case 3:
                            ChangeUIColor(2);
                            currentObject = Instantiate(balloonGameMusic);
                            break;
                    }
                    if (currentObject != null)
                    {
                        currentObject.parent = levelObjects[3].transform;
                    }
                    if (admob != null)
                    {
                        admob.ShowBigBanner(true);
                    }
                    break;
            }
        }
        else
        {
            switch (buttonId)
            {
                case 1:
                    // Forces the rate-us box regardless of the saved rating state.
                    showRateUsBox = true;
                    ShowRateUs();
                    break;
                case 2:
                    try
                    {
                        Application.OpenURL("market://search?q=pub:EltaRo Studios");
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                        Application.OpenURL("http://play.google.com/store/search?q=pub:EltaRo Studios");
                    }
                    break;
                case 3:
                    shareText();
                    break;
                case 4:
                    try
                    {
                        Application.OpenURL("market://details?id=com.kids.Alphabet.number.piano.Game");
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.kids.Alphabet.number.piano.Game");
                    }
                    break;
                default:
                    
                    break;
            }
        }
        
    }

    /// <summary>
    /// Shows or hides all four sub-menu buttons together.
    /// </summary>
    void EnableSubMenu(bool active)
    {
        leftButton1.gameObject.SetActive(active);
        leftButton2.gameObject.SetActive(active);
        rightButton1.gameObject.SetActive(active);
        rightButton2.gameObject.SetActive(active);
    }

    /// <summary>
    /// Replaces the spawned prefab with the given word prefab at the origin. Range(1, 18) yields 1
    /// to 17, of which only 1 to 6 give colors.
    /// </summary>
    public void alphabet_Click(Transform myWord)
    {
        // Randomize the colors as it looks printy..
        ChangeUIColor(UnityEngine.Random.Range(1, 18));
        if (currentObject != null)
        {
            oldObject = currentObject;
            DestroyPrefabObject();
        }
        currentObject = Instantiate(myWord, Vector3.zero, Quaternion.identity) as Transform;
    }

    /// <summary>
    /// Destroys oldObject, which callers first set to currentObject, and clears currentObject. With
    /// oldObject null it does nothing and leaves currentObject as it was.
    /// </summary>
    void DestroyPrefabObject()
    {
        if (oldObject != null)
        {
            Destroy(oldObject.gameObject);
            currentObject = null;
        }
    }

    public void alphabet_Touch(string alphabetName)
    {
        alphabetClickedName = alphabetName;
    }

    /// <summary>
    /// Loads a random clip named Right0 to Right7 from the expressions resource path; a missing
    /// clip comes back as null.
    /// </summary>
    public AudioClip GetRightSound()
    {
        int random_Right = UnityEngine.Random.Range(0, 8);
        AudioClip audioClip = Resources.Load(Constants.RESOURCE_EXPRESSIONS + "Right" + random_Right) as AudioClip;
        return audioClip;
    }

    /// <summary>
    /// Same as GetRightSound, but for wrong0 to wrong5 with a lower-case prefix.
    /// </summary>
    public AudioClip GetWrongSound()
    {
        int random_Wrong = UnityEngine.Random.Range(0, 6);
        AudioClip audioClip = Resources.Load(Constants.RESOURCE_EXPRESSIONS + "wrong" + random_Wrong) as AudioClip;
        return audioClip;
    }

    /// <summary>
    /// Finds the first active Button under touchAlphabetPanel named "btn" plus the upper-cased
    /// letter, so "a" gives "btnA"; returns null if none matches. Inactive buttons are skipped
    /// because includeInactive is not passed.
    /// </summary>
    public Button GetAlphabetButton(string buttonName)
    {
        Button[] buttons = touchAlphabetPanel.GetComponentsInChildren<Button>();
        Button nextButton = null;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].name == "btn" + buttonName.ToUpper())
            {
                nextButton = buttons[i];
                break;
            }
        }
        return nextButton;
    }

    /// <summary>
    /// Splits a number into digit sprites. Below 10, only slot 0 is filled and slot 1 stays null;
    /// otherwise 47 gives numberSprites[4] and numberSprites[7]. Only two digits are handled.
    /// </summary>
    public Sprite[] GetNumberSprites(int number)
    {
        Sprite[] numberSpriteArray = new Sprite[2];
        if (number < 10)
        {
            numberSpriteArray[0] = numberSprites[number];
        }
        else
        {
            int firstNumber = number / 10;
            int secondNumber = number % 10;
            numberSpriteArray[0] = numberSprites[firstNumber];
            numberSpriteArray[1] = numberSprites[secondNumber];
        }
        return numberSpriteArray;
    }

    /// <summary>
    /// Walks the buttons under numberLevel's first child, inactive ones included, and leaves out
    /// the last two. It packs the AudioSource of each button that has one into numberAudios without
    /// gaps, so index k is the k-th sounding button.
    /// </summary>
    void GetNumberSound()
    {
        Button[] buttons = numberLevel.transform.GetChild(0).GetComponentsInChildren<Button>(true);
        int sectionNumber = 0;
        for (int i = 0; i < buttons.Length - 2; i++)
        {
            AudioSource audio = buttons[i].GetComponent<AudioSource>();
            if (audio != null)
            {
                numberAudios[sectionNumber] = audio;
                sectionNumber++;
            }
        }
    }

    /// <summary>
    /// The spark is spawned at pos and is not destroyed here.
    /// </summary>
    public void TouchAnimation(Vector3 pos)
    {
        Instantiate(touchSparkPrefab, pos, Quaternion.identity);
    }

    /// <summary>
    /// Puts one color on the backBalloon and back backgrounds and another on frontUI and the exit,
    /// volume and child-lock buttons; backFull is left as it is. Sets 1 to 6 are defined, and any
    /// other value falls to default and paints everything white.
    /// </summary>
    public void ChangeUIColor(int colorSet)
    {
        Image exitImage = btnExit.GetComponent<Image>();
        Image volumeImage = btnVolume.GetComponent<Image>();
        Image childLockImage = btnchildLock.GetComponent<Image>();
        Color backColor = Color.white;
        Color frontColor = Color.white;

        switch (colorSet)
        {
            case 1:
                backColor = new Color(1f, 0.466666666f, 1f, 1);
                frontColor = new Color(1f, 0.341176481f, 0.698039234f, 1);
                break;
            case 2:
                backColor = new Color(0f, 1f, 0.47058824f, 1);
                frontColor = new Color(1f, 1.0044445f, 0f, 1f);
                break;
            case 3:
                backColor = new Color(0.3f, 0.9f, 0.3f, 1f);
                frontColor = new Color(0f, 0.95686275f, 0.3019608f, 1f);
                break;
            case 4:
                // Channels given on a 0 to 255 scale are divided by 255, so 248/255 ≈ 0.973.
                backColor = new Color(248f / 255f, 168f / 255f, 11f / 255f, 1f);
                frontColor = new Color(0f / 255f, 133f / 255f, 0f / 255f, 1f);
                break;
            case 5:
                backColor = new Color(0f / 255f, 208f / 255f, 255f / 255f, 1f);
                frontColor = new Color(0f / 255f, 224f / 255f, 255f / 255f, 1f);
                break;
            case 6:
                backColor = new Color(255f / 255f, 177f / 255f, 146f / 255f, 1f);
                frontColor = new Color(255f / 255f, 205f / 255f, 146f / 255f, 1f);
                break;
            default:
                break;
        }
        backBalloon.color = backColor;
        back.color = backColor;
        frontUI.color = frontColor;
        exitImage.color = frontColor;
        volumeImage.color = frontColor;
        childLockImage.color = frontColor;
    }

    /// <summary>
    /// Spawns one box per request and clears the flag; the instance is kept in rateUs so
    /// RateUsClose can destroy it.
    /// </summary>
    void ShowRateUs()
    {
        if (showRateUsBox)
        {
            rateUs = Instantiate(rateUsPrefab);
            rateUs.GetComponent<Canvas>().worldCamera = Camera.main;
            showRateUsBox = false;
        }
    }

    public void RateUsClose()
    {
        if (rateUs != null)
        {
            Destroy(rateUs);
        }
    }

    /// <summary>
    /// Marks the game as rated and saves once, then closes the box. Ratings above 3 stars go to the
    /// store listing and others open a feedback email. Either way it logs a rateapp analytics event
    /// with the star and play counts. Setting isRateUs stops Exit from requesting the box again.
    /// </summary>
    public void RateUsSave()
    {
        if (!gameData.isRateUs)
        {
            gameData.isRateUs = true;
            SaveGameData();
        }
        RateUsClose();
        if(rateStarCount > 3)
        {
            try
            {
                Application.OpenURL("market://details?id=com.kids.Alphabet.number.piano.Game.Free");
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.kids.Alphabet.number.piano.Game.Free");
            }
        }
        else
        {
            Application.OpenURL("mailto:feedback@studio.example?subject=Kids Laptop Feedback &body=from KidsLaptop");
        }
        string customEvent = "rateapp";
        Dictionary<string, object> eventObject = new Dictionary<string, object>();
        eventObject.Add("ratestar",rateStarCount);
        eventObject.Add("timesplayed", gameData.timesPlayed);
        Analytics.CustomEvent(customEvent, eventObject);
    }

    /// <summary>
    /// Works like RateUsSave but opens nothing and logs rateNever instead.
    /// </summary>
    public void RateUsNever()
    {
        if (!gameData.isRateUs)
        {
            gameData.isRateUs = true;
            SaveGameData();
        }
        RateUsClose();
        string customEvent = "rateNever";
        Dictionary<string, object> eventObject = new Dictionary<string, object>();
        eventObject.Add("ratestar", rateStarCount);
        eventObject.Add("timesplayed", gameData.timesPlayed);
        Analytics.CustomEvent(customEvent, eventObject);
    }

    void SaveGameData()
    {
        DataHelper.Save(gameData);
    }

    /// <summary>
    /// On the first scene load of the session after more than two saved plays, it loads and shows
    /// an interstitial with a one-in-two chance.
    /// </summary>
    void ShowInteristitialOnLoad()
    {
        int randomCount = UnityEngine.Random.Range(1, 3);
        if (admob != null && gameLoadTimes == 1 && gameData != null && gameData.timesPlayed > 2 && randomCount == 1)
        {
            admob.RequestInterstitial();
            admob.Showinterstitial();
        }
    }

    /// <summary>
    /// lockSprites[0] shows the locked state and lockSprites[1] the unlocked one; the boing plays
    /// on each toggle.
    /// </summary>
    public void ChildLock()
    {        
        isChildLock = !isChildLock;
        if(isChildLock)
        {
            btnchildLock.GetComponent<Image>().sprite = lockSprites[0];
        }
        else
        {
            btnchildLock.GetComponent<Image>().sprite = lockSprites[1];
        }
        boingSoundForRotate.Play();
    }

    /// <summary>
    /// Pauses or resumes all audio through AudioListener.pause and flips isMute along with it; the
    /// two stay in step only while nothing else changes AudioListener.pause. The boing plays only
    /// when unmuting, since paused audio would not be heard.
    /// </summary>
    public void MuteGame()
    {
        AudioListener.pause = !AudioListener.pause;
        isMute = !isMute;
        if (!isMute)
        {
            btnVolume.GetComponent<Image>().sprite = volumeSprites[0];
            boingSoundForRotate.Play();            
        }
        else
        {
            btnVolume.GetComponent<Image>().sprite = volumeSprites[1];
        }
    }

	/// <summary>
	/// Builds an Android ACTION_SEND intent with plain-text subject and message extras and starts
	/// it from the Unity player's current activity. It goes through the Android Java bridge, so it
	/// works only in an Android build.
	/// </summary>
	public void shareText()
	{
		string subject = "Kids Learning Games";
		string message = "TRY THIS AWESOME KIDS GAME. GET IT ON THE PLAYSTORE AT - https://play.google.com/store/apps/details?id=com.kids.Alphabet.number.piano.Game.Free";
		
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

    /// <summary>
    /// Shows the default Unity ad only when one is ready; otherwise it does nothing.
    /// </summary>
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
