/*
 * Scrolls the renderer's main texture sideways by adding xSpeed times the step time to an offset
 * on each physics step, and resets that offset to zero when disabled.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float xSpeed;

    private Vector2 offset;
    private Renderer meshRenderer;

    private void Start()
    {
        meshRenderer = GetComponent<Renderer>();
    }

    private void FixedUpdate()
    {
        offset += Vector2.right * Time.deltaTime * xSpeed;
        meshRenderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    private void OnDisable()
    {
        meshRenderer.sharedMaterial.SetTextureOffset("_MainTex", Vector2.zero);
    }
}
