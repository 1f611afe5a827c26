/*
 * Replays a rearrangement of grid items recorded by battle logic. SetPreList and SetLastList turn
 * grid items into flat cell indexes and append them to the lists passed in. ExecuteAnim later maps
 * those indexes back to on-screen items. The lists are paired by position: the i-th pre cell goes
 * with the i-th last cell, so lastList needs at least as many entries as preList.
 * SpanItemNoRefresh runs for every pair before any SpanItemOnlyPos call, and the coroutine then
 * waits half a second.
 */
namespace Hot_Project
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Hot_Project.BattleLogic;
    using System.Text;

    public class CheckDie2AnimParam : AnimParamBase
    {
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // Every item is resolved before any move, so moving one pair cannot change which item
            // a later index resolves to.
            var spanItemList = new List<MatchItem>();
            var sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < preList.Count; i++)
            {
                int x = 0, y = 0;
                BaseAnimParam.GetPos(preList[i], out x, out y);
                var item = HotSingleton<SysModel>.Instance.getItem(x, y);
                spanItemList.Add(item);

                // The log text is built only when detail logging is on, which keeps string work
                // out of normal runs.
                if (HotLog.isPushDetailLog)
                    sb.AppendLine($"x:{x}, y:{y} " + BattleGridsModel.colorMap[item._Type]);
            }
            if (HotLog.isPushDetailLog)
                LogUtil.LogInfo("[NewPreList]" + sb.ToString());

            var spanByList = new List<MatchItem>();

            sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < lastList.Count; i++)
            {
                int x = 0, y = 0;
                BaseAnimParam.GetPos(lastList[i], out x, out y);
                var item = HotSingleton<SysModel>.Instance.getItem(x, y);
                spanByList.Add(item);
                if (HotLog.isPushDetailLog)
                    sb.AppendLine($"x:{x}, y:{y}" + " " + BattleGridsModel.colorMap[item._Type]);
            }
            if (HotLog.isPushDetailLog)
                LogUtil.LogInfo("[NewLastList]" + sb.ToString());

            for (int i = 0; i < spanItemList.Count; i++)
            {
                // Pairs items by index, which is why spanByList must be at least as long as
                // spanItemList.
                HotSingleton<SysModel>.Instance.SpanItemNoRefresh(spanItemList[i], spanByList[i]);
            }
            for (int i = 0; i < spanItemList.Count; i++)
            {
                HotSingleton<SysModel>.Instance.SpanItemOnlyPos(
                        spanItemList[i],
                        spanByList[i],
                        400);
            }
            yield return new WaitForSeconds(0.5f);
        }

        public void SetPreList(List<BattleGridItem> list, List<int> preList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < list.Count; i++)
            {
                sb.AppendLine(string.Format("x:{0} y:{1}", list[i].orderX, list[i].orderY) + BattleGridsModel.colorMap[list[i].type]);
                // Writes to the list passed in, which need not be this.preList, and appends
                // without clearing, so a second call adds duplicates.
                preList.Add(CalcIndex(list[i].orderX, list[i].orderY));
            }
            Hot_Project.BattleLogic.Logger.Log("[PreList]" + sb.ToString());
        }

        public void SetLastList(List<BattleGridItem> list, List<int> lastList)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            for (int i = 0; i < list.Count; i++)
            {
                sb.AppendLine(string.Format("x:{0} y:{1} ", list[i].orderX, list[i].orderY) + BattleGridsModel.colorMap[list[i].type]);
                // Same encoding as SetPreList; the order of the items in list sets the pairing
                // with the pre list.
                lastList.Add(CalcIndex(list[i].orderX, list[i].orderY));
            }
            Hot_Project.BattleLogic.Logger.Log("LastList]" + sb.ToString());
        }

        /// <summary>
        /// Row-major cell index. For example, if XLEN were 7, cell (2, 3) would give 2 + 3 * 7 =
        /// 23; ExecuteAnim decodes these indexes with BaseAnimParam.GetPos.
        /// </summary>
        public static int CalcIndex(int x, int y)
        {
            return x + y * BattleGridsModel.XLEN;
        }

        public List<int> preList = new List<int>();
        public List<int> lastList = new List<int>();
    }
}
