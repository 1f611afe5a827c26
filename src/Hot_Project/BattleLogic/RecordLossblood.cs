/*
 * Holds hero break-through conditions whose progress lives in BattleLogicModel. Each constructor
 * seeds a slot in the model from config data: either an entry in a dictionary keyed by heroId or
 * by config id, or a single struct field that is overwritten. Check reads that slot back as a
 * stored success flag, as counters against thresholds, or through a Match comparison. The Param
 * types are structs, so Check works on copies and never writes to the model. SkillUseCountLimit
 * seeds nothing and reads the model's skill-use counters directly.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 结束后血量超不过多少
    /// </summary>
    public class RecordLossblood : HeroBreakConditionBase
    {
        /// <summary>
        /// Per-hero state kept in model.task_RecordLossblood. IsSuccess is the value Check returns.
        /// </summary>
        public struct Param
        {
            public int Hp;
            public int taskHp;
            public bool IsSuccess;
        }

        public RecordLossblood(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            // Seeds only when this hero's config id equals data1 and its heroId has no entry yet.
            // Other heroes and repeated constructions therefore add nothing, and Add never meets a
            // duplicate key.
            if (!model.task_RecordLossblood.ContainsKey(hero.heroId) &&
                hero.getConfId() == confCondition.data1)
            {
                // IsSuccess starts true, so the condition passes unless the model entry is
                // replaced with a false flag. Hp starts at 0, and taskHp takes the data2 limit.
                Param param = new Param
                {
                    Hp = 0,
                    taskHp = confCondition.data2,
                    IsSuccess = true,
                };
                model.task_RecordLossblood.Add(hero.heroId, param);
            }
        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            // A hero with no entry, such as one whose config id is not data1, returns false.
            if (model.task_RecordLossblood.TryGetValue(hero.heroId, out param))
            {
                ret = param.IsSuccess;
            }

            return ret;
        }

    }
    /// <summary>
    /// 累计XX回合能源满
    /// </summary>
    public class RecordRoundFullOfMana4Hero : HeroBreakConditionBase
    {
        /// <summary>
        /// State stored in model.task_recordRoundFullOfMana4Hero. heroConfId records data1 here
        /// instead of being used as a filter.
        /// </summary>
        public struct Param
        {
            public int heroConfId;          //英雄ID
            public int taskRoundCountLimit; //满足条件所必须的回合
            public bool IsSuccess;         //判断任务是否破坏
        }

        public RecordRoundFullOfMana4Hero(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            // Unlike RecordLossblood, there is no config id test: every hero passed in gets an
            // entry keyed by heroId.
            if (!model.task_recordRoundFullOfMana4Hero.ContainsKey(hero.heroId))
            {
                // IsSuccess starts false, so Check fails until the entry is replaced with a true
                // flag.
                Param param = new Param
                {
                    heroConfId = confCondition.data1,
                    taskRoundCountLimit = confCondition.data2,
                    IsSuccess = false,
                };
                model.task_recordRoundFullOfMana4Hero.Add(hero.heroId, param);
            }
        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            if (model.task_recordRoundFullOfMana4Hero.TryGetValue(hero.heroId, out param))
            {
                ret = param.IsSuccess;
            }

            return ret;
        }

    }
    /// <summary>
    /// 击杀敌方NPC和Boss的死亡时拥有指定offensive效果的计数
    /// </summary>
    public class RecordTransferBuffKill : HeroBreakConditionBase
    {
        public struct Param
        {
            public int heroConfId;          //英雄ID
            public int impactType;
            public int killMobsCount;
            public int killBossCount;
        }

        public RecordTransferBuffKill(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

			// Any hero gets an entry keyed by heroId. data1 and data2 are only stored, and both
			// kill counters start at zero.
			if(!model.task_recordTransferBuffKillCountDic.ContainsKey(hero.heroId))
			{
                Param param = new Param
                {
                    heroConfId = confCondition.data1,
                    impactType = confCondition.data2,
                    killMobsCount = 0,
                    killBossCount = 0,
                };
                model.task_recordTransferBuffKillCountDic.Add(hero.heroId, param);
            }
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
			Param param;
            if (model.task_recordTransferBuffKillCountDic.TryGetValue(hero.heroId, out param))
            {
				// Both thresholds must be met. With data3 set to 3 and data4 set to 1, 5 mob kills
				// and 0 boss kills give false, while 3 and 1 give true. A threshold of 0 or below
				// is met from the start.
				ret = param.killMobsCount >= confCondition.data3 && param.killBossCount >= confCondition.data4;
			}

            return ret;
        }
    }

    /// <summary>
    /// Uses one model-wide Param rather than per-hero entries. Each construction overwrites it, so
    /// the last instance built decides which config id is tracked.
    /// </summary>
    public class RecordUseImpact4Hero : HeroBreakConditionBase
    {
        public struct Param
        {
            public int heroConfId;
            public bool IsSuccess;
        }

        public RecordUseImpact4Hero(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            model.task_recordUseImpact4HeroParam = new Param
            {
                heroConfId = confCondition.data1,
                IsSuccess = true,
            };
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            // Only the hero whose config id equals the stored data1 can pass. IsSuccess starts
            // true, so that hero passes unless the slot is replaced.
            if (model.task_recordUseImpact4HeroParam.heroConfId == hero.getConfId())
            {
                ret = model.task_recordUseImpact4HeroParam.IsSuccess;
            }
            return ret;
        }

    }
    /// <summary>
    /// 累计使敌方减少指定次数攻击
    /// </summary>
    public class ReduceEnemyAttact : HeroBreakConditionBase
    {
        public struct Param
        {
            public int Needattack; //需要缩短的攻击次数；
            public int Needenemys; //需要缩短攻击次数的怪物数量；
            public int Needrounds; //需要进行缩短攻击处理的最低回合数；
            public int Finishenemys;//已缩短攻击次数的怪物数量；
            public bool IsSuccess; //判断是否成功
        }

        public ReduceEnemyAttact(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            // Seeds only for the hero whose config id is data1, once per heroId.
            if (!model.task_ReduceEnemyAttact.ContainsKey(hero.heroId) &&
                hero.getConfId() == confCondition.data1)
            {
                // data2, data3 and data4 become the needed attack reduction, enemy count and
                // minimum round count. Finishenemys starts at 0 and IsSuccess starts false.
                Param param = new Param
                {
                    Needattack = confCondition.data2,
                    Needenemys = confCondition.data3,
                    Needrounds = confCondition.data4,
                    Finishenemys = 0,
                    IsSuccess = false,
                };
                model.task_ReduceEnemyAttact.Add(hero.heroId, param);
            }
        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            if (model.task_ReduceEnemyAttact.TryGetValue(hero.heroId, out param))
            {
                ret = param.IsSuccess;
            }

            return ret;
        }

    }
    /// <summary>
    /// 指定英雄、召唤物释放绝技次数（英雄或召唤物的调用次数）
    /// </summary>
    public class AssignHeroReleaseSkill : HeroBreakConditionBase
    {
        public AssignHeroReleaseSkill(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;
            // Counters are keyed by config id rather than heroId, so heroes that share a config id
            // share one counter.
            if (!model.task_AssignHeroReleaseSkill.ContainsKey(hero.getConfId()) &&
               hero.getConfId() == confCondition.data1)
            {
              model.task_AssignHeroReleaseSkill.Add(hero.getConfId(), 0);
            }

            // When data5 is non-zero it names a second config id whose count is added to data1's
            // count. Its counter is seeded only when the hero being built has that id.
            if (confCondition.data5 != 0)
            {
                if(!model.task_AssignHeroReleaseSkill.ContainsKey(confCondition.data5) &&
                   hero.getConfId() == confCondition.data5)
                {
                    model.task_AssignHeroReleaseSkill.Add(confCondition.data5, 0);
                }
            }

        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            int count= 0;
            // A missing key leaves count at 0, so an unseeded id counts as zero instead of
            // failing.
            model.task_AssignHeroReleaseSkill.TryGetValue(confCondition.data1, out count);
            if (confCondition.data5 != 0)
            {
                int attachCount = 0;
                model.task_AssignHeroReleaseSkill.TryGetValue(confCondition.data5, out attachCount);
                count += attachCount;
            }
            int right = confCondition.data3;
            var matchRuleType = (MatchRuleType)confCondition.data2;
            // Example: a data1 count of 2 plus a data5 count of 1 is 3, and with data2 set to 3
            // (GreaterOrEqual) and data3 set to 3 the result is true. The hero argument is not
            // used.
            return Match(matchRuleType, count, right);
        }

    }

    /// <summary>
    /// Uses a single model-wide slot that each construction overwrites. isSuccess starts true, and
    /// only the hero whose config id equals data1 can pass.
    /// </summary>
    public class ScheherazadeBreakTask : HeroBreakConditionBase
    {
        public struct Param
        {
            public int heroConfId;          //英雄ID
            public int impactType;          //效果类型       任务条件是生成护盾buff，目前生成效果已改为直接加吸收伤害量
            public bool isSuccess;
        }
        public ScheherazadeBreakTask(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
            //任务条件是生成护盾buff，目前生成效果已改为直接加吸收伤害量
            model.scheherazadeBreakTask = new Param()
            {
                heroConfId = confCondition.data1,
                impactType = confCondition.data2,
                isSuccess = true
            };
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            if (model.scheherazadeBreakTask.heroConfId == hero.getConfId())
            {
                ret = model.scheherazadeBreakTask.isSuccess;
            }
            return ret;
        }
    }

    public class SingleSkillRecoverHp : HeroBreakConditionBase
    {
        public struct Param
        {
            public int taskHp;
            public bool IsSuccess;
        }

        public SingleSkillRecoverHp(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            // Seeded only for the data1 hero, once per heroId. data2 is stored as taskHp and
            // IsSuccess starts false, so Check fails until the entry is replaced.
            if (!model.task_SingleSkillRecoverHp.ContainsKey(hero.heroId) &&
                hero.getConfId() == confCondition.data1)
            {
                Param param = new Param
                {
                    taskHp = confCondition.data2,
                    IsSuccess = false,
                };
                model.task_SingleSkillRecoverHp.Add(hero.heroId, param);
            }

        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            if (model.task_SingleSkillRecoverHp.TryGetValue(hero.heroId, out param))
            {
                ret = param.IsSuccess;
            }

            return ret;
        }

    }

    public class SkillDamage : HeroBreakConditionBase
    {
        public struct Param
        {
            public int NeedDamage;//需要造成的伤害
            public int FinishTimes;//已完成次数
            public bool IsSuccess; //判断任务是否成功		
		}

        public SkillDamage(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;

            // Keyed by config id, unlike the heroId-keyed conditions above, so two heroes with the
            // same config id share one entry.
            if (!model.task_SkillDamage.ContainsKey(hero.getConfId()) &&
                hero.getConfId() == confCondition.data1)
            {
                Param param = new Param
                {
                    NeedDamage = confCondition.data2,
                    FinishTimes = 0,
                    IsSuccess = false,
                };
                model.task_SkillDamage.Add(hero.getConfId(), param);
            }
        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            if (model.task_SkillDamage.TryGetValue(hero.getConfId(), out param))
            {
                ret = param.IsSuccess;
            }

            return ret;
        }

    }


    public class SkillRecoverHpOnce:HeroBreakConditionBase
    {
        public struct Param
        {
            public int MaxRecover;
            public int NeedRecover;
            public int CurRecover;
        }
        public SkillRecoverHpOnce(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;
            // The key is data1, which the same test forces to equal the hero's config id, so
            // Check's lookup by getConfId finds the entry.
            if (!model.totalRecoverOnce.ContainsKey(confCondition.data1) &&
                hero.getConfId() == confCondition.data1)
            {
                Param param = new Param
                {
                    NeedRecover = confCondition.data2,
                    MaxRecover = 0,
                    CurRecover = 0
                };
                model.totalRecoverOnce.Add(confCondition.data1, param);
            }
        }
        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            Param param;
            if(model.totalRecoverOnce.TryGetValue(hero.getConfId(),out param))
            {
                // Passes once MaxRecover reaches NeedRecover. If data2 is 0 or below, the seeded
                // MaxRecover of 0 already satisfies it, so the condition holds from the start.
                return param.MaxRecover >= param.NeedRecover; 
            }
            return false;
        }
    }

    public class SkillToKillAllEnemy : HeroBreakConditionBase
    {
        /// <summary>
        /// SpecifiedWave stores data2. IsSuccess starts false and is the only value Check returns.
        /// </summary>
        public struct Param
        {
            public int SpecifiedWave;//指定波数
            public bool IsSuccess; //判断任务是否成功		
		}
        public SkillToKillAllEnemy(ConfBreakThroughCondition confCondition, BattleLogicModel model, AbstractBattleUnit hero)
        {
            this.confCondition = confCondition;
            // Keyed by the hero's config id, which must equal data1, and added only once per key.
            if (!model.task_SkillToKillAllEnemy.ContainsKey(hero.getConfId()) &&
                hero.getConfId() == confCondition.data1)
            {
                Param param = new Param
                {
                    SpecifiedWave = confCondition.data2,
                    IsSuccess = false,
                };
                model.task_SkillToKillAllEnemy.Add(hero.getConfId(), param);
            }
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            Param param;
            if (model.task_SkillToKillAllEnemy.TryGetValue(hero.getConfId(), out param))
            {
                ret = param.IsSuccess;
            }
            return ret;
        }
    }

    /// <summary>
    /// 本局游戏中，敌我方英雄所释放绝技调用次数，达到一定次数后任务完成
    /// </summary>
    public class SkillUseCountLimit : HeroBreakConditionBase
    {
        /// <summary>
        /// Seeds nothing; Check reads the model's skill-use counters directly.
        /// </summary>
        public SkillUseCountLimit(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            // data1 selects the side: 0 reads skillUseCount4Monster and 1 reads
            // skillUseCount4Hero.
            var sideType = (SideType) confCondition.data1;
            int left = 0;
            switch (sideType)
            {
                case SideType.Monster:
                    left = model.skillUseCount4Monster;
                    break;
                case SideType.Hero:
                    left = model.skillUseCount4Hero;
                    break;
                // Any other side value logs the sn and the side and leaves left at 0. That 0 is
                // still compared, so a rule such as LessOrEqual against a positive data3 still
                // passes.
                default:
                    HotLog.Error("英雄突破条件的sn:{0}配置的立场错误:{1}",confCondition.sn,sideType);
                    break;
            }
            var matchRuleType = (MatchRuleType) confCondition.data2;
            // Example: data1 of 1, data2 of 3 (GreaterOrEqual), data3 of 5 and skillUseCount4Hero
            // of 5 give true. The hero argument is ignored.
            return Match(matchRuleType, left, confCondition.data3);
        }
    }

    public class TotalDamageDuringSpellBuffTask:HeroBreakConditionBase
    {
        public struct Param
        {
            public int curDamageValue;//当前累计的伤害值
            public int heroSn;//英雄sn
            public bool isOpenTask;//是否开启任务
        }

        public TotalDamageDuringSpellBuffTask(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;

            // Single model-wide slot, reset to zero damage and an open task on each construction.
            model.totalDamageDuringSpellBuffTask = new Param
            {
                curDamageValue = 0,
                heroSn = this.confCondition.data1,
                isOpenTask = true,
            };
        }

        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            bool ret = false;
            // heroSn holds data1 and is compared with the config id, so only that hero can pass.
            // For example, a curDamageValue of 1200 against a data2 of 1000 gives true.
            if(model.totalDamageDuringSpellBuffTask.heroSn == hero.getConfId())
            {
                ret = model.totalDamageDuringSpellBuffTask.curDamageValue >= confCondition.data2;//data2伤害值
            }
            return ret;
        }
    }
}
