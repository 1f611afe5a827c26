/*
 * Turns a break-through condition config row into a condition object and gives every condition one
 * shared way to compare numbers. Create reads the row's numeric type, picks the matching subclass
 * and builds it. For the subclasses in this code, the constructor seeds or registers state in the
 * BattleLogicModel from the row's data fields. Check later reads that state back, or reads
 * model-wide counters, and turns it into a bool, often through Match. Because seeding happens
 * inside the constructor, the state a condition's Check depends on exists only after Create has
 * built that condition.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Base of every break-through condition. It holds the config row in confCondition, which each
    /// subclass constructor shown sets, and offers Match for comparisons driven by a rule taken
    /// from config.
    /// </summary>
    public abstract class HeroBreakConditionBase
    {
        /// <summary>
        /// Config data fields are cast straight to this enum, so stored numbers map to member
        /// positions: 0 Less, 1 Greater, 2 LessOrEqual, 3 GreaterOrEqual, 4 Equal, 5 Unequel.
        /// Reordering the members changes how existing config values are read.
        /// </summary>
        public enum MatchRuleType
        {
            Less,    //左小于右
            Greater,     //左大于右
            LessOrEqual,    //左小于等于右
            GreaterOrEqual,     //左大于等于右
            Equal,     //左等于右
            Unequel,     //左不等于右
        }

        /// <summary>
        /// Also cast from a config data field, so 0 selects the monster side and 1 the hero side.
        /// SkillUseCountLimit reads its side this way.
        /// </summary>
        public enum SideType
        {
            /// <summary>
            /// 怪物一方
            /// </summary>
            Monster,
            /// <summary>
            /// 英雄一方
            /// </summary>
            Hero,
        }

        /// <summary>
        /// The condition's config row, with type, sn and data1 to data5. Subclass constructors
        /// assign it, and Check and getConf read it.
        /// </summary>
        protected ConfBreakThroughCondition confCondition;

        /// <summary>
        /// Evaluates the condition for the given hero against the model. Several subclasses ignore
        /// the hero and read only model-wide values.
        /// </summary>
        public abstract bool Check(BattleLogicModel model,AbstractBattleUnit hero);

        /// <summary>
        /// The hero argument is passed only to subclasses whose constructors key or filter their
        /// state by that hero. Constructing a subclass is also what writes its state into the
        /// model. Some subclasses overwrite a single model field, so building the same type twice
        /// leaves only the later instance's settings.
        /// </summary>
        public static HeroBreakConditionBase Create(ConfBreakThroughCondition confCondition,BattleLogicModel model,AbstractBattleUnit hero)
        {
            // Stays null when no case matches, so an unknown type makes Create return null after
            // logging.
            HeroBreakConditionBase ret = null;

            // The cast accepts any number, so a type value outside HeroBreakConditionType falls
            // through to the default branch.
            var type = (HeroBreakConditionType) confCondition.type;
            switch (type)
            {
                    case HeroBreakConditionType.BattleIsWin:
                        ret = new BattleIsWin(confCondition, model);
                        break;
                    case HeroBreakConditionType.BattleItemUsed:
                        ret = new BattleItemUsed(confCondition, model);
                        break;
                    case HeroBreakConditionType.Revived:
                        ret =new Revived(confCondition,model);
                        break;
                    case HeroBreakConditionType.MonsterDebuffLastRoundMax:
                        ret=new MonsterDebuffLastRoundMax(confCondition,model);
                        break;
                    case HeroBreakConditionType.ImpactUsedTimesLimit:
                        ret = new ImpactUsedTimesLimit(confCondition,model);
                        break;
                    case HeroBreakConditionType.SkillUseCountLimie:
                        ret=new SkillUseCountLimit(confCondition,model);
                        break;
                    case HeroBreakConditionType.MinionTriggerSkillCount:
                        ret = new MinionTriggerSkillCount(confCondition,model,hero);
                        break;
                    // This constructor also registers the new instance with the model's kill-count
                    // list, not only a state slot.
                    case HeroBreakConditionType.RecordKillCountOnRoundWithBuffLayerLimit:
                        ret = new RecordKillCountOnRoundWithBuffLayerLimit(confCondition,model);
                        break;
                    case HeroBreakConditionType.ImpactTotalAmount4Hero:
                        ret = new ImpactTotalAmount4Hero(confCondition,model);
                        break;
                    case HeroBreakConditionType.RecordRoundFullOfMana4Hero:
                        ret = new RecordRoundFullOfMana4Hero(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.HeroDebuffLastRoundMax:
                        ret = new HeroDebuffLastRoundMax(confCondition, model);
                        break;
                    case HeroBreakConditionType.RecordUseImpact4Hero:
                        ret = new RecordUseImpact4Hero(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.AssignHeroReleaseSkill:
                        ret = new AssignHeroReleaseSkill(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.SingleSkillRecoverHp:
                        ret = new SingleSkillRecoverHp(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.BossConfusion:
                        ret = new BossConfusion(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.RecordImpactSuccess4Hero:
                        ret = new RecordImpactSuccess4Hero(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.ControlBossPower:
                        ret = new ControlBossPower(confCondition, model);
                        break;
                    case HeroBreakConditionType.RecordLossblood:
                        ret = new RecordLossblood(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.ReduceEnemyAttact:
                        ret = new ReduceEnemyAttact(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.RecordTransferBuffKill:
                        ret = new RecordTransferBuffKill(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.MinionAttact:
                        ret = new MinionAttact(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.RecordImpactValidTimes4Hero:
                        ret = new RecordImpactValidTimes4Hero(confCondition, model, hero);
                        break;

                    case HeroBreakConditionType.TriggerDotDamage:
                        ret = new TriggerDotDamage(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.SkillDamage:
                        ret = new SkillDamage(confCondition, model, hero);
                        break;

                    case HeroBreakConditionType.RecordBattleValueWithLimit:
                        ret = new RecordBattleValueWithLimit(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.MinionRecoverHp:
                        ret = new MinionRecoverHp(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.SkillToKillAllEnemy:
                        ret = new SkillToKillAllEnemy(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.HimikoBreakTask:
                        ret = new HimikoBreakTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.GaneshaBreakTask:
                        ret = new GaneshaBreakTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.JimmyBreakTask:
                        ret = new JimmyBreakTask(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.ScheherazadeBreakTask:
                        ret = new ScheherazadeBreakTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.CyrusTheGreat:
                        ret = new CyrusTheGreat(confCondition, model);
                        break;
                    case HeroBreakConditionType.AnneTask:
                        ret = new AnneTask(confCondition, model);
                        break;
                    // Here and in a few other cases the enum member name differs from the class
                    // built: Hero5217Task builds RecordHero5217Impact110DotKillCount, and
                    // SingleSkillRecoverFriendHp builds SkillRecoverHpOnce.
                    case HeroBreakConditionType.Hero5217Task:
                        ret = new RecordHero5217Impact110DotKillCount(confCondition, model);
                        break;
                    case HeroBreakConditionType.UlupiTask:
                        ret = new UlupiBreakTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.SingleSkillRecoverFriendHp:
                        ret = new SkillRecoverHpOnce(confCondition, model, hero);
                        break;
                    case HeroBreakConditionType.EnemyBuffRoundCount:
                        ret = new EnemyBuffRoundCountTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.AddAndTransDemonMinion:
                        ret = new AddAndTransDemonMinionTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.ImmediateHurtCountTask:
                        ret = new ImmediateHurtCountTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.ImmediateHurtCountWholeBattleTask:
                        ret = new ImmediateHurtCountWholeBattleTask(confCondition, model);
                        break;
                    case HeroBreakConditionType.TotalDamageDuringSpellBuffTask:
                        ret = new TotalDamageDuringSpellBuffTask(confCondition, model);
                        break;
                // Logs the unmatched type and leaves ret null.
                default:
                    HotLog.Error("条件类型:{0}没有生成对应的子类",type);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Compares left, the measured value, with right, usually a threshold from config, using
        /// ruleType. For example, GreaterOrEqual with left 5 and right 5 gives true, while Less
        /// with the same numbers gives false.
        /// </summary>
        protected bool Match(MatchRuleType ruleType, int left, int right)
		{
			// Starts false, so a ruleType outside the enum, such as a config value of 6, never
			// matches.
			bool matched=false;
			switch (ruleType)
			{
				case MatchRuleType.Less:
					matched = left < right;
					break;
				case MatchRuleType.Greater:
					matched = left > right;
					break;
				case MatchRuleType.LessOrEqual:
					matched = left <= right;
					break;
				case MatchRuleType.GreaterOrEqual:
					matched = left >= right;
					break;
				case MatchRuleType.Equal:
					matched = left == right;
					break;
				case MatchRuleType.Unequel:
					matched = left != right;
					break;
			}
			
			return matched;
		}
        /// <summary>
        /// Returns the row the subclass constructor stored, so callers can read the condition's sn
        /// and data fields.
        /// </summary>
        public ConfBreakThroughCondition getConf()
		{
			return confCondition;
		}

    }
}
