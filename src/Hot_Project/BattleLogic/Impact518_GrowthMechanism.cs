/*
 * Growth mechanism stored on a resist buff, with leftCountNum used as a stack counter. Execute
 * adds stacks when a combo event matches the config's growth type in data1, and for the
 * ImproveRate mode it caps stacks at data5/data4. ExecuteView only builds a refresh animation for
 * the buff. ExecuteMechanismType1 serves the EnhanceEffect mode: when the trigger impact's sn
 * equals data3, it clears the counter and, if the counter had reached data4, hands back the impact
 * with sn data5 instead. ExecuteMechanismType2 serves the ImproveRate mode and returns an extra
 * rate of data4 per stack, capped at data5.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact518_GrowthMechanism : ImpactFuncInterface
	{
		private static Impact518_GrowthMechanism instance;

		/// <summary>
		/// 成长机制之积累类型
		/// </summary>
		public object Execute(AbstractBattleUnit mine, Impact518_GrowthType growthTypeEnum, int value)
		{
			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			BattleBuff resistBuff = mine.GetResistBuffWithType((int)ImpactType.Impact518_GrowthMechanism);
			if (resistBuff == null)
			{
				return null;
			}

			ConfImpact conf = resistBuff.getConf();
			if (conf == null)
			{
				return null;
			}

			// data1 chooses which growth event feeds this buff; calls for the other type return
			// null with no change.
			int type = conf.data1;
			if (type != (int)growthTypeEnum)
			{
				return null;
			}

			// 基本逻辑
			switch (type)
			{
				case (int)Impact518_GrowthType.MaxCombo:
					// Monsters gain one stack per call and ignore value.
					if (mine.isMonster())
					{
						resistBuff.leftCountNum++;
					}
					else
					{
						// For heroes MaxCombo keeps the highest value seen, while
						// AddCombo adds the values.
						if (value > resistBuff.leftCountNum)	// 合成联动时取一次最高结果
						{
							// Example: hero values 3, then 5, then 4 leave the counter at 5.
							resistBuff.leftCountNum = value;
						}
					}
					break;
				case (int)Impact518_GrowthType.AddCombo:
					if (mine.isMonster())
					{
						resistBuff.leftCountNum += 1;
					}
					else
					{
						// Example: hero values 3 and then 5 leave the counter at 8.
						resistBuff.leftCountNum += value;
					}
					break;
			}

            switch (conf.data2)
            {
                case (int)Impact518_MechanismType.EnhanceEffect:
                    break;
                case (int)Impact518_MechanismType.ImproveRate:
                    
                    // Maximum stack count, truncated. Example: data4 10 and data5 35 allow 3
                    // stacks, so Type2's extra rate stops at 30 before its own cap of 35 applies.
                    int realCounterTimes = (int)((float)conf.data5 / (float)conf.data4);		// 计算实际层数

                    if (resistBuff.leftCountNum > realCounterTimes)							// 若记录层数大于实际叠加层数则设为最大层数
                    {
                        resistBuff.leftCountNum = realCounterTimes;
                    }

                    break;
            }

            // Always null; the refresh animation comes from ExecuteView.
            return null;
		}

		/// <summary>
		/// Changes no state and applies the same growth-type gate as Execute.
		/// </summary>
		public object ExecuteView(AbstractBattleUnit mine, Impact518_GrowthType growthTypeEnum)
		{
			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			BattleBuff resistBuff = mine.GetResistBuffWithType((int)ImpactType.Impact518_GrowthMechanism);
			if (resistBuff == null)
			{
				return null;
			}

			ConfImpact conf = resistBuff.getConf();
			if (conf == null)
			{
				return null;
			}

			int type = conf.data1;
			if (type != (int)growthTypeEnum)
			{
				return null;
			}

			Impact518AnimParam animParam = new Impact518AnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow(),
			};

			AnimParam4RefreshResist animParam4RefreshResist = new AnimParam4RefreshResist
			{
				target = BattleUnitSnapshot.Allocate(mine),
				resistBuffSnapshot = BattleBuffSnapshot.Allocate(resistBuff),
			};
			animParam.SameTimeShow.Add(animParam4RefreshResist);

			return animParam;
		}

		/// <summary>
		/// 成长机制之预设计数器
		/// </summary>
		public object ExecuteMechanismType1(AbstractBattleUnit mine, ConfImpact targetConfImpact, out bool isSuccess, out ConfImpact newConfImpact)
		{
			isSuccess = false;
			// Outputs default to failure and the unchanged impact, so every early return leaves
			// the caller's original impact in place.
			newConfImpact = targetConfImpact;

			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			BattleBuff resistBuff = mine.GetResistBuffWithType((int)ImpactType.Impact518_GrowthMechanism);
			if (resistBuff == null)
			{
				return null;
			}

			ConfImpact conf = resistBuff.getConf();
			if (conf == null)
			{
				return null;
			}

			// 判断成长机制的执行模式是否为计数器（1）或 数值成长器（2）
			int executeMode = conf.data2;
			if (executeMode != (int)Impact518_MechanismType.EnhanceEffect)
			{
				return null;
			}

			// 判断是否为目标触发器
			int triggerCondition = conf.data3;
			if (targetConfImpact.sn != triggerCondition)
			{
				return null;
			}

			Impact518AnimParam animParam = new Impact518AnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow(),
			};

			// The limit is read before the reset, so every matching trigger clears the stacks.
			// With data4 3, a counter of 2 resets without a swap, and a counter of 3 resets and
			// swaps.
			bool isReachLimit = resistBuff.leftCountNum >= conf.data4;
			resistBuff.leftCountNum = 0;

			AnimParam4RefreshResist animParam4RefreshResist = new AnimParam4RefreshResist
			{
				target = BattleUnitSnapshot.Allocate(mine),
				resistBuffSnapshot = BattleBuffSnapshot.Allocate(resistBuff),
			};
			animParam.SameTimeShow.Add(animParam4RefreshResist);

			if (!isReachLimit)
			{
				return animParam;
			}

			// The stacks are already cleared at this point, so a missing data5 config still uses
			// them up.
			ConfImpact executeEffectConfImpact = ConfImpact.Get(conf.data5);
			if (executeEffectConfImpact == null)
			{
				return null;
			}
			newConfImpact = executeEffectConfImpact;
			isSuccess = true;

			return animParam;
		}

		/// <summary>
		/// 成长机制之数值成长器
		/// </summary>
		public object ExecuteMechanismType2(AbstractBattleUnit mine, ConfImpact targetConfImpact, bool isLast, out bool isSuccess, out int extraRate)
		{
			isSuccess = false;
			extraRate = 0;

			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			BattleBuff resistBuff = mine.GetResistBuffWithType((int)ImpactType.Impact518_GrowthMechanism);
			if (resistBuff == null)
			{
				return null;
			}

			ConfImpact conf = resistBuff.getConf();
			if (conf == null)
			{
				return null;
			}

			// 判断成长机制的执行模式是否为计数器（1）或 数值成长器（2）
			int executeMode = conf.data2;
			if (executeMode != (int)Impact518_MechanismType.ImproveRate)
			{
				return null;
			}

			// 无层数则不执行
			if (resistBuff.leftCountNum <= 0)
			{
				return null;
			}

			// 判断是否为目标触发器
			int triggerCondition = conf.data3;
			if (targetConfImpact.sn != triggerCondition)
			{
				return null;
			}

			int baseRate = conf.data4;
			int triggerProb = conf.data5;

			// Example: data4 5 with 4 stacks gives 20; with data5 15 the result is capped to 15.
			extraRate = baseRate * resistBuff.leftCountNum;
			if (extraRate > triggerProb)
			{
				extraRate = triggerProb;
			}
			isSuccess = true;

			// Stacks are kept on calls that are not the last, so several triggers can reuse the
			// same stacks until the last one clears them.
			if (isLast)
			{
				resistBuff.leftCountNum = 0;
			}

			Impact518AnimParam animParam = new Impact518AnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow(),
			};

			AnimParam4RefreshResist animParam4RefreshResist = new AnimParam4RefreshResist
			{
				target = BattleUnitSnapshot.Allocate(mine),
				resistBuffSnapshot = BattleBuffSnapshot.Allocate(resistBuff),
			};
			animParam.SameTimeShow.Add(animParam4RefreshResist);

			return animParam;
		}


        public static Impact518_GrowthMechanism getInstance()
        {
            if (instance == null)
            {
                instance = new Impact518_GrowthMechanism();
            }
            return instance;
        }
    }

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact518AnimParam : BaseBattleImpactAnimParam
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
}
