/*
 * Shows one sign-in day's number, its diamonds and its state. A click signs in the day that is
 * due, then the row redraws itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One sign-in day; stateObjs holds signed, today and later. Clicking today's row signs in.
/// </summary>
public class SigninItemView : MonoBehaviour, IPointerClickHandler
{
    public Text day_lab;
    public Text diamond_lab;
    public GameObject[] stateObjs;

    int day;
    SigninComponent signin;

    public void SetData(int day, SigninComponent signin)
    {
        this.day = day;
        this.signin = signin;
        day_lab.text = day.ToString();
        var row = ConfigManager.Instance.GetConfig<GameConfig.SigninCfg>()[day];
        diamond_lab.text = row == null ? string.Empty : row.Diamonds.ToString();
        // Example: with 3 days signed, days 1 to 3 show as signed. Day 4 shows as today if there
        // has been no sign-in today; otherwise it shows as later, like every day after it.
        int state = day <= signin.signedDays ? 0 : IsToday() ? 1 : 2;
        for (int i = 0; i < stateObjs.Length; i++)
            stateObjs[i].SetActive(i == state);
    }

    bool IsToday()
    {
        return signin.NeedSignin && day == signin.signedDays + 1;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Before SetData there is no component to sign in with.
        if (signin == null || !IsToday())
            return;
        signin.Signin();
        SetData(day, signin);
    }
}
