using UnityEngine;

/// <summary>
/// Keeps a particle effect drawn above the canvas it sits in, at order offset.
/// </summary>
public class EffectController : MonoBehaviour
{
    public int sortingLayer;
    public int offset = 1;
    public int sortingOrder;

    public void SortOrder()
    {
        var canvas = GetComponentInParent<Canvas>();
        sortingOrder = (canvas ? canvas.sortingOrder : 0) + offset;
    }
}
