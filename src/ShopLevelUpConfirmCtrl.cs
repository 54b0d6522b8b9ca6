/*
 * Subscribes to shop level-up events with a handler that does nothing.
 */
using UnityEngine;


public class ShopLevelUpConfirmCtrl : UIController
{
    [ListenEventType(ShopEvent.OnShopLevelUp)]
    private void OnShopLevelUp()
    {
    }
}
