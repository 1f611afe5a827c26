/*
 * Fires every damage-over-time buff on a target at once: each buff whose type is in
 * GameConstants.DotBuffType is removed, and its remaining rounds of damage are dealt in one hit.
 * Execute collects those buffs, clears each one, computes and applies its damage, and records a
 * clear-effect animation and a hurt animation per buff. It finishes with one buff-bar refresh.
 * Impact376AnimParam starts the clear-and-refresh group and then plays each hurt in buff order.
 * Execute returns null when the target or configuration is missing or no such buff exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 立刻触发身上拥有的中毒和流血效果
    /// </summary>
    public class Impact376_TriggerAllDotHurt : ImpactFuncInterface
    {
        private static Impact376_TriggerAllDotHurt instance;

        /// <summary>
        /// 立刻触发身上拥有的中毒和流血效果
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            BattleLogicModel model)
        {
            if (target == null)
                return null;
            if (confImpact == null)
                return null;
            
            List<BattleBuff> buffsList = target.getBuffs();
            if (buffsList == null || buffsList.Count == 0)
                return null;
            // Matching buffs go into a separate refreshList, so the second loop walks its own list
            // while clearBuffWithImpactSn changes the target's buffs.
            List<BattleBuff> refreshList = new List<BattleBuff>();
            for (int i = 0; i < buffsList.Count; i++)
            {
                BattleBuff buff = buffsList[i];
                if(GameConstants.DotBuffType.Contains(buff.conf.type))
                {
                    refreshList.Add(buff);
                }
            }
            
            if (refreshList.Count == 0)
                return null;
            
            Impact376AnimParam animParam = new Impact376AnimParam();
            
            for (int i = 0; i < refreshList.Count; i++)
            {
                BattleBuff buff = refreshList[i];
                ConfImpact confImpact1 = buff.getConf();
                target.clearBuffWithImpactSn(confImpact1.sn);
                
                // clearBuffEffectAnimParam is taken and reset to null, so a later clear in this
                // loop cannot add the same animation twice.
                if (target.clearBuffEffectAnimParam != null)
                {
                    animParam.sameTimeShow.Add(target.clearBuffEffectAnimParam);
                    target.clearBuffEffectAnimParam = null;
                }
                
                // Rounds are capped at 10 unless data1 is positive, in which case data1 is the
                // cap; remainRound 12 with data1 0 deals 10 rounds.
                int confDotHurtmax=10;
                if (confImpact1.data1 > 0)//数据表里，如果data1有配置最高伤害轮次那么按照data1
                {
                    confDotHurtmax = confImpact1.data1;
                }
                int hurtRound = buff.remainRound;
                if (hurtRound > confDotHurtmax)
                    hurtRound = confDotHurtmax;

                // Damage is |num[level-1] × rounds| plus, when rate is positive, (int)(rate ×
                // startAtk / 1000) × rounds. Level 1, num -40, 3 rounds, rate 250 and startAtk
                // 2000 give 120 + 500×3 = 1620. The Atk part is truncated before it is multiplied
                // by rounds, and the level must be at least 1.
                int val = Mathf.Abs(confImpact1.num[buff.getLevel() - 1] * hurtRound);
                int atkHurt = 0;
                if (confImpact1.rate[buff.getLevel() - 1] > 0)
                {
                    atkHurt = (int) (confImpact1.rate[buff.getLevel() - 1] * buff.getStartAtk() / 1000f) * hurtRound;
                }

                val += atkHurt;

                HurtParam par = new HurtParam()
                {
                    damage = val,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                target.Hurt(par);
                HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam()
                {
                    damage = par.playAnimDamage,
                    playDamage = par.realDamage,
                    confImpact = confImpact1,
                    BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                    hurtTarget = BattleUnitSnapshot.Allocate(target)
                };
                animParam.hurtDataAnimList.Add(hurtDataAnimParam);
            }

            // Built once after all buffs are handled, so it captures the target's final buff
            // state.
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(target, true, false);
            animParam.sameTimeShow.Add(animParam4Buffs);

            return animParam;
        }

        public static Impact376_TriggerAllDotHurt getInstance()
        {
            if (instance == null)
            {
                instance = new Impact376_TriggerAllDotHurt();
            }

            return instance;
        }
    }

    public class Impact376AnimParam : AnimParamBase
    {
        public List<HurtDataAnimParam> hurtDataAnimList = new List<HurtDataAnimParam>();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        /// <summary>
        /// All coroutines are started in the same frame without waiting, so the hurt displays play
        /// alongside the clear effects and the buff refresh.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            if (hurtDataAnimList != null)
            {
                for (int i = 0; i < hurtDataAnimList.Count; i++)
                {
                    HurtDataAnimParam hurtDataAnimParam = hurtDataAnimList[i];
                    if (hurtDataAnimParam != null && hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                    {
                        var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
                        ConfImpact confImpact = hurtDataAnimParam.confImpact;
                        if (target != null)
                        {
                            target.SyncWithLogic(hurtDataAnimParam.hurtTarget);
                            if (hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                            {
                                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                    BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam,confImpact));
                            }
                            target.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime,
                                confImpact.delayTime, hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null,
                                null, confImpact.buffIcon);

                            target.GetUI().RefreshHp(0);
                            
                            target.HurtMovie(null, null, null, null);
                        }
                    }
                }
            }

            yield break;
        }
    }
}
