using UnityEngine;

/// <summary>
/// Makes a released bird keep its x position and speed up by 0.6 each 0.3 s after 0.8 s.
/// </summary>
public class BirdSmiling : MonoBehaviour
{
    private MoveObject moveBird;
    // Use this for initialization
    void Start()
    {
        moveBird = GetComponent<MoveObject>();
        moveBird.newPosition.x = transform.position.x;

        InvokeRepeating("Move", 0.8f, 0.3f); // want to gradually speed up core speed

        AudioSource balloonAudio = GetComponent<AudioSource>();
        balloonAudio.PlayDelayed(0.4f);
    }

    void Move()
    {
        moveBird.speed = moveBird.speed + 0.6f;
    }
}
