/*
 * Replaces the target's strongest visible damage-over-time debuff with a different buff that keeps
 * the source, level and remaining rounds. Execute measures each hurt buff through
 * BattleLogicUtils.getDamageDotLike and keeps the largest. It then clears the target's debuffs and
 * adds the replacement carrying that damage value. The returned Impact219AnimParam gathers the
 * target's buff state and any clear-buff animation.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
 	public class Impact219_Change_Dot_To_Hot : ImpactFuncInterface
    {
		    
        private static Impact219_Change_Dot_To_Hot instance;

        /// <summary>
        /// Always returns null.
        /// </summary>
        public object logicFun(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, BattleLogicModel model, params object[] args)
        {
            return null;
        }

        public object Execute(AbstractBattleUnit caster, AbstractBattleUnit target, ConfImpact confImpact,
            BattleLogicModel model)
        {
            // A dead caster or target, or a missing config, returns null before any buff is
            // touched.
            if (caster.isLogicDead() || target.isLogicDead())
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            BattleBuff battleBuff = null;
            int maxDotDamage = 0;
            List<BattleBuff> buffs = target.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff2 = buffs[i];
                // Only hurt buffs whose hide is not above zero are compared.
                if (!BattleLogicUtils.isHurtBuff(battleBuff2) || battleBuff2.getConf().hide > 0)
                {
                    continue;
                }

                int damageDotLike = BattleLogicUtils.getDamageDotLike(battleBuff2.getTargetHuman(),
                    battleBuff2.getStartHuman(), battleBuff2.getConf(), battleBuff2.getLevel(), BattleLogicUtils.getImpact177DamageLevel(battleBuff2));
                // The comparison is strict, so ties keep the earlier buff and a buff whose value
                // is not above zero is never chosen. Example: values 120, 80 and 120 select the
                // first buff with 120.
                if (damageDotLike > maxDotDamage)
                {
                    maxDotDamage = damageDotLike;
                    battleBuff = battleBuff2;
                }
            }

            if (battleBuff != null)
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("#Battle# 伤害最高的dot是 {0}身上的{1}",
                        battleBuff.getTargetHuman().getConfId(), battleBuff.getConf().sn);
                }

                // The new buff's config is the impact sn in data1. Level, source, target and
                // rounds are copied from the chosen buff, and convertedData stores its damage
                // value.
                BattleBuff battleBuff2 = new BattleBuff(ConfImpact.Get(confImpact.data1),
                    battleBuff.getLevel(), battleBuff.getStartHuman(), battleBuff.getTargetHuman());
                battleBuff2.setRound(battleBuff.getRound());
                battleBuff2.convertedData = new BattleBuff.ConvertData(maxDotDamage);
                // All debuffs are cleared before the new buff is added.
                target.clearDebuff();
                target.addBuff(battleBuff2);
            }

            // Built even when no hurt buff was found, so the caller still gets an animation
            // parameter.
            Impact219AnimParam impact219AnimParam = new Impact219AnimParam();
            impact219AnimParam.param4Buffs.Allocate(target);
            impact219AnimParam.castSnapShot = BattleUnitSnapshot.Allocate(caster);
            impact219AnimParam.ConfImpact = confImpact;
            impact219AnimParam.AddbuffAnimParam = target.MBattleUnitAddBuffAnimParam;
            if (target.clearBuffEffectAnimParam != null)
            {
                impact219AnimParam.sameTimeShow.Add(target.clearBuffEffectAnimParam);
                // Cleared after being moved into sameTimeShow, so this clear animation is handed
                // over only once.
                target.clearBuffEffectAnimParam = null;
            }

            return impact219AnimParam;
        }

        public static Impact219_Change_Dot_To_Hot getInstance()
        {
            if (instance == null)
            {
                instance = new Impact219_Change_Dot_To_Hot();
            }

            return instance;
        }
    }
}
