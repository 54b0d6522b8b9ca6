using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The SkinPhoto window: shows the photo it is opened with.
/// </summary>
public class SkinPhotoView : UIWindow
{
    public Image image;

    public override void OnShow()
    {
        base.OnShow();
        image.sprite = LoadAsset<Sprite>((ViewData as SkinPhotoData).Vo.spritePath);
    }
}
