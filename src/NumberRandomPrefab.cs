/*
 * Spawns one randomly chosen entry of allPrefabs at that prefab's own position, with no parent.
 */
using UnityEngine;

public class NumberRandomPrefab : MonoBehaviour {
    public Transform[] allPrefabs;
 
    // Use this for initialization
    void Start () {
	
	}
    public void GenerateRandomPreFab()
    {
        int index = UnityEngine.Random.Range(0, allPrefabs.Length);
        Instantiate(allPrefabs[index].gameObject);
    }
}
