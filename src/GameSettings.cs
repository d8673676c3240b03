/*
 * Holds the shared ground speed. Start resets it to 6.5 because static fields keep their values
 * across scene loads, and storedGroundVelocity keeps the speed to restore after the ground is
 * stopped.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

    public static float groundVelocity = 6.5f;
    public static float storedGroundVelocity;
    
    
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        groundVelocity = 6.5f;
        storedGroundVelocity = groundVelocity;

    }

    //------------------Other Functions

    public static void RecoverGroundVelocity()
    {
        groundVelocity = storedGroundVelocity;
    }

}
