/*
 * Applies a damage-based heal and power gain to a group of units, then replays it.
 * Impact343_SpecialDot.Execute takes a damage amount and heals, then adds power to, each unit
 * returned by mine.getEnemies(). It records snapshots and animation params per unit in an
 * Impact343AnimParam. That param runs each Impact343Item coroutine in turn. Each item syncs the
 * recover target and shows its heal, starts the power animation and effect, then syncs its own
 * unit to snapshot t.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    ///  吸血buff恢复效果
    /// </summary>
    public class Impact343_SpecialDot : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance handed out by getInstance.
        /// </summary>
        private static Impact343_SpecialDot instance;

        public object Execute(AbstractBattleUnit mine, ConfImpact confImpact, BattleLogicModel model, int damage)
        {
            // Both amounts are integer percentages of the damage. For example, damage 250 with
            // data1 20 heals 50, and data2 3 adds 7 power (750 / 100, truncated).
            int recoverNumber = damage * confImpact.data1 / 100;
            int addPower = damage * confImpact.data2 / 100;

            // Every unit in the list returned by mine.getEnemies() receives the heal and power
            // below.
            List<AbstractBattleUnit> friends = mine.getEnemies();
            var result = new Impact343AnimParam
            {
                Impact343ItemList = new List<Impact343Item>()
            };
            for (var i = 0; i < friends.Count; i++)
            {
                var friend = friends[i];
                var impact343Item = new Impact343Item();
                // A unit that cannot recover HP gets 0, but Recover and AddPower are still called
                // for it and recorded.
                int recover = 0;
                if (friend.isCanRecoverHp())
                {
                    recover = recoverNumber;
                }
                friend.Recover(recover, RecoverType.RecoverSkill);
                impact343Item.recoverDataAnimParam = new RecoverDataAnimParam
                {
                    recover = recover,
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(friend),
                    BattleUnitRecoverAnimParam = friend.MBattleUnitRecoverAnimParam
                };
                friend.AddPower(addPower);
                impact343Item.addPowerDataAnimParam = new AddPowerDataAnimParam
                {
                    power = addPower,
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(friend),
                    BattleUnitAddPowerAnimParam = friend.MBattleUnitAddPowerAnimParam
                };
                // Each unit gets three snapshots: one after the heal, one after the power gain,
                // and this one taken after both.
                impact343Item.t = BattleUnitSnapshot.Allocate(friend);
                result.Impact343ItemList.Add(impact343Item);
            }
            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static Impact343_SpecialDot getInstance()
        {
            if (instance == null)
            {
                instance = new Impact343_SpecialDot();
            }

            return instance;
        }
    }

    public class Impact343AnimParam : BaseBattleImpactAnimParam
    {
        public List<Impact343Item> Impact343ItemList;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // Yielding each item's enumerator makes Unity run it to completion before the next
            // item starts, so units are shown one after another.
            for (int i = 0; i < Impact343ItemList.Count; i++)
            {
                yield return Impact343ItemList[i].ExecuteAnim();
            }
        }
    }

    public class Impact343Item : BaseBattleImpactAnimParam
    {
        public RecoverDataAnimParam recoverDataAnimParam;
        public AddPowerDataAnimParam addPowerDataAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // Without a snapshot, or when the snapshot maps to no scene unit, the item shows
            // nothing.
            if (t == null)
            {
                yield break;
            }
            BattleHuman unit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);

            if (unit == null)
            {
                yield break;
            }
            if (recoverDataAnimParam != null)
            {
                var _recoverDataAnimParam = recoverDataAnimParam;
                var recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(_recoverDataAnimParam.target);
                if (recoverTarget != null)
                {
                    recoverTarget.SyncWithLogic(_recoverDataAnimParam.target);
                    if (_recoverDataAnimParam.BattleUnitRecoverAnimParam != null)
                    {
                        // The heal number is shown only on a living unit, but the recover
                        // animation coroutine starts either way.
                        if (recoverTarget.getHp() > 0)
                        {
                            int finalRecoverNumber = _recoverDataAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                            recoverTarget.GetUI().skillRecover(finalRecoverNumber, _recoverDataAnimParam.confImpact.delayTime, null, _recoverDataAnimParam.confImpact.buffIcon);
                        }
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(_recoverDataAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }

            }

            // The power block needs a target snapshot. When no scene unit matches, the sync and
            // power movie are skipped, but the effect call below still runs.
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
                // The white flash lasts for the first cutTime entry, or 0 when cutTime is empty.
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
            // The unit is synced to its own snapshot last, after the heal and power visuals.
            unit.SyncWithLogic(t);
        }
    }
}
