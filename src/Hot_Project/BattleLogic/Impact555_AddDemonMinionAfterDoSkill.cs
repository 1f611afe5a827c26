/*
 * After a unit acts, each Impact555 buff on it summons a minion onto that unit. The buff's config
 * data1 names the impact used for the summon, and the buff's startHuman is passed as the summoner
 * to Impact207_AddMinionOnTarget. Buffs with no startHuman or no resolvable config are skipped, so
 * the returned param can be empty but not null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact555_AddDemonMinionAfterDoSkill:ImpactFuncInterface{
        private static Impact555_AddDemonMinionAfterDoSkill instance;

        /// <summary>
        /// Returns null only when the unit is dead, the model is null, or it has no Impact555 buff.
        /// </summary>
        public object Execute(AbstractBattleUnit target,BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            // Built before the buff lookup, and it is discarded if the lookup returns nothing.
            Impact555AnimParam animParam=new Impact555AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };

            // check buff
            List<BattleBuff> checkBuffList=target.getBuffWithType((int)ImpactType.Impact555_AddDemonMinionAfterDoSkill);
            if (checkBuffList == null || checkBuffList.Count <= 0)
            {
                return null;
            }
            for (int i = 0; i < checkBuffList.Count; ++i)
            {
                BattleBuff attackCheckBuff=checkBuffList[i];
                if (attackCheckBuff != null)
                {
                    AbstractBattleUnit demonBuilder=attackCheckBuff.startHuman;
                    if (demonBuilder != null)
                    {
                        ConfImpact confImpact=attackCheckBuff.getConf();
                        if (confImpact != null)
                        {
                            ConfImpact damnationConf=ConfImpact.Get(confImpact.data1);
                            if (damnationConf != null)
                            {
                                // Called statically, with the buff's creator as source and the
                                // acting unit as the one receiving the minion.
                                object summonDamnationParam=Impact207_AddMinionOnTarget.Execute(-1,-1,false,demonBuilder,target,damnationConf,model);
                                if (summonDamnationParam != null)
                                {
                                    animParam.SameTimeShow.Add(summonDamnationParam);
                                }
                            }
                        }
                    }
                }
            }
            // return
            return animParam;
        }
        public static Impact555_AddDemonMinionAfterDoSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact555_AddDemonMinionAfterDoSkill();
            }
            return instance;
        }
    }
    public class Impact555AnimParam:BaseBattleImpactAnimParam{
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
