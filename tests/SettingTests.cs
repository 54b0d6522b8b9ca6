/*
 * Tests of the settings window and its tabs, audio, language, album, sharing and avatar icon. Each
 * test starts the game through Game.Start and clicks by path. It checks module state, UI
 * components, or console lines captured by swapping Console.Out. Language and audio are static
 * shared state, so tests that change the language set English again before they end.
 */
using System;
using System.IO;
using System.Linq;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AudioManager;
using static I2.Loc.LocalizationManager;

public class SettingTests
{
    const string Set = "panels/SettingView/";

    /// <summary>
    /// Runs the action with console output sent to a StringWriter and returns what it collected.
    /// Game log lines such as "PlayClip ..." are checked this way.
    /// </summary>
    static string Output(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        action();
        Console.SetOut(old);
        return writer + "";
    }

    /// <summary>
    /// Queues an avatar reward and confirms it with the pop-up's normal button.
    /// </summary>
    static void ConfirmAvatar(int id)
    {
        Game.Module<RewardComponent>().AddReward(new RewardData(RewardSource.Share) { type = RewardType.Avatar, value = id });
        Game.Click("RewardConfirmView/normalBtn");
    }

    /// <summary>
    /// Reports child 0 as closed, so the panel has to skip that tab.
    /// </summary>
    class LockedPanel : UIPanel
    {
        protected override bool IsChildOpen(int index) => index != 0;
    }

    [Fact]
    public void TabsSwitchPanels()
    {
        Game.Start();
        Game.Click("OpenSetting");
        var panel = (UIPanel)UIManager.CurrentWindow;
        Assert.True(Game.Find<Toggle>("tabSettingView").isOn);
        // Switching tabs logs the interview event and plays the page sound. The setting page
        // itself is then removed.
        var log = Output(() => Game.Click("tabLanguageView"));
        Assert.Contains("UI_Interview Type=SettingView:LanguageView", log);
        Assert.Contains("PlayClip page", log);
        Assert.Null(Host.Find("panels/SettingView"));
        panel.SetChildPanel("AibumView");
        // An unknown child name is passed as well. The test only needs it not to throw and not to
        // bring LanguageView back.
        panel.SetChildPanel("Nope");
        Assert.Null(Host.Find("panels/LanguageView"));
        panel.SetChildPanel(1);
        Assert.Equal(1, panel.CurrentChildIndex);
    }

    [Fact]
    public void LockedTabIsSkipped()
    {
        Game.Start();
        // The setup callback runs before the first frame and gives the panel two child panels and
        // two toggles. After one frame the first open child, index 1, is selected.
        var panel = Host.Make<LockedPanel>("Locked", null, p =>
        {
            p.panelRoot = new GameObject("panels").transform;
            p.toggleRoot = new GameObject("tabs").transform;
            for (int i = 0; i < 2; i++)
            {
                Host.Make<Image>("panel" + i, p.panelRoot);
                Host.Make<Toggle>("lock" + i, p.toggleRoot);
            }
        });
        Host.Wait(0.1f);
        Assert.Equal(1, panel.CurrentChildIndex);
        panel.SetChildPanel(0);
        // Selecting or clicking the locked tab 0 leaves index 1 in place.
        Game.Click("lock0");
        Assert.Equal(1, panel.CurrentChildIndex);
    }

    [Fact]
    public void SettingsApplyAndLoad()
    {
        var folder = Game.Start();
        var state = Game.Module<StateModel>();
        var bgm = Instance.bgm_audio;
        Game.Click("OpenSetting");
        Assert.Equal("Version " + Application.version, Game.Text(Set + "version"));
        Game.Click(Set + "sound");
        Assert.False(state.clipState.Value);
        // With sound off, clips still play, but at volume 0.
        Assert.Contains("PlayClip merge volume 0", Output(() => PlayClip(Clip.合成)));
        Game.Click(Set + "music");
        Assert.False(state.bgmState.Value || bgm.isPlaying);
        Game.Click(Set + "music");
        Assert.True(bgm.isPlaying);
        // The third music click turns music off again, so the saved state that the restart reads
        // is off.
        Game.Click(Set + "music");
        Assert.Contains("OpenURL: https://feedback.invalid", Output(() => Game.Click(Set + "feedback")));
        Host.Quit();

        Game.Start(folder);
        // After the restart from the same folder, both toggles and the background music come back
        // off from the save.
        Assert.False(Instance.bgm_audio.isPlaying);
        Game.Click("OpenSetting");
        Assert.False(Game.Find<Toggle>(Set + "sound").isOn || Game.Find<Toggle>(Set + "music").isOn);
    }

    [Fact]
    public void AudioPlays()
    {
        Game.Start();
        var bgm = Instance.bgm_audio;
        Assert.True(bgm.isPlaying && bgm.clip.name == "normal");
        var log = Output(() =>
        {
            PlayClip(Clip.合成);
            PlayClip("shelf", 0.5f);
            PlayClip(Clip.暴击);
            PlayClip("nope");
            PlayBGM(BGM.Heart);
        });
        // Clips with a loaded sound log their name and volume. Others, including an enum member
        // and an unknown name, log a "clip :" line.
        foreach (var line in new[] { "PlayClip merge volume 1", "PlayClip shelf volume 0.5", "clip :暴击", "clip :nope", "clip :Heart" })
            Assert.Contains(line, log);
        PlayBGM(BGM.Charm);
        // While paused, PlayBGM("charm") must not start playback. Switching to "normal" plays
        // again with the normal clip.
        Instance.Pause(true);
        PlayBGM("charm");
        Assert.False(bgm.isPlaying);
        PlayBGM("normal");
        Assert.True(bgm.isPlaying && bgm.clip.name == "normal");
    }

