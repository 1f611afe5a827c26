/*
 * Models one cell of a match grid: its position (orderX, orderY), element type and level, plus
 * optional slots marking it as a dragon, pumpkin, dream, resonance or special gem, and an optional
 * enhancement record. Match detection walks outward from the cell through the owning
 * BattleGridsModel, collecting same-type neighbours left, right, up and down, and treats a cross
 * of three or more cells as a match. RulerChecker hands the widest cross among the matched cells
 * to the model's jewelProcess. The explode and trigger methods fire the skill tied to a slot,
 * reset the cell where the trigger asks for it, and wrap the result in an animation parameter
 * tagged with unitId.
 */
using System.Collections.Generic;
using System.Text;

namespace Hot_Project.BattleLogic
{
    public class BattleGridItem
    {
        /// <summary>
        /// Column and row of the cell in the model; the neighbour scans compare against these so
        /// they stop at the cell itself.
        /// </summary>
        public int orderX;

        public int orderY;

        public int level;

        /// <summary>
        /// Element type used by every match comparison; a neighbour joins a run only when its type
        /// equals the one being scanned for.
        /// </summary>
        public int type;

        public int unitId;

        /// <summary>
        /// Set by RulerChecker once this cell has started a match; listProcess scores checked cells
        /// differently when choosing the widest cross.
        /// </summary>
        public bool hasChecked;

        public int isOldSpicelChange;

        /// <summary>
        /// Enhancement record; null means no enhancement, and each Set/setEnhance call below wipes
        /// the previous contents before writing new ones.
        /// </summary>
        public BattleGridItemAddData addData;

        /// <summary>
        /// Dragon gem slot; getMiData creates it on demand, after which setEnhanceDragonHuman acts
        /// on it.
        /// </summary>
        private MatchItemData miData;

        public BattleGridsModel model;

        private MatchItemData pumpkinData;

        private MatchItemData dreamCell;

        private MatchItemData resonanceData;

        public MatchItemData SpecialCell;

        public List<BattleGridItem> superBoomedList;

        /// <summary>
        /// Reset to true by changeToPumpkin and both refresh methods.
        /// </summary>
        public bool isRealChange = true;

        public MatchItemData DreamCell
        {
            get { return dreamCell; }
            set { dreamCell = value; }
        }

        /// <summary>
        /// Makes the cell a special gem and drops the dream, dragon, resonance and pumpkin slots so
        /// only the special slot remains.
        /// </summary>
        public void changeToSpecialCell(MatchItemData matchItemData)
        {
            SpecialCell = matchItemData;
            DreamCell = null;
            miData = null;
            resonanceData = null;
            pumpkinData = null;
        }

        public MatchItemData getSpecialCellData()
        {
            return SpecialCell;
        }

        public void setSpecialCellData(MatchItemData value)
        {
            SpecialCell = value;
        }

        /// <summary>
        /// Sets the pumpkin slot, resets the change flags and drops the dragon and resonance slots;
        /// the dream and special slots are left as they are.
        /// </summary>
        public void changeToPumpkin(MatchItemData matchItemData)
        {
            pumpkinData = matchItemData;
            isRealChange = true;
            isOldSpicelChange = 0;
            miData = null;
            resonanceData = null;
        }

        /// <summary>
        /// Sets the dream slot and drops the dragon and resonance slots, keeping the pumpkin and
        /// special slots.
        /// </summary>
        public void ChangeToDreamCell(MatchItemData data)
        {
            DreamCell = data;
            miData = null;
            resonanceData = null;
        }

        /// <summary>
        /// Creates an empty MatchItemData on first use, so this never returns null; isDragonGem
        /// still depends on the gem type held inside.
        /// </summary>
        public MatchItemData getMiData()
        {
            if (miData == null)
            {
                miData = new MatchItemData();
            }

            return miData;
        }

        public void setMiData(MatchItemData value)
        {
            miData = value;
        }

        /// <summary>
        /// Same on-demand creation as getMiData, for the resonance slot.
        /// </summary>
        public MatchItemData getResonanceData()
        {
            if (resonanceData == null)
            {
                resonanceData = new MatchItemData();
            }

            return resonanceData;
        }

        public void setResonanceData(MatchItemData value)
        {
            resonanceData = value;
        }

