/*
 * Two buff handlers. Impact509_YangSymbolBuff changes a target's power. After dodge, success and
 * power-resist checks, it computes a flat amount plus a max-power percentage for the buff's level,
 * or uses the whole max power as a negative when called as a recover trigger, and applies it
 * through ImpactPower. Impact510_YinSymbolBuff forwards the buff's config and level to Impact160.
 * Each handler gathers its results into its own same-time anim param.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact509_YangSymbolBuff : ImpactFuncInterface
    {
        private static Impact509_YangSymbolBuff instance;

        /// <summary>
        /// 扣除固定比例怒气（默认），恢复触发时按怒气上限结算
        /// </summary>
        public object Execute(BattleLogicModel model, BattleBuff buff, AbstractBattleUnit target, AbstractBattleUnit mine, bool isRecoverTrigger = false)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;

            if (mine == null)
                return null;

            if (model == null)
                return null;

            if (buff == null)
                return null;

            ConfImpact confImpact = buff.getConf();
            if (confImpact == null)
                return null;

            // data1 names the impact whose config the power-resist check below uses.
            ConfImpact buffImpactImpl = ConfImpact.Get(confImpact.data1);

            if (buffImpactImpl == null)
                return null;

            // The second dodge check runs only when the first reports no dodge, so either check
            // can set the flag.
            bool isDodge = BattleLogicUtils.isDodged(model, target, mine, 0);
            if (!isDodge)
            {
                isDodge = BattleLogicUtils.isDodgedNew(model, target, mine, 0);
            }

            //效果是否成功
            int level = buff.getLevel();
            // The last-but-two flag tells whether the two units are on the same side. A failed
            // check returns the result object held by BattleLogicUtils.
            if (!BattleLogicUtils.CheckTargetImpactSuccess(model, mine, confImpact, target, isDodge,
                    target.isMonster() == mine.isMonster(), false, level))
            {
                return BattleLogicUtils.checkTargetImpactEffectSuccessAnimParam;
            }

            // A target that resists power reduction gets only a resist display and no power
            // change.
            if (BattleLogicUtils.isResistReducePower(target, buffImpactImpl))
            {
                AnimParam4Resist animParam = new AnimParam4Resist();
                animParam.target = BattleUnitPos.Allocate(target);
                return animParam;
            }

            Impact509AnimParam animParam1 = new Impact509AnimParam();
            animParam1.SameTimeShow = new AnimParam4SameTimeShow();

            // Indexed by buff level, which must be at least 1 and within the num and rate arrays.
            // Level 2 with num[1] = 50, rate[1] = 10 and max power 1000 gives 50 + 1000 * 10 / 100
            // = 150.
            float powerChange = confImpact.num[level - 1] + target.getMaxPower() * confImpact.rate[level - 1] / 100f;

            if (isRecoverTrigger)
            {
				// Replaces the computed amount entirely.
				powerChange = target.getMaxPower() * -1;
            }

			// The float amount is truncated to an int here.
			object ret = ImpactPower.getInstance().LogicFun(-1, -1, false, model, target, mine, confImpact, (int)powerChange);
            if (ret != null)
            {
                animParam1.SameTimeShow.Add(ret);
            }
            return animParam1;
        }


        public static Impact509_YangSymbolBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact509_YangSymbolBuff();
            }

            return instance;
        }
    }
    public class Impact509AnimParam : BaseBattleImpactAnimParam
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

    public class Impact510_YinSymbolBuff : ImpactFuncInterface
    {
        private static Impact510_YinSymbolBuff instance;

        public object Execute(BattleLogicModel model, BattleBuff buff, AbstractBattleUnit target)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;

            if (buff == null)
                return null;

            if (model == null)
                return null;

            ConfImpact confImpact = buff.getConf();
            if (confImpact == null)
                return null;

            Impact510AnimParam animParam1 = new Impact510AnimParam();
            animParam1.SameTimeShow = new AnimParam4SameTimeShow();
            //protect effect no need delay
            object ret1 = Impact160.getInstance().Execute(-1, -1, false, target, confImpact, buff.getLevel(), model);
            if (ret1 != null)
                animParam1.SameTimeShow.Add(ret1);

            return animParam1;
        }

        public static Impact510_YinSymbolBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact510_YinSymbolBuff();
            }

            return instance;
        }
    }
    public class Impact510AnimParam : BaseBattleImpactAnimParam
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
