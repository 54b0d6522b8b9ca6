/*
 * Get reuses the object's listener or adds one, so all callers share a single onClick per object.
 * A click with no handler set does nothing, and a handler receives the clicked object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dorrimex.UI
{
    /// <summary>
    /// Forwards pointer clicks on its object to onClick.
    /// </summary>
    public class UIEventListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<GameObject, PointerEventData> onClick;

        public static UIEventListener Get(GameObject gameObject)
        {
            return Dorrimex.Util.UtilExtend.GetOrAddComponent<UIEventListener>(gameObject);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke(gameObject, eventData);
        }
    }
}
