/*
 * Settings panel that binds the sound and music toggles to the StateModel clip and bgm flags. It
 * also opens the URL field for feedback and restores VIP gift purchases through the IAP component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : View
{
    public Toggle sound;

    public Toggle music;

    public Text version;

    public Button feedback;

    [Inject]
    StateModel StateModel { get; set; }

    [Inject]
    IAPComponent IAPComponent { get; set; }

    public string URL;

    protected override void Awake()
    {
        base.Awake();

        sound.onValueChanged.AddListener(SetSound);
        music.onValueChanged.AddListener(SetMusic);
        feedback.onClick.AddListener(FeedBack);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        TextConfig.Instance.SetVersionText(version);

        // Reloads the toggles from the model on each enable. Setting isOn can fire onValueChanged,
        // which writes the same value back to the model.
        sound.isOn = StateModel.clipState.Value;
        music.isOn = StateModel.bgmState.Value;
    }

    void FeedBack()
    {
        Application.OpenURL(URL);
    }

    void SetSound(bool value)
    {
        StateModel.clipState.Value = value;
    }

    void SetMusic(bool value)
    {
        StateModel.bgmState.Value = value;
    }

    public void Restore()
    {
        IAPComponent.RestoreVipGift();
    }
}
