/*
 * Starts each buff-add animation as its own coroutine, then at once syncs every surviving unit's
 * view to its snapshot and redraws its buff icons. It does not wait for the started animations,
 * and it reads both lists without a null check.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact171AnimParam : BaseBattleImpactAnimParam
    {
        public List<BaseBattleImpactAnimParam> BattleBuffAnimParamList;
        public List<BattleUnitSnapshot> AliveBattleHeroList;
        public override IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < BattleBuffAnimParamList.Count; i++)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleBuffAnimParamList[i].ExecuteAnim());
            }

            for (int i = 0; i < AliveBattleHeroList.Count; i++)
            {
                BattleUnitSnapshot aliveBattleHeroSnapshot = AliveBattleHeroList[i];
                BattleHuman aliveHuamnBattle = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(aliveBattleHeroSnapshot);
                if (aliveHuamnBattle != null)
                {
                    aliveHuamnBattle.SyncWithLogic(aliveBattleHeroSnapshot);
                    aliveHuamnBattle.refreshBuffUI();
                }
            }
            yield break;
        }
    }
}
