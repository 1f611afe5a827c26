/*
 * Handles two sides of a skill-punish debuff. Execute, for every Impact550 buff on a unit, deals
 * real hurt chosen by whether the unit's relation matches the buff config, and reports that match
 * through an out flag. Execute2 applies the punishment: it looks up a second impact by data4 and
 * first tries to summon a minion through Impact87. Only when no summon is needed does it add that
 * impact as a buff on the target and then refresh the buff display. Both methods return an
 * Impact550AnimParam whose entries play together.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact550_SkillPunishDebuff:ImpactFuncInterface{
        private static Impact550_SkillPunishDebuff instance;

        public object Execute(AbstractBattleUnit target,BattleLogicModel model,out bool isSkillInvalid)
        {
            // The out flag is cleared first so that it is assigned on every early return.
            isSkillInvalid=false;
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            // Every buff of this type on the target is processed, so stacked debuffs each deal
            // their own hurt.
            List<BattleBuff> summonBuffList=target.getBuffWithType((int)ImpactType.Impact550_SkillPunishDebuff);
            if (summonBuffList == null || summonBuffList.Count <= 0)
            {
                return null;
            }
            Impact550AnimParam animParam=new Impact550AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            for (int i = 0; i < summonBuffList.Count; ++i)
            {
                BattleBuff buff=summonBuffList[i];
                if (buff == null)
                {
                    continue;
                }
                ConfImpact confImpact=buff.getConf();
                if (confImpact == null)
                {
                    continue;
                }
                // if target's relation matches data1, data2 is the hurt value, otherwise data3 is
                isSkillInvalid=(target.getRelation() == confImpact.data1);
                int useHp=isSkillInvalid?confImpact.data2:confImpact.data3;
                object hurtParam=ImpactRealHurt.getInstance().Execute(target,confImpact,useHp);
                if (hurtParam != null)
                {
                    animParam.SameTimeShow.Add(hurtParam);
                }
            }
            return animParam;
        }
        /// <summary>
        /// Returns null unless startHuman is set, the target is alive, the model is set, and
        /// impact550Conf is of type Impact550 with a data4 that resolves to a config.
        /// </summary>
        public object Execute2(AbstractBattleUnit startHuman,AbstractBattleUnit target,BattleLogicModel model,ConfImpact impact550Conf)
        {
            if (startHuman == null)
            {
                return null;
            }
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            if (impact550Conf == null || impact550Conf.type != (int)ImpactType.Impact550_SkillPunishDebuff)
            {
                return null;
            }
            ConfImpact impactConf=ConfImpact.Get(impact550Conf.data4);
            if (impactConf == null)
            {
                return null;
            }
            Impact550AnimParam animParam=new Impact550AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            bool isNeedExecuteImpactSummon=false;
            // When Impact87 reports that a summon is needed, its result alone is returned and no
            // buff is added.
            object summonMinionParam=Impact87.getInstance().Execute(-1,false,target,impactConf,model, out isNeedExecuteImpactSummon);
            if (isNeedExecuteImpactSummon)
            {
                if (summonMinionParam != null)
                {
                    animParam.SameTimeShow.Add(summonMinionParam);
                }
                return animParam;
            }
            // The buff level comes from the target's own getSkillLevel, while startHuman is passed
            // as the source.
            object addBuffParam=ImpactAddBuff.getInstance().Execute(-1,-1,false,target,impactConf,target.getSkillLevel(),startHuman,model,0,0,null,null,-1,-1,-1);
            if (addBuffParam != null)
            {
                animParam.SameTimeShow.Add(addBuffParam);
            }

            // Appended after the add-buff result, so the buff icons are redrawn from the target's
            // state once the buff is on it.
            AnimParam4Buffs animParam4Buffs=new AnimParam4Buffs();
            animParam4Buffs.Allocate(target,true,false);
            animParam.SameTimeShow.Add(animParam4Buffs);
            return animParam;
        }
        public static Impact550_SkillPunishDebuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact550_SkillPunishDebuff();
            }
            return instance;
        }
    }

    public class Impact550AnimParam:BaseBattleImpactAnimParam{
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
