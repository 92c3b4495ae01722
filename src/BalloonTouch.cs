/*
 * Handles a tap or click on a spawned balloon. On the first hit it pops the balloon, spawns a
 * tinted blast and any extra prefab, plays a sound, highlights the matching button, and sometimes
 * changes the UI colour. The public fields are set by the code that creates the balloon. Start
 * caches the mover, the audio sources and the platform, and the blasted flag lets a balloon pop
 * only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BalloonTouch : MonoBehaviour
{
    public string charName;
    public int balloonIndex;
    public Transform blastPrefab;
    public Transform otherPrefab;
    public AudioClip buttonSound;
    public Button alphabetButton;

    private MoveObject moveObj;
    private AudioSource[] balloonAudio;
    private bool blasted;
    private RuntimePlatform platform;

    /// <summary>
    /// Indexed by balloonIndex. The eleven entries cover sprite indices 0 to 10.
    /// </summary>
    Color[] blastColor = { Color.white, Color.blue, Color.green, Color.cyan, Color.magenta, Color.red, Color.yellow, Color.yellow, new Color(1f, 0.0f, 0.5f, 1f), Color.red, Color.magenta };

    // Use this for initialization
    void Start()
    {
        moveObj = GetComponent<MoveObject>();
        balloonAudio = GetComponents<AudioSource>();
        blasted = false;
        platform = Application.platform;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Touches are read only on Android and iPhone players, and the mouse only in the Windows
        // editor; on other platforms balloons never react.
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0 && !blasted)
            {
                // go through all the touches
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // test if balloon touched
                    Touch touch = Input.GetTouch(i);
                    // Moved touches count as well, so sliding a finger over a balloon pops it.
                    if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                    {
                        Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                        Vector2 touchPos = new Vector2(wp.x, wp.y);

                        Collider2D myCollider = GetComponent<Collider2D>();
                        // OverlapPoint returns a single collider at the point, and the balloon
                        // pops only when that collider is its own.
                        if (myCollider == Physics2D.OverlapPoint(touchPos))
                        {
                            blasted = true;
                            BalloonBlast(wp);
                            // Once popped, the remaining touches this frame are not checked.
                            break;
                        }
                    }
                }
            }
        }
        else if(platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0) && !blasted)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                Collider2D myCollider = GetComponent<Collider2D>();
                if (myCollider == Physics2D.OverlapPoint(touchPos))
                {
                    blasted = true;
                    BalloonBlast(wp);
                }
            }
        }
    }

    //ballon blast
    void BalloonBlast(Vector3 position)
    {
        // Stops the balloon drifting. The null check lets balloons without a mover still pop.
        if (moveObj != null) moveObj.enabled = false;
        GameObject bp = Instantiate(blastPrefab.gameObject, new Vector3(position.x, position.y, 0f),Quaternion.identity) as GameObject;

        // change blast color
        ParticleSystem blastParticles = bp.GetComponent<ParticleSystem>();

        Color blastChosen = blastColor[balloonIndex];
        // A random alpha from 0.5 to 0.9 makes each blast partly transparent.
        blastChosen.a = Random.Range(0.5f, 0.9f);
        // Particle blasts are tinted through startColor, and sprite-only blasts through the
        // renderer colour.
        if (blastParticles != null)
            bp.GetComponent<ParticleSystem>().startColor = blastChosen; // for fire works
        else
            bp.GetComponent<SpriteRenderer>().color = blastChosen;  // deflate only color

        // The balloon object is hidden, not destroyed, so the delayed sound started here can still
        // play.
        PlayAudio();
        // remove balloon and show blast
        RemoveBalloon();
        // animate alphabet button in alphabet mode
        if (!charName.Equals("00") && !charName.Equals("music"))
            AnimateButton();

        //show other on blast balloon
        if (otherPrefab != null)
        {
            GameObject op = Instantiate(otherPrefab.gameObject, new Vector3(position.x, position.y, 0f), Quaternion.identity) as GameObject;
            // Parented to the balloon's parent, so the extra object is destroyed along with the
            // spawned group.
            op.transform.parent = this.transform.parent;
        }
        // Values 0 to 6 out of 0 to 31 give a 7 in 32 chance, and the value also picks the UI
        // colour.
        int reward = Random.Range(0,32);

        if (reward < 7)
        {
            GameManager.instance.ChangeUIColor(reward);
        }
    }

    /// <summary>
    /// Plays the audio.
    /// </summary>
    void PlayAudio()
    {

        // Face balloons with no extra prefab play the first AudioSource on the balloon; every
        // other balloon plays buttonSound.
        if (charName.Equals("00") && otherPrefab == null)
        {
            // special balloon
            balloonAudio[0].PlayDelayed(0.4f);
        }
        else
        { 
            //add more components to balloon
            AudioSource buttonAudio = this.gameObject.AddComponent<AudioSource>();
            // A new AudioSource is added on each pop. The blasted flag keeps that to one per
            // balloon.
            buttonAudio.clip = buttonSound;
            buttonAudio.volume = 0.8f;
            buttonAudio.pitch = 1.23f;
            buttonAudio.PlayDelayed(0.3f);
        }
    }

    //Deactivate Balloon, show blast
    void RemoveBalloon()
    {
        // Hides the first two children and the balloon's own sprite, while the object and its
        // audio stay alive.
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(1).gameObject.SetActive(false);
        GetComponent<SpriteRenderer>().enabled = false;
    }

    // animate alphabet button
    void AnimateButton()
    {
        // Resets the button image and label to white before the highlight animation plays.
        alphabetButton.GetComponent<Image>().color = Color.white;
        alphabetButton.GetComponentInChildren<Text>().color = Color.white;

        Animator[] allAnimator = alphabetButton.GetComponentsInChildren<Animator>(true);
        // Uses the first Animator found under the button, counting inactive ones too.
        allAnimator[0].SetBool("state", true); // restart ZoomButton anim

        StartCoroutine(AnimateText(allAnimator[0])); // stop all other anims
    }


    /*
     * animate alphbabet when balloon is blasted
     * 
     */
    IEnumerator AnimateText(Animator alphabetAnimator)
    {
        //waitfor sound of alphabet
        yield return new WaitForSeconds(2f);

        // Clears the flag after 2 s, which gives the letter's sound time to play.
        alphabetAnimator.SetBool("state", false);
    }
}
