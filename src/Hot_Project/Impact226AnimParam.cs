/*
 * Waits delayTime milliseconds (1500 becomes 1.5 seconds), then runs the gem skill cast animation
 * if one is set and waits for it to end.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;

    public class Impact226AnimParam : Hot_Project.BattleLogic.BaseBattleImpactAnimParam
    {
        public int delayTime;
        public Impact200TryCastGemSkillAnimParam AnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            yield return new UnityEngine.WaitForSeconds((float)this.delayTime / 1000f);
            if (this.AnimParam != null)
            {
                yield return this.AnimParam.ExecuteAnim();
            }
            yield return null;
        }
    }

 
}
