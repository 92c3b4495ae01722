/*
 * Rotates the object about the z axis, either continuously by speed degrees each frame or, with
 * singleRotate set, one full turn after a touch or click lands on its own 2D collider. In that
 * mode each Update polls input through OnTouch, which starts the turn and plays a sound. The turn
 * stops and the angle resets once the accumulated angle passes plus or minus 359.9.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour 
{
	private float angle = 0;
    public float speed = 0;
    public bool singleRotate;
    private bool startSingleRotate;
    private RuntimePlatform platform;

	void Start()
	{
        platform = Application.platform;
        startSingleRotate = false;
    }

	void Update()
    {
        if (!singleRotate)
        {
            //for shapes rotate
            angle += speed;
            Quaternion target = Quaternion.AngleAxis(angle, Vector3.forward);

            // Two rotations are never more than 180 degrees apart, so a 200-degree step cap always
            // lands exactly on target.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, target, 200);
        }
        else
        {
            OnTouch();

            //for shapes rotate
            if (startSingleRotate)
            {
                angle += speed;
                Quaternion target = Quaternion.AngleAxis(angle, Vector3.forward);

                // Here the step is capped at 10 degrees per frame, so with a speed above 10 the
                // visible rotation lags behind the angle count.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, target, 10);

                // E.g. speed 5 reaches 360 after 72 frames and ends the turn; a speed of zero
                // never reaches either limit.
                if (speed > 0 && angle >= 359.9)
                {
                    angle = 0;
                    startSingleRotate = false;
                }
                else if (speed < 0 && angle <= -359.9)
                {
                    angle = 0;
                    startSingleRotate = false;
                }
            }
        }
	}

    void OnTouch()
    {
        // Only Android and iPhone read touches and only the Windows editor reads the mouse; on any
        // other platform nothing starts a single turn.
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    Collider2D col = GetComponent<Collider2D>();
                    // OverlapPoint returns a single collider at the point, and the turn starts
                    // only if it is this object's own collider.
                    if (col == Physics2D.OverlapPoint(touchPos))
                    {
                        startSingleRotate = true;
                        PlaySound();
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
                Collider2D col = GetComponent<Collider2D>();
                if (col == Physics2D.OverlapPoint(touchPos))
                {
                    startSingleRotate = true;
                    PlaySound();
                }
            }
        }
    }

    void PlaySound()
    {
        // A sound already playing is not restarted; without a local AudioSource, the shared
        // boingSoundForRotate plays instead.
        AudioSource a = transform.GetComponent<AudioSource>();
        if(a != null)
        {
            if (!a.isPlaying)
            {
                a.Play();
            }
        }
        else
        {
            GameManager.instance.boingSoundForRotate.Play();
        }
    }
}