    [Fact]
    public void LanguageButtonsSwitch()
    {
        Game.Start();
        CurrentLanguage = "Chinese";
        Game.Click("OpenSetting");
        Game.Click("tabLanguageView");
        // The marker is parented under the button of the current language, so its parent's name
        // shows which one is selected.
        var marker = Game.Find<LanguageView>("panels/LanguageView").select_img.transform;
        Assert.Equal("Chinese", marker.parent.name);
        var log = Output(() => Game.Click("root/English"));
        Assert.Equal(("English", "English"), (CurrentLanguage, marker.parent.name));
        Assert.Contains("FunctionBtn Type=Language Data=English", log);
        Game.Click("root/Chinese");
        // The version label is rebuilt in the current language when the settings tab is shown
        // again.
        Game.Click("tabSettingView");
        Assert.Equal("版本 " + Application.version, Game.Text(Set + "version"));
        // CurrentLanguage is static, so it is reset for later tests.
        CurrentLanguage = "English";
    }

    [Fact]
    public void AlbumOpensPhoto()
    {
        Game.Start();
        Game.Click("OpenSetting");
        Game.Click("tabAibumView");
        Assert.True(Game.Find<Text>("AibumView/none_lab").enabled);
        Game.Module<SkinPhotoComponent>().photos.AddRange(new[] { 2, 1 });
        // The album only rebuilds when its tab is entered again, so the test switches away and
        // back after adding photos.
        Game.Click("tabSettingView");
        Game.Click("tabAibumView");
        Assert.False(Game.Find<Text>("AibumView/none_lab").enabled);
        var items = Host.Find("gird").GetComponentsInChildren<AibumItemView>().Select(i => i.image.sprite.name);
        // Items follow the order of the photos list (2 then 1), not sorted order. Clicking the
        // first opens photo2.
        Assert.Equal(new[] { "photo2", "photo1" }, items);
        Game.Click("gird/photo");
        Assert.Equal("photo2", Game.Find<Image>("SkinPhotoView/image").sprite.name);
    }

    [Fact]
    public void ShareWindowShares()
    {
        var shot = Path.Combine(Game.Start(), "Screenshot.png");
        // Marks the prefab's logo pixel (0,0) red. The rendered share image is expected to hold it
        // at x 576, with x 575 still clear.
        Resources.Load<GameObject>("Prefabs/UI/Share/ShareView").GetComponent<ShareView>().logoTexture.SetPixel(0, 0, Color.red);
        int shared = 0;
        Action listener = () => shared++;
        Singleton<EventManager>.Instance.AddListener(ShareEvent.OnShare, listener.Target, listener.Method);
        var rewards = Game.Module<RewardComponent>().rewards;
        Game.Click("OpenShare");
        var image = (Texture2D)Game.Find<RawImage>("ShareView/rawImage").texture;
        Assert.Equal((Color.red, Color.clear), (image.GetPixel(576, 0), image.GetPixel(575, 0)));
        // With the screenshot file deleted, sharing returns to Main with no reward and no OnShare
        // event.
        File.Delete(shot);
        Game.Click("ShareView/Share");
        Assert.Equal((WindowType.Main, 0, 0), (UIManager.CurrentWindowType, rewards.Count, shared));
        Game.Click("OpenShare");
        // Opening the window again writes the screenshot, and sharing then closes the window and
        // grants one reward of 3 gems.
        Assert.True(File.Exists(shot));
        Game.Click("ShareView/Share");
        Assert.Null(UIManager.Instance.FindWindowInStack(WindowType.Share));
        var reward = Assert.Single(rewards);
        Assert.Equal((RewardType.Dimond, 3, 1), (reward.type, reward.value, shared));
    }

    [Fact]
    public void NewAvatarOffersShare()
    {
        Game.Start();
        // With no installed share clients, a new avatar opens no share window even after the
        // delay.
        ShareSDKManager.Instance.installedClients.Clear();
        ConfirmAvatar(1);
        Host.Wait(1.5f);
        ShareSDKManager.Instance.installedClients.Add(PlatformType.Facebook);
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
        ConfirmAvatar(2);
        Assert.Equal(2, Game.Module<AvatarComponent>().GetCurrentAvatar(1).id);
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
        // With Facebook installed, the share window opens only after the delay, not right after
        // the confirm.
        Host.Wait(1.5f);
        Assert.Equal(WindowType.Share, UIManager.CurrentWindowType);
    }

    [Fact]
    public void AvatarIconShows()
    {
        Game.Start();
        var icon = Host.Make<ShopLevelAvatarIcon>("AvatarIcon", null, i =>
        {
            Host.Make<Image>("Image", i.transform);
            Host.Make<Text>("Text", i.transform);
        });
        var avatars = ConfigManager.Instance.GetConfig<GameConfig.AvatarInfoCfg>();
        CurrentLanguage = "Chinese";
        // The name text is set from the language current at SetData, so it keeps the Chinese text
        // after English is set again.
        icon.SetData(avatars[1]);
        CurrentLanguage = "English";
        Assert.Equal(("1", "厨师"), (icon.icon.sprite.name, icon._name.text));
        icon.SetData(avatars[2]);
        Assert.Equal(("2", "Baker"), (icon.icon.sprite.name, icon._name.text));
    }
}
