/*
 * Takes a configured percentage of a target's total power, with the percentage indexed by skill
 * level, and removes it from the target. It then hands the amount out according to data1: to the
 * caster, split evenly across the caster's living allies, to the caster's godfather, or to the
 * caster plus each living near unit when the caster holds a GEM_BLESS buff. Every change is
 * recorded as an AnimParam4PowerRefresh in one AnimParam4SameTimeShow, with the target's loss
 * first. Before any power moves, the success roll, impact type, target pool size and caster state
 * must all pass.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact236_STEAL_MANA : ImpactFuncInterface
    {
        /// <summary>
        /// This is the distribution mode, read from data1. Values outside 0 to 3 reach the default
        /// branch, which only logs. The power already taken from the target then goes to no one.
        /// </summary>
        public enum DivideSpoils
        {
            None = 0,       //不分赃
            Average = 1,    //平均分给自己存活队友
            Minion = 2,     //分给英雄
            SpecialGem = 3  //环绕
        }
        private static Impact236_STEAL_MANA instance;

        #region Logic
        public Object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, Int32 skillLevel, BattleLogicModel model)
        {
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn);
            }

            if (!isSuccess)
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            if (confImpact.type != (Int32)ImpactType.Impact236_STEAL_MANA)
            {
                return null;
            }

            if (target.getMaxPower() <= 0)
            {
                return null;
            }
            if (mine == null)
            {
                HotLog.Warn("施法方为空是种错误的调用");
                return null;
            }
            if (mine.isLogicDead())
            {
                HotLog.Warn("施法方已经死亡也不太对劲");
                return null;
            }

            // rate holds one percentage per skill level, with level 1 at index 0; for example,
            // level 2 reads rate[1]. A missing entry stops the method before any power is taken.
            if (Utils.TryGetValue<Int32>(confImpact.rate, skillLevel - 1, out Int32 StealPowerNum) == false)
            {
                HotLog.Error("impact表的sn:{0}没有配置rate数组", confImpact.sn);
                return null;
            }

            // For example, 55 total power at rate 30 gives 16.5. The target loses the truncated
            // 16, while receivers are offered the unrounded 16.5 through getAddPower.
            Single targetAllPower = target.GetTotalPower() * (StealPowerNum / 100.0f);
            Int32 targetAllPowerToInt = (Int32)targetAllPower;
            target.reducePower(targetAllPowerToInt);
            HotLog.Info("偷取了敌方{0}点能量", targetAllPowerToInt);

            DivideSpoils divideSpoils = (DivideSpoils)confImpact.data1;
            //分赃方式
            //在之前方案上加上,分给自己核心,全体怪物或英雄加蓝
            AnimParam4SameTimeShow animParam = new AnimParam4SameTimeShow();
            // The target's loss is recorded first, as a negative powerAdd. The reduce flag is set
            // only when something was actually taken.
            animParam.Add(new AnimParam4PowerRefresh()
            {
                target = BattleUnitSnapshot.Allocate(target),
                powerAdd = -targetAllPowerToInt,
                isNeedReducePower = targetAllPowerToInt > 0
            });
            switch (divideSpoils)
            {
                case DivideSpoils.None:  //1:偷取自己
                    // getAddPower turns the stolen float into the amount this receiver actually
                    // gets, and that result is what AddPower applies and the animation shows. A
                    // negative result marks the refresh as a reduction.
                    Int32 removeHeroPower = BattleLogicUtils.getAddPower(mine, targetAllPower, model);
                    HotLog.Info("自己可以增加{0}点能量", removeHeroPower);
                    mine.AddPower(removeHeroPower);
                    animParam.Add(new AnimParam4PowerRefresh()
                    {
                        target = BattleUnitSnapshot.Allocate(mine),
                        powerAdd = removeHeroPower,
                        isNeedReducePower = removeHeroPower < 0
                    });
                    break;

                case DivideSpoils.Average:  //2:均分给自己经存活队友
                    List<AbstractBattleUnit> aliveHeros = model.GetAliveFriend(mine);
                    // Each living ally gets targetAllPower divided by the ally count before
                    // getAddPower; for example, 16.5 over 3 gives 5.5 each. With no allies, only
                    // an error is logged, and the stolen power stays removed.
                    if (aliveHeros.Count > 0)
                    {
                        for (Int32 i = 0; i < aliveHeros.Count; i++)
                        {
                            AbstractBattleUnit aliveHero = aliveHeros[i];
                            Int32 threadPowerDivide = BattleLogicUtils.getAddPower(aliveHero, targetAllPower / aliveHeros.Count, model);
                            HotLog.Info("友方可以增加{0}点能量", threadPowerDivide);
                            aliveHero.AddPower(threadPowerDivide);
                            animParam.Add(new AnimParam4PowerRefresh()
                            {
                                target = BattleUnitSnapshot.Allocate(aliveHero),
                                powerAdd = threadPowerDivide,
                                isNeedReducePower = threadPowerDivide < 0
                            });
                        }
                    }
                    else
                    {
                        HotLog.Error("没有友方活着?");
                    }
                    break;

                case DivideSpoils.Minion://3:分给宿主
                    // The whole amount goes to getGodFather(), whose result is used without a
                    // check, so the caster needs a godfather for this mode.
                    AbstractBattleUnit godFriend = mine.getGodFather();
                    Int32 godFriendPowerDivide = BattleLogicUtils.getAddPower(godFriend, targetAllPower, model);
                    HotLog.Info("宿主可以增加{0}点能量", godFriendPowerDivide);
                    godFriend.AddPower(godFriendPowerDivide);
                    animParam.Add(new AnimParam4PowerRefresh()
                    {
                        target = BattleUnitSnapshot.Allocate(godFriend),
                        powerAdd = godFriendPowerDivide,
                        isNeedReducePower = godFriendPowerDivide < 0
                    });
                    break;

                case DivideSpoils.SpecialGem://4:分给周围的核心,以及自己
                    // The caster is paid first. Each qualifying neighbour below then receives that
                    // same computed amount, not a share of it.
                    Int32 removeMinionPower = BattleLogicUtils.getAddPower(mine, targetAllPower, model);
                    HotLog.Info("自己可以增加{0}点能量", removeMinionPower);
                    mine.AddPower(removeMinionPower);
                    animParam.Add(new AnimParam4PowerRefresh()
                    {
                        target = BattleUnitSnapshot.Allocate(mine),
                        powerAdd = removeMinionPower,
                        isNeedReducePower = removeMinionPower < 0
                    });
                    //新的分配方案,在之前基础上,我们主动判断周围棋子有没有带祝福buff的
                    Boolean isBuff = false;
                    List<BattleBuff> buffs = mine.getBuffs();
                    // Only the caster's own buffs are scanned. The first non-null buff whose
                    // config sn is in GEM_BLESS is enough.
                    for (Int32 i = 0; i < buffs.Count; i++)
                    {
                        BattleBuff battleBuff = buffs[i];

                        if (battleBuff != null)
                        {
                            ConfImpact conf = battleBuff.getConf();
                            if (conf != null)
                            {
                                if (GameConstants.GEM_BLESS.Contains(conf.sn) == true)
                                {
                                    isBuff = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (isBuff == true)
                    {
                        // Neighbours come from getNearTarget(false) and must be non-null, have Hp
                        // above 0 and not be dead. They get power through AddPower directly,
                        // without a getAddPower call of their own.
                        List<AbstractBattleUnit> nearTargets = mine.getNearTarget(false);
                        if (nearTargets != null && nearTargets.Count > 0)
                        {
                            for (Int32 i = 0; i < nearTargets.Count; i++)
                            {
                                AbstractBattleUnit nearTarget = nearTargets[i];
                                if (nearTarget != null && nearTarget.Hp > 0 && !nearTarget.isDead())
                                {
                                    nearTarget.AddPower(removeMinionPower);
                                    animParam.Add(new AnimParam4PowerRefresh()
                                    {
                                        target = BattleUnitSnapshot.Allocate(nearTarget),
                                        powerAdd = removeMinionPower,
                                        isNeedReducePower = removeMinionPower < 0
                                    });
                                }
                            }
                        }
                    }
                    break;

                default:
                    HotLog.Error("分赃类型{0}没有写,需要补上", divideSpoils);
                    break;
            }

            return animParam;
        }

        public static Impact236_STEAL_MANA getInstance()
        {
            if (instance == null)
            {
                instance = new Impact236_STEAL_MANA();
            }

            return instance;
        }
        #endregion
    }
}
