/*
 * Scrolls a ground piece left at the shared ground speed each physics step and deactivates it once
 * it passes the object named groundDestroyPoint. Each time it is enabled, it may mirror its
 * sprite.
 */
using UnityEngine;

public class MoveGround : MonoBehaviour {

    public bool canFlipX = false;

    float storedY;
    Transform groundDestroyer;
    
    void Start()
    {
        groundDestroyer = GameObject.Find("groundDestroyPoint").transform;
        
    }
    

    void Update()
    {
        if (transform.position.x < groundDestroyer.position.x)
        {
            gameObject.SetActive(false);   
        }
    }



    private void FixedUpdate()
    {
        transform.position += -Vector3.right * GameSettings.groundVelocity * Time.deltaTime;
    }


    private void OnEnable()
    {
        // Random.Range(0, 2) gives 0 or 1, so half the time flipX is toggled from its current
        // value rather than set.
        if(canFlipX)
            if (Random.Range(0, 2) == 0)
            {
                SpriteRenderer temp = GetComponent<SpriteRenderer>();

                if (temp.flipX == true)
                {
                    temp.flipX = false;
                }
                else
                {
                    temp.flipX = true;
                }
            }

    }

}
