/*
 * Shows one skin photo thumbnail. SetData stores the photo and loads its sprite, and a click opens
 * the SkinPhoto window with that photo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AibumItemView : View, IPointerClickHandler
{
    public Image image;

    SkinPhotoData skinPhoto;

    public void OnPointerClick(PointerEventData eventData)
    {
        UIManager.Instance.ShowView(WindowType.SkinPhoto, skinPhoto);
    }

    public void SetData(SkinPhotoData skinPhoto)
    {
        this.skinPhoto = skinPhoto;
        image.sprite = LoadAsset<Sprite>(skinPhoto.Vo.spritePath);
    }
}
