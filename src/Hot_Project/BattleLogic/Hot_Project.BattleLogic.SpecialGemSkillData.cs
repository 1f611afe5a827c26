/*
 * Casts a configured alliance skill at its level on every Trigger call, with no round filter and
 * no caster, and keeps the resulting animation data in doEffectParam.
 */
using System.Runtime.CompilerServices;

namespace Hot_Project.BattleLogic
{
	public class SpecialGemSkillData
	{
		public int skillId;

		public int level = 1;

		public BattleAlllianceSkillDoEffectAnimParam doEffectParam;

		public void Trigger(BattleLogicModel model, int roundTimes)
		{
			// Reset first, so doEffectParam is null when the config row is missing.
			this.doEffectParam = null;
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
