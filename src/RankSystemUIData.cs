/*
 * Serializable pair of sprites, a head and a symbol, for rank display.
 */
using System;
using UnityEngine;

[Serializable]
public class RankSystemUIData
{
    public Sprite HeadSprite;
    public Sprite SymbolSprite;
}
