/*
 * Gives start, end and bottom skill points that are all the same position, the battle manager's
 * current enemySkillPoint, and ignores layer change requests.
 */
using UnityEngine;

namespace Hot_Project
{
    public class BattleAllianceSkillItem : SkillPoint
    {
        public Vector3 getSkillStartPoint()
        {
            return HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint;
        }
        /// <summary>
        /// Read from the battle manager on each call, so the point follows any later change to
        /// battleInfo.
        /// </summary>
        public Vector3 getSkillEndPoint()
        {
            return HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint;
        }
        public Vector3 getSkillBottomPoint()
        {
            return HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint;
        }

        public void ChangeLayer(bool isChange)
        {
            return;
        }
    }
}
