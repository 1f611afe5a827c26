/*
 * A window that swaps the hero in one slot of a team being edited. OnInit caches child widgets and
 * wires the fixed buttons. OnData reads the Param, lays out the team header by TeamID and sets the
 * star limits from ConfSpecialAttack. OnOpen records the team and slot in EditTeamNewModel, builds
 * and sorts the hero list, fills the power, cost and five slots, plays the entry tweens and
 * subscribes RefreshView to a notification. A list click checks star and cost and then writes
 * through SetTeamHeroInfo. Closing plays the tweens backward, shows the edit-team window again and
 * hides this one when the bottom tween finishes.
 */
namespace Hot_Project
{
    using System.Collections.Generic;
    using DG.Tweening;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class Window_ChangeHeroForEditTeam_New : UIWindow
    {
        /// <summary>
        /// Opening data for the window, cast from this.Data in OnData. Data is handed back
        /// unchanged to the edit-team window on close, and its runtime type is tested in
        /// UpdateAllHeroItemInfo to pick how list items are drawn.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// Picks the header layout in OnData and the partition rule in the sort methods, and
            /// names the team that SetTeamHeroInfo writes to.
            /// </summary>
            public int TeamID;
            public int specialAttackSn;//特殊人物限制的team类型的配表索引

            /// <summary>
            /// Slot being replaced, copied into EditTeamNewModel.OperatePosition on open; slots are
            /// numbered 1 to 5 in SetTeamInfo.
            /// </summary>
            public int OperatePosition;

            /// <summary>
            /// Window id that troopUtOnfinished hides once the entry tween ends and that closeUI
            /// shows again with Data.
            /// </summary>
            public int EditTeamWindow;
            public object Data;

            /// <summary>
            /// Only compared, for TeamID 1701, with ConfHero.relation in GetQuestSuperElementCanUse
            /// and passed on to the list items.
            /// </summary>
            public int SuperElementLimitColor;
        }

        private GameButton gameButton_SortSelect;//排序按钮
        private GameButton gameButton_SortBg;//排序背景
        private GameObject gameObject_Sort;
        private GameButton gameButton_SortByPower;//按战力排序
        private GameButton gameButton_SortByElement;//按元素排序
        private GameButton gameButton_SortByName;//按名字排序
        private GameButton gameButton_SortByClass;
        /// <summary>
        /// The "Or" buttons call the same sort methods as their plain twins; setBottonState shows
        /// the "Or" variant only for the sort that is currently active.
        /// </summary>
        private GameButton gameButton_SortByPowerOr;//按战力排序
        private GameButton gameButton_SortByElementOr;//按元素排序
        private GameButton gameButton_SortByNameOr;//按名字排序
        private GameButton gameButton_SortByClassOr;

        private UTweenPosition UTweenTroopPosition_Bottom;
        private UTweenPosition UTweenTroopPosition_Top;
        private GameButton GameButton_HeroOK;

        /// <summary>
        /// Current list order shown by the loop scroll view; every sort method replaces it with a
        /// new list, and its Count becomes the view's MaxCount.
        /// </summary>
        private List<HeroData> heroDatas = new List<HeroData>();

        private Transform HeroTroopGroup;
        private ScrollViewLoop scrollViewLoop_HeroLoopList;
        /// <summary>
        /// Upper bound on item objects created up front in SetHeroList; the loop view recycles them
        /// while scrolling.
        /// </summary>
        private int loopNumber = 20;//加载数量
        private TextMeshProUGUI Text_TeamTitle;

        private TextMeshProUGUI Text_TeamName;
        private GameObject NormalTeamObj;
        private GameObject NormalTeam_PointGroup;
        private Transform NormalTeamNowTf;
        private GameObject NormalTeam_SliderGroup;
        private Slider NormalTeam_Slider_Now;
        private GridLayoutGroup MineWarPointGroup;
        /// <summary>
        /// Keys 1 to 3 map to Image1 to Image3 under MineWarPointGroup and are filled in OnInit.
        /// </summary>
        private Dictionary<int, GameObject> MineWarPointDict;
        private Transform MineWarTeamNowTf;

        private GameButton GameButton_TeamCost;
        private GameButton GameButton_TeamPower;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;
        /// <summary>
        /// Fade tweens on the up and down arrows that flag a rise or fall in team power.
        /// </summary>
        private UTweenAlpha UTweenAlphaUp_Al, UTweenAlphaDown_Al;
        private UTweenPosition UTweenAlphaUp_Pos, UTweenAlphaDown_Pos;
        /// <summary>
        /// Set once per OnData; every later method reads TeamID, specialAttackSn and the other
        /// fields from this copy.
        /// </summary>
        private Param param;
        private TeamData currentTeamData;
        /// <summary>
        /// Kept on the instance, so OnOpen reapplies whichever sort the player last chose, starting
        /// from power.
        /// </summary>
        private HeroListSortType heroListSortType = HeroListSortType.powerDown;
        /// <summary>
        /// Last power written by SetPowerAndCost; it is the start value of the counter tween and
        /// the base for the up or down arrow.
        /// </summary>
        private int lastPower = 0;

        /// <summary>
        /// Counter tween for the power text; SetPowerAndCost kills and replaces it on each animated
        /// change.
        /// </summary>
        private Sequence mScoreSequence;

