/*
 * Lets the player choose a troop for one hero position of a team being edited, and shows that
 * team's power, cost and five hero/troop slots above a looping list of candidate troops. OnData
 * casts the window data to Param, loads the team from EditTeamNewModel and, by TeamID range, picks
 * the header layout and the troop star cap. OnOpen stores the operated team, position and troop ID
 * in the model before filling the view. RefreshView re-reads the team when the refresh
 * notification arrives or another slot is picked. Closing slides both panels back, reopens the
 * edit-team window and hides this one when the bottom tween ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ChangeTroopForEditTeam_New : UIWindow
    {
        /// <summary>
        /// Passed in as the window Data. EditTeamWindow is the window ID hidden once the open tween
        /// ends and shown again, with Data, on close; the other fields go unchanged to the
        /// hero-change window.
        /// </summary>
        public struct Param
        {
            public int TeamID;
            public int specialAttackSn;
            public int OperatePosition;
            public int EditTeamWindow;

            public object Data;
        }

        //显示阵容Panel
        private UTweenPosition UTweenTroopPosition_Bottom;
        private UTweenPosition UTweenTroopPosition_Top;

        private GameButton GameButton_TroopOK;
        private Transform HeroTroopGroup;
        private ScrollViewLoop scrollViewLoop_TroopLoopList;

        private TextMeshProUGUI Text_NoTroop;

        private TextMeshProUGUI Text_TeamTitle;
        private TextMeshProUGUI Text_TeamName;

        private GameObject NormalTeamObj;
        private GameObject NormalTeam_PointGroup;
        private Transform NormalTeamNowTf;
        
        private GameObject NormalTeam_SliderGroup;
        private Slider NormalTeam_Slider_Now;
        
        private GridLayoutGroup MineWarPointGroup;
        /// <summary>
        /// Keys 1 to 3 are the mine-war team points built in OnInit; OnData shows or hides each by
        /// key and moves the "now" marker onto the one for the current team.
        /// </summary>
        private Dictionary<int, GameObject> MineWarPointDict;
        private Transform MineWarTeamNowTf;

        private GameButton GameButton_TeamCost;
        private GameButton GameButton_TeamPower;
        private TextMeshProUGUI Text_TeamPower;
        private TextMeshProUGUI Text_TeamCost;

        private UTweenAlpha UTweenAlphaUp_Al;
        private UTweenPosition UTweenAlphaUp_Pos;
        private UTweenAlpha UTweenAlphaDown_Al;
        private UTweenPosition UTweenAlphaDown_Pos;

        /// <summary>
        /// Backs the scroll list: UpdateAllTroopItemInfo reads it by index, and SetTroopList
        /// replaces and sorts it each time it runs for a slot with a hero.
        /// </summary>
        private List<TroopData> sameRelationTroopDatas = new List<TroopData>();
        /// <summary>
        /// Upper bound on how many item objects SetTroopList creates in the scroll content; the
        /// loop list reuses them for longer lists.
        /// </summary>
        private int loopNumber = 25;

        private Param param;
        private TeamData currentTeamData;
        /// <summary>
        /// Power value shown after the last SetPowerAndCost call; it is the start of the count-up
        /// tween and the baseline that picks the up or down arrow.
        /// </summary>
        private int lastPower = 0;

        private Sequence mScoreSequence;
        /// <summary>
        /// Highest troop star this team accepts; int.MaxValue means no cap. Some TeamID branches in
        /// OnData set it from par2[0], and list clicks on troops above it are ignored.
        /// </summary>
        private int troopLimitStar;

        protected override void OnInit()
        {
            // Rect_TroopBottom is the root for the no-troop text and scroll lookups below; all the
            // other lookups are relative to the window.
            var bottomTrans = FindChild("Rect_TroopBottom");

            Text_NoTroop = FindChildComponent<TextMeshProUGUI>("Image_Bg/Text_NoTroop", bottomTrans);            
            scrollViewLoop_TroopLoopList = FindChildComponent<ScrollViewLoop>("scrollViewLoop_TroopLoopList", bottomTrans);
            HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;

            GameButton_TroopOK = FindChildComponent<GameButton>("Rect_Top/Image_BgOK/GameButton_TroopOK");
            UTweenTroopPosition_Top = FindChildComponent<UTweenPosition>("Rect_Top/Image_BgOK");
            UTweenTroopPosition_Bottom = FindChildComponent<UTweenPosition>("Image_Bg", bottomTrans);

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");

            NormalTeamObj = FindChild("Rect_TeamInfo/NormalTeam");
            NormalTeam_PointGroup = FindChild("Rect_TeamInfo/NormalTeam/PointGroup");
            NormalTeamNowTf = FindChild("Rect_TeamInfo/NormalTeam/PointGroup/Image_Now").transform;
            
            NormalTeam_SliderGroup = FindChild("Rect_TeamInfo/NormalTeam/SliderGroup");
            NormalTeam_Slider_Now = FindChildComponent<Slider>("Rect_TeamInfo/NormalTeam/SliderGroup/Slider");

            MineWarPointGroup = FindChildComponent<GridLayoutGroup>("Rect_TeamInfo/MineWarPointGroup");
            MineWarTeamNowTf = FindChild("Rect_TeamInfo/MineWarPointGroup/Image1/Image_Now").transform;
            MineWarPointDict = new Dictionary<int, GameObject>();
            // Image1 to Image3 are loaded into the dictionary under keys 1 to 3, matching the
            // mine-war team number computed in OnData.
            for (int i = 1; i <= 3; i++)
            {
                var obj = FindChild($"Rect_TeamInfo/MineWarPointGroup/Image{i}");
                MineWarPointDict[i] = obj;
            }

            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

            UTweenAlphaUp_Al = FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Up");
            UTweenAlphaUp_Pos = FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Up");
            UTweenAlphaDown_Al = FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Down");
            UTweenAlphaDown_Pos = FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Down");

            // Listeners are added once here, not in OnOpen, so reopening the window does not stack
            // duplicate handlers.
            GameButton_TroopOK.onEnableClick.AddListener(closeUI);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);

            // Built here; each power change kills it and builds a new sequence, so a quick
            // change stops the previous count and counts on from the last target.
            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnData()
        {
            // The cast throws if Data is not a Param, so every caller must pass this struct.
            param = (Param) Data;
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);
            // Reset on each open because the window object is reused, and only some branches below
            // set a cap.
            troopLimitStar = int.MaxValue;
            //特殊逻辑   
            ConfSpecialAttack specialConfSpecialAttack = ConfSpecialAttack.Get(param.specialAttackSn);
            
            // Branch order matters: the exact IDs and the bounded ranges are tested before the
            // open-ended ">= 401", ">= 301", ">= 201" and ">= 101" checks. For example, TeamID
            // 1250 matches none of the specific cases and falls to the ">= 401" alliance-war
            // branch. The 501 to 600 and 101 to 200 branches check the special-attack config for
            // null; the others read it directly.
            if (param.TeamID >= 901 && param.TeamID < 1001)
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_title");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID == 801)
            {
                Text_TeamTitle.text = string.Empty;
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("mythic_titan_team_name");
            }
            else if (param.TeamID == 701 || param.TeamID == 7001)
            {
                troopLimitStar = specialConfSpecialAttack.par2[0];
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamTitle);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamName);
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID == 1201 || param.TeamID == 1301)
            {
                troopLimitStar = specialConfSpecialAttack.par2[0];
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamTitle);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamName);
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID == 1001 || param.TeamID == 1002 ||
                     param.TeamID == 1003 || param.TeamID == 1101 ||
                     param.TeamID == 1102 || param.TeamID == 1103)
            {
                troopLimitStar = specialConfSpecialAttack.par2[0];
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamTitle);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamName);
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID >= 1601 && param.TeamID < 1701)
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("new_babylon_tower_enter_name");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
            }
            else if (param.TeamID >= 1801 && param.TeamID < 1901)
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("infinite_tower_enter_name");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
            }
            else if (param.TeamID >= 601 && param.TeamID < 701)
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("babylon_tower_enter_name");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID >= 501 && param.TeamID < 601)
            {
                if (specialConfSpecialAttack != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
            }
            else if (param.TeamID >= 401)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
                Text_TeamName.text = EditTeamNewModel.Instance.GetAllianceWarTeamName((TeamType)(short)param.TeamID);
            }
            else if (param.TeamID >= 301)
            {
                NormalTeamObj.SetActive(false);
                // Mine-war teams start at TeamID 301, so TeamID 302 selects point key 2; points
                // whose key exceeds EditTeamMineWarScrollList.TeamCount are hidden.
                MineWarPointGroup.gameObject.SetActive(true);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, 15, 0);
                Text_TeamName.text = currentTeamData.TeamName;
                foreach (var item in MineWarPointDict)
                {
                    item.Value.SetActive(item.Key <= EditTeamMineWarScrollList.TeamCount);
                    if (item.Key == param.TeamID - 301 + 1)
                    {
                        // The marker is reparented under the matching point and zeroed so it sits
                        // centred on it. If no key matches, it stays under its previous parent.
                        MineWarTeamNowTf.parent = item.Value.transform;
                        MineWarTeamNowTf.gameObject.SetActive(true);
                        MineWarTeamNowTf.localPosition = Vector3.zero;
                    }
                }
                // Forces the grid to re-place its children right away after the points' active
                // states change.
                MineWarPointGroup.SetLayoutHorizontal();
            }
            else if (param.TeamID >= 201)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,-35,0);
                Text_TeamName.text = EditTeamNewModel.Instance.GetAllianceWarTeamName((TeamType)(short)param.TeamID);
            }
            else if (param.TeamID >= 101)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35, 0);
                if (specialConfSpecialAttack != null)
                {
                    troopLimitStar = specialConfSpecialAttack.par2[0];
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialConfSpecialAttack.specialTeamName);
                }
            }
            else
            {
                // TeamIDs below 101 are normal teams: they show the team name and either a row of
                // dots or a slider for the team's place.
                NormalTeamObj.SetActive(true);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0,15,0);
                Text_TeamName.text = currentTeamData.TeamName;
                
                var needShowPoint = EditTeamScrollListSet.IsTeamShowPoint;
                NormalTeam_PointGroup.SetActive(needShowPoint);
                NormalTeam_SliderGroup.SetActive(!needShowPoint);
                if (needShowPoint)
                {
                    // The marker steps 50 units per team from -100: TeamID 1 gives x = -100,
                    // TeamID 3 gives 0 and TeamID 5 gives 100.
                    NormalTeamNowTf.localPosition = new Vector2(-100 + (param.TeamID - 1) * 50, 0);
                }
                else
                {
                    // Maps TeamID 1..TeamCount onto 0..1; for example, TeamCount 9 and TeamID 5
                    // give 4 / 8 = 0.5.
                    NormalTeam_Slider_Now.value = (param.TeamID - 1) / (float)(EditTeamScrollListSet.TeamCount - 1);
                }
            }
        }

        protected override void OnOpen()
        {
            // These model fields are set first because SetPowerAndCost, SetTeamInfo and
            // SetTroopList all read the team and OperatePosition from the model. OperateDataId
            // becomes the ID of the troop already in that slot, or 0 when the slot is empty.
            EditTeamNewModel.Instance.OperateTeamId = param.TeamID;
            EditTeamNewModel.Instance.OperatePosition = param.OperatePosition;
            var troopData = currentTeamData.GetTroopData(EditTeamNewModel.Instance.OperatePosition);
            EditTeamNewModel.Instance.OperateDataId = troopData != null ? troopData.ID : 0;
            //初始化战力，单位
            SetPowerAndCost(false);
            // The power text is set without animation on open, which also sets lastPower so later
            // refreshes animate from the right value.
            SetTeamInfo();
            SetTroopList();
            // When the bottom panel finishes sliding in, troopUtOnfinished hides the edit-team
            // window underneath.
            UTweenTroopPosition_Bottom.PlayForward();
            UTweenTroopPosition_Bottom.onFinished += troopUtOnfinished;
            UTweenTroopPosition_Top.PlayForward();
            // Model changes are broadcast under this key; RefreshView redraws the team and list
            // without resetting the scroll position.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);
            GuideManager.Instance.Add(1052004, GameButton_TroopOK.GetComponent<RectTransform>());
        }

        protected override void OnClose()
        {
            // Both one-shot finish handlers are removed and both tweens are killed, so a close in
            // mid-animation leaves no callback to fire later.
            UTweenTroopPosition_Bottom.onFinished -= troopUtOnfinished;
            UTweenTroopPosition_Bottom.onFinished -= onFinishedCloseUI;
            UTweenTroopPosition_Bottom.DOKill();
            UTweenTroopPosition_Top.DOKill();
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);
            GuideManager.Instance.Remove(1052002);
            GuideManager.Instance.Remove(1052004);
            base.OnCloseClearRes();
        }

        private void RefreshView()
        {
            // The team is re-read rather than patched in place, and the troop ID is recomputed for
            // the current OperatePosition, which OnClickTroop may have changed.
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);
           
            var troopData = currentTeamData.GetTroopData(EditTeamNewModel.Instance.OperatePosition);
            EditTeamNewModel.Instance.OperateDataId = troopData != null ? troopData.ID : 0;
            
            // Power changes count up or down with the arrow effect, and the list keeps its scroll
            // row instead of jumping back to the top.
            SetPowerAndCost(true);
            SetTeamInfo();
            SetTroopList(false);
        }

        private void SetPowerAndCost(bool isPlayAnim)
        {
            var consumeCost = 0;
            var totalPower = 0;
            var flagPower = 0; //分离出的战力
            // Teams matching RaidsBalanceModel's ban attack or defence team IDs use balance-mode
            // cost and power and a fixed leadership cap from constants. All other teams use the
            // cost cap for the player's level. The text reads "used/cap".
            if (param.TeamID == RaidsBalanceModel.Instance.BanDefTeamID || param.TeamID == RaidsBalanceModel.Instance.BanAtkTeamID)
            {
                currentTeamData.GetBalanceTeamCostAndPower(out consumeCost, out totalPower);

                flagPower = totalPower - lastPower;
                Text_TeamCost.text = $"{consumeCost}/{ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value}";
            }
            else
            {
                currentTeamData.GetTeamCostAndPower(out consumeCost, out totalPower);

                flagPower = totalPower - lastPower;
                Text_TeamCost.text = $"{consumeCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}";
            }
            

            // Example: lastPower 1200 and totalPower 1500 give flagPower 300. The text counts from
            // 1200 to 1500 over 0.6 s, floored at each step, and the up arrow plays. With no
            // animation or no change, the total is written directly.
            if (isPlayAnim && flagPower != 0)
            {
                // The running count is stopped before a new one starts, so two quick changes never
                // write the text at the same time.
                mScoreSequence.Kill();
                mScoreSequence = DOTween.Sequence();
                mScoreSequence.Append(DOTween.To(
                    value =>
                    {
                        var valueConvert = Math.Floor(value);
                        Text_TeamPower.text = valueConvert.ToString();
                    }, 
                    lastPower, totalPower, 0.6f));
                
                if (flagPower > 0)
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
                Text_TeamPower.text = totalPower.ToString();
            }
            // Stored after the text is set, so the next call measures its change and starts its
            // count from this total.
            lastPower = totalPower;
        }

        //战力变化动效 提升
        private void upTeamPower()
        {
            // The down arrow is hidden first so only one arrow shows; the up arrow then fades from
            // 1 to 0 while rising from y = -37 to y = 37.
            UTweenAlphaDown_Al.gameObject.SetActive(false);
            UTweenAlphaUp_Pos.gameObject.SetActive(true);
            UTweenAlphaUp_Al.from = 1;
            UTweenAlphaUp_Al.to = 0;
            UTweenAlphaUp_Al.Play();
            UTweenAlphaUp_Pos.from = new Vector3(-196f, -37f, 0f);
            UTweenAlphaUp_Pos.to = new Vector3(-196f, 37f, 0f);
            UTweenAlphaUp_Pos.Play();
        }

        //战力变化动效 跌落
        private void downTeamPower()
        {
            // The mirror of upTeamPower: the up arrow is hidden, and the down arrow fades out
            // while falling from y = 37 to y = -30.
            UTweenAlphaUp_Pos.gameObject.SetActive(false);
            UTweenAlphaDown_Al.gameObject.SetActive(true);
            UTweenAlphaDown_Al.from = 1;
            UTweenAlphaDown_Al.to = 0;
            UTweenAlphaDown_Al.Play();
            UTweenAlphaDown_Pos.from = new Vector3(-196f, 37f, 0f);
            UTweenAlphaDown_Pos.to = new Vector3(-196f, -30f, 0f);
            UTweenAlphaDown_Pos.Play();
        }

        private void SetTeamInfo()
        {
            HeroAndSoldierItem_New item;
            var operatePosition = 0;

            // Five slots, positions 1 to 5. Existing children are reused by index, and a new item
            // is created only when the group has fewer than five, so repeated refreshes do not
            // grow the group.
            for (int i = 0; i < 5; i++)
            {
                operatePosition = i + 1;
                if (i >= HeroTroopGroup.childCount)
                {
                    item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
                }
                else
                {
                    item = HeroAndSoldierItem_New.GetByComponent(HeroTroopGroup.GetChild(i).gameObject);
                }
                item.gameObject.SetActive(true);
                HeroData heroData;
                TroopData troopData;
                ArtifactData artifactData;
                // Teams 1201 and 1301 read the balance-mode hero, troop and artifact data,
                // matching the balance troop list in SetTroopList.
                if (param.TeamID == 1201 || param.TeamID == 1301)
                {
                    heroData = currentTeamData.GetBalanceHeroData(operatePosition);
                    troopData = currentTeamData.GetBalanceTroopData(operatePosition);
                    artifactData = currentTeamData.GetBalanceArtifactData(operatePosition);
                }
                else
                {
                    heroData = currentTeamData.GetHeroData(operatePosition);
                    troopData = currentTeamData.GetTroopData(operatePosition);
                    artifactData = currentTeamData.GetArtifactData(operatePosition);
                }
                // Hero taps open the hero-change window for that position; troop taps switch the
                // operated position in place.
                item.initUI(heroData, troopData, artifactData, onClickHero, OnClickTroop, null, ShowHeroAndSoldierType.ShowTroop, operatePosition, param.TeamID);
            }

        }

        //阵容动画结束回调
        private void troopUtOnfinished()
        {
            // It removes itself so that the backward play on close does not hide the edit-team
            // window again; it only needs to hide that window once, after opening.
            UTweenTroopPosition_Bottom.onFinished -= troopUtOnfinished;
            WindowManager.HideWindow(param.EditTeamWindow);
        }

        private void onClickHero(int position)
        {
            // The same team, special-attack, window and Data values are passed on with the tapped
            // position, then this window is hidden directly without the close tween.
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam,
                new Window_ChangeHeroForEditTeam_New.Param()
                {
                    TeamID = param.TeamID,
                    specialAttackSn = param.specialAttackSn,
                    OperatePosition = position,
                    EditTeamWindow = param.EditTeamWindow,
                    Data = param.Data
                });
            WindowManager.HideWindow(WindowID.WindowID_ChangeTroopForEditTeam_New);
        }

        private void OnClickTroop(int position)
        {
            // Only the operated position changes; RefreshView then rebuilds the list for the hero
            // in that slot.
            EditTeamNewModel.Instance.OperatePosition = position;
            RefreshView();
        }

        private void SetTroopList(bool isResetList = true)
        {
            // With no hero in the operated slot, the method returns early, and the list and
            // no-troop text keep their earlier state.
            var heroData = currentTeamData.GetHeroData(EditTeamNewModel.Instance.OperatePosition);
            if (heroData == null)
            {
                return;
            }
            if (param.TeamID == 1201 || param.TeamID == 1301)
            {
                sameRelationTroopDatas = EditTeamNewModel.Instance.GetBalanceSameRelationTroops(heroData.ConfHero.relation);
            }
            else
            {
                //相同羁绊系数
                sameRelationTroopDatas = TroopModel.Instance.GetSameRelationTroops(heroData.ConfHero.relation);
            }
            // An empty candidate list hides the scroll view and shows the no-troop text instead.
            if (sameRelationTroopDatas.Count == 0)
            {
                scrollViewLoop_TroopLoopList.gameObject.SetActive(false);
                Text_NoTroop.gameObject.SetActive(true);
                return;
            }
            scrollViewLoop_TroopLoopList.gameObject.SetActive(true);
            Text_NoTroop.gameObject.SetActive(false);
            // Order: TeamSort ascending, then Star, GradeLevel and Level descending, then troop sn
            // ascending. For example, two troops with equal TeamSort and 5 and 4 stars put the
            // 5-star troop first.
            ListUtil.Sort(sameRelationTroopDatas,
                (a, b) =>
                {
                    if (TroopData.TeamSort(a) > TroopData.TeamSort(b))
                        return 1;
                    else if (TroopData.TeamSort(a) < TroopData.TeamSort(b))
                        return -1;

                    if (a.Star > b.Star)
                        return -1;
                    else if (a.Star < b.Star)
                        return 1;

                    if (a.GradeLevel > b.GradeLevel)
                        return -1;
                    else if (a.GradeLevel < b.GradeLevel)
                        return 1;

                    if (a.Level > b.Level)
                        return -1;
                    else if (a.Level < b.Level)
                        return 1;

                    if (a.ConfTroops.sn < b.ConfTroops.sn)
                        return -1;
                    else if (a.ConfTroops.sn > b.ConfTroops.sn)
                        return 1;

                    return 0;
                });
            scrollViewLoop_TroopLoopList.LoopState = true;
            // Each row holds five items of 206 x 268; MaxCount is the full list length, and the
            // loop list fills only the visible rows through OnUpdateItem.
            scrollViewLoop_TroopLoopList.GroupSize = 5;
            scrollViewLoop_TroopLoopList.MaxCount = sameRelationTroopDatas.Count;
            scrollViewLoop_TroopLoopList.Spacing = 2.3f;
            scrollViewLoop_TroopLoopList.ChildSize = new Vector2(206f, 268f);
            // The item count is the smaller of loopNumber and the list size: 8 troops create up to
            // 8 items, while 40 troops create at most 25 items for the loop list to reuse.
            var number = loopNumber > sameRelationTroopDatas.Count ? sameRelationTroopDatas.Count : loopNumber;
            for (var i = 0; i < number; i++)
            {
                if (i >= scrollViewLoop_TroopLoopList.content.childCount)
                {
                    TroopsItem_New.GetTroopsItem(scrollViewLoop_TroopLoopList.content.gameObject, "Window_EditTeam/TroopsItem_New").gameObject.SetActive(true);
                }
                else
                {
                    var childObj = scrollViewLoop_TroopLoopList.content.GetChild(i).gameObject;
                }
            }
            scrollViewLoop_TroopLoopList.OnUpdateItem = UpdateAllTroopItemInfo;
            // A reset starts at index 0; otherwise it starts at the first item of the current top
            // row, for example UpIndex 3 times GroupSize 5 gives 15, so a refresh keeps the view
            // in place.
            scrollViewLoop_TroopLoopList.InitScrollView(isResetList ? 0 : scrollViewLoop_TroopLoopList.UpIndex * scrollViewLoop_TroopLoopList.GroupSize, true, isResetList);
        }

        private void UpdateAllTroopItemInfo(int index, GameObject item)
        {
            // Recycled items past the end of the list are hidden; the others get their troop, the
            // star cap and the click handler.
            if (sameRelationTroopDatas.Count > index)
            {
                item.transform.GetComponent<TroopsItem_New>().InitUI(sameRelationTroopDatas[index], OpenTroopItemType.OpenTeamTroop, true, troopLimitStar, 0, OnClickListTroops, param.TeamID, true, true);
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }

        private void OnClickListTroops(TroopData troopData)
        {
            // Troops above the team's star cap do nothing when tapped, even though they are shown.
            if (troopData.ConfTroops.star > troopLimitStar)
            {
                return;
            }

            // If the troop is already in this team at another position, confirmation is asked with
            // that position's hero (0 if none) and then the two positions are swapped. If it is
            // already at the operated position, nothing happens.
            foreach (var item in currentTeamData.troopDict)
            {
                if (troopData.ID == item.Value)
                {
                    if (item.Key != EditTeamNewModel.Instance.OperatePosition)
                    {
                        currentTeamData.heroDict.TryGetValue(item.Key, out int heroId);
                        Action confirmCallback = () =>
                        {
                            //交换位置
                            EditTeamNewModel.Instance.SwitchTroopInfo(param.TeamID, EditTeamNewModel.Instance.OperatePosition, item.Key);
                        };
                        WindowManager.ShowWindow(WindowID.Window_ChangeTroopTwice_New, new Window_ChangeTroopTwice_New.Param() { heroId = heroId, confirmCallback = confirmCallback });
                    }
                    return;
                }
            }

            //位置设置部队
            EditTeamNewModel.Instance.SetTeamTroopInfo(param.TeamID, EditTeamNewModel.Instance.OperatePosition, troopData.ID);

            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }

        private void closeUI()
        {
            // The edit-team window is shown at once so it is already under this window while the
            // panels slide out; the hide waits for onFinishedCloseUI.
            UTweenTroopPosition_Top.PlayBackward();
            UTweenTroopPosition_Bottom.PlayBackward();
            UTweenTroopPosition_Bottom.onFinished += onFinishedCloseUI;
            WindowManager.ShowWindow(param.EditTeamWindow, param.Data);

            if (GuideManager.Instance.IsGuide)
            {
                GuideManager.Instance.Next();
            }
        }

        private void onFinishedCloseUI()
        {
            // The handler removes itself so that the next forward play on reopen does not hide the
            // window.
            UTweenTroopPosition_Bottom.onFinished -= onFinishedCloseUI;
            Hide();
        }

        public override void OnBack()
        {
            // The back action takes the same animated close path as the OK button.
            base.OnBack();
            closeUI();
        }

        private void onHandleTeamPower()
        {
            // Shows the fixed team-power tip text at a fixed screen offset; onHandleTeamCost does
            // the same for team cost.
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower",new Vector2(-213,729));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost",new Vector2(216,729));
        }
    }
}
