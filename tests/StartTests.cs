using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GameStatusEndsLoadingAndATenByTenBoardStands()
    {
        TestGame.Start();

        Assert.Contains("onUnityInitFinished()", TestGame.Calls);
        Assert.Contains("onLoadingFinished()", TestGame.Calls);
        Assert.Contains("onStartGame(False)", TestGame.Calls);
        string[] pieces = Engine.ScreenDump().Split('\n').Where(l => l.Contains("/Blockers/") && l.Contains("sprite block_")).ToArray();
        Assert.Equal(100, pieces.Length);
    }
}
