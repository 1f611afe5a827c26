// Stand-in for the main client's hero cell of the team lists: it keeps the hero and click it is
// given, and a tap on the cell (its GameButton) runs that click.
using System;
using UnityEngine;

public partial class RaidsHeroItemInfoScript : MonoBehaviour {
    public HeroData HeroData;
    public OpenHeroInfoType Type;
    public OpenHeroInfoFrom From;
    public Action OnClick;

    public static RaidsHeroItemInfoScript GetHeroItem(GameObject parent, string prefabName, float scale = 1f) {
        GameObject go = UGUIHelper.AddChild(parent, Resources.Load<GameObject>(ResourcePath.GetUIPrefabPath(prefabName)));
        go.transform.localScale = Vector3.one * scale;
        return UnityUtil.TouchComponent<RaidsHeroItemInfoScript>(go);
    }

    public void IniUI(HeroData heroData, OpenHeroInfoType type, OpenHeroInfoFrom from, Action onClick = null) {
        HeroData = heroData; Type = type; From = from; OnClick = onClick;
        var button = UnityUtil.TouchComponent<GameButton>(gameObject);
        button.onEnableClick.RemoveListener(Tap);
        button.onEnableClick.AddListener(Tap);
    }

    void Tap() { OnClick?.Invoke(); }
}
