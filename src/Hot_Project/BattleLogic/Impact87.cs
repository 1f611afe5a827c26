/*
 * Decides whether target t resists an incoming impact. Unless the hit is blocked, Execute scans
 * t's resist buffs and succeeds at the first PROTECT_BUFF whose data1 bits include every bit of
 * confImpact.resistGroup. Success logs code 17 with the impact sn and returns an
 * Impact87AnimParam.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 抵抗（强制Buff免疫）
    /// heroTalent/2/resistBuffs
    /// </summary>
    public class Impact87 : ImpactFuncInterface
    {
        private static Impact87 instance;
        
        // resistGroup    黑名单 
        //  buff表的sn
        //  data1          白名单
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t,
            ConfImpact confImpact,
            BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            if (t.getResistBuffs().Count == 0)
            {
                return null;
            }

            var addBuffList = t.getResistBuffs();
            for (var i = 0; i < addBuffList.Count; i++)
            {
                var b = addBuffList[i];
                // This is a bit test. resistGroup 6 with data1 7 passes, since 6 & 7 is 6; data1 4
                // fails, since 6 & 4 is 4. A resistGroup of 0 never matches.
                if (b.getType() == (int)ImpactType.PROTECT_BUFF && confImpact.resistGroup != 0 &&
                    (confImpact.resistGroup & b.getConf().data1) == confImpact.resistGroup)
                {
                    if (model.pushLog)
                    {
                        model.detailLogs.Add(new BattleServerDetailLog(
                            17,
                            t.getConfId(), t.getPosition(), t.isMonster() ? 1 : 2,
                            confImpact.sn));
                    }
                    isSuccess = true;
                    // The first match ends the scan, so at most one log entry is written.
                    break;
                }
            }

            if (isSuccess)
            {
                return new Impact87AnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t),
                };
            }

            return null;
        }
        
        public static Impact87 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact87();
            }

            return instance;
        }
    }
}
