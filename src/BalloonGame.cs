using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Spawns a balloon every 1.2 s, changes the background every 15 s and sends a giraffe across every
/// 15 s. Each balloon is given its sprite, symbol, sound, blast effect and optional bird.
/// </summary>
public class BalloonGame : MonoBehaviour
{
    public Transform balloonPrefab;
    public Sprite[] balloonSprites;
    public Transform[] blastPrefabs;
    public Sprite[] balloonFaces;
    public Transform[] birdPrefabs;
    public GameObject[] Backgrounds;
    public int gametype;

    /// <summary>
    /// Static, so it is shared by every instance. It is reset to 1 in Start and wraps back to 1 at
    /// 13, keeping sorting orders in 1..12.
    /// </summary>
    private static int layerOrder;
    private string charName = string.Empty;
    private Transform balloon;
    private int backGroundNum;
    public GameObject girraffe;

    private float destroyTime = 17f;
    private Button[] buttons;
    /// <summary>
    /// Holds at most 26 entries, one per letter button. More than 26 buttons would overflow it.
    /// </summary>
    private AudioSource[] allAudio = new AudioSource[26];

    // Use this for initialization
    void Start()
    {
        layerOrder = 1;

        // The button panel is expected to be the first child of this object's parent. Button order
        // must match the character index from CreateAlphabetBalloon.
        buttons = transform.parent.GetChild(0).GetComponentsInChildren<Button>();

        for (int i = 0; i < buttons.Length; i++)
        {
            allAudio[i] = buttons[i].GetComponent<AudioSource>();
        }

        InvokeRepeating("GenerateRandomBalloon", 0.3f, 1.2f);
        InvokeRepeating("ChangeBackground", 12f, 15f);
        InvokeRepeating("ShowGirraffe", 5f, 15f);
    }

    //Generate random balloon
    void GenerateRandomBalloon()
    {
        //get spawn position
        float posY = -2.9f;
        Vector3 balloonPosition = new Vector3(Random.Range(-6f, 6.1f), posY);

        //create balloon & set parent
        Transform bl = Instantiate(balloonPrefab, balloonPosition, Quaternion.identity) as Transform;
        bl.transform.parent = this.transform;

        // change balloon color
        balloon = bl.GetChild(0).transform; // child is dynamic balloon
        // The last two sprites always get faces. The last one is also the candy balloon.
        int spriteIndex = Random.Range(0, balloonSprites.Length);
        SpriteRenderer balloonRenderer = balloon.GetComponent<SpriteRenderer>();
        balloonRenderer.sprite = balloonSprites[spriteIndex];
        balloonRenderer.sortingOrder = layerOrder;
        layerOrder++;

        // set balloon type animation
        balloon.GetComponent<Animator>().SetInteger("index", Random.Range(0, 4));

        //balloon movement speed, direction
        MoveObject mo = balloon.GetComponent<MoveObject>();
        mo.newPosition = new Vector3(Random.Range(-4.5f, 5f), 7f);
        mo.speed = Random.Range(0.9f, 2.6f);


        // choose faces or alphabets
        int objChoice = Random.Range(0, 3);
        int charIndex = 0;

        // face ballons
        if ((spriteIndex >= balloonSprites.Length - 2))
        {
            CreateFaceBalloon();
        }
        else
        {
            // if objChoice is 0, create face 
            if (objChoice == (int)Constants.BalloonType.face)
            {
                CreateFaceBalloon();
            }
            else
            {
                // create alphabet, number & music
                charIndex = CreateAlphabetBalloon();

            }
        }

        // The counter advances twice per balloon, so the balloon sprite and its symbol get
        // distinct orders.
        layerOrder++;
        if (layerOrder >= 13)
        {
            layerOrder = 1;
        }

        // pass alphabet name to balloon, if alphabet type
        BalloonTouch balloonTouch = balloon.GetComponent<BalloonTouch>();
        balloonTouch.charName = charName;

        // "00" marks a face balloon. Its charIndex stays 0, so it gets button 0 but no button
        // sound.
        if (!charName.Equals("00"))
        {
            balloonTouch.buttonSound = allAudio[charIndex].clip;
        }
        balloonTouch.alphabetButton = buttons[charIndex];

        // pass balloon color
        balloonTouch.balloonIndex = spriteIndex;


        // last balloon sprite, blast candy balloon
        if (spriteIndex == (balloonSprites.Length - 1))
        {
            // instantiate candy balloon as prefab
            balloonTouch.blastPrefab = blastPrefabs[blastPrefabs.Length - 1];
            balloonTouch.balloonIndex = 0;
        }
        else
        {
            //blast other balloons

            int blastRandom = Random.Range(0, blastPrefabs.Length - 1);
            balloonTouch.blastPrefab = blastPrefabs[blastRandom];
        }


        //if spriteIndex == 10; pass bird prefab for angry balloons
        if (spriteIndex == 10)
        {
            // instantiate angry bird on balloon blast
            balloonTouch.otherPrefab = birdPrefabs[birdPrefabs.Length - 1];
        }
        else if (objChoice == (int)Constants.BalloonType.face && Random.Range(0, 2) == 1)
        {
            // instantiate  bird on balloon blast
            balloonTouch.otherPrefab = birdPrefabs[Random.Range(0, birdPrefabs.Length - 1)];
        }

        // The spawned parent, with the balloon and any bird released from it, is destroyed after
        // 17 s.
        Destroy(bl.gameObject, destroyTime);
    }

