/*
 * Implements a mana-steal buff: when the buffed unit gains mana, part of it goes to the unit that
 * applied the buff. Execute works out the stolen share from the buff config and the rounds it has
 * run, caps it, and lowers the buffed unit's gain through lastManaValue. It gives the stolen
 * amount to the caster, records it, and returns an Impact105AnimParam when anything was stolen.
 * DeadDelete ends the buff by setting its rounds to 0 once its caster is missing or dead.
 * ExecuteAnim plays the caster's mana-gain effect, after delayEffect2 ms when that is positive.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact105 : ImpactFuncInterface
    {
        private static Impact105 instance;

        public object Execute(AbstractBattleUnit mine, BattleBuff buff,
            int addMana, BattleLogicModel model, out int lastManaValue)
        {
            // With no buff, no max power, a dead caster or a buff the unit applied to itself, the
            // whole addMana passes through unchanged.
            lastManaValue = addMana;
            int stolenMana = 0;
            ConfImpact impact = null;
            if (buff != null && mine.getMaxPower() > 0)
            {
                impact = buff.getConf();
                AbstractBattleUnit startHuman = buff.getStartHuman();
                if (startHuman.Hp > 0 && startHuman != mine)
                {
                    // The share grows each round: data1 10, data2 5 and runRound 2 give 20. It is
                    // capped at data3 and then divided by 100 to get a fraction.
                    float stealShare = impact.data1 + impact.data2 * buff.runRound;
                    

                    if (stealShare > impact.data3)
                    {
                        stealShare = impact.data3;
                    }
                    stealShare /= 100;
                    // The cast truncates: 0.2 * 33 = 6.6 gives 6 stolen, so 27 is kept.
                    stolenMana = (int)(stealShare * addMana);
                    
                    lastManaValue = addMana - stolenMana;
                    // lastManaValue is set from the amount before getAddPower adjusts it. The
                    // caster can therefore receive a different amount than the buffed unit lost.
                    stolenMana = BattleLogicUtils.getAddPower(startHuman, stolenMana, model);
                    startHuman.addPowerNoMovie(stolenMana);
                    BattleLogicUtils.RecordBattleValueWithLimit(model, startHuman.getConfId(), 
                        impact.type, stolenMana, startHuman.heroId);
                }
            }

            // No animation is returned when the adjusted stolen amount is 0, for example when
            // addMana is small.
            if (stolenMana > 0)
            {
                return new Impact105AnimParam
                {
                    t = BattleUnitSnapshot.Allocate(mine),
                    StartHuman =
                        buff != null
                            ? BattleUnitSnapshot.Allocate(buff.getStartHuman())
                            : null,
                    StealMana = stolenMana, buffConfImpact = impact,
                    LastMana = lastManaValue
                };
            }

            return null;
        }

        public void DeadDelete(BattleBuff buff)
        {
            // A missing caster, or one with HP at or below 0, ends the buff at once.
            if (buff.getType() == (int)ImpactType.STEAL_MANA &&
                (buff.getStartHuman() == null ||
                 (buff.getStartHuman() != null &&
                  buff.getStartHuman().Hp <= 0)))
            {
                buff.setRound(0);
            }
        }

        public static Impact105 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact105();
            }

            return instance;
        }
    }

    public class Impact105AnimParam : BaseBattleImpactAnimParam
    {
        public int LastMana;
        public int StealMana;
        public BattleUnitSnapshot StartHuman;
        public ConfImpact buffConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            if (StealMana > 0)
            {
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo
                    .GetBattleHuman(t);
                // The buffed unit is only synced; every visible effect plays on the caster.
                target?.SyncWithLogic(t);
                ConfImpact confImpact = buffConfImpact;

                BattleHuman startHuman = HotSingleton<BattleManager>.Instance.battleInfo
                    .GetBattleHuman(StartHuman);
                if (startHuman != null)
                {
                    startHuman.SyncWithLogic(StartHuman);
                    // The same effect and call run in both branches; only the timing differs.
                    if (confImpact.delayEffect2 > 0)
                    {
                        UnityUtil.SetTimeOut(confImpact.delayEffect2 / 1000f, () =>
                        {
                            MatchEffectManager.ShowAddPowerEffect(startHuman.getSkillEndPoint());
                            startHuman.addPowerMovie(-44444);
                        });
                    }
                    else
                    {
                        MatchEffectManager.ShowAddPowerEffect(startHuman.getSkillEndPoint());
                        startHuman.addPowerMovie(-44444);
                    }
                }
            }

            yield break;
        }
    }
}
