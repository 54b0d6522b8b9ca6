/*
 * Polls the IAP component once a second, starting in Awake, and shows the toogle object only while
 * the gift is open.
 */
using UnityEngine;


public class GiftOpenStateView : GameBehaviour
{
    [Inject]
    IAPComponent IAPComponent { get; set; }

    public GameObject toogle;

    protected override void Awake()
    {
        base.Awake();
        InvokeRepeating("UpdateState", 0f, 1f);
    }

    void UpdateState()
    {
        if (IAPComponent.IsGiftOpen())
        {
            toogle.gameObject.SetActive(true);

        }
        else
        {
            toogle.gameObject.SetActive(false);
        }
    }
}
