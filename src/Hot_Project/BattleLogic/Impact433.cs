
/*
 * Casts the skill named by a buff's data1 from a living unit, at the buff's level, and returns
 * that skill's effect parameter for animation. The unit's opposing side is passed as the first
 * target list, so a monster aims at heroes and any other unit aims at enemies. Missing arguments,
 * configuration or skill yield null.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact433 : ImpactFuncInterface
	{
		private static Impact433 instance;

		/// <summary>
		/// 如何添加后续效果，需要确保不会重复移除技能
		/// @see BattleLogicModel Execute() other.RemoveImpact(impactSn);
		/// </summary>
		/// <param name="target"> 被触发主公角色</param>
		/// <param name="buff"> 配置文件</param>
		/// <param name="model"> 战斗实例</param>
		/// <returns></returns>
		public object Execute(AbstractBattleUnit target, BattleBuff buff, BattleLogicModel model)
		{
			if (target == null || buff == null || model == null)
			{
				return null;
			}

			// Only health of exactly zero, or the dead flag, stops the cast.
			if (target.Hp == 0 || target.isDead())
			{
				return null;
			}

			ConfImpact conf = buff.getConf();
			if (conf == null)
			{
				return null;
			}
			
			ConfSkill confSkill = ConfSkill.Get(conf.data1);
			if (confSkill == null)
			{
				return null;
			}
			BattleSkill skill = new BattleSkill(model, confSkill, target, buff.getLevel(), false);

			if (target.isMonster())
			{
				skill.SetTarget(target, model.getAllHeros(), model.getEnemies(), target.isMonster());
			}
			else
			{
				skill.SetTarget(target, model.getEnemies(), model.getAllHeros(), target.isMonster());
			}

			skill.DoEffect(null);

			return skill.doEffectParam;
		}


		public static Impact433 getInstance()
		{
			if (instance == null)
			{
				instance = new Impact433();
			}

			return instance;
		}
	}
}
