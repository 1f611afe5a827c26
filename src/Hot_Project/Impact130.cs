/*
 * Deals damage equal to data1 percent of the target's max HP, but only when the target is alive,
 * unprotected, not reflecting and at or above data2 percent HP. It adds the requested damage to
 * the caster's blood-loss task and calls Hurt, then reads back the real and animated amounts. When
 * animated damage is above 0, it also runs Impact102 on the target and attaches that result to its
 * own param.
 */
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact130 : ImpactFuncInterface
        {
            static Impact130 instance;

            public object Execute(int elementReflectBuff, int elementPCount,
                    bool isProtect, 
                    AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
            {
                // -1 in either element argument means none; any value above it, or protection,
                // cancels the impact.
                if (elementReflectBuff > -1 || elementPCount > -1 || isProtect)
                {
                    return null;
                }
                if (t.Hp <= 0)
                {
                    return null;
                }
                // The percentage is truncated, so Hp 599 of 1000 gives 59 and fails a data2 of 60.
                if ((int)((float)t.Hp / (float)t.getMaxHp() * 100f) < confImpact.data2)
                {
                    return null;
                }
                // Integer arithmetic: data1 30 on 1000 max HP gives 300, and 7 on 99 gives 693 /
                // 100 = 6.
                var damage = confImpact.data1 * (t.getMaxHp()) / 100;

                if(model.task_RecordLossblood.ContainsKey(mine.heroId))
                {
                    var param = model.task_RecordLossblood[mine.heroId];
                    param.Hp = param.Hp + damage;
                    // The task sums requested damage and fails once the sum exceeds taskHp;
                    // nothing here sets it back to success.
                    if(param.Hp>param.taskHp)
                    {
                        param.IsSuccess = false;
                    }
                    model.task_RecordLossblood[mine.heroId] = param;
                }

                var hurtParam = new HurtParam
                {
                    damage = damage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                t.Hurt(hurtParam);

                // These values are read from hurtParam after Hurt, which is where the amounts to
                // show come from.
                var realDamageToPlay = (int)hurtParam.realDamage;
                var animDamage = (int)hurtParam.playAnimDamage;

                var animParam = new Impact130AnimParam
                {
                    ConfImpact = confImpact,
                    Damage = animDamage,
                    PlayDamage = realDamageToPlay
                };
                if (animDamage > 0)
                {
                    // Impact102 runs with no element arguments, no protection, a null config and
                    // level 1.
                    var res = Impact102.getInstance().Execute(-1, -1, false, t, null, 1, model) as Impact102AnimParam;
                    if (res != null)
                    {
                        animParam.Impact102AnimParam = res;
                    }
                }
                animParam.t = BattleUnitSnapshot.Allocate(t);
                animParam.Mine = BattleUnitSnapshot.Allocate(mine);
                animParam.MBattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam;
                return animParam;
            }

            public static Impact130 getInstance () {
                if(instance == null)
                {
                    instance = new Impact130();
                }
                return instance;
            }
        }
    }
}
