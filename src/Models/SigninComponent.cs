using System;

/// <summary>
/// Daily sign-in: each day signed gives that day's diamonds from SigninCfg.
/// </summary>
public class SigninComponent : Module
{
    public int signedDays;
    public DateTime lastSigninTime;

    public bool NeedSignin => lastSigninTime.Date != TimeManager.Now.Date;

    public void Signin()
    {
        if (!NeedSignin)
            return;
        signedDays++;
        lastSigninTime = TimeManager.Now;
        var day = ConfigManager.Instance.GetConfig<GameConfig.SigninCfg>()[signedDays];
        if (day != null)
            ModuleManager.Instance.GetModule<StateModel>().Diamond.Value += day.Diamonds;
    }
}
