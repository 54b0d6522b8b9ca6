using System;
using UnityEngine;

/// <summary>
/// A list that keeps only visibleCount rows, filled by setItem for the indices in view.
/// </summary>
public class ScrollLoop : GameBehaviour
{
    public Transform content;
    public int visibleCount = 5;

    int count;
    int first;
    GameObject prefab;
    Action<int, GameObject> setItem;

    public void InitChilds(int count, GameObject prefab, Action<int, GameObject> setItem)
    {
        this.count = count;
        this.prefab = prefab;
        this.setItem = setItem;
    }

    /// <summary>
    /// Scrolls so that the row at index sits in the middle of the view.
    /// </summary>
    public void SetMiddleIndex(int index)
    {
        first = Math.Max(0, Math.Min(index - visibleCount / 2, count - visibleCount));
        UpdateGrid(content, prefab, Math.Min(visibleCount, count), (i, row) => setItem(first + i, row));
    }

    public bool IsInner(int index)
    {
        return index >= first && index < first + Math.Min(visibleCount, count);
    }
}
