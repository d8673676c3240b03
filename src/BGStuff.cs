/*
 * Keeps one randomly chosen entry of stuffs active; EndAndSpawn hides it and shows another random
 * one, which may be the same one.
 */
using UnityEngine;

public class BGStuff : MonoBehaviour {

    public int activeStuff;
    public GameObject[] stuffs;
    
    private void Start()
    {

        activeStuff = Random.Range(0, stuffs.Length);
        stuffs[activeStuff].SetActive(true);
        
    }

    public void EndAndSpawn()
    {
        stuffs[activeStuff].SetActive(false);

        activeStuff = Random.Range(0, stuffs.Length);
        stuffs[activeStuff].SetActive(true);

    }
}
