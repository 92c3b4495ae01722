/*
 * Moves this object toward newPosition at speed units per second, either once, stopping on
 * arrival, or with loop set, back and forth between its start point and newPosition for good. With
 * reverse also set it turns 180 degrees about its up axis at each end. StartAgain restarts a
 * one-way move from wherever the object now stands.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public Vector3 newPosition = new Vector3(0f, 0f, 0f);
    public float speed;
    public bool loop = false;
    public bool reverse = false;
    public bool isMoving = false;
    private Vector3 currentPosition;
    private Vector3 tempLoopPosition;

    /// <summary>
    /// The start point and target are captured here, so newPosition must be set before Start runs
    /// or be passed on later through StartAgain.
    /// </summary>
    void Start () {
        currentPosition = this.transform.position;
        tempLoopPosition = newPosition;
        isMoving = true;
    }
        
    // Update is called once per frame
    void Update () {
        
        if (loop)
        {

            // Vector3 == is Unity's approximate comparison, and MoveTowards lands exactly on the
            // target once it is within one step, so both end points are actually reached.
            if (this.transform.position == newPosition)
            {
                if (reverse)
                {
                    this.transform.RotateAround(transform.position, transform.up, 180f);
                }
                tempLoopPosition = currentPosition;
            }
            else if (this.transform.position == currentPosition)
            {
                if (reverse)
                {
                    this.transform.RotateAround(transform.position, transform.up, 180f);
                }
                tempLoopPosition = newPosition;
            }

            this.transform.position = Vector3.MoveTowards(this.transform.position, tempLoopPosition, speed * Time.deltaTime);
        }
        else if(isMoving)
        {
            // isMoving is only consulted when loop is off; it turns false on arrival and stays so
            // until StartAgain.
            this.transform.position = Vector3.MoveTowards(this.transform.position, tempLoopPosition, speed * Time.deltaTime);

            if (this.transform.position == tempLoopPosition)
            {
                isMoving = false;
            }
        }
    }


    /// <summary>
    /// PianoSong.StartTrain sets newPosition and speed first, then calls this to send the object
    /// from its current spot.
    /// </summary>
    public void StartAgain()
    {
        currentPosition = this.transform.position;
        tempLoopPosition = newPosition;
        isMoving = true;
    }
}
