/*
 * On Awake, asynchronously checks and fixes Firebase dependencies. When they are available, it
 * stores the default FirebaseApp and logs a GameLaunch analytics event with the local time;
 * otherwise it logs an error and app stays null.
 */
using UnityEngine;
using Firebase;

public class FireBaseSDKManager : MonoBehaviour {
    public static FireBaseSDKManager Instance;
    public FirebaseApp app { get; private set; }

    /// <summary>
    /// Because Awake is async void, it returns at the await, so Instance is set at once while app
    /// stays null until the check finishes.
    /// </summary>
    async void Awake() {
        Instance = this;
        Debug.Log("start resolve all Firebase dependencies");

        var status = await FirebaseApp.CheckAndFixDependenciesAsync();
        if (status == DependencyStatus.Available) {
            app = FirebaseApp.DefaultInstance;
            Debug.Log(string.Format("resolve all Firebase dependencies: {0}", status));
            Dorrimex.Analysis.AnalysisManager.Instance.Event("GameLaunch", "LocalTime", TimeManager.Now);
        }
        else {
            Debug.LogError(string.Format("Could not resolve all Firebase dependencies: {0}", status));
        }
    }
}
