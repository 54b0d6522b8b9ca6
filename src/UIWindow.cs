/*
 * Base for the windows that UIManager drives. UIManager sets Type, ViewData, sortingOrder and
 * IsShowing, and calls SortLayer, OnShow, RefreshView and OnClose. Close and mask clicks route
 * back to UIManager.CloseView. SortLayer makes the window its own overriding canvas and offsets
 * nested canvases and effects by the window's order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Util;
public class UIWindow : View
{
    public WindowType Type { get; set; }
    public Button close;
    public bool mask;
    public bool close_onclick_mask = true;
    /// <summary>
    /// 当前窗口所在深度
    /// </summary>
    public int sortingOrder { get; set; }
    public bool isShowTopBar = true;
    /// <summary>
    /// Holds each nested canvas's authored sorting order, captured once.
    /// </summary>
    Dictionary<Canvas, int> childs_canvas = new Dictionary<Canvas, int>();

    public System.Action onClose { get; set; }
    public bool IsShowing { get; set; }

    public object ViewData { get; set; }

    protected override void Awake()
    {
        base.Awake();

        if (close)
        {
            // The virtual Close is used, so subclass overrides such as AutoMergeView's run on the
            // button.
            close.onClick.AddListener(Close);
            // Type is not set yet in Awake; ShowView puts it in the identity's value once it is.
            close.gameObject.GetOrAddComponent<ViewIdentity>().Identity 
                = new Identity() { type = typeof(WindowType).Name, value = Type.ToString(), localID = "closeBtn" };
        }
    }

    public void SortLayer()
    {
        // overrideSorting lets the window's canvas ignore its parent's order and use the order
        // UIManager assigns.
        var canvas = gameObject.GetOrAddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingLayerID = UIManager.Instance.UIRoot.sortingLayerID;
        canvas.additionalShaderChannels = UIManager.Instance.UIRoot.additionalShaderChannels; 
        canvas.sortingOrder = sortingOrder;

        gameObject.GetOrAddComponent<GraphicRaycaster>();

        // Nested canvases are captured only on the first call, so canvases added later are not
        // offset.
        if (childs_canvas.Count == 0)
        {
            var childCanvases = GetComponentsInChildren<Canvas>(true);
            foreach (var item in childCanvases)
            {
                if (item == canvas)
                    continue;
                item.overrideSorting = true;
                childs_canvas.Add(item, item.sortingOrder);
                item.sortingLayerID = canvas.sortingLayerID;
            }
        }

        foreach (var item in childs_canvas)
        {
            // Orders are recomputed from the stored values, so a child authored at 5 under a
            // window at 200 gets 205 every time, with no build-up across calls.
            item.Key.sortingOrder = item.Value+ sortingOrder;
        }

        var particlesList = GetComponentsInChildren<EffectController>(true);
        foreach (var particle in particlesList)
        {
            particle.sortingLayer = canvas.sortingLayerID;
            particle.SortOrder();
        }

    }

    public virtual void OnShow()
    {

    }

    public virtual void OnClose()
    {
        // UIManager calls OnClose before removing the window from its stack, so onClose runs then.
        onClose?.Invoke();
    }

    public virtual void RefreshView() { }

    public virtual void Close()
    {
        UIManager.Instance.CloseView(this);
    }

    public virtual void OnClickMask()
    {
        // A mask click closes the window only when close_onclick_mask is set.
        if (close_onclick_mask)
            Close();
    }
}
