/*
 * Works with a buff that carries a randomly chosen skill. GetRandomSkill gathers the skills named
 * in data1 to data5, logs and skips sns not found, and picks one through the battle's random
 * source. Execute later casts the buff's randomSkill for godFather at the buff's level.
 * TriggerSpecialSkill walks the impact sns in num on a living target and runs Impact433 for such a
 * buff that can act this round.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
 
namespace Hot_Project.BattleLogic
{
    public class Impact269_TriggerRandomSkill : ImpactFuncInterface
    {
        private static Impact269_TriggerRandomSkill instance;
        public object Execute(BattleLogicModel model, BattleBuff buff, AbstractBattleUnit godFather, AbstractBattleUnit selectTarget)
        {
            if(buff == null)
            {
                return null;
            }
            if(buff.randomSkill == null)
            {
                return null;
            }
            BattleSkill battleSkill = new BattleSkill(model,buff.randomSkill,godFather,buff.getLevel(),false,
                0,0);
            // The opposing side goes first in SetTarget, chosen by whether godFather is a monster.
            if (godFather.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(godFather, model.getAllHeros(), model.getEnemies(), godFather.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(godFather, model.getEnemies(), model.getAllHeros(), godFather.isMonster());
            }

            // selectTarget is used only when it is on the other side from godFather. A null or
            // same-side target lets the skill choose its own.
            if(selectTarget == null || selectTarget.isMonster() == godFather.isMonster())
            {
                battleSkill.DoEffect(null);
            }
            else
            {
                battleSkill.DoEffect(selectTarget);
            }
            
            return battleSkill.doEffectParam;
        }
        public static Impact269_TriggerRandomSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact269_TriggerRandomSkill();
            }
            return instance;
        }

        public ConfSkill GetRandomSkill(BattleLogicModel model,ConfImpact confImpact)
        {   
            if(confImpact == null)
            {
                return null;
            }

            if(confImpact.type != (int)ImpactType.Impact269_TriggerRandomSkill)
            {
                HotLog.Error("impact:{0}不应该调用Impact274_TriggerRandomSkill特用的方法", confImpact.type);
                return null;
            }
            List<ConfSkill> skillList = new List<ConfSkill>();

            // Up to five candidates are added, and an sn listed twice appears twice in the list.
            SkillListAdd(skillList, confImpact.data1);
            SkillListAdd(skillList,confImpact.data2);
            SkillListAdd(skillList, confImpact.data3);
            SkillListAdd(skillList, confImpact.data4);
            SkillListAdd(skillList, confImpact.data5);

            if(skillList.Count > 0)
            {
                // The index is drawn over the list count and tagged with the impact's sn.
                int index = model.rand.nextInt(model,skillList.Count,BattleRandomType.RandomSkillSuccess, confImpact.sn);
                return skillList[index];
            }
            HotLog.Error("ImpactSn:{0}配置的技能没有一个合法的", confImpact.sn);
            return null;
        }

        private void SkillListAdd(List<ConfSkill> skillList, int skillSn)
        {
            ConfSkill skill = ConfSkill.Get(skillSn);
            if(skill != null)
            {
                skillList.Add(skill);
            }
            else
            {
                HotLog.Error("技能表没有sn:{0}", skillSn);
            }
        }

        public List<Object> TriggerSpecialSkill(AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model)
        {
            if(target == null || confImpact == null || model == null)
            {
                return null;
            }
            // Targets at zero HP or dead get nothing.
            if(target.Hp == 0 || target.isDead())
            {
                return null;
            }
            List<object> result = new List<object>();
            for(int j = 0;j<confImpact.num.Length;j++)
            {
                int impactSn = confImpact.num[j];
                // Entries of 0 or below are skipped.
                if (impactSn > 0)
                {
                    List<BattleBuff> battleBuffs = target.getBuffWithType(impactSn);
                    BattleBuff buff = null;
                    // The first typed buff is used when there is one, and the resist buff is the
                    // fallback.
                    if (battleBuffs == null || battleBuffs.Count == 0)
                    {
                        buff = target.GetResistBuff(impactSn);
                    }
                    else
                    {
                        buff = battleBuffs[0];
                    }

                    // Only Impact433 is acted on. passedRound is set before Execute, so the buff
                    // counts as used this round.
                    if(buff != null && impactSn == (int)ImpactType.Impact433 && buff.canTakeEffectThisRound(model))
                    {
                        buff.passedRound = model.roundTimes;
                        object impact = Impact433.getInstance().Execute(target, buff, model);
                        if(impact != null)
                        {
                            result.Add(impact);
                        }
                    }
                }
            }
            return result;
        }
    }
}
