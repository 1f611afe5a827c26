/*
 * Removes one randomly chosen debuff from a unit. Execute returns null when the unit has no
 * debuffs; otherwise it always returns an anim param. That param holds a resist display if the
 * unit cannot have debuffs cleared, or buff-icon and hit-effect displays if a debuff was removed,
 * or nothing if the pick failed.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact506_ClearRandomDebuff : ImpactFuncInterface
    {
        private static Impact506_ClearRandomDebuff instance;

        /// <summary>
        /// Draws an index from the battle's random source under RANDOM_CLEAR_BUFF, then clears by
        /// the chosen buff's impact sn. Returns false when the list is empty or when the picked
        /// entry or its config is null. The index is used directly, so it must lie between 0 and
        /// count minus one.
        /// </summary>
        private bool LogicFun(AbstractBattleUnit t, BattleLogicModel model, List<BattleBuff> debuffList)
        {
            int debuffListCount = debuffList.Count;
            if (debuffListCount <= 0)
                return false;

            int pickIndex = model.rand.nextInt(model, debuffListCount, BattleRandomType.RANDOM_CLEAR_BUFF);

            BattleBuff right = debuffList[pickIndex];
            if (right == null)
                return false;

            ConfImpact confImpact = right.getConf();
            if (confImpact == null)
                return false;

            t.clearBuffWithImpactSnSafety(confImpact.sn);
            return true;
        }

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            List<BattleBuff> debuffList = t.getAllDebuff();
            if (debuffList == null || debuffList.Count <= 0)
                return null;
            //务必实例对象
            ImpactClearRandomDeBuffAnimParam animParam = new ImpactClearRandomDeBuffAnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            // No random draw happens on this branch, because LogicFun is only reached when
            // clearing is allowed.
            if (!t.isCanClearDeBuff())
            {
                AnimParam4Resist animParam4Resist = new AnimParam4Resist();
                animParam4Resist.target = BattleUnitPos.Allocate(t); 
                animParam.SameTimeShow.Add(animParam4Resist);
            }
            else if (LogicFun(t, model, debuffList))
            {
                //显示buff图标
                AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
                animParam4Buffs.Allocate(t, true, false);
                animParam.SameTimeShow.Add(animParam4Buffs);

                AnimParam4HurtEffect animParam4HurtEffect = new AnimParam4HurtEffect();
                // The hit effect uses the config passed into Execute, not the config of the
                // removed debuff.
                animParam4HurtEffect.confImpact = confImpact;
                animParam4HurtEffect.target = BattleUnitPos.Allocate(t);
                animParam.SameTimeShow.Add(animParam4HurtEffect);
            }

            return animParam;
        }
        
        public static Impact506_ClearRandomDebuff getInstance()
        {
            if (instance == null)
                instance = new Impact506_ClearRandomDebuff();
            return instance;
        }
    }
    public class ImpactClearRandomDeBuffAnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
