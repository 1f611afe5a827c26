/*
 * Animation step that pushes the current and maximum dragon gem skill combo to the battle scene,
 * then finishes.
 */
using System.Collections;

namespace Hot_Project
{
	public class AnimParam4DragonGemQuestUpdateCombo : AnimParamBase
	{
		public override IEnumerator ExecuteAnim()
		{
			HotSingleton<BattleManager>.Instance.BattleScene.UpdateDragonGemSkillCombo(this.currentCombo, this.maxCombo);
			yield break;
		}

		public int currentCombo;

		public int maxCombo;
	}
}
