/*
 * Pins down rules the game keeps around its host. The tests cover how EventDispatcher treats
 * repeated, mismatched, throwing and self-removing listeners, and which guide types let a board
 * tap through. They also cover how click feedback picks its tier and layout, and that two guide
 * flags are stored in PlayerPrefs the other way round. The guide table runs each case through a
 * fresh tap and checks both the piece count and the guide type left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HostRuleTests
{
    [Fact]
    public void EventDispatcherSkipsDuplicatesMismatchedSignaturesAndThrowingListeners()
    {
        TestGame.Reset(false);
        List<string> heard = new List<string>();
        Action first = () => heard.Add("first");
        EventDispatcher.AddListener("e", first);
        // The second add of the same delegate is ignored, so first is heard only once.
        EventDispatcher.AddListener("e", first);
        // A throwing listener does not stop the listeners after it.
        EventDispatcher.AddListener("e", () => throw new InvalidOperationException());
        EventDispatcher.AddListener("e", () => heard.Add("last"));

        EventDispatcher.Notify("e");
        // Notify with an int argument reaches none of the no-argument listeners.
        EventDispatcher.Notify<int>("e", 1);
        Assert.Equal(new[] { "first", "last" }, heard);
        // Adding a listener with another signature to an existing event throws.
        Assert.Throws<InvalidCastException>(() => EventDispatcher.AddListener<int>("e", i => { }));

        EventDispatcher.RemoveListener("e", first);
        EventDispatcher.Notify("e");
        Assert.Equal(new[] { "first", "last", "last" }, heard);

        Action once = null;
        // This listener removes itself while Notify runs; the listener after it still runs in that
        // same call, adding last then after once.
        once = () => EventDispatcher.RemoveListener("e", once);
        EventDispatcher.AddListener("e", once);
        EventDispatcher.AddListener("e", () => heard.Add("after once"));
        EventDispatcher.Notify("e");
        Assert.Equal(new[] { "first", "last", "last", "last", "after once" }, heard);
    }

    [Fact]
    public void GuidesDecideWhichTapsReachTheBoard()
    {
        TestGame.NoEffects();
        TestGame.Start();
        // Each case gives the guide type to set, whether GuideAllowSwitch is on, whether the tap
        // should clear its group, and the guide type expected afterwards.
        var cases = new (ENGuideType guide, bool allow, bool clears, ENGuideType after)[]
        {
            (ENGuideType.enGetMoney, false, false, ENGuideType.enGetMoney),
            (ENGuideType.enNewuerWelfare, false, false, ENGuideType.enNone),
            (ENGuideType.enPiggy, false, false, ENGuideType.enPiggy),
            (ENGuideType.enPiggy, true, true, ENGuideType.enPiggy),
            (ENGuideType.en_GetMoneyBtn, false, true, ENGuideType.en_GetMoneyBtn),
            (ENGuideType.en_Bubble, false, false, ENGuideType.en_Bubble),
            ((ENGuideType)105, false, true, ENGuideType.enNone),
        };
        int weakChecked = 0;
        EventDispatcher.AddListener(GlobalEventsName.Events_OnWeakGuideChecked, () => weakChecked++);
        foreach (var c in cases)
        {
            User.Instance.GuideType = c.guide;
            User.Instance.GuideAllowSwitch = c.allow;
            int pieces = TestGame.Pieces;
            int size;
            Tiled tiled = TestGame.FindGroup(out size);

            TestGame.Tap(tiled.Row, tiled.Col);
            // The wait lets any clear finish before the piece count is read.
            TestGame.Run("wait 1");

            Assert.Equal(c.clears ? pieces - size : pieces, TestGame.Pieces);
            Assert.Equal(c.after, User.Instance.GuideType);
        }
        Assert.Contains("onNewUserWelfareGuideHide()", TestGame.Calls);
        // Exactly one case in the table raised the weak-guide event.
        Assert.Equal(1, weakChecked);

        TestGame.Run("send OnShowCoinPropEvent {\"is_need_guide\": true}");
        Assert.Equal(ENGuideType.enCoin, User.Instance.GuideType);
        Tiled coin = LevelManager.Instance.CoinBlocker.SelfTiled;
        int left;
        Tiled group = TestGame.FindGroup(out left);
        TestGame.Tap(group.Row, group.Col);
        // A group tap leaves the coin guide in place; only the tap on the coin ends it.
        Assert.Equal(ENGuideType.enCoin, User.Instance.GuideType);
        TestGame.Tap(coin.Row, coin.Col);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
        Assert.Contains("onClickCoinProp()", TestGame.Calls);
    }

    [Fact]
    public void ClickFeedbackPicksItsTierFromTheHostsRangesAndItsLayoutFromTheFontType()
    {
        TestGame.Start();
        UICtrlPopupHints hints = UIManager.Instance.OpenUI<UICtrlPopupHints>();
        // Pairs of count and expected tier index, with -1 for no tier. With the default ranges, 4
        // shows nothing, 5 to 9 map to tiers 0 to 4, and 40 stays at tier 4.
        foreach (int[] countTier in new[] { new[] { 4, -1 }, new[] { 5, 0 }, new[] { 6, 1 }, new[] { 7, 2 }, new[] { 8, 3 }, new[] { 9, 4 }, new[] { 40, 4 } })
        {
            // The assertions keep reading hints, the first instance, after each reopen.
            UIManager.Instance.OpenUI<UICtrlPopupHints>();
            EventDispatcher.Notify<int, bool>(GlobalEventsName.Events_ShowHint, countTier[0], false);
            Assert.Equal(countTier[1], Array.FindIndex(hints.Hints, h => h.activeSelf));
        }
        Assert.Equal("SucSprites_Num[4]", hints.NumInfos[0].NumA.sprite.name);
        UIManager.Instance.OpenUI<UICtrlPopupHints>();
        EventDispatcher.Notify<int, bool>(GlobalEventsName.Events_ShowHint, 123, false);
        Assert.Equal("SucSprites_Num[9]", hints.NumInfos[0].NumA.sprite.name);

        // The host's ranges put 3 inside cool_start to cool_end, and font_type 0 moves the
        // feedback to OldHints.
        TestGame.Run("send OnGetClickFeedBackCountEvent {\"cool_start\": 2, \"cool_end\": 3, \"bucuo_start\": 4, \"bucuo_end\": 5, \"geili_start\": 6, \"geili_end\": 7, \"shuai_start\": 8, \"shuai_end\": 9, \"taibang_start\": 10}", "send OnGetSoundConfigEvent {\"font_type\": 0}");
        UIManager.Instance.OpenUI<UICtrlPopupHints>();
        EventDispatcher.Notify<int, bool>(GlobalEventsName.Events_ShowHint, 3, false);
        Assert.Equal(0, Array.FindIndex(hints.OldHints, h => h.activeSelf));
        Assert.DoesNotContain(hints.Hints, h => h.activeSelf);
    }

    [Fact]
    public void TheBubbleAndIngotsGuideFlagsAreStoredInverted()
    {
        TestGame.Start();
        Assert.True(User.Instance.GetBubbleGuideSymbol);
        Assert.True(User.Instance.GetIngotsGuideSymbol);

        User.Instance.GetBubbleGuideSymbol = false;
        User.Instance.GetIngotsGuideSymbol = false;

        // Storing false writes 1 under ShowBubbleGuide and storing true writes 0.
        Assert.Equal(1, PlayerPrefs.GetInt("ShowBubbleGuide"));
        Assert.False(User.Instance.GetBubbleGuideSymbol);
        Assert.False(User.Instance.GetIngotsGuideSymbol);
        User.Instance.GetBubbleGuideSymbol = true;
        Assert.Equal(0, PlayerPrefs.GetInt("ShowBubbleGuide"));
    }
}
