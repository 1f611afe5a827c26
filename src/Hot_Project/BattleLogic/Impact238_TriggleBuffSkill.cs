/*
 * Marks buffs on the target whose Praytype shares any bit with data1, so they trigger their skill
 * at once and, optionally, are cleared at once. It returns one buff-refresh animation per marked
 * buff, grouped to play together. Setting these flags only changes state on the buffs; the
 * triggering and clearing happen wherever the flags are read. A failed roll, or a config of
 * another type, returns null.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact238_TriggleBuffSkill : ImpactFuncInterface
    {
        private static Impact238_TriggleBuffSkill instance;

        /// <summary>
        /// 战斗逻辑
        /// </summary>
        /// <param name="target"></param>
        /// <param name="confImpact"></param>
        /// <param name="model"></param>
        public Object Execute(AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model)
        {
            //判断成功下
            Boolean isSuccess = true;

            if (confImpact.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn);
            }

            if (!isSuccess)
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            if (confImpact.type != (Int32)ImpactType.Impact238_TriggleBuffSkill)
            {
                return null;
            }

            AnimParam4SameTimeShow result = new AnimParam4SameTimeShow();


            List<BattleBuff> targetBuffs = target.getBuffs();
            for (Int32 i = 0; i < targetBuffs.Count; i++)
            {
                BattleBuff buff = targetBuffs[i];

                // This is a bitmask test. Praytype 6 (binary 110) matches data1 = 2 (010) but not
                // data1 = 1 (001). data1 = 0 matches nothing and returns an empty bundle.
                if ((buff.getConf().Praytype & confImpact.data1) > 0)
                {
                    buff.TriggerSkillImmediately = true;
                    // Only data2 exactly 1 asks for clearing. Any other value sets the flag to
                    // false, which overrides a true set earlier.
                    buff.ClearImmediately = (confImpact.data2 == 1);


                    AnimParam4BuffRefresh triggleSkillBuffAnimParam = new AnimParam4BuffRefresh()
                    {
                        target = BattleUnitSnapshot.Allocate(target),
                        BattleBuffSnapshot = BattleBuffSnapshot.Allocate(buff)
                    };

                    result.Add(triggleSkillBuffAnimParam);
                }
            }

            return result;
        }

        public static Impact238_TriggleBuffSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact238_TriggleBuffSkill();
            }

            return instance;
        }
    }
}
