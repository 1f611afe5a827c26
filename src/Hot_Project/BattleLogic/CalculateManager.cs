/*
 * Resolves what happens after gems are matched on a match-3 battle board. It collects the cleared
 * gems, including chain explosions started by level 2 and level 3 gems, into lists shared on
 * BattleGridsModel: checkSaveArr holds gems to clear, boomArr holds gems that already exploded,
 * and boomBoCiArr holds explosion waves. vanishAllResult turns those lists into vanish events and
 * moves each cleared gem to the top of its column. It then calls autoChecker, which either runs
 * vanishAllResult again for a cascade or calls checkDie2 to reshuffle a board with no legal move;
 * checkDie2's callback re-enters autoChecker. Item entry points change the board, run autoChecker
 * without its event, and keep the resulting animation params in public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class CalculateManager : ManagerBase<CalculateManager>
    {
        /// <summary>
        /// Set at the end of every autoChecker path from AddAnimParamManager's current queue; the
        /// item methods below copy it into their own param right after calling autoChecker.
        /// </summary>
        public AutoCheckAnimParam rootAutoParam;
        /// <summary>
        /// Non-null only after checkDie2 shuffled a dead board; vanishAllResult and autoChecker
        /// each move it into their own param and then reset it to null, so one shuffle is reported
        /// once.
        /// </summary>
        public CheckDie2AnimParam checkDie2Param;
        /// <summary>
        /// Holds the swap lists and the follow-up auto-check param from the last resetMatch3 call.
        /// </summary>
        public BattleItemResetMatch3AnimParam resetMatch3Param;
        /// <summary>
        /// Holds the last RandomMatchItemColor result: the new type, the recoloured gems and the
        /// auto-check param.
        /// </summary>
        public BattleRandomMatchItemColorAnimParam randomMatchItemColorParam;
        /// <summary>
        /// Same as randomMatchItemColorParam, but filled by RandomMatchItemColorByLevelSkill.
        /// </summary>
        public BattleRandomMatchItemColorAnimParam randomMatchItemColorParam4LevelSkill;

        /// <summary>
        /// 清理完所有棋子之后执行
        /// </summary>
        /// <param name="model"></param>
        /// <param name="firstCrossList"></param>
        /// <param name="secondCrossList"></param>
        /// <param name="immediate"></param>
        public void checkCell2(BattleGridsModel model, List<BattleGridItem> firstCrossList, List<BattleGridItem> secondCrossList,bool immediate)
        {
            Logger.Log("CalculateManager.checkCell2");
            // With immediate set, the shared lists are reset first; without it, the gems found
            // here are added on top of whatever earlier calls left in the model.
            if (immediate)
            {
                model.boomArr.Clear();
                model.boomBoCiArr.Clear();
                model.checkSaveArr.Clear();
            }
            // A line only counts when it holds three or more gems, so null or shorter lists are
            // ignored.
            if (firstCrossList != null && firstCrossList.Count >= 3)
            {
                checkItem(model,firstCrossList);
            }
            if (secondCrossList != null && secondCrossList.Count >= 3)
            {
                checkItem(model, secondCrossList);
            }
            // Only the immediate path sorts and clears the gems now; otherwise they stay in
            // checkSaveArr for a later pass.
            if (immediate)
            {
                //模拟自动检查的操作
                model.checkSaveArr.Sort(sortCheckArr);
                this.vanishAllResult(model);
            }
         }

        /// <summary>
        /// Orders gems by row, then by column, both ascending. For example, (x=3,y=0) comes before
        /// (x=1,y=2), and (x=1,y=2) comes before (x=3,y=2); equal positions return 0.
        /// </summary>
        public int sortCheckArr(BattleGridItem a, BattleGridItem b)
        {
            if (a.orderY > b.orderY)
            {
                return 1;
            }
            if (a.orderY < b.orderY)
            {
                return -1;
            }
            else
            {
                if (a.orderX > b.orderX)
                {
                    return 1;
                }
                if (a.orderX < b.orderX)
                {
                    return -1;
                }
            }
            return 0;
        }

        private void checkItem(BattleGridsModel model,List<BattleGridItem> list)
        {
            // Tracks whether this line added at least one gem that was not already recorded. A
            // line made entirely of gems recorded by an earlier line therefore does not raise
            // comboNum.
            bool hasLevelUp = false;
            foreach (BattleGridItem element in list)
            {
                if (!model.checkSaveArr.Contains(element))
                {
                    hasLevelUp = true;
                }               
                saveCheck(model, element);
                // fun returns the gem itself when it exploded. It goes in at index 0 as a one-gem
                // wave, ahead of the chain waves that fun appended at the end.
                BattleGridItem res = fun(model, element);
                if (res != null)
                {
                    model.boomBoCiArr.Insert(0, new List<BattleGridItem> { res });
                }
            }
            if (hasLevelUp)
            {
                // comboNum counts successive clear passes within one move. The MaxCombo growth
                // only fires from the second pass on, with the current count, for example 2, then
                // 3.
                model.comboNum++;
                BattleLogicModel logicModel = model.logicModel;
                if(logicModel != null && model.comboNum > 1)
                {
                    var heroList = logicModel.getAliveHerosHuman();
                    for(int i = 0; i < heroList.Count; i++)
                    {
                        var hero = heroList[i];
                        Impact518_GrowthMechanism.getInstance().Execute(hero, Impact518_GrowthType.MaxCombo, model.comboNum);
                    }
                }
            }
        }


        /// <summary>
        /// Records a gem for clearing at most once; null is ignored.
        /// </summary>
        private void saveCheck(BattleGridsModel model, BattleGridItem value)
        {
            if (value == null)
            {
                return;
            }
            if (!model.checkSaveArr.Contains(value))
            {
                model.checkSaveArr.Add(value);
            }
        }

        /// <summary>
        /// Fires a gem's explosion and follows the chain depth-first. Gems with isRealChange false
        /// and isOldSpicelChange 0 are skipped. Newly hit gems are recorded, and the hit gems that
        /// are themselves still special form one wave, each of which is then exploded in turn.
        /// Returns the gem when specialCheck produced a list, even an empty one, otherwise null.
        /// </summary>
        private BattleGridItem fun(BattleGridsModel model, BattleGridItem element)
        {
            if (!element.isRealChange && element.isOldSpicelChange == 0)
            {
                return null;
            }
            List<BattleGridItem> list = new List<BattleGridItem>();
            List<BattleGridItem> special = specialCheck(model, element);
            if (special != null)
            {
                for (int i = 0; i < special.Count; i++)
                {
                    BattleGridItem hitItem = special[i];
                    // Hits already in checkSaveArr are skipped, which, together with boomArr in
                    // specialCheck, keeps the recursion from revisiting gems.
                    if (!model.checkSaveArr.Contains(hitItem))
                    {
                        saveCheck(model, hitItem);
                        if (isSpecialItem(model, hitItem) && !list.Contains(hitItem))
                        {
                            list.Add(hitItem);
                        }
                    }
                }
                // An empty wave is not stored, so boomBoCiArr only holds waves that chain further.
                if (list.Count != 0)
                {
                    model.boomBoCiArr.Add(list);
                }
                for (int i = 0; i < list.Count; ++i)
                {
                    BattleGridItem item = list[i];
                    // The recursive call's return value is ignored; any wave it produces has
                    // already been appended inside that call.
                    fun(model, item);
                }
                return element;
            }
            return null;
        }

        /// <summary>
        /// Uses the same effective level as specialCheck: level when isRealChange is true,
        /// otherwise isOldSpicelChange. A gem that has already exploded counts as level 1, so a
        /// level 3 gem is special before it goes off and not special afterwards.
        /// </summary>
        private bool isSpecialItem(BattleGridsModel model, BattleGridItem element)
        {
            int level = element.level;
            if (!element.isRealChange)
            {
                level = element.isOldSpicelChange;
            }
            if (model.boomArr.Contains(element))
            {
                level = 1;
            }
            return level > 1;
        }

        /// <summary>
        /// Level 2 returns the area from pBoom around the gem. Level 3 returns pDestroyType for the
        /// gem's type and keeps that list in superBoomedList. The gem enters boomArr before its
        /// area is returned, so it explodes at most once until the lists are reset; other levels,
        /// or a repeat, return null.
        /// </summary>
        private List<BattleGridItem> specialCheck(BattleGridsModel model, BattleGridItem element)
        {
            int level = element.level;
            if (!element.isRealChange)
            {
                level = element.isOldSpicelChange;
            }
            if (level == 2)
            {
                if (!model.boomArr.Contains(element))
                {
                    model.boomArr.Add(element);
                    return model.pBoom(element.orderX, element.orderY);
                }
            }
            else if (level == 3)
            {
                if (!model.boomArr.Contains(element))
                {
                    model.boomArr.Add(element);
                    List<BattleGridItem> result = model.pDestroyType(element.type, element.orderX, element.orderY);
                    element.superBoomedList = result;
                    return result;
                }
            }
            return null;
        }

        private void vanishAllResult(BattleGridsModel model)
        {
            Logger.Log("CalculateManager.vanishAllResult");
            Logger.Log("Before vanish map:" + model.ToString());
            // Sorting again puts the event and move order in row-then-column order, whichever path
            // filled the list.
            model.checkSaveArr.Sort(sortCheckArr);            
            bool isFinish = model.logicModel.isBattleEndQuickly();
            if (isFinish)
            {
                BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
                return;
            }
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_Begin());
            // With nothing to clear, the listener gets Begin followed by EntryEnd and no vanish
            // data.
            if (model.checkSaveArr.Count <= 0)
            {
                BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_EntryEnd());
                return;
            }
            if (model.boomBoCiArr.Count > 0)
            {
                BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_Boom(model.boomBoCiArr));
            }
            // Groups the cleared gems by column (orderX) so each column's fall can be built once
            // below.
            Dictionary<int, BattleGridItemTeam> map = new Dictionary<int, BattleGridItemTeam>();
            model.specialList.Clear();
            List<BattleSolderGrid> sendList = new List<BattleSolderGrid>();
            bool needClearSpecialGemPower = false;
            List<PumpkinBombExplodeAnimParam> pumpkinClearList = new List<PumpkinBombExplodeAnimParam>();
            List<SpecialGemPlayAnimParam> specialGemPlayAnimParamList = new List<SpecialGemPlayAnimParam>();
            List<AnimParam4Buffs> enhanceDragonGemClearList = new List<AnimParam4Buffs>();
            List<int> dragonGemList = new List<int>();
            List< int> resonanceGemList = new List< int>();
            List<AnimParamBase> triggerDreamCell = new List<AnimParamBase>();
            AnimParam4SameTimeShow sameTimeShowAnimParam = new AnimParam4SameTimeShow();
            List<BattleAlllianceSkillDoEffectAnimParam> skillEffectList = new List<BattleAlllianceSkillDoEffectAnimParam>();
            // TriggerDaftnessSkill is called once per distinct gem type in this clear. For
            // example, three red and two blue gems give at most two calls, one per colour.
            List<int> typeList = new List<int>();
            for (int i = 0; i < model.checkSaveArr.Count; i++)
            {
                BattleGridItem element = model.checkSaveArr[i];
                if (!typeList.Contains(element.type))
                {
                    typeList.Add(element.type);
                    var skill = element.TriggerDaftnessSkill();
                    if (skill != null)
                    {
                        sameTimeShowAnimParam.Add(skill);
                    }
                }

                // Each special gem reports the clear to the logic model; the power reset is
                // flagged once the model says a special cell has been cleared.
                if(element.isSpecialGem())
                {
                    model.logicModel.OnClearSpecialGem();
                    if (model.logicModel.hasClearedSpecialCell)
                    {
                        needClearSpecialGemPower = true;
                    }
                }

                if (element.isPumpkin())
                {
                    var pumpkinParam = element.pumpkinBombExplode(1);
                    if (pumpkinParam != null)
                        pumpkinClearList.Add(pumpkinParam as PumpkinBombExplodeAnimParam);
                }

                if (element.isSpecialGem())
                {
                    var specialGemParam = element.specialGemExplode(1);
                    if (specialGemParam != null)
                        specialGemPlayAnimParamList.Add(specialGemParam as SpecialGemPlayAnimParam);
                }
                
                if (element.IsDreamCell())
                {
                    var param = element.TriggerDreamCell() as AnimParamBase;
                    if(param != null)
                        triggerDreamCell.Add(param);
                }
                if (element.isDragonGem())
                {
                    var enhanceClear = element.clearEhanceDragonGem();
                    if (enhanceClear != null)
                        enhanceDragonGemClearList.Add(enhanceClear as AnimParam4Buffs);
                    // Dragon and resonance gems are reported to the event by unitId, not by
                    // position.
                    dragonGemList.Add(element.unitId);
                }
                if (element.isResonanceGem())
                {
                    resonanceGemList.Add(element.unitId);
                }
                // Each BattleSolderGrid is built here, before the loop below changes the gem's
                // state and position.
                sendList.Add(new BattleSolderGrid(element));
            }

            Dictionary<BattleSolderGrid, bool> sendListTmp = new Dictionary<BattleSolderGrid, bool>();
            HashSet<BattleGridItem> changeList = new HashSet<BattleGridItem>();
            // Reads isRealChange at each sent position before the second loop sets it to true, so
            // the event still sees the value from before the clear.
            for (int i = 0; i < sendList.Count; i++)
            {
                var send = sendList[i];
                sendListTmp[send] = model.getItem(send.orderX, send.orderY).isRealChange;
            }

            if(model.logicModel != null)
            {
                // Views of both growth types are added to the same simultaneous-show param as the
                // skill effects above.
                var heroList = model.logicModel.getAliveHerosHuman();
                for (int i = 0; i < heroList.Count; i++)
                {
                    var hero = heroList[i];
                    var maxCombo = Impact518_GrowthMechanism.getInstance().ExecuteView(hero, Impact518_GrowthType.MaxCombo);
                    if(maxCombo != null)
                    {
                        sameTimeShowAnimParam.Add(maxCombo);
                    }
                    var addCombo = Impact518_GrowthMechanism.getInstance().ExecuteView(hero, Impact518_GrowthType.AddCombo);
                    if (addCombo != null)
                    {
                        sameTimeShowAnimParam.Add(addCombo);
                    }
                }
            }

            for (int i = 0; i < model.checkSaveArr.Count; i++)
            {
                BattleGridItem element = model.checkSaveArr[i];
                // Resets the per-clear state of the gem: the checked flag, any enhancement and its
                // gem data.
                element.hasChecked = false;
                element.cancelEnhance();
                element.clearGemData();
                BattleGridItemTeam team = null;
                if (map.TryGetValue(element.orderX, out team))
                {
                    team.addItem(element);
                }
                else
                {
                    team = new BattleGridItemTeam();
                    team.addItem(element);
                    map.Add(element.orderX, team);
                }
                // A gem with isRealChange false stays in its cell. It is marked as changed, its
                // isOldSpicelChange is reset, and it goes into specialList, which comboControl
                // uses to leave it alone.
                if (!element.isRealChange)
                {
                    changeList.Add(element);
                    element.isRealChange = true;
                    element.isOldSpicelChange = 0;
                    model.specialList.Add(element);
                }
                else
                {
                    // Any other cleared gem is reused as a new gem at the top of its column, and
                    // the gems above its old row each drop by one. With YLEN 9 and the gem at y=4,
                    // the gem goes to y=8 and the gems at 8, 7, 6 and 5 move to 7, 6, 5 and 4.
                    List<BattleGridItem> moveToLastList = new List<BattleGridItem>();
                    int preOrderY = element.orderY;
                    element.orderY = BattleGridsModel.YLEN - 1;
                    element.refreshBit(Hot_Project.BattleLogic.BattleRandomType.MOVE_TO_LAST, new object[] {element.orderX, element.orderY});
                    if (model.forceColor != null)
                    {
                        model.forceColor.forceChangeColor(element);
                    }
                    // In the local guide battle the new gem's type comes from GetRoundType instead
                    // of the forced or random colour.
                    if (model.logicModel.initInfo.isLocalGuideBattle)
                    {
                        element.type = model.GetRoundType(element.orderX, Hot_Project.BattleLogic.BattleRandomType.MOVE_TO_LAST, new object[] { element.orderX, element.orderY });
                    }
                    moveToLastList.Add(element);
                    // Every shifted gem is gathered before any saveItem call, so getItem still
                    // reads the old layout while the orderY values are being rewritten.
                    for (int j = BattleGridsModel.YLEN - 1; j > preOrderY; j--)
                    {
                        BattleGridItem iter = model.getItem(element.orderX, j);
                        iter.orderY = j - 1;
                        moveToLastList.Add(iter);
                    }
                    for (int j = 0; j < moveToLastList.Count; j++)
                    {
                        BattleGridItem iter = moveToLastList[j];
                        model.saveItem(iter);
                    }
                }
            }
            // Collects every cell from each column team's minY up to the top row. If any of these
            // cells already lies on a cross path of three or more, the board will cascade
            // (isCombo).
            List<BattleGridItem> allMoveList = new List<BattleGridItem>();
            bool isCombo = false;
            foreach (BattleGridItemTeam team in map.Values)
            {
                int minY = team.minY;
                int orderX = team.items[0].orderX;
                for (int j = minY; j < BattleGridsModel.YLEN; j++)
                {
                    BattleGridItem iter = model.getItem(orderX, j);
                    allMoveList.Add(iter);
                    if (iter.GetCrossPathList().Count >= 3)
                    {
                        isCombo = true;
                    }
                }

            }
            VanishItemVanishSubEvent createSubEvent = new VanishItemVanishSubEvent();
            createSubEvent.SetNeedClearSpecialGemPower(needClearSpecialGemPower);
            createSubEvent.SetPumpkinBoomList(pumpkinClearList);
            createSubEvent.triggerDreamCell = triggerDreamCell;
            createSubEvent.SetEhanceDragonGemClearList(enhanceDragonGemClearList);
            createSubEvent.SetDragonGemList(dragonGemList);
            createSubEvent.SetResonanceGemList(resonanceGemList);
            createSubEvent.SetSendList(sendList, sendListTmp);
            createSubEvent.SetMoveMap(allMoveList, changeList);
            createSubEvent.SetSpecialGemList(specialGemPlayAnimParamList);
            createSubEvent.SetSameTimeShowAnimParam(sameTimeShowAnimParam);
            createSubEvent.SetSkillEffectList(skillEffectList);

            bool hasChangeMap = false;
            if (isFinish)
            {
                isCombo = false;
            }
            else
            {
                // When no natural cascade exists, comboControl may still produce one. If it does
                // not, checkDie2 reshuffles a dead board, and the quick check decides whether the
                // shuffled board itself continues the chain.
                isCombo = comboControl(model, isCombo);
                if (!isCombo)
                {
                    hasChangeMap = this.checkDie2(model);
                    if (hasChangeMap)
                    {
                        isCombo = this.checkComboRulerQuickly(model.cellArr);
                    }
                    if(model.logicModel != null)
                    {
                        var heroList = model.logicModel.getAliveHerosHuman();
                        for (int i = 0; i < heroList.Count; i++)
                        {
                            var hero = heroList[i];
                            // Once the chain ends, AddCombo growth is applied with one less than
                            // the pass count; a single pass gives nothing.
                            if(model.comboNum > 1)
                            {
                                Impact518_GrowthMechanism.getInstance().Execute(hero, Impact518_GrowthType.AddCombo, model.comboNum - 1);
                            }
                            var addCombo = Impact518_GrowthMechanism.getInstance().ExecuteView(hero, Impact518_GrowthType.AddCombo);
                            if (addCombo != null)
                            {
                                sameTimeShowAnimParam.Add(addCombo);
                            }
                        }
                    }
                }
                // The dragon gem level skill gathers combos from the second pass on. When it
                // reports its maximum, a level 1 copy of that skill is triggered, and the combo
                // cache is cleared when the chain ends.
                if(model.logicModel.dragonGemLevelSkillData != null && model.logicModel.dragonGemLevelSkillData.SkillId > 0 && model.comboNum > 1)
                {
                    var comboEffect = model.logicModel.dragonGemLevelSkillData.AddCombo(model.comboNum-1);
                    if (comboEffect != null)
                        sameTimeShowAnimParam.Add(comboEffect);
                    if(model.logicModel.dragonGemLevelSkillData.IsComboMax())
                    {
                        DragonGemSkillData data = new DragonGemSkillData();
                        data.skillId = model.logicModel.dragonGemLevelSkillData.SkillId;
                        data.level = 1;
                        data.Trigger(model.logicModel);
                        if (data.doEffectParam != null)
                            skillEffectList.Add(data.doEffectParam);
                    }
                    if (!isCombo)
                        model.logicModel.dragonGemLevelSkillData.ClearComboCache();
                }
            }

            if (!hasChangeMap)
            {
                createSubEvent.SetMoveMap(allMoveList, changeList);                
            }
            // A fresh match-3 result param is created on BattleLogicManager and shared with the
            // event, so match3Result below fills the object that the event carries.
            ManagerBase<BattleLogicManager>.inst().match3ResultParam = new BMMatch3ResultAnimParam();
            createSubEvent.BMMatch3ResultAnimaParam = ManagerBase<BattleLogicManager>.inst().match3ResultParam;
            // The shuffle param is handed to this event and reset, so the next pass does not
            // report it again.
            createSubEvent.refreshMapParam = checkDie2Param;
            checkDie2Param = null;
            createSubEvent.isComoboNext = isCombo;
            createSubEvent.comboNum = model.comboNum;
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_ItemVanish(createSubEvent));
            // 检查英雄技能是否满足
            ManagerBase<BattleLogicManager>.inst().match3Result(isCombo, sendList, model.comboNum, model.logicModel);
            // Cleared only after match3Result has read sendList, ready for the gems that
            // autoChecker finds next.
            model.checkSaveArr.Clear();
            isFinish = model.logicModel.isBattleEndQuickly();
            if (isFinish)
            {
                BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
                return;
            }


            // Sorted by descending row, then descending column; autoChecker walks the list from
            // its end, so rules are checked from the lowest row and the lowest column upward.
            allMoveList.Sort(sortMoveList);
            // autoChecker can call vanishAllResult again, so the End events of nested cascade
            // passes are sent before this pass's own End.
            autoChecker(model, allMoveList);
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
        }

        private int sortMoveList(BattleGridItem a, BattleGridItem b)
        {
            if (a.orderY > b.orderY)
            {
                return -1;
            }
            if (a.orderY < b.orderY)
            {
                return 1;
            }
            if (a.orderX > b.orderX)
            {
                return -1;
            }
            if (a.orderX < b.orderX)
            {
                return 1;
            }
            return 0;
        }

        private bool comboControl(BattleGridsModel gridModel, bool isCombo)
        {
            // A natural cascade spends one unit of the comboTotalNum budget.
            if (isCombo)
            {
                gridModel.comboTotalNum--;
                return true;
            }
            // Three more forced combos are granted only when the budget is spent, every enemy is
            // dead and no move is left.
            if (gridModel.comboTotalNum <= 0 && gridModel.logicModel.isAllEnemiesDead() && !this.hasMoreMove(gridModel))
            {
                gridModel.comboTotalNum += 3;
            }
            BattleGridItemType[] arrDict = new BattleGridItemType[] { BattleGridItemType.type1, BattleGridItemType.type2,
                BattleGridItemType.type3, BattleGridItemType.type4, BattleGridItemType.type5, };
            // Forcing is tried when budget remains or when the random roll in isComboNext passes.
            // maxNum is how many counted matches to create; for example, with maxNum 2, the first
            // two gems that find a type with a path of 3 to 5 bring curNum to 0 and end the loop.
            if (gridModel.comboTotalNum > 0 || isComboNext(gridModel))
            {
                int maxNum = getRandomMatchIndex(gridModel);
                int curNum = maxNum;
                for (int i = 0; i < gridModel.checkSaveArr.Count; ++i)
                {
                    var gridItem = gridModel.checkSaveArr[i];
                    for (int j = 0; j < arrDict.Length; ++j)
                    {
                        var v = arrDict[j];
                        int specTypeNum = gridItem.GetCrossPathList((int)v).Count;
                        // The first listed type with a cross path of 2 to 5 gems is applied to
                        // this gem, and gems in specialList are skipped. A path of only 2 still
                        // refreshes the gem but is not counted toward curNum.
                        if (specTypeNum >= 2 && specTypeNum < 6 && !gridModel.specialList.Contains(gridItem))
                        {
                            gridItem.refreshBitNoPos((int)v);
                            if (specTypeNum < 3)
                            {
                                break;
                            }
                            curNum--;
                            break;
                        }
                    }
                    if (curNum <= 0)
                    {
                        break;
                    }
                }
                // The budget is spent, and a forced cascade reported, only if at least one counted
                // match was made.
                if (curNum < maxNum)
                {
                    gridModel.comboTotalNum--;
                    return true;
                }
            }
            return false;
        }

        public void autoChecker(BattleGridsModel model, List<BattleGridItem> moveList, bool sendEvent = true)
        {
            Logger.Log("CalculateManager.autoChecker");
            // Opens a child AutoCheckAnimParam in AddAnimParamManager. Every exit below reads
            // CurQueue into rootAutoParam and then steps back to the parent.
            AutoCheckAnimParam param = new AutoCheckAnimParam();
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(param, InFunPos.SetChild);
            model.boomArr.Clear();
            model.boomBoCiArr.Clear();
            model.checkSaveArr.Clear();
            // A pending shuffle callback from checkDie2 takes priority. It runs autoChecker again
            // on the whole board, and this call only closes its own level.
            if (model.checkDieCallBack != null)
            {
                this.doCheckDieCallBack(model);
                rootAutoParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as AutoCheckAnimParam;
                HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
                HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
                return;
            }
            bool hasChangeMap = false;
            // The loop does not stop at the first match, so every gem in moveList runs
            // RulerChecker; hasChangeMap only keeps whether any of them reported one.
            for (int i = moveList.Count - 1; i >= 0; i--)
            {
                bool hasCheck = moveList[i].RulerChecker();
                if (!hasChangeMap)
                {
                    hasChangeMap = hasCheck;
                }
            }
            if (!hasChangeMap)
            {
                hasChangeMap = checkDie2(model, sendEvent);
                param.checkDie2AnimParam = checkDie2Param;
                checkDie2Param = null;
                // No match and no shuffle ends the chain: comboNum and waveNum go back to zero,
                // and the item-use flags are cleared if both were still set.
                if (!hasChangeMap)
                {
                    model.comboNum = 0;
                    model.waveNum = 0;
                    if (model.logicModel.isUseMatchItem && model.logicModel.isFirstMatchAfterUse)
                    {
                        model.logicModel.isUseMatchItem = false;
                        model.logicModel.isFirstMatchAfterUse = false;
                    }
                }
                else
                {                    
                    Logger.Log("autoChecker 卡死了刷新棋盘");
                    // The board was reshuffled, so the callback runs right away to look for
                    // matches on the new layout.
                    doCheckDieCallBack(model);
                }
                rootAutoParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as AutoCheckAnimParam;
                HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
                HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
                return;
            }
            // A match was found, so this is no longer the first match after using an item.
            model.logicModel.isFirstMatchAfterUse = false;
            Logger.Log("CalculateManager.autoChecker  vanishAllResult");
            rootAutoParam = HotSingleton<AddAnimParamManager>.Instance.CurQueue as AutoCheckAnimParam;
            HotSingleton<AddAnimParamManager>.Instance.AddAnimParam(null, InFunPos.BackParent);
            HotSingleton<AddAnimParamManager>.Instance.ClearOnBackRoot();
            // Item entry points pass false and attach rootAutoParam to their own params instead of
            // sending it here.
            if (sendEvent)
            {
                BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_AutoCheck(new VanishAutoCheckEvent { param = rootAutoParam }));
            }
            this.vanishAllResult(model);
        }

        /// <summary>
        /// Returns false, leaving checkDie2Param null, whenever any move still exists. Otherwise it
        /// draws 17 distinct cell indices and shuffles the remaining cells. Picked cell i is
        /// swapped with shuffled cell tmp[i] through spanItemNoRefresh. The follow-up check is only
        /// stored as checkDieCallBack for autoChecker to run.
        /// </summary>
        public bool checkDie2(BattleGridsModel model, bool sendEvent = true)
        {
            checkDie2Param = null;
            model.checkDieCallBack = null;
            if (this.hasMoreMove(model))
            {
                return false;
            }
            checkDie2Param = new CheckDie2AnimParam();
            Logger.Log("Before checkDie2 map:" + model.ToString());

            List<BattleGridItem> preList = new List<BattleGridItem>();
            List<BattleGridItem> tmp = new List<BattleGridItem>();
            List<int> tmpIndex = new List<int>();
            for (int i = 0; i < 17; i++)
            {
                int fun = model.getRandom().nextInt(model.logicModel, model.cellArr.Count - 1, BattleRandomType.CHECK_DIE2, i);
                // Collisions are redrawn with the CHECK_DIE2_CONTAIN tag and the clashing value,
                // so this loop only ends if nextInt can yield 17 different indices.
                while (tmpIndex.Contains(fun))
                {
                    fun = model.getRandom().nextInt(model.logicModel, model.cellArr.Count - 1, BattleRandomType.CHECK_DIE2_CONTAIN, i, fun);
                }
                tmpIndex.Add(fun);
            }
            for (int i = 0; i < model.cellArr.Count; i++)
            {
                if (tmpIndex.Contains(i))
                {
                    preList.Add(model.cellArr[i]);
                }
                else
                {
                    tmp.Add(model.cellArr[i]);
                }
            }
            tmp = this.randomize(model.logicModel, model.getRandom(), tmp);
            for (int i = 0; i < preList.Count; i++)
            {
                model.spanItemNoRefresh(preList[i], tmp[i]);
            }

            // The swap lists are recorded after the swap here; resetMatch3 records them before its
            // swap.
            checkDie2Param.SetLastList(tmp, checkDie2Param.lastList);
            checkDie2Param.SetPreList(preList, checkDie2Param.preList);

            //将消除检查的过程传过去 并且进行执行
            model.checkDieCallBack = () =>
            {
                    autoChecker(model, model.cellArr, sendEvent);
            };
            Logger.Log("After checkDie2 map:" + model.ToString());
            return true;
        }

        /// <summary>
        /// The callback is cleared before it is invoked, so it never runs twice, and a new callback
        /// set during the nested autoChecker is not wiped afterwards.
        /// </summary>
        public void doCheckDieCallBack(BattleGridsModel model)
        {
            if (model.checkDieCallBack != null)
            {
                var action = model.checkDieCallBack;
                model.checkDieCallBack = null;
                action();
            }
        }

        /// <summary>
        /// Stops at the first gem whose RulerCheckerQuickly reports a match and returns true; it
        /// returns false if none does.
        /// </summary>
        private bool checkComboRulerQuickly(List<BattleGridItem> moveList)
        {
            bool hasChangeMap = false;
            for (int i = moveList.Count - 1; i >= 0; i--)
            {
                bool hasCheck = moveList[i].RulerCheckerQuickly();
                if (!hasChangeMap & hasCheck)
                {
                    hasChangeMap = true;
                    break;
                }
            }
            return hasChangeMap;
        }

        private bool isComboNext(BattleGridsModel gridsModel)
        {
            // The local guide battle never gets a random forced combo.
            if(gridsModel.logicModel.initInfo.isLocalGuideBattle)
            {
                return false;
            }
            var comboNum = gridsModel.comboNum;
            // The rate depends on the current pass count and the battle type. With no combo entry
            // for this count the roll is skipped and the result is false; with a rate of 250,
            // rolls up to 250 out of 1000 succeed.
            HotConfCombos comboConf = HotConfCombos.Get(comboNum);
            if (comboConf != null)
            {
                var battleType = gridsModel.logicModel.getBattleTypeEnum();
                var randValue = gridsModel.getRandom().nextInt(gridsModel.logicModel, 1000, Hot_Project.BattleLogic.BattleRandomType.RANDOM_COMBO);
                var rate = Utils.GetRate(comboConf, battleType);
                if (randValue <= rate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 随机匹配数量
        /// </summary>
        /// <returns></returns>
        private int getRandomMatchIndex(BattleGridsModel model)
        {
            // Weighted pick over matchControlNumList, returning 1 to Length. With weights
            // [50,30,20] and a roll of 65: 65 is not below 50, so the roll becomes 15; 15 is below
            // 30, so idx is 1 and the method returns 2. A roll beyond every weight falls back to
            // 1.
            var totalHitRate = model.totalMatchControl;
            var curVal = model.getRandom().nextInt(model.logicModel, totalHitRate, Hot_Project.BattleLogic.BattleRandomType.RANDOM_COMBO_MATCH);

            var idx = -1;
            var matchControlNumList = model.matchControlNumList;
            for (int i = 0; i < matchControlNumList.Length; i++)
            {
                var v = matchControlNumList[i];
                if (curVal < v)
                {
                    idx = i;
                    break;
                }
                else
                {
                    curVal -= v;
                }
            }
            if (idx == -1)
            {
                idx = 0;
            }
            return idx + 1;
        }

        public bool hasMoreMove(BattleGridsModel model)
        {
            // Returns true at the first cell where some neighbouring swap would make a line of
            // three; this is the dead-board test for checkDie2 and comboControl.
            for (int i = 0; i < BattleGridsModel.XLEN; i++)
            {
                for (int j = 0; j < BattleGridsModel.YLEN; j++)
                {
                    BattleGridItem obj = model.getItem(i, j);
                    if (obj != null)
                    {
                        BattleGridItem result = this.moveChecker(i, j, obj, model);
                        if (result != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public BattleGridItem moveChecker(int x, int y, BattleGridItem obj, BattleGridsModel model)
        {            
            // For each occupied neighbour, adds the lengths that GetAxisY and GetAxisX return for
            // obj's type at that neighbour's position, plus 1 for obj itself. For example, 2
            // vertical and 0 horizontal gives 3, which returns the neighbour.
            List<EPoint> xyArr = this.getListPos(model, x, y);
            for (int k = 0; k < xyArr.Count; k++)
            {
                EPoint pos = xyArr[k];
                BattleGridItem targetItem = model.getItem(pos.x, pos.y);
                List<BattleGridItem> axisYList = obj.GetAxisY(pos.x, pos.y, obj.type, false);
                List<BattleGridItem> axisXList = obj.GetAxisX(pos.x, pos.y, obj.type, false);
                if (axisYList.Count + axisXList.Count + 1 >= 3)
                {
                    return targetItem;
                }
            }
            return null;
        }

        public List<EPoint> getListPos(BattleGridsModel model, int x, int y)
        {
            // Neighbours are listed in the order up, down, right, left, within literal bounds of 9
            // rows and 7 columns, and empty cells are skipped; for example, corner (0,0) yields
            // (0,1) and (1,0).
            List<EPoint> dict = new List<EPoint>();
            if (y + 1 < 9 && model.getItem(x, y + 1) != null)
            {
                dict.Add(new EPoint(x, y + 1));
            }
            if (y - 1 >= 0 && model.getItem(x, y - 1) != null)
            {
                dict.Add(new EPoint(x, y - 1));
            }
            if (x + 1 < 7 && model.getItem(x + 1, y) != null)
            {
                dict.Add(new EPoint(x + 1, y));
            }
            if (x - 1 >= 0 && model.getItem(x - 1, y) != null)
            {
                dict.Add(new EPoint(x - 1, y));
            }
            return dict;
        }
                
        public List<T> randomize<T>(BattleLogicModel model,BattleRandom rand,List<T> arr)
        {//use fisher-yates shuffle
            // Shuffles in place and returns the same list. Each step draws from the currentIndex
            // values still unfixed and swaps the draw into the last unfixed slot; for a list of 3
            // the bounds are 3, 2 and 1.
            int currentIndex = arr.Count;
            int randomIndex = 0;
            while (currentIndex > 0)
            {
                int lastIndex = currentIndex - 1;
                randomIndex = rand.nextInt(model, currentIndex, BattleRandomType.RANDOMIZE, lastIndex, arr.Count);
                currentIndex--;
                if (lastIndex != randomIndex)
                {
                    T tmp = arr[lastIndex];
                    arr[lastIndex] = arr[randomIndex];
                    arr[randomIndex] = tmp;
                }
            }
            return arr;
        }

        public void checkCell3_click(BattleGridsModel model, BattleGridItem tmp)
        {
            // Starts a fresh pass from a single gem. fun only records gems hit by that gem's
            // explosion, so a gem that does not explode leaves checkSaveArr empty and the vanish
            // sends only Begin and EntryEnd.
            model.checkSaveArr.Clear();
            model.boomArr.Clear();
            model.boomBoCiArr.Clear();
            BattleGridItem result = this.fun(model, tmp);
            if (result != null)
            {
                model.boomBoCiArr.Insert(0, new List<BattleGridItem> { result });
            }

            if (model.checkSaveArr.Count > 0)
            {
                model.comboNum++;
                BattleLogicModel logicModel = model.logicModel;
                if (logicModel != null && model.comboNum > 1)
                {
                    var heroList = logicModel.getAliveHerosHuman();
                    for (int i = 0; i < heroList.Count; i++)
                    {
                        var hero = heroList[i];
                        Impact518_GrowthMechanism.getInstance().Execute(hero, Impact518_GrowthType.MaxCombo, model.comboNum);
                    }
                }
            }
            model.checkSaveArr.Sort(sortCheckArr);
            vanishAllResult(model);
        }
        
        public void resetMatch3(BattleLogicModel model, BattleGridsModel sys)
        {
            // Uses the same 17-cell pick and shuffle as checkDie2, but with model.rand and without
            // first checking for a dead board. It sets both item-use flags, so the next auto-check
            // that finds no match clears them.
            this.resetMatch3Param = new BattleItemResetMatch3AnimParam();
            var param = resetMatch3Param;
            param.preList = new List<int>();
            param.lastList = new List<int>(); 
            model.isUseMatchItem = true;
            model.isFirstMatchAfterUse = true;
            List<BattleGridItem> preList = new List<BattleGridItem>();
            List<BattleGridItem> tmp = new List<BattleGridItem>();
            List<int> tmpIndex = new List<int>();
            for (int i = 0; i < 17; i++)
            {
                int fun = model.rand.nextInt(model, sys.cellArr.Count - 1, BattleRandomType.CHECK_DIE2, i);
                while (tmpIndex.Contains(fun))
                {
                    fun = model.rand.nextInt(model, sys.cellArr.Count - 1, BattleRandomType.CHECK_DIE2_CONTAIN, i, fun);
                }
                tmpIndex.Add(fun);
            }
            for (int i = 0; i < sys.cellArr.Count; i++)
            {
                if (tmpIndex.Contains(i))
                {
                    preList.Add(sys.cellArr[i]);
                }
                else
                {
                    tmp.Add(sys.cellArr[i]);
                }
            }
            tmp = this.randomize(model, model.getRand(), tmp);
            param.SetLastList(tmp, param.lastList);
            param.SetPreList(preList, param.preList);
            for (int i = 0; i < preList.Count; i++)
            {
                sys.spanItemNoRefresh(preList[i], tmp[i]);
            }
            // The auto-check event is suppressed; its param reaches the caller through
            // param.autoCheckParam.
            autoChecker(model.getGridsModel(), sys.cellArr, false);
            param.autoCheckParam = rootAutoParam;
            
        }

        /// <summary>
        /// Snapshots every cell by unitId; Dictionary.Add throws if two cells share a unitId.
        /// </summary>
        public Dictionary<int, MatchItemResetData> GetMatchData(BattleGridsModel sys)
        {
            var dic = new Dictionary<int, MatchItemResetData>();
            for (int i = 0; i < sys.cellArr.Count; i++)
            {
                var item = sys.cellArr[i];
                dic.Add(item.unitId, new MatchItemResetData() { OrderX = item.orderX, OrderY = item.orderY, Type = item.type, Level = item.level });
            }
            return dic;
        }
        public void RandomMatchItemColor(int type, BattleLogicModel model, BattleGridsModel sys)
        {
            this.randomMatchItemColorParam = new BattleRandomMatchItemColorAnimParam();
            var param = randomMatchItemColorParam;
            var validList = new List<BattleGridItem>();
            model.isUseMatchItem = true;
            model.isFirstMatchAfterUse = true;
            // Only level 1 gems can be recoloured. Five picks follow without a count check, so
            // validList must hold at least five gems.
            for (int i = 0; i < sys.cellArr.Count; i++)
            {
                BattleGridItem item = sys.cellArr[i];
                if (item.level == 1)
                {
                    validList.Add(item);
                }
            }
            var randomList = new List<BattleGridItem>();
            for (int i = 0; i < 5; i++)
            {
                // Each pick is removed from validList, so the five gems are distinct.
                var idx = model.rand.nextInt(model, validList.Count, BattleRandomType.CHANGE_MATCHITEM_COLOR);
                var item = validList[idx];
                validList.RemoveAt(idx);
                randomList.Add(item);
                item.changeTypeNoRefresh(type, 1);
            }
            // Bits are refreshed in a second loop, after every chosen gem already has its new
            // type.
            for (int i = 0; i < randomList.Count; i++)
            {
                var item = randomList[i];
                item.refreshBitNoPos(item.type);
            }
            rootAutoParam = null;
            param.type = type;
            param.SetList(randomList, param.randomList);
            autoChecker(model.getGridsModel(), randomList, false);
            param.autoCheckParam = rootAutoParam;
        }
        public void RandomMatchItemColorByLevelSkill(int type, int count, BattleLogicModel model, BattleGridsModel sys)
        {
            this.randomMatchItemColorParam4LevelSkill = new BattleRandomMatchItemColorAnimParam();
            var param = randomMatchItemColorParam4LevelSkill;
            var validList = new List<BattleGridItem>();
            model.isUseMatchItem = true;
            model.isFirstMatchAfterUse = true;
            for (int i = 0; i < sys.cellArr.Count; i++)
            {
                BattleGridItem item = sys.cellArr[i];
                // Besides being level 1, a gem must not already have the target type and must not
                // be a dragon, pumpkin, dream, resonance or special gem.
                if (item.level == 1 && item.type != type && !item.isDragonGem() && !item.isPumpkin() && !item.IsDreamCell() && !item.isResonanceGem() && !item.isSpecialGem())
                {
                    validList.Add(item);
                }
            }
            // The request is clamped to the eligible gems; asking for 8 with 6 eligible recolours
            // 6, and with none eligible nothing changes.
            if (count > validList.Count)
            {
                count = validList.Count;
            }
            var randomList = new List<BattleGridItem>();
            for (int i = 0; i < count; i++)
            {
                var idx = model.rand.nextInt(model, validList.Count, BattleRandomType.SPECIFY_CHANGE_MATCHITEM_COLOR);
                var item = validList[idx];
                validList.RemoveAt(idx);
                randomList.Add(item);
                item.changeTypeNoRefresh(type, 1);
            }
            for (int i = 0; i < randomList.Count; i++)
            {
                var item = randomList[i];
                item.refreshBitNoPos(item.type);
            }
            rootAutoParam = null;
            param.type = type;
            param.SetList(randomList, param.randomList);
            // Only the recoloured gems are rule-checked, not the whole board.
            autoChecker(model.getGridsModel(), randomList, false);
            param.autoCheckParam = rootAutoParam;
        }

        public void DisposeAnimParam()
        {
            // Drops the references held in the animation param fields.
            this.rootAutoParam = null;
            this.checkDie2Param = null;
            this.resetMatch3Param = null;
            this.randomMatchItemColorParam = null;

        }
    }
}
