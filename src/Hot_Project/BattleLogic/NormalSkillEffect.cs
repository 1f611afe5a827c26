/*
 * Coroutine that plays one skill effect. It finds the scene units for t and for the optional start
 * unit and syncs each with its logic snapshot. It then hands both to
 * MatchEffectManager.showSKillEffect with the effect id, delay and callback.
 */
using System.Collections;
using UnityEngine;


namespace Hot_Project.BattleLogic
{
    public class NormalSkillEffect : BaseBattleImpactAnimParam
    {
        public int effectId;
        public int delayTime;
        public System.Action timeCallBack;
        public BattleUnitSnapshot startHuman;

        public override IEnumerator ExecuteAnim()
        {
            // With no t, the coroutine ends at once and timeCallBack is never passed on.
            if (t == null)
            {
                yield break;
            }

            BattleHuman endHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(t);
            if (endHuman != null)
            {
                endHuman.SyncWithLogic(t);
            }

            BattleHuman startH = null;
            if (startHuman != null)
            {
                startH = HotSingleton<BattleManager>.Instance.GetBattleHuman(startHuman);
                if (startH != null)
                {
                    startH.SyncWithLogic(startHuman);
                }
            }
            
            MatchEffectManager.showSKillEffect(endHuman, effectId,delayTime,startH,timeCallBack);
        }
        

    }
}
