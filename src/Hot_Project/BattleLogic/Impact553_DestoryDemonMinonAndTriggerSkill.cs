/*
 * Destroys every demon minion attached to a target. If any were destroyed, it may make the caster
 * cast a configured skill and then lets Impact554 grant power. Each demon is set to zero Hp,
 * cleared and marked dead, and its death animation is collected. If config data1 is 1, the skill
 * whose id is data2 is built for the caster and applied with targets chosen by side. Impact554
 * runs while the dead demons are still in the target's minion list, because it looks for dead
 * demons there. Only afterwards are the demons removed by reference.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact553_DestoryDemonMinonAndTriggerSkill:ImpactFuncInterface{
        private static Impact553_DestoryDemonMinonAndTriggerSkill instance;

        /// <summary>
        /// Returns null when the target or caster is dead, model or config is null, or the target
        /// has no minions. Otherwise it returns the anim param, which is empty when no demon was
        /// found.
        /// </summary>
        public object Execute(AbstractBattleUnit target,AbstractBattleUnit mine,BattleLogicModel model,ConfImpact confImpact)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (mine == null || mine.Hp <= 0 || mine.isDead())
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
            Impact553AnimParam animParam=new Impact553AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            List<BattleMinion> minionList=target.getMinionList();
            if (minionList == null || minionList.Count <= 0)
            {
                return null;
            }

            int minionCount=minionList.Count;
            bool isDemonInMinion=false;
            List<BattleMinion> removeList=new List<BattleMinion>();
            // The destroyed demons stay in the list until rule 554 has seen them, and are then
            // removed as objects, since the skill below may change the list.
            for (int i = minionCount-1; i >= 0; --i)
            {
                BattleMinion minion=minionList[i];
                if (minion.IsDemon)
                {
                    // destory demon
                    minion.Hp=0;
                    minion.ClearMinion();
                    minion.BattleUnitDead(true);
                    removeList.Add(minion);
                    isDemonInMinion=true;
                    if (minion.MBattleUnitDeadAnimParam != null)
                    {
                        animParam.SameTimeShow.Add(minion.MBattleUnitDeadAnimParam);
                    }
                }
            }
            if (isDemonInMinion)
            {
                // judge skill
                if (confImpact.data1 == 1)
                {
                    // skill
                    ConfSkill confSkill=ConfSkill.Get(confImpact.data2);
                    if (confSkill != null)
                    {
                        // The skill uses the caster's skill level. SetTarget is given the two
                        // sides in swapped order depending on whether the caster is a monster.
                        BattleSkill battleSkill=new BattleSkill(model,confSkill,mine,mine.getSkillLevel(),false,0,0);
                        if (mine.isMonster())
                        {
                            battleSkill.SetTarget<BattleHero,BattleMonster>(mine,model.getAllHeros(),model.getEnemies(),true);
                        }
                        else
                        {
                            battleSkill.SetTarget<BattleMonster,BattleHero>(mine,model.getEnemies(),model.getAllHeros(),false);
                        }
                        // DoEffect is called with no explicit target, so it relies on the targets
                        // set just above.
                        battleSkill.DoEffect(null);
                        if (battleSkill.doEffectParam != null)
                        {
                            // A 500 delay entry is queued ahead of the skill's effect animation
                            // within the same group.
                            animParam.SameTimeShow.Add(new AnimParam4DelayTimeShow(500));
                            animParam.SameTimeShow.Add(battleSkill.doEffectParam);
                        }
                    }
                }

                // 554
                
                    object param554=Impact554_AddPowerWhenDemonMinionGone.getInstance().Execute(target,model);
                    if (param554 != null)
                    {
                        animParam.SameTimeShow.Add(param554);
                    }
            }
            for (int j = 0; j < removeList.Count; ++j)
            {
                // Removal is by object, so it still hits the right entries even if the skill above
                // changed the list's order or length.
                minionList.Remove(removeList[j]);
            }

            // return
            return animParam;
        }
        public static Impact553_DestoryDemonMinonAndTriggerSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact553_DestoryDemonMinonAndTriggerSkill();
            }
            return instance;
        }
    }
    /// <summary>
    /// Starts SameTimeShow on the battle scene as its own coroutine and finishes immediately.
    /// Impact554 also returns this type.
    /// </summary>
    public class Impact553AnimParam:BaseBattleImpactAnimParam{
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
