/*
 * Scales the ATK and maximum HP of the holder's demon minions by the percentages in data1 and
 * data2 of the config. A minion whose HP is scaled is also set to full HP at the new maximum. Each
 * living minion that is changed is snapshot for an Impact453AnimParam, together with the holder
 * and the config used for the hit effect.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神218   持有者上场时，使魔神皇冠兵装持有数量的魔神单卡的ATK和HP发生变化
    /// </summary>
    public class Impact453_AddDemonMinionAtkAndHp : ImpactFuncInterface
    {
        private static Impact453_AddDemonMinionAtkAndHp instance;

        public object Execute(AbstractBattleUnit target, ConfImpact confImpact, BattleLogicModel model)
        {
            if (target == null || target.Hp == 0 || target.isDead())
            {
                return null;
            }
            if(confImpact == null)
            {
                return null;
            }
            List<BattleMinion> listMinions = target.GetDemonMinionList();
            if(listMinions == null || listMinions.Count == 0)
            {
                return null;
            }
            int atkAdd = confImpact.data1;
            int hpAdd = confImpact.data2;
            // When both values are zero nothing would change, so no animation is produced.
            if (atkAdd == 0 && hpAdd == 0)
            {
                return null;
            }

            Impact453AnimParam animParam = new Impact453AnimParam()
            {
                t = BattleUnitSnapshot.Allocate(target),
                confImpact = confImpact,
                BattleMinionList = new List<BattleMinionSnapshot>()
            };
            for (int i = 0; i < listMinions.Count; i++)
            {
                BattleMinion battleMinion = listMinions[i];
                // Dead minions are left unchanged and are not added to the animation list.
                if(battleMinion.Hp == 0 || battleMinion.isDead())
                {
                    continue;
                }
                if (atkAdd != 0)
                {
                    // For example, ATK 200 with data1 50 gives 200*150/100 = 300, and data1 -20
                    // gives 160; results are truncated.
                    int currentAtk = (int)(battleMinion.Atk * (100+atkAdd) / 100f);
                    battleMinion.Atk = currentAtk;
                }
                if (hpAdd != 0)
                {
                    // This is based on maximum HP, so current HP becomes the new maximum: max
                    // 1000, current 400 and data2 20 give 1200 for both.
                    int currentHp = (int)(battleMinion.getMaxHp() * (100+hpAdd) / 100f);
                    battleMinion.setCurHp(currentHp);
                    battleMinion.setCurMaxHp(currentHp);
                }
                // The snapshot is taken after the changes, so the client shows the new ATK and HP.
                animParam.BattleMinionList.Add(BattleMinionSnapshot.Allocate(battleMinion));
            }

            return animParam;
        }

        public static Impact453_AddDemonMinionAtkAndHp getInstance()
        {
            if (instance == null)
            {
                instance = new Impact453_AddDemonMinionAtkAndHp();
            }
            return instance;
        }
    }
}
