/*
 * Extends the remaining rounds of a target's debuffs when it holds enough of them. data1 is the
 * minimum debuff count, and data3 is the number of rounds added normally. data4 replaces data3
 * when the count reaches data2. Debuffs are picked with the same rule as IsDebuff in Impact452.
 * The changed buff list is snapshot into an Impact451AnimParam for the client.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神216   驹技使用时，若目标身上Debuff达到2个，则额外若目标身上Debuff达到4个，则额外延长4回合，同时该效果在本场战斗中整体延长一倍（该版本无变化）
    /// </summary>
    public class Impact451_AddDebuffRoundByCount : ImpactFuncInterface
    {
        private static Impact451_AddDebuffRoundByCount instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact impact451Conf)
        {
            if (mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (impact451Conf == null)
            {
                return null;
            }
            List<BattleBuff> targetBuffList = target.getBuffs();
            if (targetBuffList == null || targetBuffList.Count <= 0)
                return null;
            List<BattleBuff> targetDebuff = new List<BattleBuff>();
            //筛选Debuff
            for (int i = 0; i < targetBuffList.Count; i++)
            {
                BattleBuff buff = targetBuffList[i];
                if (buff == null)
                    continue;
                if (IsDebuff(buff.getConf()))
                {
                    targetDebuff.Add(buff);
                }
            }
            // For example, with data1 2, data2 4, data3 2 and data4 4: one debuff adds nothing,
            // three add 2 rounds each, and five add 4 rounds each.
            if (targetDebuff.Count < impact451Conf.data1)
                return null;
            Impact451AnimParam animParam = new Impact451AnimParam()
            {
                ConfImpact = impact451Conf
            };
            int addCount = impact451Conf.data3;
            if (targetDebuff.Count >= impact451Conf.data2)
            {
                addCount = impact451Conf.data4;
            }
            // Every debuff collected above gets the same number of added rounds.
            for (int i = 0; i < targetDebuff.Count; i++)
            {
                BattleBuff battleBuff = targetDebuff[i];
                if (battleBuff != null)
                {
                    int round = battleBuff.getRound();
                    battleBuff.setRound(round + addCount);
                }
            }
            // The snapshot is taken after the round changes, so it holds the new counts.
            animParam.AnimParam4Buffs.Allocate(target, true);
            return animParam;
        }

        /// <summary>
        /// A buff counts as a debuff when either buff type is 2, buffGroup is positive, hide is 0,
        /// and neither buff type is 0.
        /// </summary>
        private static bool IsDebuff(ConfImpact confImpact)
        {
            if ((confImpact.buffType == 2 || confImpact.buffType2 == 2)
                && (confImpact.buffGroup > 0)
                && (confImpact.hide == 0)
                && (confImpact.buffType != 0 && confImpact.buffType2 != 0))
            {
                return true;
            }
            return false;
        }

        public static Impact451_AddDebuffRoundByCount getInstance()
        {
            if (instance == null)
            {
                instance = new Impact451_AddDebuffRoundByCount();
            }
            return instance;
        }
    }
}
