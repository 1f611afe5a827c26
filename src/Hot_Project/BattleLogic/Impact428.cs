/*
 * Heals every friend of a living unit in proportion to how many buffs were just cleared, when the
 * unit holds a resist buff of this type. Each heal goes through ImpactRecover, and its animation
 * parameter is collected in Impact428AnimParam, whose own coroutine plays nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact428 : ImpactFuncInterface
	{
		private static Impact428 instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, int clearBuffCount)
		{
			if (mine == null)
			{
				return null;
			}

			if (mine.isDead() || mine.Hp <= 0)
			{
				return null;
			}

			Impact428AnimParam impact428AnimParam = new Impact428AnimParam();

			BattleBuff buff = mine.GetResistBuff((int)ImpactType.Impact428);
			if (buff != null)
			{
				ConfImpact conf = buff.getConf();
				// Only data2 clears are counted. For example, data1 50, data2 3 and 5 clears heal
				// each friend by 150, while zero clears heal nobody.
				int countedClears = Math.Min(clearBuffCount, conf.data2);
				if (countedClears > 0)
				{
					foreach (AbstractBattleUnit u in mine.getFriends())
					{
						object animParam = ImpactRecover.getInstance().Execute(u, conf.data1 * countedClears, conf, false, false);
						if (animParam != null)
						{
							impact428AnimParam.impactRecoverAnimParams.Add(animParam as ImpactRecoverAnimParam);
						}
					}
				}
			}

			// A parameter object is returned for any living unit, even one that holds no such
			// buff.
			return impact428AnimParam;
		}

		public static Impact428 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact428();
			}
			return instance;
		}
	}

	public class Impact428AnimParam : AnimParamBase
	{
		public List<ImpactRecoverAnimParam> impactRecoverAnimParams = new List<ImpactRecoverAnimParam>();

		public override IEnumerator ExecuteAnim()
		{
			yield break;
		}
	}
}
