/*
 * Caps incoming damage at a value set on a buff held by a living unit, and replays the capped hit
 * on screen. Execute rewrites damage and buffIcon by reference and reports whether a cap applied.
 * Impact427AnimParam then shows the hurt animation, the damage number with that icon, and the
 * refreshed health.
 */
using System;
using System.Collections;

namespace Hot_Project.BattleLogic
{
	public class Impact427 : ImpactFuncInterface
	{
		private static Impact427 instance;

		public bool Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, bool isSpecialSkill, ref int damage, ref string buffIcon)
		{
			if (mine == null)
			{
				return false;
			}

			if (mine.isDead() || mine.Hp <= 0)
			{
				return false;
			}

			BattleBuff battleBuff = mine.getBuffWithType((int)ImpactType.Impact427, 0);
			if (battleBuff != null)
			{
				ConfImpact conf = battleBuff.getConf();
				if (conf != null)
				{
					// Example: damage 500 with data1 at 100 becomes 100; damage 80 stays 80, yet
					// true is still returned and the icon is still set.
					damage = Math.Min(damage, conf.data1);
					buffIcon = conf.buffIcon;
					return true;
				}
			}

			return false;
		}

		public static Impact427 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact427();
			}
			return instance;
		}
	}

	public class Impact427AnimParam : AnimParamBase
	{
		public HurtDataAnimParam hurtDataAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			if (hurtDataAnimParam != null)
			{
				HurtDataAnimParam hurtData = hurtDataAnimParam;
				BattleHuman human = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtData.hurtTarget);
				if (human != null)
				{
					human.SyncWithLogic(hurtData.hurtTarget);
					if (hurtData.BattleUnitHurtAnimParam != null)
					{
						// The hurt animation runs as a separate coroutine, so the damage text and
						// the health refresh do not wait for it.
						HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtData.BattleUnitHurtAnimParam));
					}
					LogUtil.LogErrorFormat("Impact427AnimParam  ExecuteAnim icon {0}", hurtData.confImpact.buffIcon);
					human.GetUI().showDamageUI(hurtData.playDamage, hurtData.damage, null, hurtData.confImpact.buffIcon);
					human.GetUI().RefreshHp();
					human.HurtMovie(null);
				}
			}

			yield break;
		}
	}
}
