/*
 * Shows an avatar config entry as an icon and a name, finding the child Image and Text by name
 * each time a property is read.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopLevelAvatarIcon : GameBehaviour
{
    public Image icon
    {
        get
        {
            return transform.Find("Image").GetComponent<Image>();
        }
    }

    public Text _name
    {
        get
        {
            return transform.Find("Text").GetComponent<Text>();
        }
    }

    public void SetData(GameConfig.AvatarInfo info)
    {
        SpriteConfig.Instance.SetAvatarSprite(icon, info.id);
        TextConfig.SetTextTerm(_name, info.name_Keys, info.Name);
    }
}
