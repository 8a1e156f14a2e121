/*
 * Empty component that Tiled fetches from each instantiated tile prefab.
 */
using UnityEngine;

public class TiledMono : MonoBehaviour
{
}
