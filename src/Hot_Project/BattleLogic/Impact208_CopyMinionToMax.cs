/*
 * Fills a target's minion slots up to three by copying one randomly chosen existing minion, of
 * friend or demon type. It returns an Impact208AnimParam listing every added copy, or null when
 * the target is dead, has no minions of that kind, or is already full.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    //复制己方随从，补满随从槽
    public class Impact208_CopyMinionToMax : ImpactFuncInterface
    {
        public object Execute(AbstractBattleUnit caster, AbstractBattleUnit target, 
            ConfImpact confImpact, int level, BattleLogicModel model)
        {
            if (target.isLogicDead())
            {
                return null;
            }
            List<BattleMinion> targetMinions;
            // data1 0 copies friend minions; any other value copies demon minions.
            if (confImpact.data1 == 0)
            {
                targetMinions = target.getFriendMinionList();
            }
            else
            {
                targetMinions = target.GetDemonMinionList();
            }
            if (targetMinions.Count <= 0)
            {
                return null;
            }
            // The slot limit is three, so the number of copies is 3 minus the current count; for
            // example, one minion yields two copies.
            var minionNum = targetMinions.Count;
            if (minionNum == 0 || minionNum == 3)//随从身上没人或者随从身上有三个人
            {
                return null;
            }
            var need = 3 - minionNum;//需要补几个
            //随从身上有可挑选的对象
            var random = model.rand.nextInt(model, targetMinions.Count, BattleRandomType.RANDOM_FRIEND_MINION_TO_COPY, target.getConfId(), target.isMonster(), target.getPosition(), targetMinions.Count);
            var select = targetMinions[random];
            Impact208AnimParam animParam = new Impact208AnimParam()
            {
                ConfImpact = confImpact,
                MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>(),
            };
            bool isCopy = false;
            if (select != null)
            {
                for (var i = 0; i < need; i++)
                {
                    var minion = new BattleMinion(select.config, select.getFather(), select.getGodFather(),model);
                    // No caster is passed to AddMinion for the copies.
                    target.AddMinion(minion,null,false,false);
                    isCopy = true;
                    animParam.MinionAnimParamList.Add(target.AddMinionAnimParam);
                }
            }

            // isCopy is false only when the selected entry is null, since need is always between 1
            // and 2 at this point.
            if (isCopy)
            {
                target.RefreshMinionList();
                animParam.CastSnapShot = BattleUnitSnapshot.Allocate(caster);
                animParam.t = BattleUnitSnapshot.Allocate(target);
                animParam.RefreshMinionListAnimParam = target.RefreshMinionListAnimParam;
                return animParam;
            }

            return null;
        }

        private static Impact208_CopyMinionToMax instance;

        public static Impact208_CopyMinionToMax getInstance()
        {
            if (instance == null)
            {
                instance = new Impact208_CopyMinionToMax();
            }
            return instance;
        }
    }
}
