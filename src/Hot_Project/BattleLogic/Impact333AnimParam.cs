/*
 * Plays the bounce animation from Impact167 first and waits for it, then plays each extra-damage
 * hit in list order. Both fields must be set.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact333AnimParam : BaseBattleImpactAnimParam
    {
        public Impact167AnimParam AnimParam167;
        public List<Impact333AnimParamItem> hurtDataAnimParamList;

        public override IEnumerator ExecuteAnim()
        {
            yield return AnimParam167.ExecuteAnim();
            for (int i = 0; i < hurtDataAnimParamList.Count; i++)
            {
                yield return hurtDataAnimParamList[i].ExecuteAnim();
            }
        }
    }
}
