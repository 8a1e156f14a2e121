/*
 * These tests play a seeded game to its end through TestGame and check what happens once no
 * tappable group is left. The leftover pieces are cleared, and the host is asked for a bonus for
 * them. The level then either upgrades and writes MaxLevel to PlayerPrefs.json, or, when the score
 * misses the target, asks the host to show a restart alert. The last test follows the host's
 * next-level event through the coin flight to a fresh board for level 2.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    [Fact]
    public void NoGroupLeftClearsTheRestShowsTheBonusAndUpgradesTheLevel()
    {
        TestGame.NoEffects();
        TestGame.Start(seed: 8);
        TestGame.PlayToEnd();
        int left = LevelManager.Instance.DestroyBaseTileds.Count;
        // Just after the end, clearing of the leftovers has begun but not finished, so some but
        // not all of the left pieces remain.
        Assert.InRange(TestGame.Pieces, 1, left - 1);

        TestGame.Run("wait 5");
        Assert.Equal(0, TestGame.Pieces);
        // The host gets the leftover count both for the reward lookup and as the first argument of
        // the clearing-finished call.
        Assert.Contains("getLastChessRewardValue(" + left + ")", TestGame.Calls);
        Assert.Contains(TestGame.Calls, c => c.StartsWith("onGameClickDisappearFinished(" + left + ", "));
        int score = LevelManager.Instance.CurLevelScore;
        // 800 is the level-1 target, so a score at or above it upgrades the level.
        Assert.True(score >= 800);
        // The upgrade carries the new level and the final score, and it shows in User, in the
        // prefs file and in leaving the game.
        Assert.Contains("upgradeLevel(2, " + score + ")", TestGame.Calls);
        Assert.Equal(2, User.Instance.MaxLevel);
        Assert.Contains("\"MaxLevel\":2", File.ReadAllText("PlayerPrefs.json"));
        Assert.False(AppFacade.Instance.IsInGame);
    }

    [Fact]
    public void AScoreBelowTheTargetAsksTheHostToShowTheRestartAlert()
    {
        // Preset prefs plus keepPrefs start the game at level 30, whose target one play cannot
        // reach.
        File.WriteAllText("PlayerPrefs.json", "{\"MaxLevel\": 30}");
        TestGame.NoEffects();
        TestGame.Start(keepPrefs: true);
        Assert.Equal(45200, LevelManager.Instance.CurLevelTargetScore);

        TestGame.PlayToEnd();
        int left = LevelManager.Instance.DestroyBaseTileds.Count;
        // The end panel appears 0.05 s per leftover plus 0.2 s later, so 10 left waits 0.7 s; the
        // invariant culture keeps a dot as the decimal mark in the command.
        TestGame.Run("wait " + (left * 0.05f + 0.2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Contains("GameEndNumText text \"剩余" + left + "个棋子\"", Engine.ScreenDump());
        Assert.Contains("GameEndScoreText text \"奖励500分\"", Engine.ScreenDump());
        TestGame.Run("wait 5");

        Assert.Contains("onRestartAlertShow()", TestGame.Calls);
        Assert.DoesNotContain(TestGame.Calls, c => c.StartsWith("upgradeLevel"));
        Assert.Equal(30, User.Instance.MaxLevel);
    }

    [Fact]
    public void TheNextLevelFliesTheCoinsThenBuildsANewBoard()
    {
        TestGame.NoEffects();
        TestGame.Start();
        TestGame.PlayToEnd();
        TestGame.Run("wait 6", "send OnLoadNextLevelEvent {\"total_coin\": 12.9}", "wait 0.5");
        Assert.Contains("FlyCoin(Clone)/Icon sprite fly_coin", Engine.ScreenDump());
        long coins = 0;
        // The listener is added after the flight starts and catches the refresh sent when it
        // lands.
        EventDispatcher.AddListener<long>(GlobalEventsName.Events_Receive_RefreshCoinValue, value => coins = value);

        TestGame.Run("wait 3.5");

        // 12.9 coins arrive as the long 12, with the fraction dropped.
        Assert.Equal(12, coins);
        Assert.Equal(2, TestGame.Calls.Count(c => c == "onStartGame(False)"));
        Assert.Equal(100, TestGame.Pieces);
        // The level-2 target works out to 2 × 800 + 25 × 2 = 1650, and the score restarts at 0.
        Assert.Equal(2 * 800 + 25 * 2, LevelManager.Instance.CurLevelTargetScore);
        Assert.Equal(0, LevelManager.Instance.CurLevelScore);
    }
}
