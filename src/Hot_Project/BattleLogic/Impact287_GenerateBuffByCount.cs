/*
 * Adds the buff impact named by data1 to the target, with an amount equal to a count. The count is
 * either the DOT-type buffs on the target or the board cells of color data3. Execute counts first,
 * then validates the generated impact, checks dodge and whether the skill lands, and calls
 * ImpactAddBuff with the count only on success. Once past validation, it returns an
 * AnimParam4SameTimeShow holding either the buff's animation or the shared failure animation.
 */
using System;
using Hot_Project.BattleLogic;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 根据数量来生成BUFF
    /// data1:生成的BUFF冲击SN，该冲击需有buffGroup且type为285、286或80
    /// data2:类型：0根据目标身上DOT类BUFF数量来生成BUFF，1根据棋盘上data3颜色的棋子数量来生成BUFF
    /// data3:棋子颜色
    /// * Mine是施法者，Target是被作用者
    /// </summary>
    public class Impact287_GenerateBuffByCount : ImpactFuncInterface
    {
        private static Impact287_GenerateBuffByCount instance;
        public object Execute(BattleLogicModel model, int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit target, ConfImpact confImpact, int level, AbstractBattleUnit mine, AbstractBattleUnit selectedTarget4Hurt, List<AbstractBattleUnit> oldSelectTargetList, BattleSkill skill, int position)
        {
            // A missing caster or target is logged and yields null.
            if (mine == null || target == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }

            int buffAmount = 0;

            // data2 of 0 counts buffs whose conf type is in GameConstants.DotBuffType; for
            // example, 3 buffs of which 2 are DOT give 2. data2 of 1 counts cells of color data3
            // on both sides. Any other value leaves the count at 0.
            if (confImpact.data2 == 0)
            {
                // 根据目标身上DOT类BUFF数量来计算
                var buffs = target.getBuffs();
                if (buffs != null)
                {
                    for (int i = 0; i < buffs.Count; i++)
                    {
                        var buff = buffs[i];
                        if (GameConstants.DotBuffType.Contains(buff.getConf().type))
                        {
                            buffAmount++;
                        }
                    }
                }


            }
            else if (confImpact.data2 == 1)
            {
                // 根据棋盘上指定颜色的棋子数量来计算，不区分我方敌方
                for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                {
                    if (model.getGridsModel().cellArr[i].type == confImpact.data3)
                    {
                        buffAmount++;
                    }
                }
            }

            ConfImpact confuraikeImpact = ConfImpact.Get(confImpact.data1);
            if (confuraikeImpact == null)
            {
                HotLog.Error("impact:{0}生成buff的impact配置为空，sn为: {1}", confImpact.type, confImpact.data1);
                return null;
            }

            // The generated impact must have a nonzero buffGroup and be one of the three listed
            // types; otherwise null is returned without a log.
            if (!(confuraikeImpact.buffGroup != 0 && (confuraikeImpact.type == (int)ImpactType.Impact285_ATK_BUFF || confuraikeImpact.type == (int)ImpactType.Impact286_DEF_BUFF || confuraikeImpact.type == (int)ImpactType.LAST_HURT_PLUS)))
            {
                return null;
            }

            // The older dodge check runs first; the newer one runs only if the first found no
            // dodge, so either check can mark a dodge. skill is dereferenced here and must not be
            // null.
            var isDodged = BattleLogicUtils.isDodged(model, target, mine, skill.skillSn);
            if (!isDodged)
            {
                isDodged = BattleLogicUtils.isDodgedNew(model, target, mine, skill.skillSn);
            }

            // True when caster and target are on opposite sides.
            var isEnemy = mine.isMonster() != target.isMonster();
            var TargetSkillSuccess = BattleLogicUtils.CheckTargetSkillSuccess(model, skill, mine, confuraikeImpact, target,
                confuraikeImpact.sn, target.getConfId(), position, isDodged, isEnemy);
            var animParam = new AnimParam4SameTimeShow();
            if (TargetSkillSuccess)
            {
                // 执行BUFF
                var animParamBase = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount,
                     isProtect, target, confuraikeImpact, level, mine, model, 0, 0, selectedTarget4Hurt, oldSelectTargetList,
                     buffAmount);
                animParam.Add(animParamBase);
            }
            else
            {
                // On failure, the shared failure animation from BattleLogicUtils is shown instead
                // of a buff.
                animParam.Add(BattleLogicUtils.checkTargetSkillEffectSuccessAnimParam);
            }

            return animParam;
        }


        public static Impact287_GenerateBuffByCount getInstance()
        {
            if (instance == null)
            {
                instance = new Impact287_GenerateBuffByCount();
            }

            return instance;
        }
    }
}
