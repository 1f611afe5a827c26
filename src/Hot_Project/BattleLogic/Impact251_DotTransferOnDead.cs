/*
 * Runs when unit t dies. If any living opponent holds a resist buff keyed 251 or a buff of type
 * 251, each damage-over-time buff on t is given to a randomly chosen living ally of t. It returns
 * those add-buff animations grouped to play together. It returns null when no opponent qualifies
 * or t has no living allies.
 */
using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// dot转移
    /// </summary>
    public class Impact251_DotTransferOnDead : ImpactFuncInterface
    {
        private static Impact251_DotTransferOnDead instance;

        public Object Execute(BattleLogicModel model, AbstractBattleUnit t)
        {
            HotLog.Info("#Impact# 死亡时触发251处理");
            var allEnemy = model.getAliveOpponent(t);
            Boolean hasTransfer = false;
            // Stops at the first qualifying opponent, since only whether one exists matters.
            for (var i = 0; i < allEnemy.Count; ++i)
            {
                var e = allEnemy[i];
                BattleBuff res = e.GetResistBuff(251);
                if (res == null)
                {
                    res = e.getBuffWithType((int)ImpactType.Impact251_DotTransferOnDead, 0);
                }
                if (res != null)
                {
                    hasTransfer = true;
                    break;
                }
            }
            if (hasTransfer == true)
            {
                HotLog.Info("#Impact# 对手身上有251buff");
                var ally = model.getAliveFriend(t);
                if (ally != null && ally.Count > 0)
                {
                    // When t has no damage-over-time buffs, this empty bundle is returned instead
                    // of null.
                    AnimParam4SameTimeShow animParam = new AnimParam4SameTimeShow();
                    var bs = t.getBuffs();
                    for (var j = 0; j < bs.Count; ++j)
                    {
                        var b = bs[j];
                        if (GameConstants.DotBuffType.Contains(b.getConf().type) == true)
                        {
                            // Takes one draw per buff, giving an index from 0 to ally.Count − 1,
                            // tagged with the buff's sn. For example, with 3 allies and 2 such
                            // buffs, both draws may land on the same ally.
                            var randNomIndex = model.rand.nextInt(model, ally.Count, BattleRandomType.RANDOM_BUFF_TRANSFER_FRIEND, b.getConf().sn);
                            var randNom = ally[randNomIndex];

                            HotLog.Info("#Impact# 随机给了队友{0}", randNom.getConfId());
                            randNom.addBuff(b);

                            // The receiver's MBattleUnitAddBuffAnimParam is read right after
                            // addBuff, so the animation matches that call.
                            animParam.Add(randNom.MBattleUnitAddBuffAnimParam);
                        }
                    }

                    return animParam;
                }
            }

            return null;
        }

        public static Impact251_DotTransferOnDead getInstance()
        {
            if (instance == null)
            {
                instance = new Impact251_DotTransferOnDead();
            }

            return instance;
        }
    }
}
