/*
 * Marks special gems on the board as enhanced for the side of the given unit. A cell qualifies
 * when it holds a special gem whose owner type matches that side: Enemy for a monster and Friend
 * for anything else. The enhance flag is set in logic at once, and the cell's unit id is recorded.
 * The recorded ids, the delay from data1 and the config's buff icon go into an Impact448AnimParam,
 * so the client can show the same cells changing.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神213   持有者上场时，回合开始时，魔神皇冠本身，以及场上所有魔神所创造的方块，全部强化为【万物宝石】
    /// </summary>
    public class Impact448_EnhanceSpecialGem : ImpactFuncInterface
    {
        private static Impact448_EnhanceSpecialGem instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact impact448Conf)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if(impact448Conf == null)
            {
                return null;
            }
            List<BattleGridItem> cellArr = model.getGridsModel().cellArr;
            if (cellArr == null || cellArr.Count == 0)
            {
                return null;
            }
            // The id list starts empty, so the returned parameter can hold zero ids when no cell
            // matches; the client step then does nothing.
            Impact448AnimParam animParam = new Impact448AnimParam()
            {
                matchItemUnidList = new List<int>(),
                effectDelay = impact448Conf.data1,
                buffIcon=impact448Conf.buffIcon
            };
            for (int i = 0; i < cellArr.Count; i++)
            {
                BattleGridItem gridItem = cellArr[i];
                if (gridItem == null)
                    continue;
                MatchItemData matchItemData = gridItem.getSpecialCellData();
                if (matchItemData == null)
                    continue;
                if (matchItemData.getSpecialGemType() == SpecialGemType.None)
                    continue;
                //筛选方块的拥有者
                SpecialGemOwnerType specialGemOwnerType = mine.isMonster() ? SpecialGemOwnerType.Enemy : SpecialGemOwnerType.Friend;
                SpecialGemOwnerType curGemOwnerType = matchItemData.getSpecialGemOwnerType();
                if(curGemOwnerType == specialGemOwnerType)
                {
                    // Logic state changes here; the animation parameter only replays it later.
                    matchItemData.SetEnhanceSpecialGem(true);
                    animParam.matchItemUnidList.Add(gridItem.unitId);
                }
            }
            return animParam;
        }

        public static Impact448_EnhanceSpecialGem getInstance()
        {
            if (instance == null)
            {
                instance = new Impact448_EnhanceSpecialGem();
            }
            return instance;
        }
    }
}
