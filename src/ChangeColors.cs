using UnityEngine;

/// <summary>
/// Tints the sprite at once, then picks a random colour from the list every repearRate seconds
/// after timeDelay.
/// </summary>
public class ChangeColors : MonoBehaviour
{

    public float repearRate = 15f;
    public float timeDelay = 12f;
    /// <summary>
    /// Channel values are written over 255 to give 0..1 floats.
    /// </summary>
    Color[] colors = { new Color(255f / 255f, 84f / 255f, 0f / 255f, 1f),
                       new Color(105f / 255f, 69f / 255, 15f / 255f, 1),
                       new Color(28f / 255f, 15f / 255f, 68f / 255f, 1f),
                       new Color(141f / 255f, 15f / 255f, 68f / 255f, 1f),
                       new Color(122f / 255f, 15f / 255f, 116f / 255f, 1f)
};


    // Use this for initialization
    void Start()
    {
        PickAColor();
        InvokeRepeating("PickAColor", timeDelay, repearRate);
    }

    //change color of background
    void PickAColor()
    {
        int colorIndex = Random.Range(0, colors.Length);
        GetComponent<SpriteRenderer>().color = colors[colorIndex];
    }
}
/*This script representes game constant which decides number of alphabets, face type etc. */
public class Constants : MonoBehaviour
{
    // all alphabets, number are ordered only for dance game
    public enum AlphabetSprite
    {
        /// <summary>
        /// z deliberately follows j. This order is specific to the dance game.
        /// </summary>
        a, b, c, d, e, f, g, h, i, j, z, k, l, m, n, o, p, q, r, s, t, u, v, w, x, y
    };

    public enum BalloonType
    {
        face, alphabet, number, music, bird, backgroundChange, candy
    };

    public static string RESOURCE_ALPHABETSOUNDS = "AlphabetSounds/";
    public static string RESOURCE_EXPRESSIONS = "ExpressionSounds/";
    public static string BALLOON_NAME = "balloons_";
    public static string BALLOON_LAYER = "BalloonBg";
    public static string DEFAULT_LAYER = "Default";

}
