/*
 * Gives other code a public method that switches this component's own GameObject off.
 */
using UnityEngine;

public class DeactivateSelf : MonoBehaviour
{
    public void SelfDeactivate()
    {
        gameObject.SetActive(false);
    }
}
