/*
 * Drives the match-three hint and automatic play for one battle. Start arms a repeating timer
 * whose ticks count down a delay and then scan the board for a swap to highlight, preferring one
 * that lands in a column holding a live enemy. SyncMap first copies item types into the proxy grid
 * that SupportHotProxy checks. When auto battle is on, each tick instead plays a skill, tap or
 * swap, or replays one step from SysModel.StepList. Stop ends the timer and removes the handlers
 * Start added.
 */
namespace Hot_Project
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Supporter
    {
        private SupportHotProxy suppoerHotProxy;
        /// <summary>
        /// Set by isNoMoreMove: true when the last scan found no swap, after which timeProgress
        /// shows no hint until a later scan clears it.
        /// </summary>
        public bool isNomove;
        private List<Vector2> vtmplist;
        private MatchItem obj;
        /// <summary>
        /// The hinted swap: [0] is the item selected first and [1] the item it swaps with.
        /// </summary>
        private MatchItem[] AvaiableObj = new MatchItem[2];
        /// <summary>
        /// Countdown before a hint appears. timeProgress takes 1000 off per tick and RefreshTime
        /// resets it to StartDelayTime.
        /// </summary>
        private int SP_DELAY = 2;
        /// <summary>
        /// Columns of alive enemies, 1-based to match OrderX + 1. PlaySuggestionAnim empties it
        /// after each hint.
        /// </summary>
        private List<int> enemyPosXArr = new List<int>();
        /// <summary>
        /// Items the proxy reported for the last swap MoveChecker found. They are highlighted
        /// during a hint when there are at least three.
        /// </summary>
        private List<MatchItem> NeiObjOld = new List<MatchItem>();
        /// <summary>
        /// True while a hint is shown. Only StopSuggestionAnim sets it back, so ticks stay idle
        /// until then.
        /// </summary>
        private bool isSuporting;
        private TimerClock timer;
        private BattleManager battleManager;
        private int StartDelayTime;
        private bool isChecked;
        /// <summary>
        /// Next StepList entry to replay. IsAutoBreak halts replay once the list is done or a step
        /// fails a check.
        /// </summary>
        private int AutoStepIndex;
        private bool IsAutoBreak;

        public Supporter()
        {
            this.battleManager = HotSingleton<BattleManager>.Instance;
            suppoerHotProxy = new SupportHotProxy();
        }

        public void Start()
        {
            // With a configured 5000, StartDelayTime is 4000: four ticks cut SP_DELAY to 3000,
            // 2000, 1000 and 0, and the fifth tick shows the hint.
            StartDelayTime = int.Parse(ConfConstants.Get("Match_Tip_Showup_Time").value) - 1000;
            SP_DELAY = StartDelayTime;

            // The timer is built only when none exists. Stop nulls it so a later Start builds a
            // fresh one.
            if (timer == null)
            {
                timer = TimerManager.Add(1, 6000, -1, 1, 1000);
                timer.OnUpdate += this.timeProgress;
            }

            NotificationManager.Instance.Add("StopSupporter", this.StopSuggestionAnim);
            NotificationManager.Instance.Add("RefreshTime", this.RefreshTime);
            NotificationManager.Instance.Add("ApplicationCMD_AUTO_BATTLE", this.startBattle);
            
            if(HotSingleton<SysModel>.Instance.StepList.Count>0)
            {
                NotificationManager.Instance.Add("ApplicationCMD_AUTO_BATTLE_ROBERT", this.BattleRobert);
            }

            IsAutoBreak = false;
            AutoStepIndex = 0;
        }

        private void timeProgress(float progress)
        {
            // Checks run in priority order: no hint work while items move or input is locked, auto
            // battle takes over the tick, and a shown hint waits for StopSuggestionAnim.
            if (HotSingleton<SysModel>.Instance.isMoving)
            {
                return;
            }

            if (Match3Manager.isLocked)
            {
                return;
            }

            if (Match3Manager.isAutoBattle)
            {
                this.startBattle();
                return;
            }

            if(isSuporting)
            {
                return;
            }

            // The countdown only runs while a move exists. Once isNomove is set, neither the
            // countdown nor a new scan happens here.
            if (SP_DELAY > 0 && !isNomove)
            {
                SP_DELAY -= 1000;
                return;
            }

            if (!isNomove)
            {
                // Order matters: enemy columns are read before isNoMoreMove uses them, and
                // RefreshTime clears the old hint and resets the delay. ReCheckSuggestionAnim runs
                // after the new pair is lit, to switch off any other lit item.
                enemyPosXArr = this.curEnemyPosXArr();
                this.RefreshTime();
                isNoMoreMove();
                this.PlaySuggestionAnim();
                this.ReCheckSuggestionAnim();
            }
        }

        private void RefreshTime()
        {
            this.StopSuggestionAnim();
            SP_DELAY = StartDelayTime;
        }

        /// <summary>
        /// Copies each SysModel item type into the proxy grid so SupportHotProxy.MoveChecker sees
        /// the current board. Call it before any MoveChecker scan.
        /// </summary>
        private void SyncMap()
        {
            for (int i = 0; i < HotSingleton<SysModel>.Instance.XLEN; i++)
            {
                for (int j = 0; j < HotSingleton<SysModel>.Instance.YLEN; j++)
                {
                    MatchItem nitem = HotSingleton<SysModel>.Instance.getItem(i, j);
                    MatchItemHotProxy nitemProxy = Singleton<SysModelHotProxy>.Instance.GetItem(i, j);
                    nitemProxy._type = nitem._Type;
                }
            }
        }

        /// <summary>
        /// Scans every cell for a swap and stores it in AvaiableObj. A swap whose target column
        /// plus one is in enemyPosXArr is taken at once; otherwise the last swap in scan order is
        /// kept. Returns whether any swap exists and sets isNomove to the opposite.
        /// </summary>
        public bool isNoMoreMove()
        {
            SyncMap();
            this.StopSuggestionAnim();
            AvaiableObj = new MatchItem[2];
            MatchItem Bestobj = null;
            MatchItem BestTarObj = null;

            for (int a = 0; a < HotSingleton<SysModel>.Instance.XLEN; a++)
            {
                for (int b = 0; b < HotSingleton<SysModel>.Instance.YLEN; b++)
                {
                    obj = HotSingleton<SysModel>.Instance.getItem(a, b);
                    if (obj == null)
                    {
                        continue;
                    }

                    obj.JewelStopSuggesttion();
                    MatchItem targetObj = this.MoveChecker(a, b, obj);
                    if (targetObj == null)
                    {
                        continue;
                    }

                    // Enemy columns are 1-based, so an enemy at positionX 3 matches a target with
                    // OrderX 2.
                    if (enemyPosXArr.Contains(targetObj.OrderX + 1))
                    {
                        AvaiableObj[0] = obj;
                        AvaiableObj[1] = targetObj;
                        this.isNomove = false;
                        return true;
                    }

                    // Each later swap overwrites these: the source goes to BestTarObj and the
                    // target to Bestobj.
                    BestTarObj = null;
                    Bestobj = targetObj;
                    BestTarObj = obj;
                }
            }
            if (Bestobj != null)
            {
                if (BestTarObj)
                {
                    AvaiableObj[0] = BestTarObj;
                }

                if (Bestobj)
                {
                    AvaiableObj[1] = Bestobj;
                }

                this.isNomove = false;
                return true;
            }

            this.isNomove = true;
            return false;
        }

        /// <summary>
        /// Asks the proxy for a swap from cell (x, y) and maps its result back to the bound
        /// MatchItem. On success NeiObjOld is replaced with the proxy's matched items, so it
        /// matches the most recent swap found. On null it is left unchanged.
        /// </summary>
        public MatchItem MoveChecker(int x, int y, MatchItem obj)
        {
            MatchItem tarObj = null;
            MatchItemHotProxy tarObjProxy = this.suppoerHotProxy.MoveChecker(x, y);
            if(tarObjProxy != null)
            {
                tarObj = tarObjProxy.bindData as MatchItem;
                int count = this.suppoerHotProxy.NeiObjOld.Count;
                this.NeiObjOld.Clear();
                for(int i = 0;i < count;++i)
                {
                    this.NeiObjOld.Add(this.suppoerHotProxy.NeiObjOld[i].bindData as MatchItem);
                }
                return tarObj;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the occupied orthogonal neighbours of (x, y) in the order y+1, y-1, x+1, x-1. It
        /// uses fixed bounds of 7 columns and 9 rows, not XLEN and YLEN, so (0, 0) yields at most
        /// (0, 1) and (1, 0).
        /// </summary>
        public List<Vector2> getListPos(int x, int y)
        {
            List<Vector2> list = new List<Vector2>();
            if (y + 1 < 9 && HotSingleton<SysModel>.Instance.getItem(x, y + 1) != null)
            {
                list.Add(new Vector2(x, y + 1));
            }

            if (y - 1 >= 0 && HotSingleton<SysModel>.Instance.getItem(x, y - 1) != null)
            {
                list.Add(new Vector2(x, y - 1));
            }

            if (x + 1 < 7 && HotSingleton<SysModel>.Instance.getItem(x + 1, y) != null)
            {
                list.Add(new Vector2(x + 1, y));
            }

            if (x - 1 >= 0 && HotSingleton<SysModel>.Instance.getItem(x - 1, y) != null)
            {
                list.Add(new Vector2(x - 1, y));
            }

            return list;
        }

        public List<Vector2> getListPos2(int x, int y)
        {
            List<Vector2> list = new List<Vector2>();
            if (y + 2 < 9 && HotSingleton<SysModel>.Instance.getItem(x, y + 2) != null)
            {
                list.Add(new Vector2(x, y + 2));
            }

            if (y - 2 >= 0 && HotSingleton<SysModel>.Instance.getItem(x, y - 2) != null)
            {
                list.Add(new Vector2(x, y - 2));
            }

            if (x + 2 < 7 && HotSingleton<SysModel>.Instance.getItem(x + 2, y) != null)
            {
                list.Add(new Vector2(x + 2, y));
            }

            if (x - 2 >= 0 && HotSingleton<SysModel>.Instance.getItem(x - 2, y) != null)
            {
                list.Add(new Vector2(x - 2, y));
            }

            return list;
        }

        /// <summary>
        /// Once a new hint is lit, switches off the suggestion on every other item whose
        /// JewelImage_Add is active, matching the pair by unitId. Does nothing unless both hinted
        /// items are set.
        /// </summary>
        public void ReCheckSuggestionAnim()
        {
            if (this.AvaiableObj != null && this.AvaiableObj[0] != null && this.AvaiableObj[1] != null)
            {
                for (int j = 0; j < HotSingleton<SysModel>.Instance.XLEN; j++)
                {
                    for (int k = 0; k < HotSingleton<SysModel>.Instance.YLEN; k++)
                    {
                        MatchItem tmpItem = HotSingleton<SysModel>.Instance.getItem(j, k);
                        if (tmpItem != null && tmpItem.JewelImage_Add != null
                            && tmpItem.JewelImage_Add.gameObject.activeInHierarchy
                            && tmpItem.unitId != this.AvaiableObj[0].unitId
                            && tmpItem.unitId != this.AvaiableObj[1].unitId)
                        {
                            tmpItem.JewelStopSuggesttion();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lights the hinted pair, and their neighbour effect when NeiObjOld holds three or more
        /// items. Sets isSuporting so ticks pause until StopSuggestionAnim. The pair stays lit
        /// after the timeout below, which only turns off the neighbour effect.
        /// </summary>
        public void PlaySuggestionAnim()
        {
            Application.targetFrameRate = 60;
            if (this.NeiObjOld != null && this.NeiObjOld.Count >= 3)
            {
                foreach (MatchItem m in this.NeiObjOld)
                {
                    m.ShowSuppoterEffect(true);
                }
            }

            enemyPosXArr.Clear();

            if (this.AvaiableObj[0] != null)
            {
                this.AvaiableObj[0].JewelSuggesttion();
            }

            if (this.AvaiableObj[1] != null)
            {
                this.AvaiableObj[1].JewelSuggesttion();
            }

            isSuporting = true;

            // The callback reads NeiObjOld when it runs, not now, so it acts on whatever list is
            // current then, which may already be empty.
            UnityUtil.SetTimeOut(4, () =>
            {
                if (this.NeiObjOld != null)
                {
                    foreach (MatchItem m in this.NeiObjOld)
                    {
                        m.ShowSuppoterEffect(false);
                    }
                }
            });
        }

        /// <summary>
        /// Undoes PlaySuggestionAnim and empties NeiObjOld but keeps AvaiableObj, so
        /// ReCheckSuggestionAnim still knows the last pair. Items without a monoSkin are skipped.
        /// </summary>
        public void StopSuggestionAnim()
        {
            Application.targetFrameRate = 60;
            if (this.NeiObjOld != null)
            {
                foreach (MatchItem m in this.NeiObjOld)
                {
                    m.ShowSuppoterEffect(false);
                }

                this.NeiObjOld.Clear();
            }

            if (this.AvaiableObj != null && this.AvaiableObj[0] != null && this.AvaiableObj[0].monoSkin != null)
            {
                this.AvaiableObj[0].JewelStopSuggesttion();
            }

            if (this.AvaiableObj != null && this.AvaiableObj[1] != null && this.AvaiableObj[1].monoSkin != null)
            {
                this.AvaiableObj[1].JewelStopSuggesttion();
            }

            isSuporting = false;
        }

        /// <summary>
        /// Ends the timer and nulls it so a later Start builds a fresh one. Then clears the hint
        /// and removes every handler Start may have added.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                timer.Stop(false);
                timer = null;
            }

            this.StopSuggestionAnim();
            NotificationManager.Instance.Remove("StopSupporter", this.StopSuggestionAnim);
            NotificationManager.Instance.Remove("ApplicationCMD_AUTO_BATTLE", this.startBattle);
            NotificationManager.Instance.Remove("RefreshTime", this.RefreshTime);
            NotificationManager.Instance.Remove("ApplicationCMD_AUTO_BATTLE_ROBERT", this.BattleRobert);
        }

        /// <summary>
        /// Gathers the distinct positionX values of alive enemies in first-seen order, so enemies
        /// at [2, 3] and [3] give [2, 3].
        /// </summary>
        private List<int> curEnemyPosXArr()
        {
            List<int> tmp = new List<int>();
            List<BattleEnemy> aliveEnemys = this.battleManager.aliveEnemys;
            for (int i = 0; i < aliveEnemys.Count; i++)
            {
                BattleEnemy tmpEnemy = aliveEnemys[i];
                for (int j = 0; j < tmpEnemy.positionX.Count; j++)
                {
                    int posx = tmpEnemy.positionX[j];
                    if (!tmp.Contains(posx))
                    {
                        tmp.Add(posx);
                    }
                }
            }

            return tmp;
        }

        /// <summary>
        /// Does one auto-battle action per call. In order it tries: replay a recorded step, or fire
        /// a ready hero skill while enemies remain. Otherwise it scans the board, where the first
        /// Level-above-1 tap or swap into the randomly chosen enemy column wins. Failing both, it
        /// makes a swap into any enemy column, then the first other swap.
        /// </summary>
        public void startBattle()
        {
            if (!Match3Manager.isAutoBattle)
            {
                return;
            }

            if (Match3Manager.isLocked || !this.battleManager.isSkillCom || HotSingleton<SysModel>.Instance.isMoving)
            {
                return;
            }

            if (this.battleManager.battleInfo == null)
            {
                return;
            }

            if (this.IsAutoBreak)
            {
                return;
            }

            if (HotSingleton<SysModel>.Instance.StepList.Count > 0)
            {
                this.RunAutoStep();
                return;
            }

            if (!BattleRenderBridge.CheckCanAddInput())
            {
                return;
            }

            BattleManager.ClearTap();
            
            List<int> curEnemyPosXArr = this.curEnemyPosXArr();
            BattleHeroData battleHeroData = this.battleManager.getCanSkillHero();
            if (battleHeroData != null && curEnemyPosXArr.Count > 0)
            {
                this.battleManager.HeroSkillAttack(battleHeroData);
                return;
            }
            
            this.SyncMap();

            // These reach the handlers Start registered, hiding any shown hint and restarting the
            // hint countdown before the move.
            NotificationManager.Instance.Notify("StopSupporter", null);
            NotificationManager.Instance.Notify("RefreshTime", null);

            // Range with int arguments excludes the upper bound, so index is valid when the list
            // is non-empty. With no enemies it is only used behind a Count check.
            int index = UnityEngine.Random.Range(0, curEnemyPosXArr.Count);

            MatchItem Bestobj = null;
            MatchItem BestTarObj = null;

            MatchItem BestSktobj = null;
            MatchItem BestSktTarObj = null;

            this.isChecked = false;

            for (int a = 0; a < HotSingleton<SysModel>.Instance.XLEN; a++)
            {
                for (int b = 0; b < HotSingleton<SysModel>.Instance.YLEN; b++)
                {
                    MatchItem obj = HotSingleton<SysModel>.Instance.getItem(a, b);
                    if (obj == null)
                    {
                        continue;
                    }

                    // An item with Level above 1 is tapped at once: selection is reset and
                    // checkOperate is called on it alone.
                    if (obj.Level > 1)
                    {
                        isChecked = true;
                        HotSingleton<SysModel>.Instance.resetSel();
                        HotSingleton<SysModel>.Instance.checkOperate(obj,false);
                        break;
                    }

                    MatchItem targetObj = Match3Manager.supporter.MoveChecker(a, b, obj);
                    if (targetObj == null)
                    {
                        continue;
                    }

                    // A swap whose target lands in the randomly chosen enemy column wins at once.
                    // It is made by setting LastSelItem to the source, then calling checkOperate
                    // on the target.
                    if (curEnemyPosXArr.Count > 0 && curEnemyPosXArr[index] == targetObj.OrderX + 1)
                    {
                        isChecked = true;
                        HotSingleton<SysModel>.Instance.LastSelItem = obj;
                        HotSingleton<SysModel>.Instance.checkOperate(targetObj,false);
                        break;
                    }

                    // Enemy-column swaps overwrite each other, so the last one in scan order is
                    // kept, while the plain fallback keeps the first swap found.
                    if (curEnemyPosXArr.Contains(targetObj.OrderX + 1))
                    {
                        BestSktTarObj = obj;
                        BestSktobj = targetObj;
                    }
                    else if (Bestobj == null)
                    {
                        BestTarObj = obj;
                        Bestobj = targetObj;
                    }
                }

                if (isChecked)
                {
                    break;
                }
            }

            if (!isChecked)
            {
                if (BestSktobj && BestSktTarObj)
                {
                    HotSingleton<SysModel>.Instance.LastSelItem = BestSktTarObj;
                    HotSingleton<SysModel>.Instance.checkOperate(BestSktobj,false);
                    return;
                }

                if (BestTarObj && Bestobj)
                {
                    HotSingleton<SysModel>.Instance.LastSelItem = BestTarObj;
                    HotSingleton<SysModel>.Instance.checkOperate(Bestobj,false);
                }
            }
        }

        /// <summary>
        /// Replay entry for the robot notification. It uses the same guards as startBattle but
        /// skips the auto-battle flag and the input check.
        /// </summary>
        private void BattleRobert()
        {
            if (Match3Manager.isLocked || !this.battleManager.isSkillCom || HotSingleton<SysModel>.Instance.isMoving)
            {
                return;
            }

            if (this.battleManager.battleInfo == null)
            {
                return;
            }

            if (this.IsAutoBreak)
            {
                return;
            }

            this.RunAutoStep();
        }

        /// <summary>
        /// Replays one recorded step and advances AutoStepIndex. After the last step, or once a
        /// step fails a check, IsAutoBreak is set and its callers stop invoking it until Start
        /// resets it. Step types other than 1, 2, 3, 4 and 8 only advance the index.
        /// </summary>
        private void RunAutoStep()
        {
            if (this.AutoStepIndex >= HotSingleton<SysModel>.Instance.StepList.Count)
            {
                LogUtil.LogError("验证自动战斗结束。。。。。。。。");
                this.IsAutoBreak = true;
                return;
            }

            var step = HotSingleton<SysModel>.Instance.StepList[this.AutoStepIndex++];

            LogUtil.LogError("步骤: " + (this.AutoStepIndex-1) + "     values: " + step.StrValue);
            
            // Type 1 swaps cells ([0], [1]) and ([2], [3]). A failed move check sets IsAutoBreak,
            // but the swap still goes ahead when both items exist.
            if (step.StepType == 1)
            {
                MatchItem obj = HotSingleton<SysModel>.Instance.getItem(int.Parse(step.StepList[0]), int.Parse(step.StepList[1]));
                MatchItem targetObj = HotSingleton<SysModel>.Instance.getItem(int.Parse(step.StepList[2]), int.Parse(step.StepList[3]));

                if (obj && targetObj)
                {
                    this.SyncMap();
                    // SyncMap comes first because MoveChecker reads the proxy grid. These calls
                    // also replace NeiObjOld.
                    if (MoveChecker(obj.OrderX, obj.OrderY, obj) == null && MoveChecker(targetObj.OrderX, targetObj.OrderY, targetObj) == null)
                    {
                        LogUtil.LogError("验证错误：交换 消除错误1");
                        this.IsAutoBreak = true;
                    }
                    HotSingleton<SysModel>.Instance.LastSelItem = obj;
                    HotSingleton<SysModel>.Instance.checkOperate(targetObj,false);
                }
                else
                {
                    this.IsAutoBreak = true;
                    LogUtil.LogError("验证错误：交换 消除错误1");
                }
            }
            else if (step.StepType == 2)
            {
                // Type 2 taps cell ([0], [1]), and only an item with Level above 1 is accepted.
                MatchItem obj = HotSingleton<SysModel>.Instance.getItem(int.Parse(step.StepList[0]), int.Parse(step.StepList[1]));
                if (obj)
                {
                    if (obj.Level > 1)
                    {
                        isChecked = true;
                        HotSingleton<SysModel>.Instance.resetSel();
                        HotSingleton<SysModel>.Instance.checkOperate(obj,false);
                    }
                    else
                    {
                        this.IsAutoBreak = true;
                        LogUtil.LogError("验证错误：点击消除错误 2");
                    }
                }
                else
                {
                    this.IsAutoBreak = true;
                    LogUtil.LogError("验证错误：点击消除错误 1");
                }
            }
            else if (step.StepType == 3 || step.StepType == 8)
            {
                // Types 3 and 8 fire the skill of hero index [0]. When [1] is "1", the enemy at
                // position [2] becomes the target; otherwise the target is cleared.
                if (step.StepList.Length > 1)
                {
                    if (step.StepList[1] == "1")
                    {
                        BattleEnemy targetEnemy = this.battleManager.GetAliveEnemyByPos(int.Parse(step.StepList[2]));
                        if (targetEnemy == null)
                        {
                            this.IsAutoBreak = true;
                            LogUtil.LogError("验证错误：技能选择目标失败");
                        }
                        this.battleManager.battleInfo.chooseTarget(targetEnemy);
                    }
                    else
                    {
                        this.battleManager.battleInfo.clearTarget();
                    }
                }
                else
                {
                    this.battleManager.battleInfo.clearTarget();
                }

                BattleHeroData battleHeroData = this.battleManager.GetHeroDataByIndex(int.Parse(step.StepList[0]));
                this.battleManager.HeroSkillAttack(battleHeroData);
            }
            else if (step.StepType == 4)
            {
                // Type 4 uses item id [0]. A [1] of "0" targets the hero at index [2], and any
                // other value targets the enemy at position [2].
                BattleHuman battleHumanData = null;
                if (step.StepList[1] == "0")
                {
                    battleHumanData = this.battleManager.GetHeroDataByIndex(int.Parse(step.StepList[2]));
                }
                else
                {
                    battleHumanData = this.battleManager.GetAliveEnemyByPos(int.Parse(step.StepList[2]));
                }

                if (battleHumanData == null)
                {
                    this.IsAutoBreak = true;
                    LogUtil.LogError("验证错误：使用道具 技能选择目标失败");
                }

                HotSingleton<BattleManager>.Instance.battleInfo.itemTarget = battleHumanData;
                BattleItem itemData = this.battleManager.GetBattleItemById(int.Parse(step.StepList[0]));
                if (itemData == null)
                {
                    this.IsAutoBreak = true;
                    LogUtil.LogError("验证错误：使用道具 道具找不到");
                }
                this.battleManager.itemSkillAttack(itemData);
            }
        }

    }
}
