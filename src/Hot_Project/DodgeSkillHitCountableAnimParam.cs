/*
 * Shows a dodge on one unit: it syncs the unit with the snapshot, floats the localized dodge text
 * in the miss style, redraws the buff icons and calls the power animation with 0. A missing unit
 * does nothing.
 */
using Hot_Project.BattleLogic;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class DodgeSkillHitCountableAnimParam:AnimParamBase
	{
		public BattleUnitSnapshot Target;
		public override System.Collections.IEnumerator ExecuteAnim()
		{
			BattleHuman battleHuman =HotSingleton<BattleManager>.Instance.GetBattleHuman(Target);
			if (battleHuman != null)
			{
				battleHuman.SyncWithLogic(Target);
				battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_dodge"), DamageUI.missSkin);
				battleHuman.refreshBuffUI();
				battleHuman.addPowerMovie(0);
			}
            yield break;
        }
	}
}
