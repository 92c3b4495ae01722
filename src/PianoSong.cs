/*
 * Teaches a song note by note on the piano. StartSong picks a song, and each step highlights and
 * zooms the key for the current note and places a guide note over it. Piano_onclick advances only
 * when the clicked key matches, letting the guide note float away, and empty entries are rests
 * that are skipped. After the last note the script plays its own AudioSource, sends the train off,
 * lowers the curtain and plays the whole song back through the key sounds. Reset clears the
 * progress and builds a new curtain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PianoSong: MonoBehaviour
{ 
    public GameObject piano;
    public Transform musicNotePrefab;
    public Transform curtainPrefab;
    private GameObject animatedNoteSprite;
    /// <summary>
    /// Index into notes of the note being waited for, which is also the key's index in
    /// selectedKeys.
    /// </summary>
    private int indexNote;
    /// <summary>
    /// Position in song; it equals song.Length once the song is done.
    /// </summary>
    private int indexSong;
    private Image[] selectedKeys;
    private Button[] buttons;
    private AudioSource[] musicNotes = new AudioSource[8];
    /// <summary>
    /// The position in this array is the key index: "c" is 0, "g" is 4 and "c1" is 7.
    /// </summary>
    private string[] notes = new string[] { "c", "d", "e", "f", "g", "a", "b", "c1" };
    private string[] song;
    private Transform curtainPrefabTemp;
    private CurtainMove curtainMove;

    void Start()
    {
        Button[] buttons = piano.GetComponentsInChildren<Button>();

        for (int i = 0; i < buttons.Length; i++)
        {
            // Button order must follow notes, or PlaySong sounds the wrong key for a name.
            musicNotes[i] = buttons[i].GetComponent<AudioSource>();
        }

        selectedKeys = piano.transform.parent.GetChild(1).GetComponentsInChildren<Image>(true);
    }

    public void Reset()
    {
        // Stops playback, zooms and any pending curtain creation from an earlier run.
        StopAllCoroutines();
        if (curtainPrefabTemp != null) Destroy(curtainPrefabTemp.gameObject);
        StartCoroutine(CreateCurtain());        
        indexNote = 0;
        indexSong = 0;
        if (selectedKeys != null)
        {
            foreach (Image image in selectedKeys)
            {
                image.enabled = false;
            }
        }
        song = null;
    }

    IEnumerator CreateCurtain()
    {
        // Unity defers Destroy to the end of the frame, so by the time this wait ends the old
        // curtain is gone.
        yield return new WaitForSeconds(0.05f);
        curtainPrefabTemp = Instantiate(curtainPrefab);
        curtainPrefabTemp.parent = this.transform.parent.GetChild(2);
        // curtainMove is set only here, so the curtain methods rely on this coroutine having
        // completed.
        curtainMove = curtainPrefabTemp.GetComponent<CurtainMove>();        
    }

    public void StartSong(int songNumber)
    {
        StopAllCoroutines();
        // Releases the guide note and key of a song in progress, as PlayNextNote does.
        if (song != null && indexSong < song.Length)
        {
            MoveNotePrefab();
            selectedKeys[indexNote].enabled = false;
        }
        indexSong = 0;
        switch (songNumber)
        { 
            case 1:
                song = new string[]
                 {"c", "c", "d", "c", "f", "e", string.Empty,"c", "c", "d", "c", "g", "f", string.Empty,
                  "c", "c", "c1", "a", "f", "e", "d", string.Empty,"a", "a", "a", "f", "g", "f", string.Empty};
                break;
            case 2:
                song = new string[]
                 {"c", "c", "g", "g", "a", "a", "g", string.Empty,"f", "f", "e", "e","d", "d", "c", string.Empty,
                  "g", "g", "f", "f", "e", "e","d", string.Empty,"g", "g", "f", "f", "e", "e","d", string.Empty,
                  "c", "c", "g", "g", "a", "a", "g", string.Empty,"f", "f", "e", "e","d", "d", "c"};
                break;
            case 3:
                song = new string[]
                {"g", "c1", "c1", "g", "g", "a", "a", "g", "g", "c1", "c1", "d", "d", "e", "c1", string.Empty,
                 "e", "e", "f", "f", "f", "d", "d", "e","e", "e", "c1", "c1", "d", "d", "d", "c1", "b", "g", "a",
                  "b", "c1", "c1", string.Empty,                  
                  "g", "c1", "c1", "g", "g", "a", "a", "g", "g", "c1", "c1", "d", "d", "e", "c1", string.Empty,
                 "e", "e", "f", "f", "f", string.Empty, "d", "d", "e","e", "e", string.Empty, "c1", "c1", "d", "d", "d", string.Empty,
                  "c1", "b", "g", "a","b", "c1", "c1", string.Empty};
                break;
            case 4:
                song = new string[]
                 {"c", "c", "g", "g", "a", "a", "g", string.Empty,"f", "f", "e", "e","d", "d", "c", string.Empty,
                  "g", "g", "f", "f", "e", "e","d", string.Empty,"g", "g", "f", "f", "e", "e","d", string.Empty,
                  "c", "c", "g", "g", "a", "a", "g", string.Empty,"f", "f", "e", "e","d", "d", "c"};
                break;
        }
        // If the first entry is a rest, PlayCurrentNote steps past it at once.
        PlayCurrentNote(song[indexSong]);
    }


    private void PlayCurrentNote(string songNote)
    {
        // IsNullOrEmpty treats the string.Empty entries as rests.
        if (!string.IsNullOrEmpty(songNote))
        {
            indexNote = IndexOfValue(songNote);
            GenerateNotePrefab();
            selectedKeys[indexNote].enabled = true;
            StartCoroutine(ZoomImage(selectedKeys[indexNote]));
        }
        else
        {
            // A rest advances without waiting for a click; consecutive rests chain through
            // PlayCurrentNote and PlayNextNote.
            PlayNextNote();
        }
    }
    
    private void PlayNextNote()
    {
        // Releases the current guide note, which floats up and is destroyed 1.9 s later, before
        // the next note is shown.
        MoveNotePrefab();
        selectedKeys[indexNote].enabled = false;
        indexSong++;
        // Once the last entry has passed, indexSong equals song.Length, and Piano_onclick then
        // treats the song as finished.
        if (indexSong < song.Length)
        {
            PlayCurrentNote(song[indexSong]);
        }
        else
        {
            GetComponent<AudioSource>().Play();
            StartTrain();
            StartCoroutine(PlaySong());
        }
    }

    public void Piano_onclick(int clickedIndex)
    {
        // Clicks are ignored after the song is complete and before any song has started.
        if (song != null && indexSong >= song.Length) return;
        // Only the highlighted key advances the song; a wrong key does nothing.
        if (song != null && clickedIndex == indexNote)
            PlayNextNote();
    }

    private void GenerateNotePrefab()
    {
        Vector3 notePosition = selectedKeys[indexNote].transform.position;
        animatedNoteSprite = Instantiate(musicNotePrefab.gameObject, new Vector3(notePosition.x, notePosition.y, 0f), Quaternion.identity) as GameObject;
        MusicalNotePrefab musicalNote = animatedNoteSprite.GetComponent<MusicalNotePrefab>();
        musicalNote.Scale(0.75f);
        // Unlike the notes in Piano, this one is not moved or destroyed here; MoveNotePrefab does
        // both once the note is answered.
        animatedNoteSprite.transform.parent = piano.transform.parent.GetChild(2).transform;
    }

    private void MoveNotePrefab()
    {
        if (animatedNoteSprite != null){
            MusicalNotePrefab musicalNote = animatedNoteSprite.GetComponent<MusicalNotePrefab>();
            musicalNote.MoveNotePrefab();
            musicalNote.Destroy(1.9f);
        }
    }

    IEnumerator PlaySong()
    {
        int index = 0;
        // After a two-second pause, each note sounds 0.5 s after the previous one and each rest
        // adds 0.3 s, so the first phrase of song 1 (six notes and a rest) takes about 3.3 s.
        yield return new WaitForSeconds(2f);
        foreach (string note in song)
        {
            if (!string.IsNullOrEmpty(note))
            {
                index = IndexOfValue(note);
                musicNotes[index].Play();
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    /// <summary>
    /// Linear search that returns the position of value in notes, or -1 when it is absent.
    /// </summary>
    private int IndexOfValue(string value)
    {
        for(int i= 0; i < notes.Length; i ++)
        {
            if (notes[i] == value) return i;
        }
        return -1;
    }

    IEnumerator ZoomImage(Image image)
    {
        float increase = 0.01f;
        float zoomScale = 0.1f;
        Vector3 newScale = new Vector3(1, 1, 1);
        // Scale grows by 0.01 every 0.02 s until t passes 0.1, ending at about 1.1.
        for (float t = 0; t <= zoomScale;)
        {
            yield return new WaitForSeconds(0.02f);
            newScale.x += increase;
            newScale.y += increase;
            image.rectTransform.localScale = newScale;
            t += increase;
        }
    }

    private void StartTrain()
    {
        // The train is the first MoveObject under the parent's third child; it heads to (-5.2,
        // 0.98, 0) at 3.1 units per second from where it stands.
        MoveObject train = piano.transform.parent.GetChild(2).GetComponentInChildren<MoveObject>();
        train.newPosition = new Vector3(-5.2f, 0.98f, 0);
        train.speed = 3.1f;
        train.StartAgain();
        curtainMoveDown();
    }


    /// <summary>
    /// Both curtain methods act on the curtain made by the most recent CreateCurtain.
    /// </summary>
    public void curtainMoveDown()
    {
        curtainMove.MoveDown();
    }

    public void curtainMoveUp()
    {
        curtainMove.MoveUp();
    }
}
