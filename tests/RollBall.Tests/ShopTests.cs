using System.Collections.Generic;
using com.cloud.sdk.controls;
using UnityEngine;
using Xunit;

// The skin shop (toggle "TypeBtn"), its wheel and props, and coins by video, through the Game scene.
public class ShopTests
{
    static void OpenShop(int coins = 0, int fragments = 0)
    {
        // Coins and fragments are set after Game.Start, once UserData._instance exists. The wait
        // lets the shop open before any click.
        Game.Start();
        UserData._instance.CoinNum = coins;
        UserData._instance.SkinNum = fragments;
        Game.Do("toggle TypeBtn", "wait 1");
    }

    /// <summary>
    /// Ownership is kept in two places, the saved bool and the config's Have flag, and both must
    /// agree.
    /// </summary>
    static bool Owned(int id) => GameData._instance.GetBool("Player" + id) && ConfigList._instance.RoleConfig.GetInfo(id).Have == 1;

    // An owned skin is selected and saved, and the ball wears it; an unowned one is only previewed.
    [Fact]
    public void ClickingAnOwnedSkinSelectsItAndDressesTheBall()
    {
        Game.Start();
        GameData._instance.SetBool("Player2", true);
        // Skin 2 is owned and skin 5 is not. Clicking 5 moves only currentBallID, so choose and
        // really stay on 2.
        Game.Do("toggle TypeBtn", "wait 1", "click 皮肤2/BtnClick", "click 皮肤5/BtnClick");

        Assert.Equal((5, 2, 2), (UserData._instance.currentBallID, UserData._instance.chooseBallID, UserData._instance.reallyBallID));
        Assert.Equal(2, GameData._instance.GetInt("reallyBallID"));
        Assert.Same(UserData._instance.ballTexture[2], UserData._instance.ball.mainTexture);
    }

    // Too few coins -> CoinTip and nothing bought; enough -> coins - Price, owned under both names, selected.
    [Fact]
    public void BuyingASkinTakesItsPriceOrShowsCoinTip()
    {
        // Skin 1's price is 1000, so 999 is one coin short.
        OpenShop(coins: 999);
        Game.Do("click 皮肤1/BtnClick", "click PayJiesuoBtn");
        Assert.StartsWith("typeDlg: ", Game.Show());
        Assert.Contains("CoinTip: ", Game.Show());
        Assert.Equal(999, UserData._instance.CoinNum);
        Assert.False(GameData._instance.GetBool("Player1"));

        UserData._instance.CoinNum = 1000;
        // ReturnBtn closes CoinTip and leaves skin 1 picked in the shop, so PayJiesuoBtn buys it:
        // 1000 - 1000 = 0.
        Game.Do("click ReturnBtn", "click PayJiesuoBtn");
        Assert.Equal(0, GameData._instance.GetInt("Coin"));
        Assert.True(Owned(1));
        Assert.Equal(1, UserData._instance.reallyBallID);
    }

    // Too few fragments -> NoSkinTip, whose video gives 5 fragments by OpenBoxTip; 10 unlock the skin.
    [Fact]
    public void UnlockingASkinTakesTenFragmentsOrShowsNoSkinTip()
    {
        OpenShop(fragments: 9);
        GameObject tip = TypeDlg._instance.NoSkinTip;
        Game.Do("click 皮肤3/BtnClick", "click PaySkinBtn");
        Assert.True(tip.activeSelf);
        Assert.False(Owned(3));
        Game.Do("click CloseTipBtn");
        // Once NoSkinTip is closed, its GetSuipianBtn can't be clicked and Game.Do throws.
        Assert.Throws<System.ArgumentException>(() => Game.Do("click GetSuipianBtn"));

        Game.Do("click PaySkinBtn", "click GetSuipianBtn", "wait 1");
        Assert.False(tip.activeSelf);
        Assert.Contains("OpenBoxTip: RewardT=皮肤碎片5", Game.Show());
        Game.Do("click CloseBtn", "wait 1", "click PaySkinBtn");
        // 9 + 5 = 14 fragments, and 10 go to skin 3, which leaves 4.
        Assert.Equal(4, GameData._instance.GetInt("Skin"));
        Assert.True(Owned(3));
        Assert.Equal(3, UserData._instance.chooseBallID);
    }

