/*
 * Factory methods that wrap each phase of a piece-elimination pass in a battle output event of
 * type Vanish: entry end, begin, swap rollback, board reset, item elimination, bomb blasts, grid
 * fights, automatic checks and end. Each factory returns a new event holding one sub-event, which
 * is either built here from the arguments or passed in already built. Begin, End, Boom, both
 * ItemVanish overloads and AutoCheck also write an info log line.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 清消阶段事件记录实体类
    /// </summary>
    public class BattleVanishOutputEvent : BattleOutputEvent
    {
        public override BattleOutputEventType eventType
        {
            get
            {
                return BattleOutputEventType.Vanish;
            }
        }

        /// <summary>
        /// The single sub-event carried by this event, set by every factory below.
        /// </summary>
        public VanishSubEvent vanishEvent;
        
        /// <summary>
        /// 开始检查上一个棋子移动后形成的消除
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_EntryEnd()
        {
            // EntryEnd, Begin and End all use the base sub-event class and differ only in the type
            // value passed to it.
            return new BattleVanishOutputEvent() {vanishEvent = new VanishSubEvent(VanishSubEventType.EntryEnd)};
        }

        /// <summary>
        /// 检查出有棋子消除
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_Begin()
        {
            HotLog.Info("#事件# 棋子消除事件开始");
            return new BattleVanishOutputEvent() { vanishEvent = new VanishSubEvent(VanishSubEventType.Begin) };
        }

        /// <summary>
        /// 生成回退棋子移动的战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent CreateGoBack(BattleMoveMatchInputEvent moveMatchInputEvent)
        {
            // The exchange item's indices become item 1 and the operation item's indices become
            // item 2.
            return new BattleVanishOutputEvent()
            {
                vanishEvent = new VanishGoBackEvent()
                {
                    GridItem1X = moveMatchInputEvent.ExchangeItemIndexX,
                    GridItem1Y = moveMatchInputEvent.ExchangeItemIndexY,
                    GridItem2X = moveMatchInputEvent.OperationItemIndexX,
                    GridItem2Y = moveMatchInputEvent.OperationItemIndexY,
                }
            };
        }

        /// <summary>
        /// 生成回退棋子移动的战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent CreateGoBack(BattleGridItem value, BattleGridItem lastSelItem)
        {
            // Returns null rather than an event when either item is null. Otherwise the previously
            // selected item becomes item 1 and the new one item 2, each by its order coordinates.
            if (value == null || lastSelItem == null)
            {
                return null;
            }
            return new BattleVanishOutputEvent()
            {
                vanishEvent = new VanishGoBackEvent()
                {
                    GridItem1X = lastSelItem.orderX,
                    GridItem1Y = lastSelItem.orderY,
                    GridItem2X = value.orderX,
                    GridItem2Y = value.orderY,
                }
            };
        }
        
        /// <summary>
        /// 生成重置棋子的战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent CreateResetMatch(Dictionary<int, MatchItemResetData> resetData)
        {
            // The dictionary is stored by reference, so later changes by the caller show up in the
            // event.
            return new BattleVanishOutputEvent()
            {
                vanishEvent = new VanishResetMatchEvent()
                {
                    ResetData = resetData
                }
            };
        }
        /// <summary>
        /// 生成检查结束的战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_End()
        {
            HotLog.Info("#事件# 棋子消除事件正经结束");
            return new BattleVanishOutputEvent(){vanishEvent = new VanishSubEvent( VanishSubEventType.End)};
        }

        /// <summary>
        /// 生成炸弹消除战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_Boom(List<List<BattleGridItem>> boomBoCiArr)
        {
            HotLog.Info("#事件# 棋子消除事件炸弹");
            return new BattleVanishOutputEvent()
            {
                vanishEvent = new VanishBoomSubEvent(boomBoCiArr)
            };
        }

        /// <summary>
        /// 生成棋子消除战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_ItemVanish(bool isComoboNext, List<BattleSolderGrid> soliderGrid,
            Dictionary<BattleSolderGrid, bool> sendDic, int comboNum, List<BattleGridItem> moveList,
            BMMatch3ResultAnimParam match3ResultParam,CheckDie2AnimParam refreshMapParam)
        {
            HotLog.Info("#事件# 棋子消除事件消除");
            // The two animation parameters are not constructor arguments, so they are attached
            // after the sub-event is built.
            VanishItemVanishSubEvent subEvent =new VanishItemVanishSubEvent(isComoboNext, soliderGrid, sendDic, comboNum, moveList);
            subEvent.BMMatch3ResultAnimaParam = match3ResultParam;
            subEvent.refreshMapParam = refreshMapParam;
            return new BattleVanishOutputEvent()
            {
                vanishEvent = subEvent
            };
        }
        
        /// <summary>
        /// 生成棋子消除战报
        /// </summary>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_ItemVanish(VanishItemVanishSubEvent vanishEvent)
        {
            HotLog.Info("#事件# 棋子消除事件消除");
            
            // Wraps a prebuilt sub-event unchanged; a null argument yields an event with no
            // sub-event.
            return new BattleVanishOutputEvent()
            {
                vanishEvent = vanishEvent
            };
        }

        /// <summary>
        /// 生成战斗战报
        /// </summary>
        /// <param name="fightDatas"></param>
        /// <returns></returns>
        public static BattleVanishOutputEvent Create_GridFight(List<VanishGridFightData> fightDatas)
        {
            // Unlike Begin and End, the grid-fight factories log nothing.
            return new BattleVanishOutputEvent()
            {
                vanishEvent = new VanishGridFightSubEvent(fightDatas)
            };
        }
        
        /// <summary>
        /// Overload for a prebuilt grid-fight sub-event, which is stored as is.
        /// </summary>
        public static BattleVanishOutputEvent Create_GridFight(VanishGridFightSubEvent subEvent)
        {
            return new BattleVanishOutputEvent()
            {
                vanishEvent = subEvent
            };
        }

        public static BattleVanishOutputEvent Create_AutoCheck(VanishAutoCheckEvent subEvent)
        {
            HotLog.Info("#事件# 棋子消除事件自动检查");
            return new BattleVanishOutputEvent()
            {
                vanishEvent = subEvent
            };
        }
    }
}
