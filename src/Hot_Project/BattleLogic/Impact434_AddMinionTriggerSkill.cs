/*
 * After a minion joins, casts a skill from the unit that owns buffs of this type, at most once per
 * round per buff. Buffs of this type and the resist buff of this type are gathered into one list.
 * The skill depends on which minion was added; the first buff whose skill exists casts it and
 * returns its effect parameter.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact434_AddMinionTriggerSkill : ImpactFuncInterface
	{
		private static Impact434_AddMinionTriggerSkill instance;

		
		/// <summary>
		/// 添加随从之后判断是否要添加技能
		/// </summary>
		/// <param name="addMinion">添加的随从</param>
		/// <param name="mine">主体</param>
		/// <param name="model"></param>
		/// <returns></returns>
		public object TriggerAddMinion(BattleMinion addMinion, AbstractBattleUnit mine, BattleLogicModel model)
		{
			if (addMinion == null || mine == null || model == null)
			{
				return null;
			}

			if (mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			List<BattleBuff> buffs = mine.getBuffWithType((int)ImpactType.Impact434_AddMinionTriggerSkill);
			BattleBuff buffResist = mine.GetResistBuff((int)ImpactType.Impact434_AddMinionTriggerSkill);
			if (buffs == null)
			{
				buffs = new List<BattleBuff>();
			}
			if (buffResist != null)
			{
				buffs.Add(buffResist);
			}
			if (buffs.Count == 0)
			{
				return null;
			}

			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff buff = buffs[i];
				// A buff that cannot act this round ends the whole call with null, so later buffs
				// in the list are not tried.
				if (!buff.canTakeEffectThisRound(model))
				{
					return null;
				}

				buff.passedRound = model.roundTimes;

				// data1 is the default skill; num lists minion sns, and rate holds the matching
				// skill at the same index. Example: num [101,102], rate [9001,9002] and minion sn
				// 102 give skill 9002.
				int skillSn = buff.conf.data1;
				for (int j = 0; j < buff.conf.num.Length; j++)
				{
					if (buff.conf.num[j] == addMinion.config.sn)
					{
						skillSn = buff.conf.rate[j];
						break;
					}
				}
				
				ConfSkill confSkill = ConfSkill.Get(skillSn);
				if (confSkill != null)
				{
					BattleSkill skill = new BattleSkill(model, confSkill, mine, buff.getLevel(), false);
					// The unit's opposing side goes first as the target list.
					if (mine.isMonster())
					{
						skill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
					}
					else
					{
						skill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
					}

					skill.DoEffect(null);

					return skill.doEffectParam;
				}
			}

			return null;
		}

		public static Impact434_AddMinionTriggerSkill getInstance()
		{
			if (instance == null)
			{
				instance = new Impact434_AddMinionTriggerSkill();
			}

			return instance;
		}
	}
}
