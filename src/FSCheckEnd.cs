/// <summary>
/// 检查结束状态: FSManager decides the end itself, so this state finishes at once.
/// </summary>
public class FSCheckEnd : FSBase
{
    public override FSStateType StateType { get { return FSStateType.FSCheckEnd; } }

    public override void Start()
    {
        Finish();
    }
}
