using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The ids of the saved skin photos.
/// </summary>
public class SkinPhotoComponent : Module
{
    public List<int> photos = new List<int>();

    public SkinPhotoData[] GetPhotos()
    {
        var config = ConfigManager.Instance.GetConfig<GameConfig.SkinPhotoCfg>();
        return photos.Select(id => new SkinPhotoData { Vo = config[id] }).ToArray();
    }
}
