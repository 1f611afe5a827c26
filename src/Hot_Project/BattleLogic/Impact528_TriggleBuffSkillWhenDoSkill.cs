/*
 * When a unit casts, picks one random living ally (never the caster) that carries a buff whose
 * Praytype bits overlap the configured mask data1. Every matching buff on that ally is flagged to
 * fire its skill immediately, and also to clear itself when data2 is 1. No skill runs here: only
 * the buff flags change. The returned group refreshes each flagged buff and plays the hit effect
 * on the chosen ally. Returns null when no ally qualifies.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 528 释放绝技时，随机触发盟军身上带XX增益的单位的绝技
    /// </summary>
    public class Impact528_TriggleBuffSkillWhenDoSkill : ImpactFuncInterface
    {
        private static Impact528_TriggleBuffSkillWhenDoSkill instance;

        /// <summary>
        /// impact528Buff supplies the config; its data1 is a bit mask tested against each buff's
        /// Praytype.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff impact528Buff)
        {
            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return null;
        
            if (model == null)
                return null;
            
            if (impact528Buff == null)
                return null;

            ConfImpact confImpact = impact528Buff.getConf();
            if (confImpact == null)
                return null;

            var friends = model.getAliveFriend(mine);
            List<AbstractBattleUnit> tmpTargets = new List<AbstractBattleUnit>();
            // Each ally enters the candidate list at most once, so the random pick below is even
            // per ally and not weighted by how many matching buffs it has.
            for (int i = 0; i < friends.Count; i++)
            {
                var friend = friends[i];
                if (friend == mine)
                    continue;
                
                var buffs = friend.getBuffs();
                for (int j = 0; j < buffs.Count; j++)
                {
                    // This is a bitwise overlap test. With data1 6, Praytype 4 gives 4 and
                    // matches, while Praytype 1 gives 0 and is skipped.
                    if ((buffs[j].getConf().Praytype & confImpact.data1) <= 0)
                        continue;
                    
                    tmpTargets.Add(friend);      // 该盟军身上有XX类型的一个增益，把该盟军加入候选列表
                    break;      // 该盟军以及加入，结束检查后续Buff，直接开始下一个盟军的检查
                }
            }

            if (tmpTargets.Count <= 0)
                return null;
            
            Impact528AnimParam animParam = new Impact528AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
        
            // Draws an index within the candidate count from the battle's random source, tagged
            // SELECT_FRIENDS.
            var next = model.rand.nextInt(model, tmpTargets.Count, BattleRandomType.SELECT_FRIENDS);
            var target = tmpTargets[next];

            var targetBuffs = target.getBuffs();
            // Every matching buff on the chosen ally is flagged, not just the first one that made
            // it a candidate.
            for (int i = 0, count = targetBuffs.Count; i < count; i++)
            {
                BattleBuff tmpBuff = targetBuffs[i];
                if ((tmpBuff.getConf().Praytype & confImpact.data1) <= 0)
                    continue;
                
                // 触发绝技
                tmpBuff.TriggerSkillImmediately = true;
                tmpBuff.ClearImmediately = confImpact.data2 == 1;
                
                AnimParam4BuffRefresh refreshAnimParam = new AnimParam4BuffRefresh();
                refreshAnimParam.target = BattleUnitSnapshot.Allocate(target);
                refreshAnimParam.BattleBuffSnapshot = BattleBuffSnapshot.Allocate(tmpBuff);
                animParam.SameTimeShow.Add(refreshAnimParam);
            }
        
            AnimParam4HurtEffect effectAnimParam = new AnimParam4HurtEffect();
            effectAnimParam.confImpact = confImpact;
            effectAnimParam.target = BattleUnitPos.Allocate(target);
            animParam.SameTimeShow.Add(effectAnimParam);

            return animParam;
        }

        public static Impact528_TriggleBuffSkillWhenDoSkill getInstance()
        {
            if (instance == null)
                instance = new Impact528_TriggleBuffSkillWhenDoSkill();
            return instance;
        }
    }
    
    public class Impact528AnimParam : BaseBattleImpactAnimParam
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
