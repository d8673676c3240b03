/*
 * Moves this object along x toward -6.26 in step with the player's meters, so it arrives when
 * metersRunned reaches metersToReachAya. While the ground is stopped and the player is alive, it
 * drifts right on its own, and setParameters re-aims the rate from the new spot over the meters
 * left.
 */
using UnityEngine;

public class AyaCapturedScript : MonoBehaviour {
    //---------Vars

    //1-----------Horizontal Movement
    float storedPositionX;
    float finalPosition = -6.26f;
    
    //--
    float increaseDecreaseOwlSpeedX;
    float metersOwlFlew = 0f;

    [HideInInspector]
    public float speedWhenHanging = 2.5f;
    [HideInInspector]
    public int metersToReachAya = 600;
    float metersAtStoredPosition = 0f;

    public PlayerScript playerScript;

    
    //--------Unity Functions
    private void Start()
    {
        storedPositionX = transform.position.x;
        // Units per meter: from x = -12.26 over 600 meters this is 6 / 600 = 0.01, so at 300
        // meters x = -9.26.
        increaseDecreaseOwlSpeedX = (finalPosition - storedPositionX) / metersToReachAya;
    }

    private void FixedUpdate()
    {
        if (GameSettings.groundVelocity < 0.1f && !playerScript.isDead)
        {
            transform.position += Vector3.right * speedWhenHanging * Time.deltaTime;
            metersOwlFlew += speedWhenHanging * Time.deltaTime;
            setParameters();
        }
        else
        {
            if (playerScript.metersRunned < metersToReachAya)
            {
                if (transform.position.x < finalPosition)
                    transform.position = new Vector3(storedPositionX + increaseDecreaseOwlSpeedX * (playerScript.metersRunned - metersAtStoredPosition), transform.position.y, transform.position.z);
            }
        }
    }

    // --------other functions below :)

    void setParameters()
    {
        storedPositionX = transform.position.x;
        // Re-basing on the current x and meters lets the else branch carry on from where the drift
        // stopped.
        increaseDecreaseOwlSpeedX = (finalPosition - storedPositionX) / (metersToReachAya - playerScript.metersRunned);

        metersAtStoredPosition = playerScript.metersRunned;
    }
}
