/*
 * Resolves a finishing strike. When the target's HP percentage is at or below data1, the target
 * takes damage equal to its remaining minion, shield and body HP, capped at data2; otherwise it
 * takes a flat data3. The damage goes through ImpactRealHurt. If the hit leaves the target dead
 * and the caster holds resist buff 493, the caster regains a share of its max power through
 * ImpactSetPower. Every sub-result is queued in one AnimParam4SameTimeShow, which
 * Impact492AnimParam starts as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact492_BeheadingMechanismNew : ImpactFuncInterface
    {
        /// <summary>
        /// Lazily created by getInstance. The class holds no other state, so this one instance
        /// serves every call.
        /// </summary>
        private static Impact492_BeheadingMechanismNew instance;

        //492效果：若目标血量百分比不高于data1，造成其剩余总血量的伤害（最多data2），否则造成data3点伤害；若目标因此死亡，且自身拥有493号免疫，则恢复怒气。
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;

            if (t == null || t.Hp <= 0 || t.isDead())
                return null;

            if (confImpact == null || model == null)
                return null;

            var animParam = new Impact492AnimParam();

            animParam.SameTimeShow = new AnimParam4SameTimeShow();

            //最终伤害值
            int damageValue = 0;

            // The comparison is strict, so a target at exactly data1 percent already takes the
            // HP-based damage.
            if (BattleLogicUtils.GetPropertyByType(t, BattleUnitPropertyType.HpPercent) > confImpact.data1)
            {
                //不满足百分比条件，则计算必须伤害值
                damageValue = confImpact.data3;
            }
            else
            {
                //满足百分比条件，则计算实际伤害量
                damageValue = CalculateBeheadingDamage(t, confImpact);
            }

            // Both branches feed their damage value into this one call, tagged with the
            // BeheadingMechanism hurt source.
            object ret = ImpactRealHurt.getInstance().Execute(t, confImpact, damageValue, true,HurtSource.BeheadingMechanism);

            if (ret != null)
                animParam.SameTimeShow.Add(ret);

            //若目标因此死亡，且自身拥有493号免疫，则恢复怒气
            if (t.Hp <= 0 || t.isDead())
            {
                // Looked up by id 493 on the caster; data1 of that buff's config is the refund
                // percentage.
                var resistBuff = mine.GetResistBuff(493);
                if (resistBuff != null)
                {
                    // A truncated percentage of the caster's max power: max power 1000 with data1
                    // 30 refunds 300.
                    int refundPower = (int)((mine.getMaxPower() * resistBuff.getConf().data1) / 100f);
                    var animParam1 = ImpactSetPower.getInstance().Execute(mine, refundPower, model, confImpact);
                    if (animParam1 != null)
                        animParam.SameTimeShow.Add(animParam1);
                }
            }

            return animParam;
        }

        /// <summary>
        /// Sums the HP of non-demon minions, any positive shield HP and any positive body HP, then
        /// caps the total at data2. With minions at 300 and 200 (the 200 one a demon), shield 150
        /// and HP 400, the sum is 300 + 150 + 400 = 850, which drops to 600 when data2 is 600.
        /// </summary>
        private int CalculateBeheadingDamage(AbstractBattleUnit t, ConfImpact confImpact)
        {
            if (t == null || confImpact == null)
                return 0;

            // 计算目标当前的总血量：小怪总血量 + 护盾 + 本体血量
            int totalHp = 0;

            // 计算小怪总血量（排除魔偶）
            List<BattleMinion> minionList = t.getMinionList();
            if (minionList != null)
            {
                for (int i = 0; i < minionList.Count; i++)
                {
                    BattleMinion minion = minionList[i];
                    if (!minion.IsDemon)
                    {
                        totalHp += minion.Hp;
                    }
                }
            }

            // 护盾HP
            int shieldHp = t.getShieldHp();
            if (shieldHp > 0)
            {
                totalHp += shieldHp;
            }

            // 本体血量
            if (t.Hp > 0)
            {
                totalHp += t.Hp;
            }

            // 若剩余总血量大于xx血（data2），则返回data2
            if (totalHp > confImpact.data2)
            {
                totalHp = confImpact.data2;
            }
            
            return totalHp;
        }

        public static Impact492_BeheadingMechanismNew getInstance()
        {
            if (instance == null)
            {
                instance = new Impact492_BeheadingMechanismNew();
            }

            return instance;
        }
    }
    public class Impact492AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                // Starts the grouped animations on the battle scene and returns at once, without
                // waiting for them to finish.
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
