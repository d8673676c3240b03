/*
 * Gives a coin a random spin and push each time it is enabled, and once magnetOn is set, pulls it
 * toward the Player-tagged object every physics step.
 */
using UnityEngine;

public class CoinMagnetParent : MonoBehaviour {

    Transform player;

    public Rigidbody rb;

    public bool magnetOn;
    
    public float velocity, addTorqueRange, addForceRangeX, addForceRangeY;
    

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        
    }

    void FixedUpdate()
    {
        if (magnetOn)
        {
            // velocity is a distance moved per fixed step and is not scaled by time.
            transform.position = Vector3.MoveTowards(transform.position, player.position, velocity);
        }
    }


    void OnDisable()
    {
        //reset everything

        magnetOn = false;
    }

    void OnEnable()
    {
        //add torque and force:

        rb.AddTorque(new Vector3(Random.Range(-addTorqueRange, addTorqueRange), Random.Range(-addTorqueRange, addTorqueRange), Random.Range(-addTorqueRange, addTorqueRange)), ForceMode.Impulse);

        // Y starts at 0, so the push never points down.
        rb.AddForce(new Vector3(Random.Range(-addForceRangeX, addForceRangeX), Random.Range(0f, addForceRangeY), 0f), ForceMode.Impulse);
        
    }

}
