/*
 * Marks each buff on t whose buffType or buffType2 is 1 as protected from clearing, which makes
 * random buff removal such as Impact470's skip it; buffs already protected are left alone. A dead
 * target, a null config or an empty buff list returns null. Otherwise a hit effect and a buff
 * refresh animation come back, even when no buff was newly marked.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact479_ProtectBuffFromClear : ImpactFuncInterface
    {
        private static Impact479_ProtectBuffFromClear instance;

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact)
        {
            if (t == null || t.Hp <= 0 || t.isDead())
            {
                return null;
            }
            if (confImpact == null)
            {
                return null;
            }
            List<BattleBuff> buffs = t.getBuffs();
            if (buffs == null || buffs.Count <= 0)
            {
                return null;
            }
            Impact479AnimParam mBattleImpact479AnimParam = new Impact479AnimParam();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                if (!battleBuff.IsProtectFromClear && (battleBuff.getConf().buffType == 1 || battleBuff.getConf().buffType2 == 1))
                {
                    battleBuff.SetBuffIsProtectFromClear();
                }
            }
            AnimParam4HurtEffect param = new AnimParam4HurtEffect
            {
                target = BattleUnitPos.Allocate(t),
                confImpact = confImpact
            };
            mBattleImpact479AnimParam.HurtEffectAnimParam = param;
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(t, true, false);
            mBattleImpact479AnimParam.RefreshBuffAnimParam = animParam4Buffs;
            return mBattleImpact479AnimParam;
        }

        public static Impact479_ProtectBuffFromClear getInstance()
        {
            if (instance == null)
            {
                instance = new Impact479_ProtectBuffFromClear();
            }
            return instance;
        }
    }
}
