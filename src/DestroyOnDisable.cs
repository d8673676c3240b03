/*
 * Destroys its game object as soon as the object or this component is disabled.
 */
using UnityEngine;

public class DestroyOnDisable : MonoBehaviour {
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
