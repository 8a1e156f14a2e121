/// <summary>
/// One step of a turn; Finish hands over to the next state.
/// </summary>
public abstract class FSBase
{
    public abstract FSStateType StateType { get; }

    public virtual void Reset()
    {
    }

    public abstract void Start();

    public virtual void Finish()
    {
        FSManager.Instance.CheckNextState();
    }
}
