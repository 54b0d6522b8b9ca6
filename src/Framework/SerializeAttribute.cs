using System;

/// <summary>
/// Marks a field that Extend.Serialize writes under name; an optional one may be missing on load.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SerializeAttribute : Attribute
{
    public string name;
    public bool optional;

    public SerializeAttribute(string name, bool optional)
    {
        this.name = name;
        this.optional = optional;
    }
}
