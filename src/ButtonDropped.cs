/*
 * Snaps a dragged button into this slot when its trigger enters and its name matches the second
 * SpriteRenderer found under the slot. It then stops the button's MoveButton, turns off its
 * collider, makes its body kinematic, resets its position and rotation, and spawns a spark
 * particle.
 */
using UnityEngine;

public class ButtonDropped : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collidedButton)
    {
        // Index 1 skips the first renderer found, which is this object's own when it has one.
        SpriteRenderer mySpriteRenderer = GetComponentsInChildren<SpriteRenderer>()[1];

        if (mySpriteRenderer.gameObject.name == collidedButton.gameObject.name)
        {
            MoveButton m = collidedButton.GetComponent<MoveButton>();
            m.isMoving = false;
            DisablePolyCollider(collidedButton,false);
            // bring back to original place
            collidedButton.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Position is reset relative to the button's parent, but rotation is copied from this
            // slot's world rotation.
            collidedButton.transform.localRotation = this.gameObject.transform.rotation;
            ShowSparkAnimation(collidedButton.transform);
        }
    }

    void DisablePolyCollider(Collider2D button, bool isEnabled)
    {
        Rigidbody2D buttonBody = button.GetComponent<Rigidbody2D>();
        Collider2D buttonCollider = button.GetComponent<Collider2D>();

        // Passing false disables the collider and makes the body kinematic, so physics no longer
        // moves the placed button.
        buttonCollider.enabled = isEnabled;
        buttonBody.isKinematic = !isEnabled;
    }

    void ShowSparkAnimation(Transform objTransform)
    {
        Instantiate(GameManager.instance.sparkParticle, objTransform.position, Quaternion.identity);
    }
}
