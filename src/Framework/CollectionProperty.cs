using System;
using System.Collections.Generic;

/// <summary>
/// A list that tells OnAddItem when an item is added.
/// </summary>
public class CollectionProperty<T>
{
    public List<T> items = new List<T>();

    public event Action<T> OnAddItem;

    public int Count => items.Count;

    public T this[int index] => items[index];

    public void Add(T item)
    {
        items.Add(item);
        OnAddItem?.Invoke(item);
    }
}
