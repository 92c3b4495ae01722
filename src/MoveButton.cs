/*
 * Lets a single touch drag this object around the screen. A touch that begins on its own collider
 * makes its Rigidbody2D kinematic and sets isMoving. Each moved touch then places the object at
 * the touch point, clamped to the GameManager bounds. Ending or cancelling the touch hands the
 * object back to physics.
 */
using UnityEngine;
public class MoveButton : MonoBehaviour {
    public bool isMoving = false;

    void FixedUpdate () {
        
		// Only the first touch is read; any further fingers are ignored.
		if(Input.touchCount > 0)
		 {
		   Touch touch = Input.GetTouch(0);
             Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
		   if(touch.phase == TouchPhase.Began)
		    {
			    /* convert the touch position to world */
                Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
			    Vector2 touchPos = new Vector2(wp.x, wp.y);
			    Collider2D myCollider = GetComponent<Collider2D>();

			    // OverlapPoint returns a single collider at the point, so the drag starts only
			    // when that collider is this object's own.
			    if(myCollider == Physics2D.OverlapPoint(touchPos)) 
               {
                 // Kinematic while dragged, so gravity and collisions do not fight the positions
                 // written by MoveMyObject.
                 rigidBody.isKinematic = true;
                 isMoving = true;
               }
		    }
		   else if(touch.phase == TouchPhase.Ended)
		    {
			    if (isMoving)
                {
                 rigidBody.isKinematic = false;
                 isMoving = false;
                }
		   }
           else if (touch.phase == TouchPhase.Moved)
           {
                if (isMoving)
                 MoveMyObject(touch);
           }
           else if (touch.phase == TouchPhase.Canceled)
           {
               // A cancelled touch ends the drag like a lifted finger.
               if (isMoving)
                rigidBody.isKinematic = false;
               isMoving = false;
           }
        }
        

    }
    void MoveMyObject(Touch touch)
    {
        float maxWidth = GameManager.instance.maxWidth;
        float maxHeight = GameManager.instance.maxHeight;
        Camera cam = GameManager.instance.myCamera;
        Vector2 tempWorld = cam.ScreenToWorldPoint(touch.position);
        Vector3 touchPosition = new Vector3(tempWorld.x, tempWorld.y,0);
        // Keeps the object within ±maxWidth and ±maxHeight: with maxWidth 8, a touch at world x 10
        // puts the object at x 8, and z is forced to 0.
        float ClampX = Mathf.Clamp(touchPosition.x, -maxWidth, maxWidth);
        float ClampY = Mathf.Clamp(touchPosition.y, -maxHeight, maxHeight);
        touchPosition = new Vector3(ClampX, ClampY, 0);
        transform.position = touchPosition;
    }
}
