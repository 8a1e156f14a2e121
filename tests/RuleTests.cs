/*
 * These tests check LevelManager's board rules on boards set through TestGame. In those boards
 * each digit is a piece colour, '.' is an empty cell and letters are special pieces. Board()
 * returns the rows joined by newlines. The cases cover the flood fill, target scores and star
 * thresholds, the fallback for a bad star list, and special-level layouts. They also cover
 * colour-count alternation and rotation, falling and column closing, the same-colour piece, and
 * when effect pieces left on the board end a level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Ten rows of dots make an empty board, and its leading rows are put in front of short layouts
    /// so those fill the bottom rows.
    /// </summary>
    private static readonly string[] EMPTY = Enumerable.Repeat("..........", 10).ToArray();

    [Fact]
    public void FloodFillTakesEdgeNeighboursOfOneColourAndEachColumnOnce()
    {
        TestGame.Start();
        TestGame.SetBoard("1122......", "1.2.......", "1111......", "....1.....");
        List<Tiled> group = new List<Tiled>();
        List<int> cols = new List<int>();

        // From (0,0), colour 1 reaches (0,1) and (1,0), then all of row 2 up to column 3: 2 + 1 +
        // 4 = 7 pieces. Column 0 holds three of them but is listed once, and (3,4) only touches
        // the group diagonally.
        LevelManager.Instance.CheckSameTiled(LevelManager.Instance.Map.GetTiled(0, 0), group, cols);

        Assert.Equal(7, group.Count);
        Assert.Equal(new[] { 0, 1, 2, 3 }, cols.OrderBy(c => c));
        Assert.DoesNotContain(LevelManager.Instance.Map.GetTiled(3, 4), group);
    }

    [Fact]
    public void TargetScoreChangesFormulaAfterLevelTwentyFiveAndStarsFollowTheHostsThresholds()
    {
        TestGame.Start();
        // Each pair is a level and its expected target: level 25 gives 35000 and level 30 gives
        // 45200.
        foreach (int[] levelTarget in new[] { new[] { 25, 35000 }, new[] { 30, 45200 } })
        {
            User.Instance.MaxLevel = levelTarget[0];
            LevelManager.Instance.InitLevelData();
            Assert.Equal(levelTarget[1], LevelManager.Instance.CurLevelTargetScore);
        }
        // With thresholds 1000, 2000 and 3000, a score equal to a threshold already earns that
        // star, and one point less does not.
        foreach (int[] scoreStars in new[] { new[] { 999, 0 }, new[] { 1000, 1 }, new[] { 2999, 2 }, new[] { 3000, 3 } })
        {
            LevelManager.Instance.CurLevelScore = scoreStars[0];
            Assert.Equal(scoreStars[1], LevelManager.Instance.GetCurrentStarLevel());
        }
    }

    [Fact]
    public void AMalformedStarListFallsBackAndIsReportedToTheHost()
    {
        // The host's list has two values where three are needed, so the defaults are used and the
        // error goes to the host through onUnityCrash.
        TestGame.Answer("getStarTargetScoreValueList", "1000,2000");
        TestGame.Start();

        Assert.Equal(new[] { 1000, 2000, 3000 }, LevelManager.Instance.StarScoreList);
        Assert.Contains(TestGame.Calls, c => c.StartsWith("onUnityCrash(condition:InitLevelData error"));
    }

    [Fact]
    public void SpecialLevelsTakeTheirOwnLayoutsAtTheStartAndEveryIntervalAfter()
    {
        // Special levels are switched on with the first three special, starting at level 5 and
        // then every 2 levels; level 1 therefore takes the first egg layout.
        TestGame.Start(status: "send OnGetGameStatusSuccessEvent {\"color_count_type\": 3, \"special_level_switch\": true, \"is_first_three_level_special\": true, \"special_level_start_level\": 5, \"special_level_interval_level\": 2}");
        Assert.Equal(Layout(ResourceManager.Instance.EggsLevelDatas[0]), TestGame.Board());
        // Each pair is a level and the egg layout index it must take; -1 means an ordinary board,
        // checked by the absence of '4' under the three-colour setting.
        foreach (int[] levelLayout in new[] { new[] { 5, 3 }, new[] { 8, 4 }, new[] { 6, -1 } })
        {
            User.Instance.MaxLevel = levelLayout[0];
            LevelManager.Instance.InitLevelData();
            // Map.Create is called after InitLevelData so the board is rebuilt for the level just
            // set.
            LevelManager.Instance.Map.Create();
            if (levelLayout[1] >= 0)
            {
                Assert.Equal(Layout(ResourceManager.Instance.EggsLevelDatas[levelLayout[1]]), TestGame.Board());
            }
            else
            {
                Assert.DoesNotContain('4', TestGame.Board());
            }
        }
    }

    [Fact]
    public void AlternatingModePlaysEachColourCountsRunThenSwitches()
    {
        // Two three-colour levels are followed by one four-colour level, so the starting value and
        // five re-inits give 3, 3, 4, 3, 3, 4.
        TestGame.Start(status: "send OnGetGameStatusSuccessEvent {\"color_count_type\": 3, \"change_color_type_switch\": true, \"three_color_level_count\": 2, \"four_color_level_count\": 1}");
        List<int> colors = new List<int> { User.Instance.ColorNum };
        for (int i = 0; i < 5; i++)
        {
            LevelManager.Instance.InitLevelData();
            colors.Add(User.Instance.ColorNum);
        }
        Assert.Equal(new[] { 3, 3, 4, 3, 3, 4 }, colors);
    }

    [Fact]
    public void RandomThreeColourLayoutsTakeTheHostsColourGroupsInTurn()
    {
        TestGame.Start(status: "send OnGetGameStatusSuccessEvent {\"color_count_type\": 3, \"three_color_random_switch\": true}");
        List<List<int>> groups = LevelManager.Instance.ColorGroups;
        // The first board's colours must match one of the host's groups; the next level must take
        // the following group, wrapping by modulo.
        int first = groups.FindIndex(g => g.OrderBy(c => c).SequenceEqual(Colours()));
        Assert.True(first >= 0);

        LevelManager.Instance.InitLevelData();
        LevelManager.Instance.Map.Create();

        Assert.Equal(groups[(first + 1) % groups.Count].OrderBy(c => c), Colours());
    }

    [Fact]
    public void PiecesFallIntoClearedCellsAndEmptyColumnsCloseUpToTheLeft()
    {
        TestGame.NoEffects();
        TestGame.Start();
        // Column 0 is all colour 1, and the rest alternate 2 and 3 so that no two neighbours
        // match. The exceptions are the two bottom rows, where column 5 holds a '4' pair and
        // column 9 a '5' pair.
        string[] rows = Enumerable.Range(0, 10).Select(r => "1" + new string(Enumerable.Range(1, 9).Select(c => r >= 8 && c == 5 ? '4' : r >= 8 && c == 9 ? '5' : "23"[(r + c) % 2]).ToArray())).ToArray();
        TestGame.SetBoard(rows);

        // Clearing the '4' pair drops the eight pieces above it by two rows, which leaves the top
        // two cells of column 5 empty.
        TestGame.Tap(9, 5);
        TestGame.Run("wait 1");
        string[] fallen = TestGame.Board().Split('\n');
        Assert.Equal("..", "" + fallen[0][5] + fallen[1][5]);
        Assert.Equal(rows.Take(8).Select(r => r[5]), fallen.Skip(2).Select(r => r[5]));

        // Clearing all of column 0 shifts every other column one place left and leaves the
        // rightmost column empty.
        TestGame.Tap(0, 0);
        TestGame.Run("wait 2");
        Assert.Equal(string.Join("\n", fallen.Select(r => r.Substring(1) + ".")), TestGame.Board());

        // A group that leaves a square piece and holes in one column: every piece above a hole falls on.
        TestGame.Start();
        TestGame.SetBoard(EMPTY.Take(3).Concat(new[] { "2222", "3211", "2321", "3222", "3323", "1221", "1233" }).ToArray());
        TestGame.Tap(5, 2);
        TestGame.Run("wait 2");
        // No piece stands over an empty tile: the tile below is 11 characters on, past the line break.
        Assert.DoesNotMatch(@"(?s)[^.\n].{10}\.", TestGame.Board());
    }

    [Fact]
    public void TheSameColourPieceTakesAllOfTheColourWhenFewPiecesAreLeft()
    {
        TestGame.Start();
        // Tapping the 'S' piece clears all nine colour-1 pieces, leaving five 2s in row 1 plus
        // four 2s and two 3s in row 2, which makes 11.
        TestGame.SetBoard("S.........", "1212121212", "1111222233");

        TestGame.Tap(0, 0);
        TestGame.Run("wait 1");

        Assert.Equal(0, TestGame.Board().Count(c => c == '1'));
        Assert.Equal(11, TestGame.Board().Count(c => c == '2' || c == '3'));
    }

    [Fact]
    public void TheHostsAutoClearTypeDecidesWhenALevelWithEffectPiecesLeftEnds()
    {
        // Each case gives the host's auto clear type, the bottom row, and whether the level ends
        // after the pair of 1s beside the effect piece 'A' is cleared. Type 0 does not end here,
        // type 1 ends only when nothing but 'A' remains, and type 2 ends even with a lone 2 left.
        foreach (object[] typeBoardEnds in new[]
        {
            new object[] { 0, "A11.2.....", false },
            new object[] { 1, "A11.2.....", false },
            new object[] { 1, "A11.......", true },
            new object[] { 2, "A11.2.....", true },
        })
        {
            TestGame.NoEffects();
            TestGame.Answer("getEffectOptimizeInfo", new { props_same_color_clear_switch = false });
            TestGame.Answer("getPropOptimizeInfo", new { auto_clear_type = (int)typeBoardEnds[0] });
            TestGame.Start();
            TestGame.SetBoard(EMPTY.Take(9).Append((string)typeBoardEnds[1]).ToArray());

            TestGame.Tap(9, 1);
            TestGame.Run("wait 1");

            Assert.Equal((bool)typeBoardEnds[2], LevelManager.Instance.PlayState == ENPlayState.enEnd);
        }
    }

    private static string Layout(LevelData data)
    {
        // TiledDatas is read as a flat list, ten entries per row, joined the same way as Board().
        return string.Join("\n", Enumerable.Range(0, 10).Select(r => string.Concat(data.TiledDatas.Skip(r * 10).Take(10))));
    }

    private static IEnumerable<int> Colours()
    {
        // The distinct blocker IDs are sorted so that comparing against a colour group ignores
        // order.
        return LevelManager.Instance.Map.TiledArray.Select(t => t.Blocker.ID).Distinct().OrderBy(c => c);
    }
}
