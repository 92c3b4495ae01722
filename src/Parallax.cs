/*
 * Scrolls this object each frame by speed times direction and can drag the main camera along with
 * it. With isLooping set it recycles its rendered children to form an endless strip. The leftmost
 * child, once it is left of the camera and IsVisibleFrom reports false, is moved to just after the
 * rightmost one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Parallax : MonoBehaviour {
    public Vector2 speed = new Vector2(10, 10);
    public Vector2 direction = new Vector2(-1, 0);
    public bool isLinkedToCamera = false;
    public bool isLooping = false;
    /// <summary>
    /// Rendered children in left-to-right order; only filled when isLooping is set.
    /// </summary>
    private List<Transform> backgroundPart;

    void Start()
    {
        if (isLooping)
        {
            backgroundPart = new List<Transform>();

            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                Renderer r = child.GetComponent<Renderer>();

                if(r != null)
                {
                    backgroundPart.Add(child);
                }
            }

            // Sorted once here; after this the order is kept only by the recycling step in Update.
            backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();
        }
    }

    void Update () {
        // Componentwise product: the defaults give (-10, 0), which is ten units per second to the
        // left.
        Vector3 movement = new Vector3(speed.x*direction.x, speed.y*direction.y, 0);
        movement *= Time.deltaTime;
        transform.Translate(movement);

        if(isLinkedToCamera)
        {
            Camera.main.transform.Translate(movement);
        }

        if(isLooping)
        {
            Transform firstChild = backgroundPart.FirstOrDefault();

            if(firstChild != null)
            {
                if (firstChild.position.x < Camera.main.transform.position.x)
                {
                    if (!firstChild.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
                    {
                        Transform lastChild = backgroundPart.LastOrDefault();
                        Vector3 lastPosition = lastChild.transform.position;
                        Renderer lastRenderer = lastChild.GetComponent<Renderer>();
                        Vector3 lastSize = lastRenderer.bounds.max - lastRenderer.bounds.min;
                        // If the last child sits at x 20 and is 10 wide, the first child is placed
                        // at x 30 and keeps its y and z; it then moves to the end of the list.
                        firstChild.position = new Vector3(lastPosition.x + lastSize.x, firstChild.position.y, firstChild.position.z);
                        backgroundPart.Remove(firstChild);
                        backgroundPart.Add(firstChild);
                    }
                }
            }
        }
	}
}
