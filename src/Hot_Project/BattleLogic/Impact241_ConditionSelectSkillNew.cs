/*
 * Picks one of two skills by testing a condition, then casts the chosen skill at once. Execute
 * builds a threshold val from data3 plus an adjustment chosen by data5, and builds the condition
 * from data1. It packs these, the unit to judge (caster when data4 is 1, else target) and the two
 * skill ids into a GlueImpact. GlueImpact.Excute matches the condition against val using the rule
 * in data2 and takes rate[0] on a match or num[0] otherwise. It then builds a BattleSkill at the
 * caster's skill level, runs it on the selected target, and wraps that effect's animation in an
 * Impact194AnimParam.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact241_ConditionSelectSkillNew : ImpactFuncInterface
    {
        private static Impact241_ConditionSelectSkillNew instance;

        public Object Execute(BattleSkill skill, AbstractBattleUnit caster, AbstractBattleUnit target, ConfSkill confSkill,
            ConfImpact confImpact, BattleLogicModel model)
        {
            // 给定值的计算
            var val = confImpact.data3;   // 初始值
            // 给定值是根据角色身上的受到某个类型buff的值给予加成(某些英雄的buff获取性能不行....)
            val += GetTargetVal(model, (ConditionTargetValueRuleType)confImpact.data5, confImpact.data6,
                caster, target, CreateCondition((GetValueType)confImpact.data1));
            HotLog.Info("给定值的变化,初始值{0},受到buff等的影响后的值{1}", confImpact.data3, val);

            // CreateCondition is called again here, so this condition is a separate instance from
            // the one used for the val adjustment. An unknown data1 makes it null, and Excute then
            // returns null without casting.
            GlueImpact impact = new GlueImpact()
            {
                castCondition = CreateCondition((GetValueType)confImpact.data1),
                judgeTarget = (confImpact.data4 == 1 ? caster : target),
                skillid4True = confImpact.rate[0],
                skillid4False = confImpact.num[0],
                val = val
            };

            // The chosen skill hits skill.SelectedTarget, which can differ from the unit the
            // condition judged.
            return impact.Excute(confImpact, caster, skill.SelectedTarget, model);
        }

        /// <summary>
        /// Returns the amount added to val. Every path that does not return explicitly ends at 0.
        /// </summary>
        private Int32 GetTargetVal(BattleLogicModel model, ConditionTargetValueRuleType type, Int32 data6,
            AbstractBattleUnit caster, AbstractBattleUnit target, ConditionBase condition)
        {
            switch (type)
            {
                case ConditionTargetValueRuleType.ResistBuffByType:
                    #region 计算规则1
                    if (caster == null)
                    {
                        HotLog.Error("条件选择中,给定值配置了受特定被动buff影响,这时施法者不能为空的");
                        return 0;
                    }

                    // Scales the resist buff's data1 by the caster's SkillUseCount; for example,
                    // 10 × 3 gives 30. A missing buff is logged and adds 0.
                    var buff = caster.GetResistBuff(data6);
                    if (buff != null)
                    {
                        return buff.getConf().data1 * caster.SkillUseCount;
                    }

                    HotLog.Error("条件选择中,给定值配置了受特定被动buff影响,可是英雄{0}身上没有对应的buff:{1}", caster.getConfId(), data6);
                    #endregion
                    break;
                case ConditionTargetValueRuleType.TargetValueSameGetValueType:
                    #region 计算规则2
                    // 使用目标和value类型一样的获取值, 如果都是最大生命值的话,得到的值就是一样的
                    if (caster == target)
                    {
                        HotLog.Error("配错了吧,目标和施法者一样");
                    }
                    return condition.GetCurValue(target, model);
                #endregion
                case ConditionTargetValueRuleType.None:
                    break;
                default:
                    HotLog.Error("没有添加的给定值影响规则data5:{0}", type);
                    break;
            }
            return 0;
        }

        public static Impact241_ConditionSelectSkillNew getInstance()
        {
            if (instance == null)
            {
                instance = new Impact241_ConditionSelectSkillNew();
            }

            return instance;
        }

        /// <summary>
        /// 生成条件判定
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private ConditionBase CreateCondition(GetValueType type)
        {
            ConditionBase impact = null;

            switch (type)
            {
                case GetValueType.Random:
                    impact = new Condition4Random();
                    break;
                case GetValueType.DebuffTotal:
                    impact = new Condition4DebuffTotal();
                    break;
                case GetValueType.DefWithBuff:
                    impact = new Condition4DefWithBuff();
                    break;
                case GetValueType.AtkWithBuff:
                    impact = new Condition4AtkWithBuff();
                    break;
                case GetValueType.MaxPower:
                    impact = new Condition4MaxPower();
                    break;
                case GetValueType.HpPercent:
                    impact = new Condition4HpPercent();
                    break;
                case GetValueType.Hp:
                    impact = new Condition4Hp();
                    break;
                case GetValueType.Relation:
                    impact = new Condition4Relation();
                    break;
                default:
                    Loggers.battleLogger.error("战斗验证 impact241, 未处理的类型:{0}", type);
                    break;
            }

            return impact;
        }
        /// <summary>
        /// Chosen by data5 and interpreted by GetTargetVal.
        /// </summary>
        public enum ConditionTargetValueRuleType
        {
            None = 0,                   // 没有
            ResistBuffByType = 1,       // val受自己身上的特定类型buff影响, 以抗性buff为主
            TargetValueSameGetValueType = 2, // val 采用目标和val类型一样的获取方式,感觉可能是要一样除以2这种需要
        }

        /// <summary>
        /// Holds one resolved choice: the condition, the unit to judge, the two candidate skill ids
        /// and the threshold.
        /// </summary>
        private class GlueImpact
        {
            public ConditionBase castCondition;
            public AbstractBattleUnit judgeTarget;
            public Int32 skillid4True;
            public Int32 skillid4False;
            public Int32 val;

            public Object Excute(ConfImpact confImpact, AbstractBattleUnit caster, AbstractBattleUnit selectTarget, BattleLogicModel model)
            {
                if (castCondition == null)
                {
                    return null;
                }
                Int32 newSkillId = 0;
                // The comparison rule comes from data2, so whether a match means greater, smaller
                // or otherwise is set by configuration.
                if (castCondition.Match(judgeTarget,
                    (MatchRuleType)confImpact.data2, val, model) == true)
                {
                    newSkillId = skillid4True;
                }
                else
                {
                    newSkillId = skillid4False;
                }
                HotLog.Info("#条件# impact241选择的技能id是{0}", newSkillId);

                // The chosen id is passed straight to ConfSkill.Get and then into BattleSkill, so
                // both candidate ids must name configured skills.
                ConfSkill skillConf = ConfSkill.Get(newSkillId);
                Int32 effectLevel = caster.getSkillLevel();
                BattleSkill battleSkill = new BattleSkill(model, skillConf, caster, effectLevel, false);

                // SetTarget gets the two unit lists in opposite order depending on the caster. For
                // a monster caster the heroes come first; for a player caster the enemies do.
                if (caster.isMonster())
                {
                    battleSkill.SetTarget(caster, model.getAllHeros(), model.getEnemies(), caster.isMonster());
                }
                else
                {
                    battleSkill.SetTarget(caster, model.getEnemies(), model.getAllHeros(), caster.isMonster());
                }

                battleSkill.DoEffect(selectTarget);
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("战斗验证 impact241, 条件选择型impact , 选定的技能id 为 {0}", newSkillId);
                }
                // doEffectParam is read after DoEffect, so the returned animation carries whatever
                // that call left there.
                return new Impact194AnimParam
                {
                    t = BattleUnitSnapshot.Allocate(caster),
                    BattleSkillDoEffectAnimParam = battleSkill.doEffectParam,
                };
            }
        }
    }

    /// <summary>
    /// 条件选择技能组 选择属性
    /// </summary>
    public enum GetValueType : int
    {
        /// <summary>
        /// CreateCondition has a branch for each value listed here. Any other data1 gives a null
        /// condition, and no skill is cast.
        /// </summary>
        Random = 0,                 // 随机数选择
        DebuffTotal = 1,
        DefWithBuff = 2,
        AtkWithBuff = 3,
        MaxPower = 4,   // 最大能量
        HpPercent = 5,  // 生命百分比
        Hp = 6,         // 生命
        Relation = 7,   // 关系
    }
}
