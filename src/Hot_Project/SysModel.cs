/*
 * Holds the state of a 7-by-5 match-three board and turns taps into moves on it. A tap is queued
 * through the battle manager. It either selects a gem, swaps it with a selected orthogonal
 * neighbour, or clears a special gem directly. A swap is first checked with RulerChecker, which
 * can also promote the landing cell to a special level. Valid moves are sent to the render bridge
 * and the Calculate4 resolver. Invalid ones are animated back after a short delay. isMoving and
 * Match3Manager.isLocked act as the shared gate that stops new taps while a move or its rollback
 * is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    public class SysModel : HotSingleton<SysModel>
    {
        /// <summary>
        /// Proxy captured once when the model is built; saveItem forwards every stored cell to it.
        /// </summary>
        public SysModelHotProxy hotProxy = Singleton<SysModelHotProxy>.Instance;

        public int RectWH = 88;

        /// <summary>
        /// XLEN and YLEN are the board's column and row counts. They bound getItem and set the row
        /// stride of cellList.
        /// </summary>
        public int XLEN = 7;

        public int YLEN = 5;

        public MatchItem lastSelItem = null;

        /// <summary>
        /// Scratch slot used by SpanItem to keep item1's type after item1.change has overwritten
        /// it.
        /// </summary>
        private int lastSelType = 0;

        private MatchItem checkItem = null;

        private int checkX = 0;

        private int checkY = 0;

        /// <summary>
        /// Grid storage in row-major order, indexed x + y * XLEN.
        /// </summary>
        public List<MatchItem> cellList = null;

        /// <summary>
        /// Registration list filled by AddItem, kept apart from the indexed grid in cellList.
        /// </summary>
        public List<MatchItem> cellArr = new List<MatchItem>();

        /// <summary>
        /// True while a swap, rollback or direct clear is in progress; DoCheckOperate ignores taps
        /// while it is set.
        /// </summary>
        public bool isMoving = false;

        /// <summary>
        /// Static, so the combo count and its best value are shared by every instance until
        /// OnDestroy resets them.
        /// </summary>
        private static int _comboNum = 0;

        public static int HighestCombo = 0;

        private int _curLv = 1;

        public List<BattleStep> StepList = new List<BattleStep>();

        public static int ComboNum
        {
            get { return _comboNum; }
            // The setter only raises HighestCombo and never lowers it; resetting ComboNum to 0
            // leaves the best value intact.
            set
            {
                _comboNum = value;
                if (_comboNum > HighestCombo)
                {
                    HighestCombo = _comboNum;
                }
            }
        }

        /// <summary>
        /// Match groups built by RulerChecker for each side of the last swap, later handed to
        /// checkCell2. They point at the reused listCol1 and listCol2 buffers, not at copies.
        /// </summary>
        public List<MatchItem> NeiObj1 = default;

        public List<MatchItem> NeiObj2 = default;
        /// <summary>
        /// Sum of the special-block rates in MatchControlNumList, filled by the constructor.
        /// </summary>
        public int TotalMatchControl;
        public List<int> MatchControlNumList = new List<int>();

        /// <summary>
        /// Rebuilds StepList from a script. Splitting on both ';' and ' ' means spaces also
        /// separate entries. Every entry must contain a '.' and then text with a '|', because only
        /// the part after the first '.' is read, and it is cut at its last '|'.
        /// </summary>
        public void SetAutoBattleStep(string stepStr)
        {
            StepList.Clear();
            var strs = stepStr.Split("; ".ToCharArray()).ToArray();
            foreach (var var in strs)
            {
                if (var == " " || string.IsNullOrEmpty(var))
                {
                    continue;
                }

                var varArray = var.Split('.');
                string stepPart = varArray[1];
                int lastIndex = varArray[1].LastIndexOf("|");
                // Takes the text before the last '|'. With "1|a,b|x" that gives "1|a,b".
                var r = stepPart.Substring(0, lastIndex);
                LogUtil.LogError(r);
                var tempStep = new BattleStep();
                tempStep.Init(r);
                StepList.Add(tempStep);
            }
        }

        /// <summary>
        /// Lets a GameObject be resolved back to its MatchItem; filled by AddItem and read by
        /// GetItemByGo.
        /// </summary>
        public Dictionary<GameObject, MatchItem> m_MatchGoMap
            = new Dictionary<GameObject, MatchItem>();

        /// <summary>
        /// Reused buffers that RulerChecker passes to GetColl and GetRow, so no new lists are
        /// allocated per swap.
        /// </summary>
        private List<MatchItem> listCol1 = new List<MatchItem>();

        private List<MatchItem> listCol2 = new List<MatchItem>();

        private List<MatchItem> listRow1 = new List<MatchItem>();

        private List<MatchItem> listRow2 = new List<MatchItem>();


        /// <summary>
        /// Set to the type cleared by pDestroyType and returned to -1 after 0.1 seconds.
        /// </summary>
        private int isPlayEffType = -1;

        public SysModel()
        {
            // Only reserves capacity for 35 cells. The list starts empty, so indexed reads and
            // writes need it filled to XLEN * YLEN entries first.
            cellList = new List<MatchItem>(XLEN * YLEN);

            this.isMoving = false;

            ComboNum = 0;

            TotalMatchControl = 0;
            // Reads special-block configs 1 to 3 in order and sums their rates. With rates 10, 20
            // and 30, TotalMatchControl is 60.
            for (int i = 1; i < 4; i++)
            {
                var hotConfSpecialBlock = HotConfSpecialBlock.Get(i);
                MatchControlNumList.Add(hotConfSpecialBlock.SpecialBlockRate);
                TotalMatchControl += hotConfSpecialBlock.SpecialBlockRate;
            }
        }

        /// <summary>
        /// Clears the static combo counters as well as the grid, so a later board starts from zero.
        /// </summary>
        public void OnDestroy()
        {
            SysModel.ComboNum = 0;

            isMoving = false;

            cellArr.Clear();

            cellList.Clear();

            HighestCombo = 0;

            m_MatchGoMap.Clear();
        }

        public int curLv
        {
            get { return _curLv; }
            set { _curLv = value; }
        }

        /// <summary>
        /// Returns null for any coordinate off the board. Otherwise it reads row-major: (3, 2) maps
        /// to index 3 + 2 * 7 = 17.
        /// </summary>
        public MatchItem getItem(int x, int y)
        {
            var cls = this;
            if (x < 0 || y < 0)
            {
                return null;
            }

            if (x >= cls.XLEN)
            {
                return null;
            }

            if (y >= cls.YLEN)
            {
                return null;
            }

            return cls.cellList[x + y * cls.XLEN];
        }
        /// <summary>
        /// Linear scan that returns the first cell with the unit id, or null when none matches.
        /// </summary>
        public MatchItem getItem(int unitId)
        {
            for (var i = 0; i < cellList.Count; i++)
            {
                var tmpItem = cellList[i];
                if (tmpItem.unitId == unitId)
                {
                    return tmpItem;
                }
            }

            return null;
        }
        /// <summary>
        /// Writes the item at the index given by its own OrderX and OrderY, so those must already
        /// hold its board position.
        /// </summary>
        public void saveItem(MatchItem item)
        {
            cellList[item.OrderX + item.OrderY * XLEN] = item;
            hotProxy.SaveItem(item.OrderX, item.OrderY, item._Type, item.Level, item.hotProxy);
        }

        public void resetSel()
        {
            if (lastSelItem)
            {
                lastSelItem.SelectImg.gameObject.SetActive(false);
            }

            lastSelItem = null;
        }

        /// <summary>
        /// 上次选择宝石
        /// </summary>
        public MatchItem LastSelItem
        {
            set
            {
                resetSel();
                lastSelItem = value;
                if (lastSelItem != null && lastSelItem.Level == 1)
                {
                    lastSelItem.SelectImg.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The work runs inside the battle manager's input scheduler. When DoCheckOperate queued no
        /// render input, the scheduled input is completed right away; otherwise completion is left
        /// to the move that was queued.
        /// </summary>
        public void checkOperate(MatchItem item, bool setRang = false)
        {
            HotSingleton<BattleManager>.Instance.ScheduleInput(() =>
            {
                DoCheckOperate(item, setRang, out var hasAddInput);
                if (!hasAddInput)
                {
                    HotSingleton<BattleManager>.Instance.InputHasCompleted();
                }
            });
        }
        /// <summary>
        /// Ignores the tap for a null item, while a move runs, or while the board is locked. With
        /// setRang true it only hides the old highlight and records checkX and checkY.
        /// </summary>
        private void DoCheckOperate(MatchItem item, bool setRang, out bool hasAddInput)
        {
            hasAddInput = false;
            if (item == null)
            {
                return;
            }

            if (isMoving)
            {
                return;
            }

            if (Match3Manager.isLocked)
            {
                return;
            }

            if (lastSelItem)
            {
                lastSelItem.SelectImg.gameObject.SetActive(false);
            }

            var jxChange = false;
            checkX = item.OrderX;
            checkY = item.OrderY;
            if (!setRang)
            {
                // 检查XY轴
                if (lastSelItem)
                {
                    // 检查可操作 XY轴 并交换
                    if (lastSelItem != item)
                    {
                        // The two tests together accept only an orthogonal neighbour, because the
                        // same item was already excluded above.
                        if (lastSelItem.OrderX == item.OrderX)
                        {
                            if (Math.Abs(lastSelItem.OrderY - item.OrderY) <= 1)
                            {
                                jxChange = true;
                            }
                        }

                        if (lastSelItem.OrderY == item.OrderY)
                        {
                            if (Math.Abs(lastSelItem.OrderX - item.OrderX) <= 1)
                            {
                                jxChange = true;
                            }
                        }

                        // 并交换
                        if (jxChange)
                        {
                            // Levels are swapped before the check. RulerChecker may promote the
                            // landing cell through ReGroup, and swapping levels afterwards would
                            // carry that new level back to the other cell.
                            SpanLevel(lastSelItem, item);
                            var result = RulerChecker(lastSelItem, item);
                            isMoving = true;
                            // The visual swap runs even for an invalid move, so GoBack can animate
                            // the gems back.
                            SpanItem(lastSelItem, item);
                            if (result)
                            {
                                hasAddInput = true;
                                HotSingleton<BattleManager>.Instance.battleInfo.ResetBossWeak();
                                Match3Manager.isLocked = true;
                                HotLogUtil.Log("[SysModel] CheckOperate checkCell2");
                                var eventCenter = HotSingleton<BattleEventCenter>.Instance;
                                var consumer = eventCenter.GetConsumer(BattleOutputEventType.Vanish);
                                HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleMoveMatchInputEvent
                                (lastSelItem.OrderX, lastSelItem.OrderY, item.OrderX, item.OrderY, HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount));
                                // 履行吃掉消除   交换    移出
                                TimeUtil.SetTimeOut(0.2f, () =>
                                {
                                    resetSel();
                                    Match3Manager.isLocked = true;
                                    HotSingleton<Calculate4>.Instance.checkCell2(NeiObj1, NeiObj2, consumer);
                                });
                            }
                            else
                            {
                                HotLogUtil.Log("[SysModel] CheckOperate GoBack");
                                if (ScreenBattle.IsReplay)
                                {
                                    LogUtil.LogWarning("<color=red>发生棋盘无效操作行为!</color>");
                                }

                                GoBack(lastSelItem.OrderX, lastSelItem.OrderY, item.OrderX, item.OrderY
                                );
                            }
                        }
                        else
                        {
                            // The second tap was not a neighbour, so it becomes a new selection
                            // after a delay.
                            NewSelect(item.OrderX, item.OrderY);
                        }
                    }
                    else
                    {
                        // Tapping the selected gem again re-applies it, which shows its highlight
                        // again.
                        LastSelItem = item;
                    }
                }
                else
                {
                    // 直接消除
                    if (item.Level > 1)
                    {
                        hasAddInput = true;
                        HotSingleton<BattleManager>.Instance.battleInfo.ResetBossWeak();
                        isMoving = true;
                        Match3Manager.isLocked = true;
                        resetSel();
                        var eventCenter = HotSingleton<BattleEventCenter>.Instance;
                        var consumer = eventCenter.GetConsumer(BattleOutputEventType.Vanish);
                        HotSingleton<BattleRenderBridge>.Instance.AddInput(new
                            BattleClickMatchInputEvent(item.OrderX, item.OrderY,
                                HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount));
                        HotSingleton<Calculate4>.Instance.checkCell3_click(item, consumer);
                    }
                    else
                    {
                        LastSelItem = item;
                    }
                }

                // 选择
                if (lastSelItem && !jxChange && item.Level == 1)
                {
                    item.SelectImg.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// After 0.2 seconds it releases isMoving and reads the cell again by coordinates. A
        /// special gem goes back through checkOperate; with the selection cleared, that becomes a
        /// direct click clear.
        /// </summary>
        private void NewSelect(int valueX, int valueY)
        {
            TimeUtil.SetTimeOut(0.2f, () =>
            {
                isMoving = false;
                var value = getItem(valueX, valueY);
                if (value == null)
                {
                    LogUtil.LogError("NewSelect fail: " + isMoving.ToString() + " " +
                                     Match3Manager.isAutoBattle.ToString() + "  X:" + valueX + "  Y:" + valueY);
                    return;
                }

                if (value.Level > 1)
                {
                    resetSel();
                    checkOperate(value);
                }
                else
                {
                    LastSelItem = value;
                }
            });
        }

        /// <summary>
        /// Both cells are fetched again by coordinates after 0.2 seconds. If either is gone, the
        /// board is only unlocked 0.2 seconds later. Otherwise levels and gems are swapped back and
        /// the unlock follows 0.2 seconds after that.
        /// </summary>
        public void GoBack(int lastX, int lastY, int valueX, int valueY)
        {
            TimeUtil.SetTimeOut(0.2f, () =>
            {
                var lastSel = getItem(lastX, lastY);
                var value = getItem(valueX, valueY);
                if (lastSel == null || value == null)
                {
                    HotLogUtil.Log("GoBack fail: " + isMoving.ToString() + " " + Match3Manager.isAutoBattle.ToString() +
                                   "  X:" + valueX + "  Y:" + valueY + "  Xo:" + lastX + "  Yo:" + lastY);
                    TimeUtil.SetTimeOut(0.2f, () =>
                    {
                        isMoving = false;
                        Match3Manager.isLocked = false; HotLogUtil.Log("SysModel.GoBack 1 close111111111111111 isLocked：false");
                    });
                    return;
                }

                SoundManager.Instance.PlaySound(6);
                SpanLevel(lastSel, value);
                SpanItem(lastSel, value);
                TimeUtil.SetTimeOut(0.2f, () =>
                {
                    isMoving = false;
                    Match3Manager.isLocked = false;HotLogUtil.Log("SysModel.GoBack 2 close111111111111111 isLocked：false");
                });
                resetSel();
            });
        }

        /// <summary>
        /// Swaps type, level, unit id and every attached payload without animation, unlike
        /// SpanItem, which leaves levels alone.
        /// </summary>
        public void SpanItemNoRefresh(MatchItem item1, MatchItem item2)
        {
            var tempType = item1._Type;
            var tempLevel = item1.Level;
            var unitId = item1.unitId;
            item1.unitId = item2.unitId;
            item2.unitId = unitId;
            item1.ChangeTypeNoRefresh(item2._Type, item2.Level);
            item2.ChangeTypeNoRefresh(tempType, tempLevel);
            SwapDragonSlayerGem(item1, item2);

            SpanEnhance(item1, item2);
        }

        /// <summary>
        /// Swaps unit ids, attached data and enhancements, and animates each item to the other's
        /// type and anchored position over the given time. Level is not swapped here; callers pair
        /// it with SpanLevel.
        /// </summary>
        public void SpanItem(MatchItem item1, MatchItem item2, int time = 150)
        {
            lastSelType = item1._Type;
            float x1 = item1._rectTransform.anchoredPosition.x;
            float y1 = item1._rectTransform.anchoredPosition.y;
            float x2 = item2._rectTransform.anchoredPosition.x;
            float y2 = item2._rectTransform.anchoredPosition.y;
            var tmpId = item1.unitId;
            item1.unitId = item2.unitId;
            item2.unitId = tmpId;
            SwapDragonSlayerGem(item1, item2);
            item1.change(item2._Type, x2, y2, time);
            item2.change(lastSelType, x1, y1, time);

            SpanEnhance(item1, item2);
        }

        /// <summary>
        /// Exchanges the five per-cell payloads so that they travel with the gem rather than
        /// staying on the cell.
        /// </summary>
        private void SwapDragonSlayerGem(MatchItem item1, MatchItem item2)
        {
            var miData1 = item1.MIData;
            var miData2 = item2.MIData;
            item1.MIData = miData2;
            item2.MIData = miData1;

            var tempResonance = item1.ResonanceData;
            item1.ResonanceData = item2.ResonanceData;
            item2.ResonanceData = tempResonance;

            var tempDreamCell = item1.dreamCell;
            item1.dreamCell = item2.dreamCell;
            item2.dreamCell = tempDreamCell;
            
            var tempPumpkinData = item1.PumpkinData;
            item1.PumpkinData = item2.PumpkinData;
            item2.PumpkinData = tempPumpkinData;
            
            var tempSpecialGemData = item1.GetSpecialGemData();
            item1.SetSpecialGemData(item2.GetSpecialGemData());
            item2.SetSpecialGemData(tempSpecialGemData);
        }

        /// <summary>
        /// Exchanges each enhancement state, then refreshes both cells' dragon-slayer enhancement
        /// once all values have moved.
        /// </summary>
        private void SpanEnhance(MatchItem item1, MatchItem item2)
        {
            var atk = item1.EnhanceAtk;
            var atkType = item1.EnhanceAtkType;
            item1.SetEnhanceAtk(item2.EnhanceAtk, 0, item2.EnhanceAtkType);
            item2.SetEnhanceAtk(atk, 0, atkType);

            var atkAdd4Hero = item1.EnhancePowerAdd4Hero;
            item1.SetEnhancePowerAdd(item2.EnhancePowerAdd4Hero, 0);
            item2.SetEnhancePowerAdd(atkAdd4Hero, 0);

            var buffAddLayer4Hero = item1.buffAddLayer4Hero;
            var buffAddLayer4Monster = item1.buffAddLayer4Monster;
            item1.SetEnhanceBuffAddLayer(item2.buffAddLayer4Hero, item2.buffAddLayer4Monster, 0);
            item2.SetEnhanceBuffAddLayer(buffAddLayer4Hero, buffAddLayer4Monster, 0);

            item1.RefreshEnhanceDragonSlayer(0);
            item2.RefreshEnhanceDragonSlayer(0);

            var isEnhancedSpecialGem = item1.IsSpecialGemEnhanced;
            var specialGemBuffIcon = item1.EnhanceSpecialGemBuffIcon;
            item1.SetEnhanceSpecialGem(item2.IsSpecialGemEnhanced, 0, item2.EnhanceSpecialGemBuffIcon);
            item2.SetEnhanceSpecialGem(isEnhancedSpecialGem, 0, specialGemBuffIcon);
        }

        /// <summary>
        /// Moves the two items to each other's anchored position while each keeps its own type and
        /// data.
        /// </summary>
        public void SpanItemOnlyPos(MatchItem item1, MatchItem item2, int time = 150)
        {
            float x1 = item1._rectTransform.anchoredPosition.x;
            float y1 = item1._rectTransform.anchoredPosition.y;
            float x2 = item2._rectTransform.anchoredPosition.x;
            float y2 = item2._rectTransform.anchoredPosition.y;
            item1.change(item1._Type, x2, y2, time);
            item2.change(item2._Type, x1, y1, time);
        }

        private void SpanLevel(MatchItem item1, MatchItem item2)
        {
            var Level = item1.Level;
            item1.Level = item2.Level;
            item2.Level = Level;
        }

        /// <summary>
        /// Swaps coordinates without a temporary. With X values 2 and 5: item1 becomes 7, item2
        /// becomes 7 - 5 = 2, and item1 becomes 7 - 2 = 5.
        /// </summary>
        private void SpanItemPos(MatchItem item1, MatchItem item2)
        {
            item1.OrderX = item1.OrderX + item2.OrderX;
            item2.OrderX = item1.OrderX - item2.OrderX;
            item1.OrderX = item1.OrderX - item2.OrderX;

            item1.OrderY = item1.OrderY + item2.OrderY;
            item2.OrderY = item1.OrderY - item2.OrderY;
            item1.OrderY = item1.OrderY - item2.OrderY;
        }


        /// <summary>
        /// Each side is tested as though it already stood at the other's spot: item1's colour at
        /// item2's position, and the reverse.
        /// </summary>
        public bool RulerChecker(MatchItem item1, MatchItem item2)
        {
            // If GetColl and GetRow together return two same-coloured cells, adding item2 makes
            // listCol1 three long, which passes the check below.
            item1.GetColl(item2.OrderX, item2.OrderY, item1._Type, null, listCol1);
            item1.GetRow(item2.OrderX, item2.OrderY, item1._Type, null, listRow1);
            listCol1.Add(item2);
            listCol1.AddRange(listRow1);
            NeiObj1 = listCol1;

            item2.GetColl(item1.OrderX, item1.OrderY, item2._Type, null, listCol2);
            item2.GetRow(item1.OrderX, item1.OrderY, item2._Type, null, listRow2);
            listCol2.Add(item1);
            listCol2.AddRange(listRow2);
            NeiObj2 = listCol2;

            // A type-99 gem swapped with a type-7 gem is always refused.
            if (item1._Type == 99 || item2._Type == 99)
            {
                if (item1._Type == 7 || item2._Type == 7)
                {
                    HotLogUtil.Log("[SysModel] RulerChecker forbidden op");
                    return false;
                }
            }

            // Any other swap that involves type 7 passes without a line; otherwise either side
            // needs three or more cells. Passing swaps also run JewelProcess2, which may promote a
            // cell before anything is animated.
            if (item1._Type == 7 || item2._Type == 7 || (NeiObj1.Count >= 3 || NeiObj2.Count >= 3))
            {
                HotLogUtil.Log("[SysModel] RulerChecker pass");
                JewelProcess2(NeiObj1, NeiObj2, item1, item2);
                return true;
            }

            HotLogUtil.Log("[SysModel] RulerChecker forbidden op 2");
            return false;
        }

        /// <summary>
        /// Each group longer than two is processed with the other item as target, because that
        /// item's position is where this side's colour lands.
        /// </summary>
        public void JewelProcess2(List<MatchItem> matchList1, List<MatchItem> matchList2, MatchItem item1, MatchItem item2)
        {
            int count1 = matchList1.Count;
            int count2 = matchList2.Count;

            if (count1 > 2)
            {
                ListProcess(matchList1, item2, item1, item1._Type);
            }

            if (count2 > 2)
            {
                ListProcess(matchList2, item1, item2, item2._Type);
            }
        }

        /// <summary>
        /// Single-item variant; the target item must be non-null because no fallback is passed.
        /// </summary>
        public void JewelProcess(List<MatchItem> matchList, MatchItem item)
        {
            if (matchList.Count > 2)
            {
                ListProcess(matchList, item, null, item._Type);
            }
        }

        /// <summary>
        /// Three cells give no upgrade and return false. Four promote the target cell to level 2,
        /// and five or more to level 3. Every other count returns true.
        /// </summary>
        private bool ListProcess(List<MatchItem> list, MatchItem targetItem, MatchItem fallbackItem, int type)
        {
            Vector2 vectNew = Vector2.zero;
            if (targetItem)
            {
                vectNew = new Vector2(targetItem.OrderX, targetItem.OrderY);
            }
            else
            {
                vectNew = new Vector2(fallbackItem.OrderX, fallbackItem.OrderY);
            }

            var result = true;
            if (list.Count == 3)
            {
                result = false;
            }
            else if (list.Count == 4)
            {
                ReGroup(list, type, 1, vectNew);
            }
            else if (list.Count >= 5)
            {
                ReGroup(list, type, 8, vectNew);
            }

            return result;
        }

        /// <summary>
        /// Skipped entirely when the battle forbids special elements, or when any cell of the group
        /// is in Calculate4's save array.
        /// </summary>
        private void ReGroup(List<MatchItem> list, int type, int power, Vector2 pos)
        {
            if (!HotSingleton<BattleManager>.Instance.IsCanSpecialElement())
            {
                return;
            }
            for (int j = 0; j < list.Count; j++)
            {
                MatchItem item = list[j];
                if (HotSingleton<Calculate4>.Instance.isInSaveArr(item))
                {
                    return;
                }
            }

            // Promotes the cell at pos. A previous special level is kept in isOldSpicelChange, and
            // IsRealChange is cleared, before the new level 3 (power 8) or level 2 (power 1) and
            // its sound id are set.
            MatchItem mItem = getItem((int) pos.x, (int) pos.y);
            if (power == 8)
            {
                if (mItem.Level > 1)
                {
                    mItem.isOldSpicelChange = mItem.Level;
                }

                mItem.Level = 3;
                mItem.IsRealChange = false;
                mItem.SpecilSoundId = 21;
            }
            else if (power == 1)
            {
                if (mItem.Level > 1)
                {
                    mItem.isOldSpicelChange = mItem.Level;
                }

                mItem.Level = 2;
                mItem.IsRealChange = false;
                mItem.SpecilSoundId = 20;
            }
        }

        /// <summary>
        /// Collects a plus shape: the four orthogonal neighbours, then the centre, skipping
        /// off-board cells. At corner (0, 0) only right, below and centre are returned.
        /// </summary>
        public List<MatchItem> PBoom(int x, int y)
        {
            List<MatchItem> list = new List<MatchItem>();
            var leftItem = getItem(x - 1, y);
            if (leftItem)
            {
                list.Add(leftItem);
            }

            var rightItem = getItem(x + 1, y);
            if (rightItem)
            {
                list.Add(rightItem);
            }

            var topItem = getItem(x, y - 1);
            if (topItem)
            {
                list.Add(topItem);
            }

            var bottomItem = getItem(x, y + 1);
            if (bottomItem)
            {
                list.Add(bottomItem);
            }

            var centreItem = getItem(x, y);
            if (centreItem)
            {
                list.Add(centreItem);
            }

            return list;
        }

        /// <summary>
        /// Gathers every cell of the given type, scanning column by column, and records each on the
        /// origin cell's super-boom list after clearing it. The origin cell at (_x, _y) must exist.
        /// </summary>
        public List<MatchItem> pDestroyType(int type, int _x, int _y)
        {
            isPlayEffType = type;
            List<MatchItem> list = new List<MatchItem>();
            MatchItem mii = getItem(_x, _y);
            mii.ClearSuperBoomArr();
            for (int j = 0; j < this.XLEN; j++)
            {
                for (int i = 0; i < this.YLEN; i++)
                {
                    MatchItem mi = getItem(j, i);
                    if (mi && mi._Type == type)
                    {
                        mii.AddSuperBoomItem(mi);
                        list.Add(mi);
                    }
                }
            }
            TimeUtil.SetTimeOut(0.1f, () =>
            {
                isPlayEffType = -1;
            });
            return list;
        }

        /// <summary>
        /// Euclidean distance of at most 1 accepts the same cell or an orthogonal neighbour. A
        /// diagonal neighbour is at about 1.41 and fails.
        /// </summary>
        public bool DistanceChecker(MatchItem item1, MatchItem item2)
        {
            Vector2 pos1 = new Vector2(item1.OrderX, item1.OrderY);
            Vector2 pos2 = new Vector2(item2.OrderX, item2.OrderY);

            if (Vector2.Distance(pos1, pos2) <= 1)
                return true;

            return false;
        }

        /// <summary>
        /// A repeated GameObject overwrites its map entry, but it is appended to cellArr again.
        /// </summary>
        public void AddItem(MatchItem item)
        {
            m_MatchGoMap[item.gameObject] = item;
            cellArr.Add(item);
        }

        /// <summary>
        /// Returns null when the GameObject was never added.
        /// </summary>
        public MatchItem GetItemByGo(GameObject go)
        {
            MatchItem item = null;
            m_MatchGoMap.TryGetValue(go, out item);
            return item;
        }

        /// <summary>
        /// Maps gem types 1 to 5 to one-character colour names for the board dump.
        /// </summary>
        public static Dictionary<int, string> colorMap = new Dictionary<int, string>()
        {
            { 1,"红"},
            { 2,"绿"},
            { 3,"蓝"},
            { 4,"紫"},
            { 5,"黄"}
        };

        /// <summary>
        /// Dumps the board row by row. Each cell is written as colour plus level, then "P" and the
        /// pumpkin round or a space, then "D" or a space, then a space. A level-2 pumpkin of type 1
        /// in round 3 gives "红2P3  ". Every cell type must be a key of colorMap.
        /// </summary>
        public string PrintRenderMapInfo()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendLine("[PrintRenderMapInfo]");
            for (int i = 0; i < YLEN; ++i)
            {
                for (int j = 0; j < XLEN; ++j)
                {
                    var item = getItem(j, i);
                    strBuilder.Append(colorMap[item._type] + item.Level.ToString());
                    if (item.IsPumpkin)
                        strBuilder.Append("P" + item.PumpkinData.Round.ToString());
                    else
                        strBuilder.Append(" ");

                    if (item.IsDragonGem)
                        strBuilder.Append("D");
                    else
                        strBuilder.Append(" ");
                    
                    strBuilder.Append(" ");
                }

                strBuilder.AppendLine();
            }

            return strBuilder.ToString();
        }
        /// <summary>
        /// One parsed step: the integer before the first '|' and the comma-separated list after it.
        /// </summary>
        public struct BattleStep
        {
            // 移动步骤筛选
            public int StepType;
            public string[] StepList; // 步骤
            public string StrValue;

            /// <summary>
            /// "1|a,b" gives StepType 1 and StepList ["a", "b"]. The first field must parse as an
            /// int.
            /// </summary>
            public void Init(String str)
            {
                StrValue = str;
                var strs = str.Split('|');
                StepType = int.Parse(strs[0]);
                StepList = strs[1].Split(',');
            }
        }
    }

    /// <summary>
    /// A limited number of forced recolourings: each call uses up one charge.
    /// </summary>
    public class ForceColorData
    {
        public int Count { get; set; }
        public int Type { get; set; }

        /// <summary>
        /// With Count 2, two calls set the cell's type, and every later call leaves the cell
        /// unchanged.
        /// </summary>
        public void ForceChangeColor(MatchItem cell)
        {
            if (this.Count <= 0)
                return;
            cell._Type = this.Type;
            this.Count--;
        }
    }
}
