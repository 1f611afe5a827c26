/*
 * Decides from a unit's relation whether an impact is resisted or deals extra damage. LogicFun
 * compares t.getRelation() with data1 (immune) and data2 (extra damage). Execute maps the result
 * to extraDamage104 (-1, 1 or 0) and returns a resist animation only for immunity.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact104 : ImpactFuncInterface
    {
        private static Impact104 instance;

        /// <summary>
        /// 返回0不生效，返回1免疫，返回2增伤
        /// </summary>
        private int LogicFun(AbstractBattleUnit t, ConfImpact confImpact)
        {
            // Impacts of any other type never take effect and give extraDamage104 0.
            if (confImpact.type != (int)ImpactType.EXTRA_DAMAGE_104)
            {
                return 0;
            }

            // data1 is checked first, so if data1 equals data2 the unit is immune rather than
            // taking extra damage.
            if (t.getRelation() == confImpact.data1)
            {
                return 1;
            }

            if (t.getRelation() != confImpact.data2)
            {
                return 0;
            }

            return 2;
        }

        /// <summary>
        /// 1.攻击者若是敌方对立种族，返回一个额外伤害倍数
        /// 2.己方若是己方对立种族，返回-1表示会免疫技能
        /// 3.返回0，表示不生效             
        /// </summary>
        public object Execute(AbstractBattleUnit t, ConfImpact confImpact,
            out int extraDamage104)
        {
            var logicNum = LogicFun(t, confImpact);
            if (logicNum == 2)
            {
                // The value is always 1 here; no config value scales it.
                extraDamage104 = 1;
            }
            else if (logicNum == 1)
            {
                extraDamage104 = -1;
            }
            else
            {
                extraDamage104 = 0;
            }

            if (logicNum == 1)
            {
                return new AnimParam4Resist
                {
                    target = BattleUnitPos.Allocate(t)
                };
            }

            return null;
        }
        
        public static Impact104 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact104();
            }
            
            return instance;
        }
    }
}
