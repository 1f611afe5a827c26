/*
 * Casts a configured skill whose level equals the number of dragon slayer gems on the caster's
 * side, plus one, capped at data3. Execute counts the gems, and if data2 names a skill,
 * TriggerSkill runs it. TriggerSkill builds a BattleSkill for the caster, sets its sides by
 * whether the caster is a monster, runs it, and stores its effect in an instance field. Execute
 * then moves that effect into an Impact261AnimParam and clears the field. Impact261AnimParam later
 * starts the skill's animation as a coroutine on the battle scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 根据屠龙宝石的数量触发技能
    /// </summary>
    public class Impact261_GEM_COUNTTriggerSkill : ImpactFuncInterface
    {
        /// <summary>
        /// Carries the effect from TriggerSkill back to Execute. It belongs to the single shared
        /// instance and is cleared at the end of each Execute.
        /// </summary>
        private BattleSkillDoEffectAnimParam skillEffect;
        private static Impact261_GEM_COUNTTriggerSkill instance;
        public object Execute(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit selectTarget = null)
        {
            if (confImpact.type != (int)ImpactType.Impact261_GEM_COUNTTriggerSkill)
            {
                HotLog.Error("impact:{0}不应该调用Impact261_GEM_COUNTTriggerSkill特用的方法", confImpact.type);
                return null;
            }
            int count = 0;
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem gem = model.getGridsModel().cellArr[i];
                if (gem.isDragonGem() && gem.getMiData().getFather().isMonster() == mine.isMonster())
                {
                    count++;
                }
            }
            // data2 is the skill sn. With 0 or less no skill runs, and the returned param carries
            // no effect.
            if (confImpact.data2 > 0)
            {
                // Example: four gems give 5, and with data3 = 3 the skill runs at level 3.
                count = count + 1;
                if (count > confImpact.data3)
                {
                    count = confImpact.data3;
                }
                // data4 = 1 aims the skill at selectTarget. Any other value lets the skill pick
                // its own targets.
                TriggerSkill(model, mine, confImpact.data2, count, (confImpact.data4 == 1), selectTarget);
            }
            Impact261AnimParam effectParam = new Impact261AnimParam();
            effectParam.skillEffect = skillEffect;
            skillEffect = null;
            return effectParam;
        }

        private void TriggerSkill(BattleLogicModel model, AbstractBattleUnit mine, int skillSn, int level, bool isEnemy = false, AbstractBattleUnit selectTarget = null)
        {   
            // Cleared first, so a missing skill leaves no effect from an earlier call.
            skillEffect = null;
            ConfSkill skill = ConfSkill.Get(skillSn);
            if (skill == null)
            {
                HotLog.Error("skill表中没有sn:{0},根据己方屠龙宝石数量触发技能,261impact的data2", skillSn);
                return;
            }
            HotLog.Info("#屠龙# 261根据屠龙宝石数量触发技能{0},技能等级:{1}", skillSn, level);
            BattleSkill battleSkill = new BattleSkill(model, skill, mine, level, false, 0, 0);
            // SetTarget receives the opposing list first and the caster's own side second, with
            // type arguments in the same order.
            if (mine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            if(isEnemy)
            {
                battleSkill.DoEffect(selectTarget);
            }
            else
            {
                battleSkill.DoEffect(null);
            }
            skillEffect = battleSkill.doEffectParam;
        }

        public static Impact261_GEM_COUNTTriggerSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact261_GEM_COUNTTriggerSkill();
            }
            return instance;
        }
    }


    public class Impact261AnimParam : AnimParamBase
    {
        public BattleSkillDoEffectAnimParam skillEffect;
        /// <summary>
        /// Returns at once; the skill animation runs on its own coroutine on the battle scene, so
        /// the caller does not wait for it.
        /// </summary>
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (skillEffect != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(skillEffect.ExecuteAnim());
            }
            yield break;
        }
    }
}
