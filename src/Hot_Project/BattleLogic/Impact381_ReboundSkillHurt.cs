/*
 * When a unit with the 381 buff is attacked, rolls the buff's data2 chance and, on success, has
 * that unit cast the skill named by data3 at the buff's level. Execute builds and runs the
 * BattleSkill right away and wraps its doEffectParam in Impact381AnimParam, which only starts that
 * group.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 反弹技能造成伤害验证，被攻击的时候对攻击者(被触发的智能体index)造成技能(data3)反弹伤害(data2几率触发)
    /// 重写后的逻辑
    /// </summary>
    public class Impact381_ReboundSkillHurt : ImpactFuncInterface
    {
        private static Impact381_ReboundSkillHurt instance;

        public object Execute(AbstractBattleUnit mine,AbstractBattleUnit t,BattleLogicModel model)
        {
            if (mine == null || t == null)
                return null;

            BattleBuff buff = t.getBuffWithType((int)ImpactType.Impact381_ReboundSkillHurt, 0, false);
            if (buff == null)
                return null;
            ConfImpact confImpact = buff.getConf();

            int val = confImpact.data2;
            // The roll goes through BattleLogicUtils.isSuccess with the battle's model.rand; a
            // failed roll returns null with no effect.
            if (!BattleLogicUtils.isSuccess(model, val, model.rand, BattleRandomType.ImpactRandomSuccess,
                    confImpact.sn))
                return null;

            Impact381AnimParam animParam = new Impact381AnimParam();
            animParam.sameTimeShow=new AnimParam4SameTimeShow();
            
            BattleSkill skill = new BattleSkill(model, ConfSkill.Get(confImpact.data3), t,
                buff.level, false, 0, buff.getType());
            // Target lists flip with t's side: a monster caster passes heroes first and enemies
            // second, a hero caster the reverse, each with a different final flag.
            if (t.isMonster())
            {
                //被攻击者是怪
                skill.SetTarget<BattleHero, BattleMonster>(t, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                //被攻击者是英雄
                skill.SetTarget<BattleMonster, BattleHero>(t, model.getEnemies(), model.getAllHeros(), false);
            }

            // DoEffect applies the skill's logic now, and doEffectParam is read only after it has
            // run.
            skill.DoEffect(null);
            animParam.sameTimeShow.Add(skill.doEffectParam);
            
            return animParam;
        }

        public static Impact381_ReboundSkillHurt getInstance()
        {
            if (instance == null)
            {
                instance = new Impact381_ReboundSkillHurt();
            }

            return instance;
        }
    }

    public class Impact381AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
