/*
 * Applies one fixed-damage tick from an Impact355 buff on a unit, then packages what the view
 * needs to show it. Execute finds the buff and deals its data1 through Hurt. It then copies the
 * damage figures read back after Hurt into a HurtDataAnimParam and snapshots the unit.
 * Impact355AnimParam later replays that record on the battle scene: it syncs the displayed unit,
 * then starts the hurt animation, damage numbers, HP refresh and hurt movie.
 */
using UnityEngine;


namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 火焰伤害
    /// </summary>
    public class Impact355_FireDragonDot : ImpactFuncInterface
    {
        private static Impact355_FireDragonDot instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model)
        {
            if (t == null)
            {
                return null;
            }
            // Only the first buff of this type (index 0) is read. Without one, the tick does
            // nothing and returns null.
            BattleBuff battleBuff = t.getBuffWithType((int)ImpactType.Impact355_FireDragonDot, 0);
            if (battleBuff == null)
            {
                return null;
            }
            ConfImpact confImpact = battleBuff.getConf();

            Impact355AnimParam impactAnimParam = new Impact355AnimParam();
            impactAnimParam.ConfImpact = confImpact;

            int hurt = confImpact.data1;

            HurtParam hurtParam = new HurtParam();
            hurtParam.damage = hurt;
            // realDamage and playAnimDamage are read back into the animation record only after
            // t.Hurt runs, so building that record must stay after the call.
            hurtParam.realDamage = 0;
            hurtParam.playAnimDamage = 0;
            hurtParam.isSpecialSkill = true;
            t.Hurt(hurtParam);

            impactAnimParam.hurtDataAnim = new HurtDataAnimParam()
            {
                damage = hurtParam.playAnimDamage,
                playDamage = hurtParam.realDamage,
                confImpact = confImpact,
                BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam
            };

            // The snapshot is taken after the damage, so ExecuteAnim syncs the displayed unit to
            // its post-hit state.
            impactAnimParam.t = BattleUnitSnapshot.Allocate(t);
            return impactAnimParam;
        }


        /// <summary>
        /// Creates one shared instance lazily on first call. The class holds no per-call state, so
        /// callers reuse it freely.
        /// </summary>
        public static Impact355_FireDragonDot getInstance()
        {
            if (instance == null)
            {
                instance = new Impact355_FireDragonDot();
            }
            return instance;
        }
    }

    public class Impact355AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public HurtDataAnimParam hurtDataAnim;
        

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // Resolves the on-screen unit from the logic snapshot. If it is no longer shown,
            // nothing is played.
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);

            // Without a hurt animation record, the damage numbers, HP refresh and hurt movie are
            // all skipped, not only the animation.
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
