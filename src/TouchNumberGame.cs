/*
 * Runs a number-recognition round. After a delay, a random number from 1 to 20 is shown as one or
 * two digit sprites and its name is spoken, and the child answers by tapping one of twenty number
 * buttons. Taps do not arrive as direct calls: they come through
 * GameManager.instance.alphabetClickedName, which Update polls, clears and passes to
 * alphabet_Touch. A correct tap destroys the digits, stops the repeat timer and schedules the next
 * number, while a wrong tap shakes the tapped button and counts the miss. RepeatLetter replays the
 * prompt every six seconds, and after four repeats or four misses the right button is highlighted.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TouchNumberGame : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Variable to store delay time.
    /// </summary>
    public float delayTime;

    /// <summary>
    /// Variable to store sprite position.
    /// </summary>
    public Vector3 spritePosition;

    /// <summary>
    /// Variable to store blast particle prefab.
    /// </summary>
    public GameObject blastParticle;

    /// <summary>
    /// Variable to store name.
    /// </summary>
    private string charName = string.Empty;

    /// <summary>
    /// Variable to store touch audio.
    /// </summary>
    private AudioSource touchAudio;

    /// <summary>
    /// Variable to store right and wrong sound
    /// </summary>
    private AudioSource rightWrongAudio;
	
    /// <summary>
    /// Variable to store animator.
    /// </summary>
    private Animator girlSpriteAnimator;

    /// <summary>
    /// Variable to store current object
    /// </summary>
    private static GameObject currentObject;

    /// <summary>
    /// Variable to store current object 1
    /// </summary>
    private static GameObject currentObject1;

    /// <summary>
    /// Variable to store old object
    /// </summary>
    private static GameObject oldObject;

    /// <summary>
    /// Variable to store old object 1
    /// </summary>
    private static GameObject oldObject1;

    /// <summary>
    /// Variable to store incorrect count
    /// </summary>
    private int incorrectCount;

    /// <summary>
    /// Variable to store times played
    /// </summary>
    private int timesPlayed;

    /// <summary>
    /// Variable to store animator of alphabet.
    /// </summary>
    private Animator numberAnimator1;

    /// <summary>
    /// Variable to store animator of alphabet.
    /// </summary>
    private Animator numberAnimator2;

    /// <summary>
    /// Variable to store alphabet index
    /// </summary>
    private static int numberIndex;

    /// <summary>
    /// Variable to store all alphabet button
    /// </summary>
    private Button[] allNumberButtons = new Button[20];

    /// <summary>
    /// Variable to store all alphabet button
    /// </summary>
    private AudioSource[] allNumberAudios = new AudioSource[20];

    /// <summary>
    /// Variable to store animator component of blinking text
    /// </summary>
    private Animator selectedButtonAnimator;

    /// <summary>
    /// Variable to store button gameobject
    /// </summary>
    private Button selectedButton;

    #endregion Variables

    #region Monobehaviour Methods
    /// <summary>
    /// This function is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // Set delay timer
        if (delayTime == 0)
        {
            // A delayTime left at zero in the Inspector becomes 1.5 seconds. This one value sets
            // both the pause before each new number and how long the girl animator runs per
            // prompt.
            delayTime = 1.5f;
        }

        // Get animator
        girlSpriteAnimator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Start is called just before any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        // Buttons and their audio must be gathered before any number is generated, since PlayAudio
        // and alphabet_Touch index allNumberAudios and allNumberButtons by the number minus one.
        GetSoundAndButtons();

        // Get audios
        AudioSource[] audiosSource = transform.GetComponents<AudioSource>();
        // Expects at least three AudioSource components on this object, in this order: index 0 for
        // the touch sound, 1 for the background music started here, 2 for the right and wrong
        // feedback.
        touchAudio = audiosSource[0];
        rightWrongAudio = audiosSource[2];

        //Play background music
        audiosSource[1].PlayDelayed(0.4f);

        //Start animation for 1.5 second
        StartCoroutine(AnimateAnimator(false));

        //Generate new alphabet after 1.5 sec
        StartCoroutine(GenerateRandomSpriteWithDelay(delayTime));
    }

    /// <summary>
    /// Fills the two parallel arrays from the buttons under the parent's first child, inactive ones
    /// included. Only buttons carrying an AudioSource are kept, packed in the order found, so the
    /// button for number n must be the n-th such button to land at index n - 1.
    /// </summary>
    private void GetSoundAndButtons()
    {
        //get all button of text.
        Button[] textButtons = transform.parent.GetChild(0).GetComponentsInChildren<Button>(true);
        int index = 0;
        // The last two buttons found are never examined, and the arrays hold twenty entries, so at
        // most twenty buttons with audio may sit in the scanned range.
        for (int i = 0; i < textButtons.Length - 2; i++)
        {
            AudioSource audio = textButtons[i].GetComponent<AudioSource>();
            if (audio != null)
            {
                allNumberButtons[index] = textButtons[i];
                allNumberAudios[index] = audio;
                index++;
            }
        }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
       // Check if any alphabet clicked
        if(!string.IsNullOrEmpty(GameManager.instance.alphabetClickedName))
        {
            // Clearing the shared field right after handling means each click name is processed
            // once.
            alphabet_Touch(GameManager.instance.alphabetClickedName);
            GameManager.instance.alphabetClickedName = string.Empty;
        }
    }
    #endregion Monobehaviour Methods

    #region UserDefineMethods
    /// <summary>
    /// Method to assign a ramdom number and animate it
    /// </summary>
    private void GenerateRandomSprite()
    {
        // assign incorrect count and times played
        incorrectCount = 0;
        timesPlayed = 0;

        // generate random int.
        int ran = Random.Range(1, 21);

        // convert to string
        charName = ran.ToString();

        // numberIndex keeps the number itself, 1 to 20, so every lookup into the button and audio
        // arrays subtracts one.
        numberIndex = ran;

        Sprite[] sprites = GameManager.instance.GetNumberSprites(ran);
        Vector3 newSpritePosition = spritePosition;
        // A non-null second sprite marks a two-digit number. The first digit then shifts 0.6 left
        // and the second is placed 1.0 to its right, so with spritePosition.x = 0 the digits of 14
        // sit at -0.6 and 0.4.
        if (sprites[1] != null)
        {
            newSpritePosition.x = spritePosition.x - 0.6f;
        }

        // Instantiate the Number sprite prefab
        GameObject spriteObj = Instantiate(GameManager.instance.AlphabetSpritePrefab, newSpritePosition, Quaternion.identity) as GameObject;

        // Child it under the parent object
        spriteObj.transform.parent = transform;
        spriteObj.transform.localScale += new Vector3(0.2f, 0.2f, 0);

        // set image name
        spriteObj.name = charName;

        // get the sprite and display it
        spriteObj.GetComponent<SpriteRenderer>().sprite = sprites[0];

        // get animator
        numberAnimator1 = spriteObj.GetComponent<Animator>();

        // currentObject doubles as the "a number is showing" flag: once the sprite is destroyed it
        // compares equal to null under Unity's object equality, which RepeatLetter and the
        // wrong-answer branch both test.
        currentObject = spriteObj;

        // if number has more than one digit, spawn second sprite
        if (sprites[1] != null)
        {
            // Instantiate the Number sprite prefab
            GameObject spriteObj1 = Instantiate(GameManager.instance.AlphabetSpritePrefab, new Vector3(newSpritePosition.x + 1.0f, newSpritePosition.y, 0), Quaternion.identity) as GameObject;

            // Child it under the parent object
            spriteObj1.transform.parent = transform;
            spriteObj1.transform.localScale += new Vector3(0.2f, 0.2f, 0);

            // set image name
            spriteObj1.name = charName;

            // get the sprite and display it
            spriteObj1.GetComponent<SpriteRenderer>().sprite = sprites[1];

            // get animator
            numberAnimator2 = spriteObj1.GetComponent<Animator>();

            currentObject1 = spriteObj1;
        }
        else
        {
            // Clearing the second animator for one-digit numbers keeps AnimateAnimator from
            // shaking a digit left over from an earlier two-digit number.
            numberAnimator2 = null;
        }

        StartCoroutine(AnimateAnimator(false));

        PlayAudio();

        // RepeatLetter first runs 4 seconds later and then every 6 seconds, so its fourth call,
        // which highlights the answer, comes about 22 seconds after the number appears. The
        // correct-answer path cancels it before the next number starts another.
        InvokeRepeating("RepeatLetter", 4.0f, 6.0f);
    }

    /// <summary>
    /// Method to generate random sprite with delay
    /// </summary>
    /// <param name="delaySprite">delay sprite</param>
    /// <returns></returns>
    IEnumerator GenerateRandomSpriteWithDelay(float delaySprite)
    {
        yield return new WaitForSeconds(delaySprite);
        GenerateRandomSprite();
    }

    /// <summary>
    /// Method to animate girl and alphabet
    /// </summary>
    /// <param name="animateAlphabet">animate alphabet</param>
    /// <returns></returns>
    IEnumerator AnimateAnimator(bool animateAlphabet)
    {
        // Enables the girl animator for delayTime seconds, and when animateAlphabet is true also
        // sets the digit animators' "wrong" flag for that span. With false it never touches
        // numberAnimator1, which is why Start can call it before any digit exists.
        girlSpriteAnimator.enabled = true;

        //if alphabet is given then animate alphabet
        if (animateAlphabet)
        {
            numberAnimator1.SetBool("wrong", true);
            if (numberAnimator2 != null)
            {
                numberAnimator2.SetBool("wrong", true);
            }
        }

        yield return new WaitForSeconds(delayTime);
        girlSpriteAnimator.enabled = false;

        //if alphabet is given then animate alphabet
        if (animateAlphabet)
        {
            numberAnimator1.SetBool("wrong", false);
            if (numberAnimator2 != null)
            {
                numberAnimator2.SetBool("wrong", false);
            }
        }
    }

    /// <summary>
    /// Method to destroy prefab alphabet and background.
    /// </summary>
    public void alphabet_Touch(string alphabetName)
    {
        // The UI colour changes on every tap, right or wrong, using a random argument from 1 to
        // 17, since the integer upper bound is exclusive.
        GameManager.instance.ChangeUIColor(Random.Range(1, 18));
        //Check for the alphabet name; once answered, it counts no more until the next number shows
        if (string.Equals(alphabetName, charName) && currentObject != null)
        {
            //Spawn blast particle at alphabet position
            Instantiate(blastParticle, spritePosition, Quaternion.identity);

            //Stop all coroutine
            StopAllCoroutines();

            //CancelInvoke
            CancelInvoke();

            //Play alphabet name
            allNumberAudios[numberIndex - 1].Play();

            //Set right sound
            rightWrongAudio.clip = GameManager.instance.GetRightSound();
            rightWrongAudio.pitch = 1.2f;
            // The success sound starts 0.4 seconds late at pitch 1.2, so it follows the spoken
            // number name that was started just above.
            rightWrongAudio.PlayDelayed(0.4f);

            //destroy sprite
            // The shown digits are handed to the old-object fields and destroyed. Destroy
            // takes effect at frame end, and after that currentObject reads as null until the
            // next number spawns.
            oldObject = currentObject;

            if (currentObject1 != null)
            {
                oldObject1 = currentObject1;
            }

            DestroyPrefabObject();

            // assign incorrect count and times played
            incorrectCount = 0;
            timesPlayed = 0;

            // Removes the red highlight from the answered button before the next number can pick a
            // new one.
            StopAnimateButton();

            //Generate new alphabet
            StartCoroutine(GenerateRandomSpriteWithDelay(delayTime));
        }
        else
        {
            // Wrong taps only count while a number is showing. During the delay between numbers,
            // currentObject reads as null and the tap causes nothing beyond the colour change.
            if (currentObject != null)
            {
                // The tapped name is parsed as the number, so "7" shakes allNumberButtons[6].
                Button incorrectButton = allNumberButtons[(int.Parse(alphabetName)-1)];
                //shake button; on the button, so a right answer's StopAllCoroutines lets it finish
                incorrectButton.StartCoroutine(AnimateWrongText(incorrectButton));

                //Set wrong sound
                rightWrongAudio.clip = GameManager.instance.GetWrongSound();
                rightWrongAudio.pitch = 1.2f;
                rightWrongAudio.PlayDelayed(0.01f);

                incorrectCount++;
                // Equality rather than >= means the hint fires once, on the fourth miss; later
                // misses keep counting without triggering it again. StopAnimateButton first clears
                // any earlier highlight.
                if (incorrectCount == 4)
                {
                    // stop animating previous button
                    StopAnimateButton();

                    // start animatin button
                    StartAnimateButton();
                }
            }
           
        }
    }

    /// <summary>
    /// Method ti destroy prefab
    /// </summary>
    private void DestroyPrefabObject()
    {
        // Both checks use Unity's null test, so fields still pointing at digits that were already
        // destroyed are skipped.
        if (oldObject != null)
        {
            //Destroy the object
            Destroy(oldObject);
        }
        if (oldObject1 != null)
        {
            //Destroy the object
            Destroy(oldObject1);
        }
    }
    #endregion UserDefineMethods

    #region CoroutineMethods

    /// <summary>
    /// Method to play alphabet audio
    /// </summary>
    private void PlayAudio()
    {
        touchAudio.Play();
        // The touch sound plays at once, and the number's spoken name follows half a second later
        // from allNumberAudios at numberIndex - 1.
        allNumberAudios[numberIndex-1].PlayDelayed(0.5f);
    }

    /// <summary>
    /// Method to repeat alphabet sound
    /// </summary>
    void RepeatLetter()
    {
        // The prompt and its shake are replayed only while a number is showing, but timesPlayed
        // still counts every call.
        if (currentObject != null)
        {
            StartCoroutine(AnimateAnimator(true));
            PlayAudio();
        }


        timesPlayed++;
        // On the fourth call the matching button is highlighted; later calls pass 4 and do not
        // repeat it.
        if (timesPlayed == 4)
        {
            StartAnimateButton();
        }
    }

    /// <summary>
    /// Method to animate button
    /// </summary>
    private void StartAnimateButton()
    {
        // get button
        selectedButton = allNumberButtons[numberIndex - 1];

        // get animator
        selectedButtonAnimator = selectedButton.GetComponentInChildren<Text>().GetComponent<Animator>();

        // set animator
        if (selectedButtonAnimator != null)
        {
            // The highlight needs an Animator on the button's Text child. Without one, the button
            // gets neither the animation nor the red colour, and StopAnimateButton later finds
            // nothing to undo.
            selectedButtonAnimator.SetBool("wrong", true);

            //highlight button
            selectedButton.GetComponent<Image>().color = Color.red;
        }
    }

    /// <summary>
    /// Method to stop animating button
    /// </summary>
    private void StopAnimateButton()
    {
        // if animation is started, then stop animating text
        if (selectedButtonAnimator != null)
        {
            // Only the most recently selected button is restored to white and has its flag
            // cleared. The fields are kept afterwards, so a later call reapplies the same values.
            selectedButtonAnimator.SetBool("wrong", false);
            selectedButton.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Method to shake button
    /// </summary>
    /// <param name="buttonAnimate">button to animte</param>
    /// <returns></returns>
    IEnumerator AnimateWrongText(Button buttonAnimate)
    {
        // Shakes the label by moving it 2 right, then 4 left, then 2 right, at 0.1-second steps,
        // so it ends exactly where it started.
        RectTransform trans = buttonAnimate.GetComponentInChildren<Text>().GetComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x + 2.0f, trans.anchoredPosition.y);
        yield return new WaitForSeconds(0.1f);
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x - 4.0f, trans.anchoredPosition.y);
        yield return new WaitForSeconds(0.1f);
        trans.anchoredPosition = new Vector2(trans.anchoredPosition.x + 2.0f, trans.anchoredPosition.y);
    }

    #endregion CoroutineMethods
}
