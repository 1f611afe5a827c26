/*
 * Lets a unit holding the 380 resist buff answer a resisted hit with healing, power, or both,
 * depending on the ShelterResistType the caller passes. Execute acts only when the buff's data2
 * equals that type. It changes HP and power at once and collects a recovery record plus any
 * ImpactSetPower results into Impact380AnimParam. Its ExecuteAnim plays the hit effect, white
 * flash and heal number for the recovery, then starts the power animations. Execute returns null
 * when the unit or buff is missing or the type does not match; otherwise it returns an animParam
 * even if nothing was applied.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact380_ShelterSelfResist : ImpactFuncInterface
    {
        private static Impact380_ShelterSelfResist instance;

        /// <summary>
        /// 英雄抵挡这一击的方式,比如0是抵挡伤害,加血或者加能
        /// </summary>
        public object Execute(AbstractBattleUnit target
            , BattleLogicModel model
            , ShelterResistType shelterResistType)
        {
            #region getBuff

            if (target == null)
                return null;

            BattleBuff buff = target.GetResistBuff(380);
            if (buff == null)
                return null;

            ConfImpact confImpact = buff.getConf();
            //对应的抵抗方式
            if (confImpact.data2 != (int) shelterResistType)
                return null;

            #endregion

            #region buff触发

            Impact380AnimParam animParam = new Impact380AnimParam();

            // A type that no case handles returns the empty animParam.
            switch (shelterResistType)
            {
                case ShelterResistType.AtkEffect://抵挡伤害，生存
                case ShelterResistType.DefEffect:
                {
                    // Both AtkEffect and DefEffect heal a living unit that can recover by data1 percent
                    // of max HP; 5000 max HP with data1 20 heals 1000.
                    if (target.Hp > 0 && target.isCanRecoverHp())
                    {
                        int val = (int) (target.getMaxHp() * confImpact.data1 / 100f);
                        target.Recover(val, RecoverType.RecoverSkill);

                        RecoverDataAnimParam recoverDataAnimParam = new RecoverDataAnimParam()
                        {
                            recover = val,
                            confImpact = confImpact,
                            BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam,
                            target = BattleUnitSnapshot.Allocate(target)
                        };
                       
                        animParam.recoverDataAnimParam = recoverDataAnimParam;
                    }

                    // Only AtkEffect also grants power, data3 percent of max power; 200 max power with
                    // data3 50 gives 100.
                    if (shelterResistType == ShelterResistType.AtkEffect && target.getMaxPower() > 0 && confImpact.data3 > 0)
                    {
                        int power = (int) (confImpact.data3 * target.getMaxPower() / 100f);

                        // Power is applied through ImpactSetPower, and its result joins
                        // sameTimeShow when it is not null.
                        object t = ImpactSetPower.getInstance().Execute(target, power, model,
                            confImpact);
                        if (t != null)
                        {
                            animParam.sameTimeShow.Add(t);
                        }
                    }
                }
                    break;
                case ShelterResistType.Undetermined://选择仇恨值
                {
                    if (target.Hp > 0)
                    {
                        // Undetermined reads data1 as a percent of max power, while the heal cases
                        // read it as a percent of max HP: 300 max power with data1 30 gives 90.
                        // This case needs only a living unit, not isCanRecoverHp.
                        int power = (int) (confImpact.data1 * target.getMaxPower() / 100f);
                        object t2 = ImpactSetPower.getInstance().Execute(target, power, model,
                            confImpact);
                        if (t2 != null)
                        {
                            animParam.sameTimeShow.Add(t2);
                        }
                    }
                }
                    break;
            }

            #endregion

            return animParam;
        }

        public static Impact380_ShelterSelfResist getInstance()
        {
            if (instance == null)
            {
                instance = new Impact380_ShelterSelfResist();
            }

            return instance;
        }
    }

    public class Impact380AnimParam : AnimParamBase
    {
        public RecoverDataAnimParam recoverDataAnimParam;
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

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
                    // delayEffect2 is in milliseconds; a positive value such as 1000 waits one
                    // second before the effect and flash, and 0 or less plays them at once.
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

                    // Sync happens after the effect, and the heal number then appears only while
                    // the synced unit is alive.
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

            // sameTimeShow starts last, after any wait, and it starts even when there was no
            // recovery.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
