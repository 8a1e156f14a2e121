/*
 * Resolves a tap. A plain group (DestroyType enBase) is destroyed and scored, and a group size
 * inside a compose range builds an effect piece on the tapped tile. A tapped effect piece runs its
 * EffectBase, whose callback scores the base and effect tiles and reports to the host. Both paths
 * end in Finish.
 */
using System.Collections.Generic;

/// <summary>
/// 销毁状态: clears the tapped group, or runs the tapped effect piece.
/// </summary>
public class FSDestroyBlockers : FSBase
{
    private int m_PropId;
    private int m_CreateLastBlocker;

    public override FSStateType StateType { get { return FSStateType.FSDestroyBlockers; } }

    public override void Start()
    {
        if (LevelManager.Instance.DestroyType == ENBlockerType.enBase)
        {
            DestroyBase();
        }
        else
        {
            StartEffect();
        }
    }

    private void DestroyBase()
    {
        LevelManager levelManager = LevelManager.Instance;
        List<Tiled> tileds = levelManager.DestroyBaseTileds;
        int count = tileds.Count;
        for (int i = 0; i < count; i++)
        {
            tileds[i].Blocker.Destroy();
        }
        // Each of the n pieces scores DES_BASE_SCORE * n.
        int score = LevelManager.DES_BASE_SCORE * count;
        // With 5 pieces, each shows 5 * DES_BASE_SCORE and the total added is 25 * DES_BASE_SCORE.
        levelManager.AddScore(score * count);
        levelManager.ShowScore(tileds, null, score, 0);
        EventDispatcher.Notify<int, bool>(GlobalEventsName.Events_ShowHint, count, true);

        ENBlockerType composeType = GetComposeType(count);
        if (composeType != ENBlockerType.enNone)
        {
            CreateComposeEffect(composeType);
        }
        Finish();
    }

    /// <summary>
    /// Returns the key of the first entry in the dictionary's enumeration whose inclusive range
    /// holds count, so overlapping ranges resolve by that order; no match gives enNone and no piece
    /// is built.
    /// </summary>
    private ENBlockerType GetComposeType(int count)
    {
        foreach (KeyValuePair<int, ComposeData> kv in LevelManager.Instance.ComposeDatas)
        {
            if (count >= kv.Value.MinCount && count <= kv.Value.MaxCount)
            {
                return (ENBlockerType)kv.Key;
            }
        }
        return ENBlockerType.enNone;
    }

    /// <summary>
    /// The effect piece stands where the group was tapped; that tile is kept out of the refill.
    /// </summary>
    private void CreateComposeEffect(ENBlockerType type)
    {
        Tiled tiled = LevelManager.Instance.ClickTiled;
        FallingManager.Instance.RemoveTiledCache(tiled);
        ENBlockerId id = ENBlockerId.enEffectArea;
        if (type == ENBlockerType.enSameColor)
        {
            id = ENBlockerId.enEffectSameColor;
        }
        else if (type == ENBlockerType.enSquare)
        {
            id = ENBlockerId.enEffectSquare;
        }
        Blocker blocker = BlockerManager.Instance.Build((int)id, tiled);
        LevelManager.Instance.CurComposeEffect = blocker;
        AndroidManager.PropCreate((int)type - 1, blocker.CurIndex, blocker.LastBlocker);

        // 首次合成显示道具说明
        if (User.Instance.GetShowEffectGuide(type) == 0)
        {
            // The flag is set before the guide opens, so the guide shows only on the first compose
            // of each type.
            User.Instance.SetShowEffectGuide(type, 1);
            User.Instance.OnShowEffectGuide(type);
            User.Instance.GuideType = ENGuideType.enEffect;
            UIManager.Instance.OpenUI<UICtrlEffectGuid>(new object[] { type });
        }
    }

    private void StartEffect()
    {
        LevelManager levelManager = LevelManager.Instance;
        Blocker origin = levelManager.ClickTiled.Blocker;
        // Read before the effect runs, as EffectArea marks and destroys the origin piece.
        m_PropId = origin.CurIndex;
        m_CreateLastBlocker = origin.LastBlocker;
        EffectBase effect = EffectFactory.Instance.Create(levelManager.DestroyType);
        levelManager.Effects.Add(effect);
        effect.Reset(levelManager.ClickTiled, OnEffectFinish);
        // EffectArea calls OnEffectFinish from inside OnStart, so for it scoring and Finish happen
        // before this method returns.
        effect.OnStart();
    }

    private void OnEffectFinish()
    {
        LevelManager levelManager = LevelManager.Instance;
        int baseCount = levelManager.DestroyBaseTileds.Count;
        int effectCount = levelManager.DestroyEffectTileds.Count;
        int baseScore = LevelManager.DES_BASE_SCORE * baseCount;
        // Base tiles score quadratically as in DestroyBase, and effect tiles a flat DesEffectScore
        // each: 4 base and 3 effect tiles give 16 * DES_BASE_SCORE + 3 * DesEffectScore.
        levelManager.AddScore(baseScore * baseCount + levelManager.DesEffectScore * effectCount);
        levelManager.ShowScore(levelManager.DestroyBaseTileds, levelManager.DestroyEffectTileds, baseScore, levelManager.DesEffectScore);
        int left = levelManager.Map.GetLastBlockerNum();
        // The last argument subtracts the remaining count from the LastBlocker value read in
        // StartEffect; for example, 80 and 62 left give 18.
        AndroidManager.PropClick((int)levelManager.AttachmentType, (int)levelManager.DestroyType - 1, baseCount + effectCount, m_PropId, left, m_CreateLastBlocker - left);
        Finish();
    }
}
