/*
 * Tests of the reward, ad and buff features, each driven from the outside. Every test calls
 * Game.Start to build the scene in a fresh or reused data folder. It then sets module fields,
 * clicks windows by path, lets frames run with Host.Wait, and reads module values, UI text or
 * captured console output. Some tests change shared singletons such as the basic config or
 * ADManager's client, and the test project turns off parallel runs.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// An ad client that never has a rewarded video. It is put into ADManager by reflection further
    /// down to reach the no-ad branch.
    /// </summary>
    class NoVideo : ADMobClient
    {
        public override bool IsRewardVideoReady() => false;
    }

    /// <summary>
    /// Path prefix of the reward pop-up, which the tests use to find its buttons and description.
    /// </summary>
    const string R = "RewardConfirmView/";

    static StateModel State => Game.Module<StateModel>();

    /// <summary>
    /// Subscribes through the target-and-method overload of AddListener. For a lambda,
    /// action.Target is its closure object.
    /// </summary>
    static void Listen(object key, Action<object> action)
    {
        EventManager.Instance.AddListener(key, action.Target, action.Method);
    }

    static void Add(RewardType type, int value = 0)
    {
        Game.Module<RewardComponent>().AddReward(new RewardData(RewardSource.Share) { type = type, value = value });
    }

    [Fact]
    public void RewardedVideoCallsBackOnceOnTheFrameLoop()
    {
        // The interval is cut to 1 before the game starts and put back after the clicks. The
        // config object comes from the ConfigManager singleton, so other tests would otherwise see
        // the changed value.
        var basic = ConfigManager.Instance.BasicConfic;
        float interval = basic.InterstitialAdInterval;
        basic.InterstitialAdInterval = 1;
        Game.Start();
        var stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // Waiting one second lets the interval run out, so the first Setting open may show an
        // interstitial.
        Host.Wait(1);
        // Both opens fall within one interval, so the assert below expects exactly one "Show" log
        // line, not two.
        for (int i = 0; i < 2; i++)
        {
            Game.Click("OpenSetting");
            Game.Click("SettingView/close");
        }
        basic.InterstitialAdInterval = interval;
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "InterstitialVideo Type=Setting State=Show"));
        string seen = null;
        int calls = 0;
        // The callback records the log as it stood when the callback ran, so the later Matches
        // checks that Show, Open and Success were all logged before it.
        ADManager.Instance.ShowRewardedVideo("T", () => { calls++; seen = log.ToString(); });
        // The callback is not run inside ShowRewardedVideo; it only fires after the frame wait
        // below.
        Assert.Equal(0, calls);
        Host.Wait(0.3f);
        Console.SetOut(stdout);
        Assert.Equal(1, calls);
        Assert.Matches("Show(.|\n)*Open(.|\n)*Success", seen);
        // The interstitial callback is also deferred to the frame loop, which takes calls from 1
        // to 2.
        ADManager.Instance.ShowInterstitialAd("T", () => calls++);
        Host.Wait(0.1f);
        Assert.Equal(2, calls);

        object message = null;
        Listen(GameEvent.GameMessage, m => message = m);
        // Replaces the private ADClient instance field so that IsRewardVideoReady reports false.
        typeof(ADManager).GetField("ADClient", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ADManager.Instance, new NoVideo());
        ADManager.Instance.ShowRewardedVideo("T", () => calls++);
        Host.Wait(0.1f);
        Assert.Equal(MessageType.NoAd, message);
        // With no video, a NoAd message is sent and the callback is never run, so calls stays at
        // 2.
        Assert.Equal(2, calls);
    }

    [Fact]
    public void RewardPopUpQueuesDoublesAndGrants()
    {
        Game.Start();
        // Two rewards are queued. The pop-up shows the first and keeps the second until the first
        // is confirmed.
        Add(RewardType.Dimond, 3);
        Add(RewardType.Glod, 5);
        Assert.Equal("3 gems", Game.Text(R + "desText"));
        // The free button doubles the shown reward without closing it (3 to 6 gems).
        Game.Click(R + "freeBtn");
        Assert.Equal("6 gems", Game.Text(R + "desText"));
        Game.Click(R + "normalBtn");
        Assert.Equal("5 coins", Game.Text(R + "desText"));
        // Closing the coin reward still grants it; the checks expect 5 coins and the doubled 6
        // gems.
        Game.Click(R + "close");
        Assert.Equal(5, (int)State.TotleMoney.Value);
        Assert.Equal(6, State.Diamond.Value);

        var slots = Game.Module<ShopComponent>().tableSlots;
        Game.Click("OpenCharm");
        Add(RewardType.TableSlot);
        Add(RewardType.Element, 4);
        // While the Charm window is open, new rewards open no pop-up and the slot count stays at
        // 6. The rewards are applied once that window closes.
        Assert.Null(Host.Find("RewardConfirmView"));
        Assert.Equal(6, slots.Count);
        Game.Click("CharmView/close");
        Assert.Equal(7, slots.Count);
        Assert.Equal(4, slots[3].element.Value.Level);
    }

    [Fact]
    public void AutoMergeWindowAddsBuff()
    {
        Game.Start();
        var buff = Game.Module<BuffComponent>();
        int closed = 0;
        Listen(ViewEvent.OnAutoClose, a => closed++);
        void Buy(string button)
        {
            // Buffs are cleared before each purchase, so HasBuff proves that this one click added
            // the buff.
            buff.buffs.Clear();
            Game.Click("OpenAutoMerge");
            Assert.NotNull(Host.Find("AutoMergeView/adBtn/" + (GuideView.IsGuiding ? "Guide" : "Ready")));
            Game.Click("AutoMergeView/" + button);
            Assert.True(buff.HasBuff(BuffType.AutoMerge));
            Assert.Null(Host.Find("AutoMergeView"));
        }
        // 19 gems is one short of the 20 that the successful purchase below uses up, so the click
        // changes nothing.
        State.Diamond.Value = 19;
        Game.Click("OpenAutoMerge");
        Game.Click("AutoMergeView/OnClickDiamondBtn");
        Assert.Equal(19, State.Diamond.Value);
        Assert.False(buff.HasBuff(BuffType.AutoMerge));
        Game.Click("AutoMergeView/close");
        // Closing without buying raises OnAutoClose once.
        Assert.Equal(1, closed);
        State.Diamond.Value = 20;
        Buy("OnClickDiamondBtn");
        Assert.Equal(0, State.Diamond.Value);
        Buy("adBtn");
        // In guide mode the ad button must show its Guide child, not Ready, and buying must still
        // work.
        Game.Module<GuideModel>().IsGuiding = true;
        Buy("adBtn");
    }

    [Fact]
    public void CharmWindowAddsBuffAndShowsTimeLeft()
    {
        Game.Start();
        Game.Click("OpenCharm");
        Game.Click("CharmView/adBtn");
        Game.Module<GuideModel>().IsGuiding = true;
        Game.Click("CharmView/adBtn");
        State.Diamond.Value = 10;
        // 10 gems buys the buff and leaves 0.
        Game.Click("CharmView/OnClickDimondBuy");
        Assert.Equal(0, State.Diamond.Value);
        // Right after the purchases the label reads about five minutes and fifty-odd seconds, and
        // the slider is about 0.6 full.
        Assert.StartsWith("05:5", Game.Text("CharmView/timeText"));
        Assert.InRange(Game.Find<Image>("CharmView/slider/fill").fillAmount, 0.59f, 0.6f);

        // Overwrites the value stored under key 2 so it runs out within the 0.2 s wait. The label
        // then stops at 00:00 in red and the tag image shows.
        Game.Module<BuffComponent>().buffs[2] = 0.05f;
        Host.Wait(0.2f);
        Assert.Equal("00:00", Game.Text("CharmView/timeText"));
        Assert.Equal(Color.red, Game.Find<Text>("CharmView/timeText").color);
        Assert.True(Game.Find<Image>("CharmView/tagImg").enabled);
    }

    [Fact]
    public void StatsPanelShowsEarningsEquipmentAndLevelBox()
    {
        Game.Start();
        State.TotleMoney.Value = 1500;
        Game.Module<StoreComponent>().earningId = 1;
        // Two level-box rewards are queued. The box label shows the first entry, and each claim
        // moves to the next.
        Game.Module<RewardComponent>().levelDiamonds.AddRange(new[] { 2, 4 });
        Game.Click("slot2/pos/ElementItemView");
        Game.Click("OpenStats");
        Assert.Equal("Level 1", Game.Text("StatsView/levelLab"));
        Assert.Equal("2", Game.Text("StatsView/curEarning"));
        // 1500 is shown in short form as "1.5K".
        Assert.Equal("1.5K", Game.Text("StatsView/totleEarning"));
        Assert.Equal("oven", Game.Find<Image>("StatsView/grid/earning/icon").sprite.name);
        Assert.Equal("gold", Game.Find<Image>("StatsView/grid/earning/bg").sprite.name);
        Assert.Null(Host.Find("StatsView/grid/discount/bg"));
        Assert.NotNull(Host.Find("StatsView/activeBox"));
        Assert.Equal("Level 2", Game.Text("StatsView/rewardLevel"));
        Game.Click("StatsView/OnClickRewardBox");
        Assert.Equal("Level 4", Game.Text("StatsView/rewardLevel"));
        // The second claim uses up the queue. The box turns to its inactive state and the label
        // goes back to "Level 2".
        Game.Click("StatsView/OnClickRewardBox");
        Assert.Equal(15, State.Diamond.Value);
        Assert.NotNull(Host.Find("StatsView/deactiveBox"));
        Assert.Equal("Level 2", Game.Text("StatsView/rewardLevel"));
    }

    [Fact]
    public void OffLineRewardIsAddedOnceOnClose()
    {
        var folder = Game.Start();
        Game.Click("slot2/pos/ElementItemView");
        // The last run time is set to 100 seconds ago before quitting, so the restart computes an
        // offline reward of 200.
        Game.Module<RewardComponent>().lastRunTime = DateTime.Now.AddSeconds(-100);
        Host.Quit();
        Game.Start(folder);
        Assert.Equal("200", Game.Text("OffLineRewardView/amount_lab"));
        Game.Click("OffLineRewardView/close");
        // Reopening and closing the window again must not add the reward a second time, so money
        // stays at 200.
        Game.Click("OpenOffLineReward");
        Game.Click("OffLineRewardView/close");
        Assert.Equal(200, (int)State.TotleMoney.Value);
    }
}
