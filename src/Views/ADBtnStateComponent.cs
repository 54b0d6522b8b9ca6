using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An ad button showing one child per state; a click passes the refreshed state to onClickBtn.
/// </summary>
public class ADBtnStateComponent : GameBehaviour
{
    public enum BtnState
    {
        Guide,
        Ready,
        NoAD,
    }

    public string eventName;
    public Action<BtnState> onClickBtn;

    protected override void Awake()
    {
        base.Awake();
        Dorrimex.Util.UtilExtend.GetOrAddComponent<Button>(gameObject).onClick.AddListener(() => onClickBtn?.Invoke(RefreshStatus()));
    }

    public BtnState RefreshStatus()
    {
        var state = GuideView.IsGuiding ? BtnState.Guide
            : ADManager.Instance.IsRewardedVideoReady() ? BtnState.Ready : BtnState.NoAD;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(i == (int)state);
        return state;
    }
}
