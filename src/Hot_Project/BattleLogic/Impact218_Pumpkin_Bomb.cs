/*
 * Pumpkin cells on the match grid. Impact218_Pumpkin_Bomb.Execute turns randomly chosen cells into
 * pumpkins owned by the caster's side. It returns an Impact218AnimParam that converts the same
 * cells on the view. countRound, called with one side's gem type, lowers each of that side's
 * pumpkin countdowns by one, fires a skill through castSkill for every pumpkin that reaches zero,
 * and reverts those cells to normal. CellCountRound4Pumpkin replays that result on the view,
 * waiting briefly for view items that are not ready yet, and Impact218CastSkillAnimParam replays
 * each fired skill's effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hot_Project;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// View-side replay of a skill fired by an expiring pumpkin; castSkill fills it after running
    /// the skill in the logic model.
    /// </summary>
    public class Impact218CastSkillAnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Effect data produced by BattleSkill.DoEffect in castSkill, passed as is to the view
        /// skill's DoEffectAnim.
        /// </summary>
        public BattleSkillDoEffectAnimParam doEffectAnimParam;

        public BattleUnitPos fater;

        public int skillID;

        public int skillLevel;

        public override IEnumerator ExecuteAnim()
        {
            HeroBattleSkill heroBattleSkill = HeroBattleSkill.GetOne();
            // The owner is looked up by its recorded position; if it no longer has a view unit,
            // nothing is shown.
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(fater);
            if (battleHuman == null)
            {
                yield break;
            }

            // The view skill is initialised with the skill ID and level that castSkill recorded
            // for the logic cast.
            heroBattleSkill.InitData(HotSingleton<BattleManager>.Instance.battleInfo, ConfSkill.Get(skillID), battleHuman, skillLevel, null, false);
            // The effect animation runs as its own coroutine on screenBattle, so this method
            // returns without waiting for it to finish.
            MatchEffectManager.screenBattle.StartCoroutine(heroBattleSkill.DoEffectAnim(doEffectAnimParam));
        }
    }

    /// <summary>
    /// Impact handler with no per-call state, used through the shared instance that getInstance
    /// creates on first use.
    /// </summary>
    public class Impact218_Pumpkin_Bomb : ImpactFuncInterface
    {
        private static Impact218_Pumpkin_Bomb instance;

        public object Execute(AbstractBattleUnit caster, AbstractBattleUnit target, ConfImpact confImpact,
            BattleLogicModel model)
        {
            // Holds one entry per cell actually converted; passes that find no candidate add
            // nothing.
            List<VanishGridItem> list = new List<VanishGridItem>();
            DragonSlayerGemType gemType =
                caster.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            // data1 is the number of pumpkins to place, and each pass picks at most one cell.
            for (int i = 0; i < confImpact.data1; i++)
            {
                List<BattleGridItem> candidateCells = null;
                // First choice is level-1 cells that are not dragon, pumpkin, dream, resonance or
                // special gems. The list is rebuilt on every pass, so cells changed by an earlier
                // pass are filtered by their current state.
                for (int j = 0; j < model.getGridsModel().cellArr.Count; j++)
                {
                    BattleGridItem battleGridItem = model.getGridsModel().cellArr[j];
                    if (battleGridItem.level == 1 && !battleGridItem.isDragonGem() && !battleGridItem.isPumpkin() &&
                        !battleGridItem.IsDreamCell() && !battleGridItem.isResonanceGem() &&
                        !battleGridItem.isSpecialGem())
                    {
                        if (candidateCells == null)
                        {
                            candidateCells = new List<BattleGridItem>();
                        }

                        candidateCells.Add(battleGridItem);
                    }
                }

                // Fallback when no first-choice cell exists: any level and dragon gems become
                // allowed, while pumpkin, dream, resonance and special cells stay excluded.
                if (candidateCells == null)
                {
                    for (int k = 0; k < model.getGridsModel().cellArr.Count; k++)
                    {
                        BattleGridItem battleGridItem2 = model.getGridsModel().cellArr[k];
                        if (!battleGridItem2.isPumpkin() && !battleGridItem2.IsDreamCell() &&
                            !battleGridItem2.isResonanceGem() && !battleGridItem2.isSpecialGem())
                        {
                            if (candidateCells == null)
                            {
                                candidateCells = new List<BattleGridItem>();
                            }

                            candidateCells.Add(battleGridItem2);
                        }
                    }
                }

                // The grid has no usable cell at all; this pass is skipped and the loop still runs
                // its remaining passes.
                if (candidateCells == null)
                {
                    continue;
                }

                // The pick goes through the model's random source, tagged with a random type, the
                // impact sn and type. The result indexes candidateCells directly.
                int randIdx = model.rand.nextInt(model, candidateCells.Count,
                    BattleRandomType.RANDOM_CHOOSE_ONE_CELL, "pumpkin", confImpact.sn, confImpact.type);
                BattleGridItem battleGridItem3 = candidateCells[randIdx];
                MatchItemData battleGridItemData = new MatchItemData();
                battleGridItemData.setConfImpact(confImpact);
                battleGridItemData.setFather(caster);
                battleGridItemData.setGemType(gemType);
                // Round is the countdown that countRound lowers by one per call. Monster-owned
                // pumpkins get one extra: with data2 = 3 a hero pumpkin lasts 3 calls and a
                // monster pumpkin 4.
                battleGridItemData.Round = confImpact.data2;
                if (caster.isMonster())
                {
                    battleGridItemData.Round++;
                }

                // The cell is changed in the logic model first; the VanishGridItem built after it
                // carries the converted cell to the view.
                battleGridItem3.changeToPumpkin(battleGridItemData);
                list.Add(new VanishGridItem(battleGridItem3));
            }

            Logger.Log("After Impact218_Pumpkin_Bomb map:" + model.getGridsModel().ToString());
            return new Impact218AnimParam
            {
                ConfImpact = confImpact,
                gridItems = list
            };
        }

        /// <summary>
        /// Runs an expiring pumpkin's skill in the logic model as the pumpkin's owner, at the
        /// owner's current skill level. Returns the data to replay it, or null when no enemy is
        /// alive.
        /// </summary>
        public object castSkill(BattleGridItem matchItem, int triggerType, BattleLogicModel model)
        {
            Impact218CastSkillAnimParam impact218CastSkillAnimParam = new Impact218CastSkillAnimParam();
            ConfImpact confImpact = matchItem.getPumpkinData().getConfImpact();
            AbstractBattleUnit father = matchItem.getPumpkinData().getFather();
            int skillId = 0;
            // The skill depends on triggerType and the owner's side. Type 1 gives heroes data3 and
            // monsters data4, and any other type swaps them. countRound passes 2, so an expiring
            // hero pumpkin fires data4 and a monster one fires data3.
            if (triggerType == 1)
            {
                if (father.isMonster())
                {
                    skillId = confImpact.data4;
                }
                else
                {
                    skillId = confImpact.data3;
                }
            }
            else if (father.isMonster())
            {
                skillId = confImpact.data3;
            }
            else
            {
                skillId = confImpact.data4;
            }

            // Checked after the skill ID is chosen but before any skill is built, so nothing is
            // cast when no enemy is alive.
            if (model.getAliveEnemyNum() == 0)
            {
                return null;
            }

            BattleSkill battleSkill =
                new BattleSkill(model, ConfSkill.Get(skillId), father, father.getSkillLevel(), false);
            // Target lists follow the owner's side: a monster owner aims at the heroes with the
            // enemies as its own side, and a hero owner the reverse.
            if (father.isMonster())
            {
                battleSkill.SetTarget(father, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                battleSkill.SetTarget(father, model.getEnemies(), model.getAllHeros(), false);
            }

            // DoEffect applies the skill to the logic units now; its doEffectParam is kept so the
            // view can replay it later.
            battleSkill.DoEffect(null);
            impact218CastSkillAnimParam.doEffectAnimParam = battleSkill.doEffectParam;
            impact218CastSkillAnimParam.fater = BattleUnitPos.Allocate(father);
            impact218CastSkillAnimParam.skillID = skillId;
            impact218CastSkillAnimParam.skillLevel = father.getSkillLevel();
            return impact218CastSkillAnimParam;
        }

        /// <summary>
        /// Lowers the countdown of each pumpkin of the given gem type by one, casts the skill of
        /// each that reaches zero and reverts those cells. Returns null when the grid holds no
        /// pumpkin of that type, otherwise one Data entry per processed pumpkin.
        /// </summary>
        public object countRound(DragonSlayerGemType type, BattleLogicModel model)
        {
            CellCountRound4Pumpkin result = new CellCountRound4Pumpkin();
            List<BattleGridItem> list = null;
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                if (battleGridItem.isPumpkin() && battleGridItem.getPumpkinData().getGemType() == type)
                {
                    if (list == null)
                    {
                        list = new List<BattleGridItem>();
                    }

                    list.Add(battleGridItem);
                }
            }

            if (list == null)
            {
                return null;
            }

            List<BattleGridItem> expiredPumpkins = null;
            for (int j = 0; j < list.Count; j++)
            {
                BattleGridItem battleGridItem2 = list[j];
                // Pumpkins with hasChecked set are left untouched: no countdown, no skill and no
                // entry in the result.
                if (battleGridItem2 == null || battleGridItem2.hasChecked)
                {
                    continue;
                }

                Impact218CastSkillAnimParam doEffectParam = null;
                MatchItemData pumpkinData = battleGridItem2.getPumpkinData();
                // Example: Round 1 becomes 0, so the pumpkin expires on this call; Round 3 becomes
                // 2 and only its entry is recorded. A Round already at or below zero also expires.
                pumpkinData.Round--;
                if (pumpkinData.Round <= 0)
                {
                    if (expiredPumpkins == null)
                    {
                        expiredPumpkins = new List<BattleGridItem>();
                    }

                    expiredPumpkins.Add(battleGridItem2);
                    // Clamped so a countdown that went below zero is stored as 0.
                    pumpkinData.Round = 0;
                    // Cast as trigger type 2. A null result, when no enemy is alive, still lets
                    // the pumpkin expire, only without a skill animation.
                    doEffectParam = castSkill(battleGridItem2, 2, model) as Impact218CastSkillAnimParam;
                }

                result.datas.Add(new CellCountRound4Pumpkin.Data
                {
                    gridItem = new VanishGridItem(battleGridItem2),
                    doEffectParam = doEffectParam
                });
            }

            // Cells revert only after every entry is built, so each VanishGridItem is made while
            // its cell is still a pumpkin.
            if (expiredPumpkins != null)
            {
                for (int k = 0; k < expiredPumpkins.Count; k++)
                {
                    expiredPumpkins[k].changeBackNormal();
                }
            }

            return result;
        }

        public static Impact218_Pumpkin_Bomb getInstance()
        {
            if (instance == null)
            {
                instance = new Impact218_Pumpkin_Bomb();
            }

            return instance;
        }
    }

    /// <summary>
    /// View replay of Execute: turns each listed cell's view item into a pumpkin from the snapshot
    /// carried in its VanishGridItem.
    /// </summary>
    public class Impact218AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public List<VanishGridItem> gridItems;

        public override IEnumerator ExecuteAnim()
        {
            List<VanishGridItem> items = gridItems;
            for (int i = 0; i < items.Count; i++)
            {
                VanishGridItem item = items[i];
                MatchItem mItem = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                float startTime = Time.time;
                // The view item may not exist yet, so it is looked up again every frame. After 10
                // seconds of waiting the whole coroutine ends, which also skips every later item
                // in the list.
                while (mItem == null)
                {
                    if (Time.time - startTime >= 10f)
                    {
                        yield break;
                    }

                    yield return null;
                    mItem = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                }

                // A new view-side data object is filled from the logic snapshot instead of reusing
                // logic state.
                var pumpkinData = new Hot_Project.MatchItemData();
                pumpkinData.SyncWithLogic(item.pumkinDataSnapshot);
                // ChangeToPumpkin may return a follow-up action, which runs right away when
                // present.
                Action action = mItem.ChangeToPumpkin(pumpkinData);
                if (action != null)
                {
                    action();
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// View replay of countRound's result. Each Data pairs a pumpkin cell with the skill it fired,
    /// or null when it fired none.
    /// </summary>
    public class CellCountRound4Pumpkin : BaseBattleImpactAnimParam
    {
        public class Data
        {
            public VanishGridItem gridItem;

            public Impact218CastSkillAnimParam doEffectParam;
        }

        public List<Data> datas = new List<Data>();

        public DragonSlayerGemType type_Dragon;

        public override IEnumerator ExecuteAnim()
        {
            // A null list ends at once; an empty one just falls through the loop.
            if (datas == null)
            {
                yield break;
            }

            for (int i = 0; i < datas.Count; i++)
            {
                Data data = datas[i];
                MatchItem mItem = HotSingleton<SysModel>.Instance.getItem(data.gridItem.unitId);
                MatchItemDataSnapshot itemDataShort = data.gridItem.pumkinDataSnapshot;

                var pumpkinData = mItem?.PumpkinData;
                // If the view item or its pumpkin data is not ready, the entry goes to
                // DelayForBoom so the rest of the list is not held up.
                if (mItem == null || pumpkinData == null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForBoom(data));
                }
                else if (itemDataShort == null)
                {
                    // With no snapshot, only a fired skill is played, together with the burst
                    // effect; the item is not reverted on this path.
                    if (data.doEffectParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(data.doEffectParam
                            .ExecuteAnim());
                        MatchEffectManager.showPumpkinBoomEffect(mItem);
                    }
                }
                else
                {
                    // The view pumpkin takes the logic state first, so the Round check below sees
                    // the countdown after this call.
                    pumpkinData.SyncWithLogic(itemDataShort);
                    if (data.doEffectParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(data.doEffectParam
                            .ExecuteAnim());
                    }

                    // A Round at or below zero means the logic expired and reverted this cell, so
                    // the view shows the burst and reverts too.
                    if (pumpkinData.Round <= 0)
                    {
                        MatchEffectManager.showPumpkinBoomEffect(mItem);
                        mItem.ChangeBackNormal();
                    }
                }
            }

            yield return null;
        }

        /// <summary>
        /// Polls each frame, for up to 2 seconds, for the view item and its pumpkin data, then
        /// applies the same steps as ExecuteAnim.
        /// </summary>
        private IEnumerator DelayForBoom(Data countData)
        {
            MatchItem mItem = HotSingleton<SysModel>.Instance.getItem(countData.gridItem.unitId);
            MatchItemDataSnapshot itemData = countData.gridItem.pumkinDataSnapshot;
            var mData = mItem?.PumpkinData;
            float startTime = Time.time;
            while (mItem == null || mData == null)
            {
                if (Time.time - startTime >= 2f)
                {
                    // On timeout, a found item that lacks pumpkin data but whose snapshot still
                    // has round above zero becomes a pumpkin from the snapshot; every other case
                    // just stops.
                    if (mItem != null && itemData != null && itemData.round > 0)
                    {
                        var pumpkinData = new Hot_Project.MatchItemData();
                        pumpkinData.SyncWithLogic(itemData);
                        Action action = mItem.ChangeToPumpkin(pumpkinData);
                        if (action != null)
                        {
                            action();
                        }
                    }

                    yield break;
                }

                yield return null;
                mItem = HotSingleton<SysModel>.Instance.getItem(countData.gridItem.unitId);
                mData = mItem?.PumpkinData;
            }

            if (itemData == null)
            {
                if (countData.doEffectParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(countData.doEffectParam.ExecuteAnim());
                    MatchEffectManager.showPumpkinBoomEffect(mItem);
                }

                // Unlike the matching branch in ExecuteAnim, this path always reverts the item,
                // whether or not a skill fired.
                mItem.ChangeBackNormal();
            }
            else
            {
                mData.SyncWithLogic(itemData);
                if (countData.doEffectParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(countData.doEffectParam.ExecuteAnim());
                }

                if (mData.Round <= 0)
                {
                    MatchEffectManager.showPumpkinBoomEffect(mItem);
                    mItem.ChangeBackNormal();
                }
            }
        }
    }
}
