using System.IO;
using Dorrimex.Async;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The start: loads the save before anything else wakes, runs the modules and entities each frame
/// and saves on pause and quit.
/// </summary>
public class GameManager : MonoBehaviour
{
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
    };

    static string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

    StateModel state;

    void Awake()
    {
        ModuleManager.Instance = File.Exists(SavePath)
            ? JsonConvert.DeserializeObject<ModuleManager>(File.ReadAllText(SavePath), settings)
            : new ModuleManager();
        ModuleManager.Instance.Init();
        gameObject.AddComponent<UnityThread>();
    }

    void Start()
    {
        AudioManager.PlayBGM(AudioManager.BGM.Normal);
        state = ModuleManager.Instance.GetModule<StateModel>();
        state.clipState.OnValueChange += (a, b) => ApplySound();
        state.bgmState.OnValueChange += (a, b) => ApplySound();
        ApplySound();
    }

    /// <summary>
    /// Sound off silences the effect clips; music off pauses the background music.
    /// </summary>
    void ApplySound()
    {
        AudioManager.Instance.clipVolume = state.clipState.Value ? 1 : 0;
        AudioManager.Instance.Pause(!state.bgmState.Value);
    }

    void Update()
    {
        ModuleManager.Instance.Update(Time.deltaTime);
        EntityManager.Instance.Update(Time.deltaTime);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    public static void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonConvert.SerializeObject(ModuleManager.Instance, settings));
    }
}
