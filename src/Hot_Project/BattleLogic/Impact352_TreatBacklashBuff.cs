/*
 * Deals a flat data2 damage to unit t as a special-skill hit and packages the outcome for
 * Impact352AnimParam.
 */
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 治疗反噬
    /// </summary>
    public class Impact352_TreatBacklashBuff : ImpactFuncInterface
    {
        private static Impact352_TreatBacklashBuff instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model, ConfImpact confImpact)
        {
            if (t == null)
            {
                return null;
            }

            var result = new Impact352AnimParam
            {
                ConfImpact = confImpact
            };
            // Hurt fills realDamage and playAnimDamage. The anim param stores playAnimDamage as
            // damage and realDamage as playDamage.
            int damage = confImpact.data2;
            HurtParam hurtParam = new HurtParam()
            {
                damage = damage,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = true
            };
            t.Hurt(hurtParam);
            int realDamage = hurtParam.realDamage;
            damage = hurtParam.playAnimDamage;
            result.hurtDataAnim = new HurtDataAnimParam
            {
                damage = damage,
                playDamage = realDamage,
                BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam,
                confImpact = confImpact
            };
            // The snapshot is taken after the hurt, so the replay sees the post-damage HP.
            result.t = BattleUnitSnapshot.Allocate(t);
            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact352_TreatBacklashBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact352_TreatBacklashBuff();
            }

            return instance;
        }
    }
}
