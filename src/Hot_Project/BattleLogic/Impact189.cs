/*
 * Logic for impact 189. It raises the current and max HP of each living friend minion by data2
 * percent and snapshots each changed minion for the animation. After each raise it checks a
 * breakthrough task that succeeds the first time a minion's HP reaches a configured amount.
 */
using System.Collections.Generic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact189 : ImpactFuncInterface
    {
        private static Impact189 instance;

        public static Impact189 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact189();
            }
            return instance;
        }
        public object Execute(AbstractBattleUnit Mine, AbstractBattleUnit friends, ConfImpact confImpact, BattleLogicModel model)
        {
            Impact189AnimParam animParam = new Impact189AnimParam()
            {
                BattleMinionIds = new List<BattleMinionSnapshot>()
            };
            List<BattleMinion> ls = new List<BattleMinion>();
            List<BattleMinion> oldList = friends.getFriendMinionList();
            // Dead minions are filtered out first, so only living ones are raised or checked for
            // the task.
            for (int i = 0; i < oldList.Count; i++)
            {
                BattleMinion battleMinion = oldList[i];
                if (!battleMinion.isDead())
                {
                    ls.Add(battleMinion);
                }
            }
            float percent = confImpact.data2 * 0.01f;
            for (int j = 0; j < ls.Count; j++)
            {
                BattleMinion battleMinion = ls[j];
                int currentHp = battleMinion.Hp;
                int curMaxHp = battleMinion.getMaxHp();
                // Both values are scaled by 1 + data2/100 and truncated. With data2 50, Hp 120 and
                // max 200, they become 180 and 300. A negative data2 lowers them.
                battleMinion.setCurHp((int)(currentHp * (1 + percent)));
                battleMinion.setCurMaxHp((int)(curMaxHp * (1 + percent)));
                animParam.BattleMinionIds.Add(BattleMinionSnapshot.Allocate(battleMinion));

                // Called after the raise, so the task sees the new HP.
                BreakthroughMission(model, Mine, battleMinion);
            }

            return animParam;
        }

        public void BreakthroughMission(BattleLogicModel model, AbstractBattleUnit Mine, BattleMinion minion)
        {
            // Only battle type 1 tracks this task. Entries are keyed by Mine's config id.
            if (model.getBattleType() == 1)
            {
                if (model.task_MinionRecoverHp.ContainsKey(Mine.getConfId()))
                {
                    var param = model.task_MinionRecoverHp[Mine.getConfId()];
                    // Succeeds once. After IsSuccess is set, later minions do not add to
                    // FinishTimes.
                    if (!param.IsSuccess && minion.Hp >= param.NeedHp)
                    {
                        param.FinishTimes++;
                        param.IsSuccess = true;
                        // Writing the entry back keeps the change even when the stored value is a
                        // value type.
                        model.task_MinionRecoverHp[Mine.getConfId()] = param;
                    }
                }
            }
        }
    }
}
