/*
 * Builds the vanish sub-events of a battle turn. Each sub-event takes the next number from a
 * static counter shared by every subclass, and carries a type tag fixed by its constructor. The
 * vanish kind groups wrapped grid items by their x value into sorted lists and stores animation
 * parameter lists handed in through its setters. The reset kind holds only a dictionary of reset
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hot_Project.BattleLogic
{
    public class VanishItemVanishSubEvent : VanishSubEvent
    {
        public BMMatch3ResultAnimParam BMMatch3ResultAnimaParam;
        
        public CheckDie2AnimParam refreshMapParam;
        public AutoCheckAnimParam autoCheckAnimParam;
        
        /// <summary>
        /// Only the five-argument constructor sets isComoboNext and comboNum. The parameterless one
        /// leaves them false and 0.
        /// </summary>
        public bool isComoboNext;
        public int comboNum;
        public Dictionary<int, List<VanishGridItem>> sendMap;
        public Dictionary<int, List<VanishGridItem>> moveMap;
        public bool needClearSpecialGemPower;
        
        //南瓜怪炸弹
        public List<PumpkinBombExplodeAnimParam> pumpkinBoomList;
        
        public List<AnimParam4Buffs> ehanceDragonGemClearList;
        public List<int> dragonGemList;
        public List<int> resonanceGemList;
        public List<AnimParamBase> triggerDreamCell;
        public List<SpecialGemPlayAnimParam> specialGemList;
        public AnimParam4SameTimeShow SameTimeShow;
        public List<BattleAlllianceSkillDoEffectAnimParam> skillEffectList;

        /// <summary>
        /// The maps, lists and animation parameters stay null until the matching setter is called.
        /// </summary>
        public VanishItemVanishSubEvent() : base(VanishSubEventType.Vanish)
        {
        }

        public void SetNeedClearSpecialGemPower(bool needClearSpecialGemPower)
        {
            this.needClearSpecialGemPower = needClearSpecialGemPower;
        }

        public void SetPumpkinBoomList(List<PumpkinBombExplodeAnimParam> pumpkinList)
        {
            pumpkinBoomList = pumpkinList;
        }

        public void SetSpecialGemList(List<SpecialGemPlayAnimParam> specialGemList)
        {
            this.specialGemList = specialGemList;
        }

        public void SetSameTimeShowAnimParam(AnimParam4SameTimeShow SameTimeShow)
        {
            this.SameTimeShow = SameTimeShow;
        }

        public void SetSkillEffectList(List<BattleAlllianceSkillDoEffectAnimParam> skillEffectList)
        {
            this.skillEffectList = skillEffectList;
        }

        public void SetEhanceDragonGemClearList(List<AnimParam4Buffs> ehanceDragonGemClearList)
        {
            this.ehanceDragonGemClearList = ehanceDragonGemClearList;
        }

        public void SetSendList(List<BattleSolderGrid> soliderGrid, Dictionary<BattleSolderGrid, bool> sendDic)
        {
            // Calling this replaces any earlier sendMap. Each soldier grid is wrapped together
            // with sendDic and filed under its x value. Grids with x values 2, 2 and 5 give two
            // keys: 2 holding two items and 5 holding one.
            sendMap = new Dictionary<int, List<VanishGridItem>>();
            for (int i = 0; i < soliderGrid.Count; i++)
            {
                var it = new VanishGridItem(sendDic, soliderGrid[i]);
                if (!sendMap.ContainsKey(it.x))
                {
                    sendMap[it.x] = new List<VanishGridItem>();
                }

                var list = sendMap[it.x];
                list.Add(it);
                // The list is re-sorted after every add, so each bucket is in
                // VanishGridItem.ItemSort order whenever the loop stops.
                list.Sort(VanishGridItem.ItemSort);
            }
        }

        public void SetMoveMap(List<BattleGridItem> moveList, HashSet<BattleGridItem> set)
        {
            moveMap = new Dictionary<int, List<VanishGridItem>>();
            for (int i = 0; i < moveList.Count; i++)
            {
                var it = new VanishGridItem(moveList[i]);
                // Items found in set are still stored, but with isRealChange false. Only items
                // missing from set are marked true.
                it.isRealChange = !set.Contains(moveList[i]);
                if (!moveMap.ContainsKey(it.x))
                {
                    moveMap[it.x] = new List<VanishGridItem>();
                }

                var list = moveMap[it.x];
                list.Add(it);
                list.Sort(VanishGridItem.ItemSort);
            }
        }
        
        /// <summary>
        /// Fills sendMap and moveMap the same way as SetSendList and SetMoveMap. Move items here
        /// never get isRealChange assigned, so they keep whatever VanishGridItem's constructor
        /// gives them.
        /// </summary>
        public VanishItemVanishSubEvent(bool isComoboNext, List<BattleSolderGrid> soliderGrid, Dictionary<BattleSolderGrid, bool> sendDic, int comboNum, List<BattleGridItem> moveList)
            : base(VanishSubEventType.Vanish)
        {
            this.isComoboNext = isComoboNext;
            this.comboNum = comboNum;
            
            sendMap = new Dictionary<int, List<VanishGridItem>>();
            moveMap = new Dictionary<int, List<VanishGridItem>>();
            for (int i = 0; i < soliderGrid.Count; i++)
            {
                var it = new VanishGridItem(sendDic, soliderGrid[i]);
                if (!sendMap.ContainsKey(it.x))
                {
                    sendMap[it.x] = new List<VanishGridItem>();
                }

                var list = sendMap[it.x];
                list.Add(it);
                list.Sort(VanishGridItem.ItemSort);
            }

            for (int i = 0; i < moveList.Count; i++)
            {
                var it = new VanishGridItem(moveList[i]);
                if (!moveMap.ContainsKey(it.x))
                {
                    moveMap[it.x] = new List<VanishGridItem>();
                }

                var list = moveMap[it.x];
                list.Add(it);
                list.Sort(VanishGridItem.ItemSort);
            }
        }

        /// <summary>
        /// The list reference is stored as passed, so changes the caller makes later show up here.
        /// </summary>
        public void SetDragonGemList(List<int> dragonGemList)
        {
            this.dragonGemList = dragonGemList;
        }

        public void SetResonanceGemList(List<int> resonanceGemList)
        {
            this.resonanceGemList = resonanceGemList;
        }
    }

    public class VanishResetMatchEvent : VanishSubEvent
    {
        /// <summary>
        /// Null until a caller assigns it. The meaning of the int key is not set by this class.
        /// </summary>
        public Dictionary<int, MatchItemResetData> ResetData;
        
        public VanishResetMatchEvent() 
            : base(VanishSubEventType.ResetMatch)
        {
        }
    }

    /// <summary>
    /// A plain holder of two order values plus a type and a level, read per key from
    /// VanishResetMatchEvent.ResetData.
    /// </summary>
    public class MatchItemResetData
    {
        public int OrderX;
        public int OrderY;
        
        public int Type;
        public int Level;
    }
    
    public class VanishSubEvent
    {
        /// <summary>
        /// All sub-event types share this counter, and nothing here resets it, so index reflects
        /// creation order across the whole program run.
        /// </summary>
        public static int counter;
        public int index;
        public VanishSubEventType type { get; private set; }

        public VanishSubEvent(VanishSubEventType type)
        {
            // Post-increment hands out the current value first. The first sub-event gets index 0
            // and leaves counter at 1.
            index = counter++;
            this.type = type;
        }
    }
}
