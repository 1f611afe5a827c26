/*
 * Removes the enhanced-gem marking from one board gem on the view side. It uses the robbed unit's
 * view object to pick the Enemy or Friend gem type. The gem is cleared only if it still has an
 * enhancer and belongs to that side.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearEnhanceDragonAnimParam : BaseBattleImpactAnimParam
    {
        public int matchItemUnid;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }
            if (matchItemUnid > 0)
            {
                DragonSlayerGemType dragonSlayerGemType = battleHuman.IsEnemy ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
                MatchItem matchItem = SysModel.Instance.getItem(matchItemUnid);
                // Items that are not found, already cleared, or on the other side are left as they
                // are.
                if (matchItem != null && matchItem.MIData.EnhanceDragonHuman != null && matchItem.MIData.GemType == dragonSlayerGemType)
                {
                    matchItem.SetEnhanceDragonSlayer(null, 0);
                }
            }
            yield return null;
        }
    }
}
