/*
 * When a target is dead after a hit, heals the first friend of the acting unit that holds the 382
 * resist buff by a share of that friend's max HP. Execute applies the heal at once and stores a
 * recovery record in Impact382AnimParam. Its ExecuteAnim plays the hit effect, white flash and
 * heal number on that friend. Execute returns null if either unit is missing, the target is still
 * alive, there are no friends, or no friend has the buff.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact382_RecoverByReboundSkillHurt : ImpactFuncInterface
    {
        private static Impact382_RecoverByReboundSkillHurt instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model)
        {
            if (mine == null || t == null)
                return null;
            // Only a target at 0 HP or below triggers the heal.
            if (t.Hp > 0)
                return null;

            List<AbstractBattleUnit> units = mine.getFriends();
            if (units.Count <= 0)
                return null;

            BattleBuff buff = null;
            AbstractBattleUnit unit = null;
            // The loop breaks on the first friend holding the buff, leaving unit set to that
            // friend; later holders are never used.
            for (int i = 0; i < units.Count; i++)
            {
                unit = units[i];
                buff = unit.GetResistBuff(382);
                if (buff != null)
                    break;
            }

            if (buff == null)
                return null;

            ConfImpact confImpact = buff.getConf();
            Impact382AnimParam animParam = new Impact382AnimParam();

            // Heal example: 8000 max HP with data1 15 gives (int)(8000*15/100f) = 1200. If the
            // friend is dead or cannot recover, an animParam with no recovery is still returned
            // and playback does nothing.
            if(unit.Hp>0 && unit.isCanRecoverHp())
            {
                int val=(int)(unit.getMaxHp() * confImpact.data1/100f);
                unit.Recover(val,RecoverType.RecoverSkill);
                
                RecoverDataAnimParam recoverDataAnimParam = new RecoverDataAnimParam()
                {
                    recover = val,
                    confImpact = confImpact,
                    BattleUnitRecoverAnimParam = unit.MBattleUnitRecoverAnimParam,
                    target = BattleUnitSnapshot.Allocate(unit)
                };
               
                animParam.recoverDataAnimParam = recoverDataAnimParam;
                //回复
            }
            return animParam;
        }

        public static Impact382_RecoverByReboundSkillHurt getInstance()
        {
            if (instance == null)
            {
                instance = new Impact382_RecoverByReboundSkillHurt();
            }

            return instance;
        }
    }

    public class Impact382AnimParam : AnimParamBase
    {
        public RecoverDataAnimParam recoverDataAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (recoverDataAnimParam != null)
            {
                RecoverDataAnimParam recoverAnimItem = recoverDataAnimParam;
                BattleHuman recoverTarget =
                    HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverAnimItem.target);
                if (recoverTarget != null)
                {
                    ConfImpact confImpact = recoverAnimItem.confImpact;
                    // delayEffect2 is in milliseconds; a positive value waits before the effect
                    // and flash, and 0 or less plays them at once.
                    if (confImpact.delayEffect2 > 0)
                    {
                        yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                        MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0],
                            confImpact.delayEffect2, null, null);
                        ShowWhiteColor(confImpact, recoverTarget);
                    }
                    else
                    {
                        MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0],
                            confImpact.delayEffect2, null, null);
                        ShowWhiteColor(confImpact, recoverTarget);
                    }

                    // Sync follows the effect, and the heal number appears only while the synced
                    // friend is alive.
                    recoverTarget.SyncWithLogic(recoverAnimItem.target);
                    if (recoverAnimItem.BattleUnitRecoverAnimParam != null)
                    {
                        if (recoverTarget.getHp() > 0)
                        {
                            int realRecoverHp = recoverAnimItem.BattleUnitRecoverAnimParam.RealRecover;
                            recoverTarget.GetUI().skillRecover(realRecoverHp,
                                recoverAnimItem.confImpact.delayTime, null, recoverAnimItem.confImpact.buffIcon
                                , 0,"huixue_fnt",true);
                        }

                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            recoverAnimItem.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }
        }
    }
}
