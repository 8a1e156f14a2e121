/*
 * These tests cover startup, from Unity's init to a standing board. With status: null the host's
 * game status is held back, so the loading panel stays up until TestGame.STATUS sends it. The
 * tests check the order of host calls, the progress bar, the age button, and the failure,
 * show-again and reload paths.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheHostsLoadingPanelWithItsBarEasingForward()
    {
        TestGame.Start(status: null);
        TestGame.Run("wait 1");

        // Only on* calls and the two getters are kept, and they must come in this order, ending
        // with the start of loading.
        Assert.Equal(new[] { "onUnityInitFinished()", "getTreasureBoxSwitch()", "getLoadingUiConfig()", "onStartLoading()" },
            TestGame.Calls.Where(c => c.StartsWith("on") || c == "getTreasureBoxSwitch()" || c == "getLoadingUiConfig()"));
        string screen = Engine.ScreenDump();
        Assert.Contains("State1_Tip_txt text \"Loading, please wait\"", screen);
        // The four characters after the fill label are parsed as the bar value. After one second
        // it has eased forward but stays short of full while no status has come.
        float fill = float.Parse(screen.Split("Progress image fill ")[1].Substring(0, 4), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(fill, 0.5f, 0.98f);

        TestGame.Run("click Launch/UIRoot/UICtrlLoading(Clone)/RightAgeBtn");
        Assert.Equal("onClickRightAgeIcon()", TestGame.Calls.Last());
    }

    [Fact]
    public void GameStatusEndsLoadingAndATenByTenBoardStands()
    {
        TestGame.Start(status: null);
        // Half a second after the status, the bar is gone and the begin-level banner shows level
        // 1.
        TestGame.Run(TestGame.STATUS, "wait 0.5");

        Assert.DoesNotContain("Progress", Engine.ScreenDump());
        Assert.Contains("UICtrlBeginLevel(Clone)/LevelTxt text \"1\"", Engine.ScreenDump());
        TestGame.Run("wait 2.5");
        // After another 2.5 s, the last loading call is onLoadingFinished.
        Assert.Equal("onLoadingFinished()", TestGame.Calls.Last(c => c.StartsWith("onLoading")));
        Assert.Contains("onStartGame(False)", TestGame.Calls);
        Assert.Equal(Vector3.zero, CameraManager.Instance.Camera2D.transform.localPosition);
        Assert.Equal(new[] { 1000, 2000, 3000 }, LevelManager.Instance.StarScoreList);
        Assert.Equal(800, LevelManager.Instance.CurLevelTargetScore);
        // Counting the blocker sprites in the screen dump confirms a full 10×10 board.
        string[] pieces = Engine.ScreenDump().Split('\n').Where(l => l.Contains("/Blockers/") && l.Contains("sprite block_")).ToArray();
        Assert.Equal(100, pieces.Length);
    }

    [Fact]
    public void LoadingTroubleStopsTheBarThenLoadsAgainAndReloadStartsTheSameLevel()
    {
        TestGame.Start(status: null);
        // A status failure removes the bar, and OnShowLoadingEvent brings it back with a second
        // onStartLoading.
        TestGame.Run("wait 1", "send OnGetGameStatusFailureEvent", "wait 1");
        Assert.DoesNotContain("Progress", Engine.ScreenDump());

        TestGame.Run("send OnShowLoadingEvent", "wait 0.5");
        Assert.Contains("Progress image fill", Engine.ScreenDump());
        Assert.Equal(2, TestGame.Calls.Count(c => c == "onStartLoading()"));
        TestGame.Run(TestGame.STATUS, "wait 3");
        Assert.Contains("onStartGame(False)", TestGame.Calls);

        // A reload empties the board and starts loading a third time. After the status,
        // onStartGame(True) marks the restart, and the level stays at 1.
        TestGame.Run("send OnReLoadingDataEvent", "wait 1");
        Assert.Equal(0, TestGame.Pieces);
        Assert.Equal(3, TestGame.Calls.Count(c => c == "onStartLoading()"));
        TestGame.Run(TestGame.STATUS, "wait 3");
        Assert.Contains("onStartGame(True)", TestGame.Calls);
        Assert.Equal(100, TestGame.Pieces);
        Assert.Equal(1, User.Instance.MaxLevel);
    }
}
