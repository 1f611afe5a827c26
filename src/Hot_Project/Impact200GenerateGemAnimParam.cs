/*
 * Runs the gem creation first, then the skill effect, each awaited and skipped when null.
 */
using System.Collections;
using Hot_Project.BattleLogic;

namespace Hot_Project;

public class Impact200GenerateGemAnimParam : BaseBattleImpactAnimParam
{
    public Impact200AnimParam AnimParam;
    public AnimParam4ShowSkillEffect skillEffect;
    public override IEnumerator ExecuteAnim()
    {
        if (AnimParam != null)
        {
            // Completes the gem change, including its optional clear-buff step, before the skill
            // effect starts.
            yield return AnimParam.ExecuteAnim();
        }
        if (skillEffect != null)
        {
            yield return skillEffect.ExecuteAnim();
        }
        yield return null;
    }
}
