using UnityEngine;
using UnityEngine.UI;

namespace Dorrimex.UI
{
    /// <summary>
    /// A slider drawn as a filled image; value runs from 0 to 1.
    /// </summary>
    public class SliderGroup : MonoBehaviour
    {
        public Image fill;

        public float value
        {
            get { return fill.fillAmount; }
            set { fill.fillAmount = value; }
        }
    }
}
