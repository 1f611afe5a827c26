/*
 * Replays a CheckKill result on the attacker's character. Buff-add animations play one after
 * another. Power-gain animations start alongside. The power bar is then moved once per recorded
 * change. Finally the attacker's buff UI is refreshed and the victim's cleared-buff state is
 * applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact179CheckKillAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Attacker;
        public AnimParam4Buffs ClearBuffAnimParam;

        public List<BattleUnitAddBuffAnimParam> AddBuffList = new List<BattleUnitAddBuffAnimParam>();

        public List<float> PowerChangeList;
        public List<BattleUnitAddPowerAnimParam> BattleUnitAddPowerAnimParamList;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman attacker = BattleManager.Instance.battleInfo.GetBattleHuman(Attacker);
            if (attacker == null)
            {
                yield break;
            }
            attacker.SyncWithLogic(Attacker);

            //add buff
            for (int i = 0; i < AddBuffList.Count; i++)
            {
                BattleUnitAddBuffAnimParam animParam = AddBuffList[i];
                // Each buff animation is yielded in turn, so the next starts only after the
                // previous one ends.
                yield return animParam.ExecuteAnim();
            }

            //add power
            for (int i = 0; i < BattleUnitAddPowerAnimParamList.Count; i++)
            {
                BattleUnitAddPowerAnimParam animParam = BattleUnitAddPowerAnimParamList[i];
                if (animParam != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(animParam.ExecuteAnim());
                }
            }
            for (int i = 0; i < PowerChangeList.Count; i++)
            {
                float powerChange = PowerChangeList[i];
                if (powerChange > 0)
                {
                    // Positive changes pass 0 here. The gain itself is shown by the add-power
                    // animations started above, which exist only for positive changes.
                    attacker.addPowerMovie(0);
                }
                else
                {
                    // The value is truncated before the absolute value is taken: -7.6 moves the
                    // bar down by 7.
                    attacker.reducePowerMovie(Mathf.Abs((int)powerChange));
                }
            }

            attacker.refreshBuffUI();
            if (ClearBuffAnimParam != null)
            {
                yield return ClearBuffAnimParam.ExecuteAnim();
            }
        }
    }
}
