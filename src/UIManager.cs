/*
 * Owns the window stack. It loads each window prefab by type on first request and reuses it
 * afterwards. The stack's last entry is the current window, canvas sorting orders follow stack
 * position, and a shared click mask sits just below the current window. Main stays at the bottom:
 * opening anything on an empty stack opens Main first, and Main is neither pushed onto a non-empty
 * stack nor closed. Queued actions and TaskQueueManager run only while Main is current and neither
 * a guide nor the link game is active.
 */
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dorrimex.Util;
using UnityEngine.UI;
using Dorrimex.Analysis;
using Dorrimex.UI;
public class UIManager : GameBehaviour
{
    /// <summary>
    /// Instance is set in Awake, so reading it earlier gives null.
    /// </summary>
    public static UIManager Instance;
    [Inject]
    SigninComponent signinComponent { get; set; }

    [Inject]
    RewardComponent rewardComponent { get; set; }

    [Inject]
    StateModel stateModel { get; set; }
    
    [Inject]
    GuideModel GuideModel { get; set; }

    public static WindowType CurrentWindowType { get; private set; }
    public static UIWindow CurrentWindow { get; private set; }

    private List<UIWindow> stack = new List<UIWindow>();
    private List<UIWindow> windows = new List<UIWindow>();

    public Image mask;
    public Canvas UIRoot;
    public Canvas GuideRoot;

    Queue<Action> mainUIActions = new Queue<Action>();

    List<UIController> ctrls = new List<UIController>();

