/*
 * Copies every clearable debuff on the caster onto a target and, on the final call, strips those
 * debuffs from the caster. Execute adds each debuff to the target through ImpactAddBuff at the
 * caster's skill level. ExecuteLast then clears them and refreshes the caster's buff display. When
 * debuffs go to several targets, callers must pass isLast true only for the last one. Once the
 * debuffs are removed from the caster, later calls find none and return null.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 532 转移目标XX个debuff
    /// </summary>
    public class Impact532_TransferDebuffWithSelectTarget : ImpactFuncInterface
    {
        private static Impact532_TransferDebuffWithSelectTarget instance;

        /// <summary>
        /// Returns null when either unit is dead or at 0 HP, when model is null, or when the caster
        /// has no clearable debuffs. confImpact is not read.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact, bool isLast)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;
        
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;
        
            if (model == null)
                return null;

            var clearableDebuffs = mine.getAllClearableDebuff();
            if (clearableDebuffs == null || clearableDebuffs.Count <= 0)
                return null;

            Impact532AnimParam animParam = new Impact532AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = clearableDebuffs.Count; i < n; i++)
            {
                var buff = clearableDebuffs[i];
                if (buff == null)
                    continue;
                
                var conf = buff.conf;
                if (conf == null)
                    continue;

                // The debuff is re-added from its config rather than moved, so the caster still
                // carries it until ExecuteLast runs.
                var impactAnimParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, conf, mine.getSkillLevel(), mine, model, 0, 0);
                if (impactAnimParam != null)
                    animParam.SameTimeShow.Add(impactAnimParam);
            }

            if (isLast)
            {
                var lastAnimParam = ExecuteLast(mine);
                if (lastAnimParam != null)
                    animParam.SameTimeShow.Add(lastAnimParam);
            }
            
            return animParam;
        }

        /// <summary>
        /// Reads the clearable debuff list afresh and clears each one by its config sn. It then
        /// returns one buff-display snapshot of the caster, taken after all removals.
        /// </summary>
        public object ExecuteLast(AbstractBattleUnit mine)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;
        
            var clearableDebuffs = mine.getAllClearableDebuff();
            if (clearableDebuffs == null || clearableDebuffs.Count <= 0)
                return null;

            for (int i = 0, n = clearableDebuffs.Count; i < n; i++)
            {
                var buff = clearableDebuffs[i];
                if (buff == null)
                    continue;
                
                var conf = buff.conf;
                if (conf == null)
                    continue;

                mine.clearBuffWithImpactSnSafety(conf.sn);
            }
            
            AnimParam4Buffs buffsAnimParam = new AnimParam4Buffs();
            buffsAnimParam.Allocate(mine, true, false);
            return buffsAnimParam;
        }

        public static Impact532_TransferDebuffWithSelectTarget getInstance()
        {
            if (instance == null)
                instance = new Impact532_TransferDebuffWithSelectTarget();
            return instance;
        }
    }
    
    public class Impact532AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        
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
