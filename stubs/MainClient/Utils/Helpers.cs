// Stand-in for main-client helpers the hot windows call: award rows filled from a drop, the
// battle log report, the quest map's open data, the alchemy token event data and the reward row
// of the ascended-gift lists.
using System.Collections.Generic;
using UnityEngine;

public static partial class AwardItemHelper
{
    /// <summary>Drops by id, as the host's drop table gives them.</summary>
    public static Dictionary<int, msg.DDropInfo> drops = new Dictionary<int, msg.DDropInfo>();

    /// <summary>Shows the drop's first bonus on the item; an unknown or empty drop hides it.</summary>
    public static void SingleDropToSingleItem(int dropId, AwardItemScript1 item)
    {
        msg.DDropInfo drop;
        if (drops.TryGetValue(dropId, out drop) && drop.bonus.Count > 0)
            item.SetItemData(drop.bonus[0].type, drop.bonus[0].amountType, drop.bonus[0].amount);
        else
            item.Hide();
    }

    /// <summary>One copy of the prefab under parent per bonus of the drop, at most maxCount.</summary>
    public static void UpdateAwardList(int dropId, Transform parent, GameObject prefab, int maxCount)
    {
        msg.DDropInfo drop;
        if (!drops.TryGetValue(dropId, out drop))
            return;
        for (int i = 0; i < drop.bonus.Count && i < maxCount; i++)
        {
            var go = Object.Instantiate(prefab, parent);
            go.SetActive(true);
            var item = go.GetComponent<AwardItemScript1>() ?? go.AddComponent<AwardItemScript1>();
            item.SetItemData(drop.bonus[i].type, drop.bonus[i].amountType, drop.bonus[i].amount);
        }
    }
}

/// <summary>Keeps the battle logic's log lines while a report is being recorded.</summary>
public static partial class BattleLogReport
{
    public static string path;
    public static bool listening;
    public static List<string> lines = new List<string>();

    public static void AddListener() { listening = true; }
    public static void RemoveListener() { listening = false; }

    public static void OnBattleStartReadyLogger(string replayPath)
    {
        path = replayPath;
        lines.Clear();
    }

    public static void LoggerCallBack(string line) { lines.Add(line); }
}

/// <summary>What the main client passes when it opens the quest map screen.</summary>
public partial class QuestMapParam
{
    public QuestMapState QuestMapState;
    public int QuestId, LevelId, pageId;
    public bool IsEffect;
}

/// <summary>Remaining craft tokens by kind ("Food", "Gem").</summary>
public partial class CraftData
{
    public Dictionary<string, int> remainTokens = new Dictionary<string, int>();

    public int GetRemainTokenNum(string kind)
    {
        int num;
        return remainTokens.TryGetValue(kind, out num) ? num : 0;
    }
}

public partial class HeroAscendedGiftAwardItem : MonoBehaviour
{
    public RewardData data;

    public void SetData(RewardData reward) { data = reward; }
}
