/// <summary>
/// 效果工厂
/// </summary>
public class EffectFactory
{
    static EffectFactory m_Instance;
    public static EffectFactory Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new EffectFactory();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Constructing another instance replaces the shared one, so Instance returns whichever was
    /// built last.
    /// </summary>
    public EffectFactory()
    {
        m_Instance = this;
    }

    /// <summary>
    /// Returns a new effect on every call; any type other than the three listed, enBase included,
    /// gives null.
    /// </summary>
    public EffectBase Create(ENBlockerType type)
    {
        switch (type)
        {
            case ENBlockerType.enArea:
                return new EffectArea();
            case ENBlockerType.enSameColor:
                return new EffectSameColor();
            case ENBlockerType.enSquare:
                return new EffectSquare();
            default:
                return null;
        }
    }
}
