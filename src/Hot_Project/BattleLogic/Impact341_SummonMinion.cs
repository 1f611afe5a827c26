/*
 * Summons a minion from the minion table onto one randomly chosen living ally that has no minion
 * with the data2 conf id yet. Execute builds the candidate list and picks one through the model's
 * random source. It then reports that the ally cannot summon, shows a resist when LogicFun
 * refuses, or adds the minion and returns its add and list-refresh animations.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 召唤饰品
    /// </summary>
    public class Impact341_SummonMinion : ImpactFuncInterface
    {
        private static Impact341_SummonMinion instance;

        /// <summary>
        /// Returns false and leaves the unit untouched in three cases: the unit is dead or at 0 HP,
        /// data1 has no entry in the minion table (logged), or a demon minion meets a unit that
        /// resists demons.
        /// </summary>
        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (t.isDead() || t.Hp == 0)
            {
                return false;
            }
            int sn = confImpact.data1;
            HotConfMinion confMinion = HotConfMinion.Get(sn);
            if (confMinion == null)
            {
                HotLog.Error("傀儡表中不存在sn:{0}", sn);
                return false;
            }
            // The owner is the caster, or the caster's godfather when the caster is itself a
            // minion, so a minion casting this does not become an owner.
            BattleMinion battleMinion = new BattleMinion(confMinion, mine.isMinion() ? mine.getGodFather() : mine, t, model);
            // The minion is built before the resist check so its IsDemon flag can be read. A
            // refused minion is never added.
            if (battleMinion.IsDemon && BattleLogicUtils.isResistDemonMinion(t))
            {
                return false;
            }
            t.AddMinion(battleMinion);
            return true;
        }

        /// <summary>
        /// 召唤饰品期间
        /// data1:召唤随从sn
        /// data2:召唤随从傀儡格id
        /// </summary>
        /// <param name="confImpact"></param>
        /// <param name="level"></param>
        /// <param name="mine"></param>
        /// <param name="model"></param>
        public object Execute(ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            Impact341AnimParam animParam = new Impact341AnimParam()
            {
                ConfImpact = confImpact
            };
            // No living allies returns null before any animation is built.
            List<AbstractBattleUnit> friends = model.getAliveFriend(mine);
            if (friends == null || friends.Count <= 0)
            {
                return null;
            }
            List<AbstractBattleUnit> unSummonFriend = new List<AbstractBattleUnit>();
            bool b = false;
            for (int i = 0; i < friends.Count; i++)
            {
                // b is reset for each ally and becomes true when any of its minions has a conf id
                // equal to data2. Example: with data2 7, an ally with minions 7 and 9 is excluded.
                b = false;
                List<BattleMinion> minionList = friends[i].getMinionList();
                for (int j = 0; j < minionList.Count; j++)
                {
                    if (minionList[j].getConfId() == confImpact.data2)
                    {
                        b = true;
                    }
                }
                if (!b)
                {
                    unSummonFriend.Add(friends[i]);
                }
            }
            if (unSummonFriend.Count == 0)
            {
                return null;
            }
            int count = unSummonFriend.Count;
            // count is at least 1 here, because an empty candidate list has already returned.
            int index = model.rand.nextInt(model, count, BattleRandomType.SELECT_FRIENDS, -1, count, false);
            AbstractBattleUnit abstractBattleUnit = unSummonFriend[index];
            // An ally that cannot summon returns a param flagged CantSummonMinion with no minion
            // added, and no other ally is tried.
            if (!abstractBattleUnit.isCanSummonMinion())
            {
                animParam.CantSummonMinion = true;
                animParam.t = BattleUnitSnapshot.Allocate(abstractBattleUnit);
                return animParam;
            }
            // A refusal from LogicFun is shown as a resist on the chosen ally.
            if (!LogicFun(abstractBattleUnit, confImpact, mine, model))
            {
                return new AnimParam4Resist()
                {
                    target = BattleUnitPos.Allocate(abstractBattleUnit)
                };
            }
            if (animParam.MinionAnimParamList == null)
            {
                animParam.MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();
            }
            // AddMinionAnimParam is read after LogicFun's AddMinion, and the minion list is
            // refreshed before its animation param is taken.
            animParam.MinionAnimParamList.Add(abstractBattleUnit.AddMinionAnimParam);

            abstractBattleUnit.RefreshMinionList();
            animParam.RefreshMinionListAnimParam = abstractBattleUnit.RefreshMinionListAnimParam;

            animParam.t = BattleUnitSnapshot.Allocate(abstractBattleUnit);
            return animParam;
        }
        public static Impact341_SummonMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact341_SummonMinion();
            }
            return instance;
        }
    }
}
