/*
 * Grants power to each living unit with a positive max power on the side picked from t: the
 * model's enemy list when t is a monster, otherwise its hero list. Execute handles configs whose
 * data6 is not 1 and scales by data4. ExecuteExpend1 handles only data6 == 1 and scales by data5
 * or data4 depending on a flag. Both return an Impact48AnimParam holding each unit's power
 * animation and, when data4 is nonzero, a snapshot with the amount added.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Impact48 : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact48 instance;

        /// <summary>
        /// 加怒气
        /// </summary>
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, params object[] args)
        {
            // Configs with data6 == 1 belong to ExecuteExpend1, so for any one config only one of
            // the two entry points does work.
            if (confImpact.data6 == 1)
            {
                return null;
            }
		    // args[0] must hold a boxed int; any other type makes this unboxing cast throw.
		    int addPower = (int)args[0];
            // The model's list is copied into a new list, so the loop walks a fixed set of units.
            List<AbstractBattleUnit> enemies = t.isMonster() ? new List<AbstractBattleUnit>(model.getEnemies()) : new List<AbstractBattleUnit>(model.getAllHeros());

            Impact48AnimParam animParam = new Impact48AnimParam
            {
                AddPowerHumanList = new List<Impact48AnimParam.Impact48AddPowerAnimParam>(),
                BattleUnitAddPowerAnimParamList = new List<BattleUnitAddPowerAnimParam>()
            };

            for (int i = 0; i < enemies.Count; i++)
            {
                AbstractBattleUnit abstractBattleUnit = enemies[i];
                if (abstractBattleUnit.Hp > 0 && abstractBattleUnit.getMaxPower() > 0)
                {
                    bool isFullPowerMaxBefore = abstractBattleUnit.isFullPowerMax();
                    // The requested power is addPower × max power × data4 percent, then passed
                    // through getAddPower. For example, addPower 1, max power 100 and data4 50
                    // request 50.
                    var addpoint = BattleLogicUtils.getAddPower(abstractBattleUnit, addPower * abstractBattleUnit.getMaxPower() * confImpact.data4 * 0.01f, model);
                    abstractBattleUnit.AddPower(addpoint);

                    // Adds 1 to the caster's impact total only when this grant moves the unit from
                    // not full to full.
                    if (!isFullPowerMaxBefore && abstractBattleUnit.isFullPowerMax())
                        BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, 1);

                    animParam.BattleUnitAddPowerAnimParamList.Add(abstractBattleUnit.MBattleUnitAddPowerAnimParam);

                    // The snapshot is taken after AddPower, so it shows the unit's new power.
                    if (confImpact.data4 != 0)
                    {
                        animParam.AddPowerHumanList.Add(new Impact48AnimParam.Impact48AddPowerAnimParam
                        {
                            AddPower = addpoint,
                            AddPowerHuman = BattleUnitSnapshot.Allocate(abstractBattleUnit)
                        });
                    }
                }
            }

            return animParam;
        }

        public object ExecuteExpend1(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, params object[] args)
        {
            if (confImpact.data6 != 1)
            {
                return null;
            }
            int addPower = (int)args[0];
            // args[1] must be a boxed bool; true uses data5 as the percent instead of data4.
            bool isEcg = (bool)(args[1]);
            List<AbstractBattleUnit> enemies = t.isMonster() ? new List<AbstractBattleUnit>(model.getEnemies()) : new List<AbstractBattleUnit>(model.getAllHeros());

            Impact48AnimParam animParam = new Impact48AnimParam
            {
                AddPowerHumanList = new List<Impact48AnimParam.Impact48AddPowerAnimParam>(),
                BattleUnitAddPowerAnimParamList = new List<BattleUnitAddPowerAnimParam>()
            };

            for (int i = 0; i < enemies.Count; i++)
            {
                AbstractBattleUnit abstractBattleUnit = enemies[i];
                if (abstractBattleUnit.Hp > 0 && abstractBattleUnit.getMaxPower() > 0)
                {
                    // 返回给自己的怒气
                    int backPower = isEcg == true ? confImpact.data5 : confImpact.data4;
                    bool isFullPowerMaxBefore = abstractBattleUnit.isFullPowerMax();
                    var addpoint = BattleLogicUtils.getAddPower(abstractBattleUnit, addPower * abstractBattleUnit.getMaxPower() * backPower * 0.01f, model);
                    abstractBattleUnit.AddPower(addpoint);

                    if (!isFullPowerMaxBefore && abstractBattleUnit.isFullPowerMax())
                        BattleLogicUtils.RecordImpactTotalAmount4Hero(model, t.getConfId(), confImpact.type, 1);

                    animParam.BattleUnitAddPowerAnimParamList.Add(abstractBattleUnit.MBattleUnitAddPowerAnimParam);

                    // The snapshot is gated on data4 even when data5 supplied the percent.
                    if (confImpact.data4 != 0)
                    {
                        animParam.AddPowerHumanList.Add(new Impact48AnimParam.Impact48AddPowerAnimParam
                        {
                            AddPower = addpoint,
                            AddPowerHuman = BattleUnitSnapshot.Allocate(abstractBattleUnit)
                        });
                    }
                }
            }

            return animParam;
        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call.
        /// </summary>
        public static Impact48 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact48();
            }
            return instance;
        }
    }
}
