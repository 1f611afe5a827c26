/*
 * Converts healing that overflows a unit's maximum HP into a follow-up effect configured by the
 * caster's type 213 resist buff. data1 is the percentage of the overflow, data2 selects damage to
 * an enemy (0) or healing of a friend (1), and data3 selects the target rule. Execute applies the
 * logic, and Impact213AnimParam replays it on the battle UI by branching on the same data2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 治疗超出的血量转化成伤害，让宿主也治疗
    /// </summary>
    public class Impact213_Cure_OverFlow_Make_Damage : ImpactFuncInterface
    { 
        private static Impact213_Cure_OverFlow_Make_Damage instance;
        public enum TargetType
        {
             /// <summary>
            /// 在所有敌人中随机选择
            /// </summary>
            random = 0,
            /// <summary>
            /// 当前血量最少的人
            /// </summary>
            HpMin = 1,
        }
        /// <summary>
        /// isSuccess is true exactly when a non-null parameter is returned. Nothing happens for
        /// zero or negative overflow, a missing or dead caster, or a caster without the 213 buff.
        /// </summary>
        public object Execute(AbstractBattleUnit caster, int overflowValue, BattleLogicModel model,out bool isSuccess)
        {
            isSuccess = false; 
            if(overflowValue <= 0)
            {
                return null;
            }
            if(caster == null || caster.isLogicDead())
            {
                return null;
            }
            BattleBuff impactBuff = caster.GetResistBuff((int)ImpactType.Cure_OverFlow_Make_Damage_213);
            if(impactBuff == null)
            {
                return null;
            }
            var conf = impactBuff.getConf();
            // Rounds up, so data1 50 with an overflow of 7 gives ceil(3.5) = 4.
            int damage = (int)Math.Ceiling(conf.data1/100f*overflowValue);
            if(conf.data2 == 0)
            {
                List<AbstractBattleUnit> allTargets = caster.getEnemies();
                int realDamage = 0;
                int playAnimDamage = 0;
                if(allTargets.Count != 0)
                {
                    AbstractBattleUnit target = GetTarget(model, allTargets, (TargetType)conf.data3, caster, overflowValue);
                    // The damage is marked as special-skill damage. realDamage and playAnimDamage
                    // are read back from this same object after Hurt.
                    var hurtParam = new HurtParam()
                    {
                        damage = damage,
                        realDamage = 0,
                        playAnimDamage = 0,
                        isSpecialSkill = true,
                    };
                    target.Hurt(hurtParam);
					realDamage = hurtParam.realDamage;
					playAnimDamage = hurtParam.playAnimDamage;
                    isSuccess = true;
                    return new Impact213AnimParam()
                    {
                        t = BattleUnitSnapshot.Allocate(target),
                        ConfImpact = conf,
                        RealDamage = realDamage,
                        PlayAnimDamage = playAnimDamage
                    };

                }
            }
            else if (conf.data2 == 1)
            {
                // The candidates are the caster's living friends minus the caster itself; Remove
                // acts on the list that getAliveFriend returned.
                List<AbstractBattleUnit> allTargets = model.getAliveFriend(caster);
                allTargets.Remove(caster);
                if (allTargets.Count > 0)
                {
                    var anim = new Impact213AnimParam();
                    anim.ConfImpact = conf;
                    AbstractBattleUnit target = GetTarget(model,allTargets, (TargetType)conf.data3, caster, overflowValue);
                    // Only a target below maximum HP is actually healed. A full-HP target gets
                    // recoverDataAnimParam, which shows the number without changing HP.
                    if (target.Hp < target.getMaxHp())
                    {
                        //治疗之后，人是活着的
                        target.Recover(damage, RecoverType.RecoverSkill);
                        anim.recover = new AnimParam4Recover()
                        {
                            confImpact = conf,
                            target = BattleUnitSnapshot.Allocate(target),
                            param = target.MBattleUnitRecoverAnimParam
                        };
                    }
                    else
                    {
                        anim.recoverDataAnimParam = new RecoverDataAnimParam()
                        {
                            recover = damage,
                            confImpact = conf,
                            target = BattleUnitSnapshot.Allocate(target)
                        };
                    }

                    isSuccess = true;
                    return anim;

                }
            }
            else
            {
                HotLog.Error("impactsn:{0}配置的目标类型data2:{1}没有写相应的代码,检查一下",conf.sn,conf.data2);
                return null;
            }

            // Reached when the chosen list has no units, so nothing was applied.
            return null;
        }

        /// <summary>
        /// random rolls uniformly over every unit in allTargets. HpMin rolls among the units
        /// GetMinByType returns for Hp. Any other value logs an error and returns null.
        /// </summary>
        private AbstractBattleUnit GetTarget(BattleLogicModel model, List<AbstractBattleUnit> allTargets, TargetType targetType, AbstractBattleUnit caster, int overflowValue)
        {
            AbstractBattleUnit target = null;
            switch (targetType)
            {
                case TargetType.random:
                    var result = model.rand.nextInt(model, allTargets.Count, BattleRandomType.RANDOM_One_Enemy, caster.isMonster() ? 1 : 2, caster.getConfId(), overflowValue);
                    target = allTargets[result];
                    break;
                case TargetType.HpMin:
                    var minHpTargets = BattleLogicUtils.GetMinByType(allTargets, BattleUnitPropertyType.Hp);
                    var minResult = model.rand.nextInt(model, minHpTargets.Count, BattleRandomType.SELECT_TARGET, targetType, minHpTargets.Count, true);
                    target = minHpTargets[minResult];
                    break;
                default:
                    HotLog.Error("目标类型:{0}没有写代码", targetType);
                    break;
            }
            return target;
        }

        public static Impact213_Cure_OverFlow_Make_Damage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact213_Cure_OverFlow_Make_Damage();
            }
            return instance;
        }
    }

    /// <summary>
    /// Carries what Execute produced. For data2 0 only t and the damage values are set, and for
    /// data2 1 either recover or recoverDataAnimParam is set.
    /// </summary>
    public class Impact213AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public int RealDamage;//真实扣除的生命
        public int PlayAnimDamage;//用来播放动画的数据,敌人或者自己的血量不够扣,只能将播放的血量调至跟真实血量一样

        public AnimParam4Recover recover;
        public RecoverDataAnimParam recoverDataAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (ConfImpact.data2 == 0)
            {
                if(t == null)
                {
                    yield break;
                }
                var human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (human == null)
                {
                    yield break;
                }

                // The displayed unit is synced to the logic snapshot before the damage numbers and
                // hurt motion play.
                human.SyncWithLogic(t);

                human.GetUI().showDamageUI(PlayAnimDamage,RealDamage,null, ConfImpact.buffIcon, false, "");
                human.HurtMovie(null);
            }
            else if (ConfImpact.data2 == 1)
            {
                if (recover != null)
                {
                    yield return recover.ExecuteAnim();
                }
                else if(recoverDataAnimParam != null)
                {
                    var param = recoverDataAnimParam;
                    var recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.target);
                    if (recoverTarget != null)
                    {
                        recoverTarget.SyncWithLogic(param.target);
                        var confImpact = param.confImpact;
                        // The recover number appears only while the displayed unit has HP above 0,
                        // but the hit effect and white flash play either way.
                        if (recoverTarget.getHp() > 0)
                        {
                            var recoverValue = param.recover;
                            float cutTime = 0f;
                            // The first cutTime entry is used both as the recover display cut time
                            // and as the white flash duration, and is 0 when the array is empty.
                            if (confImpact.cutTime.Length != 0)
                            {
                                cutTime = confImpact.cutTime[0];
                            }
                            recoverTarget.GetUI().skillRecover(recoverValue, confImpact.delayTime, null, "", cutTime, "huixue_fnt", true);
                        }
                        // Uses the first hitEffect entry, so this configuration needs at least one
                        // hit effect.
                        MatchEffectManager.showSKillEffect(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2,
                           null, () =>
                           {
                               float whiteTime = 0f;
                               if (confImpact.cutTime.Length != 0)
                               {
                                   whiteTime = confImpact.cutTime[0];
                               }
                               recoverTarget.GetUI().ShowWhiteColor(whiteTime);
                           });
                    }
                }
            }
            else
            {
                HotLog.Error("impactsn:{0}配置的目标类型data2:{1}没有写相应的代码,检查一下", ConfImpact.sn, ConfImpact.data2);
                yield break;
            }
        }
    }
}
