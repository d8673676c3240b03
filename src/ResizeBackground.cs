using UnityEngine;

/// <summary>
/// Runs in edit mode too, so the background fits the Game view while editing.
/// </summary>
[ExecuteInEditMode]
public class ResizeBackground : MonoBehaviour
{

    void Update()
    {
        // sets background size to cover whole screen
        transform.localScale = new Vector3(Camera.main.aspect * 2.0f * Camera.main.orthographicSize, 2.0f * Camera.main.orthographicSize, 1);
    }
}
