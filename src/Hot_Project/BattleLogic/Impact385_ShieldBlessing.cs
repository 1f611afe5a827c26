/*
 * Counts hits on a unit that carries the shield-blessing buff. Once the count reaches the buff's
 * data2, the buff is removed and the holder casts skill data3. The unit that applied the buff then
 * regains data4% of its max HP and data5% of its max power. Execute changes battle state first and
 * records what happened in an Impact385AnimParam. That object's ExecuteAnim later replays the
 * record on the view side in this order: sync the target, clear the buff, start the skill effects,
 * then the HP and power gains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact385_ShieldBlessing : ImpactFuncInterface
    {

        /// <summary>
        /// Created on first getInstance call. The class keeps no per-battle fields, so one instance
        /// serves every unit.
        /// </summary>
        private static Impact385_ShieldBlessing instance;

        /// <summary>
        /// 护盾脆弱
        /// </summary>
        /// <param name="target"></param>
        /// <param name="model"></param>
        public object Execute(AbstractBattleUnit target, BattleLogicModel model)
        {
            // A missing or dead holder yields null, which means no effect and nothing to animate.
            if (target == null || target.Hp <= 0)
            {
                return null;
            }
            BattleBuff buff = target.getBuffWithType((int)ImpactType.Impact385_ShieldBlessing, 0);
            if (buff == null)
            {
                return null;
            }
            // The counter is stored on the buff, so it survives between calls. With data2 = 3,
            // calls one and two only count and return null, and the third call triggers.
            buff.attackedNum++;
            if (buff.attackedNum < buff.conf.data2)
            {
                return null;
            }
            ConfImpact confImpact = buff.getConf();
            Impact385AnimParam anim = new Impact385AnimParam();
            // The buff is cleared before the AnimParam4Buffs is allocated, so the snapshot already
            // shows it removed.
            target.clearBuffWithImpactSn(confImpact.sn);
            anim.clearBuffAnimParam = new AnimParam4Buffs();
            anim.clearBuffAnimParam.Allocate(target, true, false);
            // The holder casts skill data3 at level 1. SetTarget takes the enemy type first and
            // the holder's own side second, so a monster caster aims at heroes.
            ConfSkill confSkill = ConfSkill.Get(confImpact.data3);
            BattleSkill skill = new BattleSkill(model, confSkill, target, 1, false);
            if (target.isMonster())
            {
                skill.SetTarget<BattleHero, BattleMonster>(target, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                skill.SetTarget<BattleMonster, BattleHero>(target, model.getEnemies(), model.getAllHeros(), false);
            }
            // The skill's effect record joins sameTimeShow so it can play alongside the recovery
            // visuals.
            skill.DoEffect(target);
            anim.sameTimeShow.Add(skill.doEffectParam);
            // startHuman is the unit that applied the buff. When it is null, only the buff clear
            // and the skill happen.
            AbstractBattleUnit startHuman = buff.startHuman;
            if (startHuman != null)
            {
                // HP recovery needs the applier alive and able to recover. The power gain below
                // has no such HP check.
                if (startHuman.Hp > 0 && startHuman.isCanRecoverHp())
                {
                    // Example: max HP 10000 and data4 = 15 give 1500. The cast to int truncates
                    // any fraction.
                    int recoverValue = (int)(startHuman.getMaxHp() * confImpact.data4 / 100.0f);
                    startHuman.Recover(recoverValue);
                    anim.recoverDataAnimParam = new RecoverDataAnimParam()
                    {
                        recover = recoverValue,
                        confImpact = confImpact,
                        BattleUnitRecoverAnimParam = startHuman.MBattleUnitRecoverAnimParam,
                        target = BattleUnitSnapshot.Allocate(startHuman)
                    };
                }
                // Example: max power 1000 and data5 = 25 give 250 before getAddPower adjusts it.
                // Power is added only if the adjusted value stays above zero.
                int addPower = (int)(startHuman.getMaxPower() * confImpact.data5 / 100.0f);
                addPower = BattleLogicUtils.getAddPower(startHuman, addPower, model);
                if (addPower > 0)
                {
                    startHuman.AddPower(addPower);
                    anim.addPowerDataAnimParam = new AddPowerDataAnimParam()
                    {
                        power = addPower,
                        confImpact = confImpact,
                        target = BattleUnitSnapshot.Allocate(startHuman),
                        BattleUnitAddPowerAnimParam = startHuman.MBattleUnitAddPowerAnimParam
                    };
                }
            }
            // The snapshot is taken after every change, so the view syncs to the final state.
            anim.t = BattleUnitSnapshot.Allocate(target);
            return anim;
        }

        public static Impact385_ShieldBlessing getInstance()
        {
            if (instance == null)
            {
                instance = new Impact385_ShieldBlessing();
            }
            return instance;
        }
    }

    /// <summary>
    /// Holds the view-side record of one trigger. Fields left null are skipped during playback.
    /// </summary>
    public class Impact385AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4Buffs clearBuffAnimParam;
        public RecoverDataAnimParam recoverDataAnimParam;
        public AddPowerDataAnimParam addPowerDataAnimParam;
        /// <summary>
        /// Created up front so that Execute can add to it without a null check.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            // If the view object for the snapshot is gone, nothing plays.
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            //护盾脆弱
            if (this.clearBuffAnimParam != null)
            {
                // The buff-clear animation is awaited before anything else starts.
                yield return this.clearBuffAnimParam.ExecuteAnim();
            }

            // Started as its own coroutine and not awaited, so the skill visuals overlap the
            // recovery and power visuals.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.sameTimeShow.ExecuteAnim());

            //回血
            if (this.recoverDataAnimParam != null)
            {
                RecoverDataAnimParam recoverAnimItem = this.recoverDataAnimParam;
                BattleHuman recoverTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(recoverAnimItem.target);
                if (recoverTarget != null)
                {
                    ConfImpact confImpact = recoverAnimItem.confImpact;
                    // delayEffect2 is in milliseconds, so 500 waits 0.5 s. Both branches show the
                    // same effect, and the delay only adds the wait. hitEffect must hold at least
                    // one entry.
                    if (confImpact.delayEffect2 > 0)
                    {
                        yield return new WaitForSeconds((float)(confImpact.delayEffect2 / 1000.0f));
                        MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                        ShowWhiteColor(confImpact, recoverTarget);
                    }
                    else
                    {
                        MatchEffectManager.showSKillEffectNew(recoverTarget, confImpact.hitEffect[0], confImpact.delayEffect2);
                        ShowWhiteColor(confImpact, recoverTarget);
                    }
                    recoverTarget.SyncWithLogic(recoverAnimItem.target);
                    if (recoverAnimItem.BattleUnitRecoverAnimParam != null)
                    {
                        // The recovery number is shown only if the unit is still alive after
                        // syncing. The unit's own recovery animation starts regardless.
                        if (recoverTarget.getHp() > 0)
                        {
                            int real = recoverAnimItem.BattleUnitRecoverAnimParam.RealRecover;
                            recoverTarget.GetUI().skillRecover(real, recoverAnimItem.confImpact.delayTime, null, recoverAnimItem.confImpact.buffIcon);
                        }
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(recoverAnimItem.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }
            //加怒气
            if (this.addPowerDataAnimParam != null)
            {
                AddPowerDataAnimParam addItem = this.addPowerDataAnimParam;
                BattleHuman addTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(addItem.target);
                if (addTarget != null)
                {
                    addTarget.SyncWithLogic(addItem.target);
                    int power = addItem.power;
                    if (addItem.BattleUnitAddPowerAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(addItem.BattleUnitAddPowerAnimParam.ExecuteAnim());
                    }
                    // The power movie plays only for a positive gain.
                    if (power > 0)
                    {
                        addTarget.addPowerMovie(0);
                    }
                }
            }
            yield break;
        }
    }
}
