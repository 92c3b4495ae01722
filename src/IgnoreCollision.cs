/*
 * Makes 2D physics ignore contacts between this object's collider and ignoreCollisionWith's.
 */
using UnityEngine;

public class IgnoreCollision : MonoBehaviour
{
    public Transform ignoreCollisionWith;

    void Start()
    {
        Physics2D.IgnoreCollision(ignoreCollisionWith.GetComponent<Collider2D>(), GetComponent<Collider2D>());
    }
}
