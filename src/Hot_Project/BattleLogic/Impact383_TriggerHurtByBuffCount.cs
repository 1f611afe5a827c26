/*
 * Deals special-skill damage equal to data1 for every debuff on the target and returns an
 * Impact383AnimParam that replays that single hit. Execute applies the hit at once. ExecuteAnim
 * syncs the target's BattleHuman to the snapshot taken after the hit and plays the hurt animation,
 * damage number, HP bar and hurt movie.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    public class Impact383_TriggerHurtByBuffCount : ImpactFuncInterface
    {
        private static Impact383_TriggerHurtByBuffCount instance;
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            BattleLogicModel model)
        {
            if (target == null)
                return null;
            if (confImpact == null)
                return null;
            
            // No debuffs means no damage and a null result; 4 debuffs with data1 150 deal 600.
            int buffcount = target.getAllDeBuffCount();
            if (buffcount <= 0)
                return null;
            
            Impact383AnimParam animParam = new Impact383AnimParam();
            int val = confImpact.data1 * buffcount;

            HurtParam par = new HurtParam()
            {
                damage = val,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = true
            };
            // realDamage and playAnimDamage are read back from par after Hurt, so the animation
            // shows whatever Hurt leaves in them.
            target.Hurt(par);
            HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam()
            {
                damage = par.playAnimDamage,
                playDamage = par.realDamage,
                confImpact = confImpact,
                BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                hurtTarget = BattleUnitSnapshot.Allocate(target)
            };
            animParam.hurtDataAnim = hurtDataAnimParam;
            return animParam;
        }

        public static Impact383_TriggerHurtByBuffCount getInstance()
        {
            if (instance == null)
            {
                instance = new Impact383_TriggerHurtByBuffCount();
            }

            return instance;
        }
    }

    public class Impact383AnimParam : AnimParamBase
    {
        public HurtDataAnimParam hurtDataAnim;

        public override IEnumerator ExecuteAnim()
        {
            if (hurtDataAnim != null && hurtDataAnim.BattleUnitHurtAnimParam != null)
            {
                // Nothing plays when the snapshot has no matching BattleHuman, but the field is
                // still cleared below.
                var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim.hurtTarget);
                ConfImpact confImpact = hurtDataAnim.confImpact;
                if (target != null)
                {
                    target.SyncWithLogic(hurtDataAnim.hurtTarget);
                    if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                    {
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                            BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam,confImpact));
                    }
                    target.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime,
                        confImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null,
                        null, confImpact.buffIcon);
                    
                    target.GetUI().RefreshHp(0);
                   
                    target.HurtMovie(null, null, null, null);
                }

                // The record is dropped after playing, so running ExecuteAnim again shows nothing.
                hurtDataAnim = null;
            }

            yield break;
        }
    }
}
