// Stand-in for the main client's list-item views and small view components: each keeps what it
// is given; the static factories make a new child view under the given parent.
using System;
using UnityEngine;

internal static class ItemViewFactory
{
    /// <summary>A new active child of parent carrying a view of type T.</summary>
    public static T Create<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
}

public partial class TroopsItem_New : MonoBehaviour
{
    public TroopData data;
    public OpenTroopItemType openType;
    public int teamId;
    public Action<TroopData> onClick;

    public static TroopsItem_New GetTroopsItem(GameObject parent, string path)
    {
        return ItemViewFactory.Create<TroopsItem_New>(parent);
    }

    public void InitUI(TroopData troop, OpenTroopItemType type, bool showInfo, int limitStar, int index,
        Action<TroopData> click, int team, bool showTeam, bool showPower)
    {
        data = troop; openType = type; onClick = click; teamId = team;
    }
}

public partial class ItemForEditTeamListItem_New : MonoBehaviour
{
    public ItemData data;
    public bool inTeam;
    public Action<ItemData> onClick;

    public static ItemForEditTeamListItem_New GetItemForBag(GameObject parent)
    {
        return ItemViewFactory.Create<ItemForEditTeamListItem_New>(parent);
    }

    public void InitUI(ItemData item, bool isInTeam, Action<ItemData> click)
    {
        data = item; inTeam = isInTeam; onClick = click;
    }
}

public partial class ItemForEditTeamTop_New : MonoBehaviour
{
    public ItemData data;
    public int position;
    public Action<int> onClick;

    public static ItemForEditTeamTop_New GetItemForEdit(GameObject parent)
    {
        return ItemViewFactory.Create<ItemForEditTeamTop_New>(parent);
    }

    public void InitUI(ItemData item, int pos, Action<int> click)
    {
        data = item; position = pos; onClick = click;
    }
}

public partial class RaidHeroTroopInfoScript : MonoBehaviour
{
    public int index, teamId;
    public HeroData hero;
    public Action onClick;
    public Action<int> onRelation;

    public static RaidHeroTroopInfoScript GetListItemBox(GameObject parent)
    {
        return ItemViewFactory.Create<RaidHeroTroopInfoScript>(parent);
    }

    public void initUI(int slot, HeroData data, Action click, Action<int> relation, int team)
    {
        index = slot; hero = data; onClick = click; onRelation = relation; teamId = team;
    }
}

public partial class EditTeamConditionItem : MonoBehaviour
{
    public int conditionType, conditionValue;

    public static EditTeamConditionItem CreateItem(GameObject parent)
    {
        return ItemViewFactory.Create<EditTeamConditionItem>(parent);
    }

    public void SetInfo(int type, int value) { conditionType = type; conditionValue = value; }
}

public partial class MineRankItem : MonoBehaviour
{
    public msg.DRankingInfo data;
    public int index;

    public void SetItemData(msg.DRankingInfo info, int i) { data = info; index = i; }
}

public partial class AllianceChatItem : MonoBehaviour
{
    public msg.DZChatMessageInfo data;
    public int index;

    public void SetItemData(msg.DZChatMessageInfo info, int i) { data = info; index = i; }
}

public partial class BuildCraftItemScript : MonoBehaviour { }

/// <summary>A particle that flies to a target; with no motion here, Play completes at once.</summary>
public partial class ParMove : MonoBehaviour
{
    public Action CallBack;
    public Transform target;

    public void SetTarget(Transform t) { target = t; }
    public void Play() { DoCallBackAction(); }

    public void DoCallBackAction()
    {
        var callBack = CallBack;
        CallBack = null;
        callBack?.Invoke();
    }
}

/// <summary>The four arms of the colour-blast effect.</summary>
public partial class EffectSuperBoom : MonoBehaviour
{
    public GameObject LeftObj, RightObj, UpObj, DownObj;
}

public partial class AnimationAction : MonoBehaviour
{
    public Action OnShowFinished;
}

public partial class SpineObject : MonoBehaviour
{
    public int sortingActor;

    public void setParticleSystemSortingLayerByActor(int actor) { sortingActor = actor; }
}
