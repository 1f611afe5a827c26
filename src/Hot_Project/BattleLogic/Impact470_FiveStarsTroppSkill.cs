/*
 * Performs a chance-based removal on unit t for caster mine: depending on data1, it removes t's
 * last friendly minion or one random clearable buff from t's type-1 buff list. Nothing changes and
 * null is returned when an input or config is missing, level is out of range, the chance roll
 * fails or there is nothing to remove. On success it may log the event and returns an
 * Impact470AnimParam holding the config, the removal animation and a snapshot of t taken after the
 * change.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact470_FiveStarsTroppSkill : ImpactFuncInterface
    {
        private static Impact470_FiveStarsTroppSkill instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model, int impactSn, int level)
        {
            if (mine == null || t == null)
            {
                return null;
            }
            ConfImpact confImpact = ConfImpact.Get(impactSn);
            if (confImpact == null)
            {
                return null;
            }
            // level indexes rate directly, so it is zero-based here, and values outside rate are
            // rejected before the roll.
            if (level < 0 || level >= confImpact.rate.Length)
            {
                return null;
            }
            if (!BattleLogicUtils.isSuccess(model, confImpact.rate[level], model.rand, BattleRandomType.ImpactRandomSuccess, confImpact.sn))
            {
                return null;
            }
            Impact470AnimParam mBattleImpact470AnimParam = new Impact470AnimParam();
            mBattleImpact470AnimParam.ConfImpact = confImpact;
            NewRemoveSingleType data1 = (NewRemoveSingleType)confImpact.data1;
            // Any other data1 value matches no case, so nothing is removed, but the log and the
            // returned param are still produced.
            switch (data1)
            {
                case NewRemoveSingleType.RemoveFriendMinion:
                    if (t.getFriendMinionList().Count != 0)
                    {
                        t.ClearLastMinion();
                        mBattleImpact470AnimParam.MClearLastMinionAnimParam = t.MClearLastMinionAnimParam;
                    }
                    else
                    {
                        return null;
                    }
                    break;
                case NewRemoveSingleType.RemoveBuff:
                {
                    List<BattleBuff> buffsType1List = t.getBuffsType1List();
                    List<int> list = new List<int>();
                    // This collects positions, not buffs, of entries not protected from clearing,
                    // such as those marked by Impact479. Example: four buffs with index 1
                    // protected give {0, 2, 3}, and a draw of 2 clears buffIndex 3.
                    for (int i = 0; i < buffsType1List.Count; i++)
                    {
                        if (!buffsType1List[i].IsProtectFromClear)
                        {
                            list.Add(i);
                        }
                    }
                    if (list.Count > 0)
                    {
                        // The draw from model.rand happens only after the success roll passes and
                        // only when candidates exist.
                        int index = model.rand.nextInt(model, list.Count, BattleRandomType.RANDOM_CLEAR_BUFF, t.getConfId(), confImpact.sn);
                        int buffIndex = list[index];
                        t.clearBuffIndex(buffIndex);
                        mBattleImpact470AnimParam.clearBuffAnimParam = new AnimParam4Buffs();
                        mBattleImpact470AnimParam.clearBuffAnimParam.Allocate(t, true);
                    }
                    else
                    {
                        return null;
                    }
                    break;
                }
            }
            if (model.pushLog)
            {
                // Log entry type 30 holds the caster's id, position and side (1 for monster, 2
                // otherwise), the impact sn, and the target's id and position.
                model.detailLogs.Add(new BattleServerDetailLog(30, new int[6]
                {
                    mine.getConfId(),
                    mine.getPosition(),
                    mine.isMonster() ? 1 : 2,
                    impactSn,
                    t.getConfId(),
                    t.getPosition()
                }));
            }
            mBattleImpact470AnimParam.t = BattleUnitSnapshot.Allocate(t);
            return mBattleImpact470AnimParam;
        }

        public static Impact470_FiveStarsTroppSkill getInstance()
        {
            if (instance == null)
            {
                instance = new Impact470_FiveStarsTroppSkill();
            }
            return instance;
        }
    }
}
