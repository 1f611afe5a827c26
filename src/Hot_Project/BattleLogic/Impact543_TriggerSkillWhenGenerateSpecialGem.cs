/*
 * Fires a buff's skill once for each special gem collected, in two phases. CalculateGemCount adds
 * one to the trigger count of every type 543 buff on living human units of both sides. Execute
 * later casts the skill named by each buff's data1 that many times and resets the count to zero.
 * The casts are grouped behind a delay of data2. CalculateGemCount must run before Execute for the
 * counts to exist. Because Execute consumes them, a second Execute without new gems casts nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 收集专属星球时，触发专属绝技xx次
    /// </summary>
    public class Impact543_TriggerSkillWhenGenerateSpecialGem : ImpactFuncInterface
    {
        private static Impact543_TriggerSkillWhenGenerateSpecialGem instance;

        public object Execute(BattleLogicModel model)
        {
            if (model == null)
                return null;
        
            // Hero humans are listed first and enemy humans appended. With no living hero humans,
            // both methods return before enemies are looked at.
            var heros = model.getAliveHerosHuman();
            if (heros == null || heros.Count <= 0)
                return null;
            
            heros.AddRange(model.getAliveEnemiesHuman());
            if (heros == null || heros.Count <= 0)
                return null;

            Impact543AnimParam animParam = new Impact543AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = heros.Count; i < n; i++)
            {
                var hero = heros[i];
                var tmpBuffs = hero.getBuffWithType((int)ImpactType.Impact543_TriggerSkillWhenGenerateSpecialGem);
                if (tmpBuffs == null || tmpBuffs.Count <= 0)
                    continue;

                for (int j = 0, count = tmpBuffs.Count; j < count; j++)
                {
                    var tmpBuff = tmpBuffs[j];
                    var confSkill = ConfSkill.Get(tmpBuff.conf.data1);
                    if (confSkill == null)
                        continue;
                    
                    // The count is captured here and zeroed before casting, so the loop uses the
                    // captured value. A missing skill config skips the buff before the reset and
                    // leaves its count in place.
                    var triggerTimes = tmpBuff.leftCountNum;
                    if (triggerTimes <= 0)
                        continue;
                    
                    tmpBuff.leftCountNum = 0;      // 触发绝技次数清零
                    
                    // All casts of one buff share this delayed group and start together after the
                    // delay; each buff gets its own group.
                    AnimParam4DelayTimeShow delayTimeShow = new AnimParam4DelayTimeShow(tmpBuff.conf.data2);        // 收集宝石动画结束后延迟触发绝技动画

                    for (int k = 0; k < triggerTimes; k++)
                    {
                        var skill = new BattleSkill(model, confSkill, hero, hero.getSkillLevel(), false);
                        if (hero.isMonster())
                        {
                            skill.SetTarget(hero, model.getAllHeros(), model.getEnemies(), hero.isMonster());
                        }
                        else
                        {
                            skill.SetTarget(hero, model.getEnemies(), model.getAllHeros(), hero.isMonster());
                        }
                        skill.DoEffect(null);
                        if (skill.doEffectParam != null)
                            delayTimeShow.Add(skill.doEffectParam);
                    }
                    
                    animParam.SameTimeShow.Add(delayTimeShow);
                }
            }

            return animParam;
        }

        /// <summary>
        /// 索引界面还未表现生星球，额外在计算宝石数量时再调用该逻辑
        /// </summary>
        /// <param name="model"></param>
        public void CalculateGemCount(BattleLogicModel model)
        {
            if (model == null)
                return;
        
            var heros = model.getAliveHerosHuman();
            if (heros == null || heros.Count <= 0)
                return;
            
            heros.AddRange(model.getAliveEnemiesHuman());
            if (heros == null || heros.Count <= 0)
                return;
            
            for (int i = 0, n = heros.Count; i < n; i++)
            {
                var hero = heros[i];
                var tmpBuffs = hero.getBuffWithType((int)ImpactType.Impact543_TriggerSkillWhenGenerateSpecialGem);
                if (tmpBuffs == null || tmpBuffs.Count <= 0)
                    continue;

                for (int j = 0, count = tmpBuffs.Count; j < count; j++)
                {
                    var tmpBuff = tmpBuffs[j];
                    // Each call adds one to every matching buff, so calls stack up before Execute;
                    // three gems give three casts.
                    tmpBuff.leftCountNum++;
                }
            }
        }

        public static Impact543_TriggerSkillWhenGenerateSpecialGem getInstance()
        {
            if (instance == null)
                instance = new Impact543_TriggerSkillWhenGenerateSpecialGem();
            return instance;
        }
    }
    
    public class Impact543AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public AnimParam4DelayTimeShow DelayTimeShow;
        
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
