/*
 * Drives the number train scene. Each child collider is a number that, when tapped or reached by
 * the autoplay loop, plays its own sound, raises its matching animated sprite and sheds falling
 * music notes. Start puts every sprite animator in state 1, reveals the white notes one at a time
 * and starts the autoplay. JumpAnimal pairs colliders and animators by index, so the order of
 * colliders under this object must match the order of animators under its third child.
 */
using System;
using System.Collections;
using UnityEngine;

public class TrainNumbers : MonoBehaviour
{
    RuntimePlatform platform;
    Collider2D[] colliders;
    private Animator[] animators;

    public Transform popPrefab;
    public Sprite[] allSprites;
    public Transform musicNotePrefab;
    // Use this for initialization
    void Start()
    {
        colliders = GetComponentsInChildren<Collider2D>();
        platform = Application.platform;

        animators = transform.GetChild(2).GetComponentsInChildren<Animator>();

        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("index", 1);
        }

        // The true argument includes inactive notes, which SetAnimators then switches on one every
        // 0.7 seconds.
        Animator[] allWhiteNotes = this.transform.GetChild(0).GetComponentsInChildren<Animator>(true);
        StartCoroutine(SetAnimators(allWhiteNotes));

        StartCoroutine(AutoPlayNumbers());
    }

    // Update is called once per frame
    void Update()
    {
        // Touch input is read on Android and iOS, and mouse clicks in the Windows editor; on other
        // platforms taps are not read.
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);


                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);

                    for (int i = 0; i < colliders.Length; i++)
                    {
                        // Physics2D.OverlapPoint returns a single collider at the point, so where
                        // colliders overlap only that one can match, and the loop stops at it.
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
        else if (platform == RuntimePlatform.WindowsEditor)
        {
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

    void GenerateFallPrefab(Vector3 notePosition)
    {
        // One random offset in [-0.2, 0.2] shifts both x and y, so the note starts on a diagonal
        // around the given point.
        float newXaxis = UnityEngine.Random.Range(-0.2f, 0.2f);
        GameObject note = Instantiate(musicNotePrefab.gameObject, new Vector3(notePosition.x + newXaxis, notePosition.y + newXaxis), Quaternion.identity) as GameObject;
        note.transform.parent = transform;

        int randomIndex = UnityEngine.Random.Range(0, allSprites.Length);

        SpriteRenderer image = note.GetComponentInChildren<SpriteRenderer>();
        image.sprite = allSprites[randomIndex];

        MoveObject move = note.GetComponent<MoveObject>();
        newXaxis = UnityEngine.Random.Range(-0.5f, 0.6f);
        // The note heads for y = -0.5 near its start x (offset -0.5 to 0.6) at a random speed,
        // spins at a random rate, and is removed after 1.9 seconds.
        move.newPosition = new Vector3(notePosition.x + newXaxis, -0.5f);
        move.speed = UnityEngine.Random.Range(0.5f, 3.0f);

        RotateObject rotate = note.GetComponent<RotateObject>();
        rotate.speed = UnityEngine.Random.Range(0.7f, 2.5f);

        DestroyParticle destroy = note.GetComponent<DestroyParticle>();
        destroy.destroyTime = 1.9f;

        StartCoroutine(FadeOutImage(image, 0.05f, 0.05f));
    }

    /// <summary>
    /// After 0.1 seconds, lowers alpha by delay once every waitTime. With 0.05 and 0.05 that is
    /// about twenty steps over roughly one second, finishing before the 1.9-second removal. The
    /// colour starts from opaque white, which replaces any tint.
    /// </summary>
    IEnumerator FadeOutImage(SpriteRenderer image, float delay, float waitTime)
    {
        yield return new WaitForSeconds(0.1f);
        Color fadeColor = Color.white;
        fadeColor.a = 1;

        for (float f = 1f; f >= 0; f -= delay)
        {
            yield return new WaitForSeconds(waitTime);
            fadeColor.a -= delay;
            image.color = fadeColor;
        }
    }

    IEnumerator JumpAnimal(int index)
    {
        animators[index].SetInteger("index", 3);
        Transform sprite = animators[index].transform;
        Vector3 currentPosition = sprite.localPosition;
        // Raises the sprite only while it sits below 1.3 local y. A tap while it is already that
        // high skips the lift and the notes, but still sets the state back to 1.
        if (currentPosition.y < 1.3f)
        {
            sprite.localPosition = new Vector3(currentPosition.x, currentPosition.y + 0.22f, 1);
            // Twelve notes 0.1 seconds apart keep the sprite raised about 1.2 seconds before it
            // returns to its saved position.
            for (int i = 0; i < 12; i++)
            {
                GenerateFallPrefab(sprite.position);
                yield return new WaitForSeconds(0.1f);
            }
            sprite.localPosition = currentPosition;
        }

        animators[index].SetInteger("index", 1);
    }

    IEnumerator SetAnimators(Animator[] animatorsWhiteNotes)
    {
        for (int i = 0; i < animatorsWhiteNotes.Length; i++)
        {
            yield return new WaitForSeconds(0.7f);
            animatorsWhiteNotes[i].transform.gameObject.SetActive(true);
        }
    }

    IEnumerator AutoPlayNumbers()
    {
        yield return new WaitForSeconds(1.5f);
        Color[] blastColor = { Color.blue, Color.green, Color.cyan, Color.magenta, Color.yellow, Color.red };
        int index = 0;
        // Every 2 seconds, plays the current number only once its collider's world x is at or left
        // of 2.1. Otherwise the same index is checked again, so the loop waits for that collider
        // to arrive.
        float checkPositionX = 2.1f;
        while (true)
        {
            Vector3 position = colliders[index].transform.position;
            if (position.x <= checkPositionX)
            {
                colliders[index].GetComponent<AudioSource>().Play();

                StartCoroutine(JumpAnimal(index));

                GameObject pop = Instantiate(popPrefab.gameObject, position, Quaternion.identity) as GameObject;

                pop.GetComponent<ParticleSystem>().startColor = blastColor[UnityEngine.Random.Range(0, blastColor.Length)];
                // The index wraps after 10, so the loop cycles through only the first eleven
                // colliders and needs at least eleven of them.
                if (index == 10)
                {
                    index = 0;
                }
                else
                {
                    index++;
                }
            }
            yield return new WaitForSeconds(2.0f);
        }
    }
}
