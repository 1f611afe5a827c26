/*
 * Applies a power change to each living dragon unit on t's side when a dragon curse fires. t must
 * hold the Impact474 resist buff, and canTakeEffectThisRound with setPassedRound limits this to
 * one trigger per round. Each dragon's change goes through ImpactSetPower with data1, and for each
 * non-null result a hurt effect on that dragon and the result are queued. Impact471 calls this
 * with the curse caster.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact474_AddPowerWhenCurseOfDragon : ImpactFuncInterface
    {
        private static Impact474_AddPowerWhenCurseOfDragon instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model)
        {
            if (t == null || t.Hp <= 0 || t.isDead())
            {
                return null;
            }
            BattleBuff resistBuffWithType = t.GetResistBuffWithType((int)ImpactType.Impact474_AddPowerWhenCurseOfDragon);
            if (resistBuffWithType == null)
            {
                return null;
            }
            ConfImpact confImpact = resistBuffWithType.getConf();
            if (confImpact == null)
            {
                return null;
            }
            List<AbstractBattleUnit> dragonUnits = model.GetDragonUnits(t.isMonster());
            if (dragonUnits == null || dragonUnits.Count <= 0)
            {
                return null;
            }
            if (!resistBuffWithType.canTakeEffectThisRound(model))
            {
                return null;
            }
            // The round is marked as used before the loop, so it counts even when no dragon is
            // alive or every ImpactSetPower call returns null. In that case an empty param is
            // returned.
            resistBuffWithType.setPassedRound(model.roundTimes);
            Impact474AnimParam mBattleImpact474AnimParam = new Impact474AnimParam();
            mBattleImpact474AnimParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
            for (int i = 0; i < dragonUnits.Count; i++)
            {
                AbstractBattleUnit abstractBattleUnit = dragonUnits[i];
                if (abstractBattleUnit != null && abstractBattleUnit.Hp > 0 && !abstractBattleUnit.isDead())
                {
                    int power = confImpact.data1;
                    object obj = ImpactSetPower.getInstance().Execute(abstractBattleUnit, power, model);
                    if (obj != null)
                    {
                        // The hurt effect is added just before its power result, so the list holds
                        // effect and result in pairs per dragon.
                        mBattleImpact474AnimParam.SameTimeShowAnimParam.Add(new AnimParam4HurtEffect
                        {
                            confImpact = confImpact,
                            target = BattleUnitPos.Allocate(abstractBattleUnit)
                        });
                        mBattleImpact474AnimParam.SameTimeShowAnimParam.Add(obj);
                    }
                }
            }
            return mBattleImpact474AnimParam;
        }

        public static Impact474_AddPowerWhenCurseOfDragon getInstance()
        {
            if (instance == null)
            {
                instance = new Impact474_AddPowerWhenCurseOfDragon();
            }
            return instance;
        }
    }
}