    // In random mode each return to the lobby dresses the ball in an owned skin, a bought one included.
    [Fact]
    public void RandomModePicksOnlyOwnedSkinsOnEachReturnToTheLobby()
    {
        OpenShop(coins: 1000);
        Game.Do("click 皮肤1/BtnClick", "click PayJiesuoBtn", "click RandomChoose");
        Assert.True(UserData._instance.isRandom);

        var picked = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            Game.Do("click StartWarBtn");
            Assert.StartsWith("mainDlg: ", Game.Show());
            picked.Add(UserData._instance.reallyBallID);
            Assert.Same(UserData._instance.ballTexture[UserData._instance.reallyBallID], UserData._instance.ball.mainTexture);
            Game.Do("toggle TypeBtn");
        }
        // Skin 0 is owned from the start and skin 1 was bought. Twenty returns are expected to
        // show both of them and no other skin.
        Assert.Equal(new HashSet<int> { 0, 1 }, picked);
    }

    // The wheel lands on a skin, takes 1800 coins, and the won skin is selected, then owned under both names and
    // shown owned after a restart, where no other skin but the first is owned.
    [Fact]
    public void WheelTakes1800CoinsAndGivesTheLandedSkin()
    {
        OpenShop(coins: 2000);
        Game.Do("click Move_Marquee", "wait 5");
        int won = RotaryTable.Instance.Index;

        // The wheel holds skins 0 to 10.
        Assert.InRange(won, 0, 10);
        // 2000 - 1800 = 200.
        Assert.Equal(200, GameData._instance.GetInt("Coin"));
        Assert.Equal(won, UserData._instance.reallyBallID);
        Game.Restart();
        for (int id = 0; id <= 10; id++)
        {
            // After the restart only skin 0 and the won skin are owned, so ownership of the won
            // skin was saved. If won is 0, that still holds.
            bool owned = id == 0 || id == won;
            Assert.Equal((owned, owned ? 1 : 0), (GameData._instance.GetBool("Player" + id), ConfigList._instance.RoleConfig.GetInfo(id).Have));
        }
        Game.Do("toggle TypeBtn");
        Assert.False(Host.Find<TypeBallBtn>("皮肤" + won).notHave.activeSelf);
    }

    // Props for 100 coins (too few -> CoinTip) or a video; a video gives a fragment through OpenBoxTip.
    [Fact]
    public void PropsAreBoughtWithCoinsOrVideosAndAFragmentByVideo()
    {
        OpenShop(coins: 150);
        Game.Do("click GetFeidie", "click PayFeidieBtn", "click GetHuzhao", "click PayHuzhaoBtn");
        // 150 - 100 for Feidie leaves 50, too few for Huzhao, so CoinTip shows and Huzhao stays 0.
        Assert.Equal((50, 1, 0), (UserData._instance.CoinNum, GameData._instance.GetInt("Feidie"), GameData._instance.GetInt("Huzhao")));
        Assert.Contains("CoinTip: ", Game.Show());

        // The video grants the Huzhao without touching coins.
        Game.Do("click ReturnBtn", "click WatchHuzhaoBtn", "wait 1");
        Assert.Equal(1, GameData._instance.GetInt("Huzhao"));
        Assert.Equal("1", TypeDlg._instance.myHuzhaoNumT.text);

        Game.Do("click WatchedForSkin", "wait 1", "click CloseBtn", "wait 1");
        // The fragment is credited only after OpenBoxTip's CloseBtn.
        Assert.Equal(1, GameData._instance.GetInt("Skin"));
    }

    // The SDK stand-in: CoinTip "WatchBtn" -> a video -> OpenBoxTip with 200 coins, credited on its close.
    [Fact]
    public void CoinTipVideoGives200CoinsThroughOpenBoxTip()
    {
        OpenShop(coins: 50);
        Game.Do("click GetFeidie", "click PayFeidieBtn", "click ReturnBtn");
        // With only 50 coins Feidie isn't bought, and ReturnBtn has closed the tip.
        Assert.DoesNotContain("CoinTip", Game.Show());

        Game.Do("click PayFeidieBtn", "click WatchBtn");
        // SDKController.Calls records each SDK call, and the last one is the video.
        Assert.Equal("showAd Video 1", SDKController.Calls[^1]);
        Game.Do("wait 1");
        Assert.DoesNotContain("CoinTip", Game.Show());
        Assert.Contains("OpenBoxTip: RewardT=金币200", Game.Show());
        Game.Do("click CloseBtn", "wait 1");
        // 50 + 200 = 250, credited only when OpenBoxTip closes.
        Assert.Equal(250, GameData._instance.GetInt("Coin"));
    }
}
