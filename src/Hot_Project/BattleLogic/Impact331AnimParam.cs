/*
 * Plays a list of debuff-clear animations one after another, waiting for each in list order. The
 * list must not be null.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact331AnimParam : BaseBattleImpactAnimParam
    {
        public List<Impact187AnimParam> AnimParamList;

        public override IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < AnimParamList.Count; i++)
            {
                yield return AnimParamList[i].ExecuteAnim();
            }
        }
    }
}
