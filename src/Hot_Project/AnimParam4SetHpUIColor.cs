/*
 * Tints a displayed unit's hp bar with a color built from four int channels and passes isReset
 * along to the same call. Each int becomes a channel on Unity's 0 to 1 scale, so the defaults of 1
 * give opaque white and 0 turns a channel off. A missing unit or UI ends the step first.
 */
using UnityEngine;

namespace Hot_Project
{
    public class AnimParam4SetHpUIColor : AnimParamBase
    {
        public Hot_Project.BattleLogic.BattleUnitPos target;

        public int colorR = 1;
        
        public int colorG = 1;
        
        public int colorB = 1;
        
        public int colorA = 1;
        
        public bool isReset;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var hotHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            if (hotHuman == null)
            {
                yield break;
            }

            var unitui = hotHuman.GetUI();
            if (unitui == null)
            {
                yield break;
            }
            
            Color color = new Color(colorR, colorG, colorB, colorA);
            unitui.SetHpUIColor(color, isReset);
            yield break;
        }
    }
}
