/*
 * Turns ordinary level-1 board cells into special gems, counts down their remaining rounds, and
 * fires a gem's skill on one unit when it is triggered. The generators filter eligible cells from
 * the grid model's cellArr and pick one with model.rand. They pass a MatchItemData holding the
 * impact config, caster, owner side, gem type and round count to changeToSpecialCell. castSkill
 * and countRound later read that data back from the cell. The logic methods return animation
 * parameter objects whose ExecuteAnim coroutines replay each result on the view items looked up
 * from SysModel by unitId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    //创建特殊宝石
    public class ImpactCreateSpecialGem : ImpactFuncInterface
    {
        /// <summary>
        /// Created by getInstance on first use and shared by every caller; the class holds no other
        /// field, so all per-gem state lives in each cell's MatchItemData.
        /// </summary>
        private static ImpactCreateSpecialGem instance;

        /// <summary>
        /// Places up to confImpact.data1 special gems of random type on level-1 cells of any
        /// colour, owned by the caster's side (friendly when caster is null). Returns null when the
        /// config is missing, when the board is already at the gem cap, or when a pass ends with
        /// nothing made so far. Otherwise it returns an ImpactCreateSpecialGemAnimParam listing the
        /// changed cells.
        /// </summary>
        public object GenerateLevelInitSpecialGem(AbstractBattleUnit caster, AbstractBattleUnit target,
            ConfImpact confImpact, BattleLogicModel model)
        {
            if (confImpact == null)
            {
                return null;
            }

            // The cap is checked once here, before the loop, not between gems.
            if (isOverLimit(model))
            {
                return null;
            }

            //生成的特殊宝石
            List<VanishGridItem> gridItems = new List<VanishGridItem>();

            // Each pass rebuilds the candidate list from scratch; a cell changed in an earlier
            // pass now reports isSpecialGem and drops out, so the same cell is not picked twice.
            for (var i = 0; i < confImpact.data1; i++)
            {
                List<BattleGridItem> cells = null;
                for (var j = 0; j < model.getGridsModel().cellArr.Count; j++)
                {
                    var gridItem = model.getGridsModel().cellArr[j];
                    // Eligible cells are level 1 and not dream, resonance, dragon, pumpkin or
                    // existing special gems; cells stays null when none match, and
                    // GenerateSpecialGem then places nothing.
                    if (gridItem.level == 1 && !gridItem.IsDreamCell() && !gridItem.isResonanceGem() &&
                        !gridItem.isDragonGem() && !gridItem.isPumpkin() && !gridItem.isSpecialGem())
                    {
                        if (cells == null)
                        {
                            cells = new List<BattleGridItem>();
                        }

                        cells.Add(gridItem);
                    }
                }

                var ownerType = SpecialGemOwnerType.Friend;
                if (caster != null && caster.isEnemy())
                {
                    ownerType = SpecialGemOwnerType.Enemy;
                }

                // The draw is shifted by one before the cast, so a draw of 0 gives SpecialGemType
                // value 1 and a draw of 2 gives value 3.
                var specialGemType =
                    (SpecialGemType) model.rand.nextInt(model, 3, BattleRandomType.RANDOM_GEN_SPECIAL_GEM_TYPE, 3) + 1;
                var bgi = GenerateSpecialGem(caster, model, ownerType, specialGemType, confImpact, cells);
                if (bgi != null)
                {
                    gridItems.Add(new VanishGridItem(bgi));
                }

                // This check sits inside the loop, so the method returns null as soon as a pass
                // ends with no gem made so far, for example when no cell qualifies on the first
                // pass; once one gem exists, later empty passes do not return early.
                if (gridItems.Count == 0)
                {
                    return null;
                }

                // Runs once per pass, after that pass's gem, if any, has been placed.
                Impact543_TriggerSkillWhenGenerateSpecialGem.getInstance().CalculateGemCount(model);
            }

            //播放动画
            return new ImpactCreateSpecialGemAnimParam()
            {
                ConfImpact = confImpact,
                gridItems = gridItems,
            };
        }

        //触发技能418的特殊宝石
        public object GenerateImpact418SpecialGem(AbstractBattleUnit caster, AbstractBattleUnit target,
            ConfImpact confImpact, BattleLogicModel model, bool isRandomSpecialGemType = false)
        {
            // Unlike the level-start generator, this one needs a living caster and only uses cells
            // whose type equals the caster's relation. It takes the gem type from confImpact.data6
            // unless isRandomSpecialGemType is set. It returns the animation parameter even when
            // no gem was made.
            if (confImpact == null)
            {
                return null;
            }

            if (caster == null)
            {
                return null;
            }

            // A caster flagged dead, or with Hp at or below zero, places nothing.
            if (caster.isDead() || caster.Hp <= 0)
            {
                return null;
            }

            if (isOverLimit(model))
            {
                return null;
            }

            //生成的特殊宝石
            List<VanishGridItem> gridItems = new List<VanishGridItem>();

            for (var i = 0; i < confImpact.data1; i++)
            {
                List<BattleGridItem> cells = null;
                for (var j = 0; j < model.getGridsModel().cellArr.Count; j++)
                {
                    // Null cells are skipped; the colour match ties each gem to the caster's own
                    // relation, so when no level-1 cell of that colour is left, cells stays null
                    // for that pass.
                    var gridItem = model.getGridsModel().cellArr[j];
                    //只选择自己技能对应的阵营
                    if (gridItem != null && gridItem.type == caster.getRelation() && gridItem.level == 1 &&
                        !gridItem.IsDreamCell() && !gridItem.isResonanceGem() && !gridItem.isDragonGem() &&
                        !gridItem.isPumpkin() && !gridItem.isSpecialGem())
                    {
                        if (cells == null)
                        {
                            cells = new List<BattleGridItem>();
                        }

                        cells.Add(gridItem);
                    }
                }

                var ownerType = SpecialGemOwnerType.Friend;
                if (caster.isEnemy())
                {
                    ownerType = SpecialGemOwnerType.Enemy;
                }

                var specialGemType = SpecialGemType.None;
                if (isRandomSpecialGemType)
                {
                    specialGemType = (SpecialGemType) model.rand.nextInt(model, 3,
                        BattleRandomType.RANDOM_GEN_SPECIAL_GEM_TYPE, 3) + 1;
                }
                else
                {
                    // The config value is cast straight to SpecialGemType, so data6 = 2 yields the
                    // type with value 2.
                    specialGemType = (SpecialGemType) confImpact.data6; //特殊宝石类型
                }

                var bgi = GenerateSpecialGem(caster, model, ownerType, specialGemType, confImpact, cells);
                if (bgi != null)
                {
                    gridItems.Add(new VanishGridItem(bgi));
                }

                // This loop has no empty-list return; every pass runs and recounts.
                Impact543_TriggerSkillWhenGenerateSpecialGem.getInstance().CalculateGemCount(model);
            }

            //播放动画
            return new ImpactCreateSpecialGemAnimParam()
            {
                ConfImpact = confImpact,
                gridItems = gridItems,
            };
        }

        /// <summary>
        /// Picks one candidate at random, converts it in place to a special gem and returns it.
        /// Returns null without drawing a random number when cells is null or empty.
        /// </summary>
        public BattleGridItem GenerateSpecialGem(AbstractBattleUnit caster, BattleLogicModel model,
            SpecialGemOwnerType ownerType, SpecialGemType specialGemType, ConfImpact confImpact,
            List<BattleGridItem> cells)
        {
            BattleGridItem bgi = null;
            if (cells != null && cells.Count > 0)
            {
                // The index is drawn from the battle model's random source under
                // RANDOM_CHOOSE_ONE_CELL, with cells.Count as the bound.
                var index = model.rand.nextInt(model, cells.Count, BattleRandomType.RANDOM_CHOOSE_ONE_CELL,
                    "specialGem", 0, 0);
                bgi = cells[index];
                var data = new MatchItemData();
                data.setConfImpact(confImpact);
                data.setFather(caster);
                data.setSpecialGemOwnerType(ownerType);
                data.setSpecialGemType(specialGemType);

                //结算时需要+1，这样玩家可以看到一个完整的数字
                data.Round = confImpact.data2;
                // Enemy gems start one round higher: with data2 = 3 a friendly gem gets Round 3
                // and an enemy gem Round 4.
                if (ownerType == SpecialGemOwnerType.Enemy)
                {
                    data.Round++;
                }

                // The MatchItemData built above is attached here; castSkill and countRound read it
                // back through getSpecialCellData.
                bgi.changeToSpecialCell(data);
            }

            return bgi;
        }

        /// <summary>
        /// Fires a special gem's skill only when triggerType is 1; any other trigger type returns
        /// null, as do a cell without special data and a case where no target is found. The target
        /// is a living unit on the gem owner's side whose relation matches the cell type and whose
        /// power-to-max-power ratio is highest, with ties broken by model.rand.
        /// </summary>
        public object castSkill(BattleGridItem matchItem, int triggerType, BattleLogicModel model)
        {
            var anim = new ImpactSpecialGemCastSkillAnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow(),
            };

            var data = matchItem.getSpecialCellData();
            if (data == null)
            {
                return null;
            }

            var confImpact = data.getConfImpact();
            var father = data.getFather();
            var conf = confImpact;
            int skillId = 0;
            if (triggerType == 1)
            {
                List<AbstractBattleUnit> selTargets = new List<AbstractBattleUnit>();
                if (data.getSpecialGemOwnerType() == SpecialGemOwnerType.Enemy)
                {
                    foreach (var m in model.getEnemies())
                    {
                        if (m != null && !m.isDead() && m.Hp > 0 && m.getRelation() == matchItem.type)
                        {
                            selTargets.Add(m);
                        }
                    }
                }
                else
                {
                    foreach (var m in model.getAllHeros())
                    {
                        if (m != null && !m.isDead() && m.Hp > 0 && m.getRelation() == matchItem.type)
                        {
                            selTargets.Add(m);
                        }
                    }
                }

                AbstractBattleUnit minBloodFather = null;
                //能量百分比最大的单位
                List<AbstractBattleUnit> minBloodUnits = new List<AbstractBattleUnit>();
                // Starting at float.MinValue means the first unit with a nonzero max power always
                // becomes the initial best.
                var minPer = float.MinValue;
                for (var i = 0; i < selTargets.Count; i++)
                {
                    var unit = selTargets[i];
                    // Units whose max power is zero never become targets; if every candidate is
                    // skipped, no skill fires.
                    if (unit.getMaxPower() == 0)
                    {
                        continue;
                    }

                    // For example, 30 of 100 power gives 0.3. A later unit at 50 of 100 (0.5)
                    // clears the list and becomes the sole best, and another at 0.5 joins it.
                    var per = (float) unit.getPower() / unit.getMaxPower();
                    if (per > minPer)
                    {
                        minBloodUnits.Clear();
                        minBloodUnits.Add(unit);
                        minPer = per;
                        continue;
                    }

                    if (per == minPer)
                    {
                        minBloodUnits.Add(unit);
                    }
                }

                if (minBloodUnits.Count > 0)
                {
                    // The draw is made whenever the list is non-empty, even with a single unit, so
                    // it always uses up one value from the battle's random sequence.
                    var index = model.rand.nextInt(model, minBloodUnits.Count,
                        BattleRandomType.RANDOM_GEN_SPECIAL_GEM_TYPE, minBloodUnits.Count);
                    minBloodFather = minBloodUnits[index];
                }

                // The skill id depends on the gem type: HURTGEM uses data3, RECOVERGEM data4 and
                // POWERGEM data5; any other type leaves skillId at 0.
                if (data.getSpecialGemType() == SpecialGemType.HURTGEM)
                {
                    skillId = conf.data3;
                }
                else if (data.getSpecialGemType() == SpecialGemType.RECOVERGEM)
                {
                    skillId = conf.data4;
                }
                else if (data.getSpecialGemType() == SpecialGemType.POWERGEM)
                {
                    skillId = conf.data5;
                }

                if (minBloodFather != null)
                {
                    var confSkill = ConfSkill.Get(skillId);
                    // The skill is cast at level 1 with the gem cell itself as its source and the
                    // chosen unit as target, given the enemy and hero lists.
                    BattleItemSkill itemSkill = new BattleItemSkill(model, confSkill, 1);
                    itemSkill.setMine(matchItem);
                    itemSkill.setTarget(minBloodFather, model.getEnemies(), model.getAllHeros());
                    itemSkill.doEffect(null, true);
                    // Enhanced gems also fire a gem-bless skill from the chosen unit; its
                    // animation, if any, is queued to play together with the others.
                    if (data.getIsSpecialGemEnhanced())
                    {
                        var sameTimeShow = TriggerEnhanceSkill(minBloodFather, model, confSkill);
                        if (sameTimeShow != null)
                        {
                            anim.SameTimeShow.Add(sameTimeShow);
                        }
                    }
                    
                    //触发一系列绑定的buff
                    var abs = Impact455_TriggerSkillWhenGetGemBless.getInstance()
                        .Execute(minBloodFather, model);
                    if (abs != null)
                    {
                        anim.SameTimeShow.Add(abs);
                    }

                    // The animation keeps the cell's unitId and its orderX/orderY grid position,
                    // so the view can still find the cell by position if the id lookup fails.
                    anim.doEffectAnimParam = itemSkill.doEffectParam;
                    anim.unitId = matchItem.unitId;
                    anim.confSkill = confSkill;
                    anim.Target = BattleUnitSnapshot.Allocate(minBloodFather);
                    anim.PosX = matchItem.orderX;
                    anim.PosY = matchItem.orderY;
                    return anim;
                }
            }

            return null;
        }

        /// <summary>
        /// Ticks down the round counter of every special gem owned by type and reverts those that
        /// reach zero. Returns null when no such gem exists; otherwise it returns a
        /// CellCountRound4Special with one entry per ticked cell.
        /// </summary>
        public object countRound(SpecialGemOwnerType type, BattleLogicModel model)
        {
            var animParam = new CellCountRound4Special();
            List<BattleGridItem> cells = null;
            for (var i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem gridItem = model.getGridsModel().cellArr[i];
                if (gridItem.isSpecialGem() &&
                    gridItem.getSpecialCellData().getSpecialGemOwnerType() == type)
                {
                    if (cells == null)
                    {
                        cells = new List<BattleGridItem>();
                    }

                    cells.Add(gridItem);
                }
            }

            if (cells == null)
            {
                return null;
            }

            List<BattleGridItem> changeBackList = null;
            for (var j = 0; j < cells.Count; j++)
            {
                var c = cells[j];
                ImpactSpecialGemCastSkillAnimParam doSkillAnimParam = null;
                // Cells with hasChecked set are neither ticked nor listed.
                if (c != null && !c.hasChecked)
                {
                    var data = c.getSpecialCellData();
                    // For example, Round 1 becomes 0 and the cell is queued to revert; a value
                    // that falls below zero is reset to 0.
                    data.Round--;
                    if (data.Round <= 0)
                    {
                        if (changeBackList == null)
                        {
                            changeBackList = new List<BattleGridItem>();
                        }

                        changeBackList.Add(c);
                        data.Round = 0;
                    }

                    animParam.datas.Add(new CellCountRound4Special.Data()
                    {
                        gridItem = new VanishGridItem(c),
                        doEffectParam = doSkillAnimParam,
                    });
                }
            }

            // Reverting runs only after every entry has been built, so each cell is still a
            // special gem while its VanishGridItem is made.
            if (changeBackList != null)
            {
                for (var i = 0; i < changeBackList.Count; i++)
                {
                    var changeBackItem = changeBackList[i];
                    changeBackItem.changeBackNormal();
                }
            }

            return animParam;
        }

        //判断棋盘是否超过特殊宝石上限
        public bool isOverLimit(BattleLogicModel model)
        {
            // The cap defaults to 6 when the GEM_MAX constant is absent. With a cap of 6 and 6
            // gems already on the board, the result is true, so reaching the cap counts as over
            // the limit.
            var limitCount = 6;
            var constantsConf = ConfConstants.Get("GEM_MAX");
            if (constantsConf != null)
            {
                // int.Parse throws FormatException if the configured value is not an integer.
                limitCount = int.Parse(constantsConf.value);
            }

            var count = BattleLogicUtils.GetSpecialGemCount(model);
            if (count >= limitCount)
            {
                return true;
            }

            return false;
        }

        //触发一次增强特殊宝石的技能
        private object TriggerEnhanceSkill(AbstractBattleUnit target, BattleLogicModel model, ConfSkill confSkill)
        {
            // Casts the skill that the first friendly impact of confSkill points to, but only when
            // that impact id is in GameConstants.GEM_BLESS. Returns null for a null or dead
            // target, an empty impactFriend array, or a missing config; otherwise it returns the
            // skill's effect animation parameter.
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }

            var impactFriends = confSkill.impactFriend;
            if (impactFriends == null || impactFriends.Length == 0)
            {
                return null;
            }

            var skillBuffId = impactFriends[0];
            if (!GameConstants.GEM_BLESS.Contains(skillBuffId))
            {
                return null;
            }

            var impactConf = ConfImpact.Get(skillBuffId);
            if (impactConf == null)
            {
                return null;
            }

            // The bless impact's data1 holds the id of the skill to cast.
            var skillConf = ConfSkill.Get(impactConf.data1);
            if (skillConf == null)
            {
                return null;
            }

            var skill = new BattleSkill(model, skillConf, target, target.getSkillLevel(), false);
            // The two side lists are passed in opposite order depending on whether the target is a
            // monster: heroes first for a monster, enemies first for anyone else.
            if (target.isMonster())
            {
                skill.SetTarget(target, model.getAllHeros(), model.getEnemies(), target.isMonster());
            }
            else
            {
                skill.SetTarget(target, model.getEnemies(), model.getAllHeros(), target.isMonster());
            }

            skill.DoEffect(null);
            return skill.doEffectParam;
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards.
        /// </summary>
        public static ImpactCreateSpecialGem getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactCreateSpecialGem();
            }

            return instance;
        }
    }

    //生成特殊宝石的magic动画
    public class ImpactCreateSpecialGemAnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public List<VanishGridItem> gridItems;

        /// <summary>
        /// Converts each listed view item to its special-gem look and shows a tip. Each item is
        /// awaited for up to 10 seconds of Time.time. A timeout, a colour mismatch between view and
        /// logic, or a view item above level 1 ends the whole coroutine and skips the remaining
        /// items.
        /// </summary>
        public override IEnumerator ExecuteAnim ()
        {
            //生成特殊宝石
            List<VanishGridItem> list = gridItems;
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];
                MatchItem matchItem = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                float startTime = Time.time;
                while (matchItem == null)
                {
                    if (Time.time - startTime >= 10)
                    {
                        yield break;
                    }

                    yield return null;
                    matchItem = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                }

                if (matchItem._type != item.type)
                {
                    yield break;
                }

                if (matchItem.Level > 1)
                {
                    yield break;
                }

                // The view-side data is filled from the snapshot held by the VanishGridItem, not
                // read from the live logic cell.
                Hot_Project.MatchItemData data = new Hot_Project.MatchItemData();
                data.SyncWithLogic(item.specialGemCellSnapshot);
                // ChangeToSpecialGem may return a follow-up action, which is run at once when
                // present.
                var callback = matchItem.ChangeToSpecialGem(data);
                if (callback != null)
                {
                    callback();
                }

                // Tip keys: HURTGEM and any unmatched type use the attack tip, RECOVERGEM the heal
                // tip and POWERGEM the weaken tip.
                var tipKey = "MatchItemSpecialAttackGemTip";
                if (data.specialGemType == SpecialGemType.HURTGEM)
                {
                    tipKey = "MatchItemSpecialAttackGemTip";
                }
                else if (data.specialGemType == SpecialGemType.RECOVERGEM)
                {
                    tipKey = "MatchItemSpecialHealGemTip";
                }
                else if (data.specialGemType == SpecialGemType.POWERGEM)
                {
                    tipKey = "MatchItemSpecialWeakenGemTip";
                }

                var cover = MatchEffectManager.showMatchItemGemTip(matchItem, tipKey, matchItem.GetColor());
                PoolInstantiater.UnSpawn(true, cover, 1.2f);
            }
            yield return null;
        }
    }

    //每回合结算特殊宝石的cd
    public class CellCountRound4Special : BaseBattleImpactAnimParam
    {
        public List<Data> datas = new List<Data>();

        /// <summary>
        /// Replays one round tick per entry, starting each effect animation as its own coroutine on
        /// the battle scene without waiting for it. An entry whose view item or special data is not
        /// available yet is handed to DelayForPlay, and one with no snapshot only plays its effect.
        /// Otherwise the view data is synced from the snapshot, and once its round reaches 0 the
        /// gem is reverted and its enhancement removed.
        /// </summary>
        public override IEnumerator ExecuteAnim ()
        {
            if (datas == null)
            {
                yield break;
            }

            for (var i = 0; i < datas.Count; i++)
            {
                var d = datas[i];
                var matchItem = HotSingleton<SysModel>.Instance.getItem(d.gridItem.unitId);
                var itemD = d.gridItem.specialGemCellSnapshot;
                Hot_Project.MatchItemData data = null;
                if (matchItem != null)
                {
                    data = matchItem.GetSpecialGemData();
                }

                if (matchItem == null || data == null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForPlay(d));
                }
                else if (itemD == null)
                {
                    //执行技能
                    if (d.doEffectParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(d.doEffectParam
                            .ExecuteAnim());
                    }
                }
                else
                {
                    data.SyncWithLogic(itemD);

                    //执行技能
                    if (d.doEffectParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(d.doEffectParam
                            .ExecuteAnim());
                    }

                    if (data.Round <= 0)
                    {
                        //特殊宝石全都触发完了
                        matchItem.ChangeBackNormal();
                        //移除增强
                        matchItem.SetEnhanceSpecialGem(false, 0f, string.Empty);
                    }
                }
            }

            yield return null;
        }

        /// <summary>
        /// Polls each frame, for up to 2 seconds, for the view item and its special data. On
        /// timeout, if the item exists and the snapshot still has rounds left, it restores the
        /// special-gem look from the snapshot and stops. After a successful wait it plays the
        /// effect, then reverts the cell when there is no snapshot or syncs it from the snapshot.
        /// </summary>
        private IEnumerator DelayForPlay(Data countData)
        {
            var matchItem = HotSingleton<SysModel>.Instance.getItem(countData.gridItem.unitId);
            var itemD = countData.gridItem.specialGemCellSnapshot;
            Hot_Project.MatchItemData data = null;
            if (matchItem != null)
            {
                data = matchItem.GetSpecialGemData();
            }

            float startTime = Time.time;
            while (matchItem == null || data == null)
            {
                if (Time.time - startTime >= 2)
                {
                    //回到初始化的样子
                    if (matchItem != null && itemD != null && itemD.round > 0)
                    {
                        Hot_Project.MatchItemData specialGemData = new Hot_Project.MatchItemData();
                        specialGemData.SyncWithLogic(itemD);
                        var callback = matchItem.ChangeToSpecialGem(specialGemData);
                        if (callback != null)
                        {
                            callback();
                        }
                    }

                    yield break;
                }

                yield return null;
                matchItem = HotSingleton<SysModel>.Instance.getItem(countData.gridItem.unitId);
                if (matchItem != null)
                {
                    data = matchItem.GetSpecialGemData();
                }
            }

            if (itemD == null)
            {
                if (countData.doEffectParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(countData.doEffectParam
                        .ExecuteAnim());
                }

                matchItem.ChangeBackNormal();
            }
            else
            {
                data.SyncWithLogic(itemD);

                //执行技能
                if (countData.doEffectParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(countData.doEffectParam.ExecuteAnim());
                }
            }
        }

        /// <summary>
        /// One ticked cell: the cell as captured in countRound, plus an optional skill animation to
        /// play with it.
        /// </summary>
        public class Data
        {
            public VanishGridItem gridItem;
            public ImpactSpecialGemCastSkillAnimParam doEffectParam;
        }
    }

    //特殊宝石动画
    public class ImpactSpecialGemCastSkillAnimParam : BaseBattleImpactAnimParam
    {
        public BattleItemSkillDoEffectAnimParam doEffectAnimParam;
        public int PosX;
        public int PosY;
        public int unitId;
        public ConfSkill confSkill;
        public BattleUnitSnapshot Target;
        public AnimParam4SameTimeShow SameTimeShow;

        /// <summary>
        /// Finds the gem's view item by unitId, falling back to its grid position, then plays the
        /// skill effect on the target's view, followed by any animations queued to show together.
        /// It stops early when the target's view cannot be found.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            var mine = HotSingleton<SysModel>.Instance.getItem(unitId);
            if (mine == null)
            {
                HotLog.Warn("#共振宝石# <color=#45ff96>棋子id:{0}找不到</color>", unitId);
                mine = HotSingleton<SysModel>.Instance.getItem(PosX, PosY);
            }

            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
            if (target == null)
            {
                yield break;
            }

            target.SyncWithLogic(Target);
            ItemBattleSkill itemBattleSkill = new ItemBattleSkill(HotSingleton<BattleManager>.Instance.battleInfo, confSkill, mine, null);
            if (doEffectAnimParam != null)
            {
                yield return itemBattleSkill.DoEffectAnim(doEffectAnimParam);
            }

            if (SameTimeShow != null)
            {
                yield return SameTimeShow.ExecuteAnim();
            }
        }
    }
}
