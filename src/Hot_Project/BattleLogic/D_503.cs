/*
 * Makes the caster run a configured skill once for each of its summoned minions with id data1, all
 * aimed at a single target picked from its living opponents. Each cast's anim param is kept in
 * order. Impact503AnimParam replays them one after another, waiting data3 milliseconds before
 * each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact503_ChaseAttackByMinionCount : ImpactFuncInterface
    {
        private static Impact503_ChaseAttackByMinionCount instance;
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit selectedTarget, ConfImpact confImpact, BattleLogicModel model, int level)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;

            // Also rejects configs whose type is not 503.
            if (confImpact == null || confImpact.type != (int)ImpactType.Impact503_ChaseAttackByMinionCount)
                return null;

            if (model == null)
                return null;

            int minionId = confImpact.data1;
            //查询指定召唤物数量
            int minionCount = mine.GetMinionCountWithId(minionId);
            // No matching minions means no casts and a null result.
            if (minionCount <= 0)
                return null;

            int skillDelayTime = confImpact.data3;

            Impact503AnimParam animParam = new Impact503AnimParam();
            animParam.BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
            animParam.SkillDelayTime = skillDelayTime;

            ConfSkill confSkill = ConfSkill.Get(confImpact.data2);
            if (confSkill == null)
                return null;

            AbstractBattleUnit target = selectedTarget;
            // One opponent is chosen up front. If selection returns nothing, the caller's
            // selectedTarget is used for every cast.
            List<AbstractBattleUnit> targetList = BattleLogicUtils.selectTargets(model, model.getAliveOpponent(mine), selectedTarget, SelectTargetType.SELECT_TARGET_ONE, model.rand, confImpact);
            if (targetList != null && targetList.Count > 0)
            {
                target = targetList[0];
            }

            // Three minions give three separate casts of the data2 skill at the given level, each
            // from a fresh BattleSkill.
            for (int i = 0; i < minionCount; i++)
            {
                //执行技能逻辑
                BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, level, false);

                //设置目标，若是怪物则优先选择英雄
                if (mine.isMonster())
                {
                    // The last argument passes whether the caster is a monster: true in this
                    // branch and false in the other.
                    battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
                }
                else
                {
                    battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
                }
                battleSkill.DoEffect(target);
                if (battleSkill.doEffectParam != null)
                {
                    animParam.BattleSkillDoEffectAnimParamList.Add(battleSkill.doEffectParam);
                }
            }

            return animParam;
        }

        public static Impact503_ChaseAttackByMinionCount getInstance()
        {
            if (instance == null)
            {
                instance = new Impact503_ChaseAttackByMinionCount();
            }
            return instance;
        }
    }
    public class Impact503AnimParam : BaseBattleImpactAnimParam
    {
        public int SkillDelayTime;
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList;
        public override IEnumerator ExecuteAnim()
        {
            if (BattleSkillDoEffectAnimParamList != null)
            {
                for (int i = 0; i < BattleSkillDoEffectAnimParamList.Count; i++)
                {
                    var battleSkillDoEffectAnimParam = BattleSkillDoEffectAnimParamList[i];
                    if (battleSkillDoEffectAnimParam != null)
                    {
                        // The delay comes before every entry, including the first. With data3 at
                        // 300 and three entries, they start at 0.3, 0.6 and 0.9 seconds. Each
                        // entry starts as its own coroutine, so one cast's animation does not hold
                        // back the next beyond this wait.
                        yield return new WaitForSeconds(SkillDelayTime / 1000f);
                        BattleManager.Instance.battleInfo.battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
                    }
                }
            }
        }
    }
}
