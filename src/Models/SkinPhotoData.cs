/// <summary>
/// Wraps a SkinPhoto row as the view data of the SkinPhoto window.
/// </summary>
public class SkinPhotoData
{
    public GameConfig.SkinPhoto Vo;
}
