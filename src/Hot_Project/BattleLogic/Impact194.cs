/*
 * Runs one of two configured skills depending on whether a battle condition holds, and builds the
 * animation for whichever skill fires. Execute takes a condition from CreateCondition according to
 * data1 and picks the unit to test according to data4. It then hands both to GlueImpact.excute,
 * which tests the condition, chooses the skill id from rate[0] or num[0], builds a BattleSkill at
 * the caster's level and applies it. The returned Impact194AnimParam keeps the caster's snapshot
 * and the skill's own effect animation, which its coroutine plays after the caster's attack movie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	public class Impact194AnimParam : BaseBattleImpactAnimParam
	{
		/// <summary>
		/// Set from battleSkill.doEffectParam in GlueImpact.excute; when null, only the unit sync
		/// and buff UI refresh run.
		/// </summary>
		public BattleSkillDoEffectAnimParam BattleSkillDoEffectAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			// t holds the caster's snapshot (see the object built at the end of
			// GlueImpact.excute), so the unit synced and refreshed here is the caster.
			BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
			{
				yield break;
			}
			target.SyncWithLogic(this.t);
			target.refreshBuffUI();
			if (this.BattleSkillDoEffectAnimParam != null)
			{
				HeroBattleSkill heroSkill = HeroBattleSkill.GetOneHeroBattleSkill(this.BattleSkillDoEffectAnimParam);
				if (heroSkill != null)
				{
					heroSkill.PlayTotemAnim(heroSkill._selectedTarget, this.BattleSkillDoEffectAnimParam.randomSkillIndex);
					if (heroSkill.mine != null)
					{
						// skillAction works as a busy flag: the attack movie starts only if one is
						// not already playing, and the movie's callback clears the flag so the
						// wait loop below can end.
						if (!heroSkill.mine.skillAction)
						{
							heroSkill.mine.skillAction = true;
							heroSkill.mine.skillAttackMovie(delegate
							{
								heroSkill.mine.skillAction = false;
							});
						}
						// Yields one frame at a time until the flag is cleared, whether this
						// coroutine started the movie or it was already running.
						while (heroSkill.mine.skillAction)
						{
							yield return null;
						}
						if (heroSkill.mine != null && heroSkill.mine.IsEnemy)
						{
							// bulletTime is read as milliseconds and truncated to an int; for
							// example 500 waits 0.5 s. The wait applies only when the caster is an
							// enemy.
							int timer = (int)this.BattleSkillDoEffectAnimParam.confSkill.bulletTime;
							yield return new WaitForSeconds((float)timer / 1000f);
						}
					}
				}
				// The chosen skill's own effect animation runs inside this coroutine, so whoever
				// awaits this animation also waits for it.
				yield return this.BattleSkillDoEffectAnimParam.ExecuteAnim();
			}
			yield break;
		}
	}

	public class Impact194 : ImpactFuncInterface
	{
		/// <summary>
		/// Couples a condition with the unit it is judged against; Execute fills it, and excute
		/// turns the result into a skill cast.
		/// </summary>
		private class GlueImpact
		{
			/// <summary>
			/// Stays null when CreateCondition has no case for data1; excute checks for this before
			/// calling match.
			/// </summary>
			public Impact194.ICastCondition castCondition;

			/// <summary>
			/// Chosen in Execute: the caster when data4 is 1, otherwise the impact's target.
			/// </summary>
			public AbstractBattleUnit judgeTarget;

			public int impact1;

			public int impact2;

			/// <summary>
			/// data2 and data3 are passed straight to the condition, whose meaning for them differs
			/// by condition type.
			/// </summary>
			public bool match(int confImpactData2, int confImpactData3, BattleLogicModel model)
			{
				return this.castCondition.match(this.judgeTarget, confImpactData2, confImpactData3, model);
			}

			/// <summary>
			/// Returns null when there is no condition, or when the test fails and data5 is 1;
			/// otherwise it casts the chosen skill and returns its animation parameters.
			/// </summary>
			public object excute(ConfImpact confImpact, AbstractBattleUnit _caster, AbstractBattleUnit _target, BattleLogicModel model)
			{
				if (this.castCondition == null)
				{
					return null;
				}
				int skillId = 0;
				HotLog.Info("#条件# 条件判别类型:{0},判别关系:{1},判别给定值:{2}", new object[]
				{
					this.castCondition.getType(),
					confImpact.data2,
					confImpact.data3
				});
				// A passing test casts rate[0] and a failing one casts num[0]; with data5 equal to
				// 1, a failure casts nothing.
				if (this.match(confImpact.data2, confImpact.data3, model))
				{
					skillId = confImpact.rate[0];
					HotLog.Info("#条件# 判别通过,释放技能{0}", new object[]
					{
						skillId
					});
				}
				else
				{
					skillId = confImpact.num[0];
					HotLog.Info("#条件# 判别未通过,释放技能{0}", new object[]
					{
						skillId
					});
					if (confImpact.data5 == 1)
					{
						return null;
					}
				}
				ConfSkill confSkill = ConfSkill.Get(skillId);
				int skillLevel = _caster.getSkillLevel();
				// The new skill is built at the caster's current skill level, so the picked skill
				// scales like the caster's own.
				BattleSkill battleSkill = new BattleSkill(model, confSkill, _caster, skillLevel, false, 0, 0);
				// The first list given to SetTarget is the caster's opposing side and the second
				// its own side: heroes oppose a monster caster, and enemies oppose a hero caster.
				if (_caster.isMonster())
				{
					battleSkill.SetTarget<BattleHero, BattleMonster>(_caster, model.getAllHeros(), model.getEnemies(), _caster.isMonster());
				}
				else
				{
					battleSkill.SetTarget<BattleMonster, BattleHero>(_caster, model.getEnemies(), model.getAllHeros(), _caster.isMonster());
				}
				// _target may already have been changed to skill.SelectedTarget by Execute when
				// the impact was aimed at the caster itself.
				battleSkill.DoEffect(_target);
				if (Loggers.battleLogger.isDebugEnabled())
				{
					Loggers.battleLogger.debug("战斗验证 impact194, 条件选择型impact , 选定的技能id 为 {0}", new object[]
					{
						skillId
					});
				}
				// The snapshot is of the caster, not the target, which is why the animation syncs
				// the caster.
				return new Impact194AnimParam
				{
					t = BattleUnitSnapshot.Allocate(_caster),
					BattleSkillDoEffectAnimParam = battleSkill.doEffectParam
				};
			}
		}

		/// <summary>
		/// Codes for data1. They match the getType values of the condition classes and the cases in
		/// CreateCondition; codes 5 and 6 have no class of their own.
		/// </summary>
		private static class ConditionType
		{
			public const int HP = 1;

			public const int MANA = 2;

			public const int DOT = 3;

			public const int BUFF = 4;

			public const int DEBUFF = 5;

			public const int BUFFDEBUFF = 6;

			public const int POSITION = 7;

			public const int CountBuff = 8;

			public const int HasMinion = 9;

			public const int FamilyMemberCount = 10;

			public const int AllFriendsHaveMinion = 11;

			public const int MineLowestHpFriendHasMinion = 12;

			public const int AtkOrDef = 13;

			public const int HasDemonMinion = 14;

			public const int HasRelationMatchItem = 15;

			public const int MineLowestHpFriend = 16;

			public const int HasDeBuff = 17;

			public const int DragonMatchItemCount = 18;
		}

		private interface ICastCondition
		{
			int getType();

			/// <summary>
			/// t is the unit being judged; each implementation reads data2 and data3 in its own way
			/// or ignores them.
			/// </summary>
			bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model);
		}

		private class ConditionLive : Impact194.ICastCondition
		{
			public int getType()
			{
				return 1;
			}

			/// <summary>
			/// data2 1 means HP above data3 percent, 2 means below, and any other value fails.
			/// Equality fails both ways. For example, 40% HP with data3 50 passes only for data2 2.
			/// </summary>
			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				if (data2 == 1)
				{
					return t.GetCurPerHp() > (float)data3 / 100f;
				}
				return data2 == 2 && t.GetCurPerHp() < (float)data3 / 100f;
			}
		}

		private class ConditionMana : Impact194.ICastCondition
		{
			public int getType()
			{
				return 2;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// A unit with no power pool fails at once, which also prevents the division by
				// zero below.
				if (t.getMaxPower() <= 0)
				{
					return false;
				}
				int curPower = 0;
				// With a mana stack of 1 the raw power is compared; otherwise the level of the
				// current stack is compared. For example, 60 of 100 with data3 50 passes for data2
				// 1.
				if (t.getManaStack() == 1)
				{
					curPower = t.getPower();
				}
				else
				{
					curPower = t.getPowerCurStackLevel();
				}
				return (data2 == 1 && (float)curPower / (float)t.getMaxPower() > (float)data3 / 100f) || (data2 == 2 && (float)curPower / (float)t.getMaxPower() < (float)data3 / 100f);
			}
		}

		private class ConditionHaveDot : Impact194.ICastCondition
		{
			public int getType()
			{
				return 3;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Passes if any buff counts as a hurt buff in BattleLogicUtils.isHurtBuff; data2
				// and data3 are not read.
				List<BattleBuff> buffs = t.getBuffs();
				for (int i = 0; i < buffs.Count; i++)
				{
					if (BattleLogicUtils.isHurtBuff(buffs[i]))
					{
						return true;
					}
				}
				return false;
			}
		}

		private class ConditionBuff : Impact194.ICastCondition
		{
			public int getType()
			{
				return 4;
			}

			/// <summary>
			/// Used for codes 4, 5 and 6 alike; data2 is the buff id looked up on the unit.
			/// </summary>
			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				return t.hasBuff(data2);
			}
		}

		private class ConditionCountBuff : Impact194.ICastCondition
		{
			public int getType()
			{
				return 8;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// The buff list is fetched but not counted; the condition passes for any unit.
				t.getBuffs();
				return true;
			}
		}

		private class ConditionPosition : Impact194.ICastCondition
		{
			public int getType()
			{
				return 7;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// A dead unit fails for every data2 value.
				if (t.isDead())
				{
					return false;
				}
				List<BattleMonster> enemies = model.getEnemies();
				List<BattleHero> allHeros = model.getAllHeros();
				// Team size comes from the judged unit's own side: the enemy list for monsters and
				// the hero list for heroes.
				int teamSize = (!t.isMonster()) ? allHeros.Count : enemies.Count;
				if (data2 == 1)
				{
					// data2 1 means an edge slot: the first position, or the last for this team
					// size.
					return t.getPosition() == 1 || t.getPosition() == teamSize;
				}
				if (data2 == 2)
				{
					// In these battle type codes the middle is fixed at slot 3 whatever the team
					// size.
					if (model.getBattleTypeEnum() == 2 || model.getBattleTypeEnum() == 10 || model.getBattleTypeEnum() == 13 || model.getBattleTypeEnum() == 6 || model.getBattleTypeEnum() == 7)
					{
						return t.getPosition() == 3;
					}
					// Otherwise only odd teams have a middle; for example, 5 units give slot 3.
					// Even teams fall through to false.
					if (teamSize % 2 != 0)
					{
						return t.getPosition() == teamSize / 2 + 1;
					}
				}
				else
				{
					// Any data2 other than 1 or 2 is read as an exact slot number.
					return t.getPosition() == data2;
				}
				return false;
			}
		}

		private class ConditionHaveMinion : Impact194.ICastCondition
		{
			public int getType()
			{
				return 9;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Checks the unit's friend minion list, not getMinionList as the demon check does.
				return t.getFriendMinionList().Count != 0;
			}
		}

		private class ConditionFamilyMember : Impact194.ICastCondition
		{
			public int getType()
			{
				return 10;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Family 0 never passes. A family missing from the side's count map counts as 0
				// members.
				if (t.getFamily() == 0)
				{
					return false;
				}
				int familyMemberCount = 0;
				if (t.isMonster())
				{
					if (model._memberEnemyCount.ContainsKey(t.getFamily()))
					{
						familyMemberCount = model._memberEnemyCount[t.getFamily()];
					}
				}
				else if (model._memberHeroCount.ContainsKey(t.getFamily()))
				{
					familyMemberCount = model._memberHeroCount[t.getFamily()];
				}
				// data2 1 requires at least data3 members and any other value requires fewer. For
				// example, 3 members with data3 3 passes only for data2 1.
				if (data2 == 1)
				{
					return familyMemberCount >= data3;
				}
				return familyMemberCount < data3;
			}
		}

		private class ConditionAllFriendsHaveMinion : Impact194.ICastCondition
		{
			public int getType()
			{
				return 11;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Returns true when every friend has a minion. An empty friend list gives false.
				List<AbstractBattleUnit> friends = t.getFriends();
				for (int i = 0; i < friends.Count; i++)
				{
					if (friends[i].getMinionList().Count == 0)
					{
						return false;
					}
				}
				return friends.Count > 0;
			}
		}

		private class MineLowestHpFriendHasMinion : Impact194.ICastCondition
		{
			public int getType()
			{
				return 12;
			}

			/// <summary>
			/// Finds the friend with the lowest Hp; on ties the earlier one in the list is kept.
			/// The test then checks that friend's friend minion list. An empty friend list fails.
			/// </summary>
			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				bool result = false;
				List<AbstractBattleUnit> friends = t.getFriends();
				if (friends.Count > 0)
				{
					AbstractBattleUnit abstractBattleUnit = friends[0];
					for (int i = 1; i < friends.Count; i++)
					{
						if (friends[i].Hp < abstractBattleUnit.Hp)
						{
							abstractBattleUnit = friends[i];
						}
					}
					if (abstractBattleUnit != null && abstractBattleUnit.getFriendMinionList().Count != 0)
					{
						result = true;
					}
				}
				return result;
			}
		}

		private class ConditionAtkOrDef : Impact194.ICastCondition
		{
			public int getType()
			{
				return 13;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Passes for every non-monster unit; data2 and data3 are not read.
				return !t.isMonster();
			}
		}

		private class ConditionHaveDemonMinion : Impact194.ICastCondition
		{
			public int getType()
			{
				return 14;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				bool result = false;
				List<BattleMinion> minionList = t.getMinionList();
				for (int i = 0; i < minionList.Count; i++)
				{
					// Only demon minions with Hp above zero count, so a dead demon minion does not
					// satisfy the test.
					if (minionList[i].IsDemon && minionList[i].Hp > 0)
					{
						result = true;
						break;
					}
				}
				return result;
			}
		}

		private class ConditionHaveRelationMatchItem : Impact194.ICastCondition
		{
			public int getType()
			{
				return 15;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				bool result = false;
				// Heroes look for Friend gems and monsters for Enemy gems; the first matching grid
				// cell ends the search.
				DragonSlayerGemType gemType = (!t.isMonster()) ? DragonSlayerGemType.Friend : DragonSlayerGemType.Enemy;
				for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
				{
					if (model.getGridsModel().cellArr[i].getMiData().getGemType() == gemType)
					{
						result = true;
						break;
					}
				}
				return result;
			}
		}

		private class MineLowestHpFriend : Impact194.ICastCondition
		{
			public int getType()
			{
				return 16;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Passes when no other friend has less Hp than t, so ties count as lowest. An
				// empty friend list fails, even though t is not compared with itself.
				bool isLowestHp = false;
				List<AbstractBattleUnit> friends = t.getFriends();
				if (friends.Count > 0)
				{
					isLowestHp = true;
					for (int i = 0; i < friends.Count; i++)
					{
						if (friends[i] != t && t.Hp > friends[i].Hp)
						{
							isLowestHp = false;
							break;
						}
					}
				}
				return isLowestHp;
			}
		}

		private class ConditionHasDeBuff : Impact194.ICastCondition
		{
			public int getType()
			{
				return 17;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				return t.getAllDeBuffCount() > 0;
			}
		}

		private class DragonMatchItemCount : Impact194.ICastCondition
		{
			public int getType()
			{
				return 18;
			}

			public bool match(AbstractBattleUnit t, int data2, int data3, BattleLogicModel model)
			{
				// Counts every grid cell holding the judged unit's side gem type. For example, 4
				// such cells with data3 3 passes. A data3 of 0 or less passes even with no cells.
				int gemCount = 0;
				DragonSlayerGemType gemType = (!t.isMonster()) ? DragonSlayerGemType.Friend : DragonSlayerGemType.Enemy;
				for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
				{
					if (model.getGridsModel().cellArr[i].getMiData().getGemType() == gemType)
					{
						gemCount++;
					}
				}
				return gemCount >= data3;
			}
		}

		private static Impact194 instance;

		/// <summary>
		/// A new condition object is made on every call, so no condition state carries over between
		/// casts.
		/// </summary>
		public object Execute(BattleSkill skill, AbstractBattleUnit caster, AbstractBattleUnit target, ConfSkill confSkill, ConfImpact confImpact, BattleLogicModel model)
		{
			Impact194.GlueImpact glueImpact = new Impact194.GlueImpact
			{
				castCondition = this.CreateCondition(confImpact.data1)
			};
			glueImpact.judgeTarget = ((confImpact.data4 != 1) ? target : caster);
			glueImpact.impact1 = confImpact.num[0];
			glueImpact.impact2 = confImpact.rate[0];
			AbstractBattleUnit target2 = target;
			// When data6 is 0 and the impact lands on the caster itself, the skill's effect is
			// aimed at the skill's selected target instead.
			if (confImpact.data6 == 0 && caster == target)
			{
				target2 = skill.SelectedTarget;
			}
			return glueImpact.excute(confImpact, caster, target2, model);
		}

		/// <summary>
		/// Created on first use and then shared by all callers.
		/// </summary>
		public static Impact194 getInstance()
		{
			if (Impact194.instance == null)
			{
				Impact194.instance = new Impact194();
			}
			return Impact194.instance;
		}

		private Impact194.ICastCondition CreateCondition(int confImpactData1)
		{
			Impact194.ICastCondition result = null;
			switch (confImpactData1)
			{
			case 1:
				result = new Impact194.ConditionLive();
				break;
			case 2:
				result = new Impact194.ConditionMana();
				break;
			case 3:
				result = new Impact194.ConditionHaveDot();
				break;
			case 4:
			case 5:
			case 6:
				result = new Impact194.ConditionBuff();
				break;
			case 7:
				result = new Impact194.ConditionPosition();
				break;
			case 8:
				result = new Impact194.ConditionCountBuff();
				break;
			case 9:
				result = new Impact194.ConditionHaveMinion();
				break;
			case 10:
				result = new Impact194.ConditionFamilyMember();
				break;
			case 11:
				result = new Impact194.ConditionAllFriendsHaveMinion();
				break;
			case 12:
				result = new Impact194.MineLowestHpFriendHasMinion();
				break;
			case 13:
				result = new Impact194.ConditionAtkOrDef();
				break;
			case 14:
				result = new Impact194.ConditionHaveDemonMinion();
				break;
			case 15:
				result = new Impact194.ConditionHaveRelationMatchItem();
				break;
			case 16:
				result = new Impact194.MineLowestHpFriend();
				break;
			case 17:
				result = new Impact194.ConditionHasDeBuff();
				break;
			case 18:
				result = new Impact194.DragonMatchItemCount();
				break;
			// An unknown code is logged and yields null, which makes GlueImpact.excute return null
			// without casting.
			default:
				Loggers.battleLogger.error("战斗验证 impact194, 未处理的类型:{0}", new object[]
				{
					confImpactData1
				});
				break;
			}
			return result;
		}
	}
}
