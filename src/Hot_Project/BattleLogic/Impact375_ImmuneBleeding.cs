/*
 * Checks whether a unit already holds an Impact375 buff whose data1 equals the incoming impact's
 * resistGroup. If so, it reports the impact as resisted and returns an animation that shows the
 * resist text. isSuccess is true only when such a buff was found. Execute returns null both when
 * no buff matches and when the element or protect guard stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact375_ImmuneBleeding : ImpactFuncInterface
    {
        private static Impact375_ImmuneBleeding instance;

        /// <summary>
        /// Stops at the first matching buff; buffs of another type, or with a different data1, do
        /// not count.
        /// </summary>
        private bool LogicFunNew(AbstractBattleUnit t, ConfImpact confImpact)
        {
            bool immune = false;
            List<BattleBuff> buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff item = buffs[i];
                if (item.getType() == (int)ImpactType.Impact375_ImmuneBleeding && confImpact.resistGroup == item.getConf().data1)
                {
                    immune = true;
                    break;
                }
            }

            return immune;
        }
        
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t,
            ConfImpact confImpact, out bool isSuccess)
        {
            isSuccess = false;
            // -1 in both element counts with isProtect false lets the check run; otherwise
            // isSuccess stays false and null is returned.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                return null;
            }

            isSuccess = LogicFunNew(t, confImpact);
            if(isSuccess)
            {
                //如果成功，调用播放特效就好了
                Impact375AnimParam animParam = new Impact375AnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t)
                };
                return animParam;
            }

            return null;
        }

        public static Impact375_ImmuneBleeding getInstance()
        {
            if (instance == null)
            {
                instance = new Impact375_ImmuneBleeding();
            }

            return instance;
        }
    }

    public class Impact375AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            if (t != null)
            {
                var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                    yield break;

                target.SyncWithLogic(t);
                // Shows the localized skill_name_resist text using the miss style.
                target.GetUI()
                    .showHurtText(LanguageManager.Instance.GetLanguageText("skill_name_resist"), DamageUI.missSkin, false, null);
            }
        }
    }
}
