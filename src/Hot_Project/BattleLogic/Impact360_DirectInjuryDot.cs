/*
 * Deals a fixed per-tick damage from a buff supplied by the caller and credits it to the buff's
 * source hero. Execute applies confImpact.data1 through Hurt. Positive amounts are added to a
 * per-hero total keyed by the buff starter's config id and the impact type. A HurtDataAnimParam is
 * then built from the values read back after Hurt. Impact360AnimParam replays it: sync the
 * displayed unit, start the hurt animation, show damage, refresh HP and play the hurt movie.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 直接伤害
    /// </summary>
    public class Impact360_DirectInjuryDot : ImpactFuncInterface
    {
        private static Impact360_DirectInjuryDot instance;

        public object Execute(AbstractBattleUnit t, BattleBuff battleBuff)
        {
            if (t == null || battleBuff == null)
            {
                return null;
            }

            ConfImpact confImpact = battleBuff.getConf();
            // A buff without config yields no tick instead of failing on data1.
            if (confImpact == null)
            {
                return null;
            }

            Impact360AnimParam impactAnimParam = new Impact360AnimParam();
            impactAnimParam.ConfImpact = confImpact;

            int hurt = confImpact.data1;

            HurtParam hurtParam = new HurtParam();
            hurtParam.damage = hurt;
            hurtParam.realDamage = 0;
            hurtParam.playAnimDamage = 0;
            hurtParam.isSpecialSkill = true;
            t.Hurt(hurtParam);
            // The configured amount is what gets recorded, not the realDamage read back after
            // Hurt. Zero or negative amounts are not recorded. battleBuff.startHuman must be
            // non-null on this path, because its config id is read.
            if (hurt > 0)
            {
                BattleLogicUtils.RecordImpactTotalAmount4Hero(t.getModel(), battleBuff.startHuman.getConfId(), confImpact.type, hurt);
            }

            impactAnimParam.hurtDataAnim = new HurtDataAnimParam()
            {
                damage = hurtParam.playAnimDamage,
                playDamage = hurtParam.realDamage,
                confImpact = confImpact,
                BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam
            };

            impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            return impactAnimParam;
        }

        public static Impact360_DirectInjuryDot getInstance()
        {
            if (instance == null)
            {
                instance = new Impact360_DirectInjuryDot();
            }
            return instance;
        }
    }

    public class Impact360AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public HurtDataAnimParam hurtDataAnim;
        

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // If the unit is no longer shown on screen, nothing plays.
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);

            // Damage numbers, HP refresh and hurt movie play only when Hurt left an animation
            // record on the unit.
            if (hurtDataAnim != null && hurtDataAnim.BattleUnitHurtAnimParam != null)
            {
                UIView battleScene = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, ConfImpact));
                if (target != null)
                {
                    target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null, null, ConfImpact.buffIcon, "");
                }
                if (target != null)
                {
                    target.GetUI().RefreshHp(0, false);
                }
                target?.HurtMovie(null);
            }
        }
    }
}
