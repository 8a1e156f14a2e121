/// <summary>
/// 开始游戏状态
/// </summary>
public class StartGameState
{
    public void OnEnter()
    {
        // The click feedback panel stays open from the first level on.
        UIManager.Instance.OpenUI<UICtrlPopupHints>();
        StartLevel();
    }

    public void OnReenter()
    {
        StartLevel();
    }

    private void StartLevel()
    {
        SetComposeDatas();
        LevelManager.Instance.InitLevelData();
        UIManager.Instance.OpenUI<UICtrlBeginLevel>();
        LevelManager.Instance.OnPrepareGame();
    }

    /// <summary>
    /// An effect is made only when its host switch is on and the level has reached its activate
    /// level.
    /// </summary>
    private void SetComposeDatas()
    {
        LevelManager.Instance.ComposeDatas.Clear();
        int level = User.Instance.MaxLevel;
        if (AndroidManager.HasBombEffect() && level >= AndroidManager.GetBombActivateLevel())
        {
            AddComposeData(ENBlockerType.enArea, AndroidManager.GetBombCondition(), AndroidManager.GetBombRange());
        }
        if (AndroidManager.HasSameColorProp() && level >= AndroidManager.GetSameColorActivateLevel())
        {
            AddComposeData(ENBlockerType.enSameColor, AndroidManager.GetSameColorCondition(), 0);
            LevelManager.Instance.SameCrushRange = AndroidManager.GetSameColorThresholdValue();
            LevelManager.Instance.SameCrushPer = AndroidManager.GetSameColorClearPercent();
            LevelManager.Instance.SameCrushMax = AndroidManager.GetSameColorMaxValue();
        }
        if (AndroidManager.HasMissileProp() && level >= AndroidManager.GetMissileActivateLevel())
        {
            AddComposeData(ENBlockerType.enSquare, AndroidManager.GetMissileCondition(), AndroidManager.GetMissileClearNumber());
        }
    }

    /// <summary>
    /// condition is [min, max]; without both the effect is left out.
    /// </summary>
    private void AddComposeData(ENBlockerType type, int[] condition, int crushInfo)
    {
        if (condition == null || condition.Length < 2)
        {
            return;
        }
        LevelManager.Instance.ComposeDatas[(int)type] = new ComposeData(condition[0], condition[1], crushInfo);
    }
}
