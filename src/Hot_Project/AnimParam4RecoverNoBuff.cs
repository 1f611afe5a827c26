/*
 * Sets a displayed unit's current hp directly to hp, shows realRecover as a heal number with no
 * delay or icon, and redraws the hp bar; this step does no snapshot sync and plays no hit effect.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4RecoverNoBuff : AnimParamBase
    {
        public BattleUnitPos target;

        public int realRecover;

        public int hp;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (recoverTarget != null)
            {
                recoverTarget.SetCurHp(hp);
                recoverTarget.GetUI().skillRecover(realRecover, 0, null, "", 0, "huixue_fnt");
                recoverTarget.GetUI().RefreshHp();
            }
            yield break;
        }
    }
}
