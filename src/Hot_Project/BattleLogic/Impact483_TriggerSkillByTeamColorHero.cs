/*
 * Casts one of three configured skills for mine, chosen by how many of mine's friends have the
 * relation value in data1. data2 and data3 are the count thresholds, and num holds the three skill
 * ids. The skill's effect animation is wrapped in an Impact483AnimParam.
 */
namespace Hot_Project.BattleLogic
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 同组主角技能触发
    /// </summary>
    public class Impact483_TriggerSkillByTeamColorHero : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact483_TriggerSkillByTeamColorHero instance;

        public object Execute(AbstractBattleUnit target, AbstractBattleUnit mine, BattleLogicModel model, ConfImpact impact483Conf, int level)
        {
            if (target == null || target.Hp <= 0 || target.isDead()) return null;
            if (mine == null || mine.Hp <= 0 || mine.isDead()) return null;
            if (model == null) return null;
            if (impact483Conf == null) return null;

            // data1：统计的友方单位阵营配置
            List<AbstractBattleUnit> friends = mine.getFriends();
            if (friends == null || friends.Count <= 0) return null;
            
            // Counts the friends whose getRelation equals data1.
            int sameTeamCount = 0;
            int relation = impact483Conf.data1;
            for (int i = 0; i < friends.Count; i++)
            {
                AbstractBattleUnit friend = friends[i];
                if (friend != null && friend.getRelation() == relation)
                {
                    sameTeamCount++;
                }
            }

            int targetSkillId = -1;

            int[] skillIds = impact483Conf.num;
            // With data2 2 and data3 4, a count of 1 uses num[0], 3 uses num[1] and 5 uses num[2].
            // An index past the end of num gives -1.
            if (sameTeamCount < impact483Conf.data2)
            {
                targetSkillId = skillIds.Length > 0 ? skillIds[0] : -1; // 当己方阵营上场英雄数量小于数值1，触发技能Id0
            }
            else if (sameTeamCount >= impact483Conf.data2 && sameTeamCount < impact483Conf.data3)
            {
                targetSkillId = skillIds.Length > 1 ? skillIds[1] : -1; // 当己方阵营上场英雄数量大于等于数值1且小于数值2，触发技能Id1
            }
            else if (sameTeamCount >= impact483Conf.data3)
            {
                targetSkillId = skillIds.Length > 2 ? skillIds[2] : -1; // 当己方阵营上场英雄数量大于等于数值2，触发技能Id2
            }

            // Returns null when no skill config is found for the chosen id.
            ConfSkill skillConf = ConfSkill.Get(targetSkillId);
            if (skillConf == null) return null;

            Impact483AnimParam anim = new Impact483AnimParam
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            // The skill is built with mine as caster at the given level.
            BattleSkill battleSkill = new BattleSkill(model, skillConf, mine, level, false, 0, 0);
            // The generic arguments and the order of the two unit lists are swapped depending on
            // whether mine is a monster.
            if (mine.isMonster())
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            else
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            // DoEffect runs at once, and its animation is read from doEffectParam afterwards.
            battleSkill.DoEffect(null);
            if (battleSkill.doEffectParam != null)
                anim.SameTimeShow.Add(battleSkill.doEffectParam);

            return anim;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact483_TriggerSkillByTeamColorHero getInstance()
        {
            if (instance == null) instance = new Impact483_TriggerSkillByTeamColorHero();
            return instance;
        }
    }
}
