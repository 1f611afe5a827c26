/*
 * Applies one charge of the dragon curse on unit t while extra damage is computed. It spends a
 * charge, removes the buff on the last one and scales the caller's extraDamage by a rate that
 * grows with the number of dragons on the curse caster's side. It then runs Impact474 for the
 * caster. curseOfDragonBuffIcon receives the buff icon only when all checks pass and is empty
 * otherwise.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact471_CurseOfDragon : ImpactFuncInterface
    {
        private static Impact471_CurseOfDragon instance;

        public object Execute(AbstractBattleUnit t, BattleLogicModel model, ref int extraDamage, out string curseOfDragonBuffIcon)
        {
            curseOfDragonBuffIcon = string.Empty;
            if (t.Hp <= 0 || t.isDead())
            {
                return null;
            }
            BattleBuff battleBuff = t.getBuffWithType((int)ImpactType.Impact471_CurseOfDragon, 0);
            if (battleBuff == null || battleBuff.leftCountNum <= 0)
            {
                return null;
            }
            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
            {
                return null;
            }
            AbstractBattleUnit startHuman = battleBuff.startHuman;
            // All early exits happen before a charge is spent, so a failed call leaves the buff
            // unchanged.
            if (battleBuff.startHuman == null)
            {
                return null;
            }
            curseOfDragonBuffIcon = confImpact.buffIcon;
            Impact471AnimParam mBattleImpact471AnimParam = new Impact471AnimParam
            {
                HurtEffectAnimParam = new AnimParam4HurtEffect
                {
                    confImpact = confImpact,
                    target = BattleUnitPos.Allocate(t)
                },
                SameTimeShowAnimParam = new AnimParam4SameTimeShow()
            };
            battleBuff.leftCountNum--;
            // The charge that empties the buff still scales this hit's damage below.
            if (battleBuff.leftCountNum <= 0)
            {
                t.clearBuffWithImpactSnSafety(confImpact.sn);
                mBattleImpact471AnimParam.ClearBuffAnimParam = new AnimParam4Buffs();
                mBattleImpact471AnimParam.ClearBuffAnimParam.Allocate(t, true);
            }
            int extraDragonCount = Math.Max(0, model.GetDragonCount(startHuman.isMonster()) - 1);
            // The index is the smaller of the rate length and level, minus one and kept at least
            // 0. So level 0 uses rate[0], and a level above the table uses the last entry.
            int index = Math.Max(Math.Min(confImpact.rate.Length, battleBuff.getLevel()) - 1, 0);
            // Example: rate 120, data2 10, data3 2 and four dragons give three extra dragons,
            // capped to 2. That makes damageRate 140, and extraDamage 500 becomes 700.
            int damageRate = confImpact.rate[index] + confImpact.data2 * Math.Min(extraDragonCount, confImpact.data3);
            extraDamage = (int)((float)extraDamage * (float)damageRate / 100f);
            object obj = Impact474_AddPowerWhenCurseOfDragon.getInstance().Execute(startHuman, model);
            if (obj != null)
            {
                mBattleImpact471AnimParam.SameTimeShowAnimParam.Add(obj);
            }
            return mBattleImpact471AnimParam;
        }

        public static Impact471_CurseOfDragon getInstance()
        {
            if (instance == null)
            {
                instance = new Impact471_CurseOfDragon();
            }
            return instance;
        }
    }
}