    float ADtimer=0f;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        // Mask clicks go to whichever window is current, so CurrentWindow must be set by then.
        UIEventListener.Get(mask.gameObject).onClick = (a, b) =>
        {
            CurrentWindow.OnClickMask();
        };
        // One component is added for each UIController subclass found.
        CreatAllController();
        CreatGuideView();
        ResetADtimer();
    }

    protected override void Start()
    {
        base.Start();
        // Main opens first so it becomes the bottom of the stack, and the sign-in and
        // offline-reward windows stack above it.
        ShowView(WindowType.Main);
        if (signinComponent.NeedSignin
            && stateModel.Level >= 3)
            ShowView(WindowType.Signin);
        if (rewardComponent.OffLineReward > 0)
            ShowView(WindowType.OffLineReward);
    }

    public void AddActionOnBackMainUI(Action action)
    {
        this.mainUIActions.Enqueue(action);
    }
    void FireAction()
    {
        // Dequeue throws on an empty queue; Update checks Count before calling.
        mainUIActions.Dequeue().Invoke();
    }

    void Update()
    {
        // The queue is drained within one frame while the conditions hold; an action that opens a
        // window stops the drain, and the rest wait for a return to Main.
        while(mainUIActions.Count > 0 && CurrentWindowType == WindowType.Main && !GuideView.IsGuiding && !LinkGameManager.Ins.IsPlaying)
        {
            FireAction();
        }
        
        if (CurrentWindowType == WindowType.Main && !GuideView.IsGuiding && !LinkGameManager.Ins.IsPlaying)
        {
            TaskQueueManager.Instance.Execute();
        }
    }

    void CreatAllController()
    {
        var types = TypeExtend.GetSubTypes(typeof(UIController));
        foreach (var type in types)
        {
            var controller = gameObject.AddComponent(type) as UIController;
            ctrls.Add(controller);
        }
    }

    void CreatGuideView()
    {
        // The guide view is created only when guides are enabled and a prefab is configured.
        if (GameSetting.openGuide && BaseScriptConfig<GuideConfig>.Instance.guideView)
        {
            GameObject.Instantiate(BaseScriptConfig<GuideConfig>.Instance.guideView, GuideRoot.transform);
        }
    }

    public UIWindow ShowView(WindowType type, object arg = null)
    {
        // The windows list caches one instance per type.
        UIWindow window = windows.Find(w => w.Type == type);
        if (window == null)
        {
            // For WindowType.Setting the path is Prefabs/UI/Setting/SettingView.
            GameObject obj = LoadAsset<GameObject>(GetUIPath(type));
            if (obj)
            {
                obj = GameObject.Instantiate(obj, UIRoot.transform);
                window = obj.GetComponent<UIWindow>();
                window.Type = type;
                // The close button's identity was made in Awake, before the type was known.
                if (window.close)
                    window.close.GetComponent<ViewIdentity>().Identity.value = type.ToString();
                windows.Add(window);
            }
        }
        // ViewData is overwritten on every show, and becomes null when no argument is given.
        window.ViewData = arg;
        ShowView(window);

        return window;
    }
    public string GetUIPath(WindowType type)
    {
        return string.Format("Prefabs/UI/{0}/{1}View", type, type);
    }
    public void ShowView(UIWindow window)
    {
        // Reopening the current window only refreshes it. UnLockElement is closed and pushed again
        // instead, so it passes through OnShow anew.
        if (window == CurrentWindow &&
            window.Type != WindowType.UnLockElement)
        {
            window.RefreshView();
            return;
        }
        if (window.Type == WindowType.UnLockElement)
            CloseView(window);
        PushWindow(window);

        this.Dispatch(UIEvent.OnOpenUI, window);
        AnalysisManager.Instance.Event("UI_Interview",
            "Type", window.name);
    }

    void PushWindow(UIWindow window)
    {
        // Main is pushed only onto an empty stack.
        if (stack.Count > 0 &&
            window.Type == WindowType.Main)
            return;
        // The recursive call seeds the stack with Main before this window goes above it.
        if (stack.Count == 0 &&
            window.Type != WindowType.Main)
            ShowView(WindowType.Main);

        // A window already in the stack moves to the top without OnShow or a position reset.
        if (stack.Contains(window))
        {
            stack.Remove(window);
            stack.Add(window);
            SetCurrentWin(window, false);
        }
        else
        {
            stack.Add(window);
            SetCurrentWin(window);
        }
    }

    void SetCurrentWin(UIWindow window, bool isInit = true)
    {
        // Re-activating the current window is a no-op.
        if (window == CurrentWindow)
            return;
        Log("Open View :" + window.name);

        CurrentWindowType = window.Type;
        CurrentWindow = window;
        window.transform.SetAsLastSibling();
        window.gameObject.SetActive(true);
        window.IsShowing = true;
        SortWindowLayer();

        // The mask is ordered 10 below the window, so a window at 300 puts the mask at 290,
        // covering the window at 200 beneath it.
        if (window.mask && window.Type != WindowType.Main)
        {
            mask.gameObject.SetActive(true);
            mask.GetComponent<Canvas>().sortingOrder = window.sortingOrder - 10;
        }
        else
        {
            mask.gameObject.SetActive(false);
        }

        // Only a newly pushed window is reset and gets OnShow, while RefreshView runs on every
        // activation, including when the window above it closes.
        if (isInit)
        {
            window.transform.localPosition = Vector3.zero;
            window.transform.localScale=Vector3.one;
            window.OnShow();
        }
        window.RefreshView();
        this.Dispatch(UIEvent.OnCurrentUIChange, window);

        if (CurrentWindowType == WindowType.Main)
        {
            rewardComponent.ConfirmAllRewards();
        }
    }

    public void SortWindowLayer()
    {
        // The order is index*100 plus the root's order, so with a root at 0 a stack of Main then
        // Setting gets 100 and 200; only windows whose order changed are re-sorted.
        var index = 1;
        foreach (var win in stack)
        {
            int order = index * 100 + UIRoot.sortingOrder;
            if (win.sortingOrder != order)
            {
                win.sortingOrder = order;
                win.SortLayer();
            }
            index++;
        }
    }

    public UIWindow FindWindowInStack(WindowType windowType)
    {
        // The whole stack is scanned and the last match is kept, which is the topmost window of
        // that type.
        UIWindow w = null;
        foreach (var win in stack)
        {
            if (win.Type == windowType)
                w = win;
        }
        return w;
    }

    public void CloseView(WindowType windowType)
    {
        UIWindow w = FindWindowInStack(windowType);
        if (w)
            CloseView(w);
    }

    public void CloseView(UIWindow window)
    {
        // Null, Main and windows not in the stack are ignored.
        if (window == null || window.Type == WindowType.Main)
            return;
        if (stack.Contains(window))
        {
            // OnClose runs while the window is still in the stack.
            window.OnClose();
            stack.Remove(window);

            window.gameObject.SetActive(false);
            window.IsShowing = false;

            this.Dispatch(UIEvent.OnCloseUI, window);
            ShowInterstitialAd(window.Type, false);

            // Closing a window that is not current leaves the current one in place; otherwise the
            // new top becomes current without OnShow.
            if (window == CurrentWindow && stack.Count > 0)
            {
                var next = stack[stack.Count - 1];
                SetCurrentWin(next, false);
            }
        }
    }

    public void Back()
    {
        CloseView(CurrentWindow);
    }

    void ShowInterstitialAd(WindowType windowType, bool isOpen)
    {
        // Nothing is shown while no ad is ready, during the cooldown, or during a guide.
        if (!ADManager.Instance.IsInterstitialReady()
            || ADtimer > Time.time
            ||this.GuideModel.IsGuiding)
            return;
        switch (windowType)
        {
            case WindowType.Setting:
                if (!isOpen)
                {
                    AnalysisManager.Instance.Event("InterVideo",
                    "Type", windowType, "State", "Show");
                    // ResetADtimer is handed to ADManager as the callback that restarts the
                    // cooldown.
                    ADManager.Instance.ShowInterstitialAd(windowType.ToString(), ResetADtimer);
                }
                break;
        }
    }

    void ResetADtimer()
    {
        // ADtimer is an absolute time: Time.time 100 with an interval of 60 gives 160. Because
        // Awake calls this too, the first ad comes at least one interval after start.
        ADtimer =Time.time+ Singleton<ConfigManager>.Instance.BasicConfic.InterstitialAdInterval;
        Debug.Log(string.Format( "Reset ad timer {0} !",ADtimer));
    }
}
