using System;

/// <summary>
/// Marks a property that GameBehaviour fills with the module of its type.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}
