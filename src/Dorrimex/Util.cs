/*
 * GetOrAddComponent returns the object's existing component of type T, or adds one when none is
 * present. IsNullOrEmpty lets any string call string.IsNullOrEmpty.
 */
using UnityEngine;

namespace Dorrimex.Util
{
    public static class UtilExtend
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            return component ? component : gameObject.AddComponent<T>();
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}

namespace Dorrimex.Res
{
}

namespace Dorrimex.Utility
{
}
