using System;
using System.Linq;

public static class TypeExtend
{
    /// <summary>
    /// The non-abstract subclasses of type in its assembly.
    /// </summary>
    public static Type[] GetSubTypes(Type type)
    {
        return type.Assembly.GetTypes().Where(t => t.IsSubclassOf(type) && !t.IsAbstract).ToArray();
    }
}
