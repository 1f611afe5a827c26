/*
 * Sets a living unit's power to a share of its maximum, taken from the first type-416 buff it
 * holds. The value is data1 percent of getMaxPower() and is passed to ImpactSetPower; e.g. max
 * power 200 with data1 = 30 sets 60.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact416 : ImpactFuncInterface
    {
        static Impact416 instance = null;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null)
            {
                return null;
            }
            if (target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            var buffs = target.getBuffWithType((int)ImpactType.Impact416);
            if (buffs == null)
            {
                return null;
            }

            if (buffs.Count == 0)
            {
                return null;
            }

            // Only the first buff counts when several are stacked.
            var buff = buffs[0];

            var anim = new Impact416AnimParam();

            var cofig = buff.getConf();
            if (cofig == null)
            {
                return null;
            }

            var value = (int) (cofig.data1 * target.getMaxPower() / 100f);
            var setPower = ImpactSetPower.getInstance().Execute(target, value, model);
            // When ImpactSetPower returns null the animation is still returned, with sameTimeShow
            // left null, which Impact416AnimParam treats as nothing to play.
            if (setPower != null)
            {
                if (anim.sameTimeShow == null)
                {
                    anim.sameTimeShow = new AnimParam4SameTimeShow();
                }
                anim.sameTimeShow.Add(setPower);
            }
            return anim;
        }
        
        public static Impact416 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact416();
            }

            return instance;
        }  
    }
}
