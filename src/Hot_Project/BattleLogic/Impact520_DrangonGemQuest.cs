/*
 * Dragon gem quest driven by model.dragonGemLevelSkillData. Execute acts only when the combo is
 * full or the mana is zero, and a full combo takes precedence. With a full combo, ExecuteSpawnGem
 * raises random normal cells to dragon gems, deducting combo and resetting mana for each gem. With
 * zero mana alone, ExecutePunishment casts the skill named by data1 on the model's enemies and
 * heroes, then resets mana. Spawning returns a plain AnimParam4SameTimeShow, and the punishment
 * returns Impact520PunishAnimParam, which rebuilds a view-side skill to play the effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Hot_Project.BattleLogic
{
	public class Impact520_DrangonGemQuest : ImpactFuncInterface
	{
		private static Impact520_DrangonGemQuest instance;

		/// <summary>
		/// 龙机制任务
		/// </summary>
		public object Execute(BattleLogicModel model, ConfImpact confImpact)
		{
			#region 传入参数合法性判断
			// 必须为龙机制任务类型
			if (confImpact == null || confImpact.type != (int)ImpactType.Impact520_DrangonGemQuest)
			{
				return null;
			}
			if(model == null)
			{
				return null;
			}
			// 获取战斗宝玉技能数据
			DragonGemLevelSkillData dragonGemLevelSkillData = model.dragonGemLevelSkillData;
			if(dragonGemLevelSkillData == null)
			{
				return null;
			}
			// 判断是否满足条件
			if (!dragonGemLevelSkillData.IsComboMax() && !dragonGemLevelSkillData.IsManaZero())
			{
				return null;
			}
			#endregion

			// 如果连击次数满则执行生成宝石效果
			if (dragonGemLevelSkillData.IsComboMax())
			{
				return this.ExecuteSpawnGem(model, dragonGemLevelSkillData);
			}
			else        // 否则就是MP为0；MP为0且连击满时优先执行生成宝石
			{
				return this.ExecutePunishment(model, confImpact, dragonGemLevelSkillData);
			}
		}

		/// <summary>
		/// 生成宝石
		/// </summary>
		private object ExecuteSpawnGem(BattleLogicModel model, DragonGemLevelSkillData dragonGemLevelSkillData)
		{
			if(model == null)
			{
				return null;
			}

			AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

			// 刷新量，计算应升级格子的数量
			int deltaNum = dragonGemLevelSkillData.GetSpawnGemCount();

			// Candidates are gathered again on each pass. A cell raised on an earlier pass is no
			// longer NORMAL, so a count of 2 picks two different cells.
			for (int i = 0; i < deltaNum; i++)
			{
				#region 对于格子的操作，处理格子，生成对应的动画参数

				List<BattleGridItem> normalCells = null;
				for (int j = 0; j < model.getGridsModel().cellArr.Count; j++)
				{
					BattleGridItem cell = model.getGridsModel().cellArr[j];

					if (cell == null)
					{
						continue;
					}
					// Only NORMAL-level cells qualify.
					if (cell.level != (int)ItemLevel.NORMAL)				// 只判断普通宝石
					{
						continue;
					}

					/*
					  以下格子不能生成龙宝石：
					  （1）梦幻格子
					  （2）龙玉、龙玉食物、南瓜、特殊宝玉
					 */
					if (cell.IsDreamCell())
					{
						continue;
					}
					if (cell.isResonanceGem() || cell.isDragonGem() || cell.isPumpkin() || cell.isSpecialGem())
					{
						continue;
					}

					if (normalCells == null)
					{
						normalCells = new List<BattleGridItem>();
					}
					normalCells.Add(cell);
				}

				if (normalCells == null || normalCells.Count <= 0)
				{
					// Running out of candidates on any pass returns null for the whole call.
					return null;
				}

				// 随机挑选一个格子
				int index = model.rand.nextInt(model, normalCells.Count, BattleRandomType.RANDOMIZE);

				BattleGridItem resultCell = normalCells[index];

				resultCell.level = (int)ItemLevel.DRAGON_GEM;           // ==========================================***将格子升级为宝石***

				// 扣除连击
				object delComboParam = dragonGemLevelSkillData.DelCombo();

				// 重置魔法值
				object resetManaParam = dragonGemLevelSkillData.ResetMana();

				Impact520SpawnGemAnimParam animParam = new Impact520SpawnGemAnimParam();
				animParam.VanishGridItem = new VanishGridItem(resultCell);

				sameTimeShow.Add(animParam);

				if (delComboParam != null)
				{
					sameTimeShow.Add(delComboParam);
				}
				if (resetManaParam != null)
				{
					sameTimeShow.Add(resetManaParam);
				}

				#endregion
			}

			return sameTimeShow;
		}

		/// <summary>
		/// 惩罚
		/// </summary>
		private object ExecutePunishment(BattleLogicModel model, ConfImpact confImpact, DragonGemLevelSkillData dragonGemLevelSkillData)
		{
			if (model == null)
			{
				return null;
			}

			if (confImpact == null)
			{
				return null;
			}

			ConfSkill confSkill = ConfSkill.Get(confImpact.data1);
			if (confSkill == null)
			{
				return null;
			}

			Impact520PunishAnimParam animParam = new Impact520PunishAnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow(),
				BattleAllianceSkillDoEffectAnimParam = null		// 视图表现源于逻辑层的BattleAllianceSkill
			};

			BattleHero bh = null;
			// The skill is built with no owning hero; its targets are set explicitly on the next
			// line.
			AllianceBattleSkill battleSkill = new AllianceBattleSkill(model, confSkill, bh, 1);
			battleSkill.setTarget<BattleMonster, BattleHero>(null, model.getEnemies(), model.getAllHeros(), false);
			// doEffectParam is only read after doEffect has run.
			battleSkill.doEffect(null);

			// 重置魔法值
			object resetManaParam = dragonGemLevelSkillData.ResetMana();

			if (battleSkill.doEffectParam != null)
			{
				animParam.BattleAllianceSkillDoEffectAnimParam = battleSkill.doEffectParam;
			}
			if(resetManaParam != null)
			{
				animParam.SameTimeShow.Add(resetManaParam);
			}

			return animParam;
		}

        public static Impact520_DrangonGemQuest getInstance()
        {
            if (instance == null)
            {
                instance = new Impact520_DrangonGemQuest();
            }
            return instance;
        }
    }

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact520SpawnGemAnimParam : BaseBattleImpactAnimParam
	{
		public VanishGridItem VanishGridItem;

		/// <summary>
		/// Same wait, type-check and tip sequence as Impact516HeroAnimParam, but without a hurt
		/// effect.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (this.VanishGridItem == null)
			{
				yield break;
			}

            MatchItem matchingObject = HotSingleton<SysModel>.Instance.getItem(this.VanishGridItem.unitId);

			float startTime = Time.time;
			while (matchingObject == null)
			{
				if (Time.time - startTime >= 10)
				{
					yield break;
				}

				yield return null;
				matchingObject = HotSingleton<SysModel>.Instance.getItem(this.VanishGridItem.unitId);
			}
			if(matchingObject._type != this.VanishGridItem.type)
			{
				yield break;
			}

			matchingObject.syncWithLogicModel(this.VanishGridItem.type, this.VanishGridItem.level);

			string resPath = "MatchItemDragonGemTip";
			GameObject gameObject = MatchEffectManager.showMatchItemGemTip(matchingObject, resPath, matchingObject.GetColor());
			PoolInstantiater.UnSpawn(true, gameObject, 1.2f);

			yield return null;
		}
	}

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact520PunishAnimParam : BaseBattleImpactAnimParam
	{
		public AnimParam4SameTimeShow SameTimeShow;

		public BattleAlllianceSkillDoEffectAnimParam BattleAllianceSkillDoEffectAnimParam;

		public override IEnumerator ExecuteAnim()
		{
			if (SameTimeShow != null)
			{
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
			}

			if (BattleAllianceSkillDoEffectAnimParam != null)
			{
				int skillId = BattleAllianceSkillDoEffectAnimParam.skillId;
				// The view-side skill is rebuilt from the recorded skill id with an empty
				// callback. Its DoEffectAnim is started alongside SameTimeShow, and neither is
				// awaited.
				Hot_Project.AllianceBattleSkill battleSkill = new Hot_Project.AllianceBattleSkill(HotSingleton<BattleManager>.Instance.battleInfo, ConfSkill.Get(skillId), null, () =>
				{
					// no-op
				});
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleSkill.DoEffectAnim(BattleAllianceSkillDoEffectAnimParam));
			}

            yield return null;
		}
	}
}
