/*
 * Owns the 10×10 board: it instantiates the map prefab, lays out one Tiled per cell in row-major
 * order with guid equal to row × 10 + col, and fills each cell from LevelData using the color
 * group given to Init. Init must be called before Create, and Create can be rerun to refill the
 * board while reusing existing GameObjects and tiles. Board queries scan the whole array to count
 * occupied cells, pick the most or least common plain color, and decide whether any move remains;
 * OnDestroy recycles every blocker but keeps the tiles.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class TiledMap
{
    private TiledMapMono m_MapMono;
    private GameObject m_GameObject;

    public Tiled[] TiledArray { get { return m_TiledArray; } }
    public const int ROWS = 10;
    public const int COLS = 10;

    public Vector3 Position { get { return m_GameObject.transform.position; } }
    public GameObject BlockersRoot { get { return m_MapMono.Blockers; } }
    /// <summary>
    /// Scratch counts reused by both color queries and cleared at the start of each.
    /// </summary>
    private Dictionary<int, int> m_ColorCounts = new Dictionary<int, int>(); 

    private StringBuilder m_Strbuilder;
    private LevelData m_LevelData;
    private Tiled[] m_TiledArray;
    private Vector3 m_MapTopPos = Vector3.zero;
    /// <summary>
    /// -1 means no color group, so Tiled.CreateBlocker picks from all colors.
    /// </summary>
    private int m_RandomColorGroup = -1;

    public TiledMap()
    {
        m_Strbuilder = new StringBuilder();
    }

    public void Init(LevelData levelData, int group)
    {
        m_RandomColorGroup = group;
        m_LevelData = levelData;
    }

    // 获取地图上的UI位置
    public Vector3 GetMapTopUIPos()
    {
        // Zero doubles as the not-yet-computed marker, so the value is worked out on the first
        // call and then reused.
        if (m_MapTopPos == Vector3.zero)
        {
            m_MapTopPos = new Vector3(LevelManager.Instance.BomberStart.x, m_TiledArray[0].Position.y + 1.56f, 0);
        }
        return m_MapTopPos;
    }
    // 获取指定元素上的UI位置，棋盘上面
    public Vector3 GetTiledTopUIPos(RectTransform root)
    {
        // 0.7 tile heights, 0.728 units, above the first tile, which is row 0, col 0.
        Vector3 worldPos = m_TiledArray[0].Position + new Vector3(0, Tiled.HEIGHT * 0.7f, 0);
        return Utils.Get2DRectPos(root, worldPos);
    }
    // 获取指定位置元素上的UI位置
    public Vector3 GetTiledUIPos(RectTransform root, int index)
    {
        // index is a guid and must lie in 0 to 99.
        Vector3 worldPos = m_TiledArray[index].Position + new Vector3(0, Tiled.HEIGHT * 0.7f, 0);
        return Utils.Get2DRectPos(root, worldPos);
    }

    // 游戏中的场景都是动态生成的类，都是通过预制体获得
    public void Create()
    {
        // 创建游戏地图根节点
        if (m_GameObject == null)
        {
            m_GameObject = GameObject.Instantiate(ResourceManager.Instance.LoadAsset<GameObject>(GlobalResPath.TiledMapPath));
            m_MapMono = m_GameObject.GetComponent<TiledMapMono>();
            // 4.68 is 4.5 × Tiled.WIDTH, the midpoint between the first and last cell centers at 0
            // and 9.36, and the background's local offset of (4.68, -4.68) uses the same midpoint.
            float x = -4.68f;
            // TopOffset is scaled by 0.01 before it lowers the board.
            float y = 3.12f - User.Instance.TopOffset * 0.01f;
            m_GameObject.transform.position = new Vector3(x, y, 0);
            m_GameObject.SetActive(true);
            m_MapMono.MapBackGround.transform.localPosition = new Vector3(4.68f, -4.68f, 0);
        }
        if (m_TiledArray == null)
        {
            m_TiledArray = new Tiled[ROWS * COLS];
        }
        // 数据初始化
        for (int row = 0; row < ROWS; row++)
        {
            for (int col = 0; col < COLS; col++)
            {
                // Row-major guid, so row 3, col 7 gives 37; GetTiled(row, col) uses the same
                // formula.
                int guid = row * COLS + col;
                // 初始化地图单位数据
                if (m_TiledArray[guid] == null)
                {
                    m_TiledArray[guid] = new Tiled();
                    // Names are 1-based, so row 0, col 2 becomes tiled_1_3.
                    m_Strbuilder.Clear();
                    m_Strbuilder.Append("tiled_");
                    m_Strbuilder.Append(row + 1);
                    m_Strbuilder.Append("_");
                    m_Strbuilder.Append(col + 1);
                    m_TiledArray[guid].Create(guid, this, m_MapMono.Tileds, row, col, m_Strbuilder.ToString());
                }
                // 初始化关卡数据
                int tiledBlockerData = m_LevelData.GetTiledData(guid);
                m_TiledArray[guid].InitData(tiledBlockerData);
                m_TiledArray[guid].CreateBlocker(m_RandomColorGroup);
            }
        }
    }

    // 按照行列获取方形地图中对应的地图单位
    public Tiled GetTiled(int row, int col)
    {
        // 行列差判定
        if (row < 0 || row > ( ROWS - 1) || col < 0 || col > ( COLS - 1))
        {
            return null;
        }
        // 行列查找
        return m_TiledArray[row * COLS + col];
    }
    // 按照guid获取刚开始生成的元素
    public Tiled GetTiled(int guid)
    {
        // Linear search by stored Guid; since Create stores each tile at its guid index, it finds
        // the same tile as direct indexing.
        for (int i = 0; i < m_TiledArray.Length; i++) 
        {
            if (m_TiledArray[i].Guid == guid)
            {
                return m_TiledArray[i];
            }
        }
        return null;
    }

    // 获取最后剩余的元素个数
    public int GetLastBlockerNum()
    {
        // Counts every occupied cell, including pieces already marked for destruction.
        int count = 0;
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            if (tiled != null && tiled.Blocker != null)
            {
                count++;
            }
        }
        return count;
    }

    // 查找棋盘中收集最多色块
    public void GetMostColorBlockers(List<Blocker> blockers)
    {
        m_ColorCounts.Clear();
        // 统计所有普通可消除元素
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            // Only unmarked plain pieces count toward the tally.
            if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsMarkDestroy && tiled.Blocker.IsBaseBlocker())
            {
                int blockerID = tiled.Blocker.ID;
                int count;
                if (m_ColorCounts.TryGetValue(blockerID, out count))
                {
                    m_ColorCounts[blockerID]++;
                }
                else
                {
                    m_ColorCounts.Add(blockerID, 1);
                }
            }
        }
        // 选出个数最多的元素颜色，用以确定炸弹的指向的元素类型
        int maxNum = 0;
        int maxID = 0;
        foreach (KeyValuePair<int, int> kv in m_ColorCounts)
        {
            // Strictly greater keeps the first color reached in dictionary order on a tie; with no
            // plain pieces maxID stays 0 and the list is left untouched.
            if (kv.Value > maxNum)
            {
                maxNum = kv.Value;
                maxID = kv.Key;
            }
        }
        // 收集该元素类型
        if (maxID > 0)
        {
            for (int i = 0; i < m_TiledArray.Length; i++)
            {
                Tiled tiled = m_TiledArray[i];
                // This pass adds every piece of that id, marked or carrying an attachment, and
                // appends to the caller's list without clearing it.
                if (tiled != null && tiled.Blocker != null && tiled.Blocker.ID == maxID)
                {
                    blockers.Add(tiled.Blocker);
                }
            }
        }
    }

    // 查找棋盘中收集最少色块
    public void GetMinColorBlockers(List<Blocker> blockers)
    {
        m_ColorCounts.Clear();
        // 统计所有普通可消除元素
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsMarkDestroy && tiled.Blocker.IsBaseBlocker())
            {
                int blockerID = tiled.Blocker.ID;
                int count;
                if (m_ColorCounts.TryGetValue(blockerID, out count))
                {
                    m_ColorCounts[blockerID]++;
                }
                else
                {
                    m_ColorCounts.Add(blockerID, 1);
                }
            }
        }
        // 选出个数最少的元素颜色，用以确定炸弹的指向的元素类型
        int minNum = 100;
        int minID = 0;
        foreach (KeyValuePair<int, int> kv in m_ColorCounts)
        {
            if (kv.Value < minNum)
            {
                minNum = kv.Value;
                minID = kv.Key;
            }
        }
        // 收集该元素类型
        if (minID > 0)
        {
            for (int i = 0; i < m_TiledArray.Length; i++)
            {
                Tiled tiled = m_TiledArray[i];
                // Unlike the most-color query, pieces carrying an attachment are left out here.
                if (tiled != null && tiled.Blocker != null && tiled.Blocker.ID == minID && tiled.Blocker.AttachmentType == ENCollectType.enNone)
                {
                    blockers.Add(tiled.Blocker);
                }
            }
        }
    }

    // 检测棋盘局面是否结束
    public int CheckEnd()
    {
        // Returns the guid of the first cell in row-major order that holds an effect piece or has
        // an orthogonal neighbor with the same id, or -1 when none does.
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            if (tiled != null && tiled.Blocker != null)
            {
                if (tiled.Blocker.IsEffectBlocker())
                {
                    return tiled.Guid;
                }
                if (CheckSameBlockerId(tiled))
                { 
                    return tiled.Guid;
                }
            }
        }
        return -1;
    }

    public bool CheckOnlyEffect()
    {
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            // True when every occupied cell holds an effect piece, and also for an empty board.
            if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsEffectBlocker())
            {
                return false;
            }
        }
        return true;
    }

    public bool CheckBlockerNoSame()
    {
        for (int i = 0; i < m_TiledArray.Length; i++)
        {
            Tiled tiled = m_TiledArray[i];
            // Effect pieces are skipped as starting points; true means no two orthogonal neighbors
            // share a plain id.
            if (tiled != null && tiled.Blocker != null && !tiled.Blocker.IsEffectBlocker())
            {
                if (CheckSameBlockerId(tiled))
                {
                    return false;
                }
            }
        }
        return true;
    }

    // 检测是否相同元素
    private bool CheckSameBlockerId(Tiled tiled)
    {
        int id = tiled.Blocker.ID;
        // Checks only the four orthogonal neighbors; diagonal matches do not count.
        Tiled neighbor = tiled.GetNeighborTop();
        if (neighbor != null && neighbor.Blocker != null && neighbor.Blocker.ID == id)
        {
            return true;
        }
        neighbor = tiled.GetNeighborBottom();
        if (neighbor != null && neighbor.Blocker != null && neighbor.Blocker.ID == id)
        {
            return true;
        }
        neighbor = tiled.GetNeighborLeft();
        if (neighbor != null && neighbor.Blocker != null && neighbor.Blocker.ID == id)
        {
            return true;
        }
        neighbor = tiled.GetNeighborRight();
        if (neighbor != null && neighbor.Blocker != null && neighbor.Blocker.ID == id)
        {
            return true;
        }
        return false;
    }

    // 回收地图上所有的di单位
    public void OnDestroy()
    {
        if (m_TiledArray != null)
        {
            for (int i = 0; i < m_TiledArray.Length; i++)
            {
                if (m_TiledArray[i] != null && m_TiledArray[i].Blocker != null)
                {
                    // OnDestroyObj also clears each tile's Blocker, leaving the tiles and their
                    // GameObjects ready for the next Create.
                    m_TiledArray[i].Blocker.OnDestroyObj();
                }
            }
        }
    }
}
