/*
 * Decides whether a debuff about to land on a unit is blocked. Each friend of the target, in list
 * order, is checked for an impact 452 resist buff. Each buff found rolls its data1 chance through
 * BattleLogicUtils.isHit with the model's random source. The first success stops the search. One
 * overload returns an AnimParam4Resist and reports the result through isSuccess; the other returns
 * only a bool. Both use random draws in the same way: one per friend holding the buff, until one
 * succeeds.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神217   ？%的概率免疫负面效果
    /// </summary>
    public class Impact452_ResistDebuffWithPossibility
    {
        private static Impact452_ResistDebuffWithPossibility instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact,out bool isSuccess)
        {
            isSuccess = false;
            if (target.isDead() || target.Hp <= 0)
            {
                return null;
            }
            // Impacts that are not debuffs never roll, so no random draw is used for them.
            if (confImpact == null || !IsDebuff(confImpact))
            {
                return null;
            }
            List<AbstractBattleUnit> friendList = target.getFriends();
            if (friendList == null || friendList.Count <= 0)
                return null;
            for (int i = 0; i < friendList.Count; i++)
            {
                var hBuffs = friendList[i].GetResistBuff(452);
                if (hBuffs != null)
                {
                    var checkConfImpact = hBuffs.conf;
                    if (checkConfImpact == null)
                        continue;
                    // isSuccess is overwritten on each roll, so after all rolls fail it stays
                    // false.
                    isSuccess = BattleLogicUtils.isHit(model, checkConfImpact.data1,
						model.rand,BattleRandomType.ImpactRandomSuccess);
					if (isSuccess)
					{
						// Only the target's position is recorded; the resisted impact is not
						// passed to the client.
						var animParam = new AnimParam4Resist()
						{
							target = BattleUnitPos.Allocate(target),
						};

						return animParam;
					}
                }
            }
            return null;
        }

        /// <summary>
        /// Same checks and roll order as the overload above, but no animation is built, for callers
        /// that need only the outcome.
        /// </summary>
        public bool Execute(AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact)
        {
            if (target.isDead() || target.Hp <= 0)
            {
                return false;
            }
            if (confImpact == null || !IsDebuff(confImpact))
            {
                return false;
            }
            List<AbstractBattleUnit> friendList = target.getFriends();
            if (friendList == null || friendList.Count <= 0)
                return false;
            for (int i = 0; i < friendList.Count; i++)
            {
                var hBuffs = friendList[i].GetResistBuff(452);
                if (hBuffs != null)
                {
                    var confImpact452 = hBuffs.conf;
                    if (confImpact452 == null)
                        continue;
                    var isSuccess = BattleLogicUtils.isHit(model, confImpact452.data1, model.rand, BattleRandomType.ImpactRandomSuccess);
					if (isSuccess)
					{
						return true;
					}
                }
            }
            return false;
        }

        /// <summary>
        /// 是否是不良状态
        /// </summary>
        /// <param name="confImpact"></param>
        /// <returns></returns>
        private static bool IsDebuff(ConfImpact confImpact)
        {
            if ((confImpact.buffType == 2 || confImpact.buffType2 == 2)
                && (confImpact.buffGroup > 0)
                && (confImpact.hide == 0)
                && (confImpact.buffType != 0 && confImpact.buffType2 != 0))
            {
                return true;
            }
            return false;
        }

        public static Impact452_ResistDebuffWithPossibility getInstance()
        {
            if (instance == null)
            {
                instance = new Impact452_ResistDebuffWithPossibility();
            }
            return instance;
        }
    }
}
