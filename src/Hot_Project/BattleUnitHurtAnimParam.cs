/*
 * Holds the hurt data for one unit together with follow-up hurts, a death, minion damage and buff
 * changes; playback is handed whole to the shared hurt animation with no impact config. The second
 * class only starts its simultaneous effects, without awaiting them, and ends.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleUnitHurtAnimParam : AnimParam4Recursion
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        /// <summary>
        /// Lets one hurt carry further hurts, so the hurt data forms a tree.
        /// </summary>
        public List<BattleUnitHurtAnimParam> NextBattleUnitHurtAnimParamList;
        public BattleUnitDeadAnimParam MBattleUnitDeadAnimParam;
        public MinionHurtAnimParam MinionHurtAnimParam;
        public bool isObserver;
        public AnimParam4ShowSkillHurt skillHurt;
        public TalentSnapshot talentSnapshot;
        public AnimParam4Buffs param4Buffs;
        public AnimParam4Buffs impact325Param;
        public AddPowerDataAnimParam addPowerDataAnimParam;
        public bool IsRecoverMinion;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            yield return BattleHuman.BattleUnitHurtAnim(this, null);
        }
    }

	public class ClearBuffEffectAnimParam:AnimParamBase
	{
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

		public bool isAddShow;//是否是新增

		public override System.Collections.IEnumerator ExecuteAnim()
		{
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
			yield break;
		}
	}
}
