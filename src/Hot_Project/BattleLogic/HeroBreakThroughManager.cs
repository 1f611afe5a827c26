/*
 * Static hooks, called from battle events, that update breakthrough-task progress stored on
 * BattleLogicModel. All hooks except RecordImpactValidTimes4Hero do nothing unless getBattleType()
 * is 1. Some tasks are pass flags that a violating event clears and nothing here sets again.
 * Others are counters, running maxima or per-round sums that reset when model.roundTimes changes.
 * Dictionary-based tasks only update heroes that already have an entry, writing the changed param
 * back under the same key.
 */
using System;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public static class HeroBreakThroughManager
    {
        /// <summary>
        /// Only ever clears controlBossPowerParam.IsSuccess. A boss hit by a hero whose conf id
        /// matches neither heroConfId nor newHeroConfId fails the task. So does a hit by a matching
        /// hero with a different impact type. Non-boss monsters and non-BattleMonster units leave
        /// it unchanged.
        /// </summary>
        public static void CheckHeroBreakTaskCondition(BattleLogicModel model, AbstractBattleUnit t, AbstractBattleUnit mine, ConfImpact confImpact)
        {
            if (model == null || mine == null || confImpact == null)
            {
                return;
            }

            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!t.isMonster())
            {
                return;
            }

            if (model.controlBossPowerParam.IsSuccess)
            {
                BattleMonster monster = t as BattleMonster;
                if (monster != null && monster.getConfMonster().boss != 0)
                {
                    if (model.controlBossPowerParam.heroConfId != mine.getConfId() &&
                        model.controlBossPowerParam.newHeroConfId != mine.getConfId())
                    {
                        model.controlBossPowerParam.IsSuccess = false;
                    }
                    else
                    {
                        if (model.controlBossPowerParam.impactType != confImpact.type)
                        {
                            model.controlBossPowerParam.IsSuccess = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks through the friends of the minion's father. The first friend with a task entry
        /// decides the outcome. If that entry has already succeeded, or the new minion's Hp is
        /// below NeedHp, the loop breaks without trying later friends. Otherwise FinishTimes rises
        /// by one and the entry is marked successful.
        /// </summary>
        public static void BreakthroughMission(BattleMinion addMinion, BattleLogicModel model)
        {
            if (model.getBattleType() == 1)
            {
                List<AbstractBattleUnit> friends = addMinion.father.getFriends();
                for (int i = 0; i < friends.Count; i++)
                {
                    AbstractBattleUnit monster = friends[i];
                    if (model.task_MinionRecoverHp.ContainsKey(monster.getConfId()))
                    {
                        MinionRecoverHp.Param param = model.task_MinionRecoverHp[monster.getConfId()];
                        if (param.IsSuccess || addMinion.Hp < param.NeedHp)
                        {
                            break;
                        }

                        param.FinishTimes += 1;
                        param.IsSuccess = true;
                        model.task_MinionRecoverHp[monster.getConfId()] = param;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Succeeds when every configured minion id is matched by a distinct minion in the list.
        /// Ids are removed from a copy, so the configuration itself is untouched. Config [11, 12]
        /// with minions 11, 11, 12 counts 2 = 2 and passes, while config [11, 11] with one minion
        /// 11 counts 1 of 2 and fails. Once true, the early return keeps it true.
        /// </summary>
        public static void GaneshaBreakTask(List<BattleMinion> minionList, BattleLogicModel model)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (model.ganeshaBreakTask.heroConfId == 0 || model.ganeshaBreakTask.isSuccess)
            {
                return;
            }

            if (minionList == null || minionList.Count == 0)
            {
                return;
            }
            if (model.ganeshaBreakTask.minionIdList == null || model.ganeshaBreakTask.minionIdList.Count == 0)
            {
                return;
            }

            int totalCount = 0;
            List<int> minionSnList = new List<int>();
            minionSnList.AddRange(model.ganeshaBreakTask.minionIdList);
            int keepAlive = model.ganeshaBreakTask.minionIdList.Count;

            for (int i = 0; i < minionList.Count; i++)
            {
                BattleMinion minion = minionList[i];
                int sn = minion.getConfId();
                if (minionSnList.Contains(sn))
                {
                    totalCount++;
                    minionSnList.Remove(sn);
                }
            }

            model.ganeshaBreakTask.isSuccess = totalCount == keepAlive;
        }

        /// <summary>
        /// Counts a kill only when a BUFF_TRANSFER impact leaves a monster at Hp 0 or below, and
        /// only for heroes that already have an entry. Bosses and other monsters are counted apart.
        /// </summary>
        public static void RecordTransferBuffKillCount(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit target, int impactType)
        {
            if ((impactType == (int)ImpactType.BUFF_TRANSFER) && (model.getBattleType() == 1)
                && target.isMonster() && target.Hp <= 0)
            {
                RecordTransferBuffKill.Param mparam = default(RecordTransferBuffKill.Param);
                if (model.task_recordTransferBuffKillCountDic.TryGetValue(mine.heroId, out mparam))
                {
                    
                    BattleMonster monster = target as BattleMonster;
                    if(monster != null)
                    {
                        if (monster.getConfMonster().boss != 0)
                        {
                            mparam.killBossCount++;
                        }
                        else
                        {
                            mparam.killMobsCount++;
                        }
                        model.task_recordTransferBuffKillCountDic[mine.heroId] = mparam;
                    }
                }
            }
        }

        /// <summary>
        /// Adds recordValue once for each distinct target, and only when the impact type matches
        /// the entry's type. A repeated targetHeroId is ignored. This hook does not check the
        /// battle type.
        /// </summary>
        public static void RecordImpactValidTimes4Hero(BattleLogicModel model, int mineHeroId, int impactType, int targetHeroId, int recordValue)
        {
            RecordImpactValidTimes4Hero.Param mparam = default(RecordImpactValidTimes4Hero.Param);

            if (model.task_recordImpactValidTimes4HeroDic.TryGetValue(mineHeroId, out mparam))
            {
                if (mparam.impactType == impactType && !mparam.recordedHeroIds.Contains(targetHeroId))
                {
                    mparam.recordedHeroIds.Add(targetHeroId);
                    mparam.validTimes += recordValue;
                    model.task_recordImpactValidTimes4HeroDic[mineHeroId] = mparam;
                }
            }
        }

        /// <summary>
        /// Counts hits from a monster on the tracked hero. The entry is keyed by the target's
        /// heroId and confirmed by matching its conf id.
        /// </summary>
        public static void JimmyBreakTask(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit target)
        {
            if (model.getBattleType() != 1 || !mine.isMonster())
            {
                return;
            }
            JimmyBreakTask.Param mparam = default(JimmyBreakTask.Param);
            if (model.task_JimmyBreakTask.TryGetValue(target.heroId, out mparam))
            {
                if (mparam.heroConfId == target.getConfId())
                {
                    mparam.skillHurtTimes++;
                    model.task_JimmyBreakTask[target.heroId] = mparam;
                }
            }
        }

        /// <summary>
        /// Pass flag that stays true until a buff of the tracked impact type lands on a non-monster
        /// unit while its first rate value is negative. An empty rate array never clears it.
        /// </summary>
        public static void ScheherazadeBreakTask(BattleLogicModel model, AbstractBattleUnit target, BattleBuff buff)
        {
            if (model.getBattleType() != 1 || target.isMonster())
            {
                return;
            }
            if (!model.scheherazadeBreakTask.isSuccess)
            {
                return;
            }
            if (model.scheherazadeBreakTask.heroConfId <= 0)
            {
                return;
            }
            if (model.scheherazadeBreakTask.impactType != buff.getType())
            {
                return;
            }
            if (buff.getConf().rate.Length > 0 && buff.getConf().rate[0] < 0)
            {
                model.scheherazadeBreakTask.isSuccess = false;
            }
        }

        /// <summary>
        /// Per-round damage sum. When a call comes in a new round, the sum restarts at 0 before
        /// adding. Once the sum reaches taskTotalDamage, later calls return early, so the reached
        /// value is kept in later rounds. With a total of 1000, 600 then 500 gives 1100 and
        /// freezes.
        /// </summary>
        public static void CyrusTheGreat(BattleLogicModel model, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!model.cyrusTheGreat.isOpenTask)
            {
                return;
            }

            if (model.cyrusTheGreat.achieveDamage >= model.cyrusTheGreat.taskTotalDamage)
            {
                return;
            }

            if (model.cyrusTheGreat.curRound != model.roundTimes)
            {
                model.cyrusTheGreat.achieveDamage = 0;
                model.cyrusTheGreat.curRound = model.roundTimes;
            }

            model.cyrusTheGreat.achieveDamage += recordValue;
        }

        /// <summary>
        /// Adds recordValue only when mine is a monster.
        /// </summary>
        public static void AnneTask(BattleLogicModel model, AbstractBattleUnit mine, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!model.anneTask.isOpenTask)
            {
                return;
            }

            if (!mine.isMonster())
            {
                return;
            }

            model.anneTask.achieveCount += recordValue;
        }

        /// <summary>
        /// Counts only impacts on monsters whose father has the tracked conf id and whose impact
        /// type matches.
        /// </summary>
        public static void Hero5217Task(BattleLogicModel model, AbstractBattleUnit target, AbstractBattleUnit father, int impactType, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!model.hero5217Task.isOpenTask)
            {
                return;
            }

            if (target == null || father == null)
            {
                return;
            }

            if (!target.isMonster())
            {
                return;
            }

            if (father.getConfId() == model.hero5217Task.heroConfId && impactType == model.hero5217Task.impactType)
            {
                model.hero5217Task.achieveCount += recordValue;
            }
        }


        /// <summary>
        /// Same round reset and limit freeze as CyrusTheGreat, here for skill uses against
        /// taskSkillTimeLimit.
        /// </summary>
        public static void UlupiTask(BattleLogicModel model, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!model.ulupiTask.isOpenTask)
            {
                return;
            }

            if (model.ulupiTask.achieveSkillTimes >= model.ulupiTask.taskSkillTimeLimit)
            {
                return;
            }

            if (model.ulupiTask.curRound != model.roundTimes)
            {
                model.ulupiTask.achieveSkillTimes = 0;
                model.ulupiTask.curRound = model.roundTimes;
            }

            model.ulupiTask.achieveSkillTimes += recordValue;
        }

        /// <summary>
        /// Adds one per call if at least one living enemy has a good buff; the loop stops at the
        /// first such enemy.
        /// </summary>
        public static void EnemyBuffRoundCountTask(BattleLogicModel model)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }

            if (!model.buffRoundCountTask.isOpenTask)
            {
                return;
            }

            List<AbstractBattleUnit> enemies = model.getAliveEnemiesHuman();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].getGoodBuffCount() > 0)
                {
                    model.buffRoundCountTask.curRound += 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Counts demon minions whose non-monster father has the tracked heroSn.
        /// </summary>
        public static void AddAndTransDemonMinionTask(BattleLogicModel model, BattleMinion demonMinion)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }
            if (!model.addAndTransDemonMinionTask.isOpenTask)
            {
                return;
            }
            if (demonMinion == null)
            {
                return;
            }
            if (!demonMinion.IsDemon)
            {
                return;
            }
            if (demonMinion.father == null)
            {
                return;
            }
            if (demonMinion.father.isMonster())
            {
                return;
            }
            if (demonMinion.father.getConfId() != model.addAndTransDemonMinionTask.heroSn)
            {
                return;
            }
            model.addAndTransDemonMinionTask.curCount += 1;
        }

        /// <summary>
        /// Keeps the largest single positive hurt value dealt by the living tracked hero. With
        /// curCount 300, a value of 250 leaves it at 300 and 400 raises it to 400. confImpact is
        /// dereferenced here without a null check.
        /// </summary>
        public static void ImmediateHurtCountTask(BattleLogicModel model, AbstractBattleUnit mine, ConfImpact confImpact, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }
            if (!model.immediateHurtCountTask.isOpenTask)
            {
                return;
            }
            if (mine == null)
            {
                return;
            }
            if (mine.Hp <= 0 || mine.isDead())
            {
                return;
            }
            if (mine.isMonster())
            {
                return;
            }
            if (mine.getConfId() != model.immediateHurtCountTask.heroSn)
            {
                return;
            }
            if (!GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                return;
            }
            if (recordValue > 0 && recordValue > model.immediateHurtCountTask.curCount)
            {
                model.immediateHurtCountTask.curCount = recordValue;
            }
        }

        /// <summary>
        /// Same filters as ImmediateHurtCountTask, but positive values are added up over the whole
        /// battle rather than kept as a maximum.
        /// </summary>
        public static void ImmediateHurtCountWholeBattleTask(BattleLogicModel model, AbstractBattleUnit mine, ConfImpact confImpact, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }
            if (!model.immediateHurtCountWholeBattleaTask.isOpenTask)
            {
                return;
            }
            if (mine == null)
            {
                return;
            }
            if (mine.Hp <= 0 || mine.isDead())
            {
                return;
            }
            if (mine.isMonster())
            {
                return;
            }
            if (mine.getConfId() != model.immediateHurtCountWholeBattleaTask.heroSn)
            {
                return;
            }
            if (!GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
            {
                return;
            }
            if (recordValue > 0)
            {
                model.immediateHurtCountWholeBattleaTask.curCount += recordValue;
            }
        }

        /// <summary>
        /// Adds positive damage dealt to monsters when the Impact296 buff was started by the
        /// tracked hero.
        /// </summary>
        public static void TotalDamageDuringSpellBuffTask(BattleLogicModel model, AbstractBattleUnit target, BattleBuff impact296Buff, int recordValue)
        {
            if (model.getBattleType() != 1)
            {
                return;
            }
            if (!model.totalDamageDuringSpellBuffTask.isOpenTask)
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            if (!target.isMonster())
            {
                return;
            }
            if (impact296Buff == null)
            {
                return;
            }
            if (impact296Buff.startHuman == null)
            {
                return;
            }
            if (impact296Buff.startHuman.getConfId() != model.totalDamageDuringSpellBuffTask.heroSn)
            {
                return;
            }
            if (recordValue > 0)
            {
                model.totalDamageDuringSpellBuffTask.curDamageValue += recordValue;
            }
        }
    }
}
