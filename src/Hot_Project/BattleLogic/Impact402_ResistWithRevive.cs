/*
 * Once per round, each unit on the model's revive-resist list holding resist buff 402 gets data1%
 * of its max power through ImpactSetPower. Impact402AnimParam awaits the grouped results, and does
 * nothing when none were produced.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact402_ResistWithRevive : ImpactFuncInterface
    {
        private static Impact402_ResistWithRevive instance;

        public object Execute(BattleLogicModel model)
        {
            List<AbstractBattleUnit> list = model.reviveResistHumanList;
            if (list == null || list.Count == 0)
            {
                return null;
            }
            Impact402AnimParam anim = new Impact402AnimParam();
            for (int i = 0; i < list.Count; i++)
            {
                AbstractBattleUnit target = list[i];
                BattleBuff buff = target.GetResistBuff(402);
                // canTakeEffectThisRound gates the buff. setPassedRound then stamps it with the
                // current round before the power is applied.
                if (buff != null && buff.canTakeEffectThisRound(model))
                {
                    buff.setPassedRound(model.roundTimes);
                    // Example: data1 = 20 and max power 1000 give 200. The product is computed in
                    // int before the division.
                    int addpower = (int)(buff.conf.data1 * target.getMaxPower() / 100.0f);
                    object impact545Param = ImpactSetPower.getInstance().Execute(target, addpower, model, buff.getConf());
                    if (impact545Param != null)
                    {
                        if (anim.sameTimeShow == null)
                        {
                            // Created only on the first result, so it stays null when no unit
                            // qualified.
                            anim.sameTimeShow = new AnimParam4SameTimeShow();
                        }
                        anim.sameTimeShow.Add(impact545Param);
                    }
                }
            }
            return anim;
        }

        public static Impact402_ResistWithRevive getInstance()
        {
            if (instance == null)
            {
                instance = new Impact402_ResistWithRevive();
            }
            return instance;
        }
    }

    public class Impact402AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;
        public override IEnumerator ExecuteAnim()
        {
            if (this.sameTimeShow == null)
            {
                yield break;
            }
            yield return this.sameTimeShow.ExecuteAnim();
        }
    }
}
