/*
 * Toggles this object's music on each click. Starting plays its AudioSource, sets the animator's
 * play flag and spawns a floating music note every 0.8 seconds. Stopping ends that note loop with
 * StopAllCoroutines and clears the flag.
 */
using UnityEngine;
using System.Collections;


public class MusicalGame : MonoBehaviour {
    public GameObject musicNotePrefab;

	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update () {
	}    

    public void OnClick()
    {
        AudioSource audio = GetComponent<AudioSource>();
        Animator animator = GetComponent<Animator>();
        
        // The AudioSource's own playing state decides the toggle, so after a clip has ended by
        // itself the next click starts it again.
        if (audio.isPlaying)
        {
            StopAllCoroutines();
            audio.Stop();
            animator.SetBool("play", false);
        }
        else
        {
            audio.Play();
            animator.SetBool("play", true);
            StartCoroutine(StartMusicalNote());
        }
    }

    IEnumerator StartMusicalNote()
    {
        while (true)
        {
            Vector3 objectPosition = this.transform.position;            
            GenerateNotePrefab(objectPosition);
            yield return new WaitForSeconds(0.8f);
        }
    }

    private void GenerateNotePrefab(Vector3 notePosition)
    {
        // The same offset is added to both x and y, so each note shifts diagonally: 0.2 gives
        // (x+0.2, y+0.2).
        float nextXposition = UnityEngine.Random.Range(-0.3f, 0.3f);
        float scale = UnityEngine.Random.Range(0.4f, 0.7f);

        GameObject g = Instantiate(musicNotePrefab, new Vector3(notePosition.x + nextXposition, notePosition.y + nextXposition, 0f), Quaternion.identity) as GameObject;
        MusicalNotePrefab musicalNote = g.GetComponent<MusicalNotePrefab>();
        musicalNote.Scale(scale);
        g.transform.parent = this.transform;
        // Runs straight after Instantiate, before the note's Start; MusicalNotePrefab handles that
        // order, and Destroy removes the note 1.9 s later.
        musicalNote.MoveNotePrefab();
        musicalNote.Destroy(1.9f);
    }
}
