using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, each time in a fresh process state: every static field of
/// the game, the stand-in and the example goes back to its first value.
/// </summary>
public static class TestGame
{
    public const string SOUND = "send OnGetSoundConfigEvent {\"game_sound_status\": true, \"multi_sound_switch\": true, \"font_type\": 1}";
    public const string STATUS = "send OnGetGameStatusSuccessEvent {\"color_count_type\": 3}";

    private static List<KeyValuePair<FieldInfo, object>> s_Initial;
    private static Dictionary<string, object> s_Answers = new Dictionary<string, object>();

    public static void Start(int seed = 7, string status = STATUS, bool keepPrefs = false)
    {
        Reset(keepPrefs);
        foreach (KeyValuePair<string, object> answer in s_Answers)
        {
            AndroidJavaClass.Answers[answer.Key] = Newtonsoft.Json.Linq.JToken.FromObject(answer.Value);
        }
        s_Answers.Clear();
        Host.Start(seed);
        Host.Run(SOUND);
        if (status != null)
        {
            Host.Run(status);
            Host.Run("wait 3");
        }
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>
    /// Taps the centre of a board tile.
    /// </summary>
    public static void Tap(int row, int col)
    {
        Host.Run("touch " + (72 + 104 * col) + " " + (1272 - 104 * row));
    }

    /// <summary>
    /// Sets what the host answers to a getter from the next start on.
    /// </summary>
    public static void Answer(string method, object value)
    {
        s_Answers[method] = value;
    }

    /// <summary>
    /// The host switches every effect piece off from the next start on.
    /// </summary>
    public static void NoEffects()
    {
        Answer("hasBombEffect", false);
        Answer("hasSameColorProp", false);
        Answer("hasMissileProp", false);
    }

    /// <summary>
    /// The first tile of a group of base pieces of at least minSize and the group's size, by the game's own
    /// flood fill; null when the board has none.
    /// </summary>
    public static Tiled FindGroup(out int size, bool fromBottom = false, int minSize = 2)
    {
        IEnumerable<Tiled> tileds = LevelManager.Instance.Map.TiledArray;
        foreach (Tiled tiled in fromBottom ? tileds.Reverse() : tileds)
        {
            if (tiled.Blocker != null && tiled.Blocker.IsBaseBlocker())
            {
                List<Tiled> group = new List<Tiled>();
                LevelManager.Instance.CheckSameTiled(tiled, group, new List<int>());
                if (group.Count >= minSize)
                {
                    size = group.Count;
                    return tiled;
                }
            }
        }
        size = 0;
        return null;
    }

    /// <summary>
    /// Lays the board out through the game's own tiles: one string a row, '.' an empty cell,
    /// '1'-'5' a colour, 'A', 'S' and 'Q' the area, same-colour and square pieces.
    /// </summary>
    public static void SetBoard(params string[] rows)
    {
        for (int row = 0; row < TiledMap.ROWS; row++)
        {
            for (int col = 0; col < TiledMap.COLS; col++)
            {
                Tiled tiled = LevelManager.Instance.Map.GetTiled(row, col);
                tiled.Blocker?.OnDestroyObj();
                char c = row < rows.Length ? rows[row].PadRight(TiledMap.COLS, '.')[col] : '.';
                if (c != '.')
                {
                    tiled.InitData(c == 'A' ? 101 : c == 'S' ? 102 : c == 'Q' ? 103 : c - '0');
                    tiled.CreateBlocker(-1);
                }
            }
        }
    }

    public static string Board()
    {
        return string.Join("\n", Enumerable.Range(0, TiledMap.ROWS).Select(row => new string(Enumerable.Range(0, TiledMap.COLS).Select(col =>
        {
            Blocker blocker = LevelManager.Instance.Map.GetTiled(row, col).Blocker;
            return blocker == null ? '.' : blocker.ID == 101 ? 'A' : blocker.ID == 102 ? 'S' : blocker.ID == 103 ? 'Q' : (char)('0' + blocker.ID);
        }).ToArray())));
    }

    public static Tiled FindPiece(int id)
    {
        return LevelManager.Instance.Map.TiledArray.FirstOrDefault(t => t.Blocker != null && t.Blocker.ID == id);
    }

    /// <summary>
    /// Taps groups until the level ends, and returns as its last pieces start to clear.
    /// </summary>
    public static void PlayToEnd()
    {
        for (int i = 0; i < 100 && LevelManager.Instance.PlayState == ENPlayState.enPlay; i++)
        {
            int size;
            Tiled tiled = FindGroup(out size) ?? LevelManager.Instance.Map.TiledArray.FirstOrDefault(t => t.Blocker != null && t.Blocker.IsEffectBlocker());
            Assert.NotNull(tiled);
            Tap(tiled.Row, tiled.Col);
            while (!FSManager.Instance.IsFinish() && LevelManager.Instance.PlayState == ENPlayState.enPlay)
            {
                Run("wait 0.05");
            }
        }
        Assert.Equal(ENPlayState.enEnd, LevelManager.Instance.PlayState);
    }

    public static List<string> Calls { get { return AndroidJavaClass.Calls; } }

    public static int Pieces { get { return LevelManager.Instance.Map.GetLastBlockerNum(); } }

    public static void Reset(bool keepPrefs)
    {
        if (!keepPrefs)
        {
            File.Delete("PlayerPrefs.json");
        }
        if (s_Initial == null)
        {
            s_Initial = new List<KeyValuePair<FieldInfo, object>>();
            foreach (FieldInfo field in StaticFields())
            {
                object value = field.GetValue(null);
                object saved = value is IDictionary dict ? dict.Keys.Cast<object>().Select(k => new DictionaryEntry(k, dict[k])).ToList()
                    : value is IList list && !(value is System.Array) ? list.Cast<object>().ToList() : value;
                s_Initial.Add(new KeyValuePair<FieldInfo, object>(field, saved));
            }
            return;
        }
        foreach (KeyValuePair<FieldInfo, object> pair in s_Initial)
        {
            object value = pair.Key.GetValue(null);
            if (value is IDictionary dict && pair.Value is List<DictionaryEntry> entries)
            {
                dict.Clear();
                entries.ForEach(e => dict[e.Key] = e.Value);
            }
            else if (value is IList list && pair.Value is List<object> items)
            {
                list.Clear();
                items.ForEach(i => list.Add(i));
            }
            else if (!pair.Key.IsInitOnly)
            {
                pair.Key.SetValue(null, pair.Value);
            }
        }
    }

    private static IEnumerable<FieldInfo> StaticFields()
    {
        Assembly[] assemblies = { typeof(Launch).Assembly, typeof(Engine).Assembly, typeof(Host).Assembly };
        return assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral);
    }
}
