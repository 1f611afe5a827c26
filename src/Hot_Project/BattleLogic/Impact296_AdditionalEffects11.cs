/*
 * Handles variant 11 of the 296 spell buff at round end. It damages the living opponent with the
 * highest current Hp by a capped percentage of that opponent's max Hp, then heals the caster by
 * the same amount when the caster can recover. If the hit leaves the opponent at 0 Hp or dead, and
 * the caster holds a 512 buff, the caster's power is also set to a percentage of its maximum. All
 * resulting animations are collected in one AnimParam4SameTimeShow.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 回合结束：对血量最高的敌人造成伤害，并自身吸血
    /// </summary>
    public class Impact296_AdditionalEffects11 : ImpactFuncInterface
    {
        private static Impact296_AdditionalEffects11 instance;

        public object Execute(BattleBuff spellBuff, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // attackNum picks the variant; only 11 is handled here, and an expired buff does
            // nothing.
            if (spellBuff == null || spellBuff.isExpired() || spellBuff.attackNum != 11)
            {
                return null;
            }

            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }

            if (model == null)
            {
                return null;
            }

            ConfImpact confImpact = spellBuff.getConf();
            if (confImpact == null)
            {
                return null;
            }

            // 额外的配置
            ConfImpact confImpactExtra = ConfImpact.Get(spellBuff.attackedNum);
            // The buff's attackedNum holds the SN of the extra config; an unknown SN returns null.
            if (confImpactExtra == null)
            {
                return null;
            }

            // 获取敌人
            List<AbstractBattleUnit> oppUnits = model.getAliveOpponent(mine);
            if (oppUnits == null || oppUnits.Count <= 0)
            {
                return null;
            }

            Impact296_AdditionalEffects11_AnimParam animParam = new Impact296_AdditionalEffects11_AnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            // 只判定一个
            AbstractBattleUnit selectedUnit = oppUnits[0];
            // The highest current Hp wins, and ties keep the earlier unit in the list.
            for (int i = 1; i < oppUnits.Count; i++)
            {
                AbstractBattleUnit unit = oppUnits[i];
                if (unit.Hp > selectedUnit.Hp)
                {
                    selectedUnit = unit;
                }
            }

            int hurtRate = confImpactExtra.data3;
            int hurtMax = confImpactExtra.data4;

            // Damage is max Hp × data3 / 100, capped at data4. For example, 5000 max Hp, data3 of
            // 10 and data4 of 300 give 500, capped to 300. A data4 of 0 caps the damage at 0.
            int hurtValue = (int)(selectedUnit.getMaxHp() * hurtRate / 100.0f);
            if (hurtValue > hurtMax)
            {
                hurtValue = hurtMax;
            }

            Object hurtParam = ImpactRealHurt.getInstance().Execute(selectedUnit, confImpact, hurtValue, true, HurtSource.HurtSkill);
            if (hurtParam != null)
            {
                animParam.SameTimeShow.Add(hurtParam);

                AnimParam4HurtEffect hurtEffectParam = new AnimParam4HurtEffect
                {
                    confImpact = confImpact,
                    target = BattleUnitPos.Allocate(selectedUnit),
                };
                animParam.SameTimeShow.Add(hurtEffectParam);
            }

            // 目标血量为0时
            if (selectedUnit.Hp <= 0 || selectedUnit.isDead())
            {
                // 恢复术力到百分之N
                BattleBuff buff512 = mine.GetResistBuff(512);

                if (buff512 != null)
                {
                    ConfImpact confImpactExtra512 = buff512.getConf();
                    // The rate is indexed by buff level minus one. For example, 100 max power at
                    // rate 50 sets the power to 50.
                    int rate = confImpactExtra512.rate[buff512.getLevel() - 1];

                    int powerValue = (int)(mine.getMaxPower() * rate / 100.0f);
                    Object powerParam = ImpactSetPower.getInstance().Execute(mine, powerValue, model, confImpactExtra512);
                    if (powerParam != null)
                    {
                        animParam.SameTimeShow.Add(powerParam);
                    }
                }
            }

            // 伤害转化
            if (mine.isCanRecoverHp())
            {
                // The heal uses the computed hurtValue, not the damage actually applied. Its
                // effect marker is also placed on the damaged opponent.
                Object recoverParam = ImpactRecover.getInstance().Execute(mine, hurtValue, confImpact, true);
                if (recoverParam != null)
                {
                    animParam.SameTimeShow.Add(recoverParam);

                    AnimParam4HurtEffect hurtEffectParam = new AnimParam4HurtEffect
                    {
                        confImpact = confImpact,
                        target = BattleUnitPos.Allocate(selectedUnit),
                    };
                    animParam.SameTimeShow.Add(hurtEffectParam);
                }
            }

            return animParam;
        }

        public static Impact296_AdditionalEffects11 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact296_AdditionalEffects11();
            }

            return instance;
        }
    }

    /// <summary>
    /// Starts the combined animation in a separate coroutine and ends at once, so callers do not
    /// wait for it.
    /// </summary>
    public class Impact296_AdditionalEffects11_AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow = new AnimParam4SameTimeShow();
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