        /// <summary>
        /// Keeps only the resonance slot; every other gem slot is cleared.
        /// </summary>
        public void changeToResonanceData(MatchItemData matchItemData)
        {
            SpecialCell = null;
            DreamCell = null;
            miData = null;
            resonanceData = matchItemData;
            pumpkinData = null;
        }

        /// <summary>
        /// unitId comes from IDGenerator and is what the returned animation parameters use to point
        /// back at this cell.
        /// </summary>
        public BattleGridItem(BattleGridsModel model)
        {
            this.model = model;
            unitId = IDGenerator.GenerateID();
        }

        /// <summary>
        /// A new record takes both values as given, even zeros. An existing record is cleared
        /// first, which also wipes buff lists and attack enhancement, and is refilled only when
        /// either value is nonzero; e.g. SetEnhancePower(0, 0) leaves an existing record empty but
        /// present.
        /// </summary>
        public void SetEnhancePower(int add4Hero, int add4Monster)
        {
            if (addData == null)
            {
                addData = new BattleGridItemAddData
                {
                    manaAdd4Hero = add4Hero,
                    manaAdd4Monster = add4Monster
                };
            }
            else
            {
                addData.Clear();
                if (add4Hero != 0 || add4Monster != 0)
                {
                    addData.manaAdd4Hero = add4Hero;
                    addData.manaAdd4Monster = add4Monster;
                }
            }
        }

        /// <summary>
        /// Copies both lists into the record's own lists after clearing it, so the caller's list
        /// instances are not kept. As with SetEnhancePower, any earlier mana or attack enhancement
        /// is wiped.
        /// </summary>
        public void SetEnhanceBuffAdd(List<int> add4Hero, List<int> add4Monster)
        {
            if (addData == null)
            {
                addData = new BattleGridItemAddData();
                addData.buffSnList4Hero.AddRange(add4Hero);
                addData.buffSnlist4Monster.AddRange(add4Monster);
            }
            else
            {
                addData.Clear();
                if (add4Hero != null || add4Monster != null)
                {
                    addData.buffSnList4Hero.AddRange(add4Hero);
                    addData.buffSnlist4Monster.AddRange(add4Monster);
                }
            }
        }

        /// <summary>
        /// Same replace rule: an existing record is cleared and refilled only when value is
        /// nonzero, so a zero value also drops enhanceType.
        /// </summary>
        public void setEnhanceAtk(int value, int enhanceType)
        {
            if (addData == null)
            {
                addData = new BattleGridItemAddData
                {
                    enhanceAtk = value,
                    enhanceType = enhanceType
                };
            }
            else
            {
                addData.Clear();
                if (value != 0)
                {
                    addData.enhanceAtk = value;
                    addData.enhanceType = enhanceType;
                }
            }
        }

        /// <summary>
        /// Uses enhanceType 0.
        /// </summary>
        public void setEnhanceAtk(int value)
        {
            setEnhanceAtk(value, 0);
        }

        /// <summary>
        /// Has no effect while the dragon slot is null, so it only reaches a slot made earlier by
        /// setMiData or getMiData.
        /// </summary>
        public void setEnhanceDragonHuman(AbstractBattleUnit enhanceDragonHuman)
        {
            if (miData != null)
            {
                miData.setEhanceDragonHuman(enhanceDragonHuman);
            }
        }

        /// <summary>
        /// Clears and discards the record, so the next Set call starts from a fresh one.
        /// </summary>
        public void cancelEnhance()
        {
            if (addData != null)
            {
                addData.Clear();
                addData = null;
            }
        }

        /// <summary>
        /// Sets only the type; level and change flags are untouched, unlike refreshBitNoPos.
        /// </summary>
        public void initBit(int type)
        {
            this.type = type;
        }

        /// <summary>
        /// Collects same-type neighbours on row y to the left and right of column x and returns
        /// them only when there are at least two, which with this cell makes a run of three;
        /// otherwise the list is empty. Order is left neighbours nearest first, then this cell if
        /// includeMine, then right neighbours nearest first; e.g. types A A [A] B at columns 0-3
        /// with this cell at 2 give [col1, col0, self].
        /// </summary>
        public List<BattleGridItem> GetAxisX(int x, int y, int elementType, bool includeMine)
        {
            List<BattleGridItem> left = GetLeft(x, y, elementType);
            List<BattleGridItem> right = GetRight(x, y, elementType);
            List<BattleGridItem> list = new List<BattleGridItem>();
            if (left.Count + right.Count > 1)
            {
                list.AddRange(left);
                if (includeMine)
                {
                    list.Add(this);
                }

                list.AddRange(right);
                return list;
            }

            return list;
        }

