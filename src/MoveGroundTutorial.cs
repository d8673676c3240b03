/*
 * Slides this object left each physics step at GameSettings.groundVelocity.
 */
using UnityEngine;

public class MoveGroundTutorial : MonoBehaviour
{
    private void FixedUpdate()
    {
            transform.position += - Vector3.right * GameSettings.groundVelocity * Time.deltaTime;
    }
}
