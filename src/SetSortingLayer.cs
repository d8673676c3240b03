/*
 * Copies the chosen sorting layer name and order onto this object's Renderer whenever it is
 * enabled, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour
{

    public string sortingLayer;
    public int orderInLayer;

    Renderer meshRenderer;

    void OnEnable()
    {
        meshRenderer = GetComponent<Renderer>();
        SetUpSortingLayer();
    }

    void SetUpSortingLayer()
    {
        meshRenderer.sortingLayerName = sortingLayer;
        meshRenderer.sortingOrder = orderInLayer;
    }


}
