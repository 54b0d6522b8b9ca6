/*
 * Tests of the shop, gem shop, gift, sign-in, rank, daily reward row and purchase restore. Each
 * test starts the game with Game.Start, drives windows by path, and reads StateModel and
 * IAPComponent through the helper properties. Purchases succeed only inside Paid, which switches
 * the billing client's test answer on and always off again.
 */
using System;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static StateModel State => Game.Module<StateModel>();
    static IAPComponent Iap => Game.Module<IAPComponent>();

    /// <summary>
    /// The answer is reset in finally, so a failing assert inside cannot leave later purchases
    /// paid.
    /// </summary>
    static void Paid(Action action)
    {
        BillingClient.AnswerPaidForTest(true);
        try { action(); }
        finally { BillingClient.AnswerPaidForTest(false); }
    }

    /// <summary>
    /// Closing and reopening rebuilds the window, which is how the tests see state changed since it
    /// opened.
    /// </summary>
    static void Reopen(string window)
    {
        Game.Click(window + "View/close");
        Game.Click("Open" + window);
    }

    [Fact]
    public void GemShopShowsTilesBuysOnlyWhenPaidAndShowsGiftAndSignin()
    {
        Game.Start();
        Game.Click("OpenGemShop");
        Assert.Equal("$4.99", Game.Text("GemShopView/gems/gem2/priceText"));
        Assert.Equal("330", Game.Text("GemShopView/gems/gem2/countText"));
        Assert.NotNull(Host.Find("GemShopView/gems/gem2/hotObj"));
        Assert.Null(Host.Find("GemShopView/gems/gem1/hotObj"));
        Assert.Equal("hot", Game.Find<Image>("GemShopView/gems/gem2/tagImage").sprite.name);
        Assert.False(Game.Find<Image>("GemShopView/gems/gem1/tagImage").enabled);
        Assert.False(Game.Find<Image>("GemShopView/gems/gem3/icon").enabled);
        // Without Paid the purchase does not go through, so gems stay at 0.
        Game.Click("GemShopView/gems/gem2");
        Assert.Equal(0, State.Diamond.Value);

        var timer = Game.Text("GemShopView/timer_text");
        Assert.NotNull(Host.Find("GemShopView/giftObj"));
        Host.Wait(1.1f);
        // The countdown text must be lower after 1.1 s. Ordinal comparison orders it correctly
        // only while both strings have the same layout.
        Assert.True(string.CompareOrdinal(Game.Text("GemShopView/timer_text"), timer) < 0);
        Paid(() =>
        {
            Game.Click("GemShopView/gems/gem2");
            Game.Click("GemShopView/BuyGiftBtn");
        });
        // 530 is the 330 from the gem2 tile plus what the gift grants; buying the gift also sets
        // Vip.
        Assert.Equal(530, State.Diamond.Value);
        Assert.True(State.Vip);

        Assert.Null(Host.Find("GemShopView/sign_obj"));
        // The sign-in block is hidden at first and appears after reopening at level 3. The bought
        // gift is gone then.
        State.Level.Value = 3;
        Reopen("GemShop");
        Assert.Null(Host.Find("GemShopView/giftObj"));
        for (int day = 1; day <= 7; day++)
            Assert.Equal(day.ToString(), Game.Text("GemShopView/sign_obj/items/day" + day + "/day_lab"));
    }

    [Fact]
    public void ShopListsGemGoodsBelowTheGiftAndBuysTheClickedRow()
    {
        Game.Start();
        Game.Click("OpenShop");
        var grid = Host.Find("ShopView/grid").transform;
        // Three rows, where the third row shows $9.99.
        Assert.Equal(3, grid.childCount);
        Assert.Equal("$9.99", grid.GetChild(2).Find("priceText").GetComponent<Text>().text);
        // With the gift showing, the scroll view sits at y -152. Once the gift time has passed
        // (start moved back an hour), it moves up to -30 and the gift block is removed.
        Assert.Equal(-152f, Host.Find("ShopView/scrollRect").transform.localPosition.y);
        Assert.Null(Host.Find("ShopView/titleObj"));
        Paid(() => Host.Click("ShopView/grid/ShopItemView"));
        // The paid click on a row adds 60 gems.
        Assert.Equal(60, State.Diamond.Value);

        Iap.giftStartTime = Iap.giftStartTime.AddHours(-1);
        Reopen("Shop");
        Assert.Equal(-30f, Host.Find("ShopView/scrollRect").transform.localPosition.y);
        Assert.Null(Host.Find("ShopView/giftObj"));
    }

    [Fact]
    public void GiftBadgeHidesWhenBoughtOrWhenTheTimeEnds()
    {
        Game.Start();
        Assert.NotNull(Host.Find("GiftState/toogle"));
        Game.Click("OpenGemShop");
        Paid(() => Game.Click("GemShopView/BuyGiftBtn"));
        // The badge is refreshed on a timer, so each change is checked after a 1.1 s wait.
        Host.Wait(1.1f);
        Assert.Null(Host.Find("GiftState/toogle"));
        // Clearing giftBought brings the badge back while the gift time is still running.
        Iap.giftBought = false;
        Host.Wait(1.1f);
        Assert.NotNull(Host.Find("GiftState/toogle"));
        // Moving the start an hour back ends the gift time, and the badge hides again.
        Iap.giftStartTime = Iap.giftStartTime.AddHours(-1);
        Host.Wait(1.1f);
        Assert.Null(Host.Find("GiftState/toogle"));
    }

    [Fact]
    public void SigninRowSignsInOnceADay()
    {
        Game.Start();
        State.Level.Value = 3;
        Game.Click("OpenSignin");
        const string Day = "SigninView/sign_obj/items/day";
        Assert.NotNull(Host.Find(Day + "1/today"));
        Assert.NotNull(Host.Find(Day + "2/later"));
        // Day 1 is clicked twice and day 2 once, but only the first click signs in, so gems go
        // from 0 to 5 only.
        Game.Click(Day + "1");
        Game.Click(Day + "1");
        Game.Click(Day + "2");
        Assert.Equal(5, State.Diamond.Value);
        Assert.NotNull(Host.Find(Day + "1/signed"));
        Assert.False(Game.Module<SigninComponent>().NeedSignin);

        // Moving the last sign-in back a day makes day 2 signable, taking gems to 15.
        Game.Module<SigninComponent>().lastSigninTime = TimeManager.Now.AddDays(-1);
        Reopen("Signin");
        Game.Click(Day + "2");
        Assert.Equal(15, State.Diamond.Value);
        Assert.NotNull(Host.Find(Day + "2/signed"));
    }

    [Fact]
    public void RankPlacesThePlayerAmongRivals()
    {
        Game.Start();
        State.TotleMoney.Value = 30;
        Game.Click("OpenRank");
        // With 30 money the player is third, which is row index 2 of the list. The separate self
        // row is then not shown.
        var row = Host.Find("RankView/scrollLoop/content").transform.GetChild(2);
        Assert.Equal("3", row.Find("rank_lab").GetComponent<Text>().text);
        Assert.Equal("30", row.Find("earning_lab").GetComponent<Text>().text);
        Assert.True(row.Find("self_obj").gameObject.activeSelf);
        Assert.Null(Host.Find("RankView/self_item"));

        State.TotleMoney.Value = 5;
        Reopen("Rank");
        // With 5 money the player is not in the list, and the self row shows rank -1.
        Assert.Equal("-1", Game.Text("RankView/self_item/rank_lab"));
    }

    [Fact]
    public void DailyPaperRewardRowShowsItsStateAndRunsTheAction()
    {
        Game.Start();
        var box = new Sprite { name = "box" };
        var item = Host.Make<DailyPaperRewardItem>("reward", GameObject.Find("UIRoot").transform, r =>
        {
            r.box_sprite = box;
            r.stateObjs = new[] { new GameObject(), new GameObject(), new GameObject() };
        });
        var reward = ConfigManager.Instance.GetConfig<GameConfig.EarningRewardCfg>()[1];
        int clicks = 0;
        // At 0 money and the start level the row shows state 2, the needed money and level, and
        // the box sprite.
        item.SetData(reward, false, () => clicks++);
        Assert.True(item.stateObjs[2].activeSelf);
        Assert.Equal("100", item.totleEarning_lab.text);
        Assert.Equal("Lv.2", item.needLv_lab.text);
        Assert.Same(box, item.snack_img.sprite);

        State.TotleMoney.Value = 100;
        // Reaching 100 money and level 2 switches the row to state 1.
        State.Level.Value = 2;
        item.SetData(reward, false, () => clicks++);
        Assert.True(item.stateObjs[1].activeSelf);
        Assert.False(item.stateObjs[2].activeSelf);

        // A claimed row shows state 0 with sprite "3" tinted gray, and clicking it still runs the
        // action once.
        item.SetData(reward, true, () => clicks++);
        Assert.True(item.stateObjs[0].activeSelf);
        Assert.Equal("3", item.snack_img.sprite.name);
        Assert.Equal(Color.gray, item.snack_img.color);
        Game.Click("reward");
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void RestoreGivesTheVipGiftOnlyWhenTheStoreOwnsIt()
    {
        Game.Start();
        Game.Click("OpenSetting");
        // Restore without a purchase grants nothing and leaves the gift open.
        Game.Click("panels/SettingView/Restore");
        Assert.False(State.Vip);
        Assert.True(Iap.IsGiftOpen());
        Paid(() =>
        {
            Game.Click("OpenGemShop");
            Game.Click("GemShopView/BuyGiftBtn");
            // The gift is bought, then the game restarts in a new folder. Restore there must still
            // set Vip from what the store reports.
            Game.Start();
            Game.Click("OpenSetting");
            Game.Click("panels/SettingView/Restore");
            Assert.True(State.Vip);
            Assert.False(Iap.IsGiftOpen());
        });
    }
}
