/*
 * Logic for impact 187. It removes all clearable debuffs from godFather. It then builds an anim
 * param holding a snapshot of that unit, any pending clear-buff effect animation and a snapshot of
 * its buffs after clearing.
 */
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact187 : ImpactFuncInterface
    {
        private static Impact187 instance;

        public static Impact187 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact187();
            }
            return instance;
        }

        public object Execute(ConfImpact confImpact, AbstractBattleUnit godFather)
        {
            godFather.clearAllClearableDebuff();

            Impact187AnimParam animParam = new Impact187AnimParam()
            {
                GodFather = BattleUnitSnapshot.Allocate(godFather),
                ConfImpact = confImpact
            };

            if (godFather.clearBuffEffectAnimParam != null)
            {
                animParam.sameTimeShow.Add(godFather.clearBuffEffectAnimParam);
                // The pending clear effect is moved into this param and reset to null, so it is
                // not handed out again.
                godFather.clearBuffEffectAnimParam = null;
            }

            AnimParam4Buffs buffAnimParam = new AnimParam4Buffs();
            // The buff snapshot is taken after clearing, so the animation shows the debuffs
            // removed.
            buffAnimParam.Allocate(godFather, true, false);
            animParam.sameTimeShow.Add(buffAnimParam);

            return animParam;
        }
    }
}
