public static class GameSetting
{
    /// <summary>
    /// The guide is off, so no guide view is made.
    /// </summary>
    public static bool openGuide = false;
}
