/*
 * Strips debuffs from every living unit of one side (heroes when the hit unit is a monster,
 * enemies otherwise) and deals them out among the units this impact hit. It can also heal that
 * side by the number of buffs moved. Execute runs once per hit target; each target that is not
 * protected, reflected or debuff-immune is appended to model.enemyList, and only the call with
 * isLast set does the work. That call runs LogicFun, which clears the debuffs and groups them by
 * buffGroup in model.buffDic167, then AddBuffToFriend, which deals each group to the collected
 * targets and empties both model collections. The instance field _impact167AnimParam is replaced
 * by each Execute and written by both helpers, so they must run inside that same call.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact167 : ImpactFuncInterface
    {

        /// <summary>
        /// The result being built by the current Execute call; LogicFun and AddBuffToFriend write
        /// into it because the object is a shared singleton.
        /// </summary>
        private Impact167AnimParam _impact167AnimParam;

        private static Impact167 instance;

        /// <summary>
        /// Clears every eligible debuff from the living list chosen by t and files each under its
        /// buffGroup in model.buffDic167 for the later handout; only model, t and confImpact are
        /// read.
        /// </summary>
        private void LogicFun(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, params Object[] args)
        {
            Impact167AnimParam aniParam = _impact167AnimParam;
            List<AbstractBattleUnit> enemyList = null;
            if (t.isMonster())
            {
                enemyList = model.getAliveHerosHuman();
            }
            else
            {
                enemyList = model.getAliveEnemiesHuman();
            }
            for (int i = 0; i < enemyList.Count; i++)
            {
                AbstractBattleUnit pickEnemy = (AbstractBattleUnit)enemyList[i];
                if (pickEnemy.Hp <= 0)
                {
                    return;
                }
                List<BattleBuff> buffs = pickEnemy.getBuffs();
                List<BattleBuff> removeBuffs = new List<BattleBuff>();
                for (int m = 0; m < buffs.Count; m++)
                {
                    BattleBuff buff = (BattleBuff)buffs[m];
                    // Eligible means buffType marked as Debuff and not IsProtectFromClear. data2
                    // of 0 takes all such debuffs, data2 of 1 only types in
                    // GameConstants.IMPACT167_LIST, and any other value takes none.
                    if (buff.getConf().buffType == (int)BuffType2.Debuff && !buff.IsProtectFromClear)
                    {
                        if (confImpact.data2 == 0 || (confImpact.data2 == 1 && GameConstants.IMPACT167_LIST.Contains(buff.getConf().type)))
                        {
                            List<BattleBuff> removeBuffList;
                            // Same-group buffs from different units share one list, so a group can
                            // gather several buffs to deal out.
                            model.buffDic167.TryGetValue(buff.getConf().buffGroup, out removeBuffList);
                            if (removeBuffList != null)
                            {
                                removeBuffList.Add(buff);
                            }
                            else
                            {
                                List<BattleBuff> removeBuffList2 = new List<BattleBuff>();
                                removeBuffList2.Add(buff);
                                removeBuffList = removeBuffList2;
                                model.buffDic167[buff.getConf().buffGroup] = removeBuffList;
                            }
                            removeBuffs.Add(buff);
                        }
                    }
                }

                // Each removal gets its own buff-bar snapshot, plus the clear-effect param if one
                // was produced; that field is reset to null so it is not added again.
                for (int j = 0; j < removeBuffs.Count; j++)
                {
                    BattleBuff buff = (BattleBuff)removeBuffs[j];
                    pickEnemy.clearBuffAction(buff);
                    pickEnemy.clearOneBuffEffect(buff);
                    AnimParam4Buffs aBuff = new AnimParam4Buffs();
                    aBuff.Allocate(pickEnemy, true, false);
                    aniParam.sameTimeShow.Add(aBuff);
                    if (pickEnemy.clearBuffEffectAnimParam != null)
                    {
                        aniParam.sameTimeShow.Add(pickEnemy.clearBuffEffectAnimParam);
                        pickEnemy.clearBuffEffectAnimParam = null;
                    }
                }
            }
        }

        /// <summary>
        /// Deals each buffGroup list in model.buffDic167 over friendList and returns the units that
        /// were dealt a slot. Item333List gets one entry per unit per dealt slot, with Count 1 only
        /// when the buff was really added, so a unit can appear once per group.
        /// </summary>
        private List<AbstractBattleUnit> AddBuffToFriend(List<AbstractBattleUnit> friendList, BattleLogicModel model, out List<Impact333Item> Item333List)
        {
            Impact167AnimParam aniParam = _impact167AnimParam;
            Item333List = new List<Impact333Item>();
            List<AbstractBattleUnit> handledBattleUnitList = new List<AbstractBattleUnit>();
            IEnumerator<List<BattleBuff>> itor = model.buffDic167.Values.GetEnumerator();
            while (itor.MoveNext())
            {
                List<BattleBuff> buffList = (List<BattleBuff>)itor.Current;
                // Enough buffs: unit i gets buffList[i] in order, and buffs past friendList.Count
                // are not handed out. E.g. 4 buffs and 2 units: the units get buffs 0 and 1.
                if (buffList.Count >= friendList.Count)
                {
                    int index = 0;
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        AbstractBattleUnit friend = (AbstractBattleUnit)friendList[i];
                        Impact333Item item333 = new Impact333Item();
                        item333.Target = friend;
                        // The list is created only once a unit is dealt a slot, so it stays null
                        // when nothing is dealt.
                        if (aniParam.BattleUnitAddBuffAnimParamList == null)
                        {
                            aniParam.BattleUnitAddBuffAnimParamList = new List<AnimParamBase>();
                        }
                        if (friend.isCanSkillBuff())
                        {
                            BattleBuff battleBuff = buffList[index];
                            // Resistance check: a flat debuff resist or Impact452's chance; if
                            // both fail, Impact95 can still let the unit avoid the buff. Only a
                            // buff that gets past all three is added and counted.
                            bool isResist = (BattleLogicUtils.isResistDebuff(friend, battleBuff)) || Impact452_ResistDebuffWithPossibility.getInstance().Execute(friend, model, battleBuff.getConf());

                            if (!isResist)
                            {
                                bool isAvoid = false;
                                Impact95.getInstance().Execute(-1, -1, false, -1, friend, battleBuff.getConf(), out isAvoid, model);
                                isResist = isAvoid;
                            }
                            if (!isResist)
                            {
                                friend.addBuff(battleBuff);
                                item333.Count = item333.Count + 1;
                                aniParam.BattleUnitAddBuffAnimParamList.Add(friend.MBattleUnitAddBuffAnimParam);
                            }
                        }
                        else
                        {
                            if (buffList[index].conf.buffType == (int)BuffType2.Buff ||
                                buffList[index].conf.buffType2 == (int)BuffType2.Debuff)
                            {
                                AnimParamBase banBuffDamageParam = Impact139_BanBuffDamage.getInstance().Execute(model, friend) as AnimParamBase;
                                if (banBuffDamageParam != null)
                                {
                                    aniParam.BattleUnitAddBuffAnimParamList.Add(banBuffDamageParam);
                                }
                            }
                        }
                        index++;
                        Item333List.Add(item333);
                    }
                    // Replaces the list with a copy of all units, dropping whatever earlier groups
                    // had recorded.
                    handledBattleUnitList = new List<AbstractBattleUnit>(friendList);
                }
                else
                {
                    // Pads the group with nulls to one slot per unit before the shuffle, so null
                    // slots mark units that get nothing. E.g. 1 buff and 3 units: [buff, null,
                    // null], after which one random unit gets the buff and the other two get no
                    // slot and no Impact333Item.
                    int len = friendList.Count - buffList.Count;
                    int index = 0;
                    while (index < len)
                    {
                        buffList.Add(null);
                        index++;
                    }
                    //打乱一次,均衡分配
                    List<BattleBuff> randomBuffs = CalculateManager.inst().randomize(model, model.rand, buffList);
                    index = 0;
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        AbstractBattleUnit friend = (AbstractBattleUnit)friendList[i];
                        Impact333Item item333 = new Impact333Item();
                        item333.Target = friend;
                        BattleBuff battleBuff = randomBuffs[index];
                        if (battleBuff != null)
                        {
                            if (aniParam.BattleUnitAddBuffAnimParamList == null)
                            {
                                aniParam.BattleUnitAddBuffAnimParamList = new List<AnimParamBase>();
                            }
                            if (friend.isCanSkillBuff())
                            {
                                bool isResist = (BattleLogicUtils.isResistDebuff(friend, battleBuff)) || Impact452_ResistDebuffWithPossibility.getInstance().Execute(friend, model, battleBuff.getConf());

                                if (!isResist)
                                {
                                    bool isAvoid = false;
                                    Impact95.getInstance().Execute(-1, -1, false, -1, friend, battleBuff.getConf(), out isAvoid, model);
                                    isResist = isAvoid;
                                }
                                if (!isResist)
                                {
                                    friend.addBuff(battleBuff);
                                    item333.Count = item333.Count + 1;
                                    aniParam.BattleUnitAddBuffAnimParamList.Add(friend.MBattleUnitAddBuffAnimParam);
                                }
                            }
                            else
                            {
                                if (buffList[index].conf.buffType == (int)BuffType2.Buff ||
                                    buffList[index].conf.buffType2 == (int)BuffType2.Debuff)
                                {
                                    AnimParamBase banBuffDamageParam = Impact139_BanBuffDamage.getInstance().Execute(model, friend) as AnimParamBase;
                                    if (banBuffDamageParam != null)
                                    {
                                        aniParam.BattleUnitAddBuffAnimParamList.Add(banBuffDamageParam);
                                    }
                                }
                            }
                            // A unit is recorded once even when several groups reach it.
                            if (!handledBattleUnitList.Contains(friend))
                            {
                                handledBattleUnitList.Add(friend);
                            }
                            Item333List.Add(item333);
                        }
                        index++;
                    }
                }
            }
            // Both model collections are emptied after the handout, so the next use of this impact
            // starts from nothing.
            model.buffDic167.Clear();
            model.enemyList.Clear();
            return handledBattleUnitList;
        }

        /// <summary>
        /// Called per hit target; isLast marks the final target, whose call strips and deals for
        /// all collected targets. On other calls Item333List stays empty.
        /// </summary>
        public Object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, bool isLast, BattleLogicModel model, out List<Impact333Item> Item333List)
        {
            _impact167AnimParam = new Impact167AnimParam()
            {
                ConfImpact = confImpact,
                IsLast = isLast
            };
            Impact167AnimParam aniParam = _impact167AnimParam;
            if ((elementPCount > -1 || isProtect) || elementReflectBuff > -1)
            {
                aniParam.IsImmune = true;
            }
            else
            {
                object impact95Result;
                // A debuff-immune target is marked immune, shows ImpactDeBuffAgainst's result, and
                // is not queued to receive buffs.
                if (ImpactDeBuffAgainst.getInstance().Execute(t, out impact95Result))
                {
                    aniParam.IsImmune = true;
                    if (impact95Result != null)
                    {
                        aniParam.sameTimeShow.Add(impact95Result);
                    }
                }
                else
                {
                    aniParam.IsImmune = false;
                    // Queued in the model so the final call can deal buffs to it.
                    model.enemyList.Add(t);
                }
            }
            List<AbstractBattleUnit> handledBattleUnitList = null;
            Item333List = new List<Impact333Item>();
            if (isLast)
            {
                // The final call strips debuffs even when every queued target was immune; with an
                // empty model.enemyList, AddBuffToFriend hands nothing out.
                LogicFun(1, false, t, confImpact, 0, null, model);

                List<Impact333Item> countList;
                handledBattleUnitList = AddBuffToFriend(model.enemyList, model, out countList);
                Item333List = countList;

                // With data3 set to 1, the total number of buffs actually added across all items
                // drives a heal.
                if (confImpact.data3 == 1 && countList != null)
                {
                    int transferCount = 0;
                    for (int i = 0; i < countList.Count; i++)
                    {
                        transferCount = transferCount + countList[i].Count;
                    }
                    object result = RecoverByTransferCount(t, confImpact, model, transferCount);
                    if (result != null)
                    {
                        aniParam.sameTimeShow.Add(result);
                    }
                }
            }
            // Only the final call fills EnemyList, with snapshots taken after the buffs were
            // added.
            aniParam.EnemyList = new List<BattleUnitSnapshot>();
            if (handledBattleUnitList != null)
            {
                for (int i = 0; i < handledBattleUnitList.Count; i++)
                {
                    aniParam.EnemyList.Add(BattleUnitSnapshot.Allocate(handledBattleUnitList[i]));
                }
            }
            aniParam.t = BattleUnitSnapshot.Allocate(t);
            return aniParam;
        }

        /// <summary>
        /// Heals every living unit of the same list LogicFun stripped by transferCount times data4,
        /// capped at data5. E.g. 3 transfers, data4 100 and data5 250 give 250 each. Returns null
        /// when nothing was transferred or no unit is alive.
        /// </summary>
        private object RecoverByTransferCount(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, int transferCount)
        {
            if (transferCount == 0)
            {
                return null;
            }
            List<AbstractBattleUnit> enemyList = null;
            if (t.isMonster())
            {
                enemyList = model.getAliveHerosHuman();
            }
            else
            {
                enemyList = model.getAliveEnemiesHuman();
            }
            if (enemyList == null || enemyList.Count == 0)
            {
                return null;
            }
            int value = transferCount * confImpact.data4;
            if (value > confImpact.data5)
            {
                value = confImpact.data5;
            }
            AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0; i < enemyList.Count; i++)
            {
                AbstractBattleUnit enemy = (AbstractBattleUnit)enemyList[i];
                object recoverAniobject = ImpactRecover.getInstance().Execute(enemy, value, confImpact, true);
                if (recoverAniobject != null)
                {
                    animParam4SameTimeShow.Add(recoverAniobject);
                }
            }
            return animParam4SameTimeShow;
        }

        public static Impact167 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact167();
            }
            return instance;
        }
    }
}
