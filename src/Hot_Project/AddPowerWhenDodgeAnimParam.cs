/*
 * Plays a unit's power-gain animation after a dodge. It looks up the on-screen unit for Target and
 * syncs it to that snapshot. It then plays the power movie and starts the follow-up add-power
 * animation as a separate coroutine without waiting for it.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;
    using Hot_Project.BattleLogic;

    public class AddPowerWhenDodgeAnimParam : AnimParamBase
    {
        public BattleUnitSnapshot Target;

        public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(this.Target);
            // When no on-screen unit matches the snapshot, nothing is shown and the coroutine ends
            // at once.
            if (battleHuman != null)
            {
                battleHuman.SyncWithLogic(this.Target);
                
                battleHuman.addPowerMovie(0);
               
                if (this.MBattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.MBattleUnitAddPowerAnimParam.ExecuteAnim());
                }
            }
          
            yield break;
        }

    }
}
