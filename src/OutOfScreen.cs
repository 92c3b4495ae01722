/*
 * Moves any collider that enters this trigger back inside ±maxWidth and ±maxHeight from
 * GameManager, with z set to 0, except an object named Monkey. For example, (12, 3) with maxWidth
 * 8 becomes (8, 3).
 */
using UnityEngine;

public class OutOfScreen : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D colliderObject)
    {
        Vector3 tempWorld = colliderObject.transform.position;
        float maxWidth = GameManager.instance.maxWidth;
        float maxHeight = GameManager.instance.maxHeight;
        float ClampX = Mathf.Clamp(tempWorld.x, -maxWidth, maxWidth);
        float ClampY = Mathf.Clamp(tempWorld.y, -maxHeight, maxHeight);
        tempWorld = new Vector3(ClampX, ClampY, 0);

        if (!colliderObject.name.Equals("Monkey"))
            colliderObject.transform.position = tempWorld;
    }


}
