/*
 * A board piece bound to one Tiled cell: it takes a pooled prefab, shows its icon and animations,
 * and may carry a collectable attachment. On destruction it plays a sound and an effect, may award
 * score, and returns every pooled object. MarkDestroy records the destroy type that Destroy later
 * reads, and Destroy runs the effects before OnDestroyObj clears the tile link and block
 * reference. SameColorBlocker and SquareBlocker reuse this flow with their own prefab type and
 * idle animation, and show tips as a hint effect rather than an animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Board piece that sits on one Tiled cell. Instances are pooled: Init resets every field but the
/// hint count, so a recycled object carries no state from its last use.
/// </summary>
public class Blocker
{
    private const string TIPS_ANIMA = "Anim_Select";
    private const string RESET_ANIMA = "Anim_reset";
    private const string DEFAULT_LAYER = "Default";

    protected BlocerMono m_Mono;
    protected bool m_IsDestroy;
    protected GameObject m_Block;
    protected GameObject m_RedPacket;

    protected int m_Id;
    protected Tiled m_Tiled;
    protected GameObject m_Hint;
    /// <summary>
    /// Set in Create from LevelManager.CurComposeCounts when that map has an entry for this id;
    /// otherwise it stays 0 from Init.
    /// </summary>
    protected int m_Index;
    protected int m_LastBlocker;

    /// <summary>
    /// Shake effect popped by PlaySameColorCrushShakeAnim and returned to the pool in OnDestroyObj.
    /// </summary>
    private GameObject m_SameColorShake;

    /// <summary>
    /// Destroy sounds indexed by id minus one, so ids 1 to 4 get their own sound and other ids fall
    /// back to enDestroy.
    /// </summary>
    private readonly ENSound[] m_MatchAudios = { ENSound.enSelectFirst, ENSound.enSelectSecond, ENSound.enSelectThird, ENSound.enSelectMax };
    /// <summary>
    /// WaitForSeconds objects are kept as fields so each coroutine yield reuses one instance
    /// instead of allocating.
    /// </summary>
    private WaitForSeconds m_DelayClickDailyChest = new WaitForSeconds(1.5f);
    private WaitForSeconds m_DelayPlayCompose = new WaitForSeconds(2.3f);

    /// <summary>
    /// Set by MarkDestroy; TiledMap's color queries skip marked plain pieces when counting.
    /// </summary>
    private bool m_MarkDestroy;
    private ENCollectType m_AttachmentType;
    private ENBlockerType m_DestroyType;
    // Counts the hints that StopTipsAnima and OnDestroyObj remove, so a hint's delayed recycle
    // never takes a later hint.
    private int m_HintRemoveCount;

    public int ID { get { return m_Id; } }
    public int CurIndex { get { return m_Index; } }
    public int LastBlocker { get { return m_LastBlocker; } }
    public bool IsMarkDestroy { get { return m_MarkDestroy; } }
    public Tiled SelfTiled { get { return m_Tiled; } set { m_Tiled = value; } }
    public Vector3 LocalPosition
    {
        get { return m_Block.transform.localPosition; }
        set { m_Block.transform.localPosition = value; }
    }
    // 没有父节点获得到就是世界坐标
    public Vector3 Position { get { return m_Block.transform.position; } }
    public ENCollectType AttachmentType { get { return m_AttachmentType; } }
    public virtual ENBlockerType BlockerType { get { return ENBlockerType.enBase; } }
    public ENBlockerType DestroyType { get { return m_DestroyType; } }

    // 是否是基础类型
    public bool IsBaseBlocker()
    {
        // Ids 1 to 5 are the plain colors; TiledMap counts only these when choosing a color, and
        // PlayDestroyEffect tints only these.
        return m_Id == 1 || m_Id == 2 || m_Id == 3 || m_Id == 4 || m_Id == 5;
    }
    // 是否是效果类型
    public bool IsEffectBlocker()
    {
        return m_Id == (int)ENBlockerId.enEffectArea || m_Id == (int)ENBlockerId.enEffectSameColor || m_Id == (int)ENBlockerId.enEffectSquare;
    }
    // 是否是效果轰炸类型
    public bool IsAreaBlocker()
    {
        return m_Id == (int)ENBlockerId.enEffectArea;
    }
    // 是否是相邻轰炸类型
    public bool IsSameColorBlocker()
    {
        return m_Id == (int)ENBlockerId.enEffectSameColor;
    }
    // 是否是方框轰炸类型
    public bool IsSquareBlocker()
    {
        return m_Id == (int)ENBlockerId.enEffectSquare;
    }

    /// <summary>
    /// Resets per-use state before Create; the hint counter survives, so a DelayRecycle pending
    /// from the previous use, whose hint OnDestroyObj already pushed, still sees a changed count.
    /// </summary>
    public void Init(int id)
    {
        m_Id = id;
        m_Mono = null;
        m_Tiled = null;
        m_Block = null;
        m_SameColorShake = null;
        m_IsDestroy = false;
        m_AttachmentType = ENCollectType.enNone;
        m_DestroyType = ENBlockerType.enNone;
        m_MarkDestroy = false;
        m_Hint = null;
        m_Index = 0;
        m_LastBlocker = 0;
    }

    public virtual void Create(Tiled tiled)
    {
        // The prefab comes from the pool keyed by the virtual BlockerType, so each subclass gets
        // its own prefab.
        m_Block = BlockerManager.Instance.PopBlockerPrefab(BlockerType);
        m_Block.name = m_Id.ToString();
        m_Block.transform.SetParent(LevelManager.Instance.Map.BlockersRoot.transform, false);
        m_Mono = m_Block.GetComponent<BlocerMono>();
        m_Tiled = tiled;
        // m_Tiled must be set first, since SetActive(true) snaps the block to the tile's local
        // position.
        SetActive(true);
        int num;
        // When CurComposeCounts holds this id, the piece records that count and the number of
        // occupied tiles at this moment; an entry of 3 with 40 occupied tiles gives CurIndex 3 and
        // LastBlocker 40.
        if (LevelManager.Instance.CurComposeCounts.TryGetValue(m_Id, out num))
        {
            m_Index = num;
            m_LastBlocker = LevelManager.Instance.Map.GetLastBlockerNum();
        }
        OnCreate();
    }
    // 子类重写方法但也执行相同逻辑的时候由父类执行
    public virtual void OnCreate()
    {
        // Subclasses that override OnCreate without calling this keep their prefab's own sprite
        // and sorting layer.
        m_Mono.Icon.sprite = ResourceManager.Instance.IconTableAsset.GetIcon(m_Id);
        m_Mono.Icon.sortingLayerName = DEFAULT_LAYER;
        PlayAnimation(ENBlockerAnima.enReset);
    }
    // 预合成操作
    public void OnPlayCompose()
    {
        // Only one hint at a time; a second call while one is shown does nothing and schedules no
        // extra recycle.
        if (m_Hint == null)
        {
            m_Hint = ResourcePool.Instance.Pop(GlobalResPath.EffectHint);
            m_Hint.transform.SetParent(m_Block.transform, false);
            m_Hint.transform.localPosition = Vector3.zero;
            m_Hint.SetActive(true);
            // The hint is returned to the pool after 2.3 s. If StopTipsAnima or OnDestroyObj
            // pushes it first, DelayRecycle leaves it and any later hint alone.
            AppFacade.Instance.StartCoroutine(DelayRecycle(m_HintRemoveCount));
        }
    }
    /// <summary>
    /// Worked case: a hint shown with count 0 is pushed by StopTipsAnima (count becomes 1), then
    /// OnPlayCompose shows a new hint and schedules DelayRecycle(1); when the first coroutine wakes
    /// it sees 0 ≠ 1 and leaves the new hint to its own timer.
    /// </summary>
    private IEnumerator DelayRecycle(int removeCount)
    {
        yield return m_DelayPlayCompose;
        if (m_Hint != null && m_HintRemoveCount == removeCount)
        {
            ResourcePool.Instance.Push(GlobalResPath.EffectHint, m_Hint);
            m_Hint = null;
        }
    }

    /// <summary>
    /// Only records the type; nothing is removed until Destroy, which reads it to choose the sound
    /// and whether to score.
    /// </summary>
    public void MarkDestroy(ENBlockerType type = ENBlockerType.enBase) 
    {
        m_MarkDestroy = true;
        m_DestroyType = type;
    }
    public void Destroy()
    {
        // Stops a second Destroy from recycling the same block and pool entry twice; only Init
        // clears the flag.
        if (m_IsDestroy)
        {
            return;
        }
        m_IsDestroy = true;
        // Outside active play the emptied tile is not handed to FallingManager's tile cache.
        if (LevelManager.Instance.PlayState == ENPlayState.enPlay)
        {
            FallingManager.Instance.AddTiledCache(m_Tiled);
        }
        if (m_AttachmentType != ENCollectType.enNone)
        {
            // Passes isClick as false, which DestroyAttachment forwards to the red packet and
            // daily chest notifications.
            DestroyAttachment(m_AttachmentType, false);
        }
        PlayDestroyEffect();
        // Only destroys of type enBomber award score through this path.
        if (m_DestroyType == ENBlockerType.enBomber)
        {
            TryShowScore();
        }
        // Runs last because it nulls m_Tiled and m_Block, which the effect and score steps above
        // still read.
        OnDestroyObj();
    }
    // 尝试显示得分
    private void TryShowScore()
    {
        // No score once the level has reached its end state.
        if (LevelManager.Instance.PlayState == ENPlayState.enEnd)
        {
            return;
        }
        int score;
        if (IsBaseBlocker())
        {
            // 如果是基础元素刷新消除个数是正常元素规则
            score = LevelManager.DES_BASE_SCORE * LevelManager.Instance.DestroyBaseTileds.Count;
        }
        else
        {
            // 如果是效果轰炸类型延迟刷新消除个数
            score = LevelManager.Instance.DesEffectScore;
        }
        // For a plain piece the score scales with the destroyed base tile count, so three entries
        // in DestroyBaseTileds give three times DES_BASE_SCORE; effect pieces use the precomputed
        // DesEffectScore.
        LevelManager.Instance.AddScore(score);
        LevelManager.Instance.ShowScoreEffect(m_Tiled.Position, score);
        EventDispatcher.Notify(GlobalEventsName.Events_DestroyBlocker);
    }

    /// <summary>
    /// Callable directly, as TiledMap.OnDestroy does, which skips Destroy's effects and falling
    /// cache and leaves m_IsDestroy as it was until the next Init.
    /// </summary>
    public void OnDestroyObj()
    {
        // 数据回收
        BlockerManager.Instance.PushBlockerPrefab(m_Block, BlockerType);
        BlockerManager.Instance.PushBlocker(this);
        if (m_RedPacket != null)
        {
            ResourcePool.Instance.Push(GlobalResPath.RedPacketPath, m_RedPacket);
            m_RedPacket = null;
            m_AttachmentType = ENCollectType.enNone;
        }
        if (m_SameColorShake != null)
        {
            ResourcePool.Instance.Push(GlobalResPath.SameColorShake, m_SameColorShake);
            m_SameColorShake = null;
        }
        if (m_Hint != null)
        {
            // Counting this push cancels any pending DelayRecycle for the hint, including one
            // carried into the next use of this pooled object.
            ResourcePool.Instance.Push(GlobalResPath.EffectHint, m_Hint);
            m_Hint = null;
            m_HintRemoveCount++;
        }
        // 解除联系
        m_Tiled.Blocker = null;
        m_Tiled = null;
        m_Block = null;
    }

    // 消除特效
    private void PlayDestroyEffect()
    {
        // Sound plays only for enBase and enArea destroys; a piece destroyed without MarkDestroy
        // keeps enNone from Init and gets only the visual effect.
        if (DestroyType == ENBlockerType.enBase || DestroyType == ENBlockerType.enArea)
        {
            if (User.Instance.EffectOptimizeInfoData.click_effect_sound_same)
            {
                AudioManager.Instance.PlayDestroySound(ENSound.enDestroy);
            }
            else
            {
                // Id 2 gives index 1 and plays enSelectSecond, while id 5 gives index 4, past the
                // four-entry table, and plays enDestroy.
                int destroyIndex = m_Id - 1;
                if (destroyIndex < m_MatchAudios.Length)
                {
                    AudioManager.Instance.PlayDestroySound(m_MatchAudios[destroyIndex]);
                }
                else
                {
                    AudioManager.Instance.PlayDestroySound(ENSound.enDestroy);
                }
            }
        }
        string pieceResPath = GlobalResPath.BlockDestroyPath_A;
        // With click effect type 2, plain pieces use the B effect and tint it by color index id
        // minus one, 0 to 4.
        bool changeIconByColor = User.Instance.EffectOptimizeInfoData.click_effect_type == 2 && IsBaseBlocker();
        if (changeIconByColor)
        {
            pieceResPath = GlobalResPath.BlockDestroyPath_B;
        }
        GameObject piece = ResourcePool.Instance.Pop(pieceResPath);
        piece.transform.position = m_Block.transform.position;
        piece.SetActive(true);
        if (changeIconByColor)
        {
            piece.gameObject.GetComponent<BaseDestroyIcon>().ChangeIconByColor(m_Id - 1);
        }
        ResourcePool.Instance.Push(pieceResPath, piece, 1.2f);
    }

    // 播放动画
    public virtual void PlayAnimation(ENBlockerAnima anima)
    {
        // Stopping and rewinding first makes the requested clip start from its first frame even if
        // it was already playing.
        m_Mono.Animation.Stop();
        m_Mono.Animation.Rewind();
        switch (anima)
        {
            case ENBlockerAnima.enReset:
                m_Mono.Animation.Play(RESET_ANIMA);
                break;
            case ENBlockerAnima.enTips:
                m_Mono.Animation.Play(TIPS_ANIMA);
                break;
        }
    }
    /// <summary>
    /// Removes the hint whether OnPlayCompose or a subclass's tips animation created it.
    /// </summary>
    public void StopTipsAnima()
    {
        if (m_Hint != null)
        {
            ResourcePool.Instance.Push(GlobalResPath.EffectHint, m_Hint);
            m_Hint = null;
            m_HintRemoveCount++;
        }
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            // Requires m_Tiled; activation always snaps the block back onto its tile's local
            // position.
            m_Block.transform.localPosition = m_Tiled.LocalPosition;
        }
        m_Block.SetActive(active);
    }
    // 创建附件
    public void CreateAttachment(ENCollectType type)
    {
        // m_RedPacket holds the attachment object for every collect type, not only red packets.
        m_AttachmentType = type;
        m_RedPacket = ResourcePool.Instance.Pop(GlobalResPath.RedPacketPath);
        BlockerAttachment attachment = m_RedPacket.GetComponent<BlockerAttachment>();
        // Types other than the three below keep the reward entry id.
        int id = (int)EntryUnit.RewardEntry;
        switch (type)
        {
            case ENCollectType.enRedPacket:
                id = (int)EntryUnit.RewardEntry;
                break;
            case ENCollectType.enCoin:
                if (User.Instance.PleasantBoxSwitchData.random_coin_switch)
                {
                    id = (int)EntryUnit.RandomCoin;
                }
                else
                {
                    id = (int)EntryUnit.CoinEntry;
                }
                break;
            case ENCollectType.enDailyChest:
                id = (int)EntryUnit.DailyChestEntry;
                break;
        }
        attachment.Init(id);
        // Parented to the block at its origin so the attachment moves with the piece.
        m_RedPacket.transform.SetParent(m_Block.transform, false);
        m_RedPacket.transform.localPosition = Vector3.zero;
        m_RedPacket.SetActive(true);
    }
    // 销毁附件
    public void DestroyAttachment(ENCollectType type, bool isClick = true)
    {
        // Always returns the object and clears the type; level notifications follow only during
        // play.
        ResourcePool.Instance.Push(GlobalResPath.RedPacketPath, m_RedPacket);
        m_RedPacket = null;
        m_AttachmentType = ENCollectType.enNone;
        if (LevelManager.Instance.PlayState == ENPlayState.enPlay)
        {
            if (type == ENCollectType.enRedPacket)
            {
                if (LevelManager.Instance.RedPacketBlocker != null)
                {
                    LevelManager.Instance.RedPacketBlocker = null;
                }
                // The check reduces to: the level's AttachmentType is enNone or equals this type;
                // only then are prop tips enabled and the platform call made, and the coin and
                // daily chest branches use the same test.
                if (LevelManager.Instance.AttachmentType == ENCollectType.enNone || (LevelManager.Instance.AttachmentType != ENCollectType.enNone && LevelManager.Instance.AttachmentType == type))
                {
                    LevelManager.Instance.IsShowPropTips = true;
                    AndroidManager.ClickCashRedPacket(isClick);
                }
            }
            else if (type == ENCollectType.enCoin)
            { 
                if (LevelManager.Instance.CoinBlocker != null)
                {
                    LevelManager.Instance.CoinBlocker = null;
                }
                if (LevelManager.Instance.AttachmentType == ENCollectType.enNone || (LevelManager.Instance.AttachmentType != ENCollectType.enNone && LevelManager.Instance.AttachmentType == type))
                {
                    LevelManager.Instance.IsShowPropTips = true;
                    AndroidManager.ClickCoinProp();
                }
            }
            else if(type == ENCollectType.enDailyChest)
            {
                if (LevelManager.Instance.DailyChestBlocker != null)
                {
                    LevelManager.Instance.DailyChestBlocker = null;
                }
                if (LevelManager.Instance.AttachmentType == ENCollectType.enNone || (LevelManager.Instance.AttachmentType != ENCollectType.enNone && LevelManager.Instance.AttachmentType == type))
                {
                    LevelManager.Instance.IsShowPropTips = true;
                    AndroidManager.ClickDailyChest(isClick);
                }
            }
        }
    }

    private IEnumerator DelayClickDailyChest(bool isUserActiveClick)
    {
        yield return m_DelayClickDailyChest;
        AndroidManager.ClickDailyChest(isUserActiveClick);
    }

    // 更改图标排序层级，预留的
    public void SetSortingLayer(string layer)
    {
        m_Mono.Icon.sortingLayerName = layer;
    }

    public void PlaySameColorCrushShakeAnim() 
    {
        // Placed by world Position without being parented to the block; OnDestroyObj returns it to
        // the pool.
        m_SameColorShake = ResourcePool.Instance.Pop(GlobalResPath.SameColorShake);
        m_SameColorShake.transform.position = Position;
        m_SameColorShake.SetActive(true);
    }
}

/// <summary>
/// Empty subclass so SameColorBlocker can reach its mono through a typed cast.
/// </summary>
public class SameColorBlocerMono : BlocerMono
{
}

/// <summary>
/// Skips the base icon setup and the Stop/Rewind step; its tips case shows a hint effect with no
/// timed recycle, leaving StopTipsAnima or OnDestroyObj to return it.
/// </summary>
public class SameColorBlocker : Blocker
{
    private const string RESET_ANIMA = "samecolor_idle";

    public override ENBlockerType BlockerType { get { return ENBlockerType.enSameColor; } }

    private SameColorBlocerMono m_SelfMono;

    public override void OnCreate()
    {
        m_SelfMono = m_Mono as SameColorBlocerMono;
        PlayAnimation(ENBlockerAnima.enReset);
    }

    public override void PlayAnimation(ENBlockerAnima anima)
    {
        switch (anima)
        {
            case ENBlockerAnima.enReset:
                m_SelfMono.Animation.Play(RESET_ANIMA);
                break;
            case ENBlockerAnima.enTips:
                // Only one hint at a time, as in OnPlayCompose.
                if (m_Hint == null)
                {
                    m_Hint = ResourcePool.Instance.Pop(GlobalResPath.EffectHint);
                    m_Hint.transform.SetParent(m_Block.transform, false);
                    m_Hint.transform.localPosition = Vector3.zero;
                    m_Hint.SetActive(true);
                }
                break;
        }
    }
}

/// <summary>
/// Empty subclass used as the mono type for SquareBlocker's cast.
/// </summary>
public class SquareBlocerMono : BlocerMono
{
}

/// <summary>
/// Same flow as SameColorBlocker, with the enSquare prefab and its own idle clip.
/// </summary>
public class SquareBlocker : Blocker
{
    private const string RESET_ANIMA = "square_idle";

    public override ENBlockerType BlockerType { get { return ENBlockerType.enSquare; } }

    private SquareBlocerMono m_SelfMono;

    public override void OnCreate()
    {
        m_SelfMono = m_Mono as SquareBlocerMono;
        PlayAnimation(ENBlockerAnima.enReset);
    }

    public override void PlayAnimation(ENBlockerAnima anima)
    {
        switch (anima)
        {
            case ENBlockerAnima.enReset:
                m_SelfMono.Animation.Play(RESET_ANIMA);
                break;
            case ENBlockerAnima.enTips:
                if (m_Hint == null)
                {
                    m_Hint = ResourcePool.Instance.Pop(GlobalResPath.EffectHint);
                    m_Hint.transform.SetParent(m_Block.transform, false);
                    m_Hint.transform.localPosition = Vector3.zero;
                    m_Hint.SetActive(true);
                }
                break;
        }
    }
}
