/*
 * Serialize and Deserialize copy every [Serialize] field, public or not, to and from a
 * SerializationInfo under the attribute's name. On load, a missing optional field keeps its
 * current value, while a missing required field throws. NumberToString shortens large numbers,
 * UpdateChild reuses the children of a transform, and SetTermParam fills a localized term.
 */
using System;
using System.Numerics;
using System.Reflection;
using System.Runtime.Serialization;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static class Extend
{
    static readonly string[] units = { "", "K", "M", "B", "T" };

    static FieldInfo[] SerializedFields(object obj)
    {
        return Array.FindAll(obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
            f => f.IsDefined(typeof(SerializeAttribute)));
    }

    public static void Serialize(object obj, SerializationInfo info)
    {
        foreach (var field in SerializedFields(obj))
            info.AddValue(field.GetCustomAttribute<SerializeAttribute>().name, field.GetValue(obj), field.FieldType);
    }

    public static void Deserialize(object obj, SerializationInfo info)
    {
        foreach (var field in SerializedFields(obj))
        {
            var attribute = field.GetCustomAttribute<SerializeAttribute>();
            try
            {
                field.SetValue(obj, info.GetValue(attribute.name, field.FieldType));
            }
            catch (SerializationException) when (attribute.optional)
            {
            }
        }
    }

    /// <summary>
    /// Short form of a number: 1500 gives "1.5K", 2300000 gives "2.3M".
    /// </summary>
    public static string NumberToString(this BigInteger number)
    {
        int unit = 0;
        decimal value = (decimal)number;
        // Divides by 1000 until the value is below 1000 or reaches T, the last unit. 1234567
        // becomes 1.234567 with unit M, and 5000000000000000 ends as 5000 with unit T.
        while (Math.Abs(value) >= 1000 && unit < units.Length - 1)
        {
            value /= 1000;
            unit++;
        }
        // Above unit 0 the value is floored to one decimal, not rounded, so 1990 shows as 1.9K.
        // Below 1000 the number prints whole.
        return (unit == 0 ? value.ToString("0") : (Math.Floor(value * 10) / 10).ToString("0.#")) + units[unit];
    }

    /// <summary>
    /// Shows count children, copying the first child as the template, and hides the rest.
    /// </summary>
    public static void UpdateChild(this Transform transform, int count, Action<int, Transform> action)
    {
        // Growing copies child 0, so the transform needs at least one child whenever count exceeds
        // childCount.
        while (transform.childCount < count)
            UnityEngine.Object.Instantiate(transform.GetChild(0).gameObject, transform);
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            child.gameObject.SetActive(i < count);
            if (i < count)
                action(i, child);
        }
    }

    /// <summary>
    /// Fills the {[name]} parameter of the term named name, or shows the value alone.
    /// </summary>
    public static void SetTermParam(this Text text, string name, string value)
    {
        var term = LocalizationManager.GetTranslation(name);
        // With the term "Won {[gold]}" and the name gold, the value 500 gives "Won 500".
        text.text = term == null ? value : term.Replace("{[" + name + "]}", value);
    }
}
