/*
 * One cell of the square board: it owns a root GameObject placed by row and column plus a tile
 * visual instantiated once. It holds the level's raw value for the cell and turns that value into
 * a Blocker through BlockerManager. TiledMap calls Create, then InitData, then CreateBlocker, and
 * neighbor lookups ask the map, which returns null off the board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tiled
{
    // 编辑器静态数据构建基本单位
    public const float WIDTH = 1.04f;
    /// <summary>
    /// Cell pitch in local units; rows grow downward, so row 2, col 3 sits at (3.12, -2.08).
    /// </summary>
    public const float HEIGHT = 1.04f;

    private GameObject m_TiledRoot;
    private GameObject m_Tiled;
    private TiledMono m_TiledMono;
    private int m_TiledData;

    private TiledMap m_TiledMap;
    private int m_Guid;
    private int m_Row;
    private int m_Col;
    private Blocker m_Blocker;

    public int Guid { get { return m_Guid; } }
    public int Row { get { return m_Row; } }
    public int Col { get { return m_Col; } }
    public Blocker Blocker { get { return m_Blocker; } set { m_Blocker = value; } }
    /// <summary>
    /// Same lookups as GetNeighborTop and GetNeighborBottom.
    /// </summary>
    public Tiled PrevTiled { get { return m_TiledMap.GetTiled(m_Row - 1, m_Col); } }
    public Tiled NextTiled { get { return m_TiledMap.GetTiled(m_Row + 1, m_Col); } }
    public Vector3 LocalPosition { get { return m_TiledRoot.transform.localPosition; } }
    public Vector3 Position { get { return m_TiledRoot.transform.position; } }

    public void Create(int guid, TiledMap tiledMap, GameObject parent, int row, int col, string name)
    {
        m_Guid = guid;
        m_TiledMap = tiledMap;
        m_Row = row;
        m_Col = col;
        // GameObjects are made only on the first Create; later calls update ids and coordinates
        // but keep the original position.
        if (m_TiledRoot == null)
        {
            m_TiledRoot = new GameObject(name);
            m_TiledRoot.transform.SetParent(parent.transform, false);
            m_TiledRoot.transform.localPosition = new Vector2(col * WIDTH, -row * HEIGHT);
        }
        if (m_Tiled == null)
        {
            m_Tiled = GameObject.Instantiate(ResourcePool.Instance.TiledPrefab);
            m_Tiled.transform.SetParent(m_TiledRoot.transform, false);
            m_TiledMono = m_Tiled.GetComponent<TiledMono>();
        }
    }

    // 先初始化数据结构生成
    public void InitData(int tiledData)
    {
        m_TiledData = tiledData;
    }

    // 在生成的同时创建内部的元素
    public void CreateBlocker(int group)
    {
        int blockerType = m_TiledData;
        // Without a usable group only 0 is randomized, drawn via RandomRange(1, ColorNum + 1); any
        // other value is used as is.
        if (group == -1 || LevelManager.Instance.ColorGroups.Count == 0)
        {
            // 不随机生成颜色组，而是指定固定某个颜色
            if (blockerType == 0)
            {
                blockerType = LevelManager.Instance.RandomRange(1, User.Instance.ColorNum + 1);
            }
        }
        else
        {
            // 使用随机分组
            List<int> colors = LevelManager.Instance.ColorGroups[group];
            // With group colors [3, 5, 2], a value of 0 picks one of those at random, 2 becomes 5,
            // and 7 is past the list and stays 7; an empty or null list leaves the value
            // unchanged.
            if (colors != null && colors.Count > 0)
            {
                if (blockerType == 0)
                {
                    blockerType = colors[LevelManager.Instance.RandomRange(0, colors.Count)];
                }
                else if (blockerType <= colors.Count)
                {
                    blockerType = colors[blockerType - 1];
                }
            }
        }
        // Build gets this tile so the new Blocker is bound to it, and the result is stored as the
        // tile's occupant.
        m_Blocker = BlockerManager.Instance.Build(blockerType, this);
    }

    // 获取【上】元素
    public Tiled GetNeighborTop()
    {
        return m_TiledMap.GetTiled(m_Row - 1, m_Col);
    }
    // 获取【下】元素
    public Tiled GetNeighborBottom()
    {
        return m_TiledMap.GetTiled(m_Row + 1, m_Col);
    }
    // 获取【左】元素
    public Tiled GetNeighborLeft()
    {
        return m_TiledMap.GetTiled(m_Row, m_Col - 1);
    }
    // 获取【右】元素
    public Tiled GetNeighborRight()
    {
        return m_TiledMap.GetTiled(m_Row, m_Col + 1);
    }
    // 获取【右上】元素
    public Tiled GetNeighborTopRight()
    {
        return m_TiledMap.GetTiled(m_Row - 1, m_Col + 1);
    }
    // 获取【左上】元素
    public Tiled GetNeighborTopLeft()
    {
        return m_TiledMap.GetTiled(m_Row - 1, m_Col - 1);
    }
    // 获取【右下】元素
    public Tiled GetNeighborBottomRight()
    {
        return m_TiledMap.GetTiled(m_Row + 1, m_Col + 1);
    }
    // 获取【左下】元素
    public Tiled GetNeighborBottomLeft()
    {
        return m_TiledMap.GetTiled(m_Row + 1, m_Col - 1);
    }

}
