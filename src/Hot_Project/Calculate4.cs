/*
 * Replays, on the client board, match-3 vanish rounds whose results come from a battle logic layer
 * as queued output events. A coroutine takes events from a consumer until a Begin sub-event
 * arrives. It then sends each sub-event (vanish, boom, auto-check, go-back, reset) to its own
 * animation coroutine until the End and EntryEnd counts match the Begin count. For a vanish step,
 * the event data is copied into shared fields (checkSaveArr, moveList, newGridDic, removePreDic,
 * removeDic). These fields then drive, in order, the clear animation, a result notification, the
 * model update and the falling-piece moves. When a round finishes, a pending dead-board callback
 * runs; otherwise the moving flag is cleared and stop/refresh notifications are sent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hot_Project.BattleLogic;
using System.Text;
using DG.Tweening;
using Object = UnityEngine.Object;

namespace Hot_Project
{
    /// <summary>
    /// Reached through HotSingleton. All per-round state is kept in instance fields that the
    /// coroutines below read and overwrite one after another. The vanish, boom and refresh steps
    /// therefore depend on the order in which VanishAllResultAnim runs them.
    /// </summary>
    public class Calculate4 : HotSingleton<Calculate4>
    {
        public MatchItem lastSelItem;
        private int lastSelType;
        private MatchItem checkItem;
        private WaitForSeconds _time1;
        /// <summary>
        /// Run and then set to null by DoCheckDieCallBack. When it is set at the end of a round,
        /// OnVanishAllResultComplete runs it in place of the normal end-of-round notifications.
        /// </summary>
        private Action CheckDieCallBack; // 检测死局回调
        private int checkX, checkY, xLen, yLen;
        /// <summary>
        /// Applied to each cleared piece in PlayCellVanishSpinAnim. RefreshFormLogicModel sets the
        /// scale back to Vector2.one.
        /// </summary>
        private readonly Vector2 _scaleVector2 = new Vector2(1.1f, 1.1f);
        public int comboTotalNum;
        private bool isComboNext; 
        private SysModel sysModel;
        
        /// <summary>
        /// Pieces cleared in the current vanish step, with no duplicates. RecoverDataFormLogicEvent
        /// fills it, and PlayCellVanishSpinAnim, FightDataSend and RefreshFormLogicModel read it in
        /// that order.
        /// </summary>
        private List<MatchItem> checkSaveArr = new List<MatchItem>();
        /// <summary>
        /// Maps a column (OrderX) to the cleared pieces of that column, as grouped by
        /// PlayCellVanishSpinAnim.
        /// </summary>
        private Dictionary<int, MoveTeam> removePreDic = new Dictionary<int, MoveTeam>();
        /// <summary>
        /// Maps a column to the pieces grouped by RefreshFormLogicModel. FightDataSend runs before
        /// that rebuild, so it sends whatever this dictionary held before the rebuild.
        /// </summary>
        private Dictionary<int, MoveTeam> removeDic = new Dictionary<int, MoveTeam>();
        private List<MatchItem> boomArr = new List<MatchItem>();
        /// <summary>
        /// Explosion waves in playback order. Each inner list is one wave, and PureBoomAnim removes
        /// waves from the front.
        /// </summary>
        private List<List<MatchItem>> boomBoCiArr = new List<List<MatchItem>>();
        private int totalBociNum;//整屏收集爆炸了几次
        private readonly List<MatchItem> listItem = new List<MatchItem>();
        private readonly List<MatchItem> moveList = new List<MatchItem>();  // 消阴之后的移动容器,方便排序; 跨回合动画函数参数需要
        private readonly List<MatchItem> specialList = new List<MatchItem>();
        private readonly List<MatchItem> arrList = new List<MatchItem>();
        /// <summary>
        /// Target grid data (row, type, level) for each cleared piece. RecoverDataFormLogicEvent
        /// writes it and RefreshFormLogicModel reads it.
        /// </summary>
        private Dictionary<MatchItem, VanishGridItem> newGridDic = new Dictionary<MatchItem, VanishGridItem>();

        /// <summary>
        /// Caches the board size and the SysModel instance. It must run before any method that uses
        /// sysModel or yLen, or those methods would read null or zero.
        /// </summary>
        public void updateLv()
        {
            xLen = HotSingleton<SysModel>.Instance.XLEN;
            yLen = HotSingleton<SysModel>.Instance.YLEN;
            sysModel = HotSingleton<SysModel>.Instance;
        }

        /// <summary>
        /// Number of pieces collected for removal in the current step.
        /// </summary>
        public int GetCurMatchList()
        {
            return checkSaveArr.Count;
        }
        public bool isInSaveArr(MatchItem item)
        {
            return checkSaveArr.Contains(item);
        }

        /// <summary>
        /// 获取指定位置的棋子
        /// </summary>
        private MatchItem getItem(int x, int y)
        {
            // Uses the cached model, so updateLv must already have run.
            return sysModel.getItem(x, y);
        }

        /// <summary>
        /// 将符合消除条件的放入列表中，不重复添加
        /// </summary>
        private void saveCheck(MatchItem value)
        {
            // A null item is dropped here, so nothing null is added to the list.
            if(!value)
                return;
            // Contains is a linear scan, so repeated saves of the same piece leave a single entry.
            if (!checkSaveArr.Contains(value))
                checkSaveArr.Add(value);
        }

        public void checkCell2(List<MatchItem> list1,List<MatchItem> list2, bool immediate = true)
        {
        }
        public void checkCell3_click(MatchItem tmp)
        {
            // Clears every per-round collection before the new check fills them again.
            checkSaveArr.Clear();
            boomArr.Clear();
            boomBoCiArr.Clear();
            MatchItem boom = fun(tmp);
            if (boom)
            {
                // Inserted at index 0 so this wave plays before any wave already queued.
                boomBoCiArr.Insert(0, new List<MatchItem>() { boom });
            }
            if (checkSaveArr.Count > 0)
            {
                // The combo count goes up only when the check collected at least one piece.
                SysModel.ComboNum++;
            }
            // PureBoomAnim compares against this count to choose between the single-wave and
            // multi-wave delays.
            totalBociNum = boomBoCiArr.Count;
            ListUtil.Sort(checkSaveArr, SortCheckArr);
            MatchEffectManager.screenBattle.StartCoroutine(vanishAllResult());
        }

        /// <summary>
        /// Ascending order by row (OrderY), then by column (OrderX). For example, (x=2,y=1) comes
        /// before (x=0,y=3), and on the same row x=0 comes before x=2.
        /// </summary>
        public int SortCheckArr(MatchItem a, MatchItem b)
        {
            if (a.OrderY > b.OrderY)
            {
                return 1;
            }
            if (a.OrderY < b.OrderY)
            {
                return -1;
            }
            if (a.OrderX > b.OrderX)
            {
                return 1;
            }
            if (a.OrderX < b.OrderX)
            {
                return -1;
            }
            return 0;
        }

        private MatchItem fun(MatchItem element)
        {
            return null;
        }

        private bool isSpecialItem(MatchItem element)
        {
            return false;
        }

        private List<MatchItem> specialCheck(MatchItem element)
        {
            return null;
        }

        private IEnumerator vanishAllResult()
        {
            yield break;
        }

        /// <summary>
        /// Reverse of SortCheckArr: higher rows come first, and within a row higher columns come
        /// first. For example, (x=0,y=5) sorts before (x=3,y=2).
        /// </summary>
        private int SortMoveList(MatchItem a, MatchItem b)
        {
            if (a.OrderY > b.OrderY)
            {
                return -1;
            }
            if (a.OrderY < b.OrderY)
            {
                return 1;
            }
            if (a.OrderX > b.OrderX)
            {
                return -1;
            }
            if (a.OrderX < b.OrderX)
            {
                return 1;
            }
            return 0;
        }

        public void AutoChecker(List<MatchItem> moveList, bool isComboNext = true)
        {
        }

        public void DoCheckDieCallBack()
        {
            // The callback is cleared after it runs, so a second call does nothing until a new
            // callback is set.
            if (CheckDieCallBack != null)
            {
                CheckDieCallBack();
                CheckDieCallBack = null;
            }
        }

        public bool CheckDie2()
        {
            return false;
        }

        private bool CheckComboRuler(List<MatchItem> moveList)
        {
            return false;
        }

        private bool CheckComboRuler_Quickly(List<MatchItem> moveList)
        {
            return false;
        }

        private bool IsComboNext()
        {
            return false;
        }

        private int GetRandomMatchIndex()
        {
            return -1;
        }

        private bool comboControl(bool isCombo)
        {
            return false;
        }

        /// <summary>
        /// 新回合结果输出, 演出播放到动画播放
        /// </summary>
        public void checkCell2(List<MatchItem> list1, List<MatchItem> list2, BattleOutputEventConsumer consumer, bool immediate = true)
        {
            // With immediate false, nothing is cleared and no playback starts.
            if (immediate)
            {
                boomArr.Clear();
                boomBoCiArr.Clear();
                checkSaveArr.Clear();
            }

            if (immediate)
            {
                // boomBoCiArr was just cleared, so this sets the count to 0 until
                // RecoveryBoomedData sets it from a boom event.
                totalBociNum = boomBoCiArr.Count;
                checkSaveArr.Sort(SortCheckArr);
                MatchEffectManager.screenBattle.StartCoroutine(VanishAllResultWraper(consumer));
            }
        }
        /// <summary>
        /// Unlike the single-argument overload, this one leaves ComboNum alone. The combo value
        /// comes later from the vanish event in RecoverDataFormLogicEvent.
        /// </summary>
        public void checkCell3_click(MatchItem tmp, BattleOutputEventConsumer consumer)
        {
            boomArr.Clear();
            boomBoCiArr.Clear();
            checkSaveArr.Clear();

            MatchEffectManager.screenBattle.StartCoroutine(VanishAllResultWraper(consumer));
        }
        /// <summary>
        /// The completion handler runs only after the animation coroutine has consumed the whole
        /// round.
        /// </summary>
        private IEnumerator VanishAllResultWraper(BattleOutputEventConsumer consumer)
        {
            yield return VanishAllResultAnim(consumer);

            OnVanishAllResultComplete();
        }
        public void OnVanishAllResultComplete()
        {
            // A pending dead-board callback takes priority. Returning here skips the combo stop,
            // the isMoving reset and the stop/refresh notifications.
            if (CheckDieCallBack != null) { 
                DoCheckDieCallBack();
                return;
            }

            NotificationManager.Instance.Notify("ApplicationCMD_COMBO_STOP");

            sysModel.isMoving = false;
            NotificationManager.Instance.Notify("StopSupporter");
            NotificationManager.Instance.Notify("RefreshTime");
        }
        /// <summary>
        /// Works in two phases. The first phase discards events until a Begin sub-event arrives.
        /// The second phase plays sub-events until the End/EntryEnd count matches the Begin count.
        /// </summary>
        private IEnumerator VanishAllResultAnim(BattleOutputEventConsumer consumer)
        {
            bool begin = false;
            while (!begin)
            {
                // Before each dequeue, waits on the consumer with a label and the value 10.
                yield return consumer.WaitItor("VanishAllResultAnim 1", 10);
                // Called on every pass of this loop, including passes that discard non-Begin
                // events.
                HotSingleton<BattleManager>.Instance.InputHasCompleted();

                // The as-cast gives null for an event of another type. The null-conditional then
                // leaves begin false, so the loop keeps draining.
                BattleVanishOutputEvent o = consumer.DequeueFirst() as BattleVanishOutputEvent ;

                begin = o?.vanishEvent?.type == VanishSubEventType.Begin;
                // 逻辑帧入口事件不执行任何占帧动画 
                yield return null;
            }

	        // for : 引导关建模截帧
            if(Singleton<GuideManager>.Instance.IsMatchOperate())
	            Singleton<GuideManager>.Instance.Next();


            // Starts at 1 to count the entry Begin already consumed above. Nested Begin sub-events
            // raise it; End and EntryEnd raise endCouter.
            int beginCouter = 1; // 逻辑帧入口事件
            int endCouter = 0;

            // Example: entry Begin (1/0), nested Begin (2/0), End (2/1), End (2/2). The second End
            // makes both counts equal and the loop breaks.
            while (beginCouter != endCouter)
            {
                yield return consumer.WaitItor("VanishAllResultAnim 2", 10);
                BattleVanishOutputEvent output = consumer.DequeueFirst() as BattleVanishOutputEvent;
                VanishSubEvent sub = output?.vanishEvent;
                if (sub != null && sub.type == VanishSubEventType.End)
                {
                    // The break leaves the loop straight away, skipping the switch and the
                    // trailing frame yield.
                    if (++endCouter == beginCouter)
                        break;
                }
                // When the event was not a vanish event, sub is null, no case matches, and the
                // pass only waits one frame.
                switch (sub?.type)
                {
                    case VanishSubEventType.Begin:
                        ++beginCouter;
                        break;
                    case VanishSubEventType.Vanish:
                        yield return PureVanishAnim(output);
                        break;
                    case VanishSubEventType.Boom:
                        yield return PureBoomAnim(output);
                        break;
                    case VanishSubEventType.AutoCheck:
                        yield return AutoCheckAnim(output);
                        break;
                    case VanishSubEventType.GoBack:
                        yield return GoBackAnim(output);
                        break;
                    case VanishSubEventType.ResetMatch:
                        {
                            // A ResetMatch sub-event of another class is skipped without
                            // animation.
                            VanishResetMatchEvent ev = sub as VanishResetMatchEvent;
                            if (ev == null)
                                break;
                            yield return ResetMatchAnim(ev.ResetData);
                        }
                        break;
                    case VanishSubEventType.EntryEnd:
                        // EntryEnd is not tested for equality here. The while condition tests it
                        // on the next pass, so the round ends there when the counts match.
                        ++endCouter;
                        break;
                }
                // Leaves one frame between consecutive sub-events.
                yield return null;
            }
        }

        /// <summary>
        /// Builds one MatchFightData per piece in checkSaveArr, in its current sorted order. It
        /// then sends them in one notification together with the combo state, both column
        /// dictionaries and the animation parameter. PureVanishAnim calls it after removePreDic is
        /// rebuilt and before removeDic is rebuilt.
        /// </summary>
        private void FightDataSend(BMMatch3ResultAnimParam bmMatch3ResultAnimParam)
        {
            List<MatchFightData> sl = new List<MatchFightData>();
            int iCsaCount = checkSaveArr.Count;
            for (int i = 0; i < iCsaCount; i++)
            {
                MatchItem item = checkSaveArr[i];
                MatchFightData md = new MatchFightData();
                md.updateData(item);
                sl.Add(md);
            }

            NotificationManager.Instance.Notify("ApplicationCMD_MATCH3_RESULT",
                ToolFuncs.HashMap("sl", sl,
                    "iscombonext", isComboNext,
                    "comboNum",SysModel.ComboNum,
                    "moveDic",removeDic,
                    "removePreDic",removePreDic, 
                    "match3ResultAnimParam",bmMatch3ResultAnimParam
                    ));
        }
        private IEnumerator GoBackAnim(BattleVanishOutputEvent outputEvent)
        {
            // A missing event or sub-event ends the coroutine with no wait.
            if (outputEvent == null || outputEvent.vanishEvent == null)
            {
                yield break;
            }
            else
            {
                VanishGoBackEvent goback = outputEvent.vanishEvent as VanishGoBackEvent;
                // Only a VanishGoBackEvent triggers the move. It passes both grid coordinates to
                // sysModel.GoBack and then waits 0.2 s.
                if (goback != null)
                {
                    sysModel.GoBack(goback.GridItem1X, goback.GridItem1Y, goback.GridItem2X, goback.GridItem2Y);
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
        /// <summary>
        /// The order matters. The effect starters run first, then RecoverDataFormLogicEvent loads
        /// checkSaveArr, moveList and newGridDic. The spin animation and FightDataSend read
        /// checkSaveArr, RefreshFormLogicModel needs newGridDic, and the falling move then uses
        /// moveList.
        /// </summary>
        public IEnumerator PureVanishAnim(BattleVanishOutputEvent outputEvent)
        {
            // A Vanish sub-event must be a VanishItemVanishSubEvent, because the calls below read
            // its members directly.
            VanishItemVanishSubEvent vanishSubEvent = outputEvent.vanishEvent as VanishItemVanishSubEvent;
            PlayClearGemPowerAnim(vanishSubEvent);
            PlayPumpkinBoomAnim(vanishSubEvent);
            PlaySpecialGemAnim(vanishSubEvent);
            PlayDreamCellTriggerAnim(vanishSubEvent);
            PlayEnhanceDragonGemClear(vanishSubEvent);
            // The dragon and resonance lists must not be null, since both methods read Count
            // without checking.
            PlayDragonGemClear(vanishSubEvent.dragonGemList);
            PlayResonanceGemClear(vanishSubEvent.resonanceGemList);
            PlaySameTimeShowAnimGemClear(vanishSubEvent);
            PlaySkillEffectAnimParam(vanishSubEvent);
            RecoverDataFormLogicEvent(vanishSubEvent);
            // Sends the combo value that RecoverDataFormLogicEvent has just set from the event.
            NotificationManager.Instance.Notify("ApplicationCMD_COMBO_PLAY", SysModel.ComboNum);
            yield return PlayCellVanishSpinAnim();
            FightDataSend(vanishSubEvent.BMMatch3ResultAnimaParam);
            RefreshFormLogicModel();
            // In a local guide battle the step counter goes up once per vanish sub-event.
            if (Singleton<GuideManager>.Instance.IsLocalGuideBattle)
            {
                Match3Manager.matchStep++;
            }

            yield return new WaitForSeconds(0.4f);

            // Uses two passes. The first records every piece's anchoredPosition and calls OnShow.
            // The second starts each move from the recorded position.
            Dictionary<MatchItem, Vector3> tempPos = new Dictionary<MatchItem, Vector3> ();
            moveList.Sort(SortMoveList);
            for (int i = 0; i < moveList.Count; i++) 
            {
                MatchItem item = moveList[i];
                tempPos[item] = item._rectTransform.anchoredPosition;  // World
                item.OnShow();
            }
            for (int i = 0; i < moveList.Count; i++)
            {
                MatchItem item = moveList[i];
                Vector3 pos = tempPos[item];
                // Row 0 maps to y 216, and each higher row is RectWH lower. For example, with
                // RectWH 80, row 2 ends at 216 - 160 = 56.
                int currentPosY = 216 - sysModel.RectWH * item.OrderY;
                item.hotProxy.StartMoveAnim(pos.x, pos.y, currentPosY, 0.42f);
            }
            // The 0.45 s wait covers the 0.42 s move started above.
            yield return new WaitForSeconds(0.45f);
            // An optional map refresh animation plays after the pieces have settled.
            if (vanishSubEvent.refreshMapParam != null)
            {
                yield return vanishSubEvent.refreshMapParam.ExecuteAnim();
            }
        }
        /// <summary>
        /// Rebuilds the waves from the event and then plays them from the front. Level 2 pieces
        /// show the boom effect; level 3 pieces start the lightning effect, which calls
        /// PlaySuperBoom. A nonzero isOldSpicelChange overrides Level. Pieces of any other level
        /// get no effect and no wait.
        /// </summary>
        private IEnumerator PureBoomAnim(BattleVanishOutputEvent outputEvent)
        {
            VanishBoomSubEvent subEvent = outputEvent.vanishEvent as VanishBoomSubEvent;
            RecoveryBoomedData(subEvent);
            while(boomBoCiArr.Count > 0) 
            {
                List<MatchItem> bItemArr = boomBoCiArr[0];
                boomBoCiArr.RemoveAt(0);
                // The loop runs from the last index down, so the wait at i == 0 happens after
                // every effect in the wave has started.
                for (int i = bItemArr.Count-1; i >=0 ; i--) 
                {
                    MatchItem bItem = bItemArr[i];
                    int bLevel = bItem.Level;
                    if (bItem.isOldSpicelChange != 0)
                        bLevel = bItem.isOldSpicelChange;
                    if (bLevel == 2)
                    {
                        // A single wave waits 0.75 s. With several waves, each wait is 0.4 s and
                        // the final wave waits 0.75 s. For example, three waves wait 0.4, 0.4 and
                        // 0.75 s.
                        if (totalBociNum == 1)
                        {
                            MatchEffectManager.showBoomEffect(bItem);
                            if (i == 0) yield return new WaitForSeconds(0.75f);
                        }
                        else
                        {
                            MatchEffectManager.showBoomEffect(bItem);
                            // boomBoCiArr has already lost the current wave, so Count > 0 means
                            // more waves remain.
                            if (i == 0)
                            {
                                if (boomBoCiArr.Count > 0)
                                    yield return new WaitForSeconds(0.4f);
                                else
                                    yield return new WaitForSeconds(0.75f);
                            }
                        }
                    }
                    else if (bLevel == 3)
                    {

                        if (totalBociNum == 1)
                        {
                            MatchEffectManager.playShandianStart(bItem.transform.position, bItem._Type,
                                () => { bItem.PlaySuperBoom(); });
                            if (i == 0) yield return new WaitForSeconds(0.75f);
                        }
                        else
                        {
                            MatchEffectManager.playShandianStart(bItem.transform.position, bItem._Type,
                                () => { bItem.PlaySuperBoom(); });
                            if (i == 0)
                            {
                                if (boomBoCiArr.Count > 0)
                                    yield return new WaitForSeconds(0.4f);
                                else
                                    yield return new WaitForSeconds(0.75f);
                            }
                        }
                    }
                }
            }
            
 
        }
        /// <summary>
        /// The sub-event must be a VanishAutoCheckEvent. Its animation runs only when param is
        /// present.
        /// </summary>
        private IEnumerator AutoCheckAnim(BattleVanishOutputEvent outputEvent)
        {
            VanishAutoCheckEvent evt = outputEvent.vanishEvent as VanishAutoCheckEvent;
            if (evt.param != null)
            {
                yield return evt.param.ExecuteAnim();
            }
        }

        private IEnumerator RecursiveAutoCheckAnim(AutoCheckAnimParam param)
        {
            // A null parameter ends the coroutine at once, so callers can pass an optional
            // auto-check.
            if (param == null)
            {
                yield break;
            } 
            else
            {
                yield return param.ExecuteAnim();
            }
        }

        /// <summary>
        /// Turns each logic wave into client pieces by looking them up by grid x,y. The local list
        /// named boomArr is a new per-wave list, not the field of the same name.
        /// </summary>
        private void RecoveryBoomedData(VanishBoomSubEvent outputEvent)
        {
            boomBoCiArr.Clear ();
            List<List<VanishGridItem>> new_boomBoCiArr = outputEvent.boomBoCiArr;
            for (int i = 0; i < new_boomBoCiArr.Count; i++) 
            {
                List<MatchItem> boomArr = new List<MatchItem> ();
                for (int j = 0; j < new_boomBoCiArr[i].Count; j++) 
                {
                    VanishGridItem bItem = new_boomBoCiArr [i] [j];
                    MatchItem bItemClient = sysModel.getItem (bItem.x,bItem.y);
                    // A super-boom target list is rebuilt only when either side reports level 3 or
                    // more and the map has an entry for this grid item.
                    if ((bItem.level >= 3 || bItemClient.Level >= 3) && outputEvent.superBoomListMap.ContainsKey(bItem))
                    {
                        bItemClient.ClearSuperBoomArr();
                        List<VanishGridItem> new_superBoomArr =
                            outputEvent.superBoomListMap[bItem];
                        for (int k = 0; k < new_superBoomArr.Count; k++)
                        {
                            VanishGridItem spItem = new_superBoomArr[k];
                            MatchItem spItemClient = sysModel.getItem(spItem.x, spItem.y);
                            bItemClient.AddSuperBoomItem(spItemClient);
                        }                            
                    }

                    // Copied so that PureBoomAnim can choose the effect from the level before the
                    // change.
                    bItemClient.isOldSpicelChange = bItem.isOldSpicelChange;
                    
                    boomArr.Add (bItemClient);
                }
                boomBoCiArr.Add (boomArr);
            }
            totalBociNum = boomBoCiArr.Count;

        }
        /// <summary>
        /// Walks the cleared pieces in ascending row order. For each one it resets display state,
        /// groups it by column in removeDic, and applies the row, type and level from newGridDic
        /// before saving it to the model.
        /// </summary>
        private void RefreshFormLogicModel()
        {
            removeDic.Clear();
            checkSaveArr.Sort(SortCheckArr);
            var checkSaveArrCount = checkSaveArr.Count;
           
            for (int i = 0; i < checkSaveArrCount; i++) 
            {
                MatchItem item = checkSaveArr[i];

                item.Checked = false;
                item.OnHide();
                item.CancelEnhance();
                item.ClearGemData();
                item._rectTransform.localScale = Vector2.one;
                if (removeDic.ContainsKey(item.OrderX))
                {
                    removeDic[item.OrderX].pushItem(item);
                }
                else
                {
                    MoveTeam mt = new MoveTeam();
                    mt.pushItem(item);
                    removeDic.Add(item.OrderX, mt);
                }
                // RecoverDataFormLogicEvent creates an entry for every piece it adds to
                // checkSaveArr. The indexer needs this, since a missing key would throw.
                var newOrderY = newGridDic [item].y;
                // OrderY is set before syncWithLogicModel and saveItem, so the model stores the
                // piece at its new row.
                item.OrderY = newOrderY;
                item.syncWithLogicModel(newGridDic [item].type, newGridDic [item].level);
                sysModel.saveItem (item);
                
                // A piece whose IsRealChange is false stays at its old x and its LocalPos.y. It is
                // marked changed, its old-special value is cleared, and it is saved again.
                if (!item.IsRealChange)
                {
                    item._rectTransform.anchoredPosition = new Vector2(item.GetOldPosX(), item.LocalPos.y);
                    item.IsRealChange = true;
                    item.isOldSpicelChange = 0;
                    item.FillBit2();
                    sysModel.saveItem(item);
                }
                else
                {
                    // iStep comes from the MoveTeam.arrList count of this piece's column. The
                    // piece is placed iStep rows above row yLen; for example, with yLen 7 and
                    // iStep 2 it starts as if at row 9, ready to fall.
                    int iStep = 0;
                    iStep = removeDic[item.OrderX].arrList.Count;
                    int currentPosY = 216 - sysModel.RectWH * (yLen + iStep);
                    item._rectTransform.anchoredPosition = new Vector2(item.GetOldPosX(), currentPosY);
                }

            }
        }
        public void PlayClearGemPowerAnim(VanishItemVanishSubEvent vanishSubEvent)
        {
            // Special-gem energy is cleared only when the event sets the flag.
            if (vanishSubEvent.needClearSpecialGemPower == false)
                return;
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.ClearSpecialGemSkillFullEnergy();
        }
        public void PlayPumpkinBoomAnim(VanishItemVanishSubEvent vanishSubEvent)
        {
            List<PumpkinBombExplodeAnimParam> pumpkinBoomList = vanishSubEvent.pumpkinBoomList;
            // A null list counts as empty.
            int pumpkinCount = pumpkinBoomList == null ? 0 : pumpkinBoomList.Count;
            for (int index = 0; index < pumpkinCount; ++index)
            {
                PumpkinBombExplodeAnimParam param = pumpkinBoomList[index];
                MatchItem item = sysModel.getItem(param.unitId);
                // If the piece with this unitId does not exist yet or is not a pumpkin,
                // DelayForBoom polls for it instead of dropping the explosion.
                if (item != null && item.IsPumpkin)
                {
                    item.PumpkinBombExplode(param);
                    MatchEffectManager.showPumpkinBoomEffect(item);
                }
                else
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForBoom(param));
                }
            }
        }

        public void PlaySpecialGemAnim(VanishItemVanishSubEvent vanishSubEvent)
        {
            List<SpecialGemPlayAnimParam> specialGemList = vanishSubEvent.specialGemList;
            int specialCount = specialGemList == null ? 0 : specialGemList.Count;
            for (int index = 0; index < specialCount; ++index)
            {
                SpecialGemPlayAnimParam param = specialGemList[index];
                MatchItem item = sysModel.getItem(param.unitId);
                // Same fallback as the pumpkin case: an item that is missing or not yet special is
                // handed to DelayForSpecialCellBoom.
                if (item != null && item.IsSpecialGem)
                {
                    item.SpecialGemPlay(param);
                }
                else
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForSpecialCellBoom(param));
                }
            }
        }

        public void PlayDreamCellTriggerAnim(VanishItemVanishSubEvent vanishSubEvent)
        {
            // Each non-null trigger animation starts as its own coroutine on the battle scene and
            // is not awaited.
            if (vanishSubEvent.triggerDreamCell == null || vanishSubEvent.triggerDreamCell.Count <= 0)
                return;
            for (int i = 0; i < vanishSubEvent.triggerDreamCell.Count; i++)
            {
                var param = vanishSubEvent.triggerDreamCell[i];
                if (param != null)
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
            }
        }
        /// <summary>
        /// Polls once per frame for up to 10 s until the piece exists and is a pumpkin. If time
        /// runs out, it gives up without exploding.
        /// </summary>
        private IEnumerator DelayForBoom(PumpkinBombExplodeAnimParam pumpkinParam)
        {
            MatchItem item = sysModel.getItem(pumpkinParam.unitId);
            float startTime = Time.time;
            while (item == null || item.IsPumpkin == false)
            {
                if (Time.time - startTime >= 10f)
                {
                    yield break;
                }
                yield return null;
                item = sysModel.getItem(pumpkinParam.unitId);
            }

            item.PumpkinBombExplode(pumpkinParam);
            MatchEffectManager.showPumpkinBoomEffect(item);
        }
        /// <summary>
        /// Same polling as DelayForBoom with the same 10 s limit, but it plays the special-gem
        /// animation.
        /// </summary>
        private IEnumerator DelayForSpecialCellBoom(SpecialGemPlayAnimParam specialParam)
        {
            MatchItem item = sysModel.getItem(specialParam.unitId);
            float startTime = Time.time;
            while (item == null || item.IsSpecialGem == false)
            {
                if (Time.time - startTime >= 10f)
                {
                    yield break;
                }
                yield return null;
                item = sysModel.getItem(specialParam.unitId);
            }

            item.SpecialGemPlay(specialParam);
        }
        /// <summary>
        /// Pieces are looked up by unique id. A piece that is missing or not yet a dragon gem is
        /// retried by DelayForDragon.
        /// </summary>
        public void PlayDragonGemClear(List<int> dragonList)
        {
            for (int index = 0; index < dragonList.Count; ++index)
            {
                var id = dragonList[index];
                MatchItem item = sysModel.getItem(id);
                HotLog.Info("#屠龙# 棋子唯一id:{0}开始消除屠龙宝石", id);
                if (item != null && item.IsDragonGem)
                {
                    HotLog.Info("#屠龙# 棋子唯一id:{0}正式消除屠龙宝石,此时棋子的位置为({1},{2})", id,item.OrderX,item.OrderY);
                    item.ChangeBackNormal(-1);
                }
                else
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForDragon(id));
                }
            }
        }
        /// <summary>
        /// Same flow as PlayDragonGemClear, applied to resonance gems and DelayForResonance.
        /// </summary>
        public void PlayResonanceGemClear(List<int> resonanceList)
        {
            for (int index = 0; index < resonanceList.Count; ++index)
            {
                var id = resonanceList[index];
                MatchItem item = sysModel.getItem(id);
                HotLog.Info("#共振宝石# 棋子唯一id:{0}开始消除共振宝石", id);
                if (item != null && item.IsResonanceGem)
                {
                    HotLog.Info("#共振宝石# 棋子唯一id:{0}正式消除共振宝石,此时棋子的位置为({1},{2})", id,item.OrderX,item.OrderY);
                    item.ChangeBackNormal(-1);
                }
                else
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(DelayForResonance(id));
                }
            }
        }
        public void PlayEnhanceDragonGemClear(VanishItemVanishSubEvent vanishSubEvent)
        {
            // Each non-null animation runs as a separate coroutine and is not awaited by the
            // vanish step.
            List<AnimParam4Buffs> ehanceDragonGemClearList = vanishSubEvent.ehanceDragonGemClearList;
            int dragonCount = ehanceDragonGemClearList == null ? 0 : ehanceDragonGemClearList.Count;
            for (int index = 0; index < dragonCount; ++index)
            {
                var animParam = ehanceDragonGemClearList[index];
                if (animParam != null)
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParam.ExecuteAnim());
            }
        }

        public void PlaySameTimeShowAnimGemClear(VanishItemVanishSubEvent vanishSubEvent)
        {
            AnimParam4SameTimeShow sameTimeShowAnim = vanishSubEvent.SameTimeShow;
            if (sameTimeShowAnim == null)
                return;
            // Started on the battle scene without waiting, so it overlaps the rest of the vanish
            // step.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShowAnim.ExecuteAnim());
        }

        public void PlaySkillEffectAnimParam(VanishItemVanishSubEvent vanishSubEvent)
        {
            List<BattleAlllianceSkillDoEffectAnimParam> effectList = vanishSubEvent.skillEffectList;
            if (effectList == null || effectList.Count <= 0)
                return;
            for (int i = 0; i < effectList.Count; i++)
            {
                var doEffectAnimParam = effectList[i];
                var skillId = doEffectAnimParam.skillId;
                // A new AllianceBattleSkill is built for each effect from the skill's ConfSkill
                // entry. Only its DoEffectAnim coroutine is run here.
                AllianceBattleSkill battleSkill = new AllianceBattleSkill(HotSingleton<BattleManager>.Instance.battleInfo, ConfSkill.Get(skillId), null, () => { }, true, 1, 0);
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(battleSkill.DoEffectAnim(doEffectAnimParam));
            }
        }

        /// <summary>
        /// Polls each frame for up to 3 s, a shorter limit than the pumpkin and special-gem waits.
        /// </summary>
        private IEnumerator DelayForDragon(int unitId)
        {
            MatchItem item = sysModel.getItem(unitId);
            float startTime = Time.time;
            while (item == null || item.IsDragonGem == false)
            {
                if (Time.time - startTime >= 3f)
                {
                    yield break;
                }
                yield return null;
                item = sysModel.getItem(unitId);
            }
            HotLog.Info("#屠龙# 棋子唯一id:{0}等到生成后正式消除屠龙宝石,此时棋子的位置为({1},{2})", unitId,item.OrderX,item.OrderY);
            item.ChangeBackNormal(-1);
        }
        private IEnumerator DelayForResonance(int unitId)
        {
            MatchItem item = sysModel.getItem(unitId);
            float startTime = Time.time;
            while (item == null || item.IsResonanceGem == false)
            {
                if (Time.time - startTime >= 3f)
                {
                    yield break;
                }
                yield return null;
                item = sysModel.getItem(unitId);
            }
            HotLog.Info("#共振宝石# 棋子唯一id:{0}等到生成后正式消除共振宝石,此时棋子的位置为({1},{2})", unitId,item.OrderX,item.OrderY);
            item.ChangeBackNormal(-1);
        }
        /// <summary>
        /// Enlarges and hides each cleared piece, groups it by column in removePreDic, and starts
        /// its clear animation. It then waits slightly less than the duration taken from the first
        /// nonzero animation time.
        /// </summary>
        public IEnumerator PlayCellVanishSpinAnim()
        {
            removePreDic.Clear ();
            int checkSaveArrCount = checkSaveArr.Count;
            float fullDisAppearTime = 0f;
            float curAnimDisAppearTime = 0f;
            for (int i = 0; i < checkSaveArrCount; i++) 
            {
                MatchItem item = checkSaveArr[i];
                item._rectTransform.localScale = _scaleVector2;
                item.OnHide();
                if (removePreDic.ContainsKey(item.OrderX)) 
                {
                    removePreDic[item.OrderX].pushItem(item);
                } 
                else 
                {
                    MoveTeam mt = new MoveTeam();
                    mt.pushItem(item);
                    removePreDic.Add(item.OrderX, mt);
                }
                curAnimDisAppearTime = MatchEffectManager.ShowMatchNewSpine(item);
                // Zero durations leave the value at 0, so a later nonzero duration can still set
                // it.
                if (fullDisAppearTime.Equals(0))
                {
                    fullDisAppearTime = curAnimDisAppearTime;
                }
            }
          yield return new WaitForSeconds(fullDisAppearTime-0.04f);
        }
        /// <summary>
        /// For each column with a moveMap entry, rebuilds checkSaveArr and moveList from the event.
        /// It also works out each cleared piece's target grid item in newGridDic. When moveMap has
        /// a column key, sendMap must have the same key.
        /// </summary>
        void RecoverDataFormLogicEvent(VanishItemVanishSubEvent outputEvent)
        {
            newGridDic.Clear ();
            SysModel.ComboNum = outputEvent.comboNum;
            checkSaveArr.Clear ();
            moveList.Clear ();
            for (int i = 0; i < BattleGridsModel.XLEN; i++) 
            {
                if (outputEvent.moveMap.ContainsKey (i)) 
                {
                    List <VanishGridItem> sendList = outputEvent.sendMap [i];
                    List<VanishGridItem> realNewList = new List<VanishGridItem> ();
                    List<MatchItem> saveList = new List<MatchItem> ();
                    for (int j = 0; j < sendList.Count; j++) 
                    {
                        MatchItem item = sysModel.getItem (sendList[j].x, sendList[j].y);
                        // The event's IsRealChange flag decides which of the two placement rules
                        // below applies to this piece.
                        item.IsRealChange = sendList [j].isRealChange;
                        checkSaveArr.Add (item);
                        saveList.Add (item);
                    }

                    List <VanishGridItem> moveXList = outputEvent.moveMap [i];
                    List<MatchItem> moveItemXArr = new List<MatchItem> ();
                    for(int j = 0; j < moveXList.Count; j++ ) 
                    {
                        MatchItem item = sysModel.getItem (moveXList [j].x, moveXList [j].y);
                        moveItemXArr.Add (item);
                        moveList.Add (item);

                        // Move entries not marked real-change are kept in order for the cleared
                        // pieces that are also not real-change.
                        if (!moveXList [j].isRealChange) 
                        {
                            realNewList.Add (moveXList [j]);
                        }
                    }

                    int sechdStep = 0;
                    for (int j = 0; j < saveList.Count; j++) 
                    {
                        MatchItem item = saveList [j];
                        if (!item.IsRealChange) 
                        {
                            // Pairs such pieces with those entries in order, so there must be at
                            // least as many entries as pieces. sechdStep ends as the number used.
                            newGridDic [item] = realNewList [sechdStep++];
                        }
                    }

                    for (int j = 0; j < moveItemXArr.Count; j++) 
                    {
                        MatchItem item = moveItemXArr [j];
                        // A moving piece that was not cleared drops by the number of real-change
                        // cleared pieces below it. For example, with cleared rows 1 and 3, a piece
                        // at row 4 moves to row 2.
                        if (!saveList.Contains (item)) 
                        {
                            int step = 0;
                            for (int s = 0; s < saveList.Count; s++) 
                            {
                                if (saveList[s].OrderY < item.OrderY && saveList[s].IsRealChange) 
                                {
                                    step++;
                                }
                            }
                            item.OrderY -= step;
                            sysModel.saveItem (item);
                        }
                    }

                    // Real-change cleared pieces take move entries starting here. For example,
                    // with 5 move entries, 2 cleared pieces and sechdStep 0, they take indexes 3
                    // and 4.
                    int moveIndex = moveXList.Count - sendList.Count + sechdStep;
                    int orderStep = 0;
                    for (int j = 0; j < saveList.Count; j++) 
                    {
                        MatchItem item = saveList [j];
                        if (item.IsRealChange) 
                        {
                            VanishGridItem realMove = moveXList [orderStep + moveIndex];
                            orderStep++;
                            newGridDic [item] = realMove;
                        }
                    }
                }
            }
        }

        public IEnumerator ResetMatchAnim(Dictionary<int, MatchItemResetData> resetDataDict)
        {
            // With no reset data, only the board lock is released.
            if (resetDataDict == null)
            {
                Match3Manager.isLocked = false;
                yield break;
            }

            foreach (var item in resetDataDict)
            {
                // Pieces are found by unique id, and ids with no piece are skipped.
                MatchItem matchItem = sysModel.getItem(item.Key);
                if (matchItem != null)
                {
                    matchItem.OrderX = item.Value.OrderX;
                    matchItem.OrderY = item.Value.OrderY;
                    matchItem.Level = item.Value.Level;
                    matchItem._Type = item.Value.Type;
                    HotSingleton<SysModel>.Instance.saveItem(matchItem);
                }
            }

            // Runs after all pieces are saved. The lock is released without waiting for any
            // animation.
            HotSingleton<SysModel>.Instance.resetSel();
            Match3Manager.isLocked = false;
        }



        /// <summary>
        /// Resolves every source and target position before moving anything, so each lookup sees
        /// the board as it was. It then pairs the two lists by index, so lastList must be at least
        /// as long as preList. The board stays locked while the swap and any auto-check play.
        /// </summary>
        public IEnumerator ResetMatch3Anim(BattleItemResetMatch3AnimParam param)
        {

            List<MatchItem> preList = new List<MatchItem>();

            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendLine();

            for(int i = 0; i < param.preList.Count; ++i)
            {
                int xx;
                int yy = 0;
                BaseAnimParam.GetPos(param.preList[i], out xx, out yy);
                preList.Add(sysModel.getItem(xx, yy));
            }

            List<MatchItem> lastList = new List<MatchItem>();
            stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            for (int i = 0; i < param.lastList.Count; ++i)
            {
                int xx;
                int yy = 0;
                BaseAnimParam.GetPos(param.lastList[i], out xx, out yy);
                lastList.Add(sysModel.getItem(xx, yy));

                stringBuilder.AppendLine($"x:{xx}, y:{yy}");
            }

           

            // Both passes take the same pairs in the same order: the first calls
            // SpanItemNoRefresh, the second SpanItemOnlyPos with 400.
            for (int i= 0; i < preList.Count; ++i)
            {
                sysModel.SpanItemNoRefresh(preList[i], lastList[i]);
            }
                

            for (int i = 0; i < preList.Count; ++i)
            {
                sysModel.SpanItemOnlyPos(preList[i], lastList[i], 400);
            }

            Match3Manager.isLocked = true;
            
            yield return new WaitForSeconds(0.5f);
            if (param.autoCheckParam != null)
            {
                yield return param.autoCheckParam.ExecuteAnim();
            }

            

            // If vanish events are already queued, playback starts and the lock stays set;
            // otherwise the board is unlocked.
            var reviceVanishBattleEvent = HotSingleton<BattleEventCenter>.Instance.GetConsumer(
                BattleOutputEventType.Vanish);
            if (reviceVanishBattleEvent.battleEvents.Count > 0)
            {
                MatchEffectManager.screenBattle.StartCoroutine(VanishAllResultWraper(reviceVanishBattleEvent));
            }
            else
            {
                Match3Manager.isLocked = false;
            }

        }

        public Action ResetMatch3()
        {
            return null;
        }
        public Action RandomMatchItemColor(int type)
        {
            return null;
        }

        /// <summary>
        /// Changes every listed piece's type first and refreshes their graphics only in a second
        /// pass. It then waits, plays the optional auto-check, and either starts queued vanish
        /// playback with the board locked or unlocks the board.
        /// </summary>
        public IEnumerator RandomMatchItemColorAnim(BattleRandomMatchItemColorAnimParam param)
        {
            List<MatchItem> itemList = new List<MatchItem>();
            for (var i = 0; i < param.randomList.Count; ++i)
            {
                int xx;
                int yy = 0;
                BaseAnimParam.GetPos(param.randomList[i], out xx, out yy);
                MatchItem item = sysModel.getItem(xx, yy);
                itemList.Add(item);
                item.ChangeTypeNoRefresh(param.type, 1);
            }

            // The refresh uses each piece's _Type as it stands after the first pass has changed
            // every piece.
            for (int i = 0; i < itemList.Count; ++i)
            {
                itemList[i].refreshBitNoPos(itemList[i]._Type);
            }

            
            yield return new WaitForSeconds(0.5f);
            yield return RecursiveAutoCheckAnim(param.autoCheckParam);
            
            var reviceVanishBattleEvent = HotSingleton<BattleEventCenter>.Instance.GetConsumer(
                BattleOutputEventType.Vanish);

            if (reviceVanishBattleEvent.battleEvents.Count > 0)
            {
                Match3Manager.isLocked = true;
                MatchEffectManager.screenBattle.StartCoroutine(VanishAllResultWraper(reviceVanishBattleEvent));
            }
            else
            {
                Match3Manager.isLocked = false;
            }
             
        }
    }
}
