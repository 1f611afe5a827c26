/*
 * Dragon-gem family passive for a unit holding the Impact516 resist buff. IsSuccess counts allies,
 * living and dead, that hold the same buff, and uses that count to pick a chance from the rate
 * table before rolling. On success, a monster has its remaining round set to 1, and a hero turns
 * one random eligible level-1 grid cell into level 3. Execute picks the branch by isMonster and
 * groups the branch's result in Impact516AnimParam. The monster animation syncs the unit and
 * refreshes its round display. The hero animation waits up to 10 seconds for the cell's view item,
 * then updates it and shows a tip effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
	/// <summary>
	/// 龙玉家族
	/// </summary>
	public class Impact516_DrangonGemFamily: ImpactFuncInterface
	{
		private static Impact516_DrangonGemFamily instance;

		public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
		{
			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}
			if (model == null)
			{
				return null;
			}

			BattleBuff buff = mine.GetResistBuffWithType((int)ImpactType.Impact516_DrangonGemFamily);
			if (buff == null)
			{
				return null;
			}

			ConfImpact confImpact = buff.getConf();
			if (confImpact == null)
			{
				return null;
			}

			Impact516AnimParam animParam = new Impact516AnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow(),
			};

			// Each helper calls IsSuccess itself, so exactly one roll happens per Execute.
			if (mine.isMonster())
			{
				object param = this.ExecuteAsMonster(mine, model, confImpact);
				if (param != null)
				{
					animParam.SameTimeShow.Add(param);
				}
			}
			else
			{
				object param = this.ExecuteAsHero(mine, model, confImpact);
				if (param != null)
				{
					animParam.SameTimeShow.Add(param);
				}
			}

			// Non-null even when the branch failed; in that case SameTimeShow is just empty.
			return animParam;
		}

		/// <summary>
		/// 作为怪物时触发
		/// </summary>
		private object ExecuteAsMonster(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact confImpact)
		{
			if (!this.IsSuccess(mine, model, confImpact))
			{
				return null;
			}

			BattleMonster monster = mine as BattleMonster;
			if (monster == null)
			{
				return null;
			}
			// Impact516MonsterAnimParam later calls refreshRound on the enemy view so the display
			// matches this value.
			monster.SetRemainRound(1);

			Impact516MonsterAnimParam animParam = new Impact516MonsterAnimParam
			{
				Target = BattleUnitSnapshot.Allocate(mine),
				AnimParam4HurtEffect = new AnimParam4HurtEffect
				{
					confImpact = confImpact,
					target = BattleUnitPos.Allocate(mine),
				}
			};

			return animParam;
		}

		/// <summary>
		/// 作为英雄时触发
		/// </summary>
		private object ExecuteAsHero(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact confImpact)
		{
			if (!this.IsSuccess(mine, model, confImpact))
			{
				return null;
			}

			// 不是英雄则不执行
			if (mine.isMonster())
			{
				return null;
			}

			Impact516HeroAnimParam animParam = new Impact516HeroAnimParam
			{
				AnimParam4HurtEffect = new AnimParam4HurtEffect
				{
					target = BattleUnitPos.Allocate(mine),
					confImpact = confImpact,
				}
			};

			// Created lazily; null after the loop means no cell qualified.
			List<BattleGridItem> normalCells = null;
			for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
			{
				BattleGridItem cell = model.getGridsModel().cellArr[i];

				if (cell == null)
				{
					continue;
				}
				// Only level-1 cells are candidates, so cells already raised by this effect are
				// skipped.
				if (cell.level != 1)
				{
					continue;
				}
				if (cell.IsDreamCell())
				{
					continue;
				}
				// Dream cells and the resonance, dragon, pumpkin and special gem kinds are
				// excluded.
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

			if(normalCells == null || normalCells.Count <= 0)
			{
				return null;
			}

			// 随机挑选一个格子
			int index = model.rand.nextInt(model, normalCells.Count, BattleRandomType.RANDOMIZE);
			BattleGridItem resultCell = normalCells[index];
			resultCell.level = 3;           // ==========================================***将格子升级为宝石***

			// Built only after the level is raised, and its level is what the view later syncs to.
			animParam.VanishGridItem = new VanishGridItem(resultCell);

			return animParam;
		}

		/// <summary>
		/// 判定是否成功
		/// </summary>
		private bool IsSuccess(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact confImpact)
		{
			if(confImpact == null)
			{
				return false;
			}

			if (model == null)
			{
				return false;
			}

			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return false;
			}

			List<AbstractBattleUnit> allyUnits = mine.getFriends();
			if(allyUnits == null)
			{
				return false;
			}
			List<AbstractBattleUnit> allyDeadUnits = mine.getAllDeadFriends();
			if (allyDeadUnits == null)
			{
				return false;
			}
			// Dead allies are appended so that fallen holders of the buff still count toward the
			// chance.
			allyUnits.AddRange(allyDeadUnits);
			if(allyUnits.Count <= 0)
			{
				return false;
			}
			
			int chiXinNum = 0;			// 我方所有拥有赤心buff的人数
			for (int i = 0; i < allyUnits.Count; i++)
			{
				if (allyUnits[i].GetResistBuffWithType((int)ImpactType.Impact516_DrangonGemFamily) != null)
				{
					chiXinNum++;
				}
			}

			if (chiXinNum == 0)
			{
				return false;
			}

			// The holder count minus one indexes rate. A count larger than the table fails here
			// instead of reading past the end.
			if (chiXinNum - 1 < 0 || chiXinNum - 1 >= confImpact.rate.Length)
			{
				return false;
			}
			int getPro = confImpact.rate[chiXinNum - 1];

			// The draw is shifted up by one and must not exceed getPro. With getPro 30, a result
			// of 30 succeeds and 31 fails.
			int nRandom = model.rand.nextInt(model, 100, BattleRandomType.ConditionRandom) + 1;
			if (nRandom > getPro)
			{
				return false;
			}

			return true;
		}

        public static Impact516_DrangonGemFamily getInstance()
        {
            if (instance == null)
            {
                instance = new Impact516_DrangonGemFamily();
            }
            return instance;
        }
    }

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact516AnimParam: BaseBattleImpactAnimParam
	{
		public AnimParam4SameTimeShow SameTimeShow;

		public override IEnumerator ExecuteAnim()
		{
			if (SameTimeShow != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
			}
			yield break;
		}
	}

	public class Impact516MonsterAnimParam: AnimParamBase
	{
		public BattleUnitSnapshot Target;

		public AnimParam4HurtEffect AnimParam4HurtEffect;

		public override IEnumerator ExecuteAnim()
		{
			var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.Target);
			battleHuman?.SyncWithLogic(this.Target);
			// 只有怪物需要刷新...
			BattleEnemy enemy = battleHuman as BattleEnemy;
			if (enemy != null)
			{
				enemy.refreshRound();
			}
			if (this.AnimParam4HurtEffect != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.AnimParam4HurtEffect.ExecuteAnim());
			}

			yield return null;
		}
	}

	public class Impact516HeroAnimParam : AnimParamBase
	{
		public VanishGridItem VanishGridItem;

		public AnimParam4HurtEffect AnimParam4HurtEffect;

		public override IEnumerator ExecuteAnim()
		{
			if (this.VanishGridItem == null)
			{
				yield break;
			}

			// The view item may not exist yet, so it is polled once per frame. The coroutine gives
			// up silently after 10 seconds.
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
			// If the view item's type differs from the recorded type, no sync or tip is shown.
			if (matchingObject._type != this.VanishGridItem.type)
			{
				yield break;
			}

			matchingObject.syncWithLogicModel(this.VanishGridItem.type, this.VanishGridItem.level);

			string resPath = "MatchItemDragonGemTip";
			GameObject gameObject = MatchEffectManager.showMatchItemGemTip(matchingObject, resPath, matchingObject.GetColor());
			// The tip object is handed to PoolInstantiater.UnSpawn with a 1.2 second delay.
			PoolInstantiater.UnSpawn(true, gameObject, 1.2f);

			if (this.AnimParam4HurtEffect != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.AnimParam4HurtEffect.ExecuteAnim());
			}

			yield return null;
		}
	}
}
