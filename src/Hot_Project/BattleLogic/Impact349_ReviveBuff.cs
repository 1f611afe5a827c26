/*
 * Revives a dead unit that holds a revive buff, then replays the revival.
 * Impact349_ReviveBuff.Execute checks that mine has no HP, holds a buff of type
 * Impact349_ReviveBuff and passes BattleLogicUtils.isCanRevive. It then runs the unit's death
 * handling, restores a percentage of max HP and power, clears the dead flags and reports success
 * through IsSuccess. Impact349AnimParam syncs the scene unit, refreshes its buffs and HP, calls
 * DeadGhost and plays the revive effect, then the power-gain visuals.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;

    /// <summary>
    /// 使英雄复活(指定sn buff状态)
    /// </summary>
    public class Impact349_ReviveBuff
    {
        private static Impact349_ReviveBuff instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, out bool IsSuccess)
        {
            // IsSuccess is set first, so every early return reports false.
            IsSuccess = false;
            // Only units at 0 HP or below can be revived.
            if (mine.Hp > 0)
            {
                return null;
            }

            // Only the buff at index 0 of this type is consulted.
            BattleBuff battleBuff = mine.getBuffWithType((int)ImpactType.Impact349_ReviveBuff, 0);
            if (battleBuff == null)
            {
                return null;
            }

            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
            {
                return null;
            }

            if (BattleLogicUtils.isCanRevive(mine) == false)
            {
                return null;
            }
            
            // Death handling runs first; the HP restore and the dead-flag resets below then bring
            // the unit back.
            mine.BattleUnitDead();
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.HeroReviveBuff, new int[] {mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2}));
            }
            // For example, max HP 3000 with data1 30 restores 900; the float result is truncated
            // to int.
            int recoverNumber = (int) (mine.getMaxHp() * confImpact.data1 / 100f);
            mine.recoverNoMovie(recoverNumber, RecoverType.RecoverSkill);
            mine.setDead(false);
            mine.SetDeadLogic(false);
            mine.deadGhost();
            IsSuccess = true;
            // Power uses data2 in the same way, so max power 1000 with data2 50 adds 500.
            int addPower = (int) (mine.getMaxPower() * confImpact.data2 / 100f);
            mine.AddPower(addPower);

            return new Impact349AnimParam
            {
                ConfImpact = confImpact,
                addPowerDataAnimParam = new AddPowerDataAnimParam()
                {
                    power = addPower,
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(mine),
                    BattleUnitAddPowerAnimParam = mine.MBattleUnitAddPowerAnimParam
                },
                t = BattleUnitSnapshot.Allocate(mine)
			};
        }
        
        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact349_ReviveBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact349_ReviveBuff();
            }

            return instance;
        }
    }

    public class Impact349AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public AddPowerDataAnimParam addPowerDataAnimParam;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (mine == null)
            {
                yield break;
            }
            mine.SyncWithLogic(t);
            mine.refreshBuffUI();
            mine.GetUI().RefreshHp();
            mine.DeadGhost();
            // delayEffect2 is in milliseconds. A positive value waits before the effect, and both
            // branches show the same first hit effect.
            if (ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew(mine, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(mine, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
            }

            // Power visuals need a target snapshot. When no scene unit matches, the sync and power
            // movie are skipped, but the effect call still runs.
            if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null)
            {
                BattleHuman addpowerTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);

                if (addpowerTarget != null)
                {
                    addpowerTarget.SyncWithLogic(addPowerDataAnimParam.target);
                }
                int power = addPowerDataAnimParam.power;


                if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addPowerDataAnimParam
                        .BattleUnitAddPowerAnimParam.ExecuteAnim());
                }

                if (power > 0)
                {
                    if (addpowerTarget != null)
                    {
                        addpowerTarget.addPowerMovie();
                    }
                }

                ConfImpact conf = addPowerDataAnimParam.confImpact;
                // The white flash lasts for the first cutTime value, or 0 when there is none.
                MatchEffectManager.showSKillEffect(addpowerTarget, conf.hitEffect[0], conf.delayEffect2, null, () =>
                {
                    float whiteTime = 0;
                    if (conf.cutTime.Length > 0)
                    {
                        whiteTime = conf.cutTime[0];
                    }

                    addpowerTarget?.GetUI().ShowWhiteColor(whiteTime);
                });
            }
        }
    }
}
