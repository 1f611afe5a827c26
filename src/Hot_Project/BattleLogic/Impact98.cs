/*
 * Reorders one side of the battle around a target unit and then replays that reorder on screen.
 * Impact98.Execute works on the logic model. Unless the target is protected, SwapAndRefill
 * reorders the target's side, either randomly or by swapping the target into the middle slot,
 * while each slot keeps its position values. Follow-up effects such as power clearing, real
 * damage, heals, power gain and talent skills are gathered into one Impact98AnimParam. That
 * param's ExecuteAnim later rebuilds the view list in the same order through resultindex and then
 * plays each gathered effect, so the logic pass must finish before the animation runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 击退
    /// </summary>
    public class Impact98 : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and returned by every later call.
        /// </summary>
        private static Impact98 instance;
        /// <summary>
        /// Carries the SwapAndRefill result back to Execute: which side was reordered and, for each
        /// new slot, the old index of the unit now standing in it.
        /// </summary>
        private class Impact98AnimDataX
        {
            public bool isEnemy = false;
            /// <summary>
            /// resultindex[i] is the pre-swap index of the unit that ends up in slot i, e.g. [1, 0,
            /// 2] when the first two units traded places.
            /// </summary>
            public List<int> resultindex = new List<int>();
        }

        /// <summary>
        /// 分离逻辑处理
        /// </summary>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, bool random = true)
        {
            // IsImmune starts true so the early return below reports a blocked impact; it is
            // cleared near the end once the reorder has run.
            Impact98AnimParam AnimParam = new Impact98AnimParam();
            AnimParam.IsImmune = true;

            // A value of -1 in elementPCount or elementReflectBuff means that effect is absent.
            // Any other value, or isProtect, blocks the whole reorder, and the animation then only
            // shows the protect text.
            bool isImmune = elementPCount > -1 || isProtect || elementReflectBuff > -1;
            if (isImmune)
            {
                AnimParam.t = BattleUnitSnapshot.Allocate(t); 
                return AnimParam;
            }
            // Saves each unit's position before the reorder so the data1 == 1 step below can tell
            // which units were moved.
            Dictionary<AbstractBattleUnit, int> positionDic = new Dictionary<AbstractBattleUnit, int>();
            if (t.isMonster())
            {
                var monsters = model.getEnemies();
                for (int i = 0; i < monsters.Count; i++)
                {
                    BattleMonster mon = monsters[i];
                    if (mon != null)
                    {
                        positionDic.Add(mon, mon.getPosition());
                    }
                }
            }
            else
            {
                var heros = model.getAllHeros();
                for (int i = 0; i < heros.Count; i++)
                {
                    BattleHero mon = heros[i];
                    if (mon != null)
                    {
                        positionDic.Add(mon, mon.getPosition());
                    }
                }
            }
            // A true random flag becomes SwapType.Random and false becomes SwapType.TargetCenter.
            // The out values give t's index in its side's list before and after the reorder, and
            // originalTargetList keeps the pre-swap order.
            Impact98AnimDataX detailData = this.SwapAndRefill(t, (SwapType)(random ? 0 : 1), model, out int targetOriginIndex, out int targetResultIndex, out List<AbstractBattleUnit> originalTargetList);
            // An unchanged index counts as no swap, which skips the swap-only branches and
            // TriggerBuffSkill. For TargetCenter this happens when t already held the middle slot
            // or no slot matched the middle position.
            var isSwap = targetOriginIndex != targetResultIndex;
            if (isSwap)
            {
                if (confImpact.type == (int)ImpactType.Swap_Position_With_The_Center_Gay_211 && confImpact.data1 == 1) //针对同阵营目标击退交换+清能量
                {
                    t.clearPower();
                    AbstractBattleUnit targetEnemy = null;
                    if (t.isMonster())
                    {
                        // After the reorder, t's former index holds the unit t traded places with
                        // in a center swap.
                        targetEnemy = model.getEnemies()[targetOriginIndex];
                    }
                    else
                    {
                        targetEnemy = model.getAllHeros()[targetOriginIndex];
                    }
                    // Only a living partner is cleared and recorded; exchangeTarget lets the
                    // animation clear the same unit's power on screen.
                    if (targetEnemy != null && targetEnemy.Hp > 0)
                    {
                        targetEnemy.clearPower();
                        AnimParam.exchangeTarget = BattleUnitSnapshot.Allocate(targetEnemy);
                    }
                }
                else if (confImpact.type == (int)ImpactType.Swap_Position_With_The_Center_Gay_211 && confImpact.data1 == 2)
                {
                    List<AbstractBattleUnit> backEnemys = t.getNearTarget(false);
                    // Damage goes to the units from getNearTarget(false). The amount depends on
                    // how t's HP compares with its living allies from getAliveFriend.
                    List<AbstractBattleUnit> frontUnits = model.getAliveFriend(t);

                    if (backEnemys != null && backEnemys.Count > 0 && frontUnits != null && frontUnits.Count > 0)
                    {
                        // Stays true only if no living ally has less HP than t, i.e. t has the
                        // lowest HP among them.
                        var frontUnitsHpLower = true;
                        for (int i = 0; i < frontUnits.Count; i++)
                        {
                            var frontUnit = frontUnits[i];
                            if (frontUnit != null && frontUnit.Hp > 0 && !frontUnit.isDead() && frontUnit.Hp < t.Hp)
                            {
                                frontUnitsHpLower = false;
                                break;
                            }
                        }
                        for (int i = 0; i < backEnemys.Count; i++)
                        {
                            var backEnemy = backEnemys[i];
                            if (backEnemy != null && backEnemy.Hp > 0 && !backEnemy.isDead() && backEnemy != t)
                            {
                                // When t has the lowest HP, each unit loses the gap between its HP
                                // and t's (500 HP against t's 300 gives 200). Otherwise the flat
                                // confImpact.data2 is used. t itself is excluded.
                                int realDamage = frontUnitsHpLower ? backEnemy.Hp - t.Hp : confImpact.data2;
                                object recover = ImpactRealHurt.getInstance().Execute(backEnemy, confImpact, realDamage, true);
                                // The shared list is created lazily and only non-null results are
                                // added, so it can exist and still be empty.
                                if (AnimParam.SameTimeShowAnimParam == null)
                                    AnimParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
                                if (recover != null)
                                    AnimParam.SameTimeShowAnimParam.Add(recover);
                            }
                        }

                    }
                }

                // Effects owned by the opposing side fire only when t's index actually changed.
                AnimParam = TriggerBuffSkill(t, model, targetOriginIndex, targetResultIndex, AnimParam);
            }

            // Applies to any impact type with data1 == 1. Each living unit whose position differs
            // from the value saved before the reorder takes confImpact.data2 as real damage.
            if (confImpact.data1 == 1 && originalTargetList != null)
            {
                for (int i = 0; i < originalTargetList.Count; i++)
                {
                    AbstractBattleUnit unit = originalTargetList[i];
                    if (unit != null && unit.Hp > 0 && !unit.isDead() && positionDic.ContainsKey(unit))
                    {
                        int oldPosition = positionDic[unit];
                        int newPosition = unit.getPosition();
                        if (oldPosition != newPosition)
                        {
                            object recover = ImpactRealHurt.getInstance().Execute(unit, confImpact, confImpact.data2, true);
                            if (AnimParam.SameTimeShowAnimParam == null)
                                AnimParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
                            if (recover != null)
                                AnimParam.SameTimeShowAnimParam.Add(recover);
                        }
                    }
                }
            }

            // Runs even when t's index is unchanged, because a random reorder can move other units
            // while t stays put.
            AnimParam = TriggerPosChangeSkill(t, model, originalTargetList, AnimParam);

            // Reached only for non-immune input; isExchangeSuccess tells the animation whether to
            // replay power clearing and heals.
            AnimParam.IsImmune = false;
            AnimParam.isExchangeSuccess = isSwap;
            AnimParam.ConfImpact = confImpact;
            AnimParam.t = BattleUnitSnapshot.Allocate(t);
            // Copies the side flag and slot mapping that Cup needs to rebuild the view list.
            if (detailData != null)
            {
                AnimParam.isEnemy = detailData.isEnemy;
                AnimParam.resultindex = detailData.resultindex;
            }

            return AnimParam;
        }

        /// <summary>
        /// Applies effects owned by the side opposing t after a swap. The first unit found with
        /// resist buff 353 supplies a flat heal to every unit on that side that can recover HP.
        /// Then each living unit there with resist buff 491 and a power bar gets power based on its
        /// max power. Results are appended to impactParam, which is returned.
        /// </summary>
        private Impact98AnimParam TriggerBuffSkill(AbstractBattleUnit target, BattleLogicModel model, int targetOriginIndex, int targetResultIndex, Impact98AnimParam impactParam)
        {
            List<AbstractBattleUnit> allAliveUnits;
            // A monster target selects the alive heroes; any other target selects the alive
            // enemies.
            if (target.isMonster())
                allAliveUnits = model.getAliveHerosHuman();
            else
                allAliveUnits = model.getAliveEnemiesHuman();

            BattleBuff resistBuff = null;
            // Stops at the first holder, so there is at most one heal per call even if several
            // units carry the buff.
            for (int i = 0; i < allAliveUnits.Count; i++)
            {
                resistBuff = allAliveUnits[i].GetResistBuff(353);
                if (resistBuff != null) break;
            }
            // canTakeEffectThisRound gates the heal. The buff's passedRound is then set to
            // model.roundTimes before any unit is healed.
            if (resistBuff != null && resistBuff.canTakeEffectThisRound(model))
            {
                resistBuff.passedRound = model.roundTimes;
                ConfImpact confImpact = resistBuff.getConf();
                for (int i = 0; i < allAliveUnits.Count; i++)
                {
                    AbstractBattleUnit unit = allAliveUnits[i];
                    if (unit.isCanRecoverHp())
                    {
                        // The heal is the buff's data1 as a flat value, not scaled; the same
                        // number is stored for the animation.
                        int recoverRealValue = confImpact.data1;
                        unit.Recover(recoverRealValue, RecoverType.RecoverSkill);

                        RecoverDataAnimParam recoverAnimParam = new RecoverDataAnimParam
                        {
                            recover = recoverRealValue,
                            confImpact = confImpact,
                            BattleUnitRecoverAnimParam = unit.MBattleUnitRecoverAnimParam,
                            target = BattleUnitSnapshot.Allocate(unit)
                        };
                        if (impactParam.recoverDataAnimParamList == null)
                            impactParam.recoverDataAnimParamList = new List<RecoverDataAnimParam>();
                        impactParam.recoverDataAnimParamList.Add(recoverAnimParam);
                    }
                }
            }

            for (int i = 0; i < allAliveUnits.Count; i++)
            {
                AbstractBattleUnit unit = allAliveUnits[i];
                // Units with zero max power are skipped, so the percentage below only runs for
                // units that have a power bar.
                if (unit != null && unit.Hp > 0 && !unit.isDead() && unit.getMaxPower() > 0)
                {
                    BattleBuff buff = unit.GetResistBuff(491);
                    if (buff != null)
                    {
                        ConfImpact confImpact = buff.getConf();
                        if (confImpact != null)
                        {
                            // A percentage of max power, truncated to an int: max power 1000 with
                            // data1 25 gives 250, and 333 with 10 gives 33.
                            var powerAdd = (int)(unit.getMaxPower() * confImpact.data1 / 100f);
                            object setPower = ImpactSetPower.getInstance().Execute(unit, powerAdd, model);
                            if (impactParam.SameTimeShowAnimParam == null)
                                impactParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
                            if (setPower != null)
                            {
                                impactParam.SameTimeShowAnimParam.Add(setPower);
                            }
                        }
                    }
                }
            }
            return impactParam;
        }

        /// <summary>
        /// For each slot of t's side whose occupant changed, applies position-change damage and
        /// talent skills. It walks the current list and originalTargetList side by side by index.
        /// SwapAndRefill gave slot i's position to its new occupant, so a position difference marks
        /// a slot now held by a different unit.
        /// </summary>
        private Impact98AnimParam TriggerPosChangeSkill(AbstractBattleUnit target, BattleLogicModel model, List<AbstractBattleUnit> originalTargetList, Impact98AnimParam impactParam)
        {
            List<AbstractBattleUnit> allAliveUnits = new List<AbstractBattleUnit>();
            // Read after SwapAndRefill stored the new order; null entries are copied in and
            // skipped by the loop.
            if (target.isMonster())
                allAliveUnits.AddRange(model.getEnemies());
            else
                allAliveUnits.AddRange(model.getAllHeros());
            for (int i = 0; i < allAliveUnits.Count; i++)
            {
                AbstractBattleUnit t = allAliveUnits[i];
                AbstractBattleUnit old = originalTargetList[i];
                // Skips empty slots and dead current occupants; the previous occupant only has to
                // be non-null.
                if (t != null && t.Hp > 0 && old != null)
                {
                    if (t.getPosition() != old.getPosition())
                    {
                        // The moved unit is hurt only if it holds an Impact368 buff; the damage
                        // requested is that buff's data1.
                        var posObject = t.getBuffWithType((int)ImpactType.Impact368_HurtByPosChange, 0);
                        if (posObject != null)
                        {
                            ConfImpact confImpact = posObject.conf;
                            var changeHurt = confImpact.data1;
                            //处理伤害数值
                            HurtParam param = new HurtParam
                            {
                                damage = changeHurt,
                                realDamage = 0,
                                playAnimDamage = 0,
                                isSpecialSkill = true,
                            };
                            // Hurt fills the param. Afterwards param.realDamage is stored as
                            // playDamage and param.playAnimDamage as damage in the anim data.
                            t.Hurt(param);
                            int playHurt = param.realDamage;
                            changeHurt = param.playAnimDamage;
                            HurtDataAnimParam hurtAnimParam = new HurtDataAnimParam
                            {
                                damage = changeHurt,
                                playDamage = playHurt,
                                BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam,
                                hurtTarget = BattleUnitSnapshot.Allocate(t),
                                confImpact = confImpact,
                            };
                            if (impactParam.hurtDataAnimParamList == null)
                                impactParam.hurtDataAnimParamList = new List<HurtDataAnimParam>();
                            impactParam.hurtDataAnimParamList.Add(hurtAnimParam);
                        }

                        //处理天赋效果
                        List<AbstractBattleUnit> resistBuffUnitList = BattleUnitsImpact410List(allAliveUnits);
                        // The list is created only when holders exist, and the foreach below only
                        // runs then, so the later Add always has a list.
                        if (resistBuffUnitList.Count > 0 && impactParam.BattleSkillDoEffectAnimParamList == null)
                        {
                            impactParam.BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>();
                        }
                        foreach (var resistUnit in resistBuffUnitList)
                        {
                            // The skill id comes from the talent buff's data1 and the skill level
                            // from its buff level.
                            BattleBuff resistBuff = resistUnit.GetResistBuffWithType((int)ImpactType.Impact410_PosChangeAddMinion);
                            if (resistBuff != null)
                            {
                                ConfImpact resistBuffImpact = resistBuff.getConf();
                                int skillId = resistBuffImpact.data1;
                                ConfSkill confSkill = ConfSkill.Get(skillId);
                                BattleSkill newBS;
                                if (t.isMonster())
                                {
                                    // The moved unit t is passed as the skill's unit. A moved
                                    // monster passes the hero list first with a final true, and a
                                    // moved hero passes the enemy list first with a final false.
                                    newBS = new BattleSkill(model, confSkill, t, resistBuff.getLevel(), false, 0);
                                    newBS.SetTarget<BattleHero, BattleMonster>(t, model.getAllHeros(), model.getEnemies(), true);
                                }
                                else
                                {
                                    newBS = new BattleSkill(model, confSkill, t, resistBuff.getLevel(), false, 0);
                                    newBS.SetTarget(t, model.getEnemies(), model.getAllHeros(), false);
                                }

                                // DoEffect runs the skill on the logic model now; its
                                // doEffectParam is kept so Cup can play it later.
                                newBS.DoEffect(t);
                                var curAnimParam = newBS.doEffectParam;
                                impactParam.BattleSkillDoEffectAnimParamList.Add(curAnimParam);
                            }
                        }
                    }
                }

            }
            return impactParam;
        }

        /// <summary>
        /// Returns the non-null units in the given list that hold an Impact410 buff, in list order,
        /// or an empty list when none do.
        /// </summary>
        public List<AbstractBattleUnit> BattleUnitsImpact410List(List<AbstractBattleUnit> enemyList)
        {
            List<AbstractBattleUnit> returnEnemyList = new List<AbstractBattleUnit>();
            foreach (var battleUnit in enemyList)
            {
                if (battleUnit != null)
                {
                    if (battleUnit.GetResistBuffWithType((int)ImpactType.Impact410_PosChangeAddMinion) != null)
                    {
                        returnEnemyList.Add(battleUnit);
                    }
                }
            }
            return returnEnemyList;
        }

        /// <summary>
        /// Reorders t's side in the model while each slot keeps its position values. It saves each
        /// slot's position (plus X and Y for monsters) and each unit's old index, lets swapHumans
        /// reorder a copy, then gives slot i's saved values to whichever unit now stands in slot i.
        /// Example: A, B, C at positions 1, 2, 3 become B, A, C, so B takes position 1 and A
        /// position 2, with resultindex [1, 0, 2].
        /// </summary>
        private Impact98AnimDataX SwapAndRefill(AbstractBattleUnit t, SwapType swapType, BattleLogicModel model, out int targetOriginIndex, out int targetResultIndex, out List<AbstractBattleUnit> originalTargetList)
        {
            Impact98AnimDataX returnData = new Impact98AnimDataX() { isEnemy = t.isMonster() };
            targetOriginIndex = targetResultIndex = 0;
            Dictionary<AbstractBattleUnit, int> oldindex = new Dictionary<AbstractBattleUnit, int>();
            if (t.isMonster())
            {
                int monsterCount = model.getEnemies().Count;
                // Works on a copy of the list, because Swap reorders its list in place.
                var tempEnemies = new List<AbstractBattleUnit>(model.getEnemies());
                var tempPosition = new List<int>(monsterCount);
                var tempPositionY = new List<int>(monsterCount);
                var tempPositionX = new List<int[]>(monsterCount);
                originalTargetList = new List<AbstractBattleUnit>(monsterCount);
                for (int i = 0; i < tempEnemies.Count; i++)
                {
                    var mon = (BattleMonster)(tempEnemies[i]);
                    tempPosition.Add(mon.getPosition());
                    tempPositionY.Add(mon.getPositionY());
                    tempPositionX.Add(mon.getPositionX());
                    originalTargetList.Add(mon);
                    // Maps each unit to its pre-swap index; Dictionary.Add throws if one unit
                    // appears twice.
                    oldindex.Add(mon, i);
                }
                // IndexOf gives -1 if t is not in the list.
                targetOriginIndex = tempEnemies.IndexOf(t);
                // The enemy map is cleared before the reorder, and each monster is re-added only
                // after its new position is set.
                model.clearEnemyMap();
                tempEnemies = swapHumans(t, tempEnemies, swapType, model);
                targetResultIndex = tempEnemies.IndexOf(t);
                // Position values belong to slots, so the unit now at index i takes the values
                // saved from whoever stood there before.
                for (int i = 0; i < tempEnemies.Count; i++)
                {
                    BattleMonster mon = (BattleMonster)(tempEnemies[i]);
                    mon.setPosition(tempPosition[i]);
                    mon.setPositionX(tempPositionX[i]);
                    mon.setPositionY(tempPositionY[i]);
                    model.addEnemyToMap(mon);
                    // Records where the unit in slot i came from; Cup reads this to rebuild the
                    // view list in the same order.
                    returnData.resultindex.Add(oldindex[mon]);
                }
                model.setNewEnemies(tempEnemies);
            }
            else
            {
                // Heroes carry a single position value, and there is no map to rebuild on this
                // side.
                var tempHeros = new List<AbstractBattleUnit>(model.getAllHeros());
                int heroCount = model.getAllHeros().Count;
                var tempPosition = new List<int>(heroCount);
                originalTargetList = new List<AbstractBattleUnit>(heroCount);
                for (int i = 0; i < tempHeros.Count; i++)
                {
                    tempPosition.Add(tempHeros[i].getPosition());
                    originalTargetList.Add(tempHeros[i]);
                    oldindex.Add(tempHeros[i], i);
                }
                targetOriginIndex = tempHeros.IndexOf(t);
                tempHeros = swapHumans(t, tempHeros, swapType, model);
                targetResultIndex = tempHeros.IndexOf(t);
                for (int i = 0; i < tempHeros.Count; i++)
                {
                    BattleHero mon = (BattleHero)(tempHeros[i]);
                    mon.setPosition(tempPosition[i]);
                    returnData.resultindex.Add(oldindex[mon]);
                }
                model.setNewHeros(tempHeros);
            }
            return returnData;
        }
        /// <summary>
        /// Returns the reordered list. Random hands it to CalculateManager.randomize with the
        /// model's random source. TargetCenter swaps the target with the unit whose position equals
        /// the middle position. Any other value returns the list unchanged.
        /// </summary>
        private List<AbstractBattleUnit> swapHumans(AbstractBattleUnit target, List<AbstractBattleUnit> battleHumans, SwapType swapType, BattleLogicModel model)
        {
            switch (swapType)
            {
                case SwapType.Random:
                    return CalculateManager.inst().randomize(model, model.rand, battleHumans);
                case SwapType.TargetCenter:
                    var originTargetIndex = battleHumans.IndexOf(target);
                    int middlePos = this.getMiddlePos(battleHumans, model);
                    int targetPosition = -1;
                    for (int i = 0; i < battleHumans.Count; i++)
                    {
                        if (battleHumans[i].getPosition() == middlePos)
                        {
                            targetPosition = i;
                            break;
                        }
                    }
                    // If no slot has the middle position, such as when middlePos is -1, the order
                    // stays as is. If the target already holds that slot, it is swapped with
                    // itself.
                    if (targetPosition > -1)
                        battleHumans = this.Swap(battleHumans, targetPosition, originTargetIndex);
                    return battleHumans;
                default:
                    return battleHumans;
            }
        }
        /// <summary>
        /// The middle position is 3 for battle types 2, 6, 7, 10 and 13. Otherwise, for an odd
        /// count n it is n / 2 + 1 with integer division (5 units give 3, 3 give 2), and -1 for an
        /// even count.
        /// </summary>
        private int getMiddlePos(List<AbstractBattleUnit> battleHumans, BattleLogicModel model)
        {
            if (model.getBattleTypeEnum() == 2 || model.getBattleTypeEnum() == 10 || model.getBattleTypeEnum() == 6 || model.getBattleTypeEnum() == 7 || model.getBattleTypeEnum() == 13)
                return 3;
            else
            {
                var count = battleHumans.Count;
                if (count % 2 != 0)
                    return count / 2 + 1;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Swaps two entries in place and returns the same list instance.
        /// </summary>
        private List<T> Swap<T>(List<T> list, int index1, int index2)
        {
            T t = list[index1];
            list[index1] = list[index2];
            list[index2] = t;
            return list;
        }
        /// <summary>
        /// Execute casts its random flag to this enum, so Random must stay 0 and TargetCenter 1.
        /// </summary>
        public enum SwapType
        {
            Random,
            TargetCenter,
        }
        /// <summary>
        /// Creates the instance on the first call and hands back that same instance afterwards.
        /// </summary>
        public static Impact98 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact98();
            }
            return instance;
        }

    }

    /// <summary>
    /// Carries Execute's result to the view. When IsImmune is set only t is read. Otherwise isEnemy
    /// and resultindex describe the reorder, and the optional lists hold follow-up effects to play
    /// after it.
    /// </summary>
    public class Impact98AnimParam : BaseBattleImpactAnimParam
    {
        public bool IsImmune = false;
        public ConfImpact ConfImpact;
        public bool isEnemy;
        /// <summary>
        /// Set from the logic data; Cup uses resultindex[i] to pick which old view unit fills slot
        /// i.
        /// </summary>
        public List<int> resultindex = new List<int>();
        public bool isExchangeSuccess = false;

        public BattleUnitSnapshot exchangeTarget;
        /// <summary>
        /// These stay null when nothing was produced, and Cup checks each before use.
        /// </summary>
        public List<RecoverDataAnimParam> recoverDataAnimParamList = null;
        public List<HurtDataAnimParam> hurtDataAnimParamList = null;
        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList = null;
        public AnimParam4SameTimeShow SameTimeShowAnimParam;
        /// <summary>
        /// Resolves the view unit for t and stops if there is none. Immune results only show the
        /// protect text. Otherwise Cup runs, after delayEffect2 milliseconds when that is positive
        /// (500 gives 0.5 seconds), and the coroutine ends without waiting for it.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target == null) yield break;

            target.SyncWithLogic(t);

            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            }
            else
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000.0f, () =>
                    {
                        EventHelper.Instance.Do(Cup);
                    });
                }
                else
                {
                    EventHelper.Instance.Do(Cup);
                }
            }
        }

        /// <summary>
        /// Holds the reordered view list, the list in its old order and the saved world positions,
        /// all indexed by slot.
        /// </summary>
        private struct ReturnData
        {
            public List<Vector3> oldTransform;
            public List<BattleHuman> battleHumans;
            public List<BattleHuman> battleHumans_befor;
        }

        /// <summary>
        /// Replays the logic reorder on the view. It saves each slot's position data and rebuilds
        /// the list so slot i holds the old unit at resultindex[i] with slot i's saved position. It
        /// then moves units on screen and refreshes their UI. Last, it plays the power clearing,
        /// heals, position-change damage, talent skills and same-time effects gathered by the logic
        /// pass.
        /// </summary>
        private void Cup()
        {
            List<BattleHuman> battleHumansnow = new List<BattleHuman>();
            List<BattleHuman> battleHumansold;
            ReturnData returnData = new ReturnData();
            returnData.battleHumans_befor = new List<BattleHuman>();
            List<Vector3> oldTransform = new List<Vector3>();
            if (isEnemy)
            {
                // For enemies, position, Y and a copied X list are saved per slot; the map is
                // cleared and rebuilt as units are placed.
                battleHumansold = new List<BattleHuman>(BattleManager.Instance.battleInfo.getAllEnemies());
                List<int> positons = new List<int>();
                List<int> positonY = new List<int>();
                List<List<int>> positonX = new List<List<int>>();
                for (int i = 0; i < battleHumansold.Count; i++)
                {
                    BattleEnemy mon = (BattleEnemy)(battleHumansold[i]);
                    positons.Add(mon.GetPosition);
                    positonY.Add(mon.positionY);
                    // Copied so slot i's X values are still available after units are reassigned.
                    positonX.Add(new List<int>(mon.positionX));
                    mon.GetUI().SaveOtherOldPos();
                    returnData.battleHumans_befor.Add(mon);
                }
                BattleManager.Instance.battleInfo.ClearEnemyMap();
                battleHumansnow = new List<BattleHuman>();
                // Assumes the view list has the same order and count as the model list had when
                // resultindex was built.
                for (int i = 0; i < resultindex.Count; i++)
                {
                    BattleEnemy mon = (BattleEnemy)(battleHumansold[resultindex[i]]);
                    mon.GetPosition = positons[i];
                    mon.positionX = positonX[i];
                    mon.positionY = positonY[i];
                    battleHumansnow.Add(mon);
                    BattleManager.Instance.battleInfo.AddEnemyToMap(mon);
                }
                BattleManager.Instance.battleInfo.SetNewEnemies(battleHumansnow);
                returnData.battleHumans = battleHumansnow;
                // Enemies leave oldTransform empty; they are placed through RefreshEnemyPos and
                // never read it.
                returnData.oldTransform = oldTransform;
            }
            else
            {
                battleHumansold = BattleManager.Instance.battleInfo.GetAllHerosData_Unnull();
                List<int> positons = new List<int>();
                for (int i = 0; i < battleHumansold.Count; i++)
                {
                    BattleHuman mon = battleHumansold[i];
                    positons.Add(mon.GetPosition);
                    // Each slot's world position is saved with z forced to 0, so a hero moving
                    // into slot i can be put where the previous occupant stood.
                    oldTransform.Add(new Vector3(mon.GetTransform().position.x, mon.GetTransform().position.y, 0));
                    mon.GetUI().SaveOtherOldPos();
                    returnData.battleHumans_befor.Add(mon);
                }
                battleHumansnow = new List<BattleHuman>();
                for (int i = 0; i < resultindex.Count; i++)
                {
                    BattleHuman mon = (BattleHuman)(battleHumansold[resultindex[i]]);
                    mon.GetPosition = positons[i];
                    battleHumansnow.Add(mon);
                }
                BattleManager.Instance.battleInfo.SetNewHeros(battleHumansnow);
                returnData.battleHumans = battleHumansnow;
                returnData.oldTransform = oldTransform;
            }

            // Every unit is refreshed, not only the moved ones. battleHumans_befor[i] is the unit
            // that held slot i before the reorder.
            for (int i = 0; i < returnData.battleHumans.Count; i++)
            {
                BattleHuman mon = returnData.battleHumans[i];
                if (mon.IsEnemy)
                {
                    BattleManager.Instance.battleInfo.RefreshEnemyPos((BattleEnemy)mon);
                }
                else
                {
                    mon.GetTransform().position = returnData.oldTransform[i];
                    RectTransform effectRectTransform = mon.GetTransform().GetComponent<RectTransform>();
                    // Resets the anchored z to 0 after the world position is set.
                    effectRectTransform.anchoredPosition3D = new Vector3(effectRectTransform.anchoredPosition3D.x, effectRectTransform.anchoredPosition3D.y, 0);
                }
                mon.GetUI().RefreshOtherPos(returnData.battleHumans_befor[i].GetUI());
                mon.GetUI().RefreshHp(0, true);
                mon.GetUI().RefreshMana();
                mon.refreshBuffUI();
                // Dead units are refreshed but get no hit effect or white flash.
                if (!mon.isDead())
                {
                    MatchEffectManager.showSKillEffectNew(mon, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, mon);
                }
            }

            // Power clearing and heals come only from the swap path of Execute, so they are
            // replayed only when a swap happened.
            if (isExchangeSuccess)
            {
                //清能量
                if (exchangeTarget != null)
                {
                    BattleHuman clearPowerTarget = (BattleHuman)BattleManager.Instance.battleInfo.GetBattleHuman(exchangeTarget);
                    clearPowerTarget.SyncWithLogic(exchangeTarget);
                    // The partner may be an enemy or a hero data object; clearPower is called
                    // through whichever cast succeeds.
                    var monster = clearPowerTarget as BattleEnemy;
                    if (monster != null)
                    {
                        monster.clearPower();
                    }
                    else
                    {
                        var model = clearPowerTarget as BattleHeroData;
                        if (model != null)
                        {
                            model.clearPower();
                        }
                    }
                }

                if (recoverDataAnimParamList != null && recoverDataAnimParamList.Count > 0)
                {
                    for (int i = 0; i < recoverDataAnimParamList.Count; i++)
                    {
                        RecoverDataAnimParam recoverAnimParam = recoverDataAnimParamList[i];
                        //展示动画
                        BattleHuman recoverTarget = (BattleHuman)BattleManager.Instance.battleInfo.GetBattleHuman(recoverAnimParam.target);
                        if (recoverTarget != null)
                        {
                            recoverTarget.SyncWithLogic(recoverAnimParam.target);
                            if (recoverAnimParam.BattleUnitRecoverAnimParam != null)
                            {
                                var confImpact = recoverAnimParam.confImpact;
                                // The heal number is shown only for living targets, but the
                                // recover coroutine and effects still play.
                                if (recoverTarget.getHp() > 0)
                                {
                                    var recoverReal = recoverAnimParam.BattleUnitRecoverAnimParam.RealRecover;
                                    recoverTarget.GetUI().skillRecover(recoverReal, confImpact.delayTime, null, confImpact.buffIcon, 0, "huixue_fnt");
                                }
                                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(recoverAnimParam.BattleUnitRecoverAnimParam.ExecuteAnim());
                                // As in ExecuteAnim, a positive delayEffect2 is in milliseconds
                                // and delays the hit effect and flash.
                                if (confImpact.delayEffect2 > 0)
                                {
                                    UnityUtil.SetTimeOut(confImpact.delayEffect2 / 1000.0f, () =>
                                    {
                                        MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                                        ShowWhiteColor(confImpact, recoverTarget);
                                    });
                                }
                                else
                                {
                                    MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                                    ShowWhiteColor(confImpact, recoverTarget);
                                }
                            }
                        }
                    }
                }
            }

            // Position-change damage from TriggerPosChangeSkill, played whether or not the swap
            // flag is set.
            if (hurtDataAnimParamList != null)
            {
                for (int i = 0; i < hurtDataAnimParamList.Count; i++)
                {
                    HurtDataAnimParam hurtAnimParam = hurtDataAnimParamList[i];
                    ConfImpact confImpact = hurtAnimParam.confImpact;
                    BattleHuman hurtTarget = (BattleHuman)BattleManager.Instance.battleInfo.GetBattleHuman(hurtAnimParam.hurtTarget);
                    if (hurtTarget != null)
                    {
                        hurtTarget.SyncWithLogic(hurtAnimParam.hurtTarget);
                        if (hurtAnimParam.BattleUnitHurtAnimParam != null)
                        {
                            BattleManager.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtAnimParam.BattleUnitHurtAnimParam, confImpact));
                        }
                        // damage and playDamage carry the values as TriggerPosChangeSkill stored
                        // them from the hurt param.
                        hurtTarget.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, hurtAnimParam.damage, hurtAnimParam.playDamage, null, null, confImpact.buffIcon, "");
                        hurtTarget.GetUI().RefreshHp(0, false);

                        hurtTarget.HurtMovie(null);
                    }
                }
            }

            // Each talent skill cast during the logic pass plays its own coroutine.
            if (BattleSkillDoEffectAnimParamList != null)
            {
                foreach (var curAnimParam in BattleSkillDoEffectAnimParamList)
                {
                    if (curAnimParam != null)
                    {
                        //执行表现
                        BattleManager.Instance.battleInfo.battleScene.StartCoroutine(curAnimParam.ExecuteAnim());
                    }
                }
            }

            // Real-damage and power results gathered in the logic pass are started last.
            if (SameTimeShowAnimParam != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
            }
        }
    }
}
