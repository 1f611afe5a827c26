/*
 * Wraps a minion tip prefab: from a GameObject or its MonoSkin it looks up the minion image, HP
 * text and three counter texts by name, and keeps itself on the skin's bindData. UpdateRoundText
 * then shows or hides each counter badge from a BattleMinionData. SetMonoSkin must have run first,
 * because the counters are read from the fields it fills. GetByComponent returns an already bound
 * wrapper instead of building a second one.
 */
using UnityEngine;
using Hot_Project;
using HotMsg;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project {
public class TipMinionInfo
{
    public Image MinionImage;
    public TextMeshProUGUI MinionHpText;
    public TextMeshProUGUI RoundText;
    public TextMeshProUGUI RoundText2;
    public TextMeshProUGUI RoundText3;
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;

    /// <summary>
    /// Each of the three counters is decided on its own, so a minion can show the turn counter
    /// together with either the pass-round or the count badge. RoundText2 and RoundText3 key on
    /// different special types and never show together.
    /// </summary>
    public void UpdateRoundText(BattleMinionData data)
        {
            if (data.Config.turnNum > 0)
            {
                // The text's parent is toggled rather than the text, so the whole badge, its
                // background included, appears or disappears.
                RoundText.transform.parent.gameObject.SetActive(true);
                RoundText.text = data.GetRound().ToString();
            }
            else
            {
                RoundText.transform.parent.gameObject.SetActive(false);
            }

            // Only these three special types get the pass-round counter; every other type hides
            // that badge.
            if (data.MinionSpecialType == BattleLogic.BattleMinionSpecialType.RoundDemonMinion
                || data.MinionSpecialType == BattleLogic.BattleMinionSpecialType.RoundDemonMinionType2
                || data.MinionSpecialType == BattleLogic.BattleMinionSpecialType.DemonMinionFission)
            {
                RoundText2.transform.parent.gameObject.SetActive(true);
                RoundText2.text = data.GetPassRound().ToString();
            }
            else
            {
                RoundText2.transform.parent.gameObject.SetActive(false);
            }

            // The count badge is used only by VampireDemonMinion and shows GetCountNum.
            if (data.MinionSpecialType == BattleLogic.BattleMinionSpecialType.VampireDemonMinion)
            {
                RoundText3.transform.parent.gameObject.SetActive(true);
                RoundText3.text = data.GetCountNum().ToString();
            }
            else
            {
                RoundText3.transform.parent.gameObject.SetActive(false);
            }
        }

    public TipMinionInfo()
    {
    }
    public TipMinionInfo(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
            SetMonoSkin(monoSkin);
    }

    public TipMinionInfo(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Binding before the lookups means GetByComponent on this object returns this instance
        // from here on.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        gameObject = monoSkin.gameObject;
        transform = monoSkin.transform;
        this.MinionImage = monoSkin.GetComponentInMonoSkin<Image>("MinionImage");
        this.MinionHpText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("MinionHpText");
        this.RoundText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RoundText");
        this.RoundText2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RoundText2");
        this.RoundText3 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("RoundText3");
        AfterSetMonoSkin();
    }

    public void AfterSetMonoSkin()
    {
    }
	
	/// <summary>
	/// A destroyed MonoSkin makes this false through Unity's object truth test, even with a
	/// non-null wrapper.
	/// </summary>
	public static implicit operator bool(TipMinionInfo value)
    {
        return value != null && value.monoSkin;
    }
	
	public static TipMinionInfo GetByComponent(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null && monoSkin.bindData is TipMinionInfo)
            return monoSkin.bindData as TipMinionInfo;
        return new TipMinionInfo(monoSkin);
    }
}
}
