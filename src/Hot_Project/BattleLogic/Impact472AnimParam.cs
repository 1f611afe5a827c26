/*
 * Plays chained skill effects in list order, starting each as its own coroutine and then waiting
 * SkillDelayTime milliseconds, including after the last; null entries are skipped without a wait.
 * Example: three entries and a delay of 200 start at 0, 0.2 and 0.4 seconds.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact472AnimParam : BaseBattleImpactAnimParam
    {
        public int SkillDelayTime;

        public List<BattleSkillDoEffectAnimParam> BattleSkillDoEffectAnimParamList;

        public override IEnumerator ExecuteAnim()
        {
            if (BattleSkillDoEffectAnimParamList != null)
            {
                for (int i = 0; i < BattleSkillDoEffectAnimParamList.Count; i++)
                {
                    BattleSkillDoEffectAnimParam param = BattleSkillDoEffectAnimParamList[i];
                    if (param != null)
                    {
                        ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(param.ExecuteAnim());
                        yield return new WaitForSeconds((float)SkillDelayTime / 1000f);
                    }
                }
            }
        }
    }
}
