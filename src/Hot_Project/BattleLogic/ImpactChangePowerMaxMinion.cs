/*
 * Applies the max-power change carried by the caster's ChangePowerMaxMinion minion: that minion's
 * config data1 names an impact, which Impact235_ChangePowerMax runs with the caster as both source
 * and target. A missing model, minion, config or impact, or a dead caster, returns null. Otherwise
 * the result is an anim param whose SameTimeShow holds the change animation when one was produced.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class ImpactChangePowerMaxMinion : ImpactFuncInterface
    {
        private static ImpactChangePowerMaxMinion instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (model == null)
                return null;
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;
            var minionList = mine.GetMinionListBySpecialType(BattleMinionSpecialType.ChangePowerMaxMinion);
            if (minionList == null || minionList.Count <= 0)
                return null;
            // Only the first minion of that type is used.
            var minion = minionList[0];
            if (minion == null)
                return null;
            var conf = minion.config;
            if (conf == null)
                return null;
            var confImpact = ConfImpact.Get(conf.data1);
            if (confImpact == null)
                return null;
            ImpactChangePowerMaxMinionAnimParam ret = new ImpactChangePowerMaxMinionAnimParam()
            {
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            var changePowerMaxResult = Impact235_ChangePowerMax.getInstance().Execute(mine, mine, confImpact, model);
            if (changePowerMaxResult != null)
            {
                ret.SameTimeShow.Add(changePowerMaxResult);
            }

            return ret;
        }

        public static ImpactChangePowerMaxMinion getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactChangePowerMaxMinion();
            }

            return instance;
        }

        public ImpactChangePowerMaxMinion()
        {
        }
    }

    public class ImpactChangePowerMaxMinionAnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        /// <summary>
        /// Starts the grouped animation on the battle scene and returns at once, without waiting
        /// for it.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }

}
