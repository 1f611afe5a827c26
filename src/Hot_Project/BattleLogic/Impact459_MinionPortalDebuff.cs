/*
 * Runs when a minion is added to a unit carrying the impact 459 buff. It gives a copy of that
 * minion to a random friend of the buff's starter and spends one use of the buff. Demon minions
 * and copies already moved by this impact are never moved, so a copy cannot move again. After the
 * move, each alive unit on either side that holds an impact 460 resist buff gains power. isSuccess
 * tells the caller that the copy was placed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 魔神226    召唤出现在场上的魔神单卡士兵，转移到其他目标身上（该方身上）
    /// </summary>
    public class Impact459_MinionPortalDebuff : ImpactFuncInterface
    {
        private static Impact459_MinionPortalDebuff instance;

        public object Execute(BattleMinion addMinion,AbstractBattleUnit mine, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            if (mine.isDead() || mine.Hp <= 0)
            {
                return null;
            }
            if(addMinion == null || addMinion.IsDemon || addMinion.IsTransferByImpact459)
            {
                return null;
            }
            var hBuffs = mine.getBuffWithType((int)ImpactType.Impact459_MinionPortalDebuff, 0, false);
            if (hBuffs == null)
                return null;
			// leftCountNum counts the uses left; with none left, nothing moves.
			if (hBuffs.leftCountNum <= 0)
				return null;
            ConfImpact confImpact = hBuffs.getConf();
            if (confImpact == null)
                return null;
            AbstractBattleUnit ownner = hBuffs.startHuman;
            if (ownner == null)
                return null;
            //if 魔神存在，则不会触发， 但是必须是玩家持有459，才有此逻辑，所以此处防止玩家持有人疏漏
            if (ownner.isMonster() && mine.isMonster())
                return null;
            //从持有者的友方目标中随机一个目标
			var friends = ownner.getFriends();
			if (friends == null || friends.Count == 0) return null;
            // One random draw picks an index into the starter's friends. If the picked unit is
            // dead, the call ends without drawing again.
            int ramdom = model.rand.nextInt(model, friends.Count, BattleRandomType.RANDOM_One_Enemy);
            AbstractBattleUnit target = friends[ramdom];
            //下一个单位必须存活
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;

            //此处开始修改逻辑运行
            Impact459AnimParam animParam = new Impact459AnimParam();

            // For example, leftCountNum 1 becomes 0. The buff is then removed by its sn, and a
            // buff list animation for mine is added at the end.
            bool isClearImpact459Buff = false;
            int passiveLmitTotalNum = hBuffs.leftCountNum;
            passiveLmitTotalNum--;
            hBuffs.leftCountNum = passiveLmitTotalNum;
            if(passiveLmitTotalNum == 0)
            {
                isClearImpact459Buff = true;
                mine.clearBuffWithImpactSnSafety(confImpact.sn);
            }
            // The copy is built from the added minion's config, with the buff starter and the
            // chosen target passed in. It is flagged so this impact skips it later.
            BattleMinion transferMinion = new BattleMinion(addMinion.config, hBuffs.startHuman, target, model, 0);
            transferMinion.IsTransferByImpact459 = true;
            //目标添加士兵，为什么使用这个AddMinion而不是CharacterLogic提供的方法呢，因为这不方便播放动画
            target.AddMinion(transferMinion);
            target.RefreshMinionList();

            // The list from getAliveFriend is extended in place with the opponents, so both sides
            // are checked.
            List<AbstractBattleUnit> allTargets = model.getAliveFriend(mine);
            allTargets.AddRange(model.getAliveOpponent(mine));
            for (int i = 0; i < allTargets.Count; i++)
            {
                var xbuff = allTargets[i].GetResistBuffWithType((int)ImpactType.Impact460_AddPowerWhenMinionTransfer);
                if (xbuff != null)
                {
                    var conf460 = xbuff.getConf();
                    if (conf460 == null)
                        continue;
                    // For example, data1 10 with maximum power 300 gives 30.
                    int value = (int)(conf460.data1 *  allTargets[i].getMaxPower() / 100f);
                    var currentValue = ImpactSetPower.getInstance().Execute(allTargets[i], (int)value, model, conf460);
                    if (currentValue != null)
                    {
                        animParam.sameTimeShow.Add(currentValue);
                    }
                }
            }
            
            isSuccess = true;
            AnimParam4AddMinion animParam4AddMinion = new AnimParam4AddMinion();
            // This picks up the animation parameters that the target stored during the AddMinion
            // and RefreshMinionList calls above.
            animParam4AddMinion.MinionAnimParamList.Add(target.AddMinionAnimParam);
            animParam4AddMinion.t = BattleUnitSnapshot.Allocate(target);
            animParam4AddMinion.RefreshMinionListAnimParam = target.RefreshMinionListAnimParam;
            animParam.sameTimeShow.Add(animParam4AddMinion);
            if (isClearImpact459Buff)
            {
                AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
                animParam4Buffs.Allocate(mine, true);
                animParam.sameTimeShow.Add(animParam4Buffs);
            }
            // t records mine, the unit whose buff fired.
            animParam.t = BattleUnitSnapshot.Allocate(mine);
            return animParam;
        }


        public static Impact459_MinionPortalDebuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact459_MinionPortalDebuff();
            }
            return instance;
        }
    }
}