        /// <summary>
        /// Both limits are reset to int.MaxValue in OnData, which means no limit, and only the
        /// branches that read ConfSpecialAttack lower them.
        /// </summary>
        private int heroLimitStar;//小于等于此星数可以上阵，
        private int troopLimitStar;//大于等于此星数可以上阵
        /// <summary>
        /// Runs once per window instance: it caches widgets and adds the listeners that never
        /// change. Listeners that are added per open go in OnData and come off in OnClose.
        /// </summary>
        protected override void OnInit()
        {
            this.gameObject_Sort = this.FindChild("gameObject_Sort");

            this.gameButton_SortBg = this.FindChildComponent<GameButton>("gameButton_SortBg");
            this.gameButton_SortSelect = this.FindChildComponent<GameButton>("Rect_HeroBottom/Image_Bg/Rect_SortList/gameButton_SortSelect");

            this.gameButton_SortByPower = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
            this.gameButton_SortByElement = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
            this.gameButton_SortByName = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
            this.gameButton_SortByPowerOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
            this.gameButton_SortByElementOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
            this.gameButton_SortByNameOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");
            this.gameButton_SortByClassOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");
            this.gameButton_SortByClass = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");

            // Turns off the press animation on all eight sort option buttons.
            this.gameButton_SortByPower.IsPlayAnim = false;
            this.gameButton_SortByElement.IsPlayAnim = false;
            this.gameButton_SortByName.IsPlayAnim = false;
            this.gameButton_SortByPowerOr.IsPlayAnim = false;
            this.gameButton_SortByElementOr.IsPlayAnim = false;
            this.gameButton_SortByNameOr.IsPlayAnim = false;
            this.gameButton_SortByClass.IsPlayAnim = false;
            this.gameButton_SortByClassOr.IsPlayAnim = false;

            // The sort selector only opens the option panel; the sorting itself runs from the
            // option buttons wired in OnData.
            gameButton_SortSelect.onEnableClick.AddListener(() =>
            {
                sortList();
            });

            var HeroList = this.FindChild("Rect_HeroBottom");
            // Looked up under Rect_HeroBottom, the same parent as the bottom tween on the next
            // lines.
            scrollViewLoop_HeroLoopList = this.FindChildComponent<ScrollViewLoop>("Image_Bg/scrollViewLoop_HeroLoopList", HeroList);
            HeroTroopGroup = this.FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
            GameButton_HeroOK = this.FindChildComponent<GameButton>("Rect_Top/Image_BgOK/GameButton_HeroOK");
            UTweenTroopPosition_Bottom = this.FindChildComponent<UTweenPosition>("Image_Bg", HeroList);
            UTweenTroopPosition_Top = this.FindChildComponent<UTweenPosition>("Rect_Top/Image_BgOK");
            // The OK button does not apply anything; hero choices are written when a list item is
            // clicked, so OK only runs the close animation.
            GameButton_HeroOK.onEnableClick.AddListener(closeUI);

            Text_TeamTitle = this.FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");

            Text_TeamName = this.FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");

            this.NormalTeamObj = this.FindChild("Rect_TeamInfo/NormalTeam");
            this.NormalTeam_PointGroup = this.FindChild("Rect_TeamInfo/NormalTeam/PointGroup");
            this.NormalTeamNowTf = this.FindChild("Rect_TeamInfo/NormalTeam/PointGroup/Image_Now").transform;

            this.NormalTeam_SliderGroup = this.FindChild("Rect_TeamInfo/NormalTeam/SliderGroup");
            this.NormalTeam_Slider_Now = this.FindChildComponent<Slider>("Rect_TeamInfo/NormalTeam/SliderGroup/Slider");

            this.MineWarPointGroup = this.FindChildComponent<GridLayoutGroup>("Rect_TeamInfo/MineWarPointGroup");
            this.MineWarTeamNowTf = this.FindChild("Rect_TeamInfo/MineWarPointGroup/Image1/Image_Now").transform;


            // Point keys are 1-based so that OnData can compare them with TeamID - 301 + 1.
            this.MineWarPointDict = new Dictionary<int, GameObject>();
            for (var i = 1; i <= 3; i++)
            {
                var Point = this.FindChild($"Rect_TeamInfo/MineWarPointGroup/Image{i}");
                this.MineWarPointDict[i] = Point;
            }



            this.GameButton_TeamPower = this.FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            // The power and cost texts are found under their buttons' objects, so each button must
            // be looked up before its text.
            this.Text_TeamPower = this.FindChildComponent<TextMeshProUGUI>("Text_TeamPower", this.GameButton_TeamPower.gameObject);

            this.GameButton_TeamCost = this.FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            this.Text_TeamCost = this.FindChildComponent<TextMeshProUGUI>("Text_TeamCost", this.GameButton_TeamCost.gameObject);
            this.UTweenAlphaUp_Al = this.FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Up");
            this.UTweenAlphaUp_Pos = this.FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Up");

            this.UTweenAlphaDown_Al = this.FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Down");
            this.UTweenAlphaDown_Pos = this.FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Down");

            this.GameButton_TeamPower.onEnableClick.AddListener(() => { onHandleTeamPower(); });
            this.GameButton_TeamCost.onEnableClick.AddListener(() => { onHandleTeamCost(); });

            // A first sequence is built here so that the Kill call in SetPowerAndCost always has a
            // target. Auto-kill is off, so the sequence is not disposed when it completes.
            mScoreSequence = this.mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }

        /// <summary>
        /// Adds the sort listeners each time data is set. OnClose removes the same handlers, so
        /// every OnData must be paired with an OnClose or each click would sort twice.
        /// </summary>
        protected override void OnData()
        {
            this.param = (Param)this.Data;
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);

            gameButton_SortBg.onEnableClick.AddListener(closeSort);

            gameButton_SortByPower.onEnableClick.AddListener(sortByPower);

            gameButton_SortByElement.onEnableClick.AddListener(sortByElement);

            gameButton_SortByName.onEnableClick.AddListener(sortByName);

            gameButton_SortByPowerOr.onEnableClick.AddListener(sortByPower);

            gameButton_SortByElementOr.onEnableClick.AddListener(sortByElement);

            gameButton_SortByNameOr.onEnableClick.AddListener(sortByName);

            gameButton_SortByClassOr.onEnableClick.AddListener(sortByClass);
            gameButton_SortByClass.onEnableClick.AddListener(sortByClass);

            // Reset before the branches so that limits from a previous team do not carry over.
            heroLimitStar = int.MaxValue;
            troopLimitStar = int.MaxValue;

