/*
 * Counts rounds on each living fission demon minion on one side. Every config data1 rounds it
 * spawns a new minion of config id data2 on a randomly chosen living unit of that side, and the
 * new minion keeps the original's father. Each counted minion is snapshotted so the view can
 * refresh it, and each spawn queues an add-minion animation. The anim param syncs the snapshots
 * and starts those animations without waiting.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class ImpactDemonMinionFission : ImpactFuncInterface
    {
        private static ImpactDemonMinionFission instance;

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

            // Minions are gathered from all units first, so a minion spawned during this call is
            // not counted in the same call.
            List<BattleMinion> list = new List<BattleMinion>();
            for (int i = 0; i < aliveUnits.Count; i++)
            {
                var unit = aliveUnits[i];
                if (unit == null || unit.Hp <= 0 || unit.isDead())
                {
                    continue;
                }

                var demonMinionListFission =
                    unit.GetMinionListBySpecialType(BattleMinionSpecialType.DemonMinionFission);
                if (demonMinionListFission != null && demonMinionListFission.Count > 0)
                {
                    list.AddRange(demonMinionListFission);
                }
            }

            if (list.Count <= 0)
            {
                return null;
            }

            var impactDemonMinionFissionAnimParam = new ImpactDemonMinionFissionAnimParam
            {
                minionSnapshotList = new List<BattleMinionSnapshot>(),
                sameTimeShow = new AnimParam4SameTimeShow()
            };

            for (int i = 0; i < list.Count; i++)
            {
                BattleMinion battleMinion = list[i];
                if (battleMinion == null || battleMinion.Hp <= 0 || battleMinion.isDead())
                {
                    continue;
                }

                HotConfMinion config = battleMinion.config;
                if (config == null || config.data1 == 0)
                {
                    continue;
                }

                // With data1 3, the counter reads 1 and then 2 on the first calls (snapshot only).
                // At 3 the minion splits and the counter restarts from 0.
                battleMinion.addPassRound();
                if (battleMinion.getPassRound() != 0 && battleMinion.getPassRound() % config.data1 == 0)
                {
                    battleMinion.passRound = 0;
                    BattleMinionSnapshot item = BattleMinionSnapshot.Allocate(battleMinion);
                    impactDemonMinionFissionAnimParam.minionSnapshotList.Add(item);
                }
                else
                {
                    BattleMinionSnapshot item = BattleMinionSnapshot.Allocate(battleMinion);
                    impactDemonMinionFissionAnimParam.minionSnapshotList.Add(item);
                    continue;
                }

                // The host is drawn from the whole aliveUnits list using the model's random
                // source, so it may be any unit of that side, including the original minion's own
                // unit.
                int index = model.rand.nextInt(model, aliveUnits.Count, BattleRandomType.SELECT_TARGET);
                AbstractBattleUnit battleUnit = aliveUnits[index];
                HotConfMinion hotConfMinion = HotConfMinion.Get(config.data2);
                if (hotConfMinion != null)
                {
                    BattleMinion minionItem =
                        new BattleMinion(hotConfMinion, battleMinion.getFather(), battleUnit, model);
                    // When AddMinion fails the add animation is still queued, but without the unit
                    // snapshot or the minion-list refresh.
                    bool added = battleUnit.AddMinion(minionItem);
                    AnimParam4AddMinion animParam4AddMinion = new AnimParam4AddMinion();
                    animParam4AddMinion.MinionAnimParamList.Add(battleUnit.AddMinionAnimParam);
                    if (!added)
                    {
                        impactDemonMinionFissionAnimParam.sameTimeShow.Add(animParam4AddMinion);
                        continue;
                    }

                    battleUnit.RefreshMinionList();
                    animParam4AddMinion.t = BattleUnitSnapshot.Allocate(battleUnit);
                    animParam4AddMinion.RefreshMinionListAnimParam = battleUnit.RefreshMinionListAnimParam;
                    impactDemonMinionFissionAnimParam.sameTimeShow.Add(animParam4AddMinion);
                }
            }

            return impactDemonMinionFissionAnimParam;
        }

        public static ImpactDemonMinionFission getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDemonMinionFission();
            }

            return instance;
        }
    }

    public class ImpactDemonMinionFissionAnimParam : AnimParamBase
    {
        public List<BattleMinionSnapshot> minionSnapshotList;
        public AnimParam4SameTimeShow sameTimeShow;

        /// <summary>
        /// Snapshots are synced before the spawn animations start, and those animations run in
        /// their own coroutine.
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
