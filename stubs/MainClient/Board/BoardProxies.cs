// Stand-in for the main client's match-board proxies: the components that hold a board cell's
// objects and play its motion. They keep what the hot board sets on them; motion is not played,
// and a moving attack item arrives on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MatchItemHotProxy : MonoBehaviour
{
    public int _type;
    public int Level;
    public GameObject baoshiObj;
    public object bindData;

    public void StartMoveAnim(float x, float y, float targetY, float duration)
    {
        transform.localPosition = new Vector3(x, targetY, 0f);
    }
}

public partial class CommonAttackItemHotProxy : MonoBehaviour
{
    public float Addspeed;
    public float speed;
    public bool Locked;
    public float endPos;
    public float matchTopPosY;
    public bool hasTarget;
    Action onArrived;

    // Set on an enabled proxy, the move arrives on the next frame.
    public Action OnArrived { get { return onArrived; } set { onArrived = value; if (value != null) StartCoroutine(Arrive()); } }

    System.Collections.IEnumerator Arrive()
    {
        yield return null;
        if (enabled && onArrived != null) onArrived();
    }
}

/// <summary>The board's cells by grid position, as the hot board saves them.</summary>
public partial class SysModelHotProxy
{
    private readonly Dictionary<long, MatchItemHotProxy> cells = new Dictionary<long, MatchItemHotProxy>();

    public void InitCellList() { cells.Clear(); }

    public void SaveItem(int x, int y, int type, int level, MatchItemHotProxy proxy)
    {
        if (proxy != null)
        {
            proxy._type = type;
            proxy.Level = level;
        }
        cells[Key(x, y)] = proxy;
    }

    public MatchItemHotProxy GetItem(int x, int y)
    {
        MatchItemHotProxy proxy;
        return cells.TryGetValue(Key(x, y), out proxy) ? proxy : null;
    }

    private static long Key(int x, int y) { return ((long)x << 32) | (uint)y; }
}

/// <summary>Finds the move of a board cell: the neighbour to swap it with, and the cells that swap clears.</summary>
public partial class SupportHotProxy
{
    public List<MatchItemHotProxy> NeiObjOld = new List<MatchItemHotProxy>();

    // The first of the four neighbours of another type whose swap with the cell lines up three or
    // more of one type through either cell, else null; on a hit NeiObjOld holds the cells cleared.
    public MatchItemHotProxy MoveChecker(int x, int y)
    {
        SysModelHotProxy board = Singleton<SysModelHotProxy>.Instance;
        MatchItemHotProxy cell = board.GetItem(x, y);
        if (cell == null)
            return null;
        foreach (var d in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
        {
            MatchItemHotProxy n = board.GetItem(x + d.Item1, y + d.Item2);
            if (n == null || n._type == cell._type)
                continue;
            var cleared = new List<MatchItemHotProxy>();
            Lines(board, x + d.Item1, y + d.Item2, cell, cleared);
            Lines(board, x, y, n, cleared);
            if (cleared.Count == 0)
                continue;
            NeiObjOld.Clear();
            NeiObjOld.AddRange(cleared);
            return n;
        }
        return null;
    }

    // Adds the lines of three or more that the moved cell makes at (x, y), across and down. A line
    // stops at the moved cell's old place, where the cell it swapped with (of another type) now is.
    private static void Lines(SysModelHotProxy board, int x, int y, MatchItemHotProxy moved, List<MatchItemHotProxy> cleared)
    {
        foreach (var d in new[] { (1, 0), (0, 1) })
        {
            var line = new List<MatchItemHotProxy> { moved };
            foreach (int s in new[] { 1, -1 })
                for (int i = x + s * d.Item1, j = y + s * d.Item2; board.GetItem(i, j) is MatchItemHotProxy c && c != moved && c._type == moved._type; i += s * d.Item1, j += s * d.Item2)
                    line.Add(c);
            if (line.Count >= 3)
                foreach (var c in line)
                    if (!cleared.Contains(c)) cleared.Add(c);
        }
    }
}
