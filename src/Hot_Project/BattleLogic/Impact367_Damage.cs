/*
 * Deals special-skill damage to a target and returns an Impact367AnimParam that replays the hit on
 * the view side. The damage is scaled from the attacker's Atk when the attacker's relation equals
 * data1, and is a flat data3 otherwise. Execute changes the target's HP at once. ExecuteAnim later
 * syncs the matching BattleHuman to the snapshot and plays the hurt animation, damage numbers, HP
 * bar and hurt movie.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact367_Damage : ImpactFuncInterface
    {
        private static Impact367_Damage instance;

        public object Execute(AbstractBattleUnit mine,AbstractBattleUnit target, int Atk, ConfImpact confImpact)
        {
            Impact367AnimParam animParam = new Impact367AnimParam();
            int damVal = 0; //统一直接变化
            if (mine.getRelation() == confImpact.data1)
            {
                // The math is integer math with the multiply done first: Atk 1200 with data2 150
                // gives 1200*150/100 = 1800, truncated only by the final divide.
                damVal = Atk * confImpact.data2 / 100;
            }
            else
            {
                damVal = confImpact.data3;
            }

            // realDamage and playAnimDamage start at 0 and are read back from par after Hurt, so
            // the animation shows whatever Hurt leaves in them.
            HurtParam par = new HurtParam()
            {
                damage = damVal,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = true
            };
            target.Hurt(par); //数据一次更新所有数据并且带上下文
            // damage takes par.playAnimDamage and playDamage takes par.realDamage.
            animParam.hurtDataAnimParam = new HurtDataAnimParam()
            {
                damage = par.playAnimDamage,
                playDamage = par.realDamage,
                confImpact = confImpact,
                BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam
            };

            //动画参数生成，逻辑执行，一整个标记快照，服务器就是保存buff使用效果
            animParam.t = BattleUnitSnapshot.Allocate(target);
            animParam.ConfImpact = confImpact;

            return animParam;
        }

        public static Impact367_Damage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact367_Damage();
            }

            return instance;
        }
    }

    public class Impact367AnimParam : BaseBattleImpactAnimParam
    {
        public HurtDataAnimParam hurtDataAnimParam;
        public ConfImpact ConfImpact;

        /// <summary>
        /// Stops when the snapshot or its BattleHuman is missing; the hurt visuals play only when
        /// Hurt left a MBattleUnitHurtAnimParam on the target.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
                yield break;

            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);

            if (hurtDataAnimParam != null && hurtDataAnimParam.BattleUnitHurtAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                    BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam,ConfImpact));
                
                target?.GetUI().skillHurt(ConfImpact,ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime,
                    hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null,ConfImpact.buffIcon);
                
                target?.GetUI().RefreshHp(0);
               
                target?.HurtMovie(null, null, null, null);
            }
        }
    }
}
