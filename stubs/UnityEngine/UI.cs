// Stand-in for the Unity engine (UnityEngine): only the members this project calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        Normal = 8,
        Tangent = 16,
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public int sortingLayerID;
        public AdditionalCanvasShaderChannels additionalShaderChannels;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public GameObject pointerEnter;
    }

    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>
        /// Empty in this stub, so nothing is resized. Unity's Image.SetNativeSize sizes the
        /// RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        internal bool Usable => gameObject.activeInHierarchy && enabled && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new();

        /// <summary>
        /// This stub ignores eventData, so any pointer button clicks. Unity's Button reacts only to
        /// the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Usable) onClick.Invoke();
        }

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public ToggleEvent onValueChanged = new();
        [SerializeField]
        bool m_IsOn;
        [SerializeField]
        ToggleGroup m_Group;

        public ToggleGroup group { get => m_Group; set => m_Group = value; }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group is not null)
                {
                    foreach (var other in Engine.objects.SelectMany(g => g.comps).OfType<Toggle>().Where(t => t != this && t.m_Group == m_Group).ToArray())
                        other.isOn = false;
                }
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Usable && !(m_IsOn && m_Group is not null && !m_Group.allowSwitchOff)) isOn = !m_IsOn;
        }

        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }

    public class ScrollRect : UIBehaviour
    {
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public List<Sprite> sprites = new();

        /// <summary>
        /// This stub returns the stored sprite itself, matched by name. Unity's
        /// SpriteAtlas.GetSprite returns a clone of the match.
        /// </summary>
        public Sprite GetSprite(string name) => sprites.FirstOrDefault(s => s != null && s.name == name);
    }
}
