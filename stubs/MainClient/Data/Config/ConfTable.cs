// Stand-in for the main client's config tables: each Conf* table keeps its rows in a static list
// and a lookup by key; the host (or a test) puts the rows in through Add.
using System.Collections.Generic;

public abstract class ConfTable<T, K> where T : ConfTable<T, K>
{
    public static List<T> array = new List<T>();
    public static Dictionary<K, T> dic = new Dictionary<K, T>();

    protected abstract K Key { get; }

    public static T Get(K sn)
    {
        T row;
        return dic.TryGetValue(sn, out row) ? row : null;
    }

    public static bool GetConfig(K sn, out T config)
    {
        return dic.TryGetValue(sn, out config);
    }

    /// <summary>Adds a row; a row with a key already present is replaced, in the lookup and in its place in the list.</summary>
    public static T Add(T row)
    {
        T old;
        if (dic.TryGetValue(row.Key, out old)) array[array.IndexOf(old)] = row; else array.Add(row);
        dic[row.Key] = row;
        return row;
    }

    public static void Clear()
    {
        dic.Clear();
        array.Clear();
    }
}

/// <summary>A table keyed by its int sn.</summary>
public abstract class ConfTable<T> : ConfTable<T, int> where T : ConfTable<T>
{
    public int sn;

    protected override int Key { get { return sn; } }
}
