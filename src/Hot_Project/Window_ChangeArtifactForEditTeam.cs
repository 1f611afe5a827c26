/*
 * Runs the panel where the player picks the artifact for one slot of a team. OnData casts the
 * passed Data to Param, loads the team's shown data and chooses a header layout from TeamID.
 * OnOpen writes the team, slot and current artifact id into EditTeamNewModel, then draws the power
 * and cost line, five hero-troop slots and a looping list of artifacts sharing the slot hero's
 * relation. It slides both panels in and hides the calling edit-team window once the bottom tween
 * ends. The model's refresh notification calls RefreshView, which redraws without resetting the
 * list position. Closing re-shows the caller and hides this window after the bottom tween plays
 * backward.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Lookups are made once in OnInit. The fields param, currentTeamData and lastPower carry state
    /// from OnData through OnOpen and into every later refresh.
    /// </summary>
    public class Window_ChangeArtifactForEditTeam : UIWindow
    {
        /// <summary>
        /// OnData casts the window's Data to this struct, so any other payload type throws
        /// InvalidCastException. onClickHero copies the same fields into the hero window's Param
        /// and changes only the position.
        /// </summary>
        public struct Param
        {
            public int TeamID;
            /// <summary>
            /// Key into ConfSpecialAttack for the header title and name in the special-team
            /// branches of OnData; a null lookup leaves those texts as they were.
            /// </summary>
            public int specialAttackSn;
            /// <summary>
            /// One-based slot, matching the positions 1 to 5 that SetTeamInfo draws.
            /// </summary>
            public int OperatePosition;
            /// <summary>
            /// Window id that OnOpen's tween callback hides and closeUI shows again, handing back
            /// Data unchanged.
            /// </summary>
            public int EditTeamWindow;
            public object Data;
        }
        /// <summary>
        /// The onFinished event of this tween drives two things: hiding the caller after the
        /// slide-in, and hiding this window after the slide-out.
        /// </summary>
        UTweenPosition UTweenArtifactPosition_Bottom;
        UTweenPosition UTweenArtifactPosition_Top;
        GameButton GameButton_OK;
        Transform HeroTroopGroup; // 英雄部队组
        // 圣物下面部分 
        ScrollViewLoop scrollViewLoop_ArtifactLoopList;
        GameObject Rect_NoArtifact;//没有圣物
        TextMeshProUGUI Text_NoArtifact;//没有圣物提示
        GameButton GameButton_Goto;
        // 右侧文本信息
        TextMeshProUGUI Text_TeamTitle, Text_TeamName;
        GameObject NormalTeamObj;
        /// <summary>
        /// Only one of the point group and the slider group is shown, chosen by
        /// EditTeamScrollListSet.IsTeamShowPoint in OnData.
        /// </summary>
        GameObject NormalTeam_PointGroup; // 点选择组
        Transform NormalTeamNowTf; // 当前选中点
        GameObject NormalTeam_SliderGroup; // 条选择组
        Slider NormalTeam_Slider_Now; // 当前选中条

        GridLayoutGroup MineWarPointGroup;//圈地争霸匹配
        /// <summary>
        /// Keys 1 to 3 map to the children Image1 to Image3 and are filled in OnInit.
        /// </summary>
        Dictionary<int, GameObject> MineWarPointDict;
        Transform MineWarTeamNowTf;//当前选中点

        GameButton GameButton_TeamCost, GameButton_TeamPower;
        TextMeshProUGUI Text_TeamPower, Text_TeamCost;
        UTweenAlpha UTweenAlphaUp_Al;
        UTweenPosition UTweenAlphaUp_Pos;
        UTweenAlpha UTweenAlphaDown_Al;
        UTweenPosition UTweenAlphaDown_Pos;

        /// <summary>
        /// Replaced on each SetArtifactList call that finds a hero; its indices are the item
        /// indices the loop view passes to UpdateAllArtifactItemInfo.
        /// </summary>
        List<ArtifactData> sameRelationDatas = new List<ArtifactData>();
        /// <summary>
        /// Caps how many item objects SetArtifactList creates; the loop view reuses them when the
        /// list is longer.
        /// </summary>
        int loopNumber = 25; // 循环展示数量

        private Param param;
        TeamData currentTeamData;
        /// <summary>
        /// Star of the hero in the operated slot, passed to every artifact item on update.
        /// </summary>
        int selectPositionHeroStar;
        /// <summary>
        /// Power shown last, and the start value of the count animation. It is set on every
        /// SetPowerAndCost call, including the non-animated one in OnOpen.
        /// </summary>
        private int lastPower;
        private Sequence mScoreSequence;


        /// <summary>
        /// Paths are relative to the window root unless bagBottomGo is passed as the parent. Button
        /// listeners are registered here and this class never removes them.
        /// </summary>
        protected override void OnInit()
        {
            GameObject bagBottomGo = FindChild("Rect_ArtifactBottom");
            this.Rect_NoArtifact = FindChild("Image_Bg/Rect_NoArtifact", bagBottomGo);
            this.Text_NoArtifact = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_NoArtifact/Text_NoArtifact", bagBottomGo);
            this.GameButton_Goto = FindChildComponent<GameButton>("Image_Bg/Rect_NoArtifact/GameButton_Goto", bagBottomGo);
            this.scrollViewLoop_ArtifactLoopList = FindChildComponent<ScrollViewLoop>("scrollViewLoop_ArtifactLoopList", bagBottomGo);

            this.HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;


            GameButton_OK = FindChildComponent<GameButton>("Rect_Top/Image_BgOK/GameButton_OK");
            UTweenArtifactPosition_Top = FindChildComponent<UTweenPosition>("Rect_Top/Image_BgOK");
            UTweenArtifactPosition_Bottom = FindChildComponent<UTweenPosition>("Image_Bg", bagBottomGo);

            Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
            Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
            NormalTeamObj = FindChild("Rect_TeamInfo/NormalTeam");
            NormalTeam_PointGroup = FindChild("Rect_TeamInfo/NormalTeam/PointGroup");
            NormalTeamNowTf = FindChild("Rect_TeamInfo/NormalTeam/PointGroup/Image_Now").transform;
            NormalTeam_SliderGroup = FindChild("Rect_TeamInfo/NormalTeam/SliderGroup");
            NormalTeam_Slider_Now = FindChildComponent<Slider>("Rect_TeamInfo/NormalTeam/SliderGroup/Slider");

            MineWarPointGroup = FindChildComponent<GridLayoutGroup>("Rect_TeamInfo/MineWarPointGroup");
            // The marker starts under Image1; OnData may reparent it to another point.
            MineWarTeamNowTf = FindChild("Rect_TeamInfo/MineWarPointGroup/Image1/Image_Now").transform;
            MineWarPointDict = new Dictionary<int, GameObject>();
            // Loop bounds 1 to 3 produce the keys and the child names Image1 to Image3 together.
            for (int i = 1; i <= 3; i++)
            {
                GameObject point = FindChild(string.Format("Rect_TeamInfo/MineWarPointGroup/Image{0}", i));
                MineWarPointDict[i] = point;
            }

            GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
            // Both text lookups are relative to their button's object, not the root.
            Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            UTweenAlphaUp_Al = FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Up");
            UTweenAlphaUp_Pos = FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Up");
            UTweenAlphaDown_Al = FindChildComponent<UTweenAlpha>("Rect_TeamInfo/Image_Down");
            UTweenAlphaDown_Pos = FindChildComponent<UTweenPosition>("Rect_TeamInfo/Image_Down");

            // OK goes through closeUI, the same path OnBack takes.
            GameButton_OK.onEnableClick.AddListener(() =>
            {
                closeUI();
            });
            GameButton_Goto.onEnableClick.AddListener(() =>
            {
                OnClickGoto();
            });
            GameButton_TeamPower.onEnableClick.AddListener(() =>
            {
                onHandleTeamPower();
            });
            GameButton_TeamCost.onEnableClick.AddListener(() =>
            {
                onHandleTeamCost();
            });

            // Built here; each power change kills it and builds a new sequence, so a quick
            // change stops the previous count and counts on from the last target.
            mScoreSequence = DOTween.Sequence();
            // With auto-kill off, DOTween does not kill this sequence when it completes. Sequences
            // built later in SetPowerAndCost keep the default setting.
            mScoreSequence.SetAutoKill(false);

        }

        /// <summary>
        /// Branches are tested top to bottom and the first match wins, so an ID is handled by the
        /// earliest range that contains it. For example, TeamID 1850 takes the 1801 to 1900 branch
        /// and TeamID 1601 takes its own branch, though both are also above 601.
        /// </summary>
        protected override void OnData()
        {
            // Param is a struct, so this stores a copy; later changes to the passed object do not
            // reach it.
            this.param = (Param)Data;
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);
            // Covers IDs 901 to 1000 inclusive.
            if (param.TeamID >= 901 && param.TeamID < 1001)
            {
                //单人赛季
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                // These keys are set first as defaults and are overwritten when the
                // ConfSpecialAttack row exists. The two text objects are switched on only in that
                // case; otherwise they keep their earlier active state.
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_title");
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                // Branches that show no point or slider selector move the name to y -35; those
                // that show one use y 15.
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID == (int)TeamType.MythicTitanTeam)//泰坦之巅
            {
                // The title is cleared but stays active, so only the name text shows.
                Text_TeamTitle.text = string.Empty;
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("mythic_titan_team_name");
            }
            else if (param.TeamID == (int)TeamType.PVE_SPACE_TIME_RIFT_ATTACH || param.TeamID == (int)TeamType.DragonForce)//时空裂缝附加队
            {
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID == (int)TeamType.RaidsBalanceTeamDef || param.TeamID == (int)TeamType.RaidsBalanceTeamAtk)
            {
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID == 1001 || param.TeamID == 1002 || param.TeamID == 1003 || param.TeamID == 1101 || param.TeamID == 1102 || param.TeamID == 1103)
            {
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID >= 1801 && param.TeamID < 1901)//神之塔
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("infinite_tower_enter_name");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID == 1601)//新试炼神之塔
            {
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.gameObject.SetActive(true);
                Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText("special_team_title_001");
                Text_TeamName.text = LanguageManager.Instance.GetLanguageText("new_babylon_tower_enter_name");
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID > 601/*特殊队type*/)
            {
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID >= 501 && param.TeamID < 601)
            {
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.gameObject.SetActive(true);
                    Text_TeamName.gameObject.SetActive(true);
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
            }
            else if (param.TeamID >= (int)(short)TeamType.AllianceWarBattleStart)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
                Text_TeamName.text = EditTeamNewModel.Instance.GetAllianceWarTeamName((TeamType)param.TeamID);
            }
            else if (param.TeamID >= (int)(short)TeamType.QuestSignalBoundPVPFirst)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(true);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, 15);
                Text_TeamName.text = currentTeamData.TeamName;
                foreach (var item in MineWarPointDict)
                {
                    // Points are shown only for keys up to EditTeamMineWarScrollList.TeamCount;
                    // with a TeamCount of 2, Image1 and Image2 show and Image3 hides.
                    item.Value.SetActive(item.Key <= EditTeamMineWarScrollList.TeamCount);
                    // The team index is TeamID minus QuestSignalBoundPVPFirst plus 1, so the first
                    // team of that type marks Image1. Reparenting at local zero centres the marker
                    // on that point. An index outside 1 to 3 leaves the marker where it was.
                    if (item.Key == param.TeamID - (int)TeamType.QuestSignalBoundPVPFirst + 1)
                    {
                        MineWarTeamNowTf.parent = item.Value.transform;
                        MineWarTeamNowTf.gameObject.SetActive(true);
                        MineWarTeamNowTf.localPosition = Vector3.zero;
                    }
                }
                // Re-runs the horizontal layout after points were toggled, so the visible ones are
                // laid out again.
                MineWarPointGroup.SetLayoutHorizontal();
            }
            else if (param.TeamID >= (int)(short)TeamType.AllianceWarOffense)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
                Text_TeamName.text = EditTeamNewModel.Instance.GetAllianceWarTeamName((TeamType)param.TeamID);
            }
            else if (param.TeamID >= (int)(short)TeamType.WarCraftTeam)
            {
                NormalTeamObj.SetActive(false);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(true);
                Text_TeamName.transform.localPosition = new Vector3(0, -35);
                ConfSpecialAttack specialStar = ConfSpecialAttack.Get(param.specialAttackSn);
                if (specialStar != null)
                {
                    Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamTitle);
                    Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialStar.specialTeamName);
                }
            }
            else
            {
                // Ordinary teams show their own name and a position selector.
                NormalTeamObj.SetActive(true);
                MineWarPointGroup.gameObject.SetActive(false);
                Text_TeamTitle.gameObject.SetActive(false);
                Text_TeamName.transform.localPosition = new Vector3(0, 15);
                Text_TeamName.text = currentTeamData.TeamName;
                bool showPoint = EditTeamScrollListSet.IsTeamShowPoint;
                NormalTeam_PointGroup.SetActive(showPoint);
                NormalTeam_SliderGroup.SetActive(!showPoint);
                if (showPoint)
                {
                    // x is -100 + (TeamID - 1) * 50, so TeamID 1 gives -100, TeamID 3 gives 0 and
                    // TeamID 5 gives 100.
                    NormalTeamNowTf.localPosition = new Vector2(-100 + (param.TeamID - 1) * 50, 0);
                }
                else
                {
                    // The value is (TeamID - 1) / (TeamCount - 1), computed in float. With
                    // TeamCount 10 and TeamID 4 it is 3/9, about 0.33.
                    NormalTeam_Slider_Now.value = (float)(param.TeamID - 1) / (EditTeamScrollListSet.TeamCount - 1);
                }
            }
        }

        /// <summary>
        /// The model's operate fields must be set before SetArtifactList and the list callbacks,
        /// because they read OperatePosition. SetPowerAndCost(false) shows the power without
        /// animation and sets lastPower as the base for later counts.
        /// </summary>
        protected override void OnOpen()
        {
            EditTeamNewModel.Instance.OperateTeamId = param.TeamID;
            EditTeamNewModel.Instance.OperatePosition = param.OperatePosition;
            var artifactData = currentTeamData.GetArtifactData(EditTeamNewModel.Instance.OperatePosition);
            // OperateDataId becomes 0 when the slot has no artifact.
            EditTeamNewModel.Instance.OperateDataId = artifactData?.Id ?? 0;
            SetPowerAndCost(false);
            SetTeamInfo();
            SetArtifactList();


            UTweenArtifactPosition_Bottom.PlayForward();
            // Once the slide-in ends, troopUtOnfinished hides the caller and unsubscribes itself,
            // so it runs once per open.
            UTweenArtifactPosition_Bottom.onFinished += troopUtOnfinished;

            UTweenArtifactPosition_Top.PlayForward();

            // Paired with the Remove in OnClose; each notification calls RefreshView.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);
        }

        /// <summary>
        /// Both tween handlers are removed so that neither one fires during a later open, and the
        /// running tweens are killed.
        /// </summary>
        protected override void OnClose()
        {
            UTweenArtifactPosition_Bottom.onFinished -= troopUtOnfinished;
            UTweenArtifactPosition_Bottom.onFinished -= onFinishedCloseUI;
            UTweenArtifactPosition_Bottom.DOKill();
            UTweenArtifactPosition_Top.DOKill();
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_EDIT_TEAM", RefreshView);
        }

        /// <summary>
        /// Called by the refresh notification and by OnClickArtifact. It reloads the same data as
        /// OnOpen, but animates a power change and keeps the scroll position.
        /// </summary>
        private void RefreshView()
        {
            currentTeamData = EditTeamNewModel.Instance.GetShowTeamData(param.TeamID);
            var artifactData = currentTeamData.GetArtifactData(EditTeamNewModel.Instance.OperatePosition);
            EditTeamNewModel.Instance.OperateDataId = artifactData?.Id ?? 0;
            SetPowerAndCost(true);
            SetTeamInfo();
            SetArtifactList(false);
        }
        /// <summary>
        /// Uses the balance calculation when TeamID equals either ban team id held by
        /// RaidsBalanceModel, and the normal one otherwise. Cost is shown as "cost/limit" in both
        /// cases.
        /// </summary>
        private void SetPowerAndCost(bool isPlayAnim)
        {
            int cost = 0, power = 0, diffPower = 0;
            if (param.TeamID == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID ||
                param.TeamID == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
            {
                currentTeamData.GetBalanceTeamCostAndPower(out cost, out power);
                diffPower = power - lastPower;
                // The limit comes from the BALANCE_MATCH_LEADERSHIP constant.
                Text_TeamCost.text = string.Format("{0}/{1}", cost, ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value);
            }
            else
            {
                currentTeamData.GetTeamCostAndPower(out cost, out power);
                diffPower = power - lastPower;
                // The limit is the teamCost of the ConfHuman row for the player's level.
                Text_TeamCost.text = string.Format("{0}/{1}", cost, ConfHuman.Get(PlayerModel.Instance.Level).teamCost);
            }
            // Animates only on a refresh where power changed. For example, lastPower 1200 and
            // power 1350 counts the text from 1200 to 1350 and plays the up indicator.
            if (isPlayAnim && diffPower != 0)
            {
                // Counts from the old power to the new one over 0.6 s, with floored values shown.
                mScoreSequence.Kill();
                mScoreSequence = DOTween.Sequence();
                // DOTween interpolates a float from lastPower to power and the setter floors each
                // step, so the text shows whole numbers only.
                mScoreSequence.Append(DOTween.To(value =>
                {
                    int floorNum = (int)Math.Floor(value);
                    Text_TeamPower.text = floorNum.ToString();
                }, lastPower, power, 0.6f));
                if (diffPower > 0)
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
                Text_TeamPower.text = power.ToString();
            }
            // Set on every path, so the next difference is measured from the value just shown.
            lastPower = power;
        }
        /// <summary>
        /// Hides the down indicator, then fades the up indicator from 1 to 0 while moving it at x
        /// -196 from y -37 to y 37. Its alpha and position tweens sit on the same Image_Up object.
        /// </summary>
        void upTeamPower()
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
        /// Mirror of upTeamPower, moving from y 37 down to y -30. It hides the up indicator first
        /// so only one arrow is visible.
        /// </summary>
        void downTeamPower()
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

        /// <summary>
        /// For positions 1 to 5, reuses child i of HeroTroopGroup or creates a new item when fewer
        /// children exist. The two RaidsBalance team types read the balance variants of hero, troop
        /// and artifact data. Slot clicks go to onClickHero, and artifact clicks go to
        /// OnClickArtifact.
        /// </summary>
        void SetTeamInfo()
        {
            HeroAndSoldierItem_New item;
            int position = 0;
            for (int i = 0; i < 5; i++)
            {
                position = i + 1;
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

                if (param.TeamID == (int)TeamType.RaidsBalanceTeamDef ||
                    param.TeamID == (int)TeamType.RaidsBalanceTeamAtk)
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

                // The slot index is passed one-based, the form TeamData getters and both click
                // callbacks use. The second callback is null.
                item.initUI(heroData, troopData, artifactData, new Action<int>(onClickHero), null, OnClickArtifact, ShowHeroAndSoldierType.ShowArtifact, position, param.TeamID);                
            }
        }

        /// <summary>
        /// Hides the caller window once this window has finished sliding in, and detaches itself so
        /// that later onFinished events skip it.
        /// </summary>
        private void troopUtOnfinished()
        {
            UTweenArtifactPosition_Bottom.onFinished -= troopUtOnfinished;
            WindowManager.HideWindow(param.EditTeamWindow);
        }
        /// <summary>
        /// Opens the hero window for the clicked slot with this window's other Param fields, and
        /// hides the TeamProperty window. This window is not hidden here.
        /// </summary>
        void onClickHero(int position)
        {
            WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param()
            {
                TeamID = this.param.TeamID,
                specialAttackSn = param.specialAttackSn,
                OperatePosition = position,
                EditTeamWindow = param.EditTeamWindow,
                Data = param.Data,
            });
            WindowManager.HideWindow(WindowID.WindowID_TeamProperty);
        }
        /// <summary>
        /// Switching slots only changes OperatePosition. RefreshView then reloads OperateDataId and
        /// rebuilds the list for the new slot's hero.
        /// </summary>
        void OnClickArtifact(int position)
        {
            EditTeamNewModel.Instance.OperatePosition = position;
            RefreshView();
        }
        /// <summary>
        /// When isResetList is false, the list restarts near its current row instead of at the top.
        /// </summary>
        void SetArtifactList(bool isResetList = true)
        {
            var heroData = (param.TeamID == (int)TeamType.RaidsBalanceTeamDef || param.TeamID == (int)TeamType.RaidsBalanceTeamAtk)
                ? currentTeamData.GetBalanceHeroData(EditTeamNewModel.Instance.OperatePosition)
                : currentTeamData.GetHeroData(EditTeamNewModel.Instance.OperatePosition);
            // With no hero in the slot, the method returns early and the list and
            // sameRelationDatas keep their previous content.
            if (heroData == null)
            {
                return;
            }
            selectPositionHeroStar = heroData.ConfHero.star;
            if (param.TeamID == (int)TeamType.RaidsBalanceTeamDef ||
                param.TeamID == (int)TeamType.RaidsBalanceTeamAtk)//整备赛
            {
                sameRelationDatas = EditTeamNewModel.Instance.GetBalanceSameRelationArtifact(heroData.ConfHero.relation);
            }
            else
            {
                sameRelationDatas = ArtifactModel.Instance.GetSameRelationArtifact(heroData.ConfHero.relation);
            }
            // With no matching artifacts, the list hides and a message shows. The furnace check
            // picks the same case that OnClickGoto branches on.
            if (sameRelationDatas.Count == 0)//没有圣物
            {
                this.scrollViewLoop_ArtifactLoopList.gameObject.SetActive(false);
                Rect_NoArtifact.SetActive(true);
                //可以跳转
                if (ArtifactModel.Instance.HasArtifactFurnace)
                {
                    Text_NoArtifact.text = LanguageManager.Instance.GetLanguageText("minewar_guide_no_artifact_001");
                }
                else
                {
                    Text_NoArtifact.text = LanguageManager.Instance.GetLanguageText("minewar_guide_no_furnace_001");
                }
                return;
            }
            else
            {
                this.scrollViewLoop_ArtifactLoopList.gameObject.SetActive(true);
                Rect_NoArtifact.SetActive(false);
            }
            // The order is TeamSort ascending, then star descending, level descending and sn
            // ascending. For two artifacts with equal TeamSort, stars 5 and 4 put the 5 first;
            // with equal stars, levels 10 and 8 put the 10 first.
            ListUtil.Sort(this.sameRelationDatas, (ArtifactData a, ArtifactData b) =>
            {
                if (ArtifactData.TeamSort(a) > ArtifactData.TeamSort(b)) return 1;
                if (ArtifactData.TeamSort(a) < ArtifactData.TeamSort(b)) return -1;
                if (a.ConfArtifacts.star > b.ConfArtifacts.star) return -1;
                if (a.ConfArtifacts.star < b.ConfArtifacts.star) return 1;
                if (a.Level > b.Level) return -1;
                if (a.Level < b.Level) return 1;
                if (a.ConfArtifacts.sn < b.ConfArtifacts.sn) return -1;
                if (a.ConfArtifacts.sn > b.ConfArtifacts.sn) return 1;
                return 0;
            });

            scrollViewLoop_ArtifactLoopList.LoopState = true;
            scrollViewLoop_ArtifactLoopList.GroupSize = 5;
            // Groups of 5 per row, with MaxCount equal to the data count, which
            // UpdateAllArtifactItemInfo also checks.
            scrollViewLoop_ArtifactLoopList.MaxCount = this.sameRelationDatas.Count;
            scrollViewLoop_ArtifactLoopList.Spacing = 2.3f;
            scrollViewLoop_ArtifactLoopList.ChildSize = new Vector2(206f, 268f);

            // Takes the smaller of loopNumber and the data count: 40 artifacts create up to 25
            // items, and 10 create up to 10.
            int count = loopNumber > this.sameRelationDatas.Count ? this.sameRelationDatas.Count : loopNumber;

            for (int i = 0; i < count; i++)
            {
                // Only missing children are created; existing extra ones are kept and hidden by
                // UpdateAllArtifactItemInfo when their index has no data.
                if (i >= scrollViewLoop_ArtifactLoopList.content.childCount)
                {
                    var itemScript = ArtifactItem2Script.GetArtifactItem2(scrollViewLoop_ArtifactLoopList.content.gameObject);
                    itemScript.gameObject.SetActive(true);
                }
            }
            this.scrollViewLoop_ArtifactLoopList.OnUpdateItem = UpdateAllArtifactItemInfo;
            // A reset starts at index 0; otherwise the start is UpIndex * GroupSize, so UpIndex 3
            // starts at item 15.
            scrollViewLoop_ArtifactLoopList.InitScrollView(isResetList ? 0 :scrollViewLoop_ArtifactLoopList.UpIndex * scrollViewLoop_ArtifactLoopList.GroupSize, true, isResetList);
        }

        /// <summary>
        /// Loop view callback for each visible item; an index past the data hides the item.
        /// </summary>
        private void UpdateAllArtifactItemInfo(int index, GameObject item)
        {
            if (this.sameRelationDatas.Count > index)
            {
                ArtifactItem2Script artifactItem = ArtifactItem2Script.GetByComponent(item);
                // The item receives the slot hero's star and OnClickListArtifact as its click
                // handler.
                artifactItem.SetData(this.sameRelationDatas[index], ArtifactState.AS_EditArtifact, false, true, selectPositionHeroStar, OnClickListArtifact,param.TeamID);
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }

        /// <summary>
        /// Scans the team's artifactDict, whose keys are positions and whose values are artifact
        /// ids. If the artifact sits at another position, a confirm window opens and a swap runs on
        /// confirm. If it already sits in the operated slot, nothing happens. Otherwise it is
        /// assigned to the operated slot.
        /// </summary>
        private void OnClickListArtifact(ArtifactData artifactData)
        {
            using (var enumerator = currentTeamData.artifactDict.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    if (artifactData.Id == item.Value)
                    {
                        if (item.Key != EditTeamNewModel.Instance.OperatePosition)
                        {
                            // The heroDict value for the other position is passed as heroId;
                            // TryGetValue leaves it 0 when the key is absent.
                            currentTeamData.heroDict.TryGetValue(item.Key, out var position);
                            Action confirmCallback = () =>
                            {
                                // The lambda captures the matched entry, so the swap uses that
                                // entry's position when the player confirms.
                                EditTeamNewModel.Instance.SwitchArtifactInfo(param.TeamID, EditTeamNewModel.Instance.OperatePosition, item.Key);
                            };
                            WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactTwice, new Window_ChangeArtifactTwice.Param()
                            {
                                heroId = position,
                                confirmCallback = confirmCallback
                            });
                        }
                        // Returning on a match skips SetTeamArtifactInfo, both when the confirm
                        // window opens and when the artifact is already in the operated slot.
                        return;
                    }
                }
            }
            EditTeamNewModel.Instance.SetTeamArtifactInfo(param.TeamID,EditTeamNewModel.Instance.OperatePosition, artifactData.Id);
        }

        /// <summary>
        /// Removing troopUtOnfinished first stops an unfinished slide-in from hiding the caller
        /// right after it is shown again. The caller is shown at once with its Data, and this
        /// window hides when the bottom tween finishes playing backward.
        /// </summary>
        private void closeUI()
        {
            UTweenArtifactPosition_Bottom.onFinished -= troopUtOnfinished;
            UTweenArtifactPosition_Top.PlayBackward();
            UTweenArtifactPosition_Bottom.PlayBackward();
            UTweenArtifactPosition_Bottom.onFinished += onFinishedCloseUI;
            WindowManager.ShowWindow(param.EditTeamWindow, param.Data);
        }

        /// <summary>
        /// With a furnace the player jumps to the forge building; without one, HomeModel handles
        /// the skip instead.
        /// </summary>
        void OnClickGoto()
        {
            if (ArtifactModel.Instance.HasArtifactFurnace)
            {
                JumpManager.Instance.Jump(eJumpType.Building, new object[] { eBuildingType.Building_Forge });
            }
            else
            {
                HomeModel.Instance.SkipToConvertFoge();
            }
        }

        /// <summary>
        /// Detaches itself first so that a later open's tween does not trigger a hide.
        /// </summary>
        void onFinishedCloseUI()
        {
            UTweenArtifactPosition_Bottom.onFinished -= onFinishedCloseUI;
            this.Hide();
        }

        /// <summary>
        /// Back runs the base handling, then closes the same way as the OK button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            closeUI();
        }

        /// <summary>
        /// Shows the power tip at a fixed position on the left; onHandleTeamCost uses the mirrored
        /// right-hand position.
        /// </summary>
        void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213, 729));
        }

        void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216, 729));
        }
    }
}
