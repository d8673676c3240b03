/*
 * Every frame, copies objToFollow's position onto this object and leaves its rotation alone.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform objToFollow;
    private void Update()
    {
        this.transform.position = objToFollow.position;
    }
}
