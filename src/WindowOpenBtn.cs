using UnityEngine;
using UnityEngine.UI;
using Dorrimex.Util;

/// <summary>
/// Opens the window of the configured type when clicked, optionally selecting a named child page. A
/// Store button gets no handler, and the AutoMerge window is not opened while that buff is active.
/// </summary>
public class WindowOpenBtn : View
{
    [Inject]
    BuffComponent buffComponent { get; set; }
	public WindowType type;
    public string arg = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        if (type == WindowType.Store)
        {
            return;
        }
        var btn=gameObject.GetOrAddComponent<Button>();
        btn.onClick.AddListener(() => 
        {
			if (buffComponent.HasBuff(BuffType.AutoMerge) 
                && type == WindowType.AutoMerge)
            { return; }
            var window=UIManager.Instance.ShowView(type);
			if (!arg.IsNullOrEmpty())
			{
				// SetChildPanel matches UIPanel's string overload; windows without it ignore the
				// message.
				window.SendMessage("SetChildPanel",arg,SendMessageOptions.DontRequireReceiver);
			}
		});
    }
}
