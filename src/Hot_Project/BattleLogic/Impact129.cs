/*
 * Handles a buff ban. When the giving unit carries a BAN_BUFF_DEBUFF buff, IsBanAllBuff reports
 * the incoming buff as banned. If the ban buff's data6 is 1, it also reacts. A same-side buff
 * marked as damage hurts the target by data1. An opposite-side buff marked as healing heals the
 * target by data2 when the target is alive and can recover. The results travel in an
 * Impact129AnimParam, whose ExecuteAnim plays the hurt and recover visuals.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact129_BanAllBuff : ImpactFuncInterface
    {
        private static Impact129_BanAllBuff instance;

        /// <summary>
        /// 免疫debuff(所有debuff)
        /// </summary>
        /// <param name="mine">给予buff的一方</param>
        /// <param name="target">被给予buff的一方</param>
        /// <param name="addBuffConfImpact">添加的buff</param>
        public bool IsBanAllBuff(AbstractBattleUnit mine,
            AbstractBattleUnit target, ConfImpact addBuffConfImpact,
            out object animParam)
        {
            // A true result with a null animParam means the buff is banned with no visuals.
            animParam = null;
            if (mine == null || target == null)
            {
                return false;
            }

            BattleBuff buff = mine.getBuffWithType((int)ImpactType.BAN_BUFF_DEBUFF, 0);
            if (buff == null)
            {
                return false;
            }

            ConfImpact confImpact = buff.getConf();
            // Any data6 other than 1 bans the buff silently; only data6 of 1 builds an animation
            // parameter.
            if (confImpact.data6 != 1)
            {
                return true;
            }

            Impact129AnimParam param = new Impact129AnimParam();
            // Sides are compared through isMonster, so two monsters or two non-monsters count as
            // the same side.
            if (mine.isMonster() == target.isMonster()) //同阵营
            {
                // Either buffType or buffType2 equal to 1 is enough. data1 is flat damage: a data1
                // of 200 passes 200 to Hurt, which fills in realDamage and playAnimDamage.
                if (addBuffConfImpact.buffType == 1 ||
                    addBuffConfImpact.buffType2 == 1) // data:1 伤害
                {
                    int hurtDamage = confImpact.data1;
                    HurtParam data = new HurtParam
                    {
                        damage = hurtDamage, realDamage = 0, playAnimDamage = 0,
                        isSpecialSkill = true
                    };
                    target.Hurt(data);
                    int realDamage = data.realDamage;
                    hurtDamage = data.playAnimDamage;
                    // damage holds Hurt's playAnimDamage and playDamage holds its realDamage.
                    // ExecuteAnim passes them to skillHurt in that order.
                    param.hurtDataAnimParam = new HurtDataAnimParam
                    {
                        damage = hurtDamage, playDamage = realDamage,
                        BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                        hurtTarget = BattleUnitSnapshot.Allocate(target),
                        confImpact = confImpact
                    };
                }
            }
            else // 不同阵营
            {
                if (addBuffConfImpact.buffType == 2 ||
                    addBuffConfImpact.buffType2 == 2) // data:2 治疗
                {
                    if (target.Hp > 0 && target.isCanRecoverHp())
                    {
                        int startRecover = confImpact.data2;
                        // data2 is a flat heal. ExecuteAnim shows RealRecover from the unit's
                        // recover parameter rather than data2.
                        target.Recover(startRecover, RecoverType.RecoverSkill);
                        param.recoverDataAnimParam = new RecoverDataAnimParam()
                        {
                            recover = startRecover, confImpact = confImpact,
                            BattleUnitRecoverAnimParam =
                                target.MBattleUnitRecoverAnimParam,
                            target = BattleUnitSnapshot.Allocate(target)
                        };
                    }
                }
            }

            // Returned even when neither branch added anything, for example a same-side heal buff.
            // ExecuteAnim then does nothing.
            animParam = param;
            return true;
        }

        public static Impact129_BanAllBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact129_BanAllBuff();
            }

            return instance;
        }
    }

    /// <summary>
    /// Derives from AnimParamBase and keeps no unit snapshot of its own; each part carries its own
    /// target.
    /// </summary>
    public class Impact129AnimParam : AnimParamBase
    {
        public HurtDataAnimParam hurtDataAnimParam;
        public RecoverDataAnimParam recoverDataAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            // Either part, both or neither may be set; the hurt visuals start before the recover
            // visuals.
            if (hurtDataAnimParam != null)
            {
                var anim = hurtDataAnimParam;
                var confImpact = anim.confImpact;
                var battleHuman = HotSingleton<BattleManager>
                    .Instance.battleInfo.GetBattleHuman(anim.hurtTarget);
                if (battleHuman != null)
                {
                    battleHuman.SyncWithLogic(anim.hurtTarget);
                    if (anim.BattleUnitHurtAnimParam != null)
                    {
                        // Started as a separate coroutine, so the hurt animation runs alongside
                        // the damage text and HP refresh below.
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(BattleHuman.BattleUnitHurtAnim(
                                anim.BattleUnitHurtAnimParam,
                                confImpact));
                    }

                    battleHuman.GetUI().skillHurt(confImpact, confImpact.hitNum,
                        confImpact.hitTime, confImpact.delayTime, anim.damage,
                        anim.playDamage, null, null, confImpact.buffIcon);
                    battleHuman.GetUI().RefreshHp();
                    battleHuman.HurtMovie(null, null, null, null);
                }
            }

            if (recoverDataAnimParam != null)
            {
                var e = recoverDataAnimParam;
                BattleHuman startPlayer = HotSingleton<BattleManager>.Instance.battleInfo
                    .GetBattleHuman(e.target);
                if (startPlayer != null)
                {
                    ConfImpact realConfImpact = e.confImpact;
                    startPlayer.SyncWithLogic(e.target);
                    if (e.BattleUnitRecoverAnimParam != null)
                    {
                        // The recover text appears only while HP is above 0, but the recover
                        // animation starts either way.
                        if (startPlayer.getHp() > 0)
                        {
                            int realRecoverHp = e.BattleUnitRecoverAnimParam.RealRecover;
                            startPlayer.GetUI().skillRecover(realRecoverHp,
                                realConfImpact.delayTime, null, realConfImpact.buffIcon);
                        }

                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                            .StartCoroutine(e.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }

            yield break;
        }
    }
}
