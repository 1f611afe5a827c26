/*
 * Moves one randomly chosen debuff off a living target, together with any buffs that share its
 * nonzero hideGroup, and puts it on a random living unit. That unit comes from the hero list when
 * the target is a monster and from the enemy list otherwise. Execute is the entry point: it first
 * answers element protection, reflection or an unstealable target with an immune result, and only
 * then calls LogicFun. LogicFun removes the buffs from the target, re-adds them to the receiver
 * and collects the follow-up animation params into one Impact158AnimParam. Enhance-dragon-slayer
 * buffs are not re-added as plain buffs; the Impact328 transfer helper handles both their removal
 * and their addition. Both random picks use the model's generator under RANDOM_STEAL_BUFF.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 转移1个Buff
    /// </summary>
    public class Impact158 : ImpactFuncInterface
    {
        /// <summary>
        /// Lazily created shared instance; the class keeps no other state, so one object serves
        /// every call.
        /// </summary>
        private static Impact158 instance;

        /// <summary>
        /// Does the transfer and returns an Impact158AnimParam, or null when t is dead, has no
        /// eligible debuff, or no receiving unit is alive; elementPCount, isProtect, level and args
        /// are not read here.
        /// </summary>
        private Object LogicFun(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, params Object[] args)
        {
            //目标死亡直接返回
            if (t.Hp <= 0)
            {
                return null;
            }

            // A buff is eligible when its buffType is nonzero, its buffType2 is marked as Debuff,
            // and it is not flagged IsProtectFromClear.
            List<BattleBuff> validBuffs = new List<BattleBuff>();
            List<BattleBuff> buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff buff = (BattleBuff)buffs[i];
                ConfImpact buffConf = buff.getConf();
                if (buffConf.buffType != 0 &&
                    buffConf.buffType2 == (int)BuffType2.Debuff &&
                    !buff.IsProtectFromClear)
                {
                    validBuffs.Add(buff);
                }
            }

            if (validBuffs.Count == 0)
            {
                return null;
            }

            // Index in the range 0 to validBuffs.Count - 1; e.g. three eligible debuffs give 0, 1
            // or 2. The draw goes through model.rand with the attacker and target positions, so it
            // advances the model's random sequence.
            int bIndex = model.rand.nextInt(model, validBuffs.Count, BattleRandomType.RANDOM_STEAL_BUFF, mine.getPosition(), t.getPosition());
            BattleBuff addBuff = validBuffs[bIndex];

            // The picked buff goes first. The loop then adds every other buff on t whose hideGroup
            // is nonzero and equal to the pick's, so grouped hidden buffs move with it; a
            // hideGroup of 0 pulls in nothing.
            List<BattleBuff> copyBuffs = new List<BattleBuff>() { addBuff };
            //额外隐藏buff处理
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                BattleBuff tempBuff = (BattleBuff)buffs[i];
                if (tempBuff != addBuff && tempBuff.getConf().hideGroup != 0 &&
                    tempBuff.getConf().hideGroup == addBuff.getConf().hideGroup)
                {
                    copyBuffs.Add(tempBuff);
                }
            }

            // Collects the results of dragon-slayer enhancements whose clearing takes effect at
            // once; it is later shown in parallel with the receiver's param.
            AnimParam4SameTimeShow addImmediatelyImpact158AnimParam = new AnimParam4SameTimeShow();

            for (int i = 0; i < copyBuffs.Count; i++)
            {
                BattleBuff tempBuff = (BattleBuff)copyBuffs[i];
                // Removes the buff from t by its type before any receiver is chosen, so the debuff
                // leaves t even when no living receiver exists.
                t.clearBuffWithType(tempBuff.getConf().type);
                if (tempBuff.conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff) //现在只有逐龙强化会立即生效
                {
                    object result = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteClearEnhanceDragonSlayerBuff(t, model, tempBuff);
                    if (result != null)
                    {
                        addImmediatelyImpact158AnimParam.Add(result);
                    }
                }
            }

            //友方addempy单位
            List<AbstractBattleUnit> friendUnit = null;
            // A monster target sends the buffs to the hero list, any other target to the enemy
            // list.
            if (t.isMonster())
            {
                friendUnit = model.getAliveHerosHuman();
            }
            else
            {
                friendUnit = model.getAliveEnemiesHuman();
            }
            AbstractBattleUnit pickMonster = null;
            Impact158AnimParam targetImpact158AnimParam = null;
            if (friendUnit.Count != 0)
            {
                // Second draw on the same random stream and key, taken only when at least one unit
                // is alive.
                int pIndex = model.rand.nextInt(model, friendUnit.Count, BattleRandomType.RANDOM_STEAL_BUFF, mine.getPosition(), t.getPosition());
                pickMonster = friendUnit[pIndex];
                targetImpact158AnimParam = new Impact158AnimParam()
                {
                    ConfImpact = confImpact,
                    FriendHuman = BattleUnitSnapshot.Allocate(pickMonster)
                };
                targetImpact158AnimParam.SameTimeShow.Add(addImmediatelyImpact158AnimParam);

                // A unit that can take skill buffs receives each copied buff; otherwise matching
                // buffs trigger Impact139's ban-buff damage on it and nothing is added.
                if (pickMonster.isCanSkillBuff())
                {
                    for (int i = 0; i < copyBuffs.Count; i++)
                    {
                        BattleBuff tempBuff = (BattleBuff)copyBuffs[i];
                        if (tempBuff.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                        {
                            pickMonster.addBuff(tempBuff);
                            // MBattleUnitAddBuffAnimParam is read right after addBuff to capture
                            // the animation of that add.
                            targetImpact158AnimParam.addBuff.Add(pickMonster.MBattleUnitAddBuffAnimParam);
                        }
                        else
                        {
                            // The dragon-slayer enhancement is re-applied through the Impact328
                            // helper, with the buff's original caster, instead of through a plain
                            // addBuff.
                            object result = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteAddEnhanceDragonSlayerBuff(pickMonster, tempBuff.startHuman, model, tempBuff);
                            if (result != null)
                            {
                                targetImpact158AnimParam.addBuff.Add(result);
                            }
                        }

                    }

                }
                else
                {
                    for (int i = 0; i < copyBuffs.Count; i++)
                    {
                        BattleBuff tempBuff = (BattleBuff)copyBuffs[i];
                        if (tempBuff.conf.buffType == (int)BuffType2.Buff ||
                            tempBuff.conf.buffType2 == (int)BuffType2.Debuff)
                        {
                            AnimParamBase banBuffDamageParam=Impact139_BanBuffDamage.getInstance().Execute(model,pickMonster) as AnimParamBase;
                            if (banBuffDamageParam != null)
                            {
                                targetImpact158AnimParam.addBuff.Add(banBuffDamageParam);
                            }
                        }
                    }
                }
            }
            // A buff-bar snapshot of the receiver is appended last, so its icons refresh after the
            // add animations; pickMonster is only set together with targetImpact158AnimParam.
            if (pickMonster != null)
            {
                AnimParam4Buffs aniParam4Buffs = new AnimParam4Buffs();
                aniParam4Buffs.Allocate(pickMonster, true, false);
                if (targetImpact158AnimParam != null)
                {
                    targetImpact158AnimParam.addBuff.Add(aniParam4Buffs);
                }
            }
            return targetImpact158AnimParam;
        }

        /// <summary>
        /// Any element protection count above -1, isProtect, or a reflect index above -1 returns an
        /// immune result at once, with no buff moved.
        /// </summary>
        public Object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                return new Impact158AnimParam()
                {
                    ConfImpact = confImpact,
                    param4Buffs = { target = BattleUnitPos.Allocate(t) },
                    IsImmune = true
                };
            }
            // An unstealable target shows immunity, and the first Impact513 aura with a config
            // sets its power by a percentage of max power; with no such aura, null is returned and
            // nothing is shown.
            if (!t.isCanBeStolenBuff())
            {
                //出现免疫窃取buff状态光环显示免疫
                var aImpact158AnimParam = new Impact158AnimParam()
                {
                    ConfImpact = confImpact
                };
                aImpact158AnimParam.param4Buffs.target = BattleUnitPos.Allocate(t);
                aImpact158AnimParam.IsImmune = true;
                List<BattleBuff> validattleBuffs = t.getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff); //过滤出自己的光环
                for (int i = 0; i < validattleBuffs.Count; i++)
                {
                    BattleBuff tempBuff = validattleBuffs[i];
                    if(tempBuff != null)
                    {
                        ConfImpact tempConfImpact = tempBuff.getConf();
                        if (tempConfImpact != null)
                        {
                            // rate is indexed by buff level minus one, so level 1 reads rate[0].
                            // E.g. max power 200 and rate 30 give atk = (int)(200 * 30 / 100f) =
                            // 60.
                            int data1 = tempConfImpact.rate[tempBuff.getLevel() - 1];
                            int atk = (int)(t.getMaxPower() * data1 / 100f);

                            object result = ImpactSetPower.getInstance().Execute(t, atk, model, tempConfImpact);

                            if (result != null)
                            {
                                aImpact158AnimParam.SameTimeShow.Add(result);
                            }
                            // Returns inside the loop, so only the first aura with a non-null
                            // config is applied.
                            return aImpact158AnimParam;
                        }
                    }
                }
                return null;
            }
            // level 0 is passed, but LogicFun does not read it.
            var impact158AnimParam = LogicFun(1, false, t, confImpact, 0, mine, model) as Impact158AnimParam;
            if (impact158AnimParam != null)
            {
                // Snapshots t's buff bar after the removal, so the view shows the debuff gone.
                impact158AnimParam.param4Buffs.Allocate(t, false, false);
                impact158AnimParam.IsImmune = false;
            }
            return impact158AnimParam;
        }

        public static Impact158 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact158();
            }
            return instance;
        }
    }
}
