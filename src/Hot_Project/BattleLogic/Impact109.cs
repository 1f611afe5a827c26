/*
 * Checks whether a unit resists a minion effect. LogicFun finds the unit's RESIST_MINION_EFFECT
 * resist buff and compares its data1 with the incoming impact's impactType. Execute skips the
 * check when an element count, protection or a reflect buff applies, and reports the outcome
 * through success. On success it returns an Impact109AnimParam. Its ExecuteAnim syncs the unit and
 * shows the localized resist text, the first hit effect when there is one, and the white flash.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact109 : ImpactFuncInterface
    {
        private static Impact109 _instance;

        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact)
        {
            // An empty resist list returns false before the typed lookup runs.
            if (t == null || t.getResistBuffs().Count == 0)
            {
                return false;
            }

            BattleBuff buff = t.GetResistBuffWithType((int)ImpactType.RESIST_MINION_EFFECT);
            if (buff == null)
            {
                return false;
            }

            // This is exact equality, not a bitmask: a data1 of 5 resists only impactType 5.
            if (buff.getConf().data1 == confImpact.impactType)
            {
                return true;
            }

            return false;
        }

        public object Execute(
            int elementReflectBuff,
            int elementPCount,
            bool isProtect,
            AbstractBattleUnit t,
            ConfImpact confImpact,
            int level,
            BattleLogicModel model,
            out bool success)
        {
            // success stays false when the check is skipped, so callers see no resist.
            success = false;
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                return null;
            }

            success = LogicFun(t, confImpact);
            if (success)
            {
                return new Impact109AnimParam
                {
                    t = BattleUnitSnapshot.Allocate(t), ConfImpact = confImpact
                };
            }

            return null;
        }

        public static Impact109 getInstance()
        {
            if (_instance == null)
            {
                _instance = new Impact109();
            }

            return _instance;
        }
    }

    public class Impact109AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
            {
                yield break;
            }

            BattleHuman target = HotSingleton<BattleManager>.Instance
                .GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }

            target.SyncWithLogic(t);
            target.GetUI().showHurtText(
                LanguageManager.Instance.GetLanguageText("skill_name_resist"),
                DamageUI.missSkin);
            // An empty hitEffect skips only the effect; the text and the flash still play.
            if (ConfImpact.hitEffect.Length > 0)
            {
                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
            }
            
            ShowWhiteColor(ConfImpact, target);
        }
    }
}
