/*
 * Deals growing true damage each time a unit holding a type 536 buff triggers it, and removes the
 * buff once the damage reaches its cap. For each such buff the damage is data1 plus data2 times
 * the buff's trigger count, capped at data3. When the cap is hit, the buff is cleared. Each living
 * opponent holding a type 537 buff that can still act this round then gains power.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 受到debuff时，每次随机结算,并减少此debuff概率,向基础伤害和每次增加值
    /// </summary>
    public class Impact536_RealHurtWhenGetDebuff : ImpactFuncInterface
    {
        private static Impact536_RealHurtWhenGetDebuff instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null || target.isDead() || target.Hp <= 0)
                return null;
        
            if (model == null)
                return null;

            var buffs = target.getBuffWithType((int)ImpactType.Impact536_RealHurtWhenGetDebuff);
            
            if (buffs == null || buffs.Count <= 0)
                return null;
            
            Impact536AnimParam animParam = new Impact536AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = buffs.Count; i < n; i++)
            {
                var buff = buffs[i];
                
                var conf = buff.conf;
                // leftCountNum is read before it is incremented, so the first trigger deals data1
                // alone. Example: data1 100, data2 50 and data3 250 give 100, 150, 200, then 250,
                // which reaches the cap.
                var hurtValue = conf.data1 + conf.data2 * buff.leftCountNum;
                bool isMax = hurtValue >= conf.data3;       // 已达最大伤害，清空增益
                if (isMax)
                    hurtValue = conf.data3;
                buff.leftCountNum++;
                
                // Damage is applied whether or not the buff is about to be cleared, so the capped
                // hit still lands.
                var impactAnimParam = ImpactRealHurt.getInstance().Execute(target, conf, hurtValue, true, HurtSource.HurtSkill);
                if (impactAnimParam != null)
                    animParam.SameTimeShow.Add(impactAnimParam);

                if (isMax)
                {
                    target.clearBuffWithImpactSnSafety(buff.conf.sn);

                    var opponents = model.getAliveOpponent(target);
                    if (opponents != null && opponents.Count > 0)
                    {
                        for (int j = 0; j < opponents.Count; j++)
                        {
                            var opponent = opponents[j];
                            var buff2 = opponent.GetResistBuffWithType((int)ImpactType.Impact537_AddPowerWhenMaxRealHurt);
                            if (buff2 != null && buff2.canTakeEffectThisRound(model))
                            {
                                // Recording the current round makes canTakeEffectThisRound false
                                // for the rest of it. Several capped buffs in one round therefore
                                // grant each opponent power only once.
                                buff2.setPassedRound(model.roundTimes);       // 清除debuff时，增加能量，每回合只会触发一次
                                // data1 is a percent of the opponent's max power: a max of 1000
                                // with data1 30 gives 300.
                                int setPowerValue = (int)(opponent.getMaxPower() * buff2.conf.data1 / 100f);
                                var impactAnimParam2 = ImpactSetPower.getInstance().Execute(opponent, setPowerValue, model, buff2.conf);
                                if (impactAnimParam2 != null)
                                    animParam.SameTimeShow.Add(impactAnimParam2);
                            }
                        }
                    }

                    AnimParam4Buffs buffsAnimParam2 = new AnimParam4Buffs();
                    buffsAnimParam2.Allocate(target, true, false);
                    animParam.SameTimeShow.Add(buffsAnimParam2);
                }
            }

            return animParam;
        }

        public static Impact536_RealHurtWhenGetDebuff getInstance()
        {
            if (instance == null)
                instance = new Impact536_RealHurtWhenGetDebuff();
            return instance;
        }
    }

    public class Impact536AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
