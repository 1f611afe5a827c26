/*
 * Sets a living unit's power to data2 percent of its max power, using a buff passed in by the
 * caller; e.g. max power 150 with data2 = 40 gives 60. The ImpactSetPower result is returned
 * wrapped for playback.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact417 : ImpactFuncInterface
    {
        static Impact417 instance = null;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, BattleBuff buff)
        {
            if (target == null)
            {
                return null;
            }

            if (buff == null)
            {
                return null;
            }
            if (target.Hp <= 0 || target.isDead())
            {
                return null;
            }
      
            var anim = new Impact417AnimParam();

            var cofig = buff.getConf();
            if (cofig == null)
            {
                return null;
            }

            var value = (int) (cofig.data2 * target.getMaxPower() / 100f);
            var setPower = ImpactSetPower.getInstance().Execute(target, value, model);
            // A null ImpactSetPower result leaves sameTimeShow null, and Impact417AnimParam then
            // plays nothing.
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
        
        public static Impact417 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact417();
            }

            return instance;
        }  
    }
}
