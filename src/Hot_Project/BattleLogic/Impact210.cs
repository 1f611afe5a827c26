/*
 * Gives a target unit power or recovery by the amount in data1, as selected by data3, and wraps
 * the result in a same-time show for playback. A dead target returns null, and any data3 other
 * than 0 or 1 returns an empty parameter.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 给小怪回能/加怒
    /// </summary>
    public class Impact210 : ImpactFuncInterface
    {
        /// <summary>
        /// data1是值
        /// data3是回能（0）还是加怒（1）
        /// </summary>
        /// <param name="t"></param>
        /// <param name="confImpact"></param>
        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            if (t.isLogicDead())
            {
                return null;
            }

            Impact210AnimParam param = new Impact210AnimParam();

            switch (confImpact.data3)
            {
                case 0://回能
                    {
                        // A null result from the power call is skipped, so the returned parameter
                        // may hold nothing.
                        var sameTimeShowParam = ImpactSetPower.getInstance().Execute(t, confImpact.data1, model);
                        if (sameTimeShowParam != null)
                        {
                            param.sameTimeShow.Add(sameTimeShowParam);
                        }
                        break;
                    }
                case 1://加怒
                    {
                        var sameTimeShowParam = ImpactRecover.getInstance().Execute(t, confImpact.data1, confImpact, false, false);
                        if (sameTimeShowParam != null)
                        {
                            param.sameTimeShow.Add(sameTimeShowParam);
                        }
                        break;
                    }
            }

            return param;

        }

        private static Impact210 instance;

        public static Impact210 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact210();
            }
            return instance;
        }
    }

    /// <summary>
    /// Plays every collected result as one same-time show.
    /// </summary>
    public class Impact210AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
