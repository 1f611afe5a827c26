/*
 * Shows power gains for several units. It first starts every add-power animation at once, then
 * works through AddPowerHumanList in order: it syncs each unit, waits, and queues that unit's
 * Effect1Action with its power amount. A unit missing from the screen ends the loop and skips
 * every later entry. Both lists must be set.
 */
namespace Hot_Project
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class Impact48AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public List<Impact48AddPowerAnimParam> AddPowerHumanList;
        public List<BattleUnitAddPowerAnimParam> BattleUnitAddPowerAnimParamList;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < BattleUnitAddPowerAnimParamList.Count; i++)
            {
                BattleUnitAddPowerAnimParam battleUnitAddPowerAnimParam = BattleUnitAddPowerAnimParamList[i];
                if (battleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleUnitAddPowerAnimParam.ExecuteAnim());
                }
            }
            
            for (int i = 0; i < AddPowerHumanList.Count; i++)
            {
                Impact48AnimParam.Impact48AddPowerAnimParam impact48AddPowerAnimParam = this.AddPowerHumanList[i];
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(impact48AddPowerAnimParam.AddPowerHuman);
                if (battleHuman == null)
                {
                    yield break;
                }
                battleHuman.SyncWithLogic(impact48AddPowerAnimParam.AddPowerHuman);
                // Each wait grows with the index, and the waits run one after another. The pauses
                // are 0, 0.2, 0.4 and 0.6 seconds, so the fourth entry fires 1.2 seconds after the
                // first.
                yield return new WaitForSeconds(0.2f * (float)i);
                EventHelper.Instance.Do<int>(new Action<int>(battleHuman.Effect1Action), impact48AddPowerAnimParam.AddPower);
            }
        }


        /// <summary>
        /// One unit to receive power: the snapshot that locates it and the amount passed to its
        /// effect.
        /// </summary>
        public class Impact48AddPowerAnimParam
        {
            public Hot_Project.BattleLogic.BattleUnitSnapshot AddPowerHuman;
            public int AddPower;

            public Impact48AddPowerAnimParam()
            {
            }
        }
    }
}
