/*
 * Applies one buff snapshot to a displayed unit. At construction the step takes a sequence number
 * from the counter that AnimParam4Buffs also uses. On execution it raises the unit's
 * index4BuffsRefresh to that number and syncs the unit. Only while the unit's hp is above zero
 * does it then either create a buff from the snapshot or sync and re-apply the existing buff with
 * the same id, and finally redraw the buff icons.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4BuffRefresh : AnimParamBase
    {
        public BattleUnitSnapshot target;

        public BattleBuffSnapshot BattleBuffSnapshot;

        public int index4BuffsRefresh = -1;

        public AnimParam4BuffRefresh()
        {
            // The counter is shared, so construction order decides the value; if an
            // AnimParam4Buffs was built just before and took 5, this step gets 6.
            index4BuffsRefresh = AnimParam4Buffs.IndexGenerator.GetIndex();
        }

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (battleHuman != null)
            {
                // This comparison never skips the buff update; it only keeps a higher stored
                // number from being lowered.
                if (battleHuman.index4BuffsRefresh <= index4BuffsRefresh)
                {
                    battleHuman.index4BuffsRefresh = index4BuffsRefresh;
                }
                battleHuman.SyncWithLogic(target);
                if (battleHuman.getHp() > 0)
                {
                    var snapshot = BattleBuffSnapshot;
                    var battleBuff = battleHuman.GetBattleBuffById(snapshot.id);
                    if (battleBuff == null)
                    {
                        var buffData = new BattleBuff(snapshot);
                        battleHuman.addBuff(buffData);
                    }
                    else
                    {
                        battleBuff.SyncWithLogic(snapshot);
                        battleHuman.AddBuffEffect(battleBuff);
                    }
                    battleHuman.refreshBuffUI();
                }
            }
            else
            {
                HotLog.Warn("#Erro# <color=#68ff35>调用buff刷新时,目标找不到是不对的</color>");
            }
            yield break;
        }
    }
}
