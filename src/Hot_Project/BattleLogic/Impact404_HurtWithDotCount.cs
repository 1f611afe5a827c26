/*
 * Deals true damage to a target, scaled by how many damage-over-time buffs it carries. Execute
 * counts the buffs whose conf type is in GameConstants.DotBuffType, caps that count at
 * confImpact.data1, multiplies it by data2 and hands the amount to ImpactRealHurt. The hurt result
 * goes into the simultaneous-show batch of an Impact404AnimParam for playback.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact404_HurtWithDotCount : ImpactFuncInterface
    {
        static Impact404_HurtWithDotCount instance = null;
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact)
        {
            if (target == null)
            {
                return null;
            }
            var dotNum = 0;
            var buffs = target.getBuffs();
            if (buffs == null || buffs.Count == 0)
            {
                return null;
            }
            for (var bIdx = 0; bIdx < buffs.Count; bIdx++)
            {
                var buff = buffs[bIdx];
                if (GameConstants.DotBuffType.Contains(buff.getConf().type))
                {
                    dotNum++;
                }
            }

            // A target with no DOT buffs takes no damage and gets no animation object.
            if (dotNum == 0)
            {
                return null;
            }
            var anim = new Impact404AnimParam
            {
                sameTimeShow = new AnimParam4SameTimeShow(),
            };
            if (dotNum > confImpact.data1)
            {
                dotNum = confImpact.data1;
            }
            // Example: 5 DOT buffs, data1 = 3 and data2 = 200 give min(5, 3) * 200 = 600.
            var hurt = dotNum * confImpact.data2;
            var result = ImpactRealHurt.getInstance().Execute(target, confImpact, hurt, true, HurtSource.HurtSkill);
            // A null hurt result still returns the animation, just with an empty batch.
            if (result != null)
            {
                anim.sameTimeShow.Add(result);
            }
            return anim;    
        }
        
        public static Impact404_HurtWithDotCount getInstance()
        {
            if (instance == null)
            {
                instance = new Impact404_HurtWithDotCount();
            }
            return instance;
        }  
    }
}
