/*
 * Looks for a ReduceDebuffTime_231 resist buff on any living friend of mine. Returns true with its
 * config and an effect to show on that friend, or false when none passes. There is no source, side
 * or group test here.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact231 : ImpactFuncInterface
    {
        private static Impact231 instance;

        public bool Execute(AbstractBattleUnit mine, BattleLogicModel model, out ConfImpact confImpact231, out AnimParam4ShowSkillEffect showSkillEffect)
        {
            confImpact231 = null;
            showSkillEffect = null;
            System.Collections.Generic.List<AbstractBattleUnit> list = model.GetAliveFriend(mine);
            for (int i = 0; i < list.Count; i++)
            {
                AbstractBattleUnit target = list[i];
                System.Collections.Generic.List<BattleBuff> resistBuffs = target.getResistBuffs();
                for (int j = 0; j < resistBuffs.Count; j++)
                {
                    BattleBuff resistBuff = resistBuffs[j];
                    if (resistBuff.getType() == (int)ImpactType.ReduceDebuffTime_231)
                    {
                        // Written for every matching resist buff, so a false result can still
                        // leave the last matching config here.
                        confImpact231 = resistBuff.getConf();
                        bool succeeded = true;
                        // Rates below 100 are rolled through the model's random source; a failed
                        // roll moves on to the next resist buff and friend.
                        if (confImpact231.successRate < 100)
                        {
                            succeeded = BattleLogicUtils.isSuccess(model, confImpact231.successRate, model.rand,
                                BattleRandomType.ImpactRandomSuccess, confImpact231.sn);
                        }

                        if (succeeded)
                        {
                            // The first success returns. Start and target are both the friend
                            // holding the resist buff, using hitEffect[0] and delayEffect2.
                            showSkillEffect = new AnimParam4ShowSkillEffect
                            {
                                start = BattleUnitSnapshot.Allocate(target),
                                effectId = confImpact231.hitEffect[0],
                                delayTime = confImpact231.delayEffect2,
                                target = BattleUnitSnapshot.Allocate(target)
                            };
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        public static Impact231 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact231();
            }

            return instance;
        }
    }
}
