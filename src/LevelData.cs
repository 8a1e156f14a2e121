/// <summary>
/// Holds TargetCore and 100 tile values. GetTiledData reads index 0 for any out-of-range index.
/// </summary>
public class LevelData
{
    public int TargetCore;
    public int[] TiledDatas = new int[100];

    public int GetTiledData(int idx)
    {
        if (idx < 0 || idx >= TiledDatas.Length)
        {
            idx = 0;
        }
        return TiledDatas[idx];
    }
}
