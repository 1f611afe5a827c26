/*
 * Holds a 7-by-5 match-three board: cellList addresses items as [x][y], and cellArr keeps the same
 * items in creation order. init sets colour weights by battle type and fills every cell, from
 * randomjewel or a guide layout. It then calls itself to reroll the board when no swap can make a
 * line of three or when a line already matches. CheckOperate handles player input: it accepts only
 * orthogonal neighbours and tests them with RulerChecker, which stores both crosses in fields that
 * are then handed to CalculateManager. When nothing matches, the swap is undone and ResetMatch
 * sends the events. jewelProcess2, listProcess and reGroup promote a cell to a bomb for a match of
 * four and to magic for five or more.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hot_Project.BattleLogic;

public class BattleGridsModel
{
    //x坐标上的棋子个数
    public static int XLEN = 7;
    //y坐标上的棋子个数
    public static int YLEN = 5;

    /// <summary>
    /// Five colours used for default boards; setElement stores each entry's weight at index value
    /// minus 1.
    /// </summary>
    private static int[] ELEMENT_INIT = { (int)ElementType.ET_RED, (int)ElementType.ET_GREEN, (int)ElementType.ET_BLUE, (int)ElementType.ET_PURPLE, (int)ElementType.ET_YELLOW };
    /// <summary>
    /// Display label per element type, read by ToString; a type with no entry here makes ToString
    /// throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, string> colorMap = new Dictionary<int, string>(){
        { (int)ElementType.ET_RED,"红"},
        { (int)ElementType.ET_GREEN,"绿"},
        { (int)ElementType.ET_BLUE,"蓝"},
        { (int)ElementType.ET_PURPLE,"紫"},
        { (int)ElementType.ET_YELLOW,"黄"}

    };
    /// <summary>
    /// Guide layout rows keyed by column x, filled by InitNewGuiGridMap; GetRoundType keeps reading
    /// lineN fields from them for refills.
    /// </summary>
    private Dictionary<int, ConfElement> CurElementDic = new();
    /// <summary>
    /// Per-column number of the next lineN field to read: it starts at 1 and is bumped once per
    /// initial cell, so after a 5-tall column it is 6 and the first refill reads line6.
    /// </summary>
    private Dictionary<int, int> CurElementUseDic = new();

    /// <summary>
    /// Builds the jagged array column-first, so x must be below XLEN and y below YLEN; every slot
    /// is null until saveItem fills it.
    /// </summary>
    static BattleGridItem[][] StaticInitGridItem()
    {
        BattleGridItem[][] cellList = new BattleGridItem[XLEN][];
        for (int i = 0; i < XLEN; i++)
        {
            cellList[i] = new BattleGridItem[YLEN];
        }
        return cellList;
    }

    //棋子列表
    public List<BattleGridItem> cellArr = new List<BattleGridItem>(35);
    public BattleGridItem[][] cellList = StaticInitGridItem();
    //上次操作的节点// 两次操作的相同节点
    public int comboNum;
    public int waveNum;
    public BattleGridItem lastSelItem;
    //每个坐标可以交换的位置
    public List<BattleGridItem> checkSaveArr = new List<BattleGridItem>();

    //每个坐标可以交换的位置
    public List<BattleGridItem> boomArr = new List<BattleGridItem>();
    //爆炸波次
    public List<List<BattleGridItem>> boomBoCiArr = new List<List<BattleGridItem>>();

    public List<BattleGridItem> specialList = new List<BattleGridItem>();
    public int comboTotalNum = 0; //连击的数量
    public BattleLogicModel logicModel;
    public int totalMatchControl = 0;
    /// <summary>
    /// Indices 0 to 2 hold SpecialBlockRate from config rows 1 to 3, and totalMatchControl holds
    /// their sum; both are set by init.
    /// </summary>
    public int[] matchControlNumList = new int[3];
    public ForceColorData forceColor;
    public CallBack checkDieCallBack;

    public void init(BattleLogicModel logicModel)
    {
        this.logicModel = logicModel;
        // Colour counts are indexed by hero.relation - 1, so a relation outside 1 to
        // ElementType.Max throws IndexOutOfRangeException.
        if (logicModel.getBattleType() == BattleType.QUEST_INFINITE_TOWER)
        {//爬塔初始化的色子概率与其它玩法不一样
            int[] colorCount = new int[(int)ElementType.Max];
            List<BattleHero> list = logicModel.getAllHeros();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                ConfHero hero = ConfHero.Get(list[i].getConfId());
                colorCount[hero.relation - 1]++;
            }

            // Weights are written into the array returned by getProbabilityList, which the random
            // draws in randomjewel then use.
            setElementPro(colorCount, getRandom().getProbabilityList());
        }
        else if (logicModel.getBattleType() ==
                 BattleType.ALLIANCE_BATTLE)
        {//控安盟战色子概率与其它玩法不一样
            int[] colorCount = new int[(int)ElementType.Max];
            List<BattleHero> list = logicModel.getAllHeros();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                ConfHero hero = ConfHero.Get(list[i].getConfId());
                colorCount[hero.relation - 1]++;
            }

            setElementProAllianceWar(colorCount,
                logicModel.getGridsModel().getRandom().getProbabilityList());
        }
        else
        {
            setElement(ELEMENT_INIT, getRandom().getProbabilityList());
        }

        //本地强引导特殊处理
        if (logicModel.initInfo.isLocalGuideBattle)
        {
            // Guide battles take the configured layout and return before the playability and
            // instant-match checks below.
            InitNewGuiGridMap();
            return;
        }

        //初始化X轴
        int itemType;
        for (int i = 0; i < XLEN; i++)
        {
            //初始化Y轴
            for (int j = 0; j < YLEN; j++)
            {
                // On a reroll the items already exist, so they are refreshed in place rather than
                // created again.
                BattleGridItem item = getItem(i, j);

                // Columns fill left to right and rows top to bottom, so the left and upper
                // neighbours that randomjewel compares against already hold this pass's types.
                itemType = randomjewel(i, j);
                if (item == null)
                {
                    item = new BattleGridItem(this);
                    item.orderX = i;
                    item.orderY = j;

                    saveItem(item);
                    cellArr.Add(item);
                }
                else
                {
                    item.refreshBit(BattleRandomType.INIT_JEWEL, new object[] { item.orderX, item.orderY });
                }

                // Every cell starts as a plain gem; reGroup raises the level later for bombs.
                item.level = (int)BoardCellLevel.NORMAL_BOMB;
                item.initBit(itemType);
            }
        }

        //初始化几率的控制
        totalMatchControl = 0;
        // Config rows 1, 2 and 3 fill slots 0, 1 and 2; for example, rates 10, 20 and 30 give
        // totalMatchControl 60.
        for (int i = 1; i < 4; i++)
        {
            HotConfSpecialBlock conf = HotConfSpecialBlock.Get(i);
            matchControlNumList[i - 1] = conf.SpecialBlockRate;
            totalMatchControl += conf.SpecialBlockRate;
        }

        //盘面卡死检查
        bool isCheckDie = CheckDie();
        if (isCheckDie)
        {
            LogUtil.LogWarning("<color=#ff0000>卡死重新生成棋盘</color>");
            //棋盘没有可以操作的地方
            init(logicModel);
            return;
        }

        //检查是否可以立即消除
        bool isImmediateChecker = ImmediateChecker(cellArr);
        if (isImmediateChecker)
        {
            LogUtil.LogWarning("<color=#ff0000>有可以立即消除的重新生成棋盘</color>");
            init(logicModel);
        }
    }

    /// <summary>
    /// Scans from the end of the list and stops at the first item whose quick rule check passes; an
    /// empty list returns false.
    /// </summary>
    public bool ImmediateChecker(List<BattleGridItem> moveList)
    {
        for (int i = moveList.Count - 1; i >= 0; i--)
        {
            BattleGridItem battleGridItem = moveList[i];
            if (battleGridItem.RulerCheckerQuickly())
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckDie()
    {
        if (hasMoreMove())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Tries each non-null cell and returns true at the first one for which moveChecker finds a
    /// neighbour that would make a match.
    /// </summary>
    private bool hasMoreMove()
    {
        for (int i = 0; i < BattleGridsModel.XLEN; i++)
        {
            for (int j = 0; j < BattleGridsModel.YLEN; j++)
            {
                BattleGridItem obj = getItem(i, j);
                if (obj == null)
                {
                    continue;
                }
                if (moveChecker(i, j, obj) != null)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// For each neighbour, counts the cells that GetAxisY and GetAxisX return for obj's type at
    /// that position, plus obj itself. For example, two on X and none on Y gives 3, a match, and
    /// that neighbour is returned; the result is null when no direction works.
    /// </summary>
    private BattleGridItem moveChecker(int x, int y, BattleGridItem obj)
    {
        List<EPoint> pList = getListPos(x, y);


        int listLen = pList.Count;
        for (var i = 0; i < listLen; i++)
        {
            var point = pList[i];
            BattleGridItem item = this.getItem(point.x, point.y);
            List<BattleGridItem> axisYList = obj.GetAxisY(point.x, point.y, obj.type, false);
            List<BattleGridItem> axisXList = obj.GetAxisX(point.x, point.y, obj.type, false);

            if (axisYList.Count + axisXList.Count + 1 >= 3)
            {
                return item;
            }
        }

        return null;
    }

    //获取X，Y相邻的4个棋子
    public List<EPoint> getListPos(int x, int y)
    {
        List<EPoint> list = new List<EPoint>();

        if (y + 1 < BattleGridsModel.YLEN && getItem(x, y + 1) != null)
        {
            list.Add(new EPoint(x, y + 1));
        }
        if (y - 1 >= 0 && getItem(x, y - 1) != null)
        {
            list.Add(new EPoint(x, y - 1));
        }
        if (x + 1 < BattleGridsModel.XLEN && getItem(x + 1, y) != null)
        {
            list.Add(new EPoint(x + 1, y));
        }
        if (x - 1 >= 0 && getItem(x - 1, y) != null)
        {
            list.Add(new EPoint(x - 1, y));
        }

        return list;
    }

    /// <summary>
    /// Column x reads its layout row from CurElementDic[x] and cell y from field line(y+1); a value
    /// of 0 draws a random gem instead. The loop reads CurElementDic for every column, so the
    /// layout needs one entry per column.
    /// </summary>
    private void InitNewGuiGridMap()
    {
        ConfLevelInfo conf = ConfLevelInfo.Get(logicModel.initInfo.guideLevelId);

        //清零强制配置表
        CurElementDic.Clear();
        if (conf != null)
        {
            for (int i = 0; i < conf.elementBoard.Length; i++)
            {
                ConfElement cef = ConfElement.Get(conf.elementBoard[i]);
                CurElementDic.Add(i, cef);
                CurElementUseDic.Add(i, 1);
            }

            // Only the colours listed in the level config get weight, each RANDOM_TEN.
            setElement(conf.element, getRandom().getProbabilityList());
        }
        else
        {
            setElement(ELEMENT_INIT, getRandom().getProbabilityList());
        }

        //初始化X轴
        int itemType;
        for (int i = 0; i < XLEN; i++)
        {
            //初始化Y轴
            for (int j = 0; j < YLEN; j++)
            {
                BattleGridItem item = getItem(i, j);
                // The field name comes from the row: y = 0 reads line1 and y = 4 reads line5.
                itemType = ConfigUtil.GetFieldValue<int>(CurElementDic[i], string.Format("line{0}", j + 1));
                CurElementUseDic[i]++;
                if (itemType == 0)
                {
                    itemType = randomjewel(i, j);
                }


                if (item == null)
                {
                    item = new BattleGridItem(this);
                    item.orderX = i;
                    item.orderY = j;

                    saveItem(item);
                    cellArr.Add(item);
                }
                else
                {
                    item.refreshBit(BattleRandomType.INIT_JEWEL, new object[] { item.orderX, item.orderY });
                }

                item.level = (int)BoardCellLevel.NORMAL_BOMB;
                item.initBit(itemType);
            }
        }
    }


    /// <summary>
    /// Zeroes every weight, then adds RANDOM_TEN at index value - 1 for each listed colour, so a
    /// colour listed twice gets double weight; for example, {1,3} sets weight only at indices 0 and
    /// 2.
    /// </summary>
    public void setElement(int[] a, int[] probabilityList)
    {
        for (int i = 0; i < probabilityList.Length; i++)
        {
            probabilityList[i] = 0;
        }

        for (int i = 0; i < a.Length; i++)
        {
            probabilityList[a[i] - 1] += StaticConstants.RANDOM_TEN;
        }
    }


    /// <summary>
    /// In guide battles, column i serves its further scripted values while its counter is below
    /// StaticConstants.IntValue_30, and falls back to the random source when the counter is too
    /// high or the field is 0. Other battles always use the random source.
    /// </summary>
    public int GetRoundType(int i, BattleRandomType randomType, params object[] msgParam)
    {
        int temItemType = 0;
        if (logicModel.initInfo.isLocalGuideBattle)
        {
            if (CurElementDic[i] != null)
            {
                if (CurElementUseDic[i] < StaticConstants.IntValue_30)
                {
                    temItemType = ConfigUtil.GetFieldValue<int>(CurElementDic[i],
                        string.Format("line{0}", CurElementUseDic[i]++));
                }
            }

            if (temItemType == 0)
            {
                temItemType = getRandom().getRandomNum(logicModel, randomType, msgParam);
            }
        }
        else
        {
            temItemType = getRandom().getRandomNum(logicModel, randomType, msgParam);
        }

        return temItemType;
    }

    /// <summary>
    /// For each colour index, reads the HotConfInitialBlock row keyed by how many heroes have that
    /// colour; counts 0 and 1 both use row 1, so counts {2,0,1} read rows 2, 1 and 1.
    /// </summary>
    public void setElementPro(int[] a, int[] probabilityList)
    {

        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] > 1)
            {
                probabilityList[i] = HotConfInitialBlock.Get(a[i]).InitialBlockRate;
            }
            else
            {
                probabilityList[i] = HotConfInitialBlock.Get(1).InitialBlockRate;
            }
        }

    }

    /// <summary>
    /// Same lookup as setElementPro, but reads the InitialBlockRateAW column.
    /// </summary>
    public static
    void setElementProAllianceWar(int[] a, int[] probabilityList)
    {

        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] > 1)
            {
                probabilityList[i] = HotConfInitialBlock.Get(a[i]).InitialBlockRateAW;
            }
            else
            {
                probabilityList[i] = HotConfInitialBlock.Get(1).InitialBlockRateAW;
            }
        }

    }

    /// <summary>
    /// Returns null for any coordinate off the board instead of throwing; the neighbour scans rely
    /// on this at the edges.
    /// </summary>
    public BattleGridItem getItem(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            return null;
        }
        if (x >= cellList.Length || y >= cellList[x].Length)
        {
            return null;
        }

        return cellList[x][y];
    }

    /// <summary>
    /// Puts the item at its own orderX and orderY, replacing whatever was there; the coordinates
    /// must be on the board.
    /// </summary>
    public void saveItem(BattleGridItem value)
    {
        cellList[value.orderX][value.orderY] = value;

    }

    /// <summary>
    /// A null exchangeItem means a single tap. A second item counts only when it is an orthogonal
    /// neighbour; a diagonal or distant item, or the same item, ends in ResetMatch.
    /// </summary>
    public void CheckOperate(BattleGridItem operationItem, BattleGridItem exchangeItem)
    {
        if (exchangeItem != null)
        {
            if (exchangeItem != operationItem)
            {
                bool succ = false;
                if (exchangeItem.orderX == operationItem.orderX && Math.Abs(exchangeItem.orderY - operationItem.orderY) == 1)
                {
                    succ = true;
                }
                if (succ == false && exchangeItem.orderY == operationItem.orderY && Math.Abs(exchangeItem.orderX - operationItem.orderX) == 1)
                {
                    succ = true;
                }
                if (succ)
                {
                    // Levels are exchanged before RulerChecker, so any level reGroup sets during
                    // the check lands on the already exchanged levels. Types move afterwards
                    // because RulerChecker simulates them.
                    spanLevel(exchangeItem, operationItem);
                    bool isMatch = RulerChecker(exchangeItem, operationItem);
                    spanItem(exchangeItem, operationItem);
                    if (isMatch)
                    {
                        logicModel.resetBossWeak();
                        // The cross lists come from the RulerChecker call just above, since that
                        // call overwrites the fields.
                        ManagerBase<CalculateManager>.inst().checkCell2(this, _opItemCrossPathList, _exchangeItemCrossPathList, true);
                        return;
                    }
                    //没有消除则换回去
                    spanLevel(exchangeItem, operationItem);
                    spanItem(exchangeItem, operationItem);
                    ResetMatch(operationItem, exchangeItem);
                    return;
                }

                newSelect(operationItem.orderX, operationItem.orderY);
                ResetMatch(operationItem, exchangeItem);
                return;
            }

            // When the same item is picked twice, the reset is sent with the item paired with
            // itself.
            exchangeItem = operationItem;
            ResetMatch(operationItem, exchangeItem);
            return;
        }

        // Only a cell above NORMAL_BOMB responds to a single tap; a plain gem just gets a reset.
        if (operationItem.level > (int)BoardCellLevel.NORMAL_BOMB)
        {
            logicModel.resetBossWeak();
            ManagerBase<CalculateManager>.inst().checkCell3_click(this, operationItem);
            return;
        }

        ResetMatch(operationItem, null);
    }

    /// <summary>
    /// Sends a framed group of events: Begin, a go-back event when CreateGoBack returns one, the
    /// current match data, then End.
    /// </summary>
    private void ResetMatch(BattleGridItem operationItem, BattleGridItem exchangeItem)
    {
        BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_Begin());
        BattleVanishOutputEvent goBackEvent = BattleVanishOutputEvent.CreateGoBack(operationItem, exchangeItem);
        if (goBackEvent != null)
        {
            BattleOutputEventDispacther.SendEvent(goBackEvent);
        }
        BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.CreateResetMatch(ManagerBase<CalculateManager>.inst().GetMatchData(this)));
        BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
    }

    private void newSelect(int valueX, int valueY)
    {
    }

    /// <summary>
    /// Like spanItem, but also carries level, through changeTypeNoRefresh.
    /// </summary>
    public void spanItemNoRefresh(BattleGridItem item1, BattleGridItem item2)
    {
        //道具信息暂存
        int tempType = item1.type;
        int tempLevel = item1.level;
        int tempUnitId = item1.unitId;
        item1.unitId = item2.unitId;
        item2.unitId = tempUnitId;

        swapDragonSlayerGem(item1, item2);
        item1.changeTypeNoRefresh(item2.type, item2.level);
        item2.changeTypeNoRefresh(tempType, tempLevel);
        //增强道具信息
        spanEnhance(item1, item2);
    }

    /// <summary>
    /// Cells stay in place while their contents change hands: type, unitId, the attached data
    /// objects and addData. Level is not passed here; spanLevel handles it.
    /// </summary>
    public void spanItem(BattleGridItem item1, BattleGridItem item2)
    {
        //道具信息暂存
        int tempType = item1.type;
        int tempUnitId = item1.unitId;
        item1.unitId = item2.unitId;
        item2.unitId = tempUnitId;

        //如果是弑龙者魔法宝石, 一起切换弑龙者信息到DragonSlayerGems里
        swapDragonSlayerGem(item1, item2);
        item1.change(item2.type);
        item2.change(tempType);
        //增强道具信息
        spanEnhance(item1, item2);
    }

    /// <summary>
    /// 弑龙者宝石交换
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="item2"></param>
    private void swapDragonSlayerGem(BattleGridItem item1, BattleGridItem item2)
    {
        // Pumpkin, dream, resonance and special-cell data also follow the type; any new per-cell
        // data kind needs a swap here too, or it stays at the old position.
        MatchItemData tempMiData = item1.getMiData();
        item1.setMiData(item2.getMiData());
        item2.setMiData(tempMiData);

        MatchItemData tempPmData = item1.getPumpkinData();
        item1.setPumpkinData(item2.getPumpkinData());
        item2.setPumpkinData(tempPmData);

        MatchItemData tempDreamData = item1.DreamCell;
        item1.DreamCell = item2.DreamCell;
        item2.DreamCell = tempDreamData;

        MatchItemData tempResonanceData = item1.getResonanceData();
        item1.setResonanceData(item2.getResonanceData());
        item2.setResonanceData(tempResonanceData);
        MatchItemData tempSpecialCellData = item1.getSpecialCellData();
        item1.setSpecialCellData(item2.getSpecialCellData());
        item2.setSpecialCellData(tempSpecialCellData);
    }

    private void RecordSpanInfo()
    {

    }

    /// <summary>
    /// 增强道道具交换
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="item2"></param>
    private void spanEnhance(BattleGridItem item1, BattleGridItem item2)
    {
        BattleGridItemAddData tamAData = item1.addData;
        item1.addData = item2.addData;
        item2.addData = tamAData;
    }

    //交换棋子的层级
    private void spanLevel(BattleGridItem item1, BattleGridItem item2)
    {
        int tempLevel = item1.level;
        item1.level = item2.level;
        item2.level = tempLevel;
    }

    /// <summary>
    /// Redraws while the new type would make three in a row with the two cells to the left or the
    /// two above, up to 1001 draws. For example, at x = 2 with columns 0 and 1 both type 3, a draw
    /// of 3 is rejected. When the tries run out, it returns type 1 without checking.
    /// </summary>
    public int randomjewel(int x, int y)
    {
        int newType = -1;
        int tryCount = 0;
        while (tryCount <= 1000)
        {
            newType = logicModel.rand.getRandomNum(logicModel, BattleRandomType.INIT_JEWEL, new object[] { x, y });
            tryCount++;

            if (x >= 2 && getItem(x - 1, y) != null && getItem(x - 2, y) != null && newType == getItem(x - 1, y).type && newType == getItem(x - 2, y).type)
            {
                continue;
            }
            if (y >= 2 && getItem(x, y - 1) != null && getItem(x, y - 2) != null && getItem(x, y - 1).type == newType && getItem(x, y - 2).type == newType)
            {
                continue;
            }

            return newType;
        }

        return 1;
    }

    private List<BattleGridItem> _opItemCrossPathList;
    private List<BattleGridItem> _exchangeItemCrossPathList;
    /// <summary>
    /// Builds each cross as if the swap were done: at operationItem's position, it collects
    /// exchangeItem's type on both axes plus operationItem, and the reverse for the other item. A
    /// cross of 3 or more is a match, and both lists stay in fields for CheckOperate.
    /// </summary>
    private bool RulerChecker(BattleGridItem exchangeItem, BattleGridItem operationItem)
    {
        _opItemCrossPathList = new List<BattleGridItem>();
        _opItemCrossPathList.AddRange(exchangeItem.GetAxisY(operationItem.orderX, operationItem.orderY, exchangeItem.type, false));
        _opItemCrossPathList.Add(operationItem);
        _opItemCrossPathList.AddRange(exchangeItem.GetAxisX(operationItem.orderX, operationItem.orderY, exchangeItem.type, false));

        _exchangeItemCrossPathList = new List<BattleGridItem>();
        _exchangeItemCrossPathList.AddRange(operationItem.GetAxisY(exchangeItem.orderX, exchangeItem.orderY, operationItem.type, false));
        _exchangeItemCrossPathList.Add(exchangeItem);
        _exchangeItemCrossPathList.AddRange(operationItem.GetAxisX(exchangeItem.orderX, exchangeItem.orderY, operationItem.type, false));

        //检查是否有消除
        if (_opItemCrossPathList.Count >= 3 || _exchangeItemCrossPathList.Count >= 3)
        {
            jewelProcess2(_opItemCrossPathList, _exchangeItemCrossPathList, exchangeItem, operationItem);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each cross that matched can promote its own gem. opItemCrossList promotes at operationItem's position; when
    /// operationItem is null it uses exchangeItem's.
    /// </summary>
    public void jewelProcess2(List<BattleGridItem> opItemCrossList, List<BattleGridItem> exchangeItemCrossList, BattleGridItem exchangeItem, BattleGridItem operationItem)
    {
        // More than 2 matches RulerChecker's 3-or-more test; listProcess then promotes only for 4
        // or more.
        if (opItemCrossList.Count > 2)
        {
            listProcess(opItemCrossList, operationItem, exchangeItem, exchangeItem.type);
        }

        if (exchangeItemCrossList.Count > 2)
        {
            listProcess(exchangeItemCrossList, exchangeItem, operationItem, operationItem.type);
        }
    }


    /// <summary>
    /// Single-cross version: promotes at the item's own position and hands the cross to checkCell2
    /// with no second list.
    /// </summary>
    public void jewelProcess(List<BattleGridItem> crossList, BattleGridItem item)
    {
        if (crossList.Count > 2)
        {
            listProcess(crossList, item, null, item.type);
            ManagerBase<CalculateManager>.inst().checkCell2(this, crossList, null, false);
        }
    }

    /// <summary>
    /// Exactly 4 cells gives a BOOM at the chosen point and 5 or more gives a MAGIC; 3 gives
    /// nothing. fallbackItem's position is used only when posItem is null.
    /// </summary>
    private void listProcess(List<BattleGridItem> list, BattleGridItem posItem, BattleGridItem fallbackItem, int type)
    {
        EPoint point = null;
        if (posItem != null)
        {
            point = new EPoint(posItem.orderX, posItem.orderY);
        }
        else
        {
            point = new EPoint(fallbackItem.orderX, fallbackItem.orderY);
        }
        if (list.Count == 4)
        {
            reGroup(list, type, BattleGridPowerType.BOOM, point);
        }
        else if (list.Count >= 5)
        {
            reGroup(list, type, BattleGridPowerType.MAGIC, point);
        }
    }

    //生成魔法宝石
    private void reGroup(List<BattleGridItem> list, int type, BattleGridPowerType power, EPoint pos)
    {
        if (!logicModel.initInfo.isCanSpecialElement)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            BattleGridItem listItem = list[i];
            if (checkSaveArr.Contains(listItem))
            {
                return;
            }
        }
        BattleGridItem item = getItem(pos.x, pos.y);
        if (power == BattleGridPowerType.MAGIC)
        {
            if (item.level > (int)BoardCellLevel.NORMAL_BOMB)
            {
                item.isOldSpicelChange = item.level;
            }
            item.level = (int)BoardCellLevel.MAGIC_BOMB;
            item.isRealChange = false;
        }
        else if (power == BattleGridPowerType.BOOM)
        {
            if (item.level > (int)BoardCellLevel.NORMAL_BOMB)
            {
                item.isOldSpicelChange = item.level;
            }
            item.level = (int)BoardCellLevel.PACKAGE_BOMB;
            item.isRealChange = false;
        }
    }


    //包额外的消除对象到预爆炸中
    public List<BattleGridItem> pBoom(int x, int y)
    {
        List<BattleGridItem> p = new List<BattleGridItem>(5);
        BattleGridItem left = getItem(x - 1, y);
        if (left != null)
        {
            p.Add(left);
        }

        BattleGridItem right = getItem(x + 1, y);
        if (right != null)
        {
            p.Add(right);
        }

        BattleGridItem top = getItem(x, y - 1);
        if (top != null)
        {
            p.Add(top);
        }
        BattleGridItem bottom = getItem(x, y + 1);
        if (bottom != null)
        {
            p.Add(bottom);
        }

        BattleGridItem center = getItem(x, y);
        if (center != null)
        {
            p.Add(center);
        }

        return p;
    }

    /// <summary>
    /// Returns every cell of the type in x-then-y order, including the origin cell when it has that
    /// type.
    /// </summary>
    public List<BattleGridItem> pDestroyType(int type, int orderX, int orderY)
    {

        List<BattleGridItem> list = new List<BattleGridItem>();
        for (int i = 0; i < BattleGridsModel.XLEN; i++)
        {
            for (int j = 0; j < BattleGridsModel.YLEN; j++)
            {
                BattleGridItem obj = getItem(i, j);
                if (obj != null && obj.type == type)
                {
                    list.Add(obj);
                }
            }
        }

        return list;
    }

    public bool distanceChecker(BattleGridItem item1, BattleGridItem item2)
    {
        EPoint p1 = new EPoint(item1.orderX, item1.orderY);
        EPoint p2 = new EPoint(item2.orderX, item2.orderY);
        if (EPoint.distance(p1, p2) <= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns an empty string when fight logs are off. Otherwise it prints one text line per y
    /// row; each cell shows its colour label, level, pumpkin round or a space, and D or a space.
    /// </summary>
    public override string ToString()
    {
        if (GameConfigManager.Instance.IsFightingMsgLog == false)
        {
            return "";
        }

        StringBuilder stringBuilder = new StringBuilder();

        stringBuilder.AppendLine();

        for (int i = 0; i < BattleGridsModel.YLEN; i++)
        {
            for (int j = 0; j < BattleGridsModel.XLEN; j++)
            {
                BattleGridItem item = cellList[j][i];

                stringBuilder.Append(BattleGridsModel.colorMap[item.type]);
                stringBuilder.Append(item.level.ToString());

                if (item.isPumpkin())
                {
                    stringBuilder.Append("P" + item.getPumpkinData().Round.ToString());
                }
                else
                {
                    stringBuilder.Append(" ");
                }
                if (item.isDragonGem())
                {
                    stringBuilder.Append("D");
                }
                else
                {
                    stringBuilder.Append(" ");
                }
                stringBuilder.Append(" ");
            }

            stringBuilder.AppendLine();
        }

        return stringBuilder.ToString();
    }

    public BattleRandom getRandom()
    {
        return logicModel.rand;
    }
}
