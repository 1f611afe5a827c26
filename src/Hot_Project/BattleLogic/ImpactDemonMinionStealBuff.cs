/*
 * Handles a hit from a steal-buff demon minion. It removes one random qualifying buff from the hit
 * target and gives it, with the same level and counters, to a random living opponent of the
 * target. It then heals the opponent with the lowest HP. Minion config data2 is an impact id used
 * both for the hit effect shown on the target and for the heal; data1 is the heal percent. All
 * resulting animations are gathered in one param and started as a single coroutine.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class ImpactDemonMinionStealBuff : ImpactFuncInterface
    {
        private static ImpactDemonMinionStealBuff instance;

        /// <summary>
        /// Returns null unless mine is a living demon minion of the steal-buff special type with a
        /// config and a valid data2 impact, and target is alive with at least one stealable buff.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model)
        {
            if (model == null)
            {
                return null;
            }

            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }

            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }

            if (!mine.isMinion())
            {
                return null;
            }

            var minion = mine as BattleMinion;
            if (minion == null)
            {
                return null;
            }

            if (!minion.IsDemon)
            {
                return null;
            }

            if (minion.MinionSpecialType != BattleMinionSpecialType.StealBuffDemonMinion)
            {
                return null;
            }

            HotConfMinion config = minion.config;
            if (config == null)
            {
                return null;
            }

            ConfImpact confImpact2 = ConfImpact.Get(config.data2);
            if (confImpact2 == null)
            {
                return null;
            }

            var targetBuffs = target.getBuffs();
            if (targetBuffs == null || targetBuffs.Count <= 0)
            {
                return null;
            }

            var needStealBuffs = new List<BattleBuff>();
            for (int i = 0; i < targetBuffs.Count; i++)
            {
                BattleBuff battleBuff = targetBuffs[i];
                if (battleBuff == null)
                {
                    continue;
                }

                ConfImpact conf = battleBuff.getConf();
                if (conf == null)
                {
                    continue;
                }

                // Only buffs whose config has the value 1 in either buffType or buffType2 qualify,
                // and buffs protected from clearing are never taken.
                if (conf.buffType != 1 && conf.buffType2 != 1)
                {
                    continue;
                }

                if (battleBuff.IsProtectFromClear)
                {
                    continue;
                }

                needStealBuffs.Add(battleBuff);
            }

            if (needStealBuffs.Count <= 0)
            {
                return null;
            }

            var impactDemonMinionStealBuffAnimParam = new ImpactDemonMinionStealBuffAnimParam
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            // 随机选择一个buff作为窃取对象
            int randomIndex = model.rand.nextInt(model, needStealBuffs.Count, BattleRandomType.RANDOMIZE);
            BattleBuff select = needStealBuffs[randomIndex];
            ConfImpact impactToSteal = select.getConf();
            // Removal is keyed on the chosen buff's impact sn, not on the buff instance itself.
            target.clearBuffWithImpactSnSafety(impactToSteal.sn);
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(target, true, false);
            impactDemonMinionStealBuffAnimParam.SameTimeShow.Add(animParam4Buffs);
            AnimParam4HurtEffect animParam4HurtEffect = new AnimParam4HurtEffect
            {
                confImpact = confImpact2,
                target = BattleUnitPos.Allocate(target)
            };
            impactDemonMinionStealBuffAnimParam.SameTimeShow.Add(animParam4HurtEffect);

            // 随机选择一个存活单位，为其增加窃取来的buff
            var aliveOpponent = model.getAliveOpponent(target);
            // If the target has no living opponent, the buff is still removed and the param is
            // returned without the transfer or the heal.
            if (aliveOpponent == null || aliveOpponent.Count <= 0)
            {
                return impactDemonMinionStealBuffAnimParam;
            }

            randomIndex = model.rand.nextInt(model, aliveOpponent.Count, BattleRandomType.RANDOMIZE);
            AbstractBattleUnit battleUnit = aliveOpponent[randomIndex];
            // The new buff keeps the source buff's level, attackedNum, remainRound and
            // passedRound, so its counters continue from where they were.
            object animParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, battleUnit, impactToSteal,
                select.getLevel(), target, model, 0, 0, null, null, select.attackedNum, select.remainRound,
                select.passedRound);
            if (animParam != null)
            {
                impactDemonMinionStealBuffAnimParam.SameTimeShow.Add(animParam);
            }

            // 选择一个血量最低的单位，为其恢复生命值
            AbstractBattleUnit lowestHpHero = aliveOpponent[0];
            for (int i = 0; i < aliveOpponent.Count; i++)
            {
                AbstractBattleUnit item = aliveOpponent[i];
                // The comparison uses raw HP, not a percentage, and on a tie the earlier unit is
                // kept.
                if (item.Hp < lowestHpHero.Hp)
                {
                    lowestHpHero = item;
                }
            }

            // The heal is data1 percent of that unit's max HP: max HP 3000 with data1 10 heals
            // 300.
            int recoverHp = (int)(lowestHpHero.getMaxHp() * config.data1 / 100f);

            object animParam2 = ImpactRecover.getInstance()
                .Execute(lowestHpHero, recoverHp, confImpact2, false);
            if (animParam2 != null)
            {
                impactDemonMinionStealBuffAnimParam.SameTimeShow.Add(animParam2);
            }

            return impactDemonMinionStealBuffAnimParam;
        }

        public static ImpactDemonMinionStealBuff getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDemonMinionStealBuff();
            }

            return instance;
        }
    }

    public class ImpactDemonMinionStealBuffAnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        /// <summary>
        /// All the collected animations start together in a separate coroutine, so this method
        /// returns at once.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                    SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
