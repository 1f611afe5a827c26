/*
 * Counts hits on mine's fire shield buff. Once the count reaches data2, it resets the count and
 * deals data1 real damage to each living enemy of mine. Below the threshold, only the buff display
 * is refreshed. isTrigger tells the caller whether the burst fired, and the returned
 * Impact487AnimParam carries the buff refresh, the delay setting and the hit animations.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Impact487_FireShield : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact487_FireShield instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, bool isContinuousTrigger, out bool isTrigger)
        {
            isTrigger = false;

            if (mine  == null || mine.Hp <= 0 || mine.isDead()) return null;
            if (model == null) return null;

            BattleBuff buff487 = mine.getBuffWithType((int)ImpactType.Impact487_FireShield, 0, false);
            if (buff487 == null) return null;

            ConfImpact conf487 = buff487.getConf();
            if (conf487 == null) return null;

            // Incremented on every call. With data2 3, calls one and two only refresh the display,
            // and call three fires and resets the count to 0.
            buff487.attackedNum++;

            // 动画参数
            Impact487AnimParam anim = new Impact487AnimParam();

            // 未达到触发次数，只刷新Buff显示
            if (buff487.attackedNum < conf487.data2)
            {
                AnimParam4Buffs animParam23 = new AnimParam4Buffs ();
                animParam23.Allocate(mine, false, false);
                anim.AnimParam4Buffs = animParam23;
                return anim;
            }


            // 找出敌人，然后对每个敌人输出
            List<AbstractBattleUnit> enemies = mine.getEnemies();
            // With no enemies, null is returned before the reset, so the count stays at or above
            // data2 and the next call fires again.
            if(enemies == null || enemies.Count == 0) return null;
            
            buff487.attackedNum = 0;

            AnimParam4Buffs animParam4 = new AnimParam4Buffs ();
            animParam4.Allocate(mine, false, false);
            anim.AnimParam4Buffs = animParam4;

            anim.IsContinuousTrigger = isContinuousTrigger;
            anim.ConfImpact = conf487;
            
            // Set once the burst starts, even if every enemy is already dead.
            isTrigger = true;
            for (int i = 0; i < enemies.Count; i++)
            {
                AbstractBattleUnit enemy = enemies[i];
                if (enemy != null && enemy.Hp > 0 && !enemy.isDead())
                {
                    int varHurt = conf487.data1;

                    // Each hit uses a new ImpactRealHurt, deals the flat data1 and is tagged
                    // HurtSkill.
                    object impactHurtAnimParam = new ImpactRealHurt().Execute(enemy, conf487, varHurt, true, HurtSource.HurtSkill);

                    if (anim.SameTimeShow == null)
                    {
                        anim.SameTimeShow = new AnimParam4SameTimeShow();
                    }
                    if (impactHurtAnimParam != null)
                    {
                        anim.SameTimeShow.Add(impactHurtAnimParam);
                    }
                }
            }
            
            return anim;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact487_FireShield getInstance()
        {
            if (instance == null)
            {
                instance = new Impact487_FireShield();
            }
            return instance;
        }
    }
}
