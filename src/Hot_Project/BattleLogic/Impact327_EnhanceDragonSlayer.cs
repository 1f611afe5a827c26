/*
 * Turns one or two of a side's board gems into enhanced gems tied to a caster that holds the
 * Impact328 passive, and later fires that passive's skill when enhanced gems are used. Execute
 * checks the caster and the passive, then dispatches on data2 to the one-gem or two-gem path. Both
 * paths scan the grid's cell list in order and stamp the caster onto gems of its side that have no
 * enhancer yet. They record the caster's conf id in the buff's attackedNum, and in attackNum for a
 * second gem, so that later calls can see what is already placed. TriggerEnhanceSkill pairs each
 * target with a gem and casts the enhancer's skill on that target.
 */
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 强化屠龙：我方战场上的某个颜色的宝石转化为强化宝石
    /// data1:延迟时间（用于一气呵成的表现）
    /// data2:类型：0单转，1：一转双
    /// </summary>
    public class Impact327_EnhanceDragonSlayer : ImpactFuncInterface
    {

        private static Impact327_EnhanceDragonSlayer instance;
        /// <summary>
        /// 强化屠龙：我方战场上的某个颜色的宝石转化为强化宝石
        /// </summary>
        /// <param name="mine"></param>
        /// <param name="t"></param>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (mine == null || t == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }
            // 检查施法者是否有强化屠龙被动
            BattleBuff dragonBuff = mine.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0);
            if (dragonBuff == null)
            {
                return null; // 没有屠龙被动
            }
            // data2 picks the path: 0 enhances one gem and 1 enhances up to two. Any other value
            // returns null and leaves the board unchanged.
            if (confImpact.data2 == 0)
            {
                return EnhanceOneDragonSlayer(mine, t, confImpact, model);
            }
            else if (confImpact.data2 == 1)
            {
                return EnhanceTwoDragonSlayer(mine, t, confImpact, model);
            }
            return null;
        }

        private object EnhanceOneDragonSlayer(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (mine == null || t == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }
            // 检查施法者是否有强化屠龙被动
            BattleBuff dragonBuff = mine.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0);
            if (dragonBuff == null)
            {
                return null; // 没有屠龙被动
            }
            // Monsters work on Enemy-type gems and every other unit on Friend-type gems.
            DragonSlayerGemType dragonSlayerGemType = mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            // attackedNum holds the conf id of the unit whose gem was last placed. If it is set
            // and a gem of this side still carries an enhancer with that conf id, no new gem is
            // made. Example: attackedNum 1001 and a Friend gem enhanced by a 1001 unit returns
            // null.
            if (dragonBuff.attackedNum > 0)
            {
                bool b = false;
                for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                {
                    BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                    if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType &&
                    battleGridItem.getMiData().getEhanceDragonHuman() != null &&
                    battleGridItem.getMiData().getEhanceDragonHuman().getConfId() == dragonBuff.attackedNum)
                    {
                        b = true;
                        break;
                    }
                }
                if (b)
                {
                    return null; // 已经存在该强化宝石
                }
            }
            // data1 becomes the effect delay that the view uses for the gem effect.
            Impact327AnimParam impact327AnimParam = new Impact327AnimParam()
            {
                effectDelay = confImpact.data1
            };
            // Only the first free gem of the side, in cell order, is taken. If none is free, the
            // param returns with matchItemUnid 0 and attackedNum is left unchanged.
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType && battleGridItem.getMiData().getEhanceDragonHuman() == null)
                {
                    battleGridItem.setEnhanceDragonHuman(mine);
                    // The duplicate check above reads this recorded conf id on the next call.
                    dragonBuff.attackedNum = mine.getConfId();
                    impact327AnimParam.matchItemUnid = battleGridItem.unitId;
                    impact327AnimParam.enhanceDragonHuman = BattleUnitPos.Allocate(mine);
                    break;
                }
            }
            // The target is snapshotted whether or not a gem was found.
            impact327AnimParam.t = BattleUnitSnapshot.Allocate(t);
            return impact327AnimParam;
        }

        //两张
        private object EnhanceTwoDragonSlayer(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (mine == null || t == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }
            // 检查施法者是否有强化屠龙被动
            BattleBuff dragonBuff = mine.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0);
            if (dragonBuff == null)
            {
                return null; // 没有屠龙被动
            }
            DragonSlayerGemType dragonSlayerGemType = mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            // When both slots are already recorded, the pair has been placed and null is returned.
            if (dragonBuff.attackedNum > 0 && dragonBuff.attackNum > 0)
            {
                return null;
            }
            Impact327TwoAnimParam impact327AnimParam = new Impact327TwoAnimParam()
            {
                effectDelay = confImpact.data1,
                matchItemUnidList = new List<int>()
            };
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType && battleGridItem.getMiData().getEhanceDragonHuman() == null)
                {
                    // Each free gem fills the next slot. If attackedNum differs from the caster's
                    // conf id, attackedNum is set. Otherwise attackNum is set, and once both equal
                    // the conf id the scan stops. Example: both slots 0 and caster 1001. The first
                    // free gem sets attackedNum to 1001, the second sets attackNum to 1001, and
                    // the third breaks out of the loop.
                    if (dragonBuff.attackedNum != mine.getConfId())
                    {
                        dragonBuff.attackedNum = mine.getConfId();
                    }
                    else
                    {
                        if (dragonBuff.attackNum == mine.getConfId())
                        {
                            break;
                        }
                        dragonBuff.attackNum = mine.getConfId();
                    }
                    battleGridItem.setEnhanceDragonHuman(mine);
                    impact327AnimParam.matchItemUnidList.Add(battleGridItem.unitId);
                    impact327AnimParam.enhanceDragonHuman = BattleUnitPos.Allocate(mine);
                }
            }
            impact327AnimParam.t = BattleUnitSnapshot.Allocate(t);
            return impact327AnimParam;
        }

        /// <summary>
        /// targets[i] is paired with gemGridList[i]. Both lists must be non-empty and of equal
        /// length, or null is returned.
        /// </summary>
        public object TriggerEnhanceSkill(BattleLogicModel model, List<AbstractBattleUnit> targets, List<BattleGridItem> gemGridList)
        {
            if (targets == null || targets.Count == 0)
            {
                return null;
            }
            if (gemGridList == null || gemGridList.Count == 0)
            {
                return null;
            }
            if (targets.Count != gemGridList.Count)
            {
                return null;
            }
            AnimParam4SameTimeShow animParam = new AnimParam4SameTimeShow();
            for (int i = 0; i < targets.Count; i++)
            {
                AbstractBattleUnit t = targets[i];
                AbstractBattleUnit ehanceUnit = gemGridList[i].getMiData().getEhanceDragonHuman();
                // A gem without an enhancer, or whose enhancer no longer holds the passive, is
                // skipped and adds nothing to the animation.
                BattleBuff dragonBuff = ehanceUnit?.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0);
                if (dragonBuff != null)
                {
                    ConfImpact confImpact = dragonBuff.conf;
                    // The passive's data1 names the skill, which is cast by the enhancing unit at
                    // the buff's level.
                    BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(confImpact.data1), ehanceUnit, dragonBuff.level, false);
                    // A monster caster sees heroes as enemies and monsters as allies. A hero
                    // caster sees the reverse, and the trailing flag follows the caster's side.
                    if (ehanceUnit.isMonster())
                    {
                        battleSkill.SetTarget<BattleHero, BattleMonster>(ehanceUnit, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        battleSkill.SetTarget<BattleMonster, BattleHero>(ehanceUnit, model.getEnemies(), model.getAllHeros(), false);
                    }
                    // The effect resolves at once on this target, and its animation joins the
                    // shared group that plays together.
                    battleSkill.DoEffect(t);
                    animParam.Add(battleSkill.doEffectParam);
                }
            }
            return animParam;
        }

        public static Impact327_EnhanceDragonSlayer getInstance()
        {
            if (instance == null)
            {
                instance = new Impact327_EnhanceDragonSlayer();
            }
            return instance;
        }
    }
}
