/*
 * Forwards addPower and maxPower to the battle scene's special gem full-energy update in one step,
 * with no unit lookup.
 */
namespace Hot_Project
{
    public class AnimParamSpecialGemCurPower : AnimParamBase
    {
        public int addPower;
        public int maxPower;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            HotSingleton<BattleManager>.Instance.BattleScene.UpdateSpecialGemSkillFullEnergy(addPower, maxPower);
            yield break;
        }
    }
}
