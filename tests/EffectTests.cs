/*
 * Drives full games through TestGame to check the three effect pieces. A large group's tap creates
 * one, its first appearance opens a guide that needs a wait and a touch to close, and a tap on it
 * clears the pieces its effect covers. MakeEffect switches on exactly one effect through the
 * host's answers and returns the new piece, which each effect test taps while counting pieces
 * before and after. The last test turns on the host's same-colour clear and checks that it fires
 * only once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests
{
    /// <summary>
    /// Any group of two or more makes the one effect the host switches on.
    /// </summary>
    private static Tiled MakeEffect(string hasEffect, string condition, int id)
    {
        // Every effect switch gets an answer that is true only for the requested one, so the group
        // tap cannot create a different piece.
        foreach (string other in new[] { "hasBombEffect", "hasSameColorProp", "hasMissileProp" })
        {
            TestGame.Answer(other, other == hasEffect);
        }
        TestGame.Answer(condition, new[] { 2, 100 });
        TestGame.Start();
        int size;
        Tiled tiled = TestGame.FindGroup(out size);
        TestGame.Tap(tiled.Row, tiled.Col);
        TestGame.Run("wait 1.1");
        // The first piece of a type opens its guide; a tap closes it.
        TestGame.Run("touch 540 1700", "wait 1.1");
        // Ids 101, 102 and 103 are the pieces the area, same-colour and square tests below tap.
        return TestGame.FindPiece(id);
    }

    [Fact]
    public void ABigGroupMakesAnEffectPieceAndTheFirstOfATypeOpensItsGuideUntilATap()
    {
        TestGame.Start();
        int size;
        // The range check makes sure the board really offered a group of 6 or 7 pieces.
        Tiled tiled = TestGame.FindGroup(out size, minSize: 6);
        Assert.InRange(size, 6, 7);

        TestGame.Tap(tiled.Row, tiled.Col);

        // The third argument is the number of pieces left after the group is cleared, e.g. 100 - 6
        // = 94 for a six-piece group.
        Assert.Contains("onPropCreate(1, 1, " + (100 - size) + ")", TestGame.Calls);
        Assert.NotNull(TestGame.FindPiece(101));
        Assert.Equal(ENGuideType.enEffect, User.Instance.GuideType);
        Assert.Contains("onPropGuideShow(1)", TestGame.Calls);
        Assert.Contains("EffectGuideTitle text \"New piece\"", Engine.ScreenDump());
        // A touch right after the guide opens does not close it; only a touch after the 1.1 s wait
        // does.
        TestGame.Run("touch 540 1700");
        Assert.Equal(ENGuideType.enEffect, User.Instance.GuideType);
        TestGame.Run("wait 1.1", "touch 540 1700", "wait 1.1");
        Assert.Equal(ENGuideType.enNone, User.Instance.GuideType);
        Assert.DoesNotContain("EffectGuideTitle", Engine.ScreenDump());
        // The area guide is recorded as shown once.
        Assert.Equal(1, User.Instance.GetShowEffectGuide(ENBlockerType.enArea));
    }

    [Fact]
    public void TheAreaPieceClearsItsCross()
    {
        Tiled area = MakeEffect("hasBombEffect", "getBombCondition", 101);
        // Collects every piece within two cells of the area piece along its row or column, the
        // piece itself included. For example, a piece at row 4, col 4 covers rows 2 to 6 of col 4
        // and cols 2 to 6 of row 4, at most nine tiles.
        List<Blocker> cross = LevelManager.Instance.Map.TiledArray
            .Where(t => t.Blocker != null && (t.Row == area.Row && System.Math.Abs(t.Col - area.Col) <= 2 || t.Col == area.Col && System.Math.Abs(t.Row - area.Row) <= 2))
            .Select(t => t.Blocker).ToList();
        int pieces = TestGame.Pieces;

        TestGame.Tap(area.Row, area.Col);

        Assert.Equal(pieces - cross.Count, TestGame.Pieces);
        Assert.All(cross, b => Assert.True(b.IsMarkDestroy));
        // The host hears the cleared count and the number of pieces left.
        Assert.Contains(TestGame.Calls, c => c.StartsWith("onPropClick(0, 1, " + cross.Count + ", 1, " + TestGame.Pieces));
    }

    [Fact]
    public void TheSameColorPieceClearsTheMostCommonColour()
    {
        Tiled piece = MakeEffect("hasSameColorProp", "getSameColorCondition", 102);
        Dictionary<int, int> counts = LevelManager.Instance.Map.TiledArray.Where(t => t.Blocker != null && t.Blocker.IsBaseBlocker())
            .GroupBy(t => t.Blocker.ID).ToDictionary(g => g.Key, g => g.Count());
        // On a tie the colour met first in TiledArray order wins, because OrderByDescending keeps
        // the original order of equal keys.
        int most = counts.OrderByDescending(kv => kv.Value).First().Key;
        int pieces = TestGame.Pieces;

        TestGame.Tap(piece.Row, piece.Col);
        TestGame.Run("wait 0.2");
        // The same-colour piece itself goes first; its colour clear follows within the further 0.4
        // s.
        Assert.Equal(pieces - 1, TestGame.Pieces);
        TestGame.Run("wait 0.4");

        // Above 30 pieces left: half of the colour, at most 13.
        int cleared = System.Math.Min((int)System.Math.Round(counts[most] * 0.5f), 13);
        Assert.Equal(pieces - 1 - cleared, TestGame.Pieces);
        Assert.Equal(counts[most] - cleared, LevelManager.Instance.Map.TiledArray.Count(t => t.Blocker != null && t.Blocker.ID == most));
    }

    [Fact]
    public void TheSquarePieceFliesToAndClearsRandomPieces()
    {
        Tiled piece = MakeEffect("hasMissileProp", "getMissileCondition", 103);
        int pieces = TestGame.Pieces;

        TestGame.Tap(piece.Row, piece.Col);
        // The square piece leaves at once, and its three targets are cleared while it flies, four
        // pieces in all.
        Assert.Equal(pieces - 1, TestGame.Pieces);
        TestGame.Run("wait 1.5");

        Assert.Equal(pieces - 4, TestGame.Pieces);
        Assert.Contains(TestGame.Calls, c => c.StartsWith("onPropClick(0, 3, 4, 1, " + TestGame.Pieces));
    }

    [Fact]
    public void TheHostsSameColourClearFiresOncePerThreshold()
    {
        // Switches the clear on with thresholds 99 and 10.
        TestGame.Answer("getEffectOptimizeInfo", new { props_same_color_clear_switch = true, props_same_color_appear_time = new[] { 99, 10 } });
        TestGame.NoEffects();
        TestGame.Start();
        int size;
        Tiled tiled = TestGame.FindGroup(out size);
        TestGame.Tap(tiled.Row, tiled.Col);
        List<Blocker> least = new List<Blocker>();
        // Read right after the first tap: these least-common-colour pieces are the ones the clear
        // is expected to remove.
        LevelManager.Instance.Map.GetMinColorBlockers(least);
        int pieces = TestGame.Pieces;
        int score = LevelManager.Instance.CurLevelScore;

        TestGame.Run("wait 2");

        Assert.Equal(new List<int> { 99 }, LevelManager.Instance.BomberFly);
        Assert.Equal(pieces - least.Count, TestGame.Pieces);
        // The score grows by 5 times n squared, e.g. 4 cleared pieces add 80.
        Assert.Equal(score + 5 * least.Count * least.Count, LevelManager.Instance.CurLevelScore);
        pieces = TestGame.Pieces;
        tiled = TestGame.FindGroup(out size);
        TestGame.Tap(tiled.Row, tiled.Col);
        TestGame.Run("wait 2");
        Assert.Equal(pieces - size, TestGame.Pieces);
        // A second tap clears only its own group and BomberFly still holds just 99, so the clear
        // does not repeat.
        Assert.Equal(new List<int> { 99 }, LevelManager.Instance.BomberFly);
    }
}
