/*
 * Every metersIntervalToChangeSpeed meters of travel, raises the stored and current ground speed
 * by a fixed step, widens the platform generator's gap range, speeds up the player animation and
 * plays a sound. This stops once the next step would reach maxSpeed.
 */
using UnityEngine;

public class IncreaseGroundVelocity : MonoBehaviour {
    
    public float maxSpeed = 11f;
    public int metersIntervalToChangeSpeed = 100;
    public float increaseDistanceBetween = 1.5f;
    public float increaseGroundVelocity = 1.5f;
    public float increasePlayerAnimationSpeed = 0.12f;

    float metersSinceSpeedChange = 0f;
    public PlatformGenerator platformGenerator;
    public AudioSource SpeedUp;

    public Animator playerAnim; 

    //---functions

    void Update()
    {
        UpdateMeters();
    }

    void UpdateMeters()
    {
        metersSinceSpeedChange += GameSettings.groundVelocity / 2f * Time.deltaTime;    // 2f foi um valor tirado do rabo

        // The next speed is rounded to one decimal before the comparison: from 6.5 in steps of 1.5
        // it goes to 8.0 and 9.5, then stops because 11.0 is not below 11.
        if (metersSinceSpeedChange > metersIntervalToChangeSpeed && (Mathf.Round((GameSettings.storedGroundVelocity + increaseGroundVelocity) * 10f) / 10f) < maxSpeed)
        {
            GameSettings.storedGroundVelocity += increaseGroundVelocity;

            GameSettings.groundVelocity = GameSettings.storedGroundVelocity;
            metersSinceSpeedChange = 0f;

            platformGenerator.distanceBetweenMin += increaseDistanceBetween;
            platformGenerator.distanceBetweenMax += increaseDistanceBetween;

            Debug.Log(GameSettings.storedGroundVelocity.ToString());
            
            SpeedUp.Play();

            playerAnim.speed += increasePlayerAnimationSpeed;
            
        }

    }
}
