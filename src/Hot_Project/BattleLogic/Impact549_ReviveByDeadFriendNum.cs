/*
 * Runs a revive-or-heal skill that also damages an enemy. Among the alive opponents it keeps the
 * one with the highest Hp, picking one at random when several tie, and derives one hp amount from
 * that enemy's max HP. A chance that grows with the number of dead friends decides the next step.
 * On success, a random revivable dead friend comes back with that hp and the revive-related
 * impacts 402, 507 and 529 run. Otherwise the caster is healed by the same amount. In both cases
 * the chosen enemy takes real hurt of that amount, and every produced animation is collected to
 * play together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Hot_Project.BattleLogic{
    public class Impact549_ReviveByDeadFriendNum:ImpactFuncInterface{
        private static Impact549_ReviveByDeadFriendNum instance;

        /// <summary>
        /// Returns null when the caster is dead or any list, the model or the config is null, or
        /// there is no alive opponent. level must be at least 1 and within confImpact.rate, because
        /// rate is indexed with level-1.
        /// </summary>
        public object Execute(AbstractBattleUnit mine,List<AbstractBattleUnit>deadFriendList,BattleLogicModel model,ConfImpact confImpact,int level,ref List<AbstractBattleUnit>aliveFriendList){
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (deadFriendList == null)
            {
                return null;
            }
            if (aliveFriendList == null)
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            if (confImpact == null)
            {
                return null;
            }
            List<AbstractBattleUnit>enemyList=model.getAliveOpponent(mine);
            if (enemyList == null || enemyList.Count == 0)
            {
                return null;
            }
            // The list is seeded with the first enemy. The loop then replaces it when a higher Hp
            // is found and appends on equal Hp, so it ends holding the highest-Hp enemies.
            List<AbstractBattleUnit>targetList=new List<AbstractBattleUnit>(){
                enemyList[0]
            };
            for (int i = 0; i < enemyList.Count; ++i)
            {
                if (enemyList[i].Hp > targetList[0].Hp)
                {
                    // greater, reset
                    targetList.Clear();
                    targetList.Add(enemyList[i]);
                }
                else if (enemyList[i].Hp == targetList[0].Hp)
                {
                    // equal, add
                    targetList.Add(enemyList[i]);
                }
            }
            if (targetList.Count == 0)
            {
                return null;
            }
            // This SELECT_TARGET draw happens before the success roll and the revive pick, which
            // fixes the order in which random values are taken from model.rand.
            AbstractBattleUnit revivedTarget=targetList[model.rand.nextInt(model,targetList.Count,BattleRandomType.SELECT_TARGET)];
            // Integer math from the chosen enemy's max HP, for example 5000 max HP with rate 30
            // gives 1500; with data3 = 1000 the cap below lowers it to 1000.
            int hp=revivedTarget.getMaxHp()*confImpact.rate[level-1]/100;
            // upper limit of revive hp
            if (hp > confImpact.data3)
            {
                hp = confImpact.data3;
            }

            int deadCount=deadFriendList.Count;
            // For example, data1 = 20, data2 = 10 and 3 dead friends give 20 + 3 * 10 = 50.
            int successRate=confImpact.data1+deadCount*confImpact.data2;
            // The roll is taken even when no dead friend turns out to be revivable, so random
            // draws advance the same way in either case.
            bool isSuccess=BattleLogicUtils.isSuccess(model,successRate,model.rand,BattleRandomType.ImpactRandomSuccess);

            // select target
            List<AbstractBattleUnit>canReviveList=new List<AbstractBattleUnit>();
            for (int i = 0; i < deadFriendList.Count; ++i)
            {
                AbstractBattleUnit battleUnit=deadFriendList[i];
                if (BattleLogicUtils.isCanRevive(battleUnit))
                {
                    canReviveList.Add(battleUnit);
                }
            }
            Impact549AnimParam animParam=new Impact549AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow(),
            };
            // A successful roll with no revivable friend falls through to the heal branch.
            if (isSuccess && canReviveList.Count > 0)
            {
                // revive
                AbstractBattleUnit reviveTarget=canReviveList[model.rand.nextInt(model,canReviveList.Count,BattleRandomType.SELECT_TARGET)];
                reviveTarget.revive(hp);
                // aliveFriendList is passed by ref, so the caller's list gains the revived unit
                // straight away.
                aliveFriendList.Add(reviveTarget);

                AnimParam4Revive animParam4Revive=new AnimParam4Revive();
                ReviveDataAnimParam reviveDataAnimParam=new ReviveDataAnimParam(){
                    target=BattleUnitSnapshot.Allocate(reviveTarget),
                    canCanRevive=true,
                    confImpact=confImpact,
                    reviveHp=hp
                };
                animParam4Revive.AddReviveAnim(reviveDataAnimParam);
                animParam.SameTimeShow.Add(animParam4Revive);

                // Each follow-up impact's result is added only when non-null, so it plays at the
                // same time as the revive.
                object reviveParam=Impact402_ResistWithRevive.getInstance().Execute(model);
                if (reviveParam != null)
                {
                    animParam.SameTimeShow.Add(reviveParam);
                }

                // If the revived unit still carries an Impact507 buff, its martyr state is ended
                // here.
                BattleBuff martyrBuff=reviveTarget.getBuffWithType((int)ImpactType.Impact507_MartyrBuff,0,false);
                if (martyrBuff != null)
                {
                    object removeMartyrStateParam=Impact507_MartyrBuff.getInstance().ExitMartyrState(reviveTarget,model,martyrBuff);
                    if (removeMartyrStateParam != null)
                    {
                        animParam.SameTimeShow.Add(removeMartyrStateParam);
                    }
                }

                // trigger skills reacting to the revive
                object triggerSkillParam=Impact529_TriggerSkillWhenEnemyRevive.getInstance().Execute(reviveTarget,model);
                if (triggerSkillParam != null)
                {
                    animParam.SameTimeShow.Add(triggerSkillParam);
                }
            }
            else
            {
                // recover
                object recoverParam=ImpactRecover.getInstance().Execute(mine,hp,confImpact,true,false);
                if (recoverParam != null)
                {
                    animParam.SameTimeShow.Add(recoverParam);
                }
            }

            // hurt the selected enemy
            object hurtParam=ImpactRealHurt.getInstance().Execute(revivedTarget,confImpact,hp);
            if (hurtParam != null)
            {
                animParam.SameTimeShow.Add(hurtParam);
            }
            return animParam;
        }
        /// <summary>
        /// Lazily creates one shared instance. The class keeps no other fields, so every caller
        /// uses the same stateless object.
        /// </summary>
        public static Impact549_ReviveByDeadFriendNum getInstance()
        {
            if (instance == null)
            {
                instance = new Impact549_ReviveByDeadFriendNum();
            }
            return instance;
        }
    }

    /// <summary>
    /// ExecuteAnim starts SameTimeShow as its own coroutine on the battle scene and ends at once,
    /// so the caller does not wait for the grouped animations.
    /// </summary>
    public class Impact549AnimParam:BaseBattleImpactAnimParam{
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim ()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
            
        }
    }
}
