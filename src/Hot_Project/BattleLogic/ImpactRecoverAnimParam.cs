/*
 * Replays a heal. When a config is present it may wait and then shows the impact's hit effect. It
 * then syncs the unit to its snapshot, shows the heal number, and starts the unit's recover
 * animation.
 */
namespace Hot_Project.BattleLogic
{
	using System.Collections;
	using UnityEngine;

	public class ImpactRecoverAnimParam : AnimParamBase
	{
		public RecoverDataAnimParam recoverDataAnimParam;
		public bool isBuff = true;

		public override IEnumerator ExecuteAnim()
		{
			if (recoverDataAnimParam == null)
			{
				yield break;
			}
			RecoverDataAnimParam recoverAnimItem = recoverDataAnimParam;
			BattleHuman recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverAnimItem.target);
			if (recoverTarget != null)
			{
				ConfImpact confImpact = recoverAnimItem.confImpact;
				if (confImpact != null)
				{
					// delayEffect2 is in milliseconds, so 300 waits 0.3 s before the effect; both
					// branches show the same effect.
					if (confImpact.delayEffect2 > 0)
					{
						yield return new WaitForSeconds((float)confImpact.delayEffect2 / 1000f);
						MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
						ShowWhiteColor(confImpact, recoverTarget);
					}
					else
					{
						MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
						ShowWhiteColor(confImpact, recoverTarget);
					}
				}
				// The sync comes after the effect and any delay, so the HP shown changes only once
				// the effect has played.
				recoverTarget.SyncWithLogic(recoverAnimItem.target);
				if (recoverAnimItem.BattleUnitRecoverAnimParam != null)
				{
					// Heal numbers appear only if the view unit has HP after the sync; the recover
					// animation below runs either way.
					if (recoverTarget.getHp() > 0L)
					{
						int realRecover = recoverAnimItem.BattleUnitRecoverAnimParam.RealRecover;
						if (confImpact != null)
						{
							// With a config, the number uses its delayTime and buffIcon; without
							// one, there is no delay and no icon.
							recoverTarget.GetUI().skillRecover(realRecover, recoverAnimItem.confImpact.delayTime, null, recoverAnimItem.confImpact.buffIcon, 0f, "huixue_fnt", isBuff);
						}
						else
						{
							recoverTarget.GetUI().skillRecover(realRecover, 0f, null, "", 0f, "huixue_fnt", isBuff);
						}
					}
					// The recover animation is started without waiting for it.
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(recoverAnimItem.BattleUnitRecoverAnimParam.ExecuteAnim());
				}
			}
		}
	}
}