            // May be null; the branches that use it check first, and those that do not check never
            // read it.
            ConfSpecialAttack confSpecialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            // Branch order matters: the exact IDs and the higher ranges are tested before the
            // open-ended ">= 401", ">= 301", ">= 201" and ">= 101" tests. For example, 1701
            // matches none of the earlier tests and falls to ">= 401", so it shows the
            // alliance-war name for (TeamType)1701.
            if (param.TeamID >= 901 && param.TeamID < 1001)////特殊要点队伍
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                // With no current quest the name falls back to a fixed key. A quest that is not
                // NewPVE, or has no ConfMonthShow, leaves the name text as it was.
                QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurNewPveInfo;
                if (questInfo == null)
                {
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_title");
                }
                else if (questInfo.MainType == QuestMainType.NewPVE && questInfo.ConfMonthShow != null)
                {
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(questInfo.ConfMonthShow.name);
                }
            }
            else if (param.TeamID == 801)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("mythic_titan_team_name");
                // The title stays active but is blanked, so only the name shows for this team.
                Text_TeamTitle.text = string.Empty;
            }
            else if (param.TeamID == 701 || param.TeamID == 7001)//特殊要点队伍
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                if (confSpecialAttack != null)
                {
                    // Only the first entry of par1 and of par2 is read, so the config needs at
                    // least one value in each. heroLimitStar caps the list picks, and
                    // troopLimitStar goes to SetTeamHeroInfo.
                    heroLimitStar = confSpecialAttack.par1[0];
                    troopLimitStar = confSpecialAttack.par2[0];
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName);
                }
            }
            else if (param.TeamID == 1201 || param.TeamID == 1301)//特殊要点队伍
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                if (confSpecialAttack != null)
                {
                    heroLimitStar = confSpecialAttack.par1[0];
                    troopLimitStar = confSpecialAttack.par2[0];
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName);
                }
            }
            else if (param.TeamID == 1001 ||
                     param.TeamID == 1002 ||
                     param.TeamID == 1003 ||
                     param.TeamID == 1101 ||
                     param.TeamID == 1102 ||
                     param.TeamID == 1103
                )//特殊要点队伍
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                if (confSpecialAttack != null)
                {
                    heroLimitStar = confSpecialAttack.par1[0];
                    troopLimitStar = confSpecialAttack.par2[0];
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName);
                }
            }
            else if (param.TeamID >= 601 && param.TeamID < 701)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("babylon_tower_enter_name");
            }
            else if(param.TeamID >= 1601 && param.TeamID < 1701)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("new_babylon_tower_enter_name");
            }
            else if(param.TeamID >= 1801 && param.TeamID < 1901)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("infinite_tower_enter_name");
            }
            else if (param.TeamID >= 501 && param.TeamID < 601)
            {
                //显示特色
                if (confSpecialAttack != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName);
                }

                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);

            }
            else if (param.TeamID >= 401)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamName.text = EditTeamNewModel.Instance.GetAllianceWarTeamName((TeamType)param.TeamID);
            }
            else if (param.TeamID >= 301)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(true);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, 15, 0);
                Text_TeamName.text = currentTeamData.TeamName;
                // Points beyond EditTeamMineWarScrollList.TeamCount are hidden. The "now" marker
                // is moved onto the point for this team: TeamID 302 gives key 2, so the marker
                // sits on Image2 at local zero.
                foreach (var key in MineWarPointDict.Keys)
                {
                    var data = MineWarPointDict[key];
                    data.SetActive(key <= EditTeamMineWarScrollList.TeamCount);
                    if (key == param.TeamID - 301 + 1)
                    {
                        MineWarTeamNowTf.parent = data.transform;
                        MineWarTeamNowTf.gameObject.SetActive(true);
                        MineWarTeamNowTf.localPosition = Vector3.zero;
                    }
                }

                // Forces the grid to lay out again after points were switched on or off.
                MineWarPointGroup.SetLayoutHorizontal();
            }
            else if (param.TeamID >= 201)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("alliance_war_attack_team_btn");
            }
            else if (param.TeamID >= 101)
            {
                NormalTeamObj.SetActive(false);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                if (confSpecialAttack != null)
                {
                    heroLimitStar = confSpecialAttack.par1[0];
                    troopLimitStar = confSpecialAttack.par2[0];
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(confSpecialAttack.specialTeamName);
                }
            }
            else
            {
                NormalTeamObj.SetActive(true);
                this.MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, 15, 0);
                Text_TeamName.text = currentTeamData.TeamName;
                bool isShowPointOne = EditTeamScrollListSet.IsTeamShowPoint;
                this.NormalTeam_PointGroup.SetActive(isShowPointOne);
                this.NormalTeam_SliderGroup.SetActive(!isShowPointOne);
                if (isShowPointOne)
                {
                    // Points are 50 units apart, starting at -100: TeamID 1 gives x -100 and
                    // TeamID 5 gives x 100.
                    this.NormalTeamNowTf.localPosition = new Vector2((-100 + (param.TeamID - 1) * 50), 0);
                }
                else
                {
                    // Fraction along the slider: TeamID 3 of a TeamCount of 5 gives 2/4 = 0.5. The
                    // cast to float keeps the division from being truncated to 0.
                    NormalTeam_Slider_Now.value = (float)(param.TeamID - 1) / (EditTeamScrollListSet.TeamCount - 1);
                }

            }
        }

        /// <summary>
        /// OperateTeamId must be set before the sort below, because GetQuestChampionCannUse and
        /// GetQuestSuperElementCanUse read it from the model rather than from param.
        /// </summary>
        protected override void OnOpen()
        {
            EditTeamNewModel.Instance.OperateTeamId = param.TeamID;
            EditTeamNewModel.Instance.OperatePosition = param.OperatePosition;
            var heroData = currentTeamData.GetHeroData(EditTeamNewModel.Instance.OperatePosition);
            // OperateDataId is 0 when the chosen slot is empty.
            EditTeamNewModel.Instance.OperateDataId = heroData == null ? 0 : heroData.ID;

            // A fresh list is built from HeroModel on every open, so heroes gained since the last
            // open appear.
            this.heroDatas = new List<HeroData>(GetHeroDataListNoTrainer());
            // Reapplies the remembered sort; each sort method also calls SetHeroList, which builds
            // the scroll view from position 0.
            if (heroListSortType == HeroListSortType.elementDown)
            {
                sortByElement();
            }
            else if (heroListSortType == HeroListSortType.nameDown)
            {
                sortByName();
            }
            else if (heroListSortType == HeroListSortType.classDown)
            {
                sortByClass();
            }
            else
            {
                sortByPower();
            }
            // No animation on open. The call also sets lastPower, so the first later change counts
            // from the current power.
            SetPowerAndCost(false);

            SetTeamInfo();
            this.UTweenTroopPosition_Bottom.PlayForward();
            // One-shot handler that hides the edit-team window once the panel has slid in; it
            // removes itself when it runs.
            this.UTweenTroopPosition_Bottom.onFinished += troopUtOnfinished;
            this.UTweenTroopPosition_Top.PlayForward();


            // Keeps the slots and power in step with the model while the window is open; OnClose
            // removes the subscription.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);

            GuideManager.Instance.Add(290005, this.GameButton_HeroOK.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Re-reads the team from the model and redraws the power, slots and list.
        /// SetHeroList(false) keeps the scroll position and the current order; the list is not
        /// sorted again.
        /// </summary>
        private void RefreshView()
        {
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);
            var heroData = currentTeamData.GetHeroData(EditTeamNewModel.Instance.OperatePosition);
            EditTeamNewModel.Instance.OperateDataId = heroData == null ? 0 : heroData.ID;

            // Animated, so a change in power counts up or down and shows an arrow.
            SetPowerAndCost(true);

            SetTeamInfo();

            SetHeroList(false);
        }

        /// <summary>
        /// Undoes what OnData and OnOpen attached. Both tween handlers are removed in case the
        /// window closes before either has fired; removing a handler that is not attached does
        /// nothing.
        /// </summary>
        protected override void OnClose()
        {
            gameButton_SortBg.onEnableClick.RemoveListener(closeSort);

            gameButton_SortByPower.onEnableClick.RemoveListener(sortByPower);
            gameButton_SortByElement.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByName.onEnableClick.RemoveListener(sortByName);

            gameButton_SortByPowerOr.onEnableClick.RemoveListener(sortByPower);
            gameButton_SortByElementOr.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.RemoveListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.RemoveListener(sortByClass);
            gameButton_SortByClass.onEnableClick.RemoveListener(sortByClass);


            this.UTweenTroopPosition_Bottom.onFinished -= troopUtOnfinished;
            this.UTweenTroopPosition_Bottom.onFinished -= onFinishedCloseUI;

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);
            UTweenTroopPosition_Bottom.DOKill();
            UTweenTroopPosition_Top.DOKill();


            GuideManager.Instance.Remove(290004);
            GuideManager.Instance.Remove(290005);
            OnCloseClearRes();
        }


        //改变角色位置总战力
        private void SetPowerAndCost(bool isPlayAnim)
        {
            int teamCost = 0;
            int teamPower = 0;
            int powerInerval = 0;

            // The two balance-mode teams from RaidsBalanceModel use balance cost and power, capped
            // by the BALANCE_MATCH_LEADERSHIP constant. All other teams are capped by the teamCost
            // of the ConfHuman row for the player level. The text reads "cost/cap".
            if (param.TeamID == RaidsBalanceModel.Instance.BanDefTeamID || param.TeamID == RaidsBalanceModel.Instance.BanAtkTeamID)
            {
                currentTeamData.GetBalanceTeamCostAndPower(out teamCost, out teamPower);
                powerInerval = teamPower - lastPower;
                Text_TeamCost.text = $"{teamCost}/{ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value}";
            }
            else
            {
                currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
                powerInerval = teamPower - lastPower;
                Text_TeamCost.text = $"{teamCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}";
            }


            // Each power change kills the previous counter sequence and builds a new one, so a
            // quick change stops the previous count and counts on from the last target.
            if (isPlayAnim == true && powerInerval != 0)
            {
                mScoreSequence.Kill();
                mScoreSequence = DOTween.Sequence();
                mScoreSequence.Append(DOTween.To((value) =>
                    {
                        // Tween values are floats, so they are floored to show whole numbers while
                        // counting.
                        double text = System.Math.Floor(value);
                        Text_TeamPower.text = text.ToString();
                    },
                    lastPower, teamPower, 0.6f));

                if (powerInerval > 0)
                {
                    upTeamPower();
                }
                else
                {
                    downTeamPower();
                }
            }
            else
            {
                // With no animation, or no change in power, the final value is written at once.
                Text_TeamPower.text = teamPower.ToString();
            }

            // Updated on every path, so the next call measures its change from this value.
            lastPower = teamPower;
        }

        /// <summary>
        /// Hides the down arrow and shows the up arrow, then fades it from 1 to 0 while it rises
        /// from y -37 to y 37.
        /// </summary>
        private void upTeamPower()
        {
            UTweenAlphaDown_Al.gameObject.SetActive(false);
            UTweenAlphaUp_Pos.gameObject.SetActive(true);

            UTweenAlphaUp_Al.from = 1;
            UTweenAlphaUp_Al.to = 0;
            UTweenAlphaUp_Al.Play();
            UTweenAlphaUp_Pos.from = new Vector3(-196, -37, 0);
            UTweenAlphaUp_Pos.to = new Vector3(-196, 37, 0);
            UTweenAlphaUp_Pos.Play();
        }

        /// <summary>
        /// Mirror of upTeamPower: the down arrow fades while it falls from y 37 to y -30.
        /// </summary>
        private void downTeamPower()
        {
            UTweenAlphaUp_Pos.gameObject.SetActive(false);
            UTweenAlphaDown_Al.gameObject.SetActive(true);
            UTweenAlphaDown_Al.from = 1;
            UTweenAlphaDown_Al.to = 0;
            UTweenAlphaDown_Al.Play();
            UTweenAlphaDown_Pos.from = new Vector3(-196, 37, 0);
            UTweenAlphaDown_Pos.to = new Vector3(-196, -30, 0);
            UTweenAlphaDown_Pos.Play();
        }

        //设置当前阵容信息
        private void SetTeamInfo()
        {
            HeroAndSoldierItem_New heroAndSoldierItem = null;
            int position = 0;
            for (var pos = 0; pos < 5; pos++)
            {
                position = pos + 1;
                if (pos >= HeroTroopGroup.childCount)
                {
                    heroAndSoldierItem = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                }
                else
                {
                    heroAndSoldierItem = HeroAndSoldierItem_New.GetByComponent(HeroTroopGroup.GetChild(pos).gameObject);
                }
                heroAndSoldierItem.gameObject.SetActive(true);
                HeroData heroData;
                TroopData troopData;
                ArtifactData artifactData;
                // Teams 1201 and 1301 show the balance versions of hero, troop and artifact data
                // rather than the stored ones.
                if (param.TeamID == 1201 || param.TeamID == 1301)
                {
                    heroData = currentTeamData.GetBalanceHeroData(position);
                    troopData = currentTeamData.GetBalanceTroopData(position);
                    artifactData = currentTeamData.GetBalanceArtifactData(position);
                }
                else
                {
                    heroData = currentTeamData.GetHeroData(position);
                    troopData = currentTeamData.GetTroopData(position);
                    artifactData = currentTeamData.GetArtifactData(position);
                }

                // A click on any slot calls OnClickHero with that slot's position.
                heroAndSoldierItem.initUI(heroData, troopData, artifactData, OnClickHero, null, null,
                   ShowHeroAndSoldierType.ShowHero, position, param.TeamID);
            }
        }

        /// <summary>
        /// Selecting a slot only moves OperatePosition. RefreshView then recomputes OperateDataId
        /// for the new slot and redraws.
        /// </summary>
        private void OnClickHero(int position)
        {
            EditTeamNewModel.Instance.OperatePosition = position;
            RefreshView();
        }

        /// <summary>
        /// 设置英雄列表
        /// </summary>
        private void SetHeroList(bool isResetList = true)
        {
            // Passes the current sort type to CommonUtil and closes the sort panel, since every
            // sort ends here.
            CommonUtil.SetHeroListSortType(heroListSortType);
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
            scrollViewLoop_HeroLoopList.LoopState = true;
            scrollViewLoop_HeroLoopList.GroupSize = 5;
            scrollViewLoop_HeroLoopList.MaxCount = heroDatas.Count;
            scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            scrollViewLoop_HeroLoopList.ChildSize = new Vector2(205f, 500);

            // Creates item objects up to min(loopNumber, hero count): 12 heroes give 12 items and
            // 50 heroes give 20. Children that already exist are left as they are.
            int number = loopNumber;


            if (loopNumber > this.heroDatas.Count)
            {
                number = this.heroDatas.Count;
            }

            //需要进行复制
            for (int i = 0; i < number; i++)
            {
                if (i >= scrollViewLoop_HeroLoopList.content.childCount)
                {
                    var hero = HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject);
                    hero.gameObject.SetActive(true);
                }
                else
                {
                    GameObject item = scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject;
                }
            }

            scrollViewLoop_HeroLoopList.OnUpdateItem = UpdateAllHeroItemInfo;
            // On reset the view starts at index 0. Otherwise it starts at the first item of the
            // current row group: UpIndex 3 with GroupSize 5 starts at 15, so a refresh does not
            // jump back to the top.
            scrollViewLoop_HeroLoopList.InitScrollView(isResetList ? 0 : scrollViewLoop_HeroLoopList.UpIndex * scrollViewLoop_HeroLoopList.GroupSize, true, isResetList);
        }

        /// <summary>  更新   英雄项信息  </summary> <param name="index">   指数   </param> <param name="item">   项   </param>
        private void UpdateAllHeroItemInfo(int index, GameObject item)
        {
            item.name = (index + 1).ToString();
            HeroData _heroData;

            if (heroDatas.Count > index)
            {
                _heroData = heroDatas[index];
                item.SetActive(true);
            }
            else
            {
                _heroData = null;
                item.SetActive(false);
            }

            // The type of param.Data is tested before TeamID 1701, so a buff or tournament
            // parameter wins even for that team.
            if (param.Data is Window_EditTeamByBuff.Param qParam)
            {
                List<QuestBuffVO> questBuffVos = qParam.QuestLevelInfo.BuffList;
                HeroItem_New.GetByComponent(item).IniUI(_heroData, OpenHeroInfoType.changeTeamHeroListInfo, true, heroLimitStar, OnClickListHero, param.specialAttackSn, HeroUseType.NONE, questBuffVos);
            }
            else if (param.Data is Window_EditTeamBalance.TournamentParam balanceParam)
            {
                // For tournament balance, the hero is drawn from EditTeamNewModel.BalanceHeroData
                // by ID; a hero missing from that map is drawn as null.
                HeroData balanceHeroData = null;
                if (_heroData != null)
                {
                    if (EditTeamNewModel.Instance.BalanceHeroData.ContainsKey(_heroData.ID))
                    {
                        balanceHeroData = EditTeamNewModel.Instance.BalanceHeroData[_heroData.ID];
                    }
                }
                HeroItem_New.GetByComponent(item).IniUI(balanceHeroData, OpenHeroInfoType.changeTeamHeroListInfo, true, heroLimitStar, OnClickListHero, param.specialAttackSn, HeroUseType.NONE, null, CurteamID: param.TeamID);
            }
            // 超属性副本
            else if (param.TeamID == 1701)
            {
                HeroItem_New.GetByComponent(item).IniUI(_heroData, OpenHeroInfoType.changeTeamHeroListInfo, true, heroLimitStar, OnClickListHero, param.specialAttackSn, HeroUseType.NONE, null, CurteamID: param.TeamID, superElementLimitColor: param.SuperElementLimitColor);
            }
            else
            {
                HeroItem_New.GetByComponent(item).IniUI(_heroData, OpenHeroInfoType.changeTeamHeroListInfo, true, heroLimitStar, OnClickListHero, param.specialAttackSn);
            }
        }

        /// <summary>
        /// Rejects without a message a hero above heroLimitStar, then rejects with a tip a hero
        /// whose TeamCost would exceed the cap, using the balance check for the balance teams. Only
        /// then is the choice written to the model for the current slot.
        /// </summary>
        private void OnClickListHero(HeroData heroData)
        {
            if (heroData.ConfHero.star > heroLimitStar)
            {
                return;
            }

            if (param.TeamID == RaidsBalanceModel.Instance.BanDefTeamID || param.TeamID == RaidsBalanceModel.Instance.BanAtkTeamID)
            {
                if (EditTeamNewModel.Instance.GetBalanceTeamCostIsExceed(param.TeamID, heroData.TeamCost))
                {
                    TipManager.Instance.ShowErrorTip("player_team_cost_upper_limit_001");
                    return;
                }
            }
            else
            {
                if (EditTeamNewModel.Instance.GetTeamCostIsExceed(param.TeamID, heroData.TeamCost))
                {
                    TipManager.Instance.ShowErrorTip("player_team_cost_upper_limit_001");
                    return;
                }
            }

            // troopLimitStar from OnData goes to the model together with the hero ID.
            EditTeamNewModel.Instance.SetTeamHeroInfo(param.TeamID, EditTeamNewModel.Instance.OperatePosition, heroData.ID, troopLimitStar);

            // Moves a running tutorial on to its next step once a hero has been placed.
            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }

        public override void OnBack()
        {
            base.OnBack();
            closeUI();
        }

        /// <summary>
        /// Plays both panels backward and hides this window when the bottom tween finishes. The
        /// edit-team window is shown again straight away with the original Data.
        /// </summary>
        private void closeUI()
        {
            this.UTweenTroopPosition_Top.PlayBackward();
            this.UTweenTroopPosition_Bottom.PlayBackward();
            this.UTweenTroopPosition_Bottom.onFinished += onFinishedCloseUI;
            WindowManager.ShowWindow(param.EditTeamWindow, param.Data);
            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }

        /// <summary>
        /// Removes itself first, so that later finishes of the same tween, such as the backward
        /// play in closeUI, do not hide the edit-team window again.
        /// </summary>
        private void troopUtOnfinished()
        {
            this.UTweenTroopPosition_Bottom.onFinished -= troopUtOnfinished;

            WindowManager.HideWindow(param.EditTeamWindow);
        }

        /// <summary>
        /// One-shot as well, so a reopened window's entry tween does not hide it.
        /// </summary>
        private void onFinishedCloseUI()
        {
            this.UTweenTroopPosition_Bottom.onFinished -= onFinishedCloseUI;
            this.Hide();
        }

        /// <summary>
        /// 获取玩家英雄数据（移除训练师）
        /// </summary>
        /// <returns></returns>
        private List<HeroData> GetHeroDataListNoTrainer()
        {
            var _datas = HeroModel.Instance.GetAllValues();
            List<HeroData> _heroDatas = new List<HeroData>();
            for (var i = 0; i < _datas.Length; i++)
            {
                var _data = _datas[i];
                if (_data != null && _data.ConfHero != null && !HeroModel.Instance.IsTrainerCard(_data))
                {
                    _heroDatas.Add(_data);
                }
            }
            return _heroDatas;
        }


        /// <summary> /// 显示排序英雄区域 /// </summary>
        private void sortList()
        {
            setBottonState();
            this.gameObject_Sort.SetActive(true);
            this.gameButton_SortBg.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides all eight buttons, then shows the "Or" variant of the active sort and the plain
        /// variants of the other three. An unmatched sort type leaves all eight hidden.
        /// </summary>
        private void setBottonState()
        {
            this.gameButton_SortByPower.gameObject.SetActive(false);
            this.gameButton_SortByElement.gameObject.SetActive(false);
            this.gameButton_SortByName.gameObject.SetActive(false);
            this.gameButton_SortByClass.gameObject.SetActive(false);

            this.gameButton_SortByPowerOr.gameObject.SetActive(false);
            this.gameButton_SortByElementOr.gameObject.SetActive(false);
            this.gameButton_SortByNameOr.gameObject.SetActive(false);
            this.gameButton_SortByClassOr.gameObject.SetActive(false);

            if (heroListSortType == HeroListSortType.powerDown)
            {
                this.gameButton_SortByPowerOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.elementDown)
            {
                this.gameButton_SortByElementOr.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.nameDown)
            {
                this.gameButton_SortByNameOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.classDown)
            {
                this.gameButton_SortByClassOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 关闭排序
        /// </summary>
        private void closeSort()
        {
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
        }
        /// <summary> 按战力排序 </summary>
        private void sortByPower()
        {
            int lenth = heroDatas.Count;

            if (param.TeamID == 701 ||
                param.TeamID == 7001 ||
                param.TeamID == 1001 ||
                param.TeamID == 1002 ||
                param.TeamID == 1003 ||
                param.TeamID == 1101 ||
                param.TeamID == 1102 ||
                param.TeamID == 1103 ||
                param.TeamID == 1201 ||
                param.TeamID == 1301)
            {
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (IsFitTournamentCondition(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByPower(tlist);
                rlist = EditTeamSortHeroUtil.sortByPower(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else
            {
                // Team 401 splits on GetQuestChampionCannUse and team 1701 on
                // GetQuestSuperElementCanUse; usable heroes come first in both cases.
                if (param.TeamID == 401)
                {
                    List<HeroData> tlist = new List<HeroData>(lenth);
                    List<HeroData> rlist = new List<HeroData>(lenth);
                    for (int i = 0; i < lenth; i++)
                    {
                        var data = heroDatas[i];
                        if (GetQuestChampionCannUse(data))
                        {
                            tlist.Add(data);
                        }
                        else
                        {
                            rlist.Add(data);
                        }
                    }
                    tlist = EditTeamSortHeroUtil.sortByPower(tlist);
                    rlist = EditTeamSortHeroUtil.sortByPower(rlist);
                    this.heroDatas = tlist;
                    this.heroDatas.AddRange(rlist);
                }
                else if (param.TeamID == 1701)
                {
                    List<HeroData> tlist = new List<HeroData>(lenth);
                    List<HeroData> rlist = new List<HeroData>(lenth);
                    for (int i = 0; i < lenth; i++)
                    {
                        var data = heroDatas[i];
                        if (GetQuestSuperElementCanUse(data))
                        {
                            tlist.Add(data);
                        }
                        else
                        {
                            rlist.Add(data);
                        }
                    }
                    tlist = EditTeamSortHeroUtil.sortByPower(tlist);
                    rlist = EditTeamSortHeroUtil.sortByPower(rlist);
                    this.heroDatas = tlist;
                    this.heroDatas.AddRange(rlist);
                }
                else
                {
                    this.heroDatas = EditTeamSortHeroUtil.sortByPower(heroDatas);
                }
                // Each post-sort reads this.heroDatas, so every step refines the previous result;
                // the assignments must stay in this order.
                this.heroDatas = SortByTalentClass();
                this.heroDatas = SortByBabylonTower();
                // Here the infinite-tower sort applies to the whole 1801 to 1900 range; the
                // element, name and class sorts test TeamID == 1801 only.
                if (param.TeamID >= 1801 && param.TeamID < 1901)
                {
                    this.heroDatas = SortByInfiniteTower();
                }

                // Teams 101 to 200 are finally ordered by the star condition against
                // heroLimitStar.
                if (param.TeamID >= 101 && param.TeamID < 201)
                {
                    this.heroDatas = SortByStarCondition();
                }
            }
            // Recorded so that OnOpen reapplies this sort and setBottonState marks it.
            this.heroListSortType = HeroListSortType.powerDown;
            SetHeroList();
            closeSort();
        }
        /// <summary>
        /// 判断魔王挑战备选队伍英雄是否可以使用
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        bool GetQuestChampionCannUse(HeroData heroData)
        {
            bool canUse = true;
            if (EditTeamNewModel.Instance.GetShowTeamData(EditTeamNewModel.Instance.OperateTeamId).teamId == 401)
            {
                if (EditTeamNewModel.Instance.IsQuestChampionEventTeamUsed(heroData.ID))
                {
                    canUse = false;
                }
            }

            return canUse;
        }

        /// <summary>
        /// 判断超属性副本备选队伍英雄是否可以使用
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        bool GetQuestSuperElementCanUse(HeroData heroData)
        {
            bool canUse = true;
            if (EditTeamNewModel.Instance.GetShowTeamData(EditTeamNewModel.Instance.OperateTeamId).teamId == 1701)
            {
                if (param.SuperElementLimitColor != heroData.ConfHero.relation || EditTeamNewModel.Instance.IsQuestSuperElementTeamUsed(heroData.ID, heroData.SuperElementMaxUseCount))
                {
                    canUse = false;
                }
            }

            return canUse;
        }
        /// <summary> 按元素排序 </summary>
        private void sortByElement()
        {
            if (param.TeamID == 701 ||
                param.TeamID == 7001 ||
                param.TeamID == 1001 ||
                param.TeamID == 1002 ||
                param.TeamID == 1003 ||
                param.TeamID == 1101 ||
                param.TeamID == 1102 ||
                param.TeamID == 1103 ||
                param.TeamID == 1201 ||
                param.TeamID == 1301)//特殊要点队伍
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (IsFitTournamentCondition(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByElement(tlist);
                rlist = EditTeamSortHeroUtil.sortByElement(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else if (param.TeamID == 401)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (GetQuestChampionCannUse(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByElement(tlist);
                rlist = EditTeamSortHeroUtil.sortByElement(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else if (param.TeamID == 1701)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (GetQuestSuperElementCanUse(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByElement(tlist);
                rlist = EditTeamSortHeroUtil.sortByElement(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else
            {
                this.heroDatas = EditTeamSortHeroUtil.sortByElement(heroDatas);
            }
            this.heroDatas = SortByTalentClass();
            this.heroDatas = SortByBabylonTower();
            if (param.TeamID == 1801)
            {
                this.heroDatas = SortByInfiniteTower();
            }
            if (param.TeamID >= 101 && param.TeamID < 201)
            {
                this.heroDatas = SortByStarCondition();
            }
            this.heroListSortType = HeroListSortType.elementDown;
            SetHeroList();
            closeSort();
        }

        /// <summary> 按名字排序 </summary>
        private void sortByName()
        {
            if (param.TeamID == 701 ||
                param.TeamID == 7001 ||
                param.TeamID == 1001 ||
                param.TeamID == 1002 ||
                param.TeamID == 1003 ||
                param.TeamID == 1101 ||
                param.TeamID == 1102 ||
                param.TeamID == 1103 ||
                param.TeamID == 1201 ||
                param.TeamID == 1301)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (IsFitTournamentCondition(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByName(tlist);
                rlist = EditTeamSortHeroUtil.sortByName(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else if (param.TeamID == 401)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (GetQuestChampionCannUse(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByName(tlist);
                rlist = EditTeamSortHeroUtil.sortByName(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else if (param.TeamID == 1701)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (GetQuestSuperElementCanUse(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByName(tlist);
                rlist = EditTeamSortHeroUtil.sortByName(rlist);
                this.heroDatas = tlist;
                this.heroDatas.AddRange(rlist);
            }
            else
            {
                this.heroDatas = EditTeamSortHeroUtil.sortByName(heroDatas);
            }
            this.heroDatas = SortByTalentClass();
            this.heroDatas = SortByBabylonTower();
            if (param.TeamID == 1801)
            {
                this.heroDatas = SortByInfiniteTower();
            }
            if (param.TeamID >= 101 && param.TeamID < 201)
            {
                this.heroDatas = SortByStarCondition();
            }
            this.heroListSortType = HeroListSortType.nameDown;
            SetHeroList();
            closeSort();
        }

        /// <summary>
        /// Special teams are partitioned and sorted by class like the other sorts. Teams 401 and
        /// 1701 instead collect heroes with class 0, or heroes that cannot be used, and pass that
        /// subset with the full list to the two-argument sortByClass.
        /// </summary>
        private void sortByClass()
        {
            if (param.TeamID == 701 ||
                param.TeamID == 7001 ||
                param.TeamID == 1001 ||
                param.TeamID == 1002 ||
                param.TeamID == 1003 ||
                param.TeamID == 1101 ||
                param.TeamID == 1102 ||
                param.TeamID == 1103 ||
                param.TeamID == 1201 ||
                param.TeamID == 1301)//特殊要点队伍
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                List<HeroData> rlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (IsFitTournamentCondition(data))
                    {
                        tlist.Add(data);
                    }
                    else
                    {
                        rlist.Add(data);
                    }
                }
                tlist = EditTeamSortHeroUtil.sortByClass(tlist);

                rlist = EditTeamSortHeroUtil.sortByClass(rlist);
                tlist.AddRange(rlist);
                this.heroDatas = tlist;
            }
            else if (param.TeamID == 401)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (data.ConfHero.heroClass == 0 || !GetQuestChampionCannUse(data))//职业为0的排在最后
                    {
                        tlist.Add(data);
                    }
                }
                this.heroDatas = EditTeamSortHeroUtil.sortByClass(heroDatas, tlist);
            }
            else if (param.TeamID == 1701)
            {
                int lenth = heroDatas.Count;
                List<HeroData> tlist = new List<HeroData>(lenth);
                for (int i = 0; i < lenth; i++)
                {
                    var data = heroDatas[i];
                    if (data.ConfHero.heroClass == 0 || !GetQuestSuperElementCanUse(data))//职业为0的排在最后
                    {
                        tlist.Add(data);
                    }
                }
                this.heroDatas = EditTeamSortHeroUtil.sortByClass(heroDatas, tlist);
            }
            else
            {
                this.heroDatas = EditTeamSortHeroUtil.sortByClass(heroDatas);
            }
            this.heroDatas = SortByTalentClass();
            this.heroDatas = SortByBabylonTower();
            if (param.TeamID == 1801)
            {
                this.heroDatas = SortByInfiniteTower();
            }
            if (param.TeamID >= 101 && param.TeamID < 201)
            {
                this.heroDatas = SortByStarCondition();
            }
            this.heroListSortType = HeroListSortType.classDown;
            SetHeroList();
            closeSort();
        }


        /// <summary>
        /// 对天赋职业分类排序：符合天赋条件的排在前面，且已上阵的排在最前
        /// </summary>
        /// <returns></returns>
        public List<HeroData> SortByTalentClass()
        {
            return EditTeamSortHeroUtil.SortByTalentClass(this.heroDatas, param.TeamID, param.specialAttackSn);
        }

        /// <summary>
        /// 巴别塔集训skill队伍
        /// </summary>
        /// <returns></returns>
        public List<HeroData> SortByBabylonTower()
        {
            return EditTeamSortHeroUtil.SortByBabylonTower(this.heroDatas, param.TeamID, param.specialAttackSn);
        }

        /// <summary>
        /// 排序 无限试炼 所有英雄
        /// </summary>
        /// <returns></returns>
        private List<HeroData> SortByInfiniteTower()
        {
            return HotEditTeamSortHeroUtil.SortByInfiniteTower(this.heroDatas);
        }

        /// <summary>
        /// 按照星级要求排序
        /// </summary>
        /// <returns></returns>
        List<HeroData> SortByStarCondition()
        {
            return HotEditTeamSortHeroUtil.SortByMouthRace(this.heroDatas, heroLimitStar);
        }

        /// <summary> 对英雄按天赋职业和已上阵排序：符合天赋条件的排在前面 </summary>
        /// <param name="heroData">   英雄数据   </param>
        public int TeamTalentClass(HeroData heroData)
        {
            ConfSpecialAttack confSpecialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            if (confSpecialAttack != null && heroData != null)
            {
                if (confSpecialAttack.par1.Length > 0)
                {
                    if (heroData.ConfClass != null)
                    {
                        var par1 = confSpecialAttack.par1;
                        for (int i = 0; i < par1.Length; i++)
                        {
                            if (par1[i] == heroData.ConfClass.sn)
                            {
                                //天赋符合职业，已上阵
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        //天赋不符合职业
                        return 1;
                    }
                }
                else
                {
                    //天赋无要求，已上阵
                    return 0;
                }
            }
            else
            {
                //天赋无要求，已上阵
                return 0;
            }

            //天赋不符合职业，未上阵
            return 1;
        }

        /// <summary>
        /// Works like TeamTalentClass with par2 and ConfHero.relation. It returns 0 when there is
        /// no config, no data, an empty par2 or a matching relation, and 1 when par2 is non-empty
        /// and has no match.
        /// </summary>
        public int isElementColor(HeroData data)
        {
            var confSpecialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            if (confSpecialAttack != null && data != null && data.ConfHero != null)
            {
                if (confSpecialAttack.par2.Length > 0)
                {
                    var colors = confSpecialAttack.par2;
                    for (int i = 0; i < colors.Length; i++)
                    {
                        if (data.ConfHero.relation == colors[i])
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
            return 1;
        }
        /// <summary> 获取英雄上阵是否是页面上的天赋职业 </summary>
        /// <returns>   是合适的天赋   </returns>
        /// <param name="data">   英雄数据   </param>
        private bool IsFitTournamentCondition(HeroData data)
        {
            var confSpecialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            if (data != null && confSpecialAttack != null)
            {
                if (data.ConfHero.exp == 1)
                {
                    //禁用试用角色
                    return false;
                }

                if (confSpecialAttack != null && data.ConfHero != null)
                {
                    if (confSpecialAttack.par3.Length > 0)
                    {
                        if (data.ConfHero.star <= heroLimitStar)
                        {
                            var colors = confSpecialAttack.par3;
                            for (int i = 0; i < colors.Length; i++)
                            {
                                if (data.ConfHero.relation == colors[i])
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (data.ConfHero.star <= heroLimitStar)
                        {
                            return true;
                        }

                    }
                }
            }

            return false;
        }

        #region 帮助提示
        //战队战力
        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
        }

        //领导力
        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 729f));
        }
        #endregion
    }
}
