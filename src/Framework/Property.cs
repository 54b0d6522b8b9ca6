/*
 * The setter compares values with the default equality comparer and fires only on a real change.
 * From 3, setting 3 does nothing, and setting 5 calls the handlers with 3 and 5. The implicit
 * conversion reads the value without firing an event.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A value that tells OnValueChange(old, new) when it changes.
/// </summary>
public class Property<T>
{
    T value;

    public event Action<T, T> OnValueChange;

    public Property() { }

    public Property(T value)
    {
        this.value = value;
    }

    public T Value
    {
        get { return value; }
        set
        {
            if (EqualityComparer<T>.Default.Equals(this.value, value))
                return;
            var old = this.value;
            this.value = value;
            OnValueChange?.Invoke(old, value);
        }
    }

    public static implicit operator T(Property<T> property)
    {
        return property.value;
    }
}
