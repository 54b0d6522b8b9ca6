/*
 * Each time the view is enabled, fills the album grid with one AibumItemView per photo from the
 * injected SkinPhotoComponent. It shows the empty label only when there are no photos.
 */
using UnityEngine;
using UnityEngine.UI;


public class AibumView : View
{
    public Transform gird;

    public Text none_lab;

    [Inject]
    SkinPhotoComponent photoComponent { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }

    void UpdateView()
    {
        SkinPhotoData[] photos = photoComponent.GetPhotos();
        gird.UpdateChild(photos.Length, (i, t) => { t.GetComponent<AibumItemView>().SetData(photos[i]); });

        if (photos.Length == 0)
        {
            none_lab.enabled = true;
        }
        else
        {
            none_lab.enabled = false;
        }
    }
}
