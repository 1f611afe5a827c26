/*
 * Animation step passing addPower and maxPower to the battle scene's
 * UpdateQuestLevelSkill4FullEnergy, then finishing at once.
 */
using System.Collections;

namespace Hot_Project
{
	public class AnimParam4QuestLevelSkillCurPower : AnimParamBase
	{
		public override IEnumerator ExecuteAnim()
		{
			HotSingleton<BattleManager>.Instance.BattleScene.UpdateQuestLevelSkill4FullEnergy(this.addPower, this.maxPower);
			yield break;
		}

		public int addPower;

		public int maxPower;
	}
}
