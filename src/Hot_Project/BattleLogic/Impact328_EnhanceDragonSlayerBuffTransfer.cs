/*
 * Moves the enhance-gem passive between units during a steal. One entry gives the passive to the
 * receiving unit and places its enhanced gems. The other resets the passive's gem records on the
 * robbed unit and unmarks that unit's gems. Both first check that the units are alive, the model
 * exists and the buff is of the Impact328 type. They then gather every resulting animation into
 * one group that plays together, wrapped in Impact328TransferAnimParam. The private helpers follow
 * the one-gem and two-gem placement rules of Impact327_EnhanceDragonSlayer, but they take the buff
 * directly and use no effect delay.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 328 强化屠龙buff：顺手牵羊时 偷取和清除强化屠龙buff的impact流程
    /// </summary>
    public class Impact328_EnhanceDragonSlayerBuffTransfer : ImpactFuncInterface
    {
        private static Impact328_EnhanceDragonSlayerBuffTransfer instance;
        /// <summary>
        /// 偷取强化屠龙buff 并且生成强化宝石
        /// </summary>
        public object ExecuteAddEnhanceDragonSlayerBuff(AbstractBattleUnit addUnit, AbstractBattleUnit transferUnit, BattleLogicModel model, BattleBuff buff)
        {
            // A null, zero-HP or dead receiver or source returns null before anything changes.
            if (addUnit == null || addUnit.Hp <= 0 || addUnit.isDead())
            {
                return null;
            }
            if (transferUnit == null || transferUnit.Hp <= 0 || transferUnit.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            if (buff == null || buff.conf == null || buff.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
            {
                return null;
            }

            Impact328TransferAnimParam impact328TransferAnimParam = new Impact328TransferAnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            // 先让被添加者获得强化屠龙buff
            object addBuffAnimParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, addUnit, buff.conf, buff.getLevel(), transferUnit, model, 0, 0);
            if (addBuffAnimParam != null)
            {
                impact328TransferAnimParam.SameTimeShow.Add(addBuffAnimParam);
                // A buff-icon refresh for the receiver is shown together with the add.
                AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
                animParam4Buffs.Allocate(addUnit);
                impact328TransferAnimParam.SameTimeShow.Add(animParam4Buffs);
            }

            // 执行强化宝石逻辑
            if (buff.conf.data2 == 0)
            {
                // 一转宝石
                object ehanceOneDragonSlayer = EnhanceOneDragonSlayer(addUnit, model, buff);
                // Placement follows data2: 0 places one gem, 1 places up to two, and other values
                // place none. The helpers record placement in the fields of the passed buff object
                // and return null when a placement is already recorded.
                if (ehanceOneDragonSlayer != null)
                {
                    impact328TransferAnimParam.SameTimeShow.Add(ehanceOneDragonSlayer);
                }
            }
            else if (buff.conf.data2 == 1)
            {
                // 两转宝石
                object ehanceOneDragonSlayer = EnhanceTwoDragonSlayer(addUnit, model, buff);
                if (ehanceOneDragonSlayer != null)
                {
                    impact328TransferAnimParam.SameTimeShow.Add(ehanceOneDragonSlayer);
                }
            }
            // The wrapper is returned even when its group is empty.
            return impact328TransferAnimParam;
        }
        /// <summary>
        /// 清除强化屠龙buff 并且清除强化宝石
        /// </summary>
        public object ExecuteClearEnhanceDragonSlayerBuff(AbstractBattleUnit stolenUnit, BattleLogicModel model, BattleBuff buff)
        {
            // Only a living robbed unit is processed. Otherwise null is returned and the records
            // stay as they are.
            if (stolenUnit == null || stolenUnit.Hp <= 0 || stolenUnit.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            if (buff == null || buff.conf == null || buff.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
            {
                return null;
            }
            // 清除buff中记录的色块id
            buff.attackedNum = 0;
            // Both slots are reset before the board scan, so any later placement against this buff
            // object starts from empty.
            buff.attackNum = 0;

            // The gem side searched follows the robbed unit: Enemy for monsters, Friend otherwise.
            DragonSlayerGemType dragonSlayerGemType = stolenUnit.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            Impact328TransferAnimParam impact328TransferAnimParam = new Impact328TransferAnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            // In one-gem mode, only the first gem whose enhancer is this exact unit object is
            // unmarked.
            if (buff.conf.data2 == 0)
            {
                // 一转宝石
                for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                {
                    BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                    if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType &&
                        battleGridItem.getMiData().getEhanceDragonHuman() == stolenUnit)
                    {
                        battleGridItem.setEnhanceDragonHuman(null);

                        // The view param carries the gem id and a snapshot of the robbed unit. At
                        // play time the snapshot decides which gem side to clear.
                        ImpactClearEnhanceDragonAnimParam animParam = new ImpactClearEnhanceDragonAnimParam()
                        {
                            matchItemUnid = battleGridItem.unitId
                        };
                        animParam.t = BattleUnitSnapshot.Allocate(stolenUnit);
                        impact328TransferAnimParam.SameTimeShow.Add(animParam);
                        break;
                    }
                }
            }
            else if (buff.conf.data2 == 1)
            {
                // 两转宝石
                int i = 0;
                // In two-gem mode one shared param gathers the ids of up to two unmarked gems. i
                // counts the matches, the scan stops at the second, and the param is added even
                // when its list is empty.
                ImpactClearEnhanceDragonTwoAnimParam animParam = new ImpactClearEnhanceDragonTwoAnimParam()
                {
                    MatchItemUnidList = new List<int>()
                };
                for (int j = 0; j < model.getGridsModel().cellArr.Count; j++)
                {
                    BattleGridItem battleGridItem = model.getGridsModel().cellArr[j];
                    if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType &&
                        battleGridItem.getMiData().getEhanceDragonHuman() == stolenUnit)
                    {
                        battleGridItem.setEnhanceDragonHuman(null);

                        i += 1;
                        animParam.MatchItemUnidList.Add(battleGridItem.unitId);
                        // The snapshot is assigned only when a gem matches, so with no match t is
                        // left unassigned on this param.
                        animParam.t = BattleUnitSnapshot.Allocate(stolenUnit);

                        if (i >= 2)
                        {
                            break;
                        }
                    }
                }
                impact328TransferAnimParam.SameTimeShow.Add(animParam);
            }
            return impact328TransferAnimParam;
        }

        /// <summary>
        /// Places one enhanced gem for mine unless a gem recorded in buff.attackedNum is still on
        /// the board. Uses the same side rule as the caster path.
        /// </summary>
        private object EnhanceOneDragonSlayer(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff buff)
        {
            if (mine == null)
            {
                return null;
            }
            if (buff == null)
            {
                return null;
            }
            DragonSlayerGemType dragonSlayerGemType = mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            if (buff.attackedNum > 0)
            {
                bool b = false;
                for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                {
                    BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                    if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType &&
                    battleGridItem.getMiData().getEhanceDragonHuman() != null &&
                    battleGridItem.getMiData().getEhanceDragonHuman().getConfId() == buff.attackedNum)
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
            Impact327AnimParam impact327AnimParam = new Impact327AnimParam()
            {
                effectDelay = 0
            };
            // Takes the first free gem of the side in cell order. With none free, matchItemUnid
            // stays 0 and the view marks nothing.
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType && battleGridItem.getMiData().getEhanceDragonHuman() == null)
                {
                    battleGridItem.setEnhanceDragonHuman(mine);
                    buff.attackedNum = mine.getConfId();
                    impact327AnimParam.matchItemUnid = battleGridItem.unitId;
                    impact327AnimParam.enhanceDragonHuman = BattleUnitPos.Allocate(mine);
                    break;
                }
            }
            return impact327AnimParam;
        }

        //两张
        private object EnhanceTwoDragonSlayer(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff buff)
        {
            if (mine == null)
            {
                return null;
            }
            if (buff == null)
            {
                return null;
            }
            DragonSlayerGemType dragonSlayerGemType = mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            // Same two-slot rule as the caster path. Both slots set returns null. Otherwise each
            // free gem fills attackedNum and then attackNum with mine's conf id, and a third gem
            // stops the loop.
            if (buff.attackedNum > 0 && buff.attackNum > 0)
            {
                return null;
            }
            Impact327TwoAnimParam impact327AnimParam = new Impact327TwoAnimParam()
            {
                effectDelay = 0,
                matchItemUnidList = new List<int>()
            };
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                if (battleGridItem.getMiData().getGemType() == dragonSlayerGemType && battleGridItem.getMiData().getEhanceDragonHuman() == null)
                {
                    if (buff.attackedNum != mine.getConfId())
                    {
                        buff.attackedNum = mine.getConfId();
                    }
                    else
                    {
                        if (buff.attackNum == mine.getConfId())
                        {
                            break;
                        }
                        buff.attackNum = mine.getConfId();
                    }
                    battleGridItem.setEnhanceDragonHuman(mine);
                    impact327AnimParam.matchItemUnidList.Add(battleGridItem.unitId);
                    impact327AnimParam.enhanceDragonHuman = BattleUnitPos.Allocate(mine);
                }
            }
            return impact327AnimParam;
        }

        public static Impact328_EnhanceDragonSlayerBuffTransfer getInstance()
        {
            if (instance == null)
            {
                instance = new Impact328_EnhanceDragonSlayerBuffTransfer();
            }
            return instance;
        }
    }
}
