/*
 * Heals a living target through RecoverPro, which reports how the cure split into real healing,
 * shield and, under certain debuffs, damage. In battle type 1 it credits the caster once per hero
 * whose shield reaches its max HP. It then triggers the special demon minion death skill and the
 * Impact554 power gain. It builds one of three animation modes: cure turned into damage, treatment
 * backlash, or a normal heal with shield. Impact135AnimParam follows the same three branches, then
 * starts the minion refresh, demon-minion death and extra shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact135 : ImpactFuncInterface
        {
            static Impact135 instance;
            public object Execute(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact,
                int level, int additionalRecover = 0)
            {
                if (t.Hp <= 0)
                {
                    return null;
                }

                var buff = new BattleBuff(confImpact, level);
                //实际治疗值
                var cure = BattleLogicUtils.getCureMax(t, buff);
                // Only a positive extra amount is added; 0 or a negative value leaves the cure as
                // computed.
                if (additionalRecover > 0)
                {
                    cure += additionalRecover;
                }

                // data1 is passed along with the cure; the outputs give the healed, shielded and
                // damage amounts that are later shown.
                t.RecoverPro(cure, confImpact.data1, out int realRecover, out int shieldRecover, 
                    out int realDamage, out int animDamage,
                    out int realShieldRecover);


                if (model.getBattleType() == 1)
                {
                    // The ratio reaches 1 when shield HP is at least max HP, so a 1200 shield on
                    // 1000 max HP counts.
                    if ((float)t.getShieldHp() / (float)t.getMaxHp() >= 1f)
                    {

                        // The hero id list lets each hero add 1 to the caster's total only once
                        // per model.
                        if (!model.task_recordHeroIdList.Contains(t.heroId))
                        {
                            model.task_recordHeroIdList.Add(t.heroId);
                            BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, 1);
                        }
                    }
                }
                // removeCount is a bool; when it is true the minion list is refreshed and its
                // animation params are attached further down.
                var removeCount = t.TriggerSpecialDemonMinionDeadSkill();
                if (removeCount)
                {
                    t.RefreshMinionList();
                }
                // This runs after every heal; a non-null result joins SameTimeShow.
                var battlegzil = Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(t, model);
                var cureToDamageDebuff = t.getAllCureToDamageDebuff();
                var isCureToDamage = cureToDamageDebuff != null;
                var treatBacklashDebuff = t.getTreatBacklashDebuff();
                var isTreatBacklash = treatBacklashDebuff != null;
                var animParam = new Impact135AnimParam();
                // Cure-to-damage is checked first, so a target with both debuffs only plays the
                // cure-to-damage version.
                if (isCureToDamage)
                {
                    animParam.t = BattleUnitSnapshot.Allocate(t);
                    animParam.IsCureToDamage = isCureToDamage;
                    animParam.confImpact292 = cureToDamageDebuff.getConf();
                    animParam.realDamage = realDamage;
                    animParam.animDamage = animDamage;
                    animParam.BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam;
                    animParam.ConfImpact = confImpact;
                    animParam.ProAnimParam = t.MBattleUnitRecoverProAnimParam;
                }
                else if (isTreatBacklash)
                {
                    animParam.t = BattleUnitSnapshot.Allocate(t);
                    animParam.isTreatBacklash = isTreatBacklash;
                    animParam.confImpact352 = treatBacklashDebuff.getConf();
                    animParam.realDamage = realDamage;
                    animParam.animDamage = animDamage;
                    animParam.BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam;
                    animParam.ConfImpact = confImpact;
                    animParam.ProAnimParam = t.MBattleUnitRecoverProAnimParam;
                }
                else
                {
                    // A gain in shield takes the snapshot with the extra flag set.
                    if (realShieldRecover > 0)
                    {
                        animParam.t = BattleUnitSnapshot.Allocate(t, true);
                    }
                    else
                    {
                        animParam.t = BattleUnitSnapshot.Allocate(t);
                    }
                    animParam.ConfImpact = confImpact;
                    animParam.RealRecover = realRecover;
                    animParam.ShieldRecover = shieldRecover;
                    animParam.ProAnimParam = t.MBattleUnitRecoverProAnimParam;
                }

                if (removeCount)
                {
                    animParam.specialDemonMinionDeadAnimParam = t.specialDemonMinionDeadAnimParam;
                    animParam.RefreshMinionListAnimParam = t.RefreshMinionListAnimParam;
                }
                if (battlegzil != null)
                {
                    if (animParam.SameTimeShow == null)
                    {
                        // SameTimeShow is only created here, so it stays null when Impact554 gives
                        // nothing.
                        animParam.SameTimeShow = new AnimParam4SameTimeShow();
                    }
                    animParam.SameTimeShow.Add(battlegzil);
                }
                return animParam;
            }

            public static Impact135 getInstance()
            {
                if (instance == null)
                {
                    instance = new Impact135();
                }
                return instance;
            }
        }

        public class Impact135AnimParam : BaseBattleImpactAnimParam
        {
            public ConfImpact ConfImpact;
            public int RealRecover;
            public int ShieldRecover;

            public AnimParam4SameTimeShow ProAnimParam;
            //治疗转伤害
            public bool IsCureToDamage;
            public ConfImpact confImpact292;
            public bool isTreatBacklash;
            public ConfImpact confImpact352;

            public int realDamage;
            public int animDamage;
            public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;

            public AnimParam4SameTimeShow RefreshMinionListAnimParam;
            public SpecialDemonMinionDeadAnimParam specialDemonMinionDeadAnimParam;

            public AnimParam4SameTimeShow SameTimeShow;
            public override System.Collections.IEnumerator ExecuteAnim()
            {
                var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }

                if (IsCureToDamage)
                {
                    target.SyncWithLogic(t);
                    // ProAnimParam is started in all three branches and is expected to be set for
                    // each.
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(ProAnimParam.ExecuteAnim());

                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(BattleUnitHurtAnimParam, confImpact292));
                    // The hurt number uses the debuff's config for its timing, hits and icon, not
                    // the heal's config.
                    if (BattleUnitHurtAnimParam != null)
                        target?.GetUI().skillHurt(confImpact292, confImpact292.hitNum, confImpact292.hitTime, confImpact292.delayTime, animDamage, realDamage, null, null, confImpact292.buffIcon);
                    target?.GetUI().RefreshHp();
                    target?.HurtMovie(null);
                }
                else if (isTreatBacklash)
                {
                    target.SyncWithLogic(t);
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(ProAnimParam.ExecuteAnim());

                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(BattleUnitHurtAnimParam, confImpact352));
                    if (BattleUnitHurtAnimParam != null)
                        target?.GetUI().skillHurt(confImpact352, confImpact352.hitNum, confImpact352.hitTime, confImpact352.delayTime, animDamage, realDamage, null, null, confImpact352.buffIcon);
                    target?.GetUI().RefreshHp();
                    target?.HurtMovie(null);
                }
                else
                {
                    target.SyncWithLogic(t);
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(ProAnimParam.ExecuteAnim());

                    // The white flash runs as the effect's callback; hitEffect must have at least
                    // one entry on this path.
                    MatchEffectManager.showSKillEffect(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null,
                        () => { ShowWhiteColor(ConfImpact, target); });

                    float cutTime = 0;
                    if (ConfImpact.cutTime.Length > 0)
                    {
                        cutTime = ConfImpact.cutTime[0];
                    }
                    if (RealRecover > 0)
                        target.GetUI().skillRecover(RealRecover, ConfImpact.delayTime, null, string.Empty, cutTime);
                    // Healing shows in the default skin and shield in the blue skin, each only
                    // when above 0.
                    if (ShieldRecover > 0)
                        target.GetUI().skillRecover(ShieldRecover, ConfImpact.delayTime, null, string.Empty, cutTime, DamageUI.BlueSkin);
                }

                if (RefreshMinionListAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                if (specialDemonMinionDeadAnimParam != null)
                {
                    // The demon minion death param is played through its sameTimeShow member.
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(specialDemonMinionDeadAnimParam.sameTimeShow.ExecuteAnim());
                }
                if (SameTimeShow != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
                }
            }
        }
    }
}
