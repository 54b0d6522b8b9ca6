/*
 * Tests of startup, window stacking, queued actions, config loading, saving and entity updates.
 * Each starts the game through Game.Start and inspects singletons such as UIManager, ConfigManager
 * and EntityManager, or captured console output. Some tests quit and start again from the same
 * folder to check what the save file carries over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameConfig;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// A test entity that records names of opened and closed windows through On and counts Update
    /// calls.
    /// </summary>
    class Recorder : IEntity
    {
        public List<string> seen = new List<string>();
        public int updates;

        public void On(UIWindow window) => seen.Add(window.name);

        public void Update(float time) => updates++;
    }

    /// <summary>
    /// Captures console output while the action runs; finally restores the console even if the
    /// action throws.
    /// </summary>
    static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void StartBuildsTheSceneAndStacksSigninAndOfflineRewardOnMain()
    {
        var folder = Game.NewFolder();
        Assert.Contains("Analytics GameLaunch", Output(() => Game.Start(folder)));
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
        // One UIController component is expected on UIManager for each subtype of UIController.
        Assert.Equal(TypeExtend.GetSubTypes(typeof(UIController)).Length, UIManager.Instance.GetComponents<UIController>().Length);
        // At the start level no sign-in window is stacked.
        Assert.Null(UIManager.Instance.FindWindowInStack(WindowType.Signin));

        Game.Module<StateModel>().Level.Value = 3;
        Game.Module<ShopComponent>().AddShelfSlot();
        Game.Module<ShopComponent>().shelfSlots[3].element.Value = new Element { Level = 1 };
        Host.Quit();
        // The back-dated last run time is set after Quit and saved explicitly, so the restart
        // reads it from the file.
        Game.Module<RewardComponent>().lastRunTime = DateTime.Now.AddSeconds(-100);
        GameManager.Save();

        Game.Start(folder);
        Assert.Equal(3, Game.Module<StateModel>().Level.Value);
        Assert.NotNull(UIManager.Instance.FindWindowInStack(WindowType.Signin));
        // After the restart at level 3, sign-in is stacked under the offline reward window, which
        // is current.
        Assert.Equal(WindowType.OffLineReward, UIManager.CurrentWindowType);
    }

    [Fact]
    public void WindowsStackCloseAndDispatch()
    {
        Game.Start();
        var recorder = new Recorder();
        Singleton<EventManager>.Instance.AddListener(UIEvent.OnOpenUI, recorder, typeof(Recorder).GetMethod("On"));
        Singleton<EventManager>.Instance.AddListener(UIEvent.OnCloseUI, recorder, typeof(Recorder).GetMethod("On"));
        var mask = UIManager.Instance.mask.GetComponent<Canvas>();

        Assert.Contains("UI_Interview Type=CharmView", Output(() => Game.Click("OpenCharm")));
        Game.Click("OpenShop");
        // The top window sorts at 300 and the mask just below at 290. After the shop closes, the
        // mask moves to 190, below Charm.
        Assert.Equal(300, UIManager.CurrentWindow.sortingOrder);
        Assert.Equal(290, mask.sortingOrder);
        // Clicking the mask closes the top window only.
        Game.Click("mask");
        Assert.Equal(WindowType.Charm, UIManager.CurrentWindowType);
        Assert.Equal(190, mask.sortingOrder);
        Assert.Equal("Charm", Host.Find("CharmView/close").GetComponent<ViewIdentity>().Identity.value);
        Game.Click("CharmView/close");
        // Back on the main window leaves Main current, and the mask is then hidden.
        UIManager.Instance.Back();
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
        Assert.False(mask.gameObject.activeSelf);
        // Names are recorded in this order: open Charm, open Shop, close Shop, close Charm.
        Assert.Equal(new[] { "CharmView", "ShopView", "ShopView", "CharmView" }, recorder.seen);

        Game.Click("OpenStats");
        // Stats opens the setting panel on its child index 2.
        Assert.Equal(2, ((UIPanel)UIManager.CurrentWindow).CurrentChildIndex);
        Game.Click("SettingView/close");

        Game.Module<BuffComponent>().AddBuff((int)BuffType.AutoMerge);
        Game.Click("OpenAutoMerge");
        // With the auto-merge buff active, opening AutoMerge leaves Main as the current window.
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
    }

    [Fact]
    public void QueuedActionsRunOnlyWhileMainIsCurrent()
    {
        Game.Start();
        var ran = new List<string>();
        Game.Click("OpenCharm");
        UIManager.Instance.AddActionOnBackMainUI(() => ran.Add("action"));
        TaskQueueManager.Instance.Add("task", () => ran.Add("task"));
        Host.Wait(0.2f);
        // While Charm is open, neither the back-to-main action nor the queued task runs. Both run
        // once Main is current again, the action first.
        Assert.Empty(ran);
        Game.Click("CharmView/close");
        Assert.Equal(new[] { "action", "task" }, ran);
    }

    [Fact]
    public void ConfigsLoadFromResources()
    {
        Game.Start();
        // BasicConfic is the same object as row 1 of BasicDateCfg, and a missing row gives null.
        Assert.Same(ConfigManager.Instance.GetConfig<BasicDateCfg>()[1], ConfigManager.Instance.BasicConfic);
        Assert.Equal(10, ConfigManager.Instance.BasicConfic.CharmPrice);
        Assert.Null(ConfigManager.Instance.GetConfig<BasicDateCfg>()[2]);
        // An unregistered config type gives null.
        Assert.Null(ConfigManager.Instance.GetConfig<Config>());
    }

    [Fact]
    public void QuitSavesTheGameAndAFolderWithoutSaveStartsANewOne()
    {
        var folder = Game.Start();
        Game.Module<StateModel>().Diamond.Value = 42;
        // Dragging the slot 0 element onto slot 1 merges it into a level 2 element, which the
        // restart reads back.
        Host.Drag("slot0/pos/ElementItemView", "slot1");
        Host.Quit();
        Assert.Contains("\"Version\"", File.ReadAllText(Path.Combine(folder, "save.json")));

        Game.Start(folder);
        Assert.Equal(42, Game.Module<StateModel>().Diamond.Value);
        Assert.Equal(2, Game.Module<ShopComponent>().tableSlots[1].element.Value.Level);

        // A new folder has no save, so the defaults come back: 0 gems and starting levels 1, 1, 2.
        Game.Start();
        Assert.Equal(0, Game.Module<StateModel>().Diamond.Value);
        Assert.Equal(new[] { 1, 1, 2 }, Game.Module<ShopComponent>().tableSlots.items.Take(3).Select(s => s.element.Value.Level));
    }

    [Fact]
    public void EntityManagerUpdatesAddedEntities()
    {
        Game.Start();
        var entity = new Recorder();
        EntityManager.Instance.AddEntity(entity);
        Host.Wait(0.2f);
        // Two updates are expected during the 0.2 s wait after AddEntity.
        Assert.Equal(2, entity.updates);
    }
}
