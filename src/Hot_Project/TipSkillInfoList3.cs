/*
 * Builds one level of a skill tooltip: a description line for the skill at a given level index
 * and, beneath it, one row per impact that has a description, with the numbers worked out from the
 * hero's skill level and attack. SetMonoSkin must run first, because it finds the widgets and,
 * through AfterSetMonoSkin and BeforeInit, wraps the template row that Init reuses as the first
 * row and clones for the others. Init clears and rebuilds the rows on each call, then forces
 * layout from the rows outward so the tooltip sizes to its new content.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Hot_Project;
using HotMsg;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project {
public class TipSkillInfoList3
{
    public RectTransform Rect_SkillInfoListThis_Info;
    public TextMeshProUGUI Text_SkillInfoDesc3_1;
    public RectTransform Rect_SkillInfoList3_Info;
    public GameObject TipSkillInfoObj;

    /// <summary>
    /// Template row wrapper; it is only created through SetMonoSkin, so with the parameterless
    /// constructor it stays null.
    /// </summary>
    public TipSkillInfo TipSkillInfo;
    /// <summary>
    /// Multiplier for displayed impact values: the impact's buffTime for listed lasting-damage
    /// types, otherwise 1.
    /// </summary>
    int impactWave;
    private string _descText;
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;
    private void BeforeInit()
    {
        TipSkillInfo = new TipSkillInfo(TipSkillInfoObj);
    }

    /// <summary>
    /// index picks the level's description and impact lists (1, 2 or 3). attackedNum only matters
    /// for skillType 6 and defaults to 0, which counts as even.
    /// </summary>
    public void Init(ConfSkill skill, int index, BattleHuman data, int attackedNum = 0)
    {
        _descText = "";
        impactWave = 1;
        // For type 1 the active note follows the use count: with a count of 5 and index 3 the note
        // is added, with 2 and index 2 it is added, with 2 and index 3 it is not. A type 1 skill
        // with no uses falls through to the plain text at the end.
        if (data.GetUseSkillTime() > 0 && skill.skillType == 1)
        {
            // && binds tighter than ||, so this reads (uses > 3 and index 3) or uses == index.
            if (data.GetUseSkillTime() > 3 && index == 3 || data.GetUseSkillTime() == index)
            {
                _descText = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(skill.skillDes[index]),
                    LanguageManager.Instance.GetLanguageText("skill_note_active"));
            }
            else
            {
                _descText = LanguageManager.Instance.GetLanguageText(skill.skillDes[index]);
            }
        }
        else if (skill.skillType == 3)
        {
            // A stack level below 1 still marks index 1 as active, so a hero with no stacks
            // highlights the first level.
            if (data.GetStackLevel() == index || (data.GetStackLevel() < 1 && index == 1))
            {
                _descText = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(skill.skillDes[index]),
                    LanguageManager.Instance.GetLanguageText("skill_note_active"));
            }
            else
            {
                _descText = LanguageManager.Instance.GetLanguageText(skill.skillDes[index]);
            }
        }
        else if (skill.skillType == 4)
        {
        }
        else if (skill.skillType == 6)
        {
            // Type 6 alternates by attack count: an even count, 0 included, marks level 1 active
            // and an odd count marks level 2.
            if (index == 1 && attackedNum % 2 == 0)
            {
                _descText = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(skill.skillDes[index]),
                    LanguageManager.Instance.GetLanguageText("skill_note_active"));
            }
            else if (index == 2 && attackedNum % 2 != 0)
            {
                _descText = string.Format("{0}{1}", LanguageManager.Instance.GetLanguageText(skill.skillDes[index]),
                    LanguageManager.Instance.GetLanguageText("skill_note_active"));
            }
            else
            {
                _descText = LanguageManager.Instance.GetLanguageText(skill.skillDes[index]);
            }
        }
        else
        {
            _descText = LanguageManager.Instance.GetLanguageText(skill.skillDes[index]);
        }

        Text_SkillInfoDesc3_1.text = _descText;
        HideSkillTitle(skill);

        List<int> impactlist = null;
        // The level-1 and level-2 lists are kept to strip earlier levels' impacts from higher
        // levels for type 4 skills.
        var enemyImpact = skill.impactEnemy.Concat(skill.impactFriend).ToList();
        var enemyImpact2 = skill.impactEnemy2.Concat(skill.impactFriend2).ToList();
        if (index == 1)
        {
            impactlist = skill.impactEnemy.Concat(skill.impactFriend).ToList();
        }
        else if (index == 2)
        {
            impactlist = skill.impactEnemy2.Concat(skill.impactFriend2).ToList();
            // For type 4 only the impacts new at this level are listed: with level 1 {10, 11} and
            // level 2 {10, 11, 12}, level 2 shows only 12. Remove drops one occurrence per id.
            if (skill.skillType == 4)
            {
                for (int i = 0; i < enemyImpact.Count; i++)
                {
                    int id = enemyImpact[i];
                    impactlist.Remove(id);
                }
            }
        }
        else if (index == 3)
        {
            impactlist = skill.impactEnemy3.Concat(skill.impactFriend3).ToList();
            if (skill.skillType == 4)
            {
                for (int i = 0; i < enemyImpact.Count; i++)
                {
                    int id = enemyImpact[i];
                    impactlist.Remove(id);
                }

                for (int i = 0; i < enemyImpact2.Count; i++)
                {
                    int id = enemyImpact2[i];
                    impactlist.Remove(id);
                }
            }
        }
        UnityUtil.ClearChildren(Rect_SkillInfoList3_Info, TipSkillInfo.gameObject);
        // The template is hidden so it shows again only if a row actually uses it.
        TipSkillInfo.gameObject.SetActive(false);
        if (impactlist.Count == 0)
        {
            return;
        }

        for (int i = 0; i < impactlist.Count; i++)
        {
            var confImpact = ConfImpact.Get(impactlist[i]);
            if (string.IsNullOrEmpty(confImpact.impactDes))
            {
                // Impacts without a description get no row; if the first is skipped this way the
                // template stays hidden and later rows are clones.
                continue;
            }

            TipSkillInfo info;
            // The first impact reuses the template row; later ones clone it and parent the clone
            // under the list without keeping world position.
            if (i == 0)
            {
                info = TipSkillInfo;
            }
            else
            {
                var go = GameObject.Instantiate(TipSkillInfo.gameObject);
                info = Hot_Project.TipSkillInfo.GetByComponent(go);
                go.transform.SetParent(Rect_SkillInfoList3_Info, false);
            }

            info.gameObject.SetActive(true);
            // Lasting-damage types with a duration show their value multiplied by buffTime: a
            // per-level value of 30 with buffTime 3 shows 90.
            if (confImpact.buffTime > 0 && (BattleLogic.GameConstants.TipsAddList.Contains(confImpact.type) || BattleLogic.BattleLogicUtils.IMPACT_EXTRA_LASTHURT.Contains(confImpact.type) ||
                                            BattleLogic.BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type)))
            {
                impactWave = confImpact.buffTime;
            }
            else
            {
                impactWave = 1;
            }

            // A non-zero first num entry means the impact uses flat values. Level 1 reads num[0],
            // level 2 num[1], and the sign is dropped for display.
            if (confImpact.num[0] != 0)
            {
                info.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes,
                    Mathf.Abs(confImpact.num[data.getSkillLevel() - 1] * impactWave));
            }
            else
            {
                int rateAmount = 0;
                // These two types scale attack by rate per hundred; the others below use per
                // thousand. Integer division truncates before the multiplier: rate 15, attack 1234
                // gives 18510 / 100 = 185.
                if (confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT || confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_ADD)
                {
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 100;
                    rateAmount *= impactWave;
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_PLUS || BattleLogic.BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(confImpact.type))
                {
                    // Per-thousand branches: rate 150, attack 1234 gives 185100 / 1000 = 185, and
                    // 555 with a multiplier of 3. The first matching branch wins.
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                    rateAmount *= impactWave;
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_LAYER)
                {
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                    rateAmount *= impactWave;
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.Impact365_DotWithReduceDef)
                {
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                    rateAmount *= impactWave;
                }
                else if (BattleLogic.BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(confImpact.type))
                {
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * data.getAtk() / 1000;
                    rateAmount *= impactWave;
                }
                else
                {
                    // Types without attack scaling show the raw level rate times the multiplier.
                    rateAmount = confImpact.rate[data.getSkillLevel() - 1] * impactWave;
                }
                int data1Amount=0;
               
                if (confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_ADD_RATE || confImpact.type == (int)BattleLogic.ImpactType.LAST_HURT_LAYER)
                {
                    // These two types fill two extra placeholders from data1 and data2, each
                    // scaled like the rate but passed without dropping the sign.
                    data1Amount = confImpact.data1 * data.getAtk() / 1000 * impactWave;
                    int data2Amount = confImpact.data2 * data.getAtk() / 1000 * impactWave;
                    info.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes,
                        Mathf.Abs(rateAmount), data1Amount, data2Amount);
                }
                else
                {
                    info.SkillDes.text = LanguageManager.Instance.GetLanguageText(confImpact.impactDes,
                        Mathf.Abs(rateAmount));
                }
            }

            if (GameConfigManager.Instance.TestPattern)
            {
                // In test mode the impact's sn and type are appended in brackets so a row can be
                // traced to its config entry.
                info.SkillDes.text = string.Format("{0}[{1}-{2}]", info.SkillDes.text, confImpact.sn, confImpact.type);
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(info.gameObject
                .GetComponent<RectTransform>()); //必须添加对实例化后物体的刷新布局
        }

        // Rebuilding the list and then the outer container after each row has been rebuilt lets
        // parents size from their children's updated sizes.
        LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_SkillInfoList3_Info);
        LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_SkillInfoListThis_Info);
    }

    //隐藏技能标题
    void HideSkillTitle(ConfSkill skill)
    {
        // The skill parameter is not read; the title row shows only when a description was
        // produced.
        Text_SkillInfoDesc3_1.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(_descText));
    }

    public TipSkillInfoList3()
    {
    }
    public TipSkillInfoList3(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
            SetMonoSkin(monoSkin);
    }

    public TipSkillInfoList3(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Binding before the lookups lets GetByComponent return this instance for the skin.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        gameObject = monoSkin.gameObject;
        transform = monoSkin.transform;
        this.Rect_SkillInfoListThis_Info = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_SkillInfoListThis_Info");
        this.Text_SkillInfoDesc3_1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_SkillInfoDesc3_1");
        this.Rect_SkillInfoList3_Info = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_SkillInfoList3_Info");
        this.TipSkillInfoObj = monoSkin.GetGameObject("TipSkillInfoObj");
        // Through BeforeInit this also wraps the template row, which Init needs before it runs.
        AfterSetMonoSkin();
    }

    public void AfterSetMonoSkin()
    {
        BeforeInit();
    }
	
	public static implicit operator bool(TipSkillInfoList3 value)
    {
        return value != null && value.monoSkin;
    }
	
	public static TipSkillInfoList3 GetByComponent(GameObject go)
    {
        var monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null && monoSkin.bindData is TipSkillInfoList3)
            return monoSkin.bindData as TipSkillInfoList3;
        return new TipSkillInfoList3(monoSkin);
    }
}
}
