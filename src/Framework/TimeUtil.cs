/// <summary>
/// Formats seconds as minutes and seconds, dropping fractions, so 3599.9 gives 59:59.
/// </summary>
public static class TimeUtil
{
    /// <summary>
    /// 75 seconds give "01:15".
    /// </summary>
    public static string ToTimeString(float seconds)
    {
        int total = (int)seconds;
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }
}
