/*
 * Base for the controllers that UIManager adds to itself; ShowWindow forwards to
 * UIManager.ShowView.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class UIController : GameBehaviour
{
    public UIWindow ShowWindow(WindowType type, object arg = null)
    {
        return UIManager.Instance.ShowView(type, arg);
    }
}
