using UnityEngine;

/// <summary>
/// Dynamically resize the sprite it is attached to.
/// This code stretches the object in question so that it fills up the whole screen.
/// </summary>
public class AutoStretchSprite : MonoBehaviour
{
    void Start()
    {
        Resize();
    }

    /// <summary>
    /// Scales the sprite so that it exactly covers the orthographic camera view. With
    /// orthographicSize 5 on a 1920x1080 screen, the view is 10 units high and about 17.8 wide.
    /// </summary>
    void Resize()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        // Calculate the real world height of the local screen (in units).
        float worldHeight = Camera.main.orthographicSize * 2;

        // Calculate the real world width by scaling the height by the screen's aspect ratio.
        float worldWidth = worldHeight / Screen.height * Screen.width;

        // Now scale the sprite in question so that it's the size of our screen (extra large)
        transform.localScale = new Vector3(
            worldWidth / sr.sprite.bounds.size.x,
            worldHeight / sr.sprite.bounds.size.y,
            1);
    }
}
