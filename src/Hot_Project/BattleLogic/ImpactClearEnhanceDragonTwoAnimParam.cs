/*
 * Removes the enhanced-gem marking from each listed board gem on the view side, using the robbed
 * unit's view object to pick the Enemy or Friend gem type. Each id is looked up on its own, and
 * items not found, gems without an enhancer and gems of the other side are skipped. If the unit's
 * view object is not found, nothing is cleared.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearEnhanceDragonTwoAnimParam : BaseBattleImpactAnimParam
    {
        public List<int> MatchItemUnidList;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            // The list must be non-null. The side is worked out again for each id from the same
            // view object, so it is the same for every gem.
            if (MatchItemUnidList.Count > 0)
            {
                for (int i = 0; i < MatchItemUnidList.Count; i++)
                {
                    int unid = MatchItemUnidList[i];
                    DragonSlayerGemType dragonSlayerGemType = battleHuman.IsEnemy ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
                    MatchItem matchItem = SysModel.Instance.getItem(unid);
                    if (matchItem != null && matchItem.MIData.EnhanceDragonHuman != null && matchItem.MIData.GemType == dragonSlayerGemType)
                    {
                        matchItem.SetEnhanceDragonSlayer(null, 0);
                    }
                }
            }
            yield return null;
        }
    }
}