        /// <summary>
        /// Vertical counterpart of GetAxisX: up neighbours nearest first, then optionally this
        /// cell, then down neighbours, returned only when there are two or more.
        /// </summary>
        public List<BattleGridItem> GetAxisY(int x, int y, int elementType, bool includeMine)
        {
            List<BattleGridItem> up = GetUp(x, y, elementType);
            List<BattleGridItem> down = GetDown(x, y, elementType);
            List<BattleGridItem> list = new List<BattleGridItem>();
            if (up.Count + down.Count > 1)
            {
                list.AddRange(up);
                if (includeMine)
                {
                    list.Add(this);
                }

                list.AddRange(down);
                return list;
            }

            return list;
        }

        /// <summary>
        /// Horizontal run, this cell, vertical run. Each axis adds either nothing or at least two
        /// cells, so the count is 1, 3 or more, never 2; three or more means at least one axis
        /// formed a line of three. In a T or L shape the shared cell is added once.
        /// </summary>
        public List<BattleGridItem> GetCrossPathList(int elementType)
        {
            List<BattleGridItem> list = new List<BattleGridItem>();
            list.AddRange(GetAxisX(orderX, orderY, elementType, false));
            list.Add(this);
            list.AddRange(GetAxisY(orderX, orderY, elementType, false));
            return list;
        }

        /// <summary>
        /// Matches against this cell's own type.
        /// </summary>
        public List<BattleGridItem> GetCrossPathList()
        {
            return GetCrossPathList(type);
        }

