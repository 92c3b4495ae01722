/*
 * Lets the child pick a song by tapping a wagon. The tap bursts candy, locks every wagon, shows
 * that song's background and sends the whole train off to x = -17. Update watches the train's
 * MoveObject; when it stops, Update starts the song on PianoSong, puts the train back at its
 * starting position and unlocks the wagons. Each wagon's songNumber is 1-based and selects both
 * the song and the songBgs entry.
 */
using UnityEngine;

public class TrainWagons : MonoBehaviour
{
    #region Variables
    GameObject pianoRow;
    RuntimePlatform platform;
    public bool activated;
    public int songNumber;
    public Transform candyBlast;
    GameObject fullTrain;
    Vector3 startingPosition;
    bool trainMoving;
    MoveObject move;

    public Transform[] songBgs;

    #endregion Variables

    #region MonoBehaviour Methods
	// Use this for initialization
	void Start () {
        // Relies on a fixed hierarchy: the train is two levels up, and the piano row is the first
        // child of the object four levels up.
        pianoRow = transform.parent.parent.parent.parent.GetChild(0).gameObject;
        fullTrain = transform.parent.parent.gameObject;
        move = fullTrain.GetComponent<MoveObject>();
        startingPosition = fullTrain.transform.position;
        platform = Application.platform;
        activated = true;
	}

	// Update is called once per frame
	void Update () {
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0 && activated)
            {
                Touch touch = Input.GetTouch(0);


                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);

                    Collider2D col = this.GetComponent<Collider2D>();
                    if (col == Physics2D.OverlapPoint(touchPos))
                    {
                        Wagon_OnClick();
                    }
                }
            }
        }
        else if (platform == RuntimePlatform.WindowsEditor)
        {
            if (activated)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);

                    Collider2D col = this.GetComponent<Collider2D>();
                    if (col == Physics2D.OverlapPoint(touchPos))
                    {
                        Wagon_OnClick();
                    }
                }
            }
        }

        // trainMoving is set only by MoveTrain, so this runs once per tap, on the first frame
        // MoveObject's isMoving reads false.
        if(trainMoving && !move.isMoving)
        {
            pianoRow.GetComponent<PianoSong>().StartSong(songNumber);
            fullTrain.transform.position = startingPosition;
            trainMoving = false;
            ActivateButtons(true);
        }
	}

    #endregion MonoBehaviour Methods

    #region User Define Methods
    
    void Wagon_OnClick()
    {
        Instantiate(candyBlast, this.transform.position, Quaternion.identity);
        // Locking every wagon of the train keeps a second tap from starting another run before the
        // song begins.
        ActivateButtons(false);
        MoveTrain(new Vector3(-17, 0.98f, 0), 4.5f);
        ShowSongBackGround();
    }

    void MoveTrain(Vector3 position, float speed)
    {
        pianoRow.GetComponent<PianoSong>().curtainMoveUp();
        move.newPosition = position;
        move.speed = speed;
        move.StartAgain();
        trainMoving = true;
    }

    void ActivateButtons(bool activate)
    {
        TrainWagons[] wagons = fullTrain.GetComponentsInChildren<TrainWagons>();
        foreach (TrainWagons train in wagons)
        {
            train.activated = activate;
        }
    }

    void ShowSongBackGround()
    {
        for (int i = 0; i < songBgs.Length; i++)
        {
            songBgs[i].gameObject.SetActive(false);
        }
        // With songNumber 3, songBgs[2] is shown after all the others are hidden. A FallingObjects
        // component there is stopped and then started, so its effect begins afresh.
        songBgs[songNumber - 1].gameObject.SetActive(true);
        FallingObjects background = songBgs[songNumber - 1].GetComponent<FallingObjects>();
        if (background != null)
        {
            background.StopFalling();
            background.LetStart();
        }
    }
    #endregion User Define Methods
}
