/*
 * Casts a configured skill from the given hero every Per rounds, running targeting and effects
 * through BattleSkill and keeping the resulting animation data in doEffectParam for the caller.
 */
using System.Runtime.CompilerServices;

namespace Hot_Project.BattleLogic
{
	public class InfiniteLevelSkillData
	{
		public int skillId;

		public int level = 1;

		private int per;

		public BattleSkillDoEffectAnimParam doEffectParam;

		public int Per
		{
			get
			{
				return this.per;
			}
			set
			{
				// Non-positive values are logged and ignored, so per keeps its previous value,
				// which is 0 until a valid one is set.
				if (value <= 0)
				{
					HotLog.Error("技能触发的回合间隔配置{0},进入就触发,技能id {1}", new object[] { value, this.skillId });
				}
				else
				{
					this.per = value;
				}
			}
		}

		public void Trigger(BattleLogicModel model, int roundTimes, BattleHero battleHero)
		{
			if (this.Per == 0)
			{
				return;
			}
			this.doEffectParam = null;
			// Fires when roundTimes + 1 is a multiple of Per: with Per 2, roundTimes 1, 3 and 5
			// fire. doEffectParam stays null on rounds that don't fire.
			if ((roundTimes + 1) % this.Per != 0)
			{
				return;
			}
			ConfSkill confSkill = ConfSkill.Get(this.skillId);
			if (confSkill == null)
			{
				HotLog.Error("技能skill表不存在sn:" + this.skillId, new object[0]);
				return;
			}
			AbstractBattleUnit battleUnit = battleHero;
			if (battleUnit == null)
			{
				return;
			}
			BattleSkill battleSkill = new BattleSkill(model, confSkill, battleUnit, 1, false, 0, 0);
			battleSkill.SetTarget<BattleMonster, BattleHero>(battleUnit, model.getEnemies(), model.getAllHeros(), false);
			battleSkill.DoEffect(null);
			this.doEffectParam = battleSkill.doEffectParam;
		}

		public InfiniteLevelSkillData()
		{
		}
	}
}
