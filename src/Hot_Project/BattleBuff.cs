/*
 * Models one buff or debuff on a battle unit: it holds the impact config, level, remaining rounds,
 * stack count and hit counters, and turns them into an icon name and a localized tooltip. An
 * instance is either built from a config, computing its initial AddValue, or built from a
 * BattleBuffSnapshot and refreshed by SyncWithLogic, which overwrites the config, counters and
 * owners. getIcon and GetDesc only read this state; GetDesc picks a formula by conf.type and
 * passes the result to LanguageManager as the tooltip's argument.
 */
using System;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
	public class BattleBuff
	{
		/// <summary>
		/// Starts with the full configured buffTime, zero hit counters and a single stack; the buff
		/// is marked as enemy only when a start human is given and reports IsEnemy.
		/// </summary>
		public BattleBuff(int unitId, ConfImpact conf, int level, BattleHuman _startHuman = null, BattleHuman _targetHuman = null, int skillId = 0)
		{
			this.UnitId = unitId;
			this.conf = conf;
			this.remainRound = conf.buffTime;
			this.level = level;
			this.attackedNum = 0;
			this.attackNum = 0;
			this.leftCountNum = 0;
			this.StartHuman = _startHuman;
			this.TargetHuman = _targetHuman;
			this._IsEnemy = false;
			if (this.StartHuman != null && this.StartHuman.IsEnemy)
			{
				this._IsEnemy = true;
			}
			this._addNumber = 1;
			// Runs after level and TargetHuman are assigned because InitAddValue indexes the
			// per-level arrays and reads the target's last damage.
			this.InitAddValue();
			this.RunRound = 0;
			this._skillId = skillId;
			// A buffPer of 0 or 1 leaves MaxResistSkillRound at 0, which makes GetResistSkillRound
			// report -1.
			if (conf.buffPer > 1)
			{
				this.MaxResistSkillRound = conf.buffPer;
			}
		}

		/// <summary>
		/// Counts down the rounds left in the current resist cycle: with MaxResistSkillRound 3,
		/// RunRound 0, 1, 2, 3 gives 3, 2, 1, 3.
		/// </summary>
		public int GetResistSkillRound()
		{
			if (this.MaxResistSkillRound > 0)
			{
				return this.MaxResistSkillRound - this.RunRound % this.MaxResistSkillRound;
			}
			return -1;
		}
		/// <summary>
		/// Only TALENTS_Wound_70 with a known target gets an initial AddValue: the negated
		/// per-level num plus rate percent of the target's LastHurtDamage. Level is 1-based, so
		/// level 1 reads index 0. Example: num 50, rate 20, LastHurtDamage 1000 gives -50 + 200 =
		/// 150.
		/// </summary>
		private void InitAddValue()
		{
			if (this.conf.type == (int)ImpactType.TALENTS_Wound_70 && this.TargetHuman != null)
			{
				int addValue = -this.conf.num[this.getLevel() - 1];
				if (this.conf.rate[this.getLevel() - 1] > 0)
				{
					addValue += (int)((float)this.conf.rate[this.getLevel() - 1] * (float)this.TargetHuman.LastHurtDamage / 100f);
				}
				this._addValue += addValue;
			}
		}

		/// <summary>
		/// Stack count, starting at 1; several GetDesc formulas multiply by it or treat AddNumber -
		/// 1 as the number of extra stacks.
		/// </summary>
		public int AddNumber
		{
			get
			{
				return this._addNumber;
			}
			set
			{
				this._addNumber = value;
			}
		}

		public int AddValue
		{
			get
			{
				return this._addValue;
			}
			set
			{
				this._addValue = value;
			}
		}

		public bool IsProtectFromClear
		{
			get
			{
				return this.isProtectFromClear;
			}
			set
			{
				this.isProtectFromClear = value;
			}
		}

		public bool IsEnemy
		{
			get
			{
				return this._IsEnemy;
			}
		}

		/// <summary>
		/// Falls back to 0 without a caster, so attack-scaled formulas keep only their flat part.
		/// </summary>
		public int GetStartAtk()
		{
			if (this.StartHuman != null)
			{
				return this.StartHuman.getAtk();
			}
			return 0;
		}

		public int GetSkillId()
		{
			return this._skillId;
		}

		/// <summary>
		/// Counts hits only for buffAdd modes 2, 5 and 7, capped at data2; e.g. data2 4 stops the
		/// count at 4, and a data2 of 0 or below never counts.
		/// </summary>
		public void AddAttackedNum()
		{
			int buffAdd = this.conf.buffAdd;
			int data = this.conf.data2;
			if (buffAdd != 2 && buffAdd != 5 && buffAdd != 7)
			{
				return;
			}
			if (this.attackedNum < data)
			{
				this.attackedNum++;
			}
		}

		/// <summary>
		/// Negative values can only arrive through SyncWithLogic; they read as 0.
		/// </summary>
		public int GetAttackedNum()
		{
			if (this.attackedNum < 0)
			{
				return 0;
			}
			return this.attackedNum;
		}

		/// <summary>
		/// Only buffAdd mode 1 counts the buff's own attacks, with no cap.
		/// </summary>
		public void AddAttackNum()
		{
			if (this.conf.buffAdd == 1)
			{
				this.attackNum++;
			}
		}

		public int GetAttackNum()
		{
			return this.attackNum;
		}

		public int GetLeftCountNum()
		{
			if (this.leftCountNum < 0)
			{
				return 0;
			}
			return this.leftCountNum;
		}

		public int getType()
		{
			return this.conf.type;
		}

		public int getBuffGroup()
		{
			return this.conf.buffGroup;
		}

		/// <summary>
		/// Chooses among buffIcon, buffIcon2 and buffIcon3 from type-specific state:
		/// Impact269_TriggerRandomSkill shows the cached random skill's icon,
		/// Impact303_SkillRotation alternates on hit-count parity (even gives buffIcon2),
		/// Impact507_MartyrBuff depends on whether any count is left, and Impact558_CursedCoinBuff
		/// maps counts 1, 2, 3 to the three icons. Every other case, including Impact269 without a
		/// cached skill, falls back to buffIcon.
		/// </summary>
		public string getIcon()
		{
			if (this.getType() != (int)ImpactType.Impact269_TriggerRandomSkill)
			{
				if (this.getType() == (int)ImpactType.Impact303_SkillRotation)
				{
					if (this.GetAttackedNum() % 2 == 0)
					{
						return this.conf.buffIcon2;
					}
					return this.conf.buffIcon3;
				}
				else
				{
					if (this.getType() == (int)ImpactType.Impact412_TrigerSkillByColor)
					{
						// Dragon family membership is checked first, so a dragon target gets
						// buffIcon3 even when its relation matches data1.
						if (GameConstants.DRAGON_FAMILY_LIST.Contains(this.TargetHuman.GetConfSn))
						{
							return this.conf.buffIcon3;
						}
						if (this.TargetHuman.relation == this.conf.data1)
						{
							return this.conf.buffIcon;
						}
						return this.conf.buffIcon2;
					}
					else
					{
						if (this.getType() == (int)ImpactType.Impact507_MartyrBuff)
						{
							if (this.GetLeftCountNum() != 0)
							{
								return this.conf.buffIcon3;
							}
							return this.conf.buffIcon2;
						}
						else if (this.getType() == (int)ImpactType.Impact558_CursedCoinBuff)
						{
							int leftCount = this.GetLeftCountNum();
							if (leftCount == 1)
							{
								return this.conf.buffIcon;
							}
							if (leftCount == 2)
							{
								return this.conf.buffIcon2;
							}
							if (leftCount != 3)
							{
								return this.conf.buffIcon;
							}
							return this.conf.buffIcon3;
						}
					}
				}
			}
			else if (this.randomSkill != null)
			{
				return this.randomSkill.icon;
			}
			return this.conf.buffIcon;
		}

		public void reduceRound(int num = 1)
		{
		}

		public bool isExpired()
		{
			return this.remainRound <= 0;
		}

		public int GetRound()
		{
			return this.remainRound;
		}

		public void SetRound(int value)
		{
			this.remainRound = value;
		}

		public void AddRound(int value)
		{
		}

		public ConfImpact getConf()
		{
			return this.conf;
		}

		public int getLevel()
		{
			return this.level;
		}

		/// <summary>
		/// Restores the full buffTime from the config, as at construction.
		/// </summary>
		public void ResetRound()
		{
			this.remainRound = this.conf.buffTime;
		}

		public void TryToResetRound(ResetBuffRoundConditionType type)
		{
		}

		/// <summary>
		/// Builds the tooltip for this buff as seen on target through a chain of type checks; the
		/// first matching branch computes a number from the per-level num and rate arrays, the
		/// config's data fields and the stack and hit counters, and formats buffTip with it. Order
		/// matters where a type can meet several checks, as with LAST_RECOVER. Most branches index
		/// the per-level arrays directly at level - 1, so level must lie between 1 and the array
		/// length.
		/// </summary>
		public string GetDesc(BattleHuman target)
		{
			if (this.conf.type == (int)ImpactType.DEF_BUFF)
			{
				// Base rate plus data1 per recorded attack or hit, shown unsigned; e.g. rate -10,
				// data1 -2 and three hits give 16. With data6 3, data5 per remaining count is
				// added before taking the absolute value.
				int amount = Math.Abs(this.conf.rate[this.getLevel() - 1] + (this.attackNum + this.attackedNum) * this.conf.data1);
				if (this.conf.data6 == 3)
				{
					amount = Math.Abs(this.conf.rate[this.getLevel() - 1] + (this.attackNum + this.attackedNum) * this.conf.data1 + this.conf.data5 * this.GetLeftCountNum());
				}
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.POWER_PERCENT)
			{
				// Same formula as DEF_BUFF, without the data6 extension.
				int amount = Math.Abs(this.conf.rate[this.getLevel() - 1] + (this.attackNum + this.attackedNum) * this.conf.data1);
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.LAST_HURT_ADD)
			{
				// Flat num plus data1 per extra stack, the bonus capped at |data2|; e.g. num 100,
				// data1 20, three stacks, data2 30 gives 100 + min(40, 30) = 130.
				int amount = Math.Abs(this.conf.num[this.getLevel() - 1]);
				int stackBonus = Math.Abs(this.conf.data1 * (this.AddNumber - 1));
				int maxBonus = Math.Abs(this.conf.data2);
				if (stackBonus > maxBonus)
				{
					stackBonus = maxBonus;
				}
				amount += stackBonus;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.TALENTS_Wound_70)
			{
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					Mathf.Abs(this.AddValue)
				});
			}
			if (this.conf.type == (int)ImpactType.LAST_HURT_ADD_RATE)
			{
				// The per-mille of caster attack starts at rate, grows by data1 per extra stack
				// and is capped at data2, then is added to num; e.g. rate 100, data1 50, two
				// stacks, data2 200, attack 2000 gives 150 per mille, so num + 300.
				int value = this.conf.num[this.getLevel() - 1];
				int perMille = this.conf.data1 * (this.AddNumber - 1) + this.conf.rate[this.getLevel() - 1];
				if (perMille > this.conf.data2)
				{
					perMille = this.conf.data2;
				}
				int atkShare = (int)((float)(this.GetStartAtk() * perMille) * 0.001f);
				value += atkShare;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					value
				});
			}
			if (this.conf.type == (int)ImpactType.LAST_HURT_LAYER)
			{
				// Extra stacks, capped at data2, multiply the per-level rate to form the
				// per-mille; the first stack contributes only num. Example: num 50, four stacks,
				// data2 2, rate 100, attack 1000 gives 50 + 200 = 250.
				int value = this.conf.num[this.getLevel() - 1];
				int extraStacks = this.AddNumber - 1;
				if (extraStacks > this.conf.data2)
				{
					extraStacks = this.conf.data2;
				}
				int perMille = extraStacks * this.conf.rate[this.getLevel() - 1];
				int atkShare = (int)((float)(this.GetStartAtk() * perMille) * 0.001f);
				value += atkShare;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					value
				});
			}
			if (this.conf.type == (int)ImpactType.POWER_PERCENT_LAYER)
			{
				// Only extra stacks count, so a single stack shows 0.
				int extraStacks = this.AddNumber - 1;
				if (extraStacks > this.conf.data2)
				{
					extraStacks = this.conf.data2;
				}
				int amount = extraStacks * this.conf.rate[this.getLevel() - 1];
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.ADD_BUFF_LAYER)
			{
				// Unlike the layer types above, every stack including the first multiplies rate
				// here.
				int value = this.conf.num[this.getLevel() - 1];
				int stackBonus = this.AddNumber * this.conf.rate[this.getLevel() - 1];
				value += stackBonus;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					value
				});
			}
			if (this.conf.type == (int)ImpactType.BUFF_ADD_ATK)
			{
				// Extra stacks are clamped at 0, so an AddNumber of 0 or below still shows the
				// base rate.
				int extraStacks = Mathf.Max(this.AddNumber - 1, 0);
				int amount = this.conf.rate[this.getLevel() - 1] + extraStacks * this.conf.data1;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.REFLECT_RATE_BUFF)
			{
				// Scales the per-level rate by the target's configured star count; TargetHuman
				// must be set.
				int amount = this.conf.rate[this.level - 1] * this.TargetHuman.GetConfStar;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (this.conf.type == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
			{
				// Rate plus data2 per matched item, clamped to plus or minus data3 by sign, then
				// shown unsigned; e.g. rate -10, data2 -5, four items, data3 25 gives -30, clamped
				// to -25 and shown as 25.
				int rate = this.conf.rate[this.getLevel() - 1];
				int matchBonus = this.matchItemCount * this.conf.data2;
				int total = rate + matchBonus;
				if (total > 0)
				{
					if (total > this.conf.data3)
					{
						total = this.conf.data3;
					}
				}
				else if (total < -this.conf.data3)
				{
					total = -this.conf.data3;
				}
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					Mathf.Abs(total)
				});
			}
			if (this.conf.type == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202)
			{
				int rate = this.conf.rate[this.getLevel() - 1];
				// Only the match bonus is capped at data3 here, not its sum with rate.
				int matchBonus = this.matchItemCount * this.conf.data2;
				if (matchBonus > this.conf.data3)
				{
					matchBonus = this.conf.data3;
				}
				int amount = rate + matchBonus;
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					Mathf.Abs(amount)
				});
			}
			if (this.conf.type == (int)ImpactType.BUFF_TRANSFER)
			{
				// Reads the rate of another impact config, the one whose id is data1, at this
				// buff's level, as per-mille of caster attack; e.g. rate 500 and attack 2000 give
				// 1000.
				int amount = (int)((float)ConfImpact.Get(this.conf.data1).rate[this.getLevel() - 1] * (float)this.GetStartAtk() / 1000f);
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			// A converted recovery value taken from a snapshot takes precedence over the formula
			// below for the same type.
			if (this.conf.type == (int)ImpactType.LAST_RECOVER && this.ConvertedData != null)
			{
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					this.ConvertedData.RecoverValue
				});
			}
			if (this.conf.type == (int)ImpactType.LAST_RECOVER && this.conf.data1 == 1)
			{
				// Flat num plus rate percent of the target's max HP, computed in long, plus the
				// hit count; e.g. num 100, rate 5, max HP 20000 and two hits give 100 + 1000 + 2 =
				// 1102.
				int flat = 0;
				int hpPercent = 0;
				BattleLogic.Utils.TryGetValue<int>(this.conf.num, this.level - 1, out flat);
				BattleLogic.Utils.TryGetValue<int>(this.conf.rate, this.level - 1, out hpPercent);
				long amount = (long)flat + target.getMaxHp() * (long)hpPercent / 100L;
				amount += (long)this.GetAttackedNum();
				return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
				{
					amount
				});
			}
			if (BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(this.conf.type))
			{
				// For this set of types, LAST_HURT scales caster attack by 1/100 and any other
				// type by 1/1000; damage is the negated num plus rate times that scale. Example:
				// num -20, rate 500, attack 2000 gives 20 + 1000 = 1020.
				float atkScale = 1f;
				if (this.conf.type == (int)ImpactType.LAST_HURT)
				{
					atkScale = (float)this.GetStartAtk() / 100f;
				}
				else if (this.conf.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(this.conf.type))
				{
					atkScale = (float)this.GetStartAtk() / 1000f;
				}
				int hurt = -this.conf.num[this.level - 1] + (int)((float)this.conf.rate[this.level - 1] * atkScale);
				// The percent element bonus is tried first, and the per-mille variant only when
				// that is 0 or less, so the two never combine; e.g. 1020 with a 10 percent bonus
				// becomes 1122.
				int elementExtraLastHurt = HotBattleUtils.GetElementExtraLastHurt(this.conf, target.getRelation());
				if (elementExtraLastHurt > 0)
				{
					hurt = hurt * (100 + elementExtraLastHurt) / 100;
				}
				else
				{
					elementExtraLastHurt = HotBattleUtils.GetElementExtraLastHurtPlus(this.conf, target.getRelation());
					if (elementExtraLastHurt > 0)
					{
						hurt = hurt * (1000 + elementExtraLastHurt) / 1000;
					}
				}
				// Without a counting mode the element-adjusted damage is shown, not multiplied by
				// stacks.
				if (this.conf.buffAdd == 0)
				{
					return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
					{
						Mathf.Abs(hurt)
					});
				}
				hurt *= this.AddNumber;
				// When a flat num is configured, the text shows num plus the counter bonus, not
				// the attack-scaled value hurt.
				if (this.conf.num[0] != 0)
				{
					// For LAST_HURT with buffAdd 5 and data3 1, num is negated before adding data1
					// per recorded attack or hit; every other type here adds num as it is.
					if (this.conf.type == (int)ImpactType.LAST_HURT && this.conf.buffAdd == 5 && this.conf.data3 == 1)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(-this.conf.num[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1)
						});
					}
					return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
					{
						Mathf.Abs(this.conf.num[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1)
					});
				}
				else
				{
					return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
					{
						Mathf.Abs(hurt)
					});
				}
			}
			else
			{
				// Rate plus num per matched gem; e.g. rate 10, num 5 and three items give 25.
				if (this.conf.type == (int)ImpactType.Impact257_EXTRA_DAMAGE_BY_GEM_COUNT)
				{
					int rate = 0;
					int perItem = 0;
					BattleLogic.Utils.TryGetValue<int>(this.conf.rate, this.level - 1, out rate);
					BattleLogic.Utils.TryGetValue<int>(this.conf.num, this.level - 1, out perItem);
					int matchBonus = perItem * this.matchItemCount;
					int amount = rate + matchBonus;
					return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
					{
						Mathf.Abs(amount)
					});
				}
				if (this.conf.type == (int)ImpactType.Impact269_TriggerRandomSkill)
				{
					// Describes the cached random skill; without one it logs an error and returns
					// an empty string.
					if (this.randomSkill != null)
					{
						return LanguageManager.Instance.GetLanguageText(this.randomSkill.des, Array.Empty<object>());
					}
					HotLog.Error("出错了,269类型的buff上没有对应的随机技能缓存", Array.Empty<object>());
					return string.Empty;
				}
				else
				{
					if (this.conf.type == (int)ImpactType.SPECIAL_DEFEND_BUFF || this.conf.type == (int)ImpactType.Impact433)
					{
						// Sums num and rate, growing by data1 and data2 per hit taken, then
						// multiplies by stacks; e.g. num 10, rate 5, data1 2, data2 1, three hits
						// and two stacks give (16 + 8) * 2 = 48.
						int i = this.conf.num[this.level - 1] + this.conf.data1 * this.attackedNum + this.conf.rate[this.level - 1] + this.conf.data2 * this.attackedNum;
						i *= this.AddNumber;
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(i)
						});
					}
					if (this.conf.type == (int)ImpactType.Impact285_ATK_BUFF || this.conf.type == (int)ImpactType.Impact286_DEF_BUFF)
					{
						// Base is rate minus num; hits add data1 each, and when the total's
						// magnitude would exceed |data2| the value becomes data2 itself. E.g. base
						// 10, data1 5 and four hits make 30, so data2 25 is shown.
						int amount = -this.conf.num[this.level - 1] + this.conf.rate[this.level - 1];
						if (this.attackedNum > 0)
						{
							int hitBonus = this.attackedNum * this.conf.data1;
							if (Math.Abs(hitBonus + amount) > Math.Abs(this.conf.data2))
							{
								amount = this.conf.data2;
							}
							else
							{
								amount += hitBonus;
							}
						}
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(amount)
						});
					}
					// Reached only when LAST_HURT_PLUS is not in the extra last-hurt set handled
					// above. Num plus rate per mille of attack, then that amount again per hit
					// taken, hits capped at data5 and the bonus scaled by data4 percent when
					// positive; e.g. 100, three hits, data5 2, data4 50 gives 100 + 100 = 200.
					if (this.conf.type == (int)ImpactType.LAST_HURT_PLUS && this.conf.buffAdd == 0 && (this.conf.data3 == 1 || this.conf.data3 == 2))
					{
						int amount = this.conf.num[this.level - 1];
						if (this.conf.rate[this.level - 1] > 0)
						{
							amount += (int)((float)this.conf.rate[this.level - 1] * (float)this.GetStartAtk() / 1000f);
						}
						if (this.attackedNum > 0)
						{
							int hitBonus = 0;
							if (this.attackedNum > this.conf.data5)
							{
								hitBonus = amount * this.conf.data5;
							}
							else
							{
								hitBonus = amount * this.attackedNum;
							}
							if (this.conf.data4 > 0)
							{
								hitBonus = (int)((float)hitBonus * (float)this.conf.data4 / 100f);
							}
							amount += hitBonus;
						}
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(amount)
						});
					}
					if (this.conf.type == (int)ImpactType.Impact317_DotWithAdditionalEffect)
					{
						int amount = Mathf.Abs(this.conf.num[this.level - 1]);
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							amount
						});
					}
					if (this.conf.type == (int)ImpactType.Impact330_DotWithPowerPercent)
					{
						// Rate plus data1 per recorded attack or hit, unsigned, then times stacks.
						int i = 1;
						int amount = Mathf.Abs((int)((float)this.conf.rate[this.level - 1] * (float)i + (float)((this.attackNum + this.attackedNum) * this.conf.data1)));
						amount *= this.AddNumber;
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							amount
						});
					}
					if (this.conf.type == (int)ImpactType.Impact313_EmptyBuff && this.conf.data1 == 3)
					{
						// Shows only data3 per recorded attack or hit.
						int amount = Mathf.Abs((this.attackNum + this.attackedNum) * this.conf.data3);
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							amount
						});
					}
					if (this.conf.type == (int)ImpactType.Impact363_RecordHurt)
					{
						int hitCount = this.attackNum + this.attackedNum;
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							hitCount
						});
					}
					if (this.conf.type == (int)ImpactType.Impact412_TrigerSkillByColor)
					{
						// Mirrors getIcon: dragon family first, then a relation match with data1,
						// otherwise buffTip2.
						string buffTip = this.conf.buffTip;
						if (GameConstants.DRAGON_FAMILY_LIST.Contains(this.TargetHuman.GetConfSn))
						{
							buffTip = this.conf.buffTip3;
						}
						else if (this.TargetHuman.relation == this.conf.data1)
						{
							buffTip = this.conf.buffTip;
						}
						else
						{
							buffTip = this.conf.buffTip2;
						}
						return LanguageManager.Instance.GetLanguageText(buffTip, Array.Empty<object>());
					}
					if (this.conf.type == (int)ImpactType.Impact471_CurseOfDragon)
					{
						// Uses buffTip2, with the hit count as its argument.
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip2, new object[]
						{
							this.attackedNum
						});
					}
					if (this.conf.type == (int)ImpactType.Impact494_LureDebuff)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							this.leftCountNum,
							this.conf.data1
						});
					}
					if (this.conf.type == (int)ImpactType.Impact499_ChangeMaxHPBuff)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							this.conf.num[this.level - 1],
							this.conf.data1
						});
					}
					if (this.conf.type == (int)ImpactType.Impact501_DamageRecordAndFreeBuff)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							this.attackNum
						});
					}
					if (this.conf.type == (int)ImpactType.Impact510_YinSymbolBuff)
					{
						// Scales the target's attack, not the caster's, by the rate percent.
						int value = (int)((float)(HotBattleUtils.getAtk(this.TargetHuman, false, true, null) * this.conf.rate[this.level - 1]) / 100f);
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(value)
						});
					}
					if (this.conf.type == (int)ImpactType.Impact518_GrowthMechanism)
					{
						// data2 selects the text: 1 shows the remaining count with data4, using
						// the monster text for enemy targets and a data1-dependent text otherwise;
						// 2 shows data4 per remaining count capped at data5. Other combinations,
						// including data2 1 with data1 neither 1 nor 2, give an empty string.
						if (this.conf.data2 == 1)
						{
							if (this.conf.data1 == 1)
							{
								if (target.IsEnemy)
								{
									return LanguageManager.Instance.GetLanguageText("impact_158_monster_combo_value_tip", new object[]
									{
										this.GetLeftCountNum(),
										this.conf.data4
									});
								}
								return LanguageManager.Instance.GetLanguageText("impact_158_combo_value_tip", new object[]
								{
									this.GetLeftCountNum(),
									this.conf.data4
								});
							}
							else if (this.conf.data1 == 2)
							{
								if (target.IsEnemy)
								{
									return LanguageManager.Instance.GetLanguageText("impact_158_monster_combo_value_tip", new object[]
									{
										this.GetLeftCountNum(),
										this.conf.data4
									});
								}
								return LanguageManager.Instance.GetLanguageText("impact_158_add_combo_value_tip", new object[]
								{
									this.GetLeftCountNum(),
									this.conf.data4
								});
							}
						}
						else if (this.conf.data2 == 2)
						{
							ConfImpact conf = this.conf;
							int ratePerCount = conf.data4;
							int maxRate = conf.data5;
							int extraRate = ratePerCount * this.GetLeftCountNum();
							if (extraRate > maxRate)
							{
								extraRate = maxRate;
							}
							return LanguageManager.Instance.GetLanguageText("impact_158_extra_rate_value_tip", new object[]
							{
								extraRate
							});
						}
						return string.Empty;
					}
					if (this.conf.type == (int)ImpactType.Impact523_RecordHurtNew)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							this.GetLeftCountNum(),
							this.conf.data1
						});
					}
					if (this.conf.type == (int)ImpactType.Impact533_PoisonBoom)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							this.GetLeftCountNum(),
							this.conf.data1
						});
					}
					if (this.conf.type == (int)ImpactType.Impact544_SuckBloodDebuff)
					{
						// Rate percent of the target's max HP plus the flat num.
						int hpShare = (int)((float)(this.conf.rate[this.level - 1] * this.TargetHuman.getMaxHp()) / 100f);
						int flat = this.conf.num[this.level - 1];
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							hpShare + flat
						});
					}
					if (this.conf.type == (int)ImpactType.Impact558_CursedCoinBuff)
					{
						// Counts 1, 2 and 3 pick buffTip, buffTip2 and buffTip3; any other count
						// uses buffTip.
						string buffTip = this.conf.buffTip;
						if (this.leftCountNum == 1)
						{
							buffTip = this.conf.buffTip;
						}
						else if (this.leftCountNum == 2)
						{
							buffTip = this.conf.buffTip2;
						}
						else if (this.leftCountNum == 3)
						{
							buffTip = this.conf.buffTip3;
						}
						else
						{
							buffTip = this.conf.buffTip;
						}
						return LanguageManager.Instance.GetLanguageText(buffTip, new object[]
						{
							this.GetLeftCountNum()
						});
					}
					// Fallback for all remaining types: LAST_HURT scales caster attack per
					// hundred, the listed dot and thousand-based types per thousand, and every
					// other type takes rate as a plain value.
					float atkScale = 1f;
					if (this.conf.type == (int)ImpactType.LAST_HURT)
					{
						atkScale = (float)this.GetStartAtk() / 100f;
					}
					else if (this.conf.type == (int)ImpactType.LAST_HURT_PLUS || BattleLogicUtils.IMPACT_EXTRA_LASTHURT_PLUS.Contains(this.conf.type))
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					else if (this.conf.type == (int)ImpactType.Impact334_DotDiffusion)
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					else if (this.conf.type == (int)ImpactType.Impact343_SpecialDot)
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					else if (this.conf.type == (int)ImpactType.Impact360_DirectInjuryDot)
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					else if (this.conf.type == (int)ImpactType.Impact365_DotWithReduceDef)
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					else if (BattleLogicUtils.THOUSAND_LASTHURT_LIST.Contains(this.conf.type))
					{
						atkScale = (float)this.GetStartAtk() / 1000f;
					}
					int hurt = -this.conf.num[this.level - 1] + (int)((float)this.conf.rate[this.level - 1] * atkScale);
					if (this.conf.type == (int)ImpactType.Impact436_RedDot)
					{
						// Impact436_RedDot adds extra dot damage computed by its handler for this
						// target.
						hurt += Impact436_RedDot.getInstance().GetExtraDotDamageDesc(target, this.conf);
					}
					if (this.conf.type == (int)ImpactType.Impact439_GrowthDot)
					{
						// Grows by data1 for each round run; e.g. data1 10 after three rounds adds
						// 30.
						hurt += this.conf.data1 * this.RunRound;
					}
					int elementExtraLastHurt = HotBattleUtils.GetElementExtraLastHurt(this.conf, target.getRelation());
					if (elementExtraLastHurt > 0)
					{
						hurt = hurt * (100 + elementExtraLastHurt) / 100;
					}
					else
					{
						elementExtraLastHurt = HotBattleUtils.GetElementExtraLastHurtPlus(this.conf, target.getRelation());
						if (elementExtraLastHurt > 0)
						{
							hurt = hurt * (1000 + elementExtraLastHurt) / 1000;
						}
					}
					hurt *= this.AddNumber;
					// LAST_HURT_PLUS with data6 2 adds data1 percent per remaining count, capped
					// at data2; e.g. hurt 300, count 3, data1 10, data2 25 gives 300 * 125 / 100 =
					// 375.
					if (this.conf.type == (int)ImpactType.LAST_HURT_PLUS && this.conf.data6 == 2)
					{
						int boostPercent = Math.Min(this.conf.data2, this.GetLeftCountNum() * this.conf.data1);
						hurt = (int)((float)(hurt * (100 + boostPercent)) / 100f);
					}
					// Without a counting mode the stacked and boosted damage is shown; counting
					// modes rebuild the value from num or rate plus data1 per recorded attack or
					// hit, dropping the element and data6 adjustments.
					if (this.conf.buffAdd == 0)
					{
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							Mathf.Abs(hurt)
						});
					}
					int stackedAmount = 1;
					if (this.conf.num[0] != 0)
					{
						if (this.conf.type == (int)ImpactType.LAST_HURT && this.conf.buffAdd == 5 && this.conf.data3 == 1)
						{
							stackedAmount = Mathf.Abs(-this.conf.num[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1);
							stackedAmount *= this.AddNumber;
							return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
							{
								stackedAmount
							});
						}
						stackedAmount = Mathf.Abs(this.conf.num[this.level - 1] + (this.attackNum + this.attackedNum) * this.conf.data1);
						stackedAmount *= this.AddNumber;
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							stackedAmount
						});
					}
					else
					{
						// With num 0 the rate side is used: rate times attack scale plus data1 per
						// recorded attack or hit, unsigned, times stacks; e.g. rate 500, scale 2,
						// data1 10, three hits, two stacks give (1000 + 30) * 2 = 2060.
						stackedAmount = Mathf.Abs((int)((float)this.conf.rate[this.level - 1] * atkScale + (float)((this.attackNum + this.attackedNum) * this.conf.data1)));
						stackedAmount *= this.AddNumber;
						return LanguageManager.Instance.GetLanguageText(this.conf.buffTip, new object[]
						{
							stackedAmount
						});
					}
				}
			}
		}

		/// <summary>
		/// Builds the buff from a logic snapshot; SyncWithLogic fills every other field it sets.
		/// </summary>
		public BattleBuff(BattleBuffSnapshot snapshot)
		{
			this.UnitId = snapshot.id;
			this.SyncWithLogic(snapshot);
		}

		/// <summary>
		/// Overwrites the buff's state with the snapshot, resolving the start and target humans
		/// through BattleManager from their own snapshots. Unlike the config constructor, AddValue
		/// and the resist cycle are copied rather than derived.
		/// </summary>
		public void SyncWithLogic(BattleBuffSnapshot snapshot)
		{
			this.conf = snapshot.conf;
			this.remainRound = snapshot.remainRound;
			this.level = snapshot.level;
			this.attackedNum = snapshot.attackedNum;
			this.attackNum = snapshot.attackNum;
			this.leftCountNum = snapshot.leftCountNum;
			this.StartHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(snapshot.startHumanSnap);
			this.TargetHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(snapshot.targetHumanSnap);
			this._IsEnemy = snapshot.isEnemy;
			this._addNumber = snapshot.addNumber;
			this.RunRound = snapshot.runRound;
			this._skillId = snapshot.skillId;
			this.MaxResistSkillRound = snapshot.maxResistSkillRound;
			this.AddValue = snapshot.addValue;
			this.matchItemCount = snapshot.matchItemCount;
			this.randomSkill = snapshot.randomSkill;
			this.IsProtectFromClear = snapshot.isProtectFromClear;
			// ConvertedData is either rebuilt or cleared, so a converted value never outlives a
			// sync whose snapshot lacks one.
			if (snapshot.convertedData != null)
			{
				this.ConvertedData = new BattleBuff.ConvertData
				{
					RecoverValue = snapshot.convertedData.recoverValue
				};
				return;
			}
			this.ConvertedData = null;
		}

		/// <summary>
		/// Cached skill read by Impact269_TriggerRandomSkill for its icon and description.
		/// </summary>
		public ConfSkill randomSkill;

		public int UnitId;

		private ConfImpact conf;

		private int remainRound;

		private int level;

		/// <summary>
		/// The buff's own attacks, counted only in buffAdd mode 1.
		/// </summary>
		private int attackNum;

		/// <summary>
		/// Hits taken, counted in buffAdd modes 2, 5 and 7 and capped at data2.
		/// </summary>
		private int attackedNum;

		/// <summary>
		/// Remaining count read by several types' icons and tooltips; changed only by
		/// SyncWithLogic.
		/// </summary>
		private int leftCountNum;

		public BattleHuman StartHuman;

		public BattleHuman TargetHuman;

		private bool _IsEnemy;

		private int _addNumber;

		private int _addValue;

		/// <summary>
		/// Rounds run, driving the resist cycle and the Impact439_GrowthDot growth.
		/// </summary>
		public int RunRound;

		private int _skillId;

		private bool isProtectFromClear;

		/// <summary>
		/// Matched item count used by the match-count tooltip formulas.
		/// </summary>
		public int matchItemCount;

		/// <summary>
		/// Length of the resist cycle; 0 disables it.
		/// </summary>
		public int MaxResistSkillRound;

		public int BuffResistSkill;

		/// <summary>
		/// When set, replaces the LAST_RECOVER tooltip formula with its RecoverValue.
		/// </summary>
		public BattleBuff.ConvertData ConvertedData;

		public class ConvertData
		{
			public int RecoverValue { get; set; }
		}
	}
}
