/*
 * These tests tap pieces found by TestGame.FindGroup and check how a tap on a group scores and
 * clears it, with the feedback it shows. They also check which taps do nothing: those during the
 * begin-level banner, on a single piece or an empty cell, and while pieces are still moving.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TapTests
{
    [Fact]
    public void TappingAGroupClearsItScoresFiveTimesNPerPieceAndShowsTheClickFeedback()
    {
        TestGame.NoEffects();
        TestGame.Start();
        int size;
        Tiled tiled = TestGame.FindGroup(out size, minSize: 5);

        TestGame.Tap(tiled.Row, tiled.Col);

        // Each of n pieces scores 5n, so n = 6 adds 6 × 30 = 180, and the floating text shows the
        // per-piece +30.
        Assert.Equal(5 * size * size, LevelManager.Instance.CurLevelScore);
        Assert.Equal(100 - size, TestGame.Pieces);
        // The count digit sprite uses n % 10, the units digit.
        Assert.Contains("NumInfos[0].NumB image SucSprites_Num[" + size % 10 + "]", Engine.ScreenDump());
        Assert.Contains("+" + 5 * size, Engine.ScreenDump());
        TestGame.Run("wait 2");
        Assert.True(FSManager.Instance.IsFinish());
    }

    [Fact]
    public void ASinglePieceAnEmptyCellTheBannerAndMovingPiecesIgnoreTaps()
    {
        TestGame.NoEffects();
        TestGame.Start(status: null);
        // At 0.9 s the banner is still showing, so this tap clears nothing.
        TestGame.Run(TestGame.STATUS, "wait 0.9");
        int size;
        Tiled tiled = TestGame.FindGroup(out size, true);
        TestGame.Tap(tiled.Row, tiled.Col);
        Assert.Equal(100, TestGame.Pieces);

        TestGame.Run("wait 1.5");
        Tiled single = LevelManager.Instance.Map.TiledArray.First(t => SameNeighbours(t) == 0);
        TestGame.Tap(single.Row, single.Col);
        // A single piece and a touch on an empty spot both leave all 100 pieces.
        TestGame.Run("touch 540 1700");
        Assert.Equal(100, TestGame.Pieces);

        TestGame.Tap(tiled.Row, tiled.Col);
        Assert.Equal(100 - size, TestGame.Pieces);
        Assert.False(FSManager.Instance.IsFinish());
        int score = LevelManager.Instance.CurLevelScore;
        int otherSize;
        // This second tap comes while the first group's pieces are still moving, so score and
        // count stay unchanged.
        Tiled other = TestGame.FindGroup(out otherSize);
        TestGame.Tap(other.Row, other.Col);
        Assert.Equal(score, LevelManager.Instance.CurLevelScore);
        Assert.Equal(100 - size, TestGame.Pieces);
    }

    private static int SameNeighbours(Tiled t)
    {
        // Counts edge neighbours holding a blocker with the same ID; missing or empty neighbours
        // do not count, and 0 marks a lone piece.
        return new[] { t.GetNeighborTop(), t.GetNeighborBottom(), t.GetNeighborLeft(), t.GetNeighborRight() }
            .Count(n => n != null && n.Blocker != null && n.Blocker.ID == t.Blocker.ID);
    }
}
