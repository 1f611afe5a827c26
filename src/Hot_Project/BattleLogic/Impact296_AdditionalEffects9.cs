/*
 * Handles variant 9 of the 296 spell buff at round end. Execute walks every living unit on both
 * sides; each whose 296 buff is variant 9 casts the skill that buff names in data3, unless that
 * skill is the unit's own real skill or the skill passed in. Each cast's animation and its data4
 * delay are stored in matching order, and the anim param plays them with those delays, all started
 * together.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 回合结束：所有存活单位身上的296类第9种BUFF释放其配置的技能
    /// </summary>
    public class Impact296_AdditionalEffects9 : ImpactFuncInterface
    {
        private static Impact296_AdditionalEffects9 instance;

        /// <summary>
        /// skillSn is a skill to skip, alongside each unit's own real skill.
        /// </summary>
        public object Execute(BattleLogicModel model, AbstractBattleUnit unit, int skillSn)
        {
            if (unit == null || unit.Hp <= 0 || unit.isDead())
            {
                return null;
            }

            List<AbstractBattleUnit> friendUnits = model.getAliveFriend(unit);
            List<AbstractBattleUnit> oppUnits = model.getAliveOpponent(unit);

            List<AbstractBattleUnit> units;

            if (friendUnits != null && oppUnits != null)
            {
                // Opponents are appended to the friend list, so allies are processed first.
                friendUnits.AddRange(oppUnits);
                units = friendUnits;
            }
            else if (friendUnits == null)
            {
                units = oppUnits;
            }
            else
            {
                units = friendUnits;
            }

            if (units == null || units.Count == 0)
            {
                return null;
            }

            Impact295_AdditionalEffects9_AnimParam animParam = new Impact295_AdditionalEffects9_AnimParam();

            for (int i = 0; i < units.Count; i++)
            {
                AbstractBattleUnit item = units[i];
                if (item == null || item.Hp <= 0 || item.isDead())
                {
                    continue;
                }

                // 找一遍所有带有296类BUFF的
                BattleBuff spellBuff = item.getBuffWithType((int)ImpactType.Impact296_SpellBuff, 0, false);

                // Only the buff returned by getBuffWithType is checked, and the unit is skipped
                // unless its attackNum is 9.
                if (spellBuff == null || spellBuff.attackNum != 9)
                {
                    continue;
                }

                ConfImpact spellCof = spellBuff.getConf();

                if (spellCof == null)
                {
                    continue;
                }

                // 要释放的技能SN
                ConfSkill spellConf = ConfSkill.Get(spellCof.data3);

                // data3 of the buff's config is the skill SN; an unknown SN skips the unit.
                if (spellConf == null)
                {
                    continue;
                }

                // 自己这轮已经使用过的就不需要触发了
                if (spellConf.sn == item.getRealSkillId() || spellConf.sn == skillSn)
                {
                    continue;
                }

                // The skill runs at the unit's own skill level. A monster targets heroes as
                // opponents, and a hero targets enemies.
                BattleSkill battleSkill = new BattleSkill(model, spellConf, item, item.getSkillLevel(), false);
                if (item.isMonster())
                {
                    battleSkill.SetTarget(item, model.getAllHeros() as List<BattleHero>, model.getEnemies() as List<BattleMonster>, item.isMonster());
                }
                else
                {
                    battleSkill.SetTarget(item, model.getEnemies() as List<BattleMonster>, model.getAllHeros() as List<BattleHero>, item.isMonster());
                }
                battleSkill.DoEffect(null);

                if (battleSkill.doEffectParam != null)
                {
                    animParam.BattleSkillDoEffectAnimParamList.Add(battleSkill.doEffectParam);
                    // The animation and its delay are appended together so their indexes stay
                    // paired.
                    animParam.BattleSkillDoEffectDelayTimeList.Add(spellCof.data4);
                }
            }

            return animParam;
        }

        public static Impact296_AdditionalEffects9 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact296_AdditionalEffects9();
            }

            return instance;
        }
    }

    /// <summary>
    /// Starts every stored skill animation in its own coroutine at the same moment, each waiting
    /// its own delay in milliseconds, and returns at once.
    /// </summary>
    public class Impact295_AdditionalEffects9_AnimParam : BaseBattleImpactAnimParam
    {
        public List<int> BattleSkillDoEffectDelayTimeList = new List<int>();
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
        public override IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < BattleSkillDoEffectAnimParamList.Count; i++)
            {
                BattleSkillDoEffectAnimParam doEffectParam = BattleSkillDoEffectAnimParamList[i];
                // A missing delay entry falls back to 0.
                int delayTime = i < BattleSkillDoEffectDelayTimeList.Count ? BattleSkillDoEffectDelayTimeList[i] : 0;
                if (doEffectParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RunAnimParam(delayTime, doEffectParam));
                }
            }
            yield break;
        }

        private IEnumerator RunAnimParam(int delayTime, BattleSkillDoEffectAnimParam doEffectAnimParam)
        {
            yield return new UnityEngine.WaitForSeconds((float)delayTime / 1000);
            yield return doEffectAnimParam.ExecuteAnim();
        }
    }
}