        /// <summary>
        /// On a match, hands the cells to listProcess and only then sets hasChecked, so this cell
        /// is still unchecked while listProcess weighs it.
        /// </summary>
        public bool RulerChecker()
        {
            List<BattleGridItem> crossPathList = GetCrossPathList();
            if (crossPathList.Count >= 3)
            {
                listProcess(crossPathList);
                hasChecked = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same match test without listProcess or hasChecked, for probing a cell without side
        /// effects.
        /// </summary>
        public bool RulerCheckerQuickly()
        {
            if (GetCrossPathList().Count >= 3)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks which cell's cross goes to the model. Unchecked cells are scored by the length of
        /// their own cross, checked ones by the size of the incoming list; the first strictly
        /// larger score wins, so ties keep the earlier cell. Example: this cell closes a row of
        /// three and its right neighbour also heads a vertical pair, so that neighbour's cross has
        /// 5 cells and beats this cell's 3, and jewelProcess receives the L-shaped group of 5.
        /// </summary>
        private void listProcess(List<BattleGridItem> list)
        {
            int longestPathCount = 0;
            BattleGridItem battleGridItem = null;
            var i = 0;
            var count = list.Count;
            while (i < count)
            {
                BattleGridItem battleGridItem2 = list[i];
                if (!battleGridItem2.hasChecked)
                {
                    List<BattleGridItem> crossPathList = battleGridItem2.GetCrossPathList();
                    if ((longestPathCount == 0) || (crossPathList.Count > longestPathCount))
                    {
                        longestPathCount = crossPathList.Count;
                        battleGridItem = battleGridItem2;
                    }
                }
                else if ((longestPathCount == 0) || (list.Count > longestPathCount))
                {
                    longestPathCount = list.Count;
                    battleGridItem = battleGridItem2;
                }

                i++;
            }

            // battleGridItem is set on the first pass because the score starts at 0, and
            // RulerChecker only calls this with at least three cells.
            model.jewelProcess(battleGridItem.GetCrossPathList(), this);
        }

        /// <summary>
        /// Walks left from x-1 until the grid edge, an empty cell, a different type, or this cell's
        /// own column; the last stop keeps the scan from counting this cell when called from
        /// another column.
        /// </summary>
        private List<BattleGridItem> GetLeft(int x, int y, int elementType)
        {
            List<BattleGridItem> list = new List<BattleGridItem>();
            for (int i = x - 1; i >= 0; i--)
            {
                BattleGridItem item = model.getItem(i, y);
                if (i == orderX || item == null || item.type != elementType)
                {
                    break;
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Walks right up to BattleGridsModel.XLEN - 1 with the same stop rules as GetLeft.
        /// </summary>
        private List<BattleGridItem> GetRight(int x, int y, int elementType)
        {
            List<BattleGridItem> list = new List<BattleGridItem>();
            for (int i = x + 1; i < BattleGridsModel.XLEN; i++)
            {
                BattleGridItem item = model.getItem(i, y);
                if (i == orderX || item == null || item.type != elementType)
                {
                    break;
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Walks toward higher row indices up to YLEN - 1, stopping like GetLeft but on this cell's
        /// own row.
        /// </summary>
        private List<BattleGridItem> GetDown(int x, int y, int elementType)
        {
            List<BattleGridItem> list = new List<BattleGridItem>();
            for (int i = y + 1; i < BattleGridsModel.YLEN; i++)
            {
                BattleGridItem item = model.getItem(x, i);
                if (i == orderY || item == null || item.type != elementType)
                {
                    break;
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Walks toward row 0 with the same stop rules as GetDown.
        /// </summary>
        private List<BattleGridItem> GetUp(int x, int y, int elementType)
        {
            List<BattleGridItem> list = new List<BattleGridItem>();
            for (int i = y - 1; i >= 0; i--)
            {
                BattleGridItem item = model.getItem(x, i);
                if (i == orderY || item == null || item.type != elementType)
                {
                    break;
                }

                list.Add(item);
            }

            return list;
        }

        public void change(int value)
        {
            type = value;
        }

        /// <summary>
        /// Sets type and level directly without touching the change flags or gem slots.
        /// </summary>
        public void changeTypeNoRefresh(int value, int level)
        {
            type = value;
            this.level = level;
        }

        /// <summary>
        /// Resets the cell to level 1 with the given type and clears the change flags; position and
        /// gem slots are not touched.
        /// </summary>
        public void refreshBitNoPos(int type)
        {
            level = 1;
            isRealChange = true;
            isOldSpicelChange = 0;
            this.type = type;
        }

        /// <summary>
        /// Like refreshBitNoPos, but the new type is drawn from the model's random source, passing
        /// the logic model, the random kind and args through.
        /// </summary>
        public void refreshBit(BattleRandomType type, params object[] args)
        {
            level = 1;
            isRealChange = true;
            isOldSpicelChange = 0;
            this.type = model.getRandom().getRandomNum(model.logicModel, type, args);
        }

        /// <summary>
        /// Clears the dragon, pumpkin, resonance and special slots but keeps the dream slot and
        /// level; changeBackNormal clears the dream slot as well.
        /// </summary>
        public void clearGemData()
        {
            miData = null;
            pumpkinData = null;
            resonanceData = null;
            SpecialCell = null;
        }

        /// <summary>
        /// A dragon slot counts only when its gem type, read as a byte, is nonzero.
        /// </summary>
        public bool isDragonGem()
        {
            return miData != null && (byte)miData.getGemType() != 0;
        }

        public bool isResonanceGem()
        {
            return resonanceData != null && (byte)resonanceData.getGemType() != 0;
        }

        public bool isPumpkin()
        {
            return pumpkinData != null;
        }

        /// <summary>
        /// Needs both a nonzero owner type and a nonzero gem type.
        /// </summary>
        public bool isSpecialGem()
        {
            return SpecialCell != null && (int)SpecialCell.getSpecialGemOwnerType() != 0 &&
                   (int)SpecialCell.getSpecialGemType() != 0;
        }

        public bool IsDreamCell()
        {
            return DreamCell != null;
        }

        /// <summary>
        /// Returns null unless the cell is a pumpkin. The skill runs before any reset so it sees
        /// the pumpkin state; triggerType 1 then clears all slots keeping the level, 2 clears them
        /// and sets level 1, and any other value leaves the pumpkin in place. castSkillAnim is null
        /// when the skill result is not an Impact218CastSkillAnimParam.
        /// </summary>
        public object pumpkinBombExplode(int triggerType)
        {
            if (!isPumpkin())
            {
                return null;
            }

            object obj = Impact218_Pumpkin_Bomb.getInstance().castSkill(this, triggerType, model.logicModel);
            switch (triggerType)
            {
                case 1:
                    changeBackNormal();
                    break;
                case 2:
                    changeBackNormal(1);
                    break;
            }

            return new PumpkinBombExplodeAnimParam
            {
                castSkillAnim = (obj as Impact218CastSkillAnimParam), unitId = unitId, triggerType = triggerType
            };
        }

        /// <summary>
        /// Same flow as pumpkinBombExplode for special gems, with the same triggerType handling.
        /// </summary>
        public object specialGemExplode(int triggerType)
        {
            if (!isSpecialGem())
            {
                return null;
            }

            object obj = ImpactCreateSpecialGem.getInstance().castSkill(this, triggerType, model.logicModel);
            switch (triggerType)
            {
                case 1:
                    changeBackNormal();
                    break;
                case 2:
                    changeBackNormal(1);
                    break;
            }

            return new SpecialGemPlayAnimParam
            {
                castSkillAnim = (obj as ImpactSpecialGemCastSkillAnimParam), unitId = unitId, triggerType = triggerType
            };
        }

        /// <summary>
        /// Returns null unless there is a dragon gem with an enhancing unit. With data2 0 the buff
        /// on that unit is removed at once; with data2 1 one counter is zeroed per call,
        /// attackedNum before attackNum, and the buff goes once both are zero, e.g. attackedNum 2
        /// and attackNum 3 survive one call and are removed on the next. Other data2 values leave
        /// the buff, and a buff animation for the unit is returned even when no buff was found.
        /// </summary>
        public object clearEhanceDragonGem()
        {
            if (!isDragonGem() || miData == null || miData.getEhanceDragonHuman() == null)
            {
                return null;
            }

            AbstractBattleUnit ehanceDragonHuman = miData.getEhanceDragonHuman();
            BattleBuff battleBuff = ehanceDragonHuman.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0, false);
            if (battleBuff != null)
            {
                if (battleBuff.conf.data2 == 0)
                {
                    ehanceDragonHuman.clearBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, false);
                }
                else if (battleBuff.conf.data2 == 1)
                {
                    if (battleBuff.attackedNum != 0)
                    {
                        battleBuff.attackedNum = 0;
                    }
                    else if (battleBuff.attackNum != 0)
                    {
                        battleBuff.attackNum = 0;
                    }
                    else
                    {
                        ehanceDragonHuman.clearBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, false);
                    }

                    if (battleBuff.attackedNum == 0 && battleBuff.attackNum == 0)
                    {
                        ehanceDragonHuman.clearBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, false);
                    }
                }
            }

            var animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(ehanceDragonHuman, true, false);
            return animParam4Buffs;
        }

        /// <summary>
        /// Returns null unless the dream slot is set; the skill runs first, then every slot is
        /// cleared while the level stays.
        /// </summary>
        public object TriggerDreamCell()
        {
            if (!IsDreamCell())
            {
                return null;
            }

            object obj = Impact279_CreateDreamCell.getInstance().TriggerSkill(model.logicModel, this);
            changeBackNormal();
            return new AnimParam4TriggerDreamCell
            {
                skillDoEffect = (obj as AnimParamBase), unitId = unitId
            };
        }

        /// <summary>
        /// Passes this cell's type to the skill and returns its result, which may be null.
        /// </summary>
        public object TriggerDaftnessSkill()
        {
            object obj = Impact445_DaftnessBuff.getInstance().ExecuteFriendGetHurt(model.logicModel, type);
            if (obj != null)
            {
                return obj;
            }

            return null;
        }

        /// <summary>
        /// Clears all five gem slots; level changes only for a positive argument, so
        /// changeBackNormal() with -1 keeps it.
        /// </summary>
        public void changeBackNormal(int level)
        {
            if (level > 0)
            {
                this.level = level;
            }

            pumpkinData = null;
            dreamCell = null;
            miData = null;
            resonanceData = null;
            SpecialCell = null;
        }

        public void changeBackNormal()
        {
            changeBackNormal(-1);
        }

        /// <summary>
        /// Formats as type.level(x, y); e.g. type 3, level 1 at column 2, row 5 gives "3.1(2, 5)".
        /// </summary>
        public string toString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(type);
            stringBuilder.Append(".");
            stringBuilder.Append(level);
            stringBuilder.Append("(").Append(orderX).Append(", ").Append(orderY).Append(")");
            return stringBuilder.ToString();
        }

        public MatchItemData getPumpkinData()
        {
            return pumpkinData;
        }

        public void setPumpkinData(MatchItemData pumpkinData)
        {
            this.pumpkinData = pumpkinData;
        }
    }
}
