/*
 * Casts a configured alliance skill at its level every Per rounds, with no caster, and keeps the
 * animation data in doEffectParam, which is null on rounds that don't fire.
 */
using System.Runtime.CompilerServices;

namespace Hot_Project.BattleLogic
{
	public class SpecialZhuFuSkillData
	{
		public int skillId;

		public int level = 1;

		private int per;

		public BattleAlllianceSkillDoEffectAnimParam doEffectParam;

		public int Per
		{
			get
			{
				return this.per;
			}
			set
			{
				// Non-positive intervals are logged and replaced by 1, so the skill fires every
				// round.
				if (value <= 0)
				{
					HotLog.Error("技能触发的回合间隔配置的不合法{0},已设置为默认值1", new object[] { value });
					this.per = 1;
				}
				else
				{
					this.per = value;
				}
			}
		}

		public void Trigger(BattleLogicModel model, int roundTimes)
		{
			this.doEffectParam = null;
			// With Per 3, roundTimes 2, 5 and 8 fire, since roundTimes + 1 must be a multiple of
			// Per.
			if ((roundTimes + 1) % this.Per != 0)
			{
				return;
			}
			HotLog.Info("#祝福# 触发,当前回合数:{0}", new object[] { roundTimes });
			ConfSkill confSkill = ConfSkill.Get(this.skillId);
			if (confSkill == null)
			{
				HotLog.Error("技能skill表不存在sn:" + this.skillId, new object[0]);
				return;
			}
			AllianceBattleSkill allianceBattleSkill = new AllianceBattleSkill(model, confSkill, null, this.level, 0);
			allianceBattleSkill.setTarget<BattleMonster, BattleHero>(null, model.getEnemies(), model.getAllHeros(), false);
			allianceBattleSkill.doEffect(null);
			this.doEffectParam = allianceBattleSkill.doEffectParam;
		}
	}
}
