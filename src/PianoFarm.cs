/*
 * Every two seconds, starting after two, picks one object at random across both arrays. An
 * animateObjects entry has its animator's start flag set for two seconds, and a hiddenObjects
 * entry is shown for two seconds.
 */
using System.Collections;
using UnityEngine;

public class PianoFarm : MonoBehaviour
{    
    public Transform[] hiddenObjects;
    public Transform[] animateObjects;
    private int hiddenCount;
    private int animateCount;

    void Start()
    {
        // The counts are taken only once, so later changes to the arrays are not seen.
        hiddenCount = hiddenObjects.Length;
        animateCount = animateObjects.Length;
        InvokeRepeating("AnimateObject", 2.0f, 2.0f);
    }

    public void AnimateObject()
    {
        int randomItem = UnityEngine.Random.Range(0, hiddenCount + animateCount);

        // With 3 animate and 2 hidden objects, a draw of 0 to 2 animates, 3 shows hiddenObjects[0]
        // and 4 shows hiddenObjects[1].
        if (randomItem > animateCount - 1)
        {
            StartCoroutine(ShowObject(hiddenObjects[randomItem - animateCount]));
        }
        else
        {
            StartCoroutine(Animate(randomItem));
        }
    }

    IEnumerator ShowObject(Transform hidden)
    {
        hidden.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        hidden.gameObject.SetActive(false);
    }

    IEnumerator Animate(int index)
    {
        Animator anim = animateObjects[index].GetComponent<Animator>();
        anim.SetBool("start", true);
        yield return new WaitForSeconds(2f);
        anim.SetBool("start", false);        
    }
}
