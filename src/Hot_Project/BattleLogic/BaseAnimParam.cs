/*
 * Base class for the battle replay records, where each subclass holds the data one step of battle
 * playback needs. The constructor logs the concrete record type when battle logging is on. The
 * Set*List helpers turn grid items into flat integer positions and append them to a caller's list.
 * CalcIndex and GetPos convert between grid coordinates and those flat positions, with
 * BattleGridsModel.XLEN as the row width.
 */
using System.Collections.Generic;
using System.Text;

namespace Hot_Project.BattleLogic
{
    //战斗表演Param的基类
    //Param的数据尽量是简单数据，Param最好能提供一个轻量描述战斗过程的备忘录
    //比如参战单位基本会在战斗开始时候确定，以后不会发生变化，所以在Param中对每个AnimParam均存储BattleUnit的引用是没有必要的
    //又比如Param的数据最好全部是基础数据类型
    //用来描述战斗过程的AnimParam中的数据数量会随着战斗过程的录像产生而一直增加，
    //所以请大家一定要注意每个AnimParam的大小，避免使用重量级成员（复杂类，结构体）
    
    public abstract class BaseAnimParam
    {
        /// <summary>
        /// Runs for every subclass instance, so with ShowBattleLog on, each record created writes
        /// its runtime type name to the battle log.
        /// </summary>
        protected BaseAnimParam()
        {
            if (BattleModel.ShowBattleLog)
            {
                Loggers.battleLogger.debug("<color=#00ff00>" + GetType().Name + "</color>");
            }
        }
        /// <summary>
        /// Appends to targetList without clearing it, in the order of list; the coordinate log is
        /// written whether or not ShowBattleLog is set.
        /// </summary>
        public void SetList(List<BattleGridItem> list, List<int> targetList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < list.Count; i++)
            {
                sb.AppendLine("x:" + list[i].orderX + " y:" + list[i].orderY + BattleGridsModel.colorMap[list[i].type]);
                targetList.Add(CalcIndex(list[i].orderX, list[i].orderY));
            }

            Logger.Log("[List]" + sb.ToString());
        }

        public void SetPreList(List<BattleGridItem> list, List<int> preList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < list.Count; i++)
            {
                sb.AppendLine("x:" + list[i].orderX + " y:" + list[i].orderY + BattleGridsModel.colorMap[list[i].type]);
                preList.Add(CalcIndex(list[i].orderX, list[i].orderY));
            }

            Logger.Log("[PreList]" + sb.ToString());
        }

        public void SetLastList(List<BattleGridItem> list, List<int> lastList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < list.Count; i++)
            {
                sb.AppendLine("x:" + list[i].orderX + " y:" + list[i].orderY + " " +
                              BattleGridsModel.colorMap[list[i].type]);
                lastList.Add(CalcIndex(list[i].orderX, list[i].orderY));
            }

            Logger.Log("LastList]" + sb.ToString());
        }

        public static int CalcIndex(int x, int y)
        {
            return x + y * BattleGridsModel.XLEN;
        }

        /// <summary>
        /// Inverse of CalcIndex, with the row as the quotient and the column as the remainder: if
        /// XLEN were 7, index 23 would give x 2 and y 3.
        /// </summary>
        public static void GetPos(int index, out int x, out int y)
        {
            x = index % BattleGridsModel.XLEN;
            y = index / BattleGridsModel.XLEN;
        }
    }
}
