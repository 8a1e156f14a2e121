/*
 * Map prefab component exposing the tile, blocker and background containers TiledMap uses.
 */
using UnityEngine;

public class TiledMapMono : MonoBehaviour
{
    public GameObject Tileds;
    public GameObject Blockers;
    public GameObject MapBackGround;
}
