/*
 * Logic for impact 179. Execute hands the work to ImpactAddBuff and wraps the result in an
 * AnimParam4SameTimeShow. CheckKill runs against a unit that may have just died. If its Hp is zero
 * or less and it carries SECOND_BUFF_KILL buffs, each buff's config fields data2 and data3 name
 * follow-up impacts. Those impacts are applied to the attacker, either as copied buffs or, for a
 * data3 of type 5, as a power change. It then clears those buffs from the dead unit. The returned
 * anim param records the attacker's buff and power animations, the victim's cleared-buff state and
 * an attacker snapshot.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact179 : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and reused by every later call.
        /// </summary>
        private static Impact179 instance;
        public static Impact179 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact179();
            }
            return instance;
        }

        public object Execute(BattleLogicModel model, int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, AbstractBattleUnit selectedTarget4Hurt, List<AbstractBattleUnit> oldSelectTargetList)
        {
            ImpactAddBuff buff = ImpactAddBuff.getInstance();
            object animParamBase = buff.Execute(elementReflectBuff, elementPCount, isProtect, t, confImpact, level, mine, model, 0, 0, selectedTarget4Hurt, oldSelectTargetList);
            // The single add-buff result is wrapped so callers always get an
            // AnimParam4SameTimeShow.
            AnimParam4SameTimeShow param = new AnimParam4SameTimeShow();
            param.Add(animParamBase);

            return param;
        }

        public object CheckKill(AbstractBattleUnit battleUnit, AbstractBattleUnit attacker, BattleLogicModel model)
        {
            // Both lists are created here because the animation loops over them without null
            // checks. AddBuffList is created by its own field initializer.
            Impact179CheckKillAnimParam animParam = new Impact179CheckKillAnimParam()
            {
                PowerChangeList = new List<float>(),
                BattleUnitAddPowerAnimParamList = new List<BattleUnitAddPowerAnimParam>()
            };

            //判断自身是否死亡
            if (battleUnit.Hp > 0)
            {
                // A unit that is still alive triggers nothing and gets no animation.
                return null;
            }

            List<BattleBuff> ls = battleUnit.getBuffWithType((int)ImpactType.SECOND_BUFF_KILL);
            if (ls == null || ls.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < ls.Count; i++)
            {
                bool ifChange = false;

                // heroId stays 0 when the buff has no starting human. It is only used for the
                // record call below.
                int heroId = 0;
                BattleBuff battleBuff = ls[i];
                if (battleBuff.startHuman != null)
                {
                    heroId = battleBuff.startHuman.heroId;
                }

                // data2 holds an impact id. The looked-up config is used without a null check.
                ConfImpact data2 = ConfImpact.Get(battleBuff.getConf().data2);
                bool isBuffGroup1 = data2.buffGroup != 0;
                int level = battleBuff.getLevel();
                if (isBuffGroup1)
                {
                    ifChange = true;

                    // The copy keeps the source buff's level, so level-indexed values match.
                    BattleBuff copyBuff = new BattleBuff(data2, level);

                    attacker.addBuff(copyBuff);
                    // addBuff leaves its animation in MBattleUnitAddBuffAnimParam. It is read
                    // straight after each call, so each add keeps its own param.
                    animParam.AddBuffList.Add(attacker.MBattleUnitAddBuffAnimParam);
                }

                ConfImpact data3 = ConfImpact.Get(battleBuff.getConf().data3);
                bool isBuffGroup2 = data3.buffGroup != 0;
                if (isBuffGroup2)
                {
                    ifChange = true;
                    BattleBuff copyBuff = new BattleBuff(data3, level);

                    attacker.addBuff(copyBuff);
                    animParam.AddBuffList.Add(attacker.MBattleUnitAddBuffAnimParam);
                }
                else if (data3.type == 5)
                {
                    ifChange = true;

                    // The change is a flat amount plus a percent of max power, both indexed by
                    // level. Example: level 2, num[1]=10, rate[1]=20, max power 200 gives 10 +
                    // 200*20/100 = 50.
                    float powerChange = data3.num[level - 1] + attacker.getMaxPower() * data3.rate[level - 1] / 100f;
                    // The raw change is stored before any adjustment. The animation uses only its
                    // sign and, for negatives, its size.
                    animParam.PowerChangeList.Add(powerChange);
                    if (powerChange > 0)
                    {
                        powerChange = BattleLogicUtils.getAddPower(attacker, powerChange, model);
                        attacker.AddPower((int)powerChange);
                        animParam.BattleUnitAddPowerAnimParamList.Add(attacker.MBattleUnitAddPowerAnimParam);
                    }
                    else
                    {
                        // A negative change lowers power by its truncated size: -7.6 becomes a
                        // reduction of 7.
                        attacker.reducePower(-(int)powerChange);
                    }
                }

                if (ifChange)
                {
                    // Counts one valid trigger of impact 179 per source buff that changed
                    // something on the attacker.
                    HeroBreakThroughManager.RecordImpactValidTimes4Hero(model, heroId, 179, attacker.heroId, 1);
                }
            }

            // Cleared only after the loop, so every collected buff fires once and cannot fire on a
            // later check.
            battleUnit.clearBuffWithType((int)ImpactType.SECOND_BUFF_KILL);
            animParam.ClearBuffAnimParam = new AnimParam4Buffs();
            // Snapshot of the dead unit's buffs, taken after clearing, for the animation to apply.
            animParam.ClearBuffAnimParam.Allocate(battleUnit, false, false);

            animParam.Attacker = BattleUnitSnapshot.Allocate(attacker);
            return animParam;
        }
    }
}
