/*
 * Checks the idle match tip, the level guide and the props the host places, all through full game
 * runs. TestGame.Calls records every host call and Engine.ScreenDump renders the visible scene as
 * text. Each test starts a fresh game, then sends host messages or taps and moves time on with
 * waits. It then asserts on the calls, the dump and the guide type held by User.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    [Fact]
    public void IdlePlayShowsAMatchTipAndTellsTheHostAfterItsInterval()
    {
        TestGame.Start();
        TestGame.Run("wait 1");
        // At least two pieces must be playing the select animation one second after start.
        int tips = Engine.ScreenDump().Split('\n').Count(l => l.Contains("playing Anim_Select"));
        Assert.True(tips >= 2);
        Assert.DoesNotContain("noTouchActionLittleSecond()", TestGame.Calls);

        // The idle call arrives once by 3 s. A touch restarts the count, so the next call lands
        // between 4.5 and 5.1 s after the touch.
        TestGame.Run("wait 2");
        Assert.Single(TestGame.Calls, "noTouchActionLittleSecond()");
        TestGame.Run("touch 540 1700", "wait 4.5");
        Assert.Single(TestGame.Calls, "noTouchActionLittleSecond()");
        TestGame.Run("wait 0.6");
        Assert.Equal(2, TestGame.Calls.Count(c => c == "noTouchActionLittleSecond()"));

        // A tap on a single piece clears nothing; the tip comes back after the wait.
        Tiled single = LevelManager.Instance.Map.TiledArray.First(t =>
        {
            List<Tiled> group = new List<Tiled>();
            // CheckSameTiled fills group starting from the tile; a count of one means the tile has
            // no matching piece.
            LevelManager.Instance.CheckSameTiled(t, group, new List<int>());
            return group.Count == 1;
        });
        TestGame.Tap(single.Row, single.Col);
        // The board still holds all 100 starting pieces.
        Assert.Equal(100, TestGame.Pieces);
        TestGame.Run("wait 3.1");
        Assert.Contains("playing Anim_Select", Engine.ScreenDump());
    }

    [Fact]
    public void TheLevelGuideLetsOnlyTheHintedGroupBeTapped()
    {
        // The status message marks this as a guide level, which opens the level guide at start.
        TestGame.Start(status: "send OnGetGameStatusSuccessEvent {\"color_count_type\": 3, \"is_guide_level\": true}");
        Assert.Contains("onShowChessMatchGuideSuccess()", TestGame.Calls);
        // Copied to a list so the assertions still hold the hinted group after the tap changes the
        // board.
        List<Tiled> hinted = LevelManager.Instance.DestroyBaseTileds.ToList();
        Assert.Contains("[UI]", Engine.ScreenDump());
        Assert.Equal(ENGuideType.enLevel, User.Instance.GuideType);
        int size;
        Tiled other = TestGame.FindGroup(out size, true);
        // The other group must lie outside the hint, so its tap shows whether the block works.
        Assert.DoesNotContain(other, hinted);

        TestGame.Tap(other.Row, other.Col);
        Assert.Equal(100, TestGame.Pieces);
        TestGame.Tap(hinted[0].Row, hinted[0].Col);

        // A hinted group of six or more leaves an effect piece behind, so one piece is added back,
        // e.g. six hinted pieces give 100 - 6 + 1 = 95.
        Assert.Equal(100 - hinted.Count + (hinted.Count >= 6 ? 1 : 0), TestGame.Pieces);
        Assert.Contains("onClickChessMatchGuide()", TestGame.Calls);
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
    }

    [Fact]
    public void TheHostsChessMatchGuideMessageShowsTheLevelGuide()
    {
        TestGame.Start();
        TestGame.Run("send OnShowChessMatchGuideEvent", "wait 0.1");

        Assert.Equal(ENGuideType.enLevel, User.Instance.GuideType);
        Assert.Contains("onShowChessMatchGuideSuccess()", TestGame.Calls);
    }

    [Fact]
    public void PropsFromTheHostSitOnAPieceAndATapCollectsThem()
    {
        TestGame.Start();
        TestGame.Run("send OnShowCashRedPacketPropEvent {\"is_need_guide\": true}");
        // Code 1 marks a created red packet; a second send while one is on the board gets code 3.
        Assert.Contains("onRedPacketCreateResult(1)", TestGame.Calls);
        Assert.Contains("onShowRedPacketPropGuideSuccess()", TestGame.Calls);
        Assert.Contains("RedPacket(Clone)/sprRenderer sprite reward_entry", Engine.ScreenDump());
        Tiled redPacket = LevelManager.Instance.RedPacketBlocker.SelfTiled;
        Tiled other = LevelManager.Instance.Map.TiledArray.First(t => t != redPacket);
        TestGame.Run("send OnShowCashRedPacketPropEvent {\"is_need_guide\": false}");
        Assert.Contains("onRedPacketCreateResult(3)", TestGame.Calls);

        TestGame.Tap(other.Row, other.Col);
        // A tap elsewhere does not collect the red packet.
        Assert.DoesNotContain("onClickCashRedPacket(True)", TestGame.Calls);
        TestGame.Tap(redPacket.Row, redPacket.Col);
        Assert.Contains("onClickRedPacketPropGuide()", TestGame.Calls);
        Assert.Contains("onClickCashRedPacket(True)", TestGame.Calls);
        // Collecting a prop clears no board piece.
        Assert.Equal(100, TestGame.Pieces);

        TestGame.Run("send OnShowCoinPropEvent {\"is_need_guide\": false}", "send OnShowDailyChestEvent");
        Assert.Contains("sprite coin_entry", Engine.ScreenDump());
        Assert.Contains("sprite daily_chest_entry", Engine.ScreenDump());
        Tiled coin = LevelManager.Instance.CoinBlocker.SelfTiled;
        Tiled chest = LevelManager.Instance.DailyChestBlocker.SelfTiled;
        TestGame.Tap(coin.Row, coin.Col);
        TestGame.Tap(chest.Row, chest.Col);
        Assert.Contains("onClickCoinProp()", TestGame.Calls);
        Assert.Contains("onClickDailyChest(True)", TestGame.Calls);
        // Collecting the coin drops the manager's reference to its blocker.
        Assert.Null(LevelManager.Instance.CoinBlocker);
    }

    [Fact]
    public void ARedPacketNeedsMoreThanTheHostsLimitOfPiecesAndABasePieceToSitOn()
    {
        TestGame.Start();
        // The first two boards differ by one piece, so the host's limit lies between them; the
        // third board holds only A pieces.
        foreach (string[] board in new[] { new[] { "1111111111", "222222" }, new[] { "1111111111", "22222" }, new[] { "AAAAAAAAAA", "AAAAAAAAAA" } })
        {
            TestGame.SetBoard(board);
            // Cleared before each send so that the previous board's red packet does not affect the
            // next result.
            LevelManager.Instance.RedPacketBlocker = null;
            TestGame.Run("send OnShowCashRedPacketPropEvent {\"is_need_guide\": false}");
        }

        // Codes 1, 2 and 4 match the three boards in order.
        Assert.Equal(new[] { "onRedPacketCreateResult(1)", "onRedPacketCreateResult(2)", "onRedPacketCreateResult(4)" },
            TestGame.Calls.Where(c => c.StartsWith("onRedPacketCreateResult")));
    }

    [Fact]
    public void TheHostsCollectAnimationFliesThenRaisesTheValue()
    {
        TestGame.Start();
        double value = 0;
        // The listener records the value that the collect animation finally reports.
        EventDispatcher.AddListener<double>(GlobalEventsName.Events_Receive_RefreshRedPacketValue, v => value = v);

        TestGame.Run("send OnShowCollectAnimEvent {\"type\": 2, \"totalCoin\": 3.5}", "wait 0.5");
        Assert.Contains("FlyCoin(Clone)/Icon sprite fly_red_packet", Engine.ScreenDump());
        // At 0.5 s the coin is still flying and the value is unchanged. By 1.1 s it has landed,
        // the value is 3.5 and the sprite is gone.
        Assert.Equal(0, value);
        TestGame.Run("wait 0.6");

        Assert.Equal(3.5, value);
        Assert.DoesNotContain("FlyCoin", Engine.ScreenDump());
    }
}
