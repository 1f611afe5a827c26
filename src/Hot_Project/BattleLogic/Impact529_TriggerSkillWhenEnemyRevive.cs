/*
 * When a unit revives, each living opponent of it that holds a type 529 resist buff immediately
 * casts the skill whose id is that buff's data1. Each skill is built and resolved at once through
 * BattleSkill.DoEffect. The animation parameters of those skills are added to one group that
 * Impact529AnimParam plays without blocking.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 529 敌方有人复活，则触发该作者绝技
    /// </summary>
    public class Impact529_TriggerSkillWhenEnemyRevive : ImpactFuncInterface
    {
        private static Impact529_TriggerSkillWhenEnemyRevive instance;

        /// <summary>
        /// Returns null only for null input or when the reviving unit has no living opponents.
        /// Otherwise it returns a group, which is empty if no opponent qualifies.
        /// </summary>
        public object Execute(AbstractBattleUnit reviveUnit, BattleLogicModel model)
        {
            if (reviveUnit == null)
                return null;
        
            if (model == null)
                return null;

            var opponents = model.getAliveOpponent(reviveUnit);
            if (opponents == null || opponents.Count <= 0)
                return null;

            Impact529AnimParam animParam = new Impact529AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            
            for (int i = 0, n = opponents.Count; i < n; i++)
            {
                var op = opponents[i];
                var resistBuff = op.GetResistBuffWithType((int)ImpactType.Impact529_TriggerSkillWhenEnemyRevive);
                if (resistBuff == null)
                    continue;

                var confImpact = resistBuff.getConf();
                if (confImpact == null)
                    continue;
                
                var confSkill = ConfSkill.Get(confImpact.data1);
                if (confSkill == null)
                    continue;
                
                // The skill uses op's own skill level. The two side lists passed to SetTarget swap
                // order depending on whether op is a monster.
                var skill = new BattleSkill(model, confSkill, op, op.getSkillLevel(), false);
                if (op.isMonster())
                {
                    skill.SetTarget(op, model.getAllHeros(), model.getEnemies(), op.isMonster());
                }
                else
                {
                    skill.SetTarget(op, model.getEnemies(), model.getAllHeros(), op.isMonster());
                }
                // Effects resolve now, in opponent list order, so each cast already changes the
                // state that later casts see.
                skill.DoEffect(null);
                if (skill.doEffectParam != null)
                    animParam.SameTimeShow.Add(skill.doEffectParam);
            }
            
            return animParam;
        }

        public static Impact529_TriggerSkillWhenEnemyRevive getInstance()
        {
            if (instance == null)
                instance = new Impact529_TriggerSkillWhenEnemyRevive();
            return instance;
        }
    }
    
    public class Impact529AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
