/*
 * Turns the Universe Core counter, attackedNum on the impact 449 buff, into a percentage of its
 * data1 target. When that percentage is above zero, Execute casts the skill named in data1 of the
 * impact 450 buff at the holder's opponents and then empties the counter. While the skill runs,
 * the 450 buff's attackedNum holds the skill id as a marker. ExecuteCalculateByProgress checks
 * that marker and scales a value by the same percentage. This class sets the marker only around
 * DoEffect.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神215   回合开始时，生命值最低的魔神，触发驹技，触发后，对敌方全体目标，造成对应百分比的伤害
    /// </summary>
    public class Impact450_UniverseCoreExtraSkillTrigger : ImpactFuncInterface
    {
        private static Impact450_UniverseCoreExtraSkillTrigger instance;

        /// <summary>
        /// 魔神215 对方全体目标承受百分比伤害
        /// </summary>
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return null;
            //魔神核心
            BattleBuff impact449Buff = mine.GetResistBuff(449);
            if (impact449Buff == null)
                return null;
            ConfImpact conf449 = impact449Buff.getConf();
            if (conf449 == null)
                return null;
            //配置的目标结算值
            int confValue449 = conf449.data1;
            if (confValue449 == 0)
                return null;
            //当前已获得结算值
            int currentValue449 = impact449Buff.attackedNum;
            // The counter is clamped so the percentage never goes above 100.
            if (currentValue449 >= confValue449)
                currentValue449 = confValue449;
            // For example, counter 250 of target 1000 gives 25. Because the result is truncated, a
            // counter below 1% of the target gives 0 and skips the skill.
            int percent = (int)((100f * currentValue449) / confValue449);
            if (percent == 0)
                return null;
            //魔神驹技触发器
            BattleBuff impact450Buff = mine.GetResistBuff(450);
            if (impact450Buff == null)
                return null;
            ConfImpact conf450 = impact450Buff.getConf();
            if (conf450 == null)
                return null;

            Impact450SkillAnimParam animParam = new Impact450SkillAnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow(),
            };
            int skillId = conf450.data1;
            // This marks the 450 buff with the skill id, so ExecuteCalculateByProgress can
            // recognize calls made while this skill runs.
            impact450Buff.attackedNum = skillId;
            ConfSkill confSkill = ConfSkill.Get(skillId);
            if (confSkill == null)
                return null;

            // Uses the holder's own skill level. The target arguments are swapped by side, so a
            // monster aims at all heroes and anything else aims at the enemies.
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, mine.getSkillLevel(), false, 0, 0);
            if (mine.isMonster())
                battleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
            else
                battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);

            battleSkill.DoEffect(null);
            // The marker is cleared right after the cast, so later calls to
            // ExecuteCalculateByProgress return the value unscaled.
            impact450Buff.attackedNum = 0;

            if (battleSkill.doEffectParam != null)
            {
                animParam.SameTimeShow.Add(battleSkill.doEffectParam);
            }
            // The core counter is emptied only after a cast, so it builds again from zero.
            impact449Buff.attackedNum = 0;
            // The snapshot is taken after the reset, so the client shows the empty counter.
            AnimParam4ResistBuffs animParam4ResistBuffs = new AnimParam4ResistBuffs();
            animParam4ResistBuffs.Allocate(mine);
            animParam.Impact449AnimParam = new Impact449AnimParam() { ConfImpact = conf449, RecordHurtParam = animParam4ResistBuffs };
            return animParam;
        }

        /// <summary>
        /// 根据临界百分比， 重新计算将 curreDamage 转化为大驹技
        /// </summary>
        public int ExecuteCalculateByProgress(AbstractBattleUnit mine, int value, out bool isSuccessResetByImpact450)
        {
            // Every early exit returns the unchanged value with the flag false.
            isSuccessResetByImpact450 = false;
            int currentValue = value;
            //魔神核心
            BattleBuff impact449Buff = mine.GetResistBuff(449);
            if (impact449Buff == null)
                return currentValue;
            ConfImpact conf449 = impact449Buff.getConf();
            if (conf449 == null)
                return currentValue;
            //配置的目标结算值
            int confValue449 = conf449.data1;
            if (confValue449 == 0)
                return currentValue;
            //当前已获得结算值
            int currentValue449 = impact449Buff.attackedNum;
            if (currentValue449 >= confValue449)
                currentValue449 = confValue449;
            int percent = (int)((100f * currentValue449) / confValue449);
            if (percent == 0)
                return currentValue;
            //魔神驹技触发器
            BattleBuff impact450Buff = mine.GetResistBuff(450);
            if (impact450Buff == null)
                return currentValue;
            ConfImpact conf450 = impact450Buff.getConf();
            if (conf450 == null)
                return currentValue;
            int skillId = conf450.data1;

            // Scaling applies only while the 450 buff holds the skill id marker that Execute sets.
            if (impact450Buff.attackedNum != skillId)
            {
                return currentValue;
            }
            // For example, value 800 with percentage 25 gives 200; the result is truncated toward
            // zero.
            currentValue = (int)(currentValue * percent / 100f);
            isSuccessResetByImpact450 = true;
            return currentValue;
        }

        public static Impact450_UniverseCoreExtraSkillTrigger getInstance()
        {
            if (instance == null)
            {
                instance = new Impact450_UniverseCoreExtraSkillTrigger();
            }
            return instance;
        }
    }
}
