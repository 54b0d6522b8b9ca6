/*
 * Plays background music on bgm_audio and one-shot effects through AudioSource.PlayClipAtPoint at
 * the main camera's position. Clips load from Resources under AudioClips/clips or AudioClips/bgms,
 * either by file name or by an enum key looked up in AudioConfig's clipNames and bgmNames maps.
 * The static methods do nothing until Awake has set Instance, and a clip that cannot be found is
 * only printed, never thrown. The object survives scene loads, so one manager keeps the music
 * running across scenes.
 */
using UnityEngine;

public class AudioManager : GameBehaviour {
    public AudioSource bgm_audio;
    public AudioSource clip_audio;

    /// <summary>
    /// Passes straight through to bgm_audio.volume, which Unity keeps in the 0 to 1 range.
    /// </summary>
    public float bgmVolume {
        set { this.bgm_audio.volume = value; }
        get { return this.bgm_audio.volume; }
    }

    /// <summary>
    /// The shown code never plays clip_audio; it only supplies the volume that PlayClip multiplies
    /// into each effect.
    /// </summary>
    public float clipVolume {
        set { this.clip_audio.volume = value; }
        get { return this.clip_audio.volume; }
    }

    /// <summary>
    /// Members count up from 0 and act as keys into AudioConfig.clipNames, so a member with no
    /// entry makes GetClip return null.
    /// </summary>
    public enum Clip {
        暴击 = 0,
        下架,
        上架,
        箱子出现,
        开箱子,
        开门,
        垃圾桶,
        时光机,
        合成,
        抽奖,
        引导结束,
        玩家升级,
        获得Buff,
        获得物品,
        获得钻石,
        获得金币,
        会员界面,
        垃圾桶打开,
        按钮,
        切页,
        点击客人,
        小游戏失败,
        小游戏胜利,
        大热卖提示,
        小游戏开始,
        拍照分享,
        漫画音效,
    };

    public enum BGM {
        Normal = 0,
        Charm,
        Heart,
    };

    public static AudioManager Instance;

    // Use this for initialization
    protected override void Awake() {
        base.Awake();
        Instance = this;
        // Kept across scene loads. Any later AudioManager's Awake overwrites Instance.
        DontDestroyOnLoad(this.gameObject);
    }

    protected override void Start() {
        base.Start();
    }

    /// <summary>
    /// Affects only the background track; effects already started by PlayClipAtPoint keep playing.
    /// </summary>
    public void Pause(bool isPause) {
        if (isPause) {
            bgm_audio.Pause();
        }
        else {
            bgm_audio.UnPause();
        }
    }

    public void Play() {
        bgm_audio.Play();
    }

    public void Stop() {
        bgm_audio.Stop();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="clipType"></param>
    /// <param name="volume"></param>
    public static void PlayClip(Clip clipType, float volume = 1) {
        if (!Instance) {
            return;
        }

        AudioClip clip = GetClip(clipType);
        // The final volume is the product of the two values, so volume 0.5 with clipVolume 0.8
        // plays at 0.4. A volume of 0 or less skips playback and prints the same message as a
        // missing clip.
        if (clip && volume > 0) {
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume * Instance.clipVolume);
        }
        else {
            print(string.Format("not find clip :{0} ", clipType));
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="name"></param>
    /// <param name="volume"></param>
    public static void PlayClip(string name, float volume = 1) {
        if (!Instance) {
            return;
        }

        // Trim applies to the whole path, so only trailing spaces of name are removed. For
        // example, " hit " becomes "AudioClips/clips/ hit".
        string url = string.Format("AudioClips/clips/{0}", name);
        AudioClip clip = Resources.Load<AudioClip>(url.Trim());
        if (clip && volume > 0) {
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume * Instance.clipVolume);
        }
        else {
            print(string.Format("not find clip :{0} ", name));
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public static void PlayBGM(string name) {
        if (!Instance) {
            return;
        }

        string url = string.Format("AudioClips/bgms/{0}", name);
        AudioClip clip = Resources.Load<AudioClip>(url.Trim());
        if (clip) {
            // A request for the track already assigned leaves it alone, so asking for the current
            // music again does not restart it.
            if (Instance.bgm_audio.clip != clip) {
                Instance.bgm_audio.clip = clip;
                Instance.bgm_audio.Play();
            }
        }
        else {
            print(string.Format("not find clip :{0} ", name));
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="type"></param>
    public static void PlayBGM(BGM type) {
        if (!Instance) {
            return;
        }

        AudioClip clip = GetBGM(type);
        if (clip) {
            if (Instance.bgm_audio.clip != clip) {
                Instance.bgm_audio.clip = clip;
                Instance.bgm_audio.Play();
            }
        }
        else {
            print(string.Format("not find clip :{0} ", type));
        }
    }

    /// <summary>
    /// 得到音效
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static AudioClip GetClip(Clip type) {
        // Returns null when the enum has no name entry or when Resources finds no clip at the
        // built path.
        if (BaseScriptConfig<AudioConfig>.Instance.clipNames.ContainsKey(type)) {
            string name = BaseScriptConfig<AudioConfig>.Instance.clipNames[type];
            string url = string.Format("AudioClips/clips/{0}", name);

            return Resources.Load<AudioClip>(url.Trim());
        }

        return null;
    }

    /// <summary>
    /// 得到背景音乐
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static AudioClip GetBGM(BGM type) {
        if (BaseScriptConfig<AudioConfig>.Instance.bgmNames.ContainsKey(type)) {
            string name = BaseScriptConfig<AudioConfig>.Instance.bgmNames[type];
            string url = string.Format("AudioClips/bgms/{0}", name);

            return Resources.Load<AudioClip>(url.Trim());
        }

        return null;
    }
}
