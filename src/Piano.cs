/*
 * Runs the free-play piano. A tap, or a mouse click in the Windows editor, on a child collider
 * plays that collider's sound and makes the matching animal jump while it emits notes. Key clicks
 * arrive through button_OnClick, which highlights and zooms the chosen key and releases a floating
 * note. Start collects colliders, animal animators, white-note animators and key highlight images
 * from fixed child positions, so the order of the scene hierarchy matters. The white notes are
 * switched on one at a time, and every highlight starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Piano : MonoBehaviour {

    private Image[] selectedKeys;
    /// <summary>
    /// The key currently highlighted; it starts at 0, so the first click hides key 0 before showing
    /// the new key.
    /// </summary>
    private int buttonIndex;
    private RuntimePlatform platform;
    private Collider2D[] colliders;
    private Animator[] animators;
    public Transform musicNotePrefab;    

    void Start () {
        colliders = this.GetComponentsInChildren<Collider2D>();
        platform = Application.platform;
        // Update passes a collider index into JumpAnimal, which uses it on this array, so
        // colliders and animators must be listed in the same order.
        animators = this.transform.GetChild(2).GetChild(1).GetComponentsInChildren<Animator>();

        for (int i = 0; i < animators.Length; i++)
        {
            // Integer 1 is the value JumpAnimal restores after a jump; it sets 3 while the jump
            // runs.
            animators[i].SetInteger("index", 1);
        }

        // Passing true includes inactive objects, which SetAnimators then activates one by one.
        Animator[] animatorsWhiteNotes = this.transform.GetChild(0).GetComponentsInChildren<Animator>(true);        
        StartCoroutine(SetAnimators(animatorsWhiteNotes));
        // Highlight images under the parent's second child, inactive ones included, indexed by key
        // number.
        selectedKeys = this.transform.parent.GetChild(1).GetComponentsInChildren<Image>(true);
        Reset();
    }
	
	// Update is called once per frame
	void Update () {

        // Touch input is read only on Android and iPhone, and mouse input only in the Windows
        // editor; other platforms get neither here.
        if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    /* convert the touch position to world */
                    Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                                       
                    // The break stops at the first match, so one tap plays at most one sound and
                    // starts at most one jump.
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        if (colliders[i] == Physics2D.OverlapPoint(touchPos))
                        {                            
                            colliders[i].GetComponent<AudioSource>().Play();
                            StartCoroutine(JumpAnimal(i));
                            break;
                        }
                    }
                }
            }
        }
        else if(platform == RuntimePlatform.WindowsEditor)
        {
            // Uses the same hit test as the touch branch, but only on the frame the mouse button
            // goes down.
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i] == Physics2D.OverlapPoint(touchPos))
                    {
                        colliders[i].GetComponent<AudioSource>().Play();
                        StartCoroutine(JumpAnimal(i));
                        break;
                    }
                }
            }
        }
    }

    public void button_OnClick(int index)
    {
        selectedKeys[buttonIndex].enabled = false;
        buttonIndex = index;
        selectedKeys[buttonIndex].enabled = true;
        // Each call starts a new zoom from scale 1.
        StartCoroutine(ZoomImage(selectedKeys[buttonIndex]));
        GenerateNotePrefab(selectedKeys[buttonIndex].transform.position, 0.75f);
    }

    private void GenerateNotePrefab(Vector3 notePosition, float scale)
    {
        GameObject g = Instantiate(musicNotePrefab.gameObject, new Vector3(notePosition.x, notePosition.y, 0f), Quaternion.identity) as GameObject;
        MusicalNotePrefab musicalNote = g.GetComponent<MusicalNotePrefab>();
        musicalNote.Scale(scale);
        g.transform.parent = this.transform;
        musicalNote.MoveNotePrefab();
        musicalNote.Destroy(1.9f);
    }

    IEnumerator ZoomImage(Image image)
    {
        float increase = 0.01f;
        float zoomScale = 0.1f;
        Vector3 newScale = new Vector3(1, 1, 1);
        // Scale grows by 0.01 every 0.02 s until t passes 0.1, ending at about 1.1.
        for (float t = 0; t <= zoomScale; )
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x += increase;
            newScale.y += increase;
            image.rectTransform.localScale = newScale;
            t += increase;
        }        
    }

    IEnumerator JumpAnimal(int index)
    {
        animators[index].SetInteger("index", 3);
        SpriteRenderer sprite = animators[index].transform.GetComponent<SpriteRenderer>();
        Vector3 currentPosition = sprite.transform.localPosition;
        // Jumps only while local y is below 1.3; otherwise the animator gets 3 and is put straight
        // back to 1. For example, a y of 1.0 rises to 1.22 for five notes spaced 0.4 s apart,
        // about two seconds, and then returns.
        if (currentPosition.y < 1.3f)
        {
            sprite.transform.localPosition = new Vector3(currentPosition.x, currentPosition.y + 0.22f, 1f);

            for (int i = 0; i < 5; i++)
            {
                GenerateNotePrefab(sprite.transform.position, 0.5f);
                yield return new WaitForSeconds(0.4f);
            }
            sprite.transform.localPosition = currentPosition;
        }   
        animators[index].SetInteger("index", 1);
    }

    IEnumerator SetAnimators(Animator[] animatorsWhiteNotes)
    {
        // One white note appears every 0.7 seconds, the first after 0.7 seconds.
        for (int i = 0; i < animatorsWhiteNotes.Length; ++i)
        {
            yield return new WaitForSeconds(0.7f);
            animatorsWhiteNotes[i].transform.gameObject.SetActive(true);
        }
    }

    public void Reset()
    {
        // The null check covers calls made before Start has filled selectedKeys.
        if (selectedKeys != null)
        {
            foreach (Image image in selectedKeys)
            {
                image.enabled = false;
            }
        }
    }
}
