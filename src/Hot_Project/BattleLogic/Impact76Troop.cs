/*
 * Troop form of the pierce check, using a rate the caller supplies. When the hit is not blocked
 * and the incoming impact is null or a hurt type, it checks the target with Impact76Epm.HasDefBuff
 * and then rolls under RANGER_TROOP_HIT. Success sets GroupType to 4 and returns an
 * Impact76TroopAnimParam.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact76Troop : ImpactFuncInterface
    {
        private static Impact76Troop instance;
        
        public object Execute(int elementPCount, bool isProtect, int rate,AbstractBattleUnit mine,AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, out int GroupType)
        {

            GroupType = -1;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }
        
            // A rate of zero or below skips the roll, so GroupType stays -1 and the method returns
            // null.
            if (rate > 0)
            {
                if (confImpact == null || GameConstants.IMPACT_HURT_LIST.Contains(confImpact.type))
                {
                    // HasDefBuff is checked first, so isSuccess is never called for a target
                    // without a buffGroup2 4 buff.
                    if (Impact76Epm.getInstance().HasDefBuff(t) &&
                        BattleLogicUtils.isSuccess(model, rate,
                            model.rand, BattleRandomType.RANGER_TROOP_HIT,
                            mine.getConfId(), mine.getPosition(), mine.isMonster()))
                    {
                        GroupType = 4;
                    }
                }
            }
       
            if (GroupType != -1)
            {
                return new Impact76TroopAnimParam()
                {
                    Mine =BattleUnitSnapshot.Allocate(mine),
                };
            }

            return null;
        }
        
        public static Impact76Troop getInstance()
        {
            if (instance == null)
            {
                instance = new Impact76Troop();
            }

            return instance;
        }
    }
}
