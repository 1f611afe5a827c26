/*
 * Runs a skill that either charges a gauge by powerPer per call until full (SkillFull) or is armed
 * once at battle start (OnlyBattleStart). TriggerSkill casts it when the trigger type matches and
 * the skill is armed, then disarms it and empties the gauge. The first alive human hero is the
 * caster, and s2SkillCurPower and skillEffectParam hold animation data for the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Hot_Project.BattleLogic
{
	public class S2SkillData
	{
		private int skillId;

		public int maxPower = 100;

		public int powerPer;

		private int curPower;

		private bool isCanSkill;

		private S2SkillData.TriggerType triggerType;

		public AnimParam4S2SkillCurPower s2SkillCurPower;

		public BattleSkillDoEffectAnimParam skillEffectParam;

		public bool IsCanSkill
		{
			get
			{
				S2SkillData.TriggerType triggerSkillType = this.TriggerSkillType;
				if (triggerSkillType != S2SkillData.TriggerType.SkillFull && triggerSkillType != S2SkillData.TriggerType.OnlyBattleStart)
				{
					return false;
				}
				return this.isCanSkill;
			}
			set
			{
				this.isCanSkill = value;
			}
		}

		public int CurSkillPower
		{
			get
			{
				return this.curPower;
			}
			set
			{
				if (value >= this.maxPower)
				{
					this.curPower = this.maxPower;
				}
				else if (value < 0)
				{
					this.curPower = 0;
				}
				else
				{
					this.curPower = value;
				}
			}
		}

		public int SkillId
		{
			get
			{
				return this.skillId;
			}
			set
			{
				this.skillId = value;
			}
		}

		public S2SkillData.TriggerType TriggerSkillType
		{
			get
			{
				return this.triggerType;
			}
			set
			{
				this.triggerType = value;
				// Choosing OnlyBattleStart arms the skill at once; switching to SkillFull leaves
				// the flag as it was.
				if (this.TriggerSkillType == S2SkillData.TriggerType.OnlyBattleStart)
				{
					this.isCanSkill = true;
				}
			}
		}

		public void AddSkillPower(BattleLogicModel model)
		{
			// A new parameter is made on every call, so for OnlyBattleStart it keeps its default
			// values.
			this.s2SkillCurPower = new AnimParam4S2SkillCurPower();
			if (this.TriggerSkillType != S2SkillData.TriggerType.SkillFull)
			{
				return;
			}
			this.IsCanSkill = false;
			if (this.SkillId > 0)
			{
				// The skill is armed only on the call after the gauge fills: with maxPower 100 and
				// powerPer 50, calls one and two reach 50 and 100, and call three arms it.
				if (this.IsMaxAllianceSkillPower())
				{
					this.IsCanSkill = true;
				}
				else
				{
					this.CurSkillPower += this.powerPer;
				}
			}
			this.s2SkillCurPower.curPower = this.CurSkillPower;
			this.s2SkillCurPower.maxPower = this.maxPower;
		}

		public void ClearAllianceSkillPower()
		{
			this.CurSkillPower = 0;
		}

		public bool IsMaxAllianceSkillPower()
		{
			return this.CurSkillPower >= this.maxPower;
		}

		public void TriggerSkill(S2SkillData.TriggerType triggerType, Action callBack, BattleLogicModel model)
		{
			if (this.TriggerSkillType != triggerType)
			{
				return;
			}
			if (!this.IsCanSkill)
			{
				return;
			}
			// The skill is disarmed before the id and config checks, so a failed cast still uses
			// up the trigger.
			this.IsCanSkill = false;
			if (this.SkillId > 0)
			{
				HotLog.Info("#S2# 场地技能释放:{0}", new object[] { this.SkillId });
				this.ClearAllianceSkillPower();
				ConfSkill confSkill = ConfSkill.Get(this.SkillId);
				if (confSkill == null)
				{
					HotLog.Error("sn:{0}在技能表中找不到", new object[] { this.SkillId });
				}
				else
				{
					List<AbstractBattleUnit> aliveHerosHuman = model.getAliveHerosHuman();
					// Here the gauge is already empty and callBack is not invoked; it is also
					// skipped when the config row is missing.
					if (aliveHerosHuman.Count <= 0)
					{
						return;
					}
					AbstractBattleUnit abstractBattleUnit = aliveHerosHuman[0];
					BattleSkill battleSkill = new BattleSkill(model, confSkill, abstractBattleUnit, 1, false, 0, 0);
					battleSkill.SetTarget<BattleMonster, BattleHero>(abstractBattleUnit, model.getEnemies(), model.getAllHeros(), false);
					battleSkill.DoEffect(null);
					this.skillEffectParam = battleSkill.doEffectParam;
					callBack();
				}
			}
			else
			{
				callBack();
			}
		}

		public enum TriggerType
		{
			SkillFull,
			OnlyBattleStart
		}
	}
}
