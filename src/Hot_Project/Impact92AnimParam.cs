/*
 * Shows a unit's power gain. It finds the unit through MBattleUnitAddPowerAnimParam.Mine, plays
 * the add-power effect and movie when AddPower is not zero, and then starts the add-power
 * sub-animation without waiting for it.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;

    public class Impact92AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public int AddPower;

        public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleUnitAddPowerAnimParam battleUnitAddPowerAnimParam = this.MBattleUnitAddPowerAnimParam;
            // The unit is taken from MBattleUnitAddPowerAnimParam.Mine, so that param must be set
            // for anything to play.
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(battleUnitAddPowerAnimParam.Mine);
            if (battleHuman == null)
            {
                yield break;
            }
            int addPower = this.AddPower;
            // Only zero is skipped; any other value, including a negative one, shows the effect
            // and passes the amount to the movie.
            if (addPower != 0)
            {
                MatchEffectManager.ShowAddPowerEffect(battleHuman.getSkillEndPoint());
                battleHuman.addPowerMovie(addPower);
            }
            if (this.MBattleUnitAddPowerAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.MBattleUnitAddPowerAnimParam.ExecuteAnim());
            }
            yield break;
        }

    }
}
