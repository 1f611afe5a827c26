/*
 * When a unit kills, finds its 265 buff and fires that buff's skill at once, returning the skill's
 * effect for playback. The resist-style buff is preferred and the typed buff is the fallback. A
 * unit with neither returns null.
 */
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 击杀之后触发技能
    /// </summary>
    public class Impact265_KillTrigger:ImpactFuncInterface
    {
        private static Impact265_KillTrigger instance;
        public object Execute(BattleLogicModel model, AbstractBattleUnit mine)
        {
            BattleBuff killBuff = mine.GetResistBuff((int)ImpactType.Impact265_KillTrigger);
            if (killBuff == null)
            {
                killBuff = mine.getBuffWithType((int)ImpactType.Impact265_KillTrigger, 0, false);
            }
            if (killBuff == null)
            {
                return null;
            }
            // The immediate flag is set before TriggerSkill, and the effect read afterwards is the
            // one that call produced.
            killBuff.TriggerSkillImmediately = true;
            killBuff.TriggerSkill(model, mine);
            return killBuff.skillEffect;
        }

        public static Impact265_KillTrigger getInstance()
        {
            if (instance == null)
            {
                instance = new Impact265_KillTrigger();
            }
            return instance;
        }

    }
}
