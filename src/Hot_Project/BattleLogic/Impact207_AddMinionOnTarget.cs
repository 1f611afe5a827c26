/*
 * Adds data1 minions of the HotConfMinion in data2 to the target on behalf of the caster. Both
 * units must be non-null and alive, the impact must not be resisted, and the caster must be able
 * to summon. The result is an Impact207AnimParam with one entry per added minion, or null.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    //给目标添加随从
    public class Impact207_AddMinionOnTarget : ImpactFuncInterface
    {
        public static object Execute(int elementReflectBuff,int elementPCount, bool isProtect, AbstractBattleUnit caster, AbstractBattleUnit target, ConfImpact confImpact,
            BattleLogicModel model)
        {
            if (caster == null || target == null)
            {
                return null;
            }
            if (target.isLogicDead() || caster.isLogicDead())
            {
                return null;
            }
            if (IsResisted(elementReflectBuff, isProtect, elementPCount))
            {
                return null;
            }
            if (caster.isCanSummonMinion())
            {
                var count = confImpact.data1;
                Impact207AnimParam animParam = new Impact207AnimParam()
                {
                    ConfImpact = confImpact,
                    MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>()
                };
                // The config is looked up on every pass, and a missing config skips only that
                // minion. If none is added, an animation parameter with an empty list is still
                // returned.
                for (var i = 0; i<count; i++)
                {
                    var configMinion = HotConfMinion.Get(confImpact.data2);
                    if (configMinion != null)
                    {
                        var minion = new BattleMinion(configMinion, caster, target, model, 0, confImpact);
                        minion.ConfImpact207 = confImpact;
                        target.AddMinion(minion, caster, false, false);
                        // target.AddMinionAnimParam is read right after each AddMinion call, so
                        // each list entry holds the value that call left there.
                        animParam.MinionAnimParamList.Add(target.AddMinionAnimParam);
                    }
                }
                target.RefreshMinionList();//在小怪放完以后统一刷新序列
                // Both snapshots are taken after the minion list is refreshed, so they include the
                // new minions.
                animParam.t = BattleUnitSnapshot.Allocate(target);
                animParam.CastSnapShot = BattleUnitSnapshot.Allocate(caster);
                animParam.RefreshMinionListAnimParam = target.RefreshMinionListAnimParam;
                return animParam;
            }
            return null;
        }
    }
}
