/*
 * Resolves the battle effects tied to demon minions expiring or their owners dying, and packages
 * each result as an animation parameter object for the view layer to play later. Each Execute
 * method reads and changes battle state on the logic side (HP, power, minion lists, buffs). It
 * returns null when nothing applies; otherwise it returns an AnimParam whose ExecuteAnim coroutine
 * later syncs scene objects from snapshots and shows damage numbers. The minion or impact config
 * fields data1, data2 and data3 mean different things in each method: percentages, flat damage,
 * skill ids or impact ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactDemonMinionDead : ImpactFuncInterface
    {
        private static ImpactDemonMinionDead instance;

        /// <summary>
        /// Heals and sets the power of a golden demon minion's father when the minion's effect
        /// fires. It is gated by the resist buff with id 393 on the father and by that buff's
        /// per-round check. Returns null if the minion or a living father is missing, the buff is
        /// absent, or the buff cannot trigger this round.
        /// </summary>
        public object ExecuteGoldenDemonMinion(BattleMinion minionItem, BattleLogicModel model)
        {
            if (minionItem == null)
            {
                return null;
            }

            AbstractBattleUnit father = minionItem.father;
            if (father == null || father.Hp <= 0)
            {
                return null;
            }

            BattleBuff impactData = father.GetResistBuff(393);
            if (impactData == null)
            {
                return null;
            }

            if (!impactData.canTakeEffectThisRound(model))
            {
                return null;
            }

            // The current round is written to the buff only after canTakeEffectThisRound has
            // passed, and before any effect is applied.
            impactData.passedRound = model.roundTimes;
            ConfImpact conf = impactData.getConf();
            ImpactDemonMinionDeadAnimParam impactDemonMinionDeadAnimParam = new ImpactDemonMinionDeadAnimParam
            {
                sameTimeShow = new AnimParam4SameTimeShow()
            };
            // The heal is conf.data1 percent of the father's max HP, truncated toward zero: max HP
            // 2000 with data1 30 gives (int)(60000 / 100f) = 600. The int product is formed before
            // the float division.
            int recoverHp = (int)(father.getMaxHp() * conf.data1 / 100f);
            object impactRestore = ImpactRecover.getInstance()
                .Execute(father, recoverHp, conf, true);

            // The recover and set-power results are added only when non-null, so the returned
            // param can hold zero, one or two child animations that play together.
            if (impactRestore != null)
            {
                impactDemonMinionDeadAnimParam.sameTimeShow.Add(impactRestore);
            }

            // The value passed to ImpactSetPower is conf.data2 percent of the father's max power:
            // data2 50 with max power 100 gives 50.
            int setPower = (int)(conf.data2 * father.getMaxPower() / 100f);
            object animParam = ImpactSetPower.getInstance().Execute(father, setPower, model);
            if (animParam != null)
            {
                impactDemonMinionDeadAnimParam.sameTimeShow.Add(animParam);
            }

            return impactDemonMinionDeadAnimParam;
        }

        /// <summary>
        /// Applies once the minion's host has died. Every unit returned by the host's
        /// getNearTarget(false) takes minion config data1 as flat special-skill damage. Returns
        /// null while the host still has HP or when there are no near targets.
        /// </summary>
        public object ExecuteGoldenDemonHostDead(AbstractBattleUnit target, BattleMinion minionItem)
        {
            if (target == null || minionItem == null)
            {
                return null;
            }

            if (target.Hp > 0)
            {
                return null;
            }

            List<AbstractBattleUnit> nearTarget = target.getNearTarget(false);
            if (nearTarget == null || nearTarget.Count == 0)
            {
                return null;
            }

            ImpactGoldenDemonHostDeadAnimParam impactGoldenDemonHostDeadAnimParam =
                new ImpactGoldenDemonHostDeadAnimParam
                {
                    hurtAnimParamList = new List<HurtDataAnimParam>()
                };

            HotConfMinion config = minionItem.config;
            for (int i = 0; i < nearTarget.Count; i++)
            {
                AbstractBattleUnit battleUnit = nearTarget[i];
                // The damage is flat and not scaled by any stat, so each neighbour receives the
                // same requested value and Hurt decides what actually lands.
                int damage = config.data1;
                HurtParam hurtParam = new HurtParam
                {
                    damage = damage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                // Hurt writes its results back into hurtParam, so both fields are read after the
                // call. The values cross over: playAnimDamage becomes the UI damage and realDamage
                // becomes playDamage.
                battleUnit.Hurt(hurtParam);
                int realDamage = hurtParam.realDamage;
                damage = hurtParam.playAnimDamage;
                HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam
                {
                    damage = damage,
                    playDamage = realDamage,
                    BattleUnitHurtAnimParam = battleUnit.MBattleUnitHurtAnimParam,
                    hurtTarget = BattleUnitSnapshot.Allocate(battleUnit),
                    hurtIcon = config.icon
                };
                impactGoldenDemonHostDeadAnimParam.hurtAnimParamList.Add(hurtDataAnimParam);
            }

            return impactGoldenDemonHostDeadAnimParam;
        }

        /// <summary>
        /// Casts the skill whose id is minion config data1, with the father as caster, and returns
        /// that skill's effect param. The cast is skipped only when the model has no living hero
        /// and the battle has also ended; either condition alone still lets the skill run.
        /// </summary>
        public object ExecuteMaxHpDemon(BattleMinion minionItem, BattleLogicModel model)
        {
            if (minionItem == null)
            {
                return null;
            }

            AbstractBattleUnit father = minionItem.father;
            if (father == null)
            {
                return null;
            }

            if (!model.isHaveAliveHero() && model.isBattleEnd())
            {
                return null;
            }

            ConfSkill confSkill = ConfSkill.Get(minionItem.config.data1);
            if (confSkill == null)
            {
                return null;
            }

            BattleSkill battleSkill = new BattleSkill(model, confSkill, father, 1, false);
            // The two unit lists and generic types are passed in swapped order depending on
            // whether the father is a monster, so the skill is set up from the father's side.
            if (father.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(father, model.getAllHeros(), model.getEnemies(),
                    father.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(father, model.getEnemies(), model.getAllHeros(),
                    father.isMonster());
            }

            // DoEffect receives godFather even though the skill was built with father as its
            // owner. The result is read from battleSkill.doEffectParam after the call.
            battleSkill.DoEffect(minionItem.godFather);
            return battleSkill.doEffectParam;
        }

        /// <summary>
        /// Punishes the minion's godFather when a special demon minion dies. It drains config data1
        /// percent of the godFather's max power and deals config data2 percent of the godFather's
        /// own Atk as special-skill damage. Example: max power 100 with data1 30 drains 30; Atk 800
        /// with data2 50 requests 400 damage.
        /// </summary>
        public object ExecuteSpecialDemonDead(BattleMinion minionItem)
        {
            if (minionItem == null)
            {
                return null;
            }

            ImpactSpecialDemonDeadAnimParam impactSpecialDemonDeadAnimParam = new ImpactSpecialDemonDeadAnimParam();

            int reducePower = (int)(minionItem.config.data1 * minionItem.godFather.getMaxPower() / 100f);
            // The drained amount is also stored on the anim param, so the view plays a power-drain
            // movie only when it is positive.
            minionItem.godFather.reducePower(reducePower);

            int damage = (int)(minionItem.config.data2 * minionItem.godFather.Atk / 100f);
            HurtParam hurtParam = new HurtParam
            {
                damage = damage,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = true
            };
            minionItem.godFather.Hurt(hurtParam);
            int realDamage = hurtParam.realDamage;
            damage = hurtParam.playAnimDamage;
            HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam
            {
                damage = damage,
                playDamage = realDamage,
                BattleUnitHurtAnimParam = minionItem.godFather.MBattleUnitHurtAnimParam,
                hurtTarget = BattleUnitSnapshot.Allocate(minionItem.godFather),
                hurtIcon = minionItem.config.icon
            };
            impactSpecialDemonDeadAnimParam.hurtByMinionAnimParam = hurtDataAnimParam;
            impactSpecialDemonDeadAnimParam.reducePower = reducePower;

            return impactSpecialDemonDeadAnimParam;
        }

        /// <summary>
        /// Advances the round counter of each living round-demon minion on target. Minions whose
        /// time is up are killed and removed; the rest are snapshotted for the view. The target
        /// then takes config data2 times the number removed as one hit, using the config of the
        /// last expired minion processed (the lowest list index). Example: three expire with data2
        /// 200, giving 600 requested damage.
        /// </summary>
        public object ExecuteRoundDemonMinion(AbstractBattleUnit target)
        {
            if (target.isDead() || target.Hp <= 0)
            {
                return null;
            }

            ImpactRoundDemonMinionDeadAnimParam impactRoundDemonMinionDeadAnimParam =
                new ImpactRoundDemonMinionDeadAnimParam();

            HotConfMinion config = null;
            int totalToRemove = 0;
            var minions = target.getMinionList();
            // Walking backwards keeps the entries not yet visited at the same index when
            // removeMinion(i) drops entry i during the loop.
            for (int i = minions.Count - 1; i >= 0; i--)
            {
                var minionItem = minions[i];
                if (minionItem.Hp <= 0 || !minionItem.IsDemon ||
                    minionItem.MinionSpecialType != BattleMinionSpecialType.RoundDemonMinion)
                {
                    continue;
                }

                minionItem.addPassRound();
                if (minionItem.isRoundOverForSpecialDemon())
                {
                    totalToRemove++;
                    config = minionItem.config;
                    // The minion is zeroed, cleared, marked dead and detached from target, in that
                    // order. Its dead anim param is read only after all these calls.
                    minionItem.Hp = 0;
                    minionItem.ClearMinion();
                    minionItem.BattleUnitDead();
                    target.removeMinion(i);
                    if (minionItem.MBattleUnitDeadAnimParam != null)
                    {
                        // This is allocated lazily, so sameTimeShow stays null when no removed
                        // minion produced a death animation. In that case the view's ExecuteAnim
                        // stops right after syncing snapshots.
                        if (impactRoundDemonMinionDeadAnimParam.sameTimeShow == null)
                        {
                            impactRoundDemonMinionDeadAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }

                        impactRoundDemonMinionDeadAnimParam.sameTimeShow.Add(minionItem.MBattleUnitDeadAnimParam);
                    }
                }
                else
                {
                    if (impactRoundDemonMinionDeadAnimParam.minionSnapshotList == null)
                    {
                        impactRoundDemonMinionDeadAnimParam.minionSnapshotList = new List<BattleMinionSnapshot>();
                    }

                    BattleMinionSnapshot item = BattleMinionSnapshot.Allocate(minionItem);
                    impactRoundDemonMinionDeadAnimParam.minionSnapshotList.Add(item);
                }
            }

            if (config != null && totalToRemove > 0)
            {
                int damage = config.data2 * totalToRemove;
                HurtParam hurtParam = new HurtParam
                {
                    damage = damage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                target.Hurt(hurtParam);
                int realDamage = hurtParam.realDamage;
                damage = hurtParam.playAnimDamage;
                HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam
                {
                    damage = damage,
                    playDamage = realDamage,
                    BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                    hurtTarget = BattleUnitSnapshot.Allocate(target),
                    hurtIcon = config.icon
                };

                impactRoundDemonMinionDeadAnimParam.hurtByMinionAnimParam = hurtDataAnimParam;
            }

            return impactRoundDemonMinionDeadAnimParam;
        }

        /// <summary>
        /// Runs the same round countdown as ExecuteRoundDemonMinion, but for the Type2 special
        /// type. The combined damage, config data2 times the count, hits the target and each living
        /// near target. Each hit unit with positive max power then has its power set from impact
        /// config data3, unless it resists. A null target returns null, and the hurt list and
        /// sameTimeShow are allocated up front.
        /// </summary>
        public object ExecuteRoundDemonMinionType2(AbstractBattleUnit target)
        {
            if (target == null || target.isDead() || target.Hp <= 0)
            {
                return null;
            }

            ImpactRoundDemonMinionDeadType2AnimParam impactRoundDemonMinionDeadType2AnimParam =
                new ImpactRoundDemonMinionDeadType2AnimParam
                {
                    hurtByMinionAnimParamList = new List<HurtDataAnimParam>(),
                    sameTimeShow = new AnimParam4SameTimeShow()
                };

            HotConfMinion config = null;
            int totalToRemove = 0;
            var minions = target.getMinionList();
            for (int i = minions.Count - 1; i >= 0; i--)
            {
                var minionItem = minions[i];
                if (minionItem.Hp <= 0 || !minionItem.IsDemon ||
                    minionItem.MinionSpecialType != BattleMinionSpecialType.RoundDemonMinionType2)
                {
                    continue;
                }

                minionItem.addPassRound();
                if (minionItem.isRoundOverForSpecialDemon())
                {
                    totalToRemove++;
                    config = minionItem.config;
                    minionItem.Hp = 0;
                    minionItem.ClearMinion();
                    minionItem.BattleUnitDead();
                    target.removeMinion(i);
                    if (minionItem.MBattleUnitDeadAnimParam != null)
                    {
                        if (impactRoundDemonMinionDeadType2AnimParam.sameTimeShow == null)
                        {
                            impactRoundDemonMinionDeadType2AnimParam.sameTimeShow = new AnimParam4SameTimeShow();
                        }

                        impactRoundDemonMinionDeadType2AnimParam.sameTimeShow.Add(minionItem.MBattleUnitDeadAnimParam);
                    }
                }
                else
                {
                    if (impactRoundDemonMinionDeadType2AnimParam.minionSnapshotList == null)
                    {
                        impactRoundDemonMinionDeadType2AnimParam.minionSnapshotList = new List<BattleMinionSnapshot>();
                    }

                    BattleMinionSnapshot item = BattleMinionSnapshot.Allocate(minionItem);
                    impactRoundDemonMinionDeadType2AnimParam.minionSnapshotList.Add(item);
                }
            }

            // The target comes first, followed by its near targets. Each unit's alive check is
            // made when its turn comes in the loop below.
            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>
            {
                target
            };
            var nearTarget = target.getNearTarget(false);
            if (nearTarget != null && nearTarget.Count > 0)
            {
                list.AddRange(nearTarget);
            }

            // With no expired minion, the param still carries snapshots of the surviving minions
            // so the view can update them.
            if (config == null || totalToRemove <= 0)
            {
                return impactRoundDemonMinionDeadType2AnimParam;
            }

            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                if (item == null || item.Hp <= 0 || item.isDead())
                {
                    continue;
                }

                // Every unit in the area gets the full sum, not a share of it: two expired minions
                // with data2 150 request 300 on the target and 300 on each neighbour.
                int damage = config.data2 * totalToRemove;
                HurtParam hurtParam = new HurtParam
                {
                    damage = damage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                item.Hurt(hurtParam);
                int realDamage = hurtParam.realDamage;
                damage = hurtParam.playAnimDamage;
                HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam
                {
                    damage = damage,
                    playDamage = realDamage,
                    BattleUnitHurtAnimParam = item.MBattleUnitHurtAnimParam,
                    hurtTarget = BattleUnitSnapshot.Allocate(item),
                    hurtIcon = config.icon
                };

                impactRoundDemonMinionDeadType2AnimParam.hurtByMinionAnimParamList.Add(hurtDataAnimParam);

                // When the data3 impact is missing or the unit has no power bar, the damage still
                // stands and only the power step is skipped.
                ConfImpact confImpact = ConfImpact.Get(config.data3);
                if (confImpact == null || item.getMaxPower() <= 0)
                {
                    continue;
                }

                // A resisting unit gets a resist marker instead of a power change.
                if (BattleLogicUtils.isResistReducePower(item, confImpact))
                {
                    AnimParam4Resist animParam = new AnimParam4Resist
                    {
                        target = BattleUnitPos.Allocate(item)
                    };
                    impactRoundDemonMinionDeadType2AnimParam.sameTimeShow.Add(animParam);
                }
                else
                {
                    // The power value is rate[0] percent of the unit's max power: max 100 with
                    // rate[0] 20 gives 20.
                    int setPower = (int)(item.getMaxPower() * confImpact.rate[0] / 100f);
                    object animParam = ImpactSetPower.getInstance().Execute(item, setPower, item.getModel());
                    if (animParam != null)
                    {
                        impactRoundDemonMinionDeadType2AnimParam.sameTimeShow.Add(animParam);
                    }
                }
            }

            return impactRoundDemonMinionDeadType2AnimParam;
        }

        /// <summary>
        /// Casts the same skill as ExecuteMaxHpDemon, with one extra requirement: the father must
        /// be alive, meaning not isDead and HP above 0.
        /// </summary>
        public object ExecuteDemonMinionDisappear(BattleMinion minionItem, BattleLogicModel model)
        {
            if (minionItem == null)
            {
                return null;
            }

            AbstractBattleUnit father = minionItem.father;
            if (father == null)
            {
                return null;
            }

            if (father.isDead() || father.Hp <= 0)
            {
                return null;
            }

            if (!model.isHaveAliveHero() && model.isBattleEnd())
            {
                return null;
            }

            ConfSkill confSkill = ConfSkill.Get(minionItem.config.data1);
            if (confSkill == null)
            {
                return null;
            }

            BattleSkill battleSkill = new BattleSkill(model, confSkill, father, 1, false);
            if (father.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(father, model.getAllHeros(), model.getEnemies(),
                    father.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(father, model.getEnemies(), model.getAllHeros(),
                    father.isMonster());
            }

            battleSkill.DoEffect(minionItem.godFather);
            return battleSkill.doEffectParam;
        }

        /// <summary>
        /// Creates one shared instance on the first call. The class keeps no per-call fields, so
        /// reusing it carries no state between calls.
        /// </summary>
        public static ImpactDemonMinionDead getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDemonMinionDead();
            }

            return instance;
        }
    }

    /// <summary>
    /// Plays the heal and power animations together. Yielding the child coroutine makes this one
    /// wait until they finish.
    /// </summary>
    public class ImpactDemonMinionDeadAnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (sameTimeShow == null)
            {
                yield break;
            }

            yield return sameTimeShow.ExecuteAnim();
        }
    }

    public class ImpactGoldenDemonHostDeadAnimParam : AnimParamBase
    {
        public List<HurtDataAnimParam> hurtAnimParamList;

        /// <summary>
        /// For each entry, looks up the scene unit by its snapshot and syncs it to the logic state.
        /// It then starts the hit animation without waiting, shows the number, refreshes HP and
        /// plays the hurt movie. Entries whose unit is not a BattleHuman are skipped. Nothing is
        /// yielded, so all entries run in one step.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (hurtAnimParamList == null)
            {
                yield break;
            }

            for (int i = 0; i < hurtAnimParamList.Count; i++)
            {
                HurtDataAnimParam item = hurtAnimParamList[i];
                if (HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(item.hurtTarget) is
                    BattleHuman battleHuman)
                {
                    battleHuman.SyncWithLogic(item.hurtTarget);
                    if (item.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            BattleHuman.BattleUnitHurtAnim(item.BattleUnitHurtAnimParam));
                    }

                    battleHuman.GetUI().buffHurt(item.playDamage, item.damage, null, item.hurtIcon);
                    battleHuman.GetUI().RefreshHp();
                    battleHuman.HurtMovie(null);
                }
            }
        }
    }

    public class ImpactSpecialDemonDeadAnimParam : AnimParamBase
    {
        public HurtDataAnimParam hurtByMinionAnimParam;

        public int reducePower;

        /// <summary>
        /// Follows the same display path for a single hit, adding the power-drain movie before the
        /// hit animation when reducePower is positive.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (hurtByMinionAnimParam == null)
            {
                yield break;
            }

            if (HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtByMinionAnimParam.hurtTarget) is
                BattleHuman battleHuman)
            {
                battleHuman.SyncWithLogic(hurtByMinionAnimParam.hurtTarget);
                if (reducePower > 0)
                {
                    battleHuman.reducePowerMovie(reducePower);
                }

                if (hurtByMinionAnimParam.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtByMinionAnimParam.BattleUnitHurtAnimParam));
                }

                battleHuman.GetUI().buffHurt(hurtByMinionAnimParam.playDamage, hurtByMinionAnimParam.damage, null,
                    hurtByMinionAnimParam.hurtIcon);
                battleHuman.GetUI().RefreshHp();
                battleHuman.HurtMovie(null);
            }
        }
    }

    public class ImpactRoundDemonMinionDeadAnimParam : AnimParamBase
    {
        public List<BattleMinionSnapshot> minionSnapshotList;

        public AnimParam4SameTimeShow sameTimeShow;

        public HurtDataAnimParam hurtByMinionAnimParam;

        /// <summary>
        /// Snapshots are applied first so surviving minions show their new state. The combined
        /// death animations are then awaited before the target's hit is shown, so the damage
        /// appears after the minions vanish.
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

            if (sameTimeShow == null)
            {
                yield break;
            }

            yield return sameTimeShow.ExecuteAnim();
            if (hurtByMinionAnimParam != null &&
                HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtByMinionAnimParam.hurtTarget) is
                    BattleHuman battleHuman)
            {
                battleHuman.SyncWithLogic(hurtByMinionAnimParam.hurtTarget);
                if (hurtByMinionAnimParam.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtByMinionAnimParam.BattleUnitHurtAnimParam));
                }

                battleHuman.GetUI().buffHurt(hurtByMinionAnimParam.playDamage, hurtByMinionAnimParam.damage, null,
                    hurtByMinionAnimParam.hurtIcon);
                battleHuman.GetUI().RefreshHp();
                battleHuman.HurtMovie(null);
            }
        }
    }

    public class ImpactRoundDemonMinionDeadType2AnimParam : AnimParamBase
    {
        public List<BattleMinionSnapshot> minionSnapshotList;

        public AnimParam4SameTimeShow sameTimeShow;

        public List<HurtDataAnimParam> hurtByMinionAnimParamList;

        /// <summary>
        /// Here sameTimeShow is started as its own coroutine and not awaited, so the death, resist
        /// and power animations run alongside the hit numbers shown right after.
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

            if (hurtByMinionAnimParamList != null && hurtByMinionAnimParamList.Count > 0)
            {
                for (int i = 0; i < hurtByMinionAnimParamList.Count; i++)
                {
                    HurtDataAnimParam item = hurtByMinionAnimParamList[i];
                    if (item == null)
                    {
                        continue;
                    }

                    if (HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(item.hurtTarget) is
                        BattleHuman battleHuman)
                    {
                        battleHuman.SyncWithLogic(item.hurtTarget);
                        if (item.BattleUnitHurtAnimParam != null)
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                                BattleHuman.BattleUnitHurtAnim(item.BattleUnitHurtAnimParam));
                        }

                        battleHuman.GetUI().buffHurt(item.playDamage, item.damage, null, item.hurtIcon);
                        battleHuman.GetUI().RefreshHp();
                        battleHuman.HurtMovie(null);
                    }
                }
            }

            yield break;
        }
    }
}
