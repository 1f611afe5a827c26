/*
 * Acts when buff b sits on mine and was started by a unit on the opposing side. It looks among
 * that starter's resist buffs and type-249 buffs for a type-249 entry whose success roll passes.
 * It then adds to mine the impact named by that entry's data1, at level 1, with as many rounds as
 * b has left. It returns the add-buff animation, or null.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact249_AddDebuff4Dot : ImpactFuncInterface
    {
        private static Impact249_AddDebuff4Dot instance;

        public Object Execute(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff b)
        {
            if (b.startHuman == null)
            {
                return null;
            }
            // A starter on mine's own side is skipped, so only buffs applied by an opponent lead
            // further.
            if (b.startHuman.isMonster() == mine.isMonster())
            {
                return null;
            }
            // Both sources are merged into one list for the scan. When there are no resist buffs,
            // the type-249 list is used on its own.
            List<BattleBuff> skillBuffList = b.startHuman.getResistBuffs();

            List<BattleBuff> battleBuffs = b.startHuman.getBuffWithType((int)ImpactType.Impact249_AddDebuff4Dot);
            if (skillBuffList != null)
            {
                if (battleBuffs != null)
                {
                    skillBuffList.AddRange(battleBuffs);
                }
            }
            else
            {
                skillBuffList = battleBuffs;
            }

            BattleBuff resistBuff = null;
            if (skillBuffList != null)
            {
                // Candidates are tried in order, and each one below 100 takes its own roll. The
                // first to pass wins, and later candidates are not rolled. For example, a failed
                // 30% entry followed by a 100% entry picks the second.
                for (int i = 0; i < skillBuffList.Count; i++)
                {
                    if (skillBuffList[i].getType() == (Int32)ImpactType.Impact249_AddDebuff4Dot)
                    {
                        resistBuff = skillBuffList[i];

                        ConfImpact conf = resistBuff.getConf();

                        //判断成功下
                        Boolean isSuccess = true;

                        //为了保障其他个行为随机数的不变动,把成功率小于100才产生随机数放到里面
                        if (conf.successRate < 100)
                        {
                            isSuccess = BattleLogicUtils.isSuccess(model, conf.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, conf.sn);
                        }

                        if (isSuccess == true)
                        {
                            break;
                        }

                        resistBuff = null;
                    }
                }
            }

            Object animParam = null;

            if (resistBuff != null)
            {
                ConfImpact addBuff = ConfImpact.Get(resistBuff.getConf().data1);
                if (addBuff != null)
                {
                    BattleBuff addBuffPack = new BattleBuff(addBuff, 1);
                    // The new debuff starts with b's remaining rounds; for example, 2 rounds left
                    // gives a 2-round debuff.
                    addBuffPack.remainRound = b.remainRound;
                    animParam = mine.AddBuffLogic(addBuffPack);
                }
            }


            return animParam;
        }

        public static Impact249_AddDebuff4Dot getInstance()
        {
            if (instance == null)
            {
                instance = new Impact249_AddDebuff4Dot();
            }

            return instance;
        }
    }
}
