using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys the image of its object while Value is on.
/// </summary>
public class GreySpriteToggle : MonoBehaviour
{
    bool value;

    public bool Value
    {
        get { return value; }
        set
        {
            this.value = value;
            var image = GetComponent<Image>();
            if (image)
                image.color = value ? Color.gray : Color.white;
        }
    }

    public static void SetValue(GameObject gameObject, bool value)
    {
        Dorrimex.Util.UtilExtend.GetOrAddComponent<GreySpriteToggle>(gameObject).Value = value;
    }
}
