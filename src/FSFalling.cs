/// <summary>
/// 下落状态: FallingManager finishes it once everything has fallen.
/// </summary>
public class FSFalling : FSBase
{
    public override FSStateType StateType { get { return FSStateType.FSFalling; } }

    public override void Start()
    {
        FallingManager.Instance.OnStart(this);
    }
}
