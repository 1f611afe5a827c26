/*
 * Raises the attack and max HP of every living minion of the two enhance special types on one
 * side, up to a per-minion cap. For each minion, config data1 is the percent step and data2 the
 * cumulative percent cap, tracked in EnhanceRateBySpecialEffect12. Results come back as minion
 * snapshots plus two green numbers per minion, shown over its owning unit. The anim param syncs
 * the snapshots and starts the numbers without waiting.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class ImpactDemonMinionEnhance : ImpactFuncInterface
    {
        private static ImpactDemonMinionEnhance instance;

        /// <summary>
        /// isEnemy picks which side's living units are scanned. Returns null for a null model or an
        /// empty side; otherwise it returns a param, possibly with empty lists.
        /// </summary>
        public object Execute(bool isEnemy, BattleLogicModel model)
        {
            if (model == null)
            {
                return null;
            }

            var aliveUnits = isEnemy ? model.getAliveEnemiesHuman() : model.getAliveHerosHuman();
            if (aliveUnits == null || aliveUnits.Count <= 0)
            {
                return null;
            }

            ImpactDemonMinionEnhanceAnimParam impactDemonMinionEnhanceAnimParam =
                new ImpactDemonMinionEnhanceAnimParam
                {
                    minionSnapshotList = new List<BattleMinionSnapshot>(),
                    sameTimeShow = new AnimParam4SameTimeShow()
                };

            for (int i = 0; i < aliveUnits.Count; i++)
            {
                var unit = aliveUnits[i];
                if (unit == null || unit.Hp <= 0 || unit.isDead())
                {
                    continue;
                }

                List<BattleMinion> list = new List<BattleMinion>();
                var minionListEnhance = unit.GetMinionListBySpecialType(BattleMinionSpecialType.MinionEnhance);
                if (minionListEnhance != null && minionListEnhance.Count > 0)
                {
                    list.AddRange(minionListEnhance);
                }

                var demonMinionListEnhance =
                    unit.GetMinionListBySpecialType(BattleMinionSpecialType.DemonMinionEnhance);
                if (demonMinionListEnhance != null && demonMinionListEnhance.Count > 0)
                {
                    list.AddRange(demonMinionListEnhance);
                }

                if (list.Count <= 0)
                {
                    continue;
                }

                for (int j = 0; j < list.Count; j++)
                {
                    BattleMinion battleMinion = list[j];
                    if (battleMinion == null || battleMinion.Hp <= 0 || battleMinion.isDead())
                    {
                        continue;
                    }

                    HotConfMinion config = battleMinion.config;
                    // A data1 of 0 means there is no step, so the minion is skipped entirely.
                    if (config == null || config.data1 == 0)
                    {
                        continue;
                    }

                    int valueEnhanceAtk = config.data1;
                    int maxEnhanceRate = config.data2;
                    if (battleMinion.EnhanceRateBySpecialEffect12 >= maxEnhanceRate)
                    {
                        continue;
                    }

                    // The step is trimmed to what remains under the cap: data1 20, data2 50 and 40
                    // already applied give a step of 10.
                    if (maxEnhanceRate - battleMinion.EnhanceRateBySpecialEffect12 < valueEnhanceAtk)
                    {
                        valueEnhanceAtk = maxEnhanceRate - battleMinion.EnhanceRateBySpecialEffect12;
                    }

                    int atk = battleMinion.Atk;
                    // Both stats scale from their current values by (100 + step) percent, so
                    // repeated calls compound: Atk 1000 with step 10 becomes 1100.
                    int enhancedAtk = (int)(atk * (100 + valueEnhanceAtk) / 100f);
                    battleMinion.Atk = enhancedAtk;
                    int maxHp = battleMinion.getMaxHp();
                    int hp = battleMinion.Hp;
                    int enhancedMaxHp = (int)(maxHp * (100 + valueEnhanceAtk) / 100f);
                    // Current HP rises by the same amount as max HP, so the missing HP stays the
                    // same: max 5000, HP 3000 and step 10 give max 5500 and HP 3500.
                    int hp2 = hp + enhancedMaxHp - maxHp;
                    battleMinion.setCurHp(hp2);
                    battleMinion.setCurMaxHp(enhancedMaxHp);
                    // The counter grows only by the trimmed step, so these calls never raise it
                    // past data2.
                    battleMinion.EnhanceRateBySpecialEffect12 += valueEnhanceAtk;
                    BattleMinionSnapshot item = BattleMinionSnapshot.Allocate(battleMinion);
                    impactDemonMinionEnhanceAnimParam.minionSnapshotList.Add(item);
                    // The two numbers show the gains in Atk and max HP and are anchored to the
                    // owning unit's position, not the minion's.
                    AnimParam4ShowCustomDamageUI animParam4ShowCustomDamageUI =
                        new AnimParam4ShowCustomDamageUI
                        {
                            icon = config.minionIconatk,
                            showDamage = enhancedAtk - atk,
                            isBuff = false,
                            target = BattleUnitPos.Allocate(unit),
                            textFont = DamageUI.LightGreen
                        };
                    impactDemonMinionEnhanceAnimParam.sameTimeShow.Add(animParam4ShowCustomDamageUI);
                    AnimParam4ShowCustomDamageUI animParam4ShowCustomDamageUI2 =
                        new AnimParam4ShowCustomDamageUI
                        {
                            icon = config.minionIconhp,
                            showDamage = enhancedMaxHp - maxHp,
                            isBuff = false,
                            target = BattleUnitPos.Allocate(unit),
                            textFont = DamageUI.LightGreen
                        };
                    impactDemonMinionEnhanceAnimParam.sameTimeShow.Add(animParam4ShowCustomDamageUI2);
                }
            }

            return impactDemonMinionEnhanceAnimParam;
        }

        public static ImpactDemonMinionEnhance getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDemonMinionEnhance();
            }

            return instance;
        }
    }

    public class ImpactDemonMinionEnhanceAnimParam : AnimParamBase
    {
        public List<BattleMinionSnapshot> minionSnapshotList;

        public AnimParam4SameTimeShow sameTimeShow;

        /// <summary>
        /// Snapshot syncs happen at once, and the number popups run in their own coroutine, so this
        /// method returns without waiting.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (minionSnapshotList != null)
            {
                for (int i = 0; i < minionSnapshotList.Count; i++)
                {
                    var battleMinionData =
                        HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(minionSnapshotList[i]);
                    if (battleMinionData != null)
                    {
                        battleMinionData.SyncWithLogicMinionData(minionSnapshotList[i]);
                    }
                }
            }

            if (sameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
