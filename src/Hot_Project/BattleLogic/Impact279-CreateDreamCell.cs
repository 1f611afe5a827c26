/*
 * Execute turns randomly chosen plain level-1 board cells into dream cells and stamps each one
 * with the caster, the impact and a side gem type. It records the converted cells in an
 * Impact279AnimParam. Later, when a pumpkin clears such a cell, TriggerSkill reads that stamp
 * back, builds the counter skill from data2 for the stored caster and runs it against the caster's
 * opponents. Impact279AnimParam replays the conversions in the view, waiting for each view item to
 * exist before restyling it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 摆梦境
    ///data1:梦境数
    ///data2:梦境COUNTER技能SN
    /// </summary>
    public class Impact279_CreateDreamCell : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance, created on the first getInstance call.
        /// </summary>
        private static Impact279_CreateDreamCell instance;

        /// <summary>
        /// Generate Dream Cell From Random List without doing battleSkill.
        /// </summary>
        public object Execute(BattleLogicModel model, AbstractBattleUnit caster, ConfImpact confImpact)
        {
            List<VanishGridItem> gridItems = new List<VanishGridItem>();
            // The side stamped on the cell follows the caster: a monster caster gives Enemy,
            // anything else gives Friend.
            DragonSlayerGemType gemType = caster.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            // If data3 is 0, the count is the fixed data1; otherwise it is the caster's stored
            // CreateDreamCellCount. For example, data3 of 1 with a stored count of 4 converts up
            // to 4 cells. The stored count is cleared on every call, including when it was not
            // used.
            var count = confImpact.data3 == 0 ? confImpact.data1 : caster.CreateDreamCellCount;
            caster.CreateDreamCellCount = 0;
            for (int i = 0; i < count; i++)
            {
                List<BattleGridItem> candidates = null;
                // The candidate list is rebuilt on every pass, so cells converted earlier in this
                // call, now level 2, are no longer eligible.
                for (int j = 0; j < model.getGridsModel().cellArr.Count; j++)
                {
                    var gridItem = model.getGridsModel().cellArr[j];
                    if (gridItem.level == 1 && !gridItem.isDragonGem() && !gridItem.isPumpkin() && !gridItem.isResonanceGem() && !gridItem.isSpecialGem())
                    {
                        if (candidates == null) candidates = new List<BattleGridItem>();
                        candidates.Add(gridItem);
                    }
                }
                // With no eligible cell left the loop stops. The call returns null only when no
                // cell was converted; otherwise the anim param covers the cells converted so far.
                if (candidates == null)
                {
                    if (gridItems.Count == 0)
                        return null;
                    break;
                }
                if (candidates != null)
                {
                    // A single draw from the battle's random source, tagged with the impact sn and
                    // type. The result is used directly as an index into candidates.
                    int result = model.rand.nextInt(model, candidates.Count,
                        BattleRandomType.RANDOM_CHOOSE_ONE_CELL,
                        new object[] { "pumpkin", confImpact.sn, confImpact.type });
                    BattleGridItem item = candidates[result];
                    MatchItemData matchItemData = new MatchItemData();
                    matchItemData.setConfImpact(confImpact);
                    matchItemData.setFather(caster);
                    matchItemData.setGemType(gemType);
                    // The level is raised before conversion, and that is what keeps this cell out
                    // of the next pass's candidates.
                    item.level = 2;
                    item.ChangeToDreamCell(matchItemData);
                    // The snapshot is taken after conversion, so the animation later reads the
                    // converted unitId, type, level and dreamCellSnapshot.
                    gridItems.Add(new VanishGridItem(item));
                }
            }

            // Caster is left unset here, so ExecuteAnim skips its buff-sync branch.
            var animParam = new Impact279AnimParam()
            {
                confImpact = confImpact,
                gridItems = gridItems,
                Target = BattleUnitPos.Allocate(caster),
            };

            return animParam;
        }

        /// <summary>
        /// 被Pumpkin消除调用
        /// </summary>
        public object TriggerSkill(BattleLogicModel model, BattleGridItem matchItem)
        {
            // The impact and caster come from the data that Execute stored on the cell; data2 of
            // that impact is the skill SN.
            var confImpact = matchItem.DreamCell.getConfImpact();
            MatchItemData matchItemData = matchItem.DreamCell;
            AbstractBattleUnit caster = matchItemData.getFather();

            ConfSkill confPumpkinSkill = ConfSkill.Get(confImpact.data2);
            if (null == confPumpkinSkill)
            {
                HotLog.Error("sn:{0}在技能表中找不到", confImpact.data2);
                return null;
            }

            // With no enemy alive, no skill is built and null is returned.
            if (model.getAliveEnemyNum() == 0)
            {
                return null;
            }

            BattleSkill pumpkinSkill = new BattleSkill(model, confPumpkinSkill, caster, 1, false);
            // The skill is built at level 1. A monster caster treats the heroes as its opponents,
            // and a hero caster treats the enemies as its opponents.
            if (caster.isMonster())
            {
                pumpkinSkill.SetTarget(caster, model.getAllHeros() as List<BattleHero>, model.getEnemies() as List<BattleMonster>, true);
            }
            else
            {
                pumpkinSkill.SetTarget(caster, model.getEnemies() as List<BattleMonster>, model.getAllHeros() as List<BattleHero>, false);
            }
            pumpkinSkill.DoEffect(null);

            return pumpkinSkill.doEffectParam;
        }

        public static Impact279_CreateDreamCell getInstance()
        {
            if (instance == null)
            {
                instance = new Impact279_CreateDreamCell();
            }
            return instance;
        }
    }
    /// <summary>
    /// View-side replay of one Execute call: the hit effect on the caster's position, then the
    /// restyling of each converted cell.
    /// </summary>
    public class Impact279AnimParam : AnimParamBase
    {
        /// <summary>
        /// 释放者快照，仅用于播放动画的时候同步一下BUFF信息。
        /// </summary>
        public BattleUnitSnapshot Caster;

        public ConfImpact confImpact;
        public List<VanishGridItem> gridItems;
        public BattleUnitPos Target;

        public override IEnumerator ExecuteAnim()
        {
            if (Caster != null)
            {
                var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Caster);
                if (battleHuman != null)
                    battleHuman.SyncWithLogic(Caster);

                if (battleHuman != null)
                {
                    battleHuman.refreshBuffUI();
                }
            }

            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);

            if (target != null && confImpact != null && confImpact.hitEffect.Length > 0)
            {
                MatchEffectManager.showSKillEffect(target, confImpact.hitEffect[0]);
            }

            // Each cell waits, frame by frame, up to 10 seconds of game time for its view item to
            // appear. If any cell times out, the whole animation stops and the remaining cells are
            // not restyled.
            for (int i = 0; i < gridItems.Count; i++)
            {
                VanishGridItem item = gridItems[i];
                MatchItem obj = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                float startTime = UnityEngine.Time.time;
                while (obj == null)
                {
                    if (UnityEngine.Time.time - startTime >= 10.0f)
                    {
                        yield break;
                    }
                    yield return null;
                    obj = HotSingleton<SysModel>.Instance.getItem(item.unitId);
                }
                // Type and level are synced first, then the dream look is rebuilt from the
                // snapshot. ChangeToDreamCell may return an action, which is run at once.
                obj.syncWithLogicModel(item.type, item.level);
                Hot_Project.MatchItemData matchItemData = new Hot_Project.MatchItemData();
                matchItemData.SyncWithLogic(item.dreamCellSnapshot);
                Action toDreamCell = obj.ChangeToDreamCell(matchItemData);
                if (null != toDreamCell)
                {
                    toDreamCell();
                }
            }
            yield return null;
        }
    }
}
