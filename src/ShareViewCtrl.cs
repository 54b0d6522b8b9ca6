/*
 * Records each avatar as it is added. When the task queue completes with AvatarCtr, it removes the
 * recorded avatars that are now the current avatar of their type. If any were removed, it opens
 * the share window after one second. Nothing happens unless the Facebook client is valid.
 */
using cn.sharesdk.unity3d;
using DG.Tweening;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class ShareViewCtrl : UIController
{
    List<AvatarData> _datas = new List<AvatarData>();

    [Inject]
    AvatarComponent AvatarComponent { get; set; }

    [ListenEventType("TaskQueueComple")]
    private async void OnCurrentUIChange(string id)
    {
        if (!ShareSDKManager.Instance.IsClientValid(PlatformType.Facebook))
            return;

        if (id == "AvatarCtr")
        {
            bool change = false;

            // Walks backward so that RemoveAt does not skip the next item.
            for (int i = _datas.Count - 1; i >= 0; i--)
            {
                var data = _datas[i];
                if (AvatarComponent.GetCurrentAvatar(data.Type) == data)
                {
                    change = true;
                    _datas.RemoveAt(i);
                }
            }
            if (!change)
                return;

            await Task.Delay(1000);
            ShowWindow(WindowType.Share);
        }
    }

    [ListenEventType(AvatarEvent.OnAddAvatar)]
    void OnAddAvatar(AvatarData data)
    {
        _datas.Add(data);
    }
}
