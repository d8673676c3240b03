/*
 * Deactivates this object after the upgrades' magnetDuration. Each enable reloads the duration and
 * collider radius and restarts the count. When time runs out, it hides itself and the magnet
 * effect.
 */
using UnityEngine;

public class TimeToSelfDeactivate : MonoBehaviour
{
    public float time; // duracao
    public GameObject magnetEffect;
    public UpgradesData upgradesData;
    public CircleCollider2D col;

    public float timeDelta;

    bool start;

    void OnEnable()
    {
        time = upgradesData.magnetDuration;
        col.radius = upgradesData.magnetRadius;
        timeDelta = 0;
        start = true;
    }

    void OnDisable()
    {
        start = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            timeDelta += Time.deltaTime;
        }


        // A zero duration ends on the first Update, since deltaTime is positive.
        if (timeDelta > time)
        {
            gameObject.SetActive(false);
            magnetEffect.SetActive(false);
        }
            
    }
}
