/*
 * Destroys its game object destroyTime seconds, 2 by default, after starting.
 */
using UnityEngine;

public class DestroyParticle : MonoBehaviour
{
    public float destroyTime = 2f;

    void Start()
    {
        Destroy(this.gameObject, destroyTime);
    }
}
