/*
 * Forwards Call to the linked BGStuff's EndAndSpawn.
 */
using UnityEngine;

public class BGStuffCall : MonoBehaviour {


    public BGStuff bGStuff;
    
    public void Call()
    {
        bGStuff.EndAndSpawn();
    }
}
