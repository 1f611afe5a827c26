/*
 * Casts the skill whose id is data1 of the holder's impact 455 buff, aimed at the holder's
 * opponents, and wraps the skill's effect parameter in an Impact455AnimParam. When data3 is 1, the
 * cast depends on canTakeEffectThisRound, and model.roundTimes is then recorded as the passed
 * round.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神220
    ///  ？秒之后，回合开始时，基于弹簧人技能驱动一个全服弹簧人，全服弹簧人持续？秒，触发后持续时间失效 
    /// </summary>
    public class Impact455_TriggerSkillWhenGetGemBless : ImpactFuncInterface
    {
        private static Impact455_TriggerSkillWhenGetGemBless instance;

        public object Execute(AbstractBattleUnit target,BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            // The buff is looked up among normal buffs through getBuffWithType, not among resist
            // buffs.
            BattleBuff battleBuff = target.getBuffWithType((int)ImpactType.Impact455_TriggerSkillWhenGetGemBless, 0, false);
            if (battleBuff == null)
                return null;
            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
                return null;
            if (confImpact.data3 == 1)
			{
                if (!battleBuff.canTakeEffectThisRound(model)) return null;
				// The round is recorded before the skill config is looked up, so this happens even
				// if no skill is found.
				battleBuff.setPassedRound(model.roundTimes);
			}
            int skilId = confImpact.data1;
            ConfSkill confSkill = ConfSkill.Get(skilId);
            if (confSkill == null)
                return null;

            Impact455AnimParam animParam = new Impact455AnimParam()
            {
                 ConfImpact = confImpact,
                 SameTimeShow = new AnimParam4SameTimeShow(),
            };

            // The skill level is fixed at 1 and does not use the holder's level.
            BattleSkill battleSkill = new BattleSkill(model, confSkill, target, 1, false, 0,0);
            // The target arguments are swapped by side, so a monster aims at all heroes and
            // anything else aims at the enemies.
            if (target.isMonster())
            {
                battleSkill.SetTarget(target, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                battleSkill.SetTarget(target, model.getEnemies(), model.getAllHeros(), false);
            }
            battleSkill.DoEffect(null);
            if (battleSkill.doEffectParam != null)
            {
                animParam.SameTimeShow.Add(battleSkill.doEffectParam);
            }
            return animParam;
        }


        public static Impact455_TriggerSkillWhenGetGemBless getInstance()
        {
            if (instance == null)
            {
                instance = new Impact455_TriggerSkillWhenGetGemBless();
            }
            return instance;
        }
    }
}
