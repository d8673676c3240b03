/*
 * Asks the engine to aim for 60 frames per second once this object wakes.
 */
using UnityEngine;

public class SetTargetFrameRate : MonoBehaviour
{
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
