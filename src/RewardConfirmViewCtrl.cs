/*
 * Listens for added rewards and sends every type except element, table slot and shelf slot to the
 * reward confirm window. It opens the window when none is showing, and otherwise queues the reward
 * on the open window by sending a SetData message.
 */
using UnityEngine;

public class RewardConfirmViewCtrl : UIController
{
    [Inject]
    RewardComponent RewardComponent { get; set; }

    bool isShowing;

    UIWindow window;

    [ListenEventType(RewardEvent.OnAddReward)]
    public void OnGetReward(RewardData reward)
    {
       
        switch (reward.type)
        {
            case RewardType.Element:
            case RewardType.TableSlot:
            case RewardType.ShelfSlot:
                break;
            default:
                if (window == null ||
                    !window.IsShowing)
                {
                    window = ShowWindow(WindowType.RewardConfirm, reward);
                }
                else
                {
                    window.SendMessage("SetData", reward);
                }
                break;
        }
    }
}
