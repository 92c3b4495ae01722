/*
 * Drives one spawned music note. On Start it picks a random sprite from GameManager, mirrors it
 * half the time and fades it in. MoveNotePrefab sends its child MoveObject 2.5 units upward and
 * fades the note out once the fade-in has finished, and Destroy removes it after a delay. Spawners
 * call Scale, MoveNotePrefab and Destroy right after Instantiate, which is before Start has run.
 */
using UnityEngine;
using System.Collections;

public class MusicalNotePrefab : MonoBehaviour {

    private SpriteRenderer noteSprite;
    /// <summary>
    /// Set when FadeInImage finishes; FadeOutImage waits on it so the two fades never write the
    /// colour at the same time.
    /// </summary>
    private bool fadedIn;

    void Start () {
        noteSprite = this.GetComponentInChildren<SpriteRenderer>();
        GenerateNotePrefab();
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    private void GenerateNotePrefab()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
        // come up.
        noteSprite.sprite = GameManager.instance.musicalNoteSprites[UnityEngine.Random.Range(0, GameManager.instance.musicalNoteSprites.Length)];
        
        // Yields 0 or 1, so the note is turned 180 degrees about its up axis about half the time.
        if(UnityEngine.Random.Range(0, 2) == 0)
        {
            Transform tr = this.transform;
            tr.RotateAround(tr.position, tr.up, 180f);
        }

        StartCoroutine(FadeInImage(noteSprite));
        this.transform.parent = this.transform;
    }

    public void Scale(float scale)
    {
        this.transform.localScale = new Vector3(scale, scale, 1f);
    }

    public void MoveNotePrefab()
    {
        MoveObject moveObj = this.GetComponentInChildren<MoveObject>();
        Vector3 pos = moveObj.transform.position;
        // The two-argument Vector3 sets z to 0. The target is set before enabling because
        // MoveObject reads newPosition only in Start or StartAgain.
        moveObj.newPosition = new Vector3(pos.x, pos.y + 2.5f);
        moveObj.enabled = true;

        // Needed because this method can run before Start has filled noteSprite.
        if(noteSprite == null)
        {
            noteSprite = this.GetComponentInChildren<SpriteRenderer>();
        }

        StartCoroutine(FadeOutImage(noteSprite, 0.05f, 0.05f));
    }

    public void Destroy(float destroyTime)
    {
        Destroy(this.gameObject, destroyTime);
    }

    IEnumerator FadeOutImage(SpriteRenderer image, float delay, float waitTime)
    {
        // MoveNotePrefab can come before Start begins the fade-in, so the fade-out waits for it.
        while (!fadedIn) yield return null;
        Color fadeColor = Color.white;
        fadeColor.a = 1;
        // Alpha drops by 0.05 every 0.05 s, so the fade-out lasts about one second.
        for(float t = 1; t >= 0 ;)
        {
            yield return new WaitForSeconds(waitTime);
            fadeColor.a -= delay;
            image.color = fadeColor;
            t -= delay;
        }        
    }

    IEnumerator FadeInImage(SpriteRenderer image)
    {
        float delay = 0.1f;
        Color fadeColor = Color.white;
        fadeColor.a = 0;
        // Alpha rises by 0.1 every 0.05 s, so the note reaches full opacity in about half a
        // second.
        for (float t = 0; t <= 1;)
        {
            yield return new WaitForSeconds(0.05f);
            fadeColor.a += delay;
            image.color = fadeColor;
            t += delay;
        }
        fadedIn = true;
    }
}
