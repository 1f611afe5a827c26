/*
 * Tracks a quest-level skill's power gauge, held between 0 and maxPower, and whether the skill can
 * be cast, which needs both an existing config row and a full gauge. AddSkillPower fills the gauge
 * and leaves animation data for the view; ClearSkillPower empties it.
 */
using System.Runtime.CompilerServices;

namespace Hot_Project.BattleLogic
{
	public class QuestLevelSkillData
	{
		private int skillId;

		private int curPower;

		private int targetCount;

		private int targetColor;

		public ConfSkill confSkill;

		public int maxPower = 100;

		public AnimParam4QuestLevelSkillCurPower questLevelSkillCurPower;

		public QuestLevelSkillData(int startSkillId, int maxPower, int targetCount, int targetColor)
		{
			this.SkillId = startSkillId;
			this.maxPower = maxPower;
			this.curPower = 0;
			this.TargetCount = targetCount;
			this.TargetColor = targetColor;
			this.confSkill = ConfSkill.Get(this.SkillId);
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

		public int TargetCount
		{
			get
			{
				return this.targetCount;
			}
			set
			{
				this.targetCount = value;
			}
		}

		public int TargetColor
		{
			get
			{
				return this.targetColor;
			}
			set
			{
				this.targetColor = value;
			}
		}

		public bool IsCanSkill
		{
			get
			{
				return this.confSkill != null && this.IsMaxSkillPower();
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
				// Assignments are clamped: with maxPower 100, setting 130 stores 100 and setting
				// -5 stores 0.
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

		public void AddSkillPower(int addValue)
		{
			// questLevelSkillCurPower stays null when the gauge was already full, so a caller can
			// tell that no power was added.
			this.questLevelSkillCurPower = null;
			if (this.IsMaxSkillPower())
			{
				return;
			}
			this.questLevelSkillCurPower = new AnimParam4QuestLevelSkillCurPower();
			// With SkillId 0 or below no power is added, but the animation data is still filled.
			// addPower records the requested amount, not the clamped one: 90 plus 30 ends at 100
			// with addPower 30.
			if (this.SkillId > 0)
			{
				this.CurSkillPower += addValue;
				if (this.CurSkillPower > this.maxPower)
				{
					this.CurSkillPower = this.maxPower;
				}
			}
			this.questLevelSkillCurPower.addPower = addValue;
			this.questLevelSkillCurPower.maxPower = this.maxPower;
		}

		public void ClearSkillPower()
		{
			this.CurSkillPower = 0;
		}

		public bool IsMaxSkillPower()
		{
			return this.CurSkillPower >= this.maxPower;
		}
	}
}
