/*
 * Moves attack from a target to the caster while keeping both within a band around their initial
 * attack. Execute rejects wrong impact types, null units, and minions or observers on either side.
 * GetStealAtk then works out the amount, both Atk values change, and the target's shelter resist
 * response is collected. Impact264AnimParam records both final values and, after half a second,
 * writes them to the view units and starts the resist animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;


namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 偷取攻击力
    /// </summary>
    public class Impact264_Steal_Atk:ImpactFuncInterface
    {
        private static Impact264_Steal_Atk instance;

        public object Execute(BattleLogicModel model,AbstractBattleUnit mine, AbstractBattleUnit t,ConfImpact confImpact, int level)
        {
            if (confImpact.type != (int)ImpactType.Impact264_Steal_Atk)
            {
                HotLog.Error("impact:{0}不应该调用Impact264_Steal_Atk特用的方法", confImpact.type);
                return null;
            }
            if(mine == null || t == null)
            {
                return null;
            }
            if(mine.BattleUnitClassType == BattleUnitClassType.Minion || mine.BattleUnitClassType == BattleUnitClassType.Observer 
                || t.BattleUnitClassType == BattleUnitClassType.Minion || t.BattleUnitClassType == BattleUnitClassType.Observer)
            {
                HotLog.Error("偷取攻击力的效果不能给傀儡和世界boss的小兵使用");
                return null;
            }
            Impact264AnimParam animParam = new Impact264AnimParam();
            int steal = GetStealAtk(mine, t, confImpact, level);

            // The same amount leaves one unit and joins the other, so the pair's total attack is
            // unchanged.
            t.Atk -= steal;
            mine.Atk += steal;

            // Collects the target's shelter resist response to an attack change. A non-null result
            // is played together with this animation.
            object retResist = Impact380_ShelterSelfResist.getInstance().Execute(t, model, ShelterResistType.AtkEffect);
            if (retResist != null)
            {
                animParam.sametimeShow.Add(retResist);
            }

            animParam.caster = BattleUnitPos.Allocate(mine);
            animParam.target = BattleUnitPos.Allocate(t);
            // Final values are copied now, so the animation shows the state right after this
            // steal.
            animParam.casterAtk = mine.Atk;
            animParam.tAtk = t.Atk;
            return animParam;
        }

        private int GetStealAtk(AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, int level)
        {

            // Caster ceiling above its initial attack is data1 percent of initial attack plus flat
            // data2. For example, initial 1000, data1 20 and data2 50 allow up to 1250.
            int mineSelfAtkBase = mine.AtkInitValue * confImpact.data1 / 100 + confImpact.data2;

            HotLog.Info("#攻击力# 自身可以吞下的攻击力上限{0},偷取的比例为:{1},初始面板攻击力为:{2}", mineSelfAtkBase, confImpact.data1, mine.AtkInitValue);
            // 自身是否已经达到, 战斗中攻击力不可以吞噬没了, 应该是在初始攻击力附近 -X到+X  战斗中
            if (mine.Atk >= mine.AtkInitValue + mineSelfAtkBase)
            {
                return 0;
            }

            // Target floor below its initial attack is data3 percent of initial attack. For
            // example, initial 800 with data3 25 gives a floor of 600.
            int tSelfAtkBase = t.AtkInitValue * confImpact.data3 / 100;
            HotLog.Info("#攻击力# 目标可以被走的攻击力上限{0},偷取的比例为:{1},初始面板攻击力为:{2}", tSelfAtkBase, confImpact.data3, t.AtkInitValue);
            // 对方是否已经达到, 战斗中攻击力不可以吞噬没了, 应该是在初始攻击力附近 -X到+X  战斗中
            if (t.Atk <= t.AtkInitValue - tSelfAtkBase)
            {
                return 0;
            }
            int steal;
            int tStealPercent;
            Utils.TryGetValue(confImpact.rate, level - 1, out tStealPercent);
            int tStealBase;
            Utils.TryGetValue(confImpact.num, level - 1, out tStealBase);
            // Base steal is rate percent of the target's current attack plus num, both read at
            // level - 1. For example, 800 attack, 10% and 20 give 100.
            steal = t.Atk * tStealPercent / 100 + tStealBase;

            //预防出现负数
            if (t.Atk - steal < t.AtkInitValue - tSelfAtkBase)
            {
                // Trims the steal to what the target can still lose: a target at 650 with floor
                // 600 gives 50.
                steal = t.Atk - (t.AtkInitValue - tSelfAtkBase);
            }
            //预防超出
            if (mine.Atk + steal >= mine.AtkInitValue + mineSelfAtkBase)
            {
                // Trims the steal to the caster's remaining room, for example 30 for a caster at
                // 1220 with ceiling 1250. Since this runs after the target trim, the result is the
                // smaller of the two limits.
                steal = mine.AtkInitValue + mineSelfAtkBase - mine.Atk;
            }
            return steal;
        }

        public static Impact264_Steal_Atk getInstance()
        {
            if (instance == null)
            {
                instance = new Impact264_Steal_Atk();
            }
            return instance;
        }
    }

    #region animParam
    public class Impact264AnimParam : AnimParamBase
    {
        public BattleUnitPos target;
        public int tAtk;
        public BattleUnitPos caster;
        public int casterAtk;
        /// <summary>
        /// Resist animations started together once the attack values are written.
        /// </summary>
        public AnimParam4SameTimeShow sametimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            // Waits 500 ms before updating the view's attack values.
            yield return new UnityEngine.WaitForSeconds(500 * 0.001f);
            HotSingleton<BattleManager>.Instance.GetBattleHuman(target).Atk = tAtk;
            HotSingleton<BattleManager>.Instance.GetBattleHuman(caster).Atk = casterAtk;
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sametimeShow.ExecuteAnim());
        }
    }
    #endregion
}
