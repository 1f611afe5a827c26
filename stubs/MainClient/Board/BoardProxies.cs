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

/// <summary>Finds the cell a drag ends on, and the cells around it.</summary>
public partial class SupportHotProxy
{
    public List<MatchItemHotProxy> NeiObjOld = new List<MatchItemHotProxy>();

    public MatchItemHotProxy MoveChecker(int x, int y)
    {
        SysModelHotProxy board = Singleton<SysModelHotProxy>.Instance;
        MatchItemHotProxy target = board.GetItem(x, y);
        if (target == null)
            return null;
        NeiObjOld.Clear();
        foreach (var d in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
        {
            MatchItemHotProxy n = board.GetItem(x + d.Item1, y + d.Item2);
            if (n != null) NeiObjOld.Add(n);
        }
        return target;
    }
}
