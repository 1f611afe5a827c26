/*
 * Checks a unit for a debuff-resistance buff and, when that buff is set up to heal, heals the unit
 * by a fixed amount, then replays the heal on the battle view. The logic returns whether
 * resistance exists and hands back a separate animation parameter, which is null when no heal
 * happened.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class ImpactDeBuffAgainst : ImpactFuncInterface
    {
        private static ImpactDeBuffAgainst instance;

        /// <summary>
        /// Only the first DEBUFF_AGAINST buff in the list is examined. It heals when its data1 is 1
        /// and the unit is alive and able to recover: with data2 = 50, the unit recovers 50 as a
        /// skill heal. The result is true whenever such a buff exists, even if no heal was made.
        /// </summary>
        public bool Execute(AbstractBattleUnit target, out object animParam)
        {
            var isExisted = false;
            ImpactDeBuffAgainstAnimParam d = null;
            var buffs = target.getBuffs();
            for (var i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.getType() == (int)ImpactType.DEBUFF_AGAINST)
                {
                    //存在debuff抵抗
                    isExisted = true;
                    if (buff.conf.data1 == 1 && target.Hp > 0 && target.isCanRecoverHp())
                    {
                        var recover = buff.conf.data2;
                        target.Recover(recover, RecoverType.RecoverSkill);
                        var recoverDataAnimParam = new RecoverDataAnimParam()
                        {
                            recover = recover,
                            confImpact = buff.getConf(),
                            BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam,
                            target = BattleUnitSnapshot.Allocate(target), //目标的血量变化数据
                        };
                        d = new ImpactDeBuffAgainstAnimParam()
                        {
                            recoverDataAnimParam = recoverDataAnimParam,
                        };
                    }
                    break;
                }
            }

            animParam = d;
            return isExisted;
        }

        /// <summary>
        /// Creates the shared instance on the first call and reuses it afterwards.
        /// </summary>
        public static ImpactDeBuffAgainst getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactDeBuffAgainst();
            }

            return instance;
        }
    }

    //debuff抵抗回血动画
    public class ImpactDeBuffAgainstAnimParam : AnimParamBase
    {
        public RecoverDataAnimParam recoverDataAnimParam;

        /// <summary>
        /// Syncs the target's view from the snapshot and pops the real recovered amount only while
        /// the view's Hp is above zero. It then starts the recover animation as its own coroutine
        /// without waiting for it.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (recoverDataAnimParam == null)
            {
                yield break;
            }

            var param = recoverDataAnimParam;
            //回血
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.target);
            if (target != null)
            {
                var conf = param.confImpact;
                target.SyncWithLogic(param.target);
                if (param.BattleUnitRecoverAnimParam != null)
                {
                    if (target.getHp() > 0)
                    {
                        //冒治疗数字
                        var value = param.BattleUnitRecoverAnimParam.RealRecover;
                        target.GetUI().skillRecover(value, conf.delayTime, null, conf.buffIcon);
                    }

                    //回血动画
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param
                        .BattleUnitRecoverAnimParam.ExecuteAnim());
                }
            }
        }
    }
}
