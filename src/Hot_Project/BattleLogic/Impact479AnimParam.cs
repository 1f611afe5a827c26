/*
 * Plays the protection hit effect and then the buff list refresh. Yielding each nested coroutine
 * makes the second wait for the first, unlike the parameter classes that start parallel
 * coroutines.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact479AnimParam : AnimParamBase
    {
        public AnimParam4HurtEffect HurtEffectAnimParam;

        public AnimParam4Buffs RefreshBuffAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (HurtEffectAnimParam != null)
            {
                yield return HurtEffectAnimParam.ExecuteAnim();
            }
            if (RefreshBuffAnimParam != null)
            {
                yield return RefreshBuffAnimParam.ExecuteAnim();
            }
        }
    }
}
