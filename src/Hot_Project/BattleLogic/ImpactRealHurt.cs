/*
 * Applies a fixed amount of damage to a unit through its Hurt method and packages the outcome for
 * the view. It returns null for a unit with no HP. Otherwise the result holds the amounts Hurt
 * reported, the unit's hurt anim param, a snapshot taken after the hit, and an optional icon
 * override.
 */
namespace Hot_Project.BattleLogic
{
	using UnityEngine;

	public class ImpactRealHurt : ImpactFuncInterface
	{
		private static ImpactRealHurt instance;

		public object Execute(AbstractBattleUnit target, ConfImpact confImpact, int damage, bool isSpecialSkill = true, HurtSource hurtSource = HurtSource.HurtSkill, string specialDamageIcon = "")
		{
			ImpactRealHurtAnimParam animParam = new ImpactRealHurtAnimParam();
			if (target.Hp <= 0)
			{
				return null;
			}
			int playAnimDamage = damage;
			HurtParam param = new HurtParam();
			// Hurt fills realDamage and playAnimDamage, which are read back below; both start at
			// zero, so any value Hurt leaves unset reads as 0.
			param.damage = playAnimDamage;
			param.realDamage = 0;
			param.playAnimDamage = 0;
			param.isSpecialSkill = isSpecialSkill;
			param.hurtSource = hurtSource;
			target.Hurt(param);
			int playDamage = param.realDamage;
			playAnimDamage = param.playAnimDamage;
			animParam.HurtDataAnimParam = new HurtDataAnimParam
			{
				damage = playAnimDamage,
				playDamage = playDamage,
				BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
				hurtTarget = BattleUnitSnapshot.Allocate(target),
				confImpact = confImpact
			};
			// An empty icon becomes string.Empty, which ImpactRealHurtAnimParam reads as a signal
			// to use the impact's buffIcon.
			animParam.specialDamageIcon = (specialDamageIcon == "" ? string.Empty : specialDamageIcon);
			return animParam;
		}

		public static ImpactRealHurt getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactRealHurt();
			}
			return instance;
		}
	}
}
