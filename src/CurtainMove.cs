/*
 * MoveUp enables the second MoveObject on every child and disables the first. MoveDown does the
 * reverse, and both set isMoving on the one they enable.
 */
using UnityEngine;

public class CurtainMove : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void MoveUp()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Each child needs at least two MoveObject components, taken in their order on the
            // object.
            MoveObject[] mt = this.transform.GetChild(i).GetComponents<MoveObject>();
            mt[0].enabled = false;
            mt[1].enabled = true;
            mt[1].isMoving = true;
        }
    }

    public void MoveDown()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            MoveObject[] mt = this.transform.GetChild(i).GetComponents<MoveObject>();
            mt[0].enabled = true;
            mt[1].enabled = false;
            mt[0].isMoving = true;
        }
    }
}
