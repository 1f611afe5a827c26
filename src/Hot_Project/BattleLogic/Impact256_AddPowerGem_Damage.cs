/*
 * When dragon slayer gems are matched, grants power to the living units of one side that hold the
 * 256 effect. type picks the side: Friend uses living heroes, Enemy uses living enemies, and
 * anything else returns null. Each holder's typed buffs plus its resist buff are summed into a
 * percent and a flat amount, then multiplied by the number of matched gems. Normally only the
 * holder gains. If any of its buffs has data1 equal to 1, the whole side gains the holder's amount
 * instead. All power changes go into one group for simultaneous playback.
 */
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 增加能量,消除屠龙宝石之后,己方给予我方英雄增加能量
    /// </summary>
    public class Impact256_AddPowerGem_Damage : ImpactFuncInterface
    {
        private static Impact256_AddPowerGem_Damage instance;
        public object Execute(BattleLogicModel model, List<BattleGridItem> matchItemList, DragonSlayerGemType type)
        {
            if (matchItemList == null || matchItemList.Count == 0)
            {
                return null;
            }

            List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
            if (type == DragonSlayerGemType.None)
            {
                return null;
            }
            else if (type == DragonSlayerGemType.Friend)
            {
                list = model.getAliveHerosHuman();
            }
            else if (type == DragonSlayerGemType.Enemy)
            {
                list = model.getAliveEnemiesHuman();
            }
            else
            {
                return null;
            }

            AnimParam4SameTimeShow animInfo = new AnimParam4SameTimeShow();
            for (int i = 0; i < list.Count; i++)
            {
                AbstractBattleUnit each = list[i];
                List<BattleBuff> buffList = each.getBuffWithType((int)ImpactType.Impact256_AddPowerGem_Damage);
                BattleBuff resist = each.GetResistBuff((int)ImpactType.Impact256_AddPowerGem_Damage);
                // A missing list is replaced so the resist buff can still be added below.
                if (buffList == null)
                {
                    buffList = new List<BattleBuff>();
                }
                // The resist buff is counted alongside the typed buffs, so a unit holding only a
                // resist buff still qualifies.
                if (resist != null)
                {
                    buffList.Add(resist);
                }
                if (buffList.Count == 0)
                {
                    continue;
                }
                int rate = 0;  //百分比
                int num = 0; //固定数量
                bool isSameTimeShow = false;
                for (int j = 0; j < buffList.Count; j++)
                {
                    BattleBuff buff = buffList[j];
                    int tempRate;
                    // Each buff reads rate and num at its own level - 1, so buffs of different
                    // levels contribute different amounts.
                    Utils.TryGetValue(buff.getConf().rate, buff.getLevel() - 1, out tempRate);
                    rate = rate + tempRate;
                    int tempNum;
                    Utils.TryGetValue(buff.getConf().num, buff.getLevel() - 1, out tempNum);
                    num = num + tempNum;
                    if (buff.getConf().data1 == 1)
                    {
                        isSameTimeShow = true;
                    }
                }
                // A holder whose totals are both zero is skipped with an error log.
                if (rate == 0 && num == 0)
                {
                    HotLog.Error("策划查看下256的配置,出现了rate和num计算完成0的情况");
                    continue;
                }
                // Example: max power 1000, rate 5, num 10 and three gems give (1000*5/100 + 10)*3
                // = 180. Integer division truncates the percent part before the flat amount is
                // added.
                int powerAdd = (each.getMaxPower() * rate / 100 + num) * matchItemList.Count;

                // In this mode the animation group is cleared and refilled for the whole side.
                // When several holders qualify, the group shows the last one processed, and every
                // unit on the side gets power once per such holder.
                if (isSameTimeShow)
                {
                    animInfo.Clear();
                    for (int index = 0; index < list.Count; index++)
                    {
                        // The amount actually applied comes from getAddPower for each unit. A
                        // negative result is flagged as a power reduction for the animation.
                        int realPowerAdd = BattleLogicUtils.getAddPower(list[index], powerAdd, model);
                        HotLog.Info("#能量# 给{0}位置英雄增加蓝量{1}", list[index].getPosition(), realPowerAdd);
                        list[index].AddPower(realPowerAdd);

                        animInfo.Add(new AnimParam4PowerRefresh
                        {
                            target = BattleUnitSnapshot.Allocate(list[index]),
                            powerAdd = realPowerAdd,
                            isNeedReducePower = realPowerAdd < 0,
                        });
                    }
                }
                else
                {
                    int realPowerAdd = BattleLogicUtils.getAddPower(each, powerAdd, model);
                    HotLog.Info("#能量# 给{0}位置英雄增加蓝量{1}", each.getPosition(), realPowerAdd);
                    each.AddPower(realPowerAdd);

                    animInfo.Add(new AnimParam4PowerRefresh
                    {
                        target = BattleUnitSnapshot.Allocate(each),
                        powerAdd = realPowerAdd,
                        isNeedReducePower = realPowerAdd < 0,
                    });
                }
            }
            return animInfo;
        }

        public static Impact256_AddPowerGem_Damage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact256_AddPowerGem_Damage();
            }
            return instance;
        }
    }
}
