namespace GameConfig
{
    /// <summary>
    /// A sign-in day, its id the day.
    /// </summary>
    public class Signin : ConfigRow
    {
        public int Diamonds;
    }

    public class SigninCfg : ConfigTable<Signin>
    {
    }
}
