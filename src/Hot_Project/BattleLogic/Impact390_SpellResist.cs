/*
 * For each live unit on the caster's side that holds resist buff 390, rolls a data1 chance and, on
 * success, makes that unit cast skill data2 at the given target. Every unit rolls on its own, so
 * none, some or all may fire. Each success becomes an Impact390_SkillAnimParam that shows the hit
 * effect on the resisting unit and then its skill. All of these sit in one
 * Impact390_SpellResistAnimParam that launches them together.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact390_SpellResist : ImpactFuncInterface
    {
        private static Impact390_SpellResist instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model)
        {
            if (mine == null || target == null)
            {
                return null;
            }
            List<AbstractBattleUnit> list;
            // A monster caster reads spellResistEnemyList, and any other caster reads
            // spellResistHeroList.
            if (mine.isMonster())
            {
                list = model.spellResistEnemyList;
            }
            else
            {
                list = model.spellResistHeroList;
            }
            // A null list returns null. An empty list still returns an animation with an empty
            // group.
            if (list == null)
            {
                return null;
            }
            Impact390_SpellResistAnimParam anim = new Impact390_SpellResistAnimParam()
            {
                sameTimeShow = new AnimParam4SameTimeShow()
            };
            for (int i = 0; i < list.Count; i++)
            {
                AbstractBattleUnit curUnit = list[i];
                BattleBuff buff = curUnit.GetResistBuff(390);
                // Dead units and units without buff 390 are skipped.
                if (curUnit.Hp <= 0 || buff == null)
                {
                    continue;
                }
                ConfImpact confImpact = buff.getConf();
                if (!BattleLogicUtils.isSuccess(model, confImpact.data1, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn))
                {
                    continue;
                }
                ConfSkill confSkill = ConfSkill.Get(confImpact.data2);
                BattleSkill skill = new BattleSkill(model, confSkill, curUnit, 1, false);
                if (curUnit.isMonster())
                {
                    skill.SetTarget<BattleHero, BattleMonster>(curUnit, model.getAllHeros(), model.getEnemies(), true);
                }
                else
                {
                    skill.SetTarget<BattleMonster, BattleHero>(curUnit, model.getEnemies(), model.getAllHeros(), false);
                }
                // The skill lands on the passed-in target, not on the resisting unit that casts
                // it.
                skill.DoEffect(target);
                Impact390_SkillAnimParam subAnim = new Impact390_SkillAnimParam()
                {
                    ConfImpact = confImpact,
                    skillAnimParam = skill.doEffectParam,
                    Mine = BattleUnitSnapshot.Allocate(curUnit)
                };
                anim.sameTimeShow.Add(subAnim);
            }
            return anim;
        }

        public static Impact390_SpellResist getInstance()
        {
            if (instance == null)
            {
                instance = new Impact390_SpellResist();
            }
            return instance;
        }
    }

    public class Impact390_SkillAnimParam : AnimParamBase
    {
        public ConfImpact ConfImpact;
        public BattleSkillDoEffectAnimParam skillAnimParam;
        public BattleUnitSnapshot Mine;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (mine == null)
            {
                yield break;
            }
            // delayEffect2 is in milliseconds. Both branches show the same effect and
            // ShowWhiteColor, and the skill animation runs only after them.
            if (this.ConfImpact.delayEffect2 > 0)
            {
                yield return new UnityEngine.WaitForSeconds((float)(this.ConfImpact.delayEffect2 / 1000.0f));
                MatchEffectManager.showSKillEffectNew(mine, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                ShowWhiteColor(this.ConfImpact, mine);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(mine, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                ShowWhiteColor(this.ConfImpact, mine);
            }
            if (this.skillAnimParam != null)
            {
                yield return this.skillAnimParam.ExecuteAnim();
            }
        }
    }

    public class Impact390_SpellResistAnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (this.sameTimeShow == null)
            {
                yield break;
            }
            // Started detached, so this ExecuteAnim finishes at once without waiting for the
            // resist visuals.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.sameTimeShow.ExecuteAnim());
            yield break;
        }
    }
}
