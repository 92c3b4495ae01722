// The three sections' parts of the scene (filled in by the section issues).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static void Alphabet(Transform[] canvases)
    {
        gm.firstScreenAlphabet = Prefab("firstScreenAlphabet").transform;
    }

    static void Numbers(Transform[] canvases)
    {
        for (int n = 1; n <= 20; n++)
            Audio(Btn("number" + n, canvases[0], "number " + n, new Vector3(n * 0.8f - 8.4f, -4, 0)).gameObject, NumberNames[n - 1]);
        Btn("btnRandom", canvases[0], "random picture", new Vector3(-6, 3, 0));
        Btn("btnMore", canvases[0], "more", new Vector3(6, 3, 0));
        gm.firstScreenNumber = Prefab("firstScreenNumber").transform;
    }

    static void Piano(Transform[] canvases)
    {
        gm.pianoTrainPrefab = Prefab("pianoTrainPrefab").transform;
    }
}
