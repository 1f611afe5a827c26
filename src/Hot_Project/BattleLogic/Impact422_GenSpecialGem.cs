/*
 * Rolls a chance to create a special gem when the caster holds a resist buff of this impact type,
 * and packages the result for playback. Execute picks the chance from the buff's rate table by how
 * many members of the caster's family are on its side, and adds any bonus buff. On success it
 * hands gem creation to ImpactCreateSpecialGem. The logic runs first and returns the parameter
 * object. Impact422AnimParam later replays the gem animation and then the hit effect on the
 * caster, found again through a snapshot.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact422_RandomGenSpecialGem : ImpactFuncInterface
	{
		private static Impact422_RandomGenSpecialGem instance;

		public object Execute(AbstractBattleUnit cast, BattleLogicModel model)
		{
			if (cast == null)
			{
				return null;
			}

			if (cast.isDead() || cast.Hp <= 0)
			{
				return null;
			}

			BattleBuff buff = cast.GetResistBuffWithType((int)ImpactType.Impact422_RandomGenSpecialGem);
			if (buff == null)
			{
				return null;
			}

			ConfImpact conf = buff.getConf();
			if (conf == null)
			{
				return null;
			}

			// Family 0 stops the roll; any other family is looked up as a key in the member count
			// dictionary of the caster's side.
			int family = cast.getFamily();
			if (family == 0)
			{
				return null;
			}

			int memberCount = 0;
			// The count comes from the enemy or the hero dictionary, depending on the caster's
			// side; a family missing from it leaves the count at zero.
			if (cast.isEnemy())
			{
				if (model._memberEnemyCount.ContainsKey(family))
				{
					memberCount = model._memberEnemyCount[family];
				}
			}
			else
			{
				if (model._memberHeroCount.ContainsKey(family))
				{
					memberCount = model._memberHeroCount[family];
				}
			}

			// 计算几率
			int rate = 50;
			// Example: two family members and a rate table of [30,40,60] give 40; zero members, or
			// more members than table entries, keep the default of 50.
			if (memberCount > 0 && memberCount <= conf.rate.Length)
			{
				rate = conf.rate[memberCount - 1];
			}

			BattleBuff rateBuff = cast.getBuffWithType((int)ImpactType.Impact557_AddCreateSpecialGemRateBuff, 0);
			if (rateBuff != null)
			{
				// The bonus buff indexes its own rate table by its level, so level 1 reads entry
				// 0.
				rate += rateBuff.getConf().rate[rateBuff.getLevel() - 1];
			}

			bool isSuccess = BattleLogicUtils.isSuccess(model, rate, model.rand, BattleRandomType.IS_SUCCESS_GEN_SPECIAL_GEM, rate);

			Impact422AnimParam animParam = new Impact422AnimParam();
			if (isSuccess)
			{
				object impactCreateSpecialGemAnimParam = ImpactCreateSpecialGem.getInstance().GenerateLevelInitSpecialGem(cast, null, conf, model);
				if (impactCreateSpecialGemAnimParam != null)
				{
					animParam.impactCreateSpecialGemAnimParam = impactCreateSpecialGemAnimParam as ImpactCreateSpecialGemAnimParam;
					animParam.Mine = BattleUnitSnapshot.Allocate(cast);
					animParam.ConfImpact = conf;
				}
				// On success a parameter object is returned even when gem creation yields null;
				// its fields then stay unset and the animation stops early.
				return animParam;
			}

			return null;
		}

		public static Impact422_RandomGenSpecialGem getInstance()
		{
			if (instance == null)
			{
				instance = new Impact422_RandomGenSpecialGem();
			}
			return instance;
		}
	}

	public class Impact422AnimParam : AnimParamBase
	{
		public ImpactCreateSpecialGemAnimParam impactCreateSpecialGemAnimParam;
		public BattleUnitSnapshot Mine;
		public ConfImpact ConfImpact;

		public override IEnumerator ExecuteAnim()
		{
			BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
			if (mine == null)
			{
				yield break;
			}
			if (impactCreateSpecialGemAnimParam == null)
			{
				yield break;
			}
			yield return impactCreateSpecialGemAnimParam.ExecuteAnim();
			if (ConfImpact == null)
			{
				yield break;
			}
			MatchEffectManager.showSKillEffectNew(mine, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
		}
	}
}
