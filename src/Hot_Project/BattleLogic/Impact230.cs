/*
 * Decides whether buff b, applied to mine by a unit of the opposite side, is met by an
 * AddBuffTime_230 resist buff held by a living friend of that source unit. Returns true with that
 * resist's config and an effect to show on the friend, otherwise false.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact230 : ImpactFuncInterface
    {
        private static Impact230 instance;

        public bool Execute(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff b, out ConfImpact confImpact230, out AnimParam4ShowSkillEffect showSkillEffect)
        {
            confImpact230 = null;
            showSkillEffect = null;
            // A buff with no source unit, or whose source is on mine's side, is never matched.
            if (b.startHuman == null)
            {
                return false;
            }

            if (b.startHuman.isMonster() == mine.isMonster())
            {
                return false;
            }
            
            var list = model.GetAliveFriend(b.startHuman);
            for (int i = 0; i < list.Count; i++)
            {
                var target = list[i];
                var resistBuffs = target.getResistBuffs();
                for (int j = 0; j < resistBuffs.Count; j++)
                {
                    var resistBuff = resistBuffs[j];
                    if (resistBuff.getType() == (int)ImpactType.AddBuffTime_230)
                    {
                        // Set for every matching resist buff before the checks, so a false result
                        // can still leave the last one checked here.
                        confImpact230 = resistBuff.getConf();
                        bool isSuccess = true;
                        // Rates below 100 are rolled through the model's random source, and 100 or
                        // more always passes. The roll comes before the resistGroup test, so a
                        // roll is spent even when the groups differ.
                        if (confImpact230.successRate < 100)
                        {
                            isSuccess = BattleLogicUtils.isSuccess(model, confImpact230.successRate, model.rand,
                                BattleRandomType.ImpactRandomSuccess, confImpact230.sn);
                        }

                        // The first friend and resist buff that pass both tests win; the effect
                        // plays on that friend as both start and target.
                        if (isSuccess && b.getConf().resistGroup == confImpact230.data1)
                        {
                            showSkillEffect = new AnimParam4ShowSkillEffect
                            {
                                start = BattleUnitSnapshot.Allocate(target),
                                effectId = confImpact230.hitEffect[0],
                                delayTime = confImpact230.delayEffect2,
                                target = BattleUnitSnapshot.Allocate(target)
                            };
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        
        
        public static Impact230 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact230();
            }

            return instance;
        }
    }
}
