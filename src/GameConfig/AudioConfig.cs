using System.Collections.Generic;

/// <summary>
/// The clip and music file names of the AudioManager enums.
/// </summary>
public class AudioConfig : BaseScriptConfig<AudioConfig>
{
    public Dictionary<AudioManager.Clip, string> clipNames = new Dictionary<AudioManager.Clip, string>();
    public Dictionary<AudioManager.BGM, string> bgmNames = new Dictionary<AudioManager.BGM, string>();
}
