/*
 * Loads UI sprites from Resources by filling a configured format with an id or name, then shows or
 * hides the image depending on whether a sprite was found. Each public setter picks one format and
 * one value from its argument. SetElementSprite also runs its callback after loading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sprite paths of the game's pictures, each a format filled with an id or name.
/// </summary>
public class SpriteConfig : BaseScriptConfig<SpriteConfig>
{
    public string elementPath;
    public string technologyPath;
    public string avatarPath;
    public string gemIconPath;
    public string gemTagPath;

    void LoadSprite(Image image, string format, object arg)
    {
        image.sprite = Resources.Load<Sprite>(string.Format(format, arg));
        // A missing sprite hides the image instead of leaving a blank one showing.
        image.enabled = image.sprite != null;
    }

    public void SetElementSprite(int id, Image image, Action callback)
    {
        LoadSprite(image, elementPath, id);
        callback?.Invoke();
    }

    public void SetSprite(Image image, GameConfig.TechnologyValue value)
    {
        LoadSprite(image, technologyPath, value.Icon);
    }

    public void SetAvatarSprite(Image image, int id)
    {
        LoadSprite(image, avatarPath, id);
    }

    public void SetGemTagSprite(Image image, GameConfig.GoodsPrice goods)
    {
        LoadSprite(image, gemTagPath, goods.TagName);
    }

    public void SetGemIconSprite(Image image, GameConfig.GoodsPrice goods)
    {
        LoadSprite(image, gemIconPath, goods.Icon);
    }
}
