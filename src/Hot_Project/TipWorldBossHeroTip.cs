/*
 * Shows how a world boss aura affects a hero based on how many times that hero has been used.
 * RefreshTip stores the hero id, looks up its use count in the WorldBossModel main info, picks the
 * matching times-buff config entry and fills a buff or debuff panel from it. The panel hides
 * itself when the chosen entry has no attack bonus. Widgets are found by name in SetMonoSkin,
 * which must run before RefreshTip.
 */
using UnityEngine;
using Hot_Project;
using HotMsg;
using TMPro;
namespace Hot_Project {
public class TipWorldBossHeroTip
{
    public GameObject RectBuff;
    public GameObject RectDebuff;
    public TextMeshProUGUI Text_BuffTip;
    public TextMeshProUGUI Text_Title;
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;

    /// <summary>
    /// Hero id whose use count decides which aura entry is shown; set by RefreshTip.
    /// </summary>
    int remainID = 0;

    public void RefreshTip(int id)
    {
        remainID = id;
        ShowWorldBossBuffInfo();
    }

    private void ShowWorldBossBuffInfo()
    {
        // Without main info from the model nothing changes, and the tip keeps its current
        // visibility and text.
        if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo == null)
        {
            return;
        }

        gameObject.SetActive(true);
        Text_Title.text = LanguageManager.Instance.GetLanguageText("mythic_titan_mythic_aura_01");

        // A hero absent from the use-count list counts as 0 uses; the first matching entry wins.
        int useCount = 0;
        if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount.Count > 0)
        {
            for (int i = 0; i < HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount.Count; i++)
            {
                var useInfo = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount[i];

                if (useInfo.heroId == remainID)
                {
                    useCount = useInfo.count;
                    break;
                }
            }
        }

        var total = HotConfTimesBuff.array.Count;

        // Counts above the last entry's attackTimes reuse that last entry: if it has attackTimes
        // 10, a count of 12 shows it while a count of 10 is found by the exact match below.
        if (useCount > HotConfTimesBuff.array[total - 1].attackTimes)
        {
            ShowBuffByValue(HotConfTimesBuff.array[total - 1]);
            return;
        }

        // Only an exact attackTimes match is shown; a count with no entry makes no ShowBuffByValue
        // call.
        for (int i = 0; i < HotConfTimesBuff.array.Count; i++)
        {
            var confTimesBuff = HotConfTimesBuff.array[i];

            if (confTimesBuff.attackTimes == useCount)
            {
                ShowBuffByValue(confTimesBuff);

                break;
            }
        }
    }

    private void ShowBuffByValue(HotConfTimesBuff confTimesBuff)
    {
        if (confTimesBuff == null)
        {
            return;
        }
        
        // A zero attack bonus hides the whole tip; otherwise exactly one of the buff and debuff
        // panels is shown by the bonus's sign.
        gameObject.SetActive(Mathf.Abs(confTimesBuff.attackBonus) != 0 );
        RectBuff.SetActive(confTimesBuff.attackBonus > 0);
        RectDebuff.SetActive(confTimesBuff.attackBonus < 0);

        if (confTimesBuff.attackBonus > 0)
        {
            // Positive bonuses get an explicit plus sign on both attack and mana values.
            Text_BuffTip.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_aura_tips_02"), string.Format("+{0}", confTimesBuff.attackBonus), string.Format("+{0}", confTimesBuff.manaBonus));

        }
        else
        {
            // Negative attack values carry their own minus sign, so they are formatted as they
            // are; the mana value gets no added sign here.
            Text_BuffTip.text = string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_aura_tips_01"), confTimesBuff.attackBonus, confTimesBuff.manaBonus);

        }
    }

    public TipWorldBossHeroTip()
    {
    }
    public TipWorldBossHeroTip(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
            SetMonoSkin(monoSkin);
    }

    public TipWorldBossHeroTip(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Binding the wrapper to the skin lets GetByComponent return this instance.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        gameObject = monoSkin.gameObject;
        transform = monoSkin.transform;
        this.RectBuff = monoSkin.GetGameObject("RectBuff");
        this.RectDebuff = monoSkin.GetGameObject("RectDebuff");
        this.Text_BuffTip = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_BuffTip");
        this.Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
        AfterSetMonoSkin();
    }

    public void AfterSetMonoSkin()
    {
    }
	
	/// <summary>
	/// Unity's object truth test makes this false once the MonoSkin is destroyed.
	/// </summary>
	public static implicit operator bool(TipWorldBossHeroTip value)
    {
        return value != null && value.monoSkin;
    }
	
	public static TipWorldBossHeroTip GetByComponent(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null && monoSkin.bindData is TipWorldBossHeroTip)
            return monoSkin.bindData as TipWorldBossHeroTip;
        return new TipWorldBossHeroTip(monoSkin);
    }
}
}
