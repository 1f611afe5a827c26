/*
 * Damages a unit for each type-139 buff on it whose data1 is 1. The base amount comes from the
 * buff's num entry for its level. When data2 is 101, that amount is raised by rate percent for
 * each enemy-side dragon gem on the grid, up to data3 gems. Each hurt is followed by
 * BattleUnitDead(true). Its hurt number, hurt animation and death animation are queued in order,
 * and the queues of all buffs play at once. The method returns null when no buff dealt damage.
 */
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact139_BanBuffDamage : ImpactFuncInterface
        {
            static Impact139_BanBuffDamage instance;
            public object Execute(BattleLogicModel model, AbstractBattleUnit t)
            {

                var buffs = t.getBuffWithType(139);
                AnimParam4SameTimeShow sameTime = null;
                for (var j = 0; j < buffs.Count; ++j)
                {
                    var buff = buffs[j];
                    var confImpact = buff.conf;
                    if (confImpact.data1 == 1)                   //只是吃到buff时下一次需要损失的生命值
                    {
                        var hurt = 0;
                        // A level with no positive num value is logged as a config error and the
                        // buff is skipped.
                        Utils.TryGetValue(confImpact.num, buff.getLevel() - 1, out hurt);
                        if (hurt > 0)
                        {
                            if (confImpact.data2 == 101)
                            {

                                var dragonGemNumber = 0;
                                for (int index = 0; index < model.getGridsModel().cellArr.Count; index++)
                                {
                                    var item = model.getGridsModel().cellArr[index];
                                    // Only gems whose owner is on the other side from t are
                                    // counted.
                                    if (item.isDragonGem() && item.getMiData().getFather().isMonster() != t.isMonster())
                                    {
                                        dragonGemNumber++;
                                    }

                                    // The cap is checked after each cell, so a data3 of 0 or less
                                    // ends the loop at once and ends up giving no bonus.
                                    if (dragonGemNumber >= confImpact.data3)
                                    {
                                        dragonGemNumber = confImpact.data3;
                                        break;
                                    }
                                }
                                if (dragonGemNumber > 0)
                                {
                                    var rate = 0;
                                    Utils.TryGetValue(confImpact.rate, buff.getLevel() - 1, out rate);
                                    rate = rate * dragonGemNumber;
                                    // For example, hurt 200, rate 10 and 3 gems give rate 30, so
                                    // 200 + 6000 / 100 = 260.
                                    hurt = hurt + (hurt * rate) / 100;
                                }
                            }
                        }
                        else
                        {
                            HotLog.Error("禁止增益的配置错误,sn:{0},data1:1,num:{1}", confImpact.sn, hurt);
                            continue;
                        }
                        // A negative rate can bring the boosted value to 0 or below; that case is
                        // logged and nothing is hurt.
                        if (hurt > 0)
                        {
                            var hurtParam = new HurtParam
                            {
                                damage = hurt,
                                isSpecialSkill = true,
                            };
                            t.Hurt(hurtParam);
                            // This is called after every hurt, before the next buff is handled.
                            t.BattleUnitDead(true);

                            if (sameTime == null)
                            {
                                sameTime = new AnimParam4SameTimeShow();
                            }
                            // The queue keeps the hurt number, the hurt animation and the death
                            // animation in that order for this buff.
                            var queueShow = new AnimParam4QueueShow();
                            var showHurt = new AnimParam4ShowHurt
                            {
                                target = BattleUnit4Attribute.Allocate(t),
                                confImpact = confImpact,
                                damage = hurtParam.damage,
                                realDamage = hurtParam.realDamage,
                                damageIcon = confImpact.buffIcon
                            };
                            queueShow.Add(showHurt);
                            queueShow.Add(t.MBattleUnitHurtAnimParam);
                            queueShow.Add(t.MBattleUnitDeadAnimParam);
                            sameTime.Add(queueShow);
                        }
                        else
                        {
                            HotLog.Error("禁止增益的配置错误,屠龙宝石进行增益后伤害为0了,sn:{0}" , confImpact.sn);
                        }
                    }
                }
                return sameTime;
            }



            public static Impact139_BanBuffDamage getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact139_BanBuffDamage();
                }
                return instance;
            }
        }
    }
}
