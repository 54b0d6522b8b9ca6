/*
 * Shows a technology value as an icon on a background, and hides the background object when the
 * value is null.
 */
using Dorrimex.Utility;
using UnityEngine;
using UnityEngine.UI;


public class EquipItemView : GameBehaviour
{
    public Sprite[] bgs;

    public Image icon;

    public Image bg;


    public void SetData(GameConfig.TechnologyValue value)
    {
        bg.gameObject.SetActive(value != null);
        if (value != null)
        {
            // BuffName1 is used 1-based, so a value of 1 selects bgs[0].
            bg.sprite = bgs[value.BuffName1 - 1];
            SpriteConfig.Instance.SetSprite(icon, value);
        }
    }
}
