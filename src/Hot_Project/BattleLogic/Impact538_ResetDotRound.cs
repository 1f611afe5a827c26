/*
 * Resets the round counter of every damage-over-time buff on a living unit. For each reset buff, a
 * new buff-display snapshot of the unit is added to the returned group, so the display steps
 * through the resets in order. Returns null when the unit has no such buffs.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 增益法阵，重置所有dot类增益回合数
    /// </summary>
    public class Impact538_ResetDotRound : ImpactFuncInterface
    {
        private static Impact538_ResetDotRound instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null || target.isDead() || target.Hp <= 0)
                return null;
        
            if (model == null)
                return null;

            var dotBuffs = target.getDotBuff();
            if (dotBuffs == null || dotBuffs.Count <= 0)
                return null;

            Impact538AnimParam animParam = new Impact538AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = dotBuffs.Count; i < n; i++)
            {
                dotBuffs[i].resetRound();

                // The snapshot is taken right after this buff's reset, so earlier snapshots in the
                // group do not show later resets.
                AnimParam4Buffs buffsAnimParam = new AnimParam4Buffs();
                buffsAnimParam.Allocate(target, true, false);
                animParam.SameTimeShow.Add(buffsAnimParam);
            }

            return animParam;
        }

        public static Impact538_ResetDotRound getInstance()
        {
            if (instance == null)
                instance = new Impact538_ResetDotRound();
            return instance;
        }
    }

    public class Impact538AnimParam : BaseBattleImpactAnimParam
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
