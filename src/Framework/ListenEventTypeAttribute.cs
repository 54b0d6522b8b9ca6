using System;

/// <summary>
/// Marks a method that EventManager calls when the key (an enum value or a string) is dispatched.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class ListenEventTypeAttribute : Attribute
{
    public object key;

    public ListenEventTypeAttribute(object key)
    {
        this.key = key;
    }
}
