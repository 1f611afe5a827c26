/*
 * Animation step that pushes the current and maximum dragon gem skill mana to the battle scene,
 * then finishes.
 */
using System.Collections;

namespace Hot_Project
{
	public class AnimParam4DragonGemQuestUpdateMana : AnimParamBase
	{
		public override IEnumerator ExecuteAnim()
		{
			HotSingleton<BattleManager>.Instance.BattleScene.UpdateDragonGemSkillMana(this.currentMana, this.maxMana);
			yield break;
		}

		public int currentMana;

		public int maxMana;
	}
}