    /// <summary>
    /// Creates the alphabet, number and music balloon.
    /// </summary>
    /// <returns>The alphabet balloon.</returns>
    int CreateAlphabetBalloon()
    {
        charName = "00";
        int charIndex = 0;
        SpriteRenderer[] charRenderer = balloon.transform.GetComponentsInChildren<SpriteRenderer>();
        switch (gametype)
        {
            case (int)Constants.BalloonType.alphabet:
                charIndex = Random.Range(0, 26);
                // Renderer 0 is the face child and renderer 1 holds the symbol. The numbers case
                // also uses renderer 2 for a second digit.
                charRenderer[1].sprite = GameManager.instance.AlphabetSprites[charIndex];//set alphabet image on balloon
                charRenderer[1].sortingOrder = layerOrder;

                // set alphabet name for sound
                charName = ((char)(charIndex + 97)).ToString();
                break;

            case (int)Constants.BalloonType.number:
                charIndex = Random.Range(1, 21); //every number does not have 2 digit number sprites
                Sprite[] numberSprite = GameManager.instance.GetNumberSprites(charIndex);
                charRenderer[1].sprite = numberSprite[0];
                charRenderer[1].sortingOrder = layerOrder;

                // second digit for 11,12, etc
                if (numberSprite[1] != null)
                {
                    // Two-digit numbers shrink the first digit and move it left so the second
                    // digit fits beside it.
                    charRenderer[1].transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    charRenderer[1].transform.localPosition = new Vector3(-0.35f, 0.56f, 1f);
                    charRenderer[2].sprite = numberSprite[1];
                    charRenderer[2].sortingOrder = layerOrder;
                }

                // set number name for sound , pronounce properly ten, fourty, etc
                charName = charIndex.ToString();
                charIndex -= 1;
                break;

            case (int)Constants.BalloonType.music:
                charIndex = Random.Range(0, GameManager.instance.musicalNoteSprites.Length);
                charRenderer[1].sprite = GameManager.instance.musicalNoteSprites[charIndex];//set music note symbol image on balloon
                charRenderer[1].sortingOrder = layerOrder;

                // set alphabet name for sound
                charName = "music";
                break;
        }
        return charIndex;
    }

    //create face balloon
    void CreateFaceBalloon()
    {
        int face = Random.Range(0, balloonFaces.Length);

        SpriteRenderer faceRenderer = balloon.transform.GetChild(0).GetComponent<SpriteRenderer>();
        faceRenderer.sprite = balloonFaces[face];
        faceRenderer.sortingOrder = layerOrder;

        // flip randomnly
        if (Random.Range(0, 2) == 0)
        {
            Transform nTransform = faceRenderer.transform;
            nTransform.RotateAround(nTransform.position, nTransform.up, 180f);
        }

        // char name
        charName = "00";
    }

    // change background
    void ChangeBackground()
    {
        // Assumes at least three Backgrounds. Always picks a different one from the current
        // background.
        int bgNum = Random.Range(0, 3);
        while (bgNum == backGroundNum)
            bgNum = Random.Range(0, 3);

        GameObject oldBg = Backgrounds[backGroundNum];
        backGroundNum = bgNum;
        GameObject bgChosen = Backgrounds[backGroundNum];
        StartCoroutine(FadeImage(bgChosen.transform, oldBg));
    }

    /// <summary>
    /// Fades the image in and hides the current background.
    /// </summary>
    /// <param name="image">Image.</param>
    /// <param name="currentBg">Current background.</param>
    IEnumerator FadeImage(Transform image, GameObject currentBg)
    {
        // move current bg to Default layer 
        SpriteRenderer[] allImagesold = currentBg.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer item in allImagesold)
        {
            item.sortingLayerName = Constants.DEFAULT_LAYER;
        }

        // move next bg to balloon layer with visible below balloons
        Color fadeColor = Color.white;
        fadeColor.a = 0f;
        SpriteRenderer[] allImages = image.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer item in allImages)
        {
            item.sortingLayerName = Constants.BALLOON_LAYER;
        }

        // slow fade in for background scene
        float delay = 0.1f;
        // Ten steps of 0.05 s each raise alpha by 0.1, reaching full opacity in about 0.5 s.
        for (float t = 0.0f; t <= 1.0f; t += delay)
        {
            yield return new WaitForSeconds(0.05f);
            fadeColor.a += delay;
            foreach (SpriteRenderer item in allImages)
            {
                item.color = fadeColor;
            }

            image.gameObject.SetActive(true);

        }

        // The old background is hidden only after the new one is opaque, so there is no gap.
        currentBg.SetActive(false);
    }

    // show the girraffe
    void ShowGirraffe()
    {

        int side = Random.Range(0, 2);
        //move right, else move left side
        Transform girraffeObj = Transform.Instantiate(girraffe.transform);
        Vector3 position = girraffeObj.transform.position; // direction is to left
        if (side == 1)
        {
            // The default spawn faces left. Side 1 starts at x = 5 and is mirrored to walk the
            // other way.
            girraffeObj.position = new Vector3(5, position.y);
            girraffeObj.RotateAround(girraffeObj.position, girraffeObj.up, 180f);
        }
        girraffeObj.SetParent(this.transform);
    }

}
