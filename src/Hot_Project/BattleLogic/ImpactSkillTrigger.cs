/*
 * Casts the skill with id skillSn on behalf of a living unit against a given target. It builds a
 * BattleSkill at the unit's skill level and sets its targets from the model's hero and enemy lists
 * according to the caster's side. It then runs DoEffect on the target and collects the resulting
 * anim param for simultaneous playback.
 */
namespace Hot_Project.BattleLogic
{

	public class ImpactSkillTrigger : ImpactFuncInterface
	{
		private static ImpactSkillTrigger instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, int skillSn)
		{
			if (mine == null || mine.isDead() || mine.Hp <= 0)
			{
				return null;
			}
			if (model == null)
			{
				return null;
			}
			// Unknown ids return null before anything is built.
			ConfSkill confSkill = ConfSkill.Get(skillSn);
			if (confSkill == null)
			{
				return null;
			}
			ImpactSkillTriggerAnimParam impactSkillTriggerAnimParam = new ImpactSkillTriggerAnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow()
			};
			BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, mine.getSkillLevel(), false, 0, 0);
			// For a monster caster, the type arguments and the list order are swapped, so
			// BattleHero is paired with getAllHeros and BattleMonster with getEnemies in both
			// cases.
			if (mine.isMonster())
			{
				battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
			}
			else
			{
				battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
			}
			battleSkill.DoEffect(target);
			// doEffectParam is read after DoEffect and is added only when it was set.
			if (battleSkill.doEffectParam != null)
			{
				impactSkillTriggerAnimParam.SameTimeShow.Add(battleSkill.doEffectParam);
			}
			return impactSkillTriggerAnimParam;
		}

		/// <summary>
		/// Creates the single shared handler on the first call.
		/// </summary>
		public static ImpactSkillTrigger getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactSkillTrigger();
			}
			return instance;
		}
	}
}
