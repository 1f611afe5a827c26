using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Hot_Project
{
    public class Windows_MainUIScript: UIView
    {
        MainUI_LeftUpper leftUpper;
        MainUI_RightUpper rightUpper;
        MainUI_LeftLower leftLower;
        MainUI_RightLower rightLower;
        MainUI_Bottom bottom;
        GameObject maskGo;
        int removeRefreshTokenNotifyNum = 0;
        Image heroSkillIcon;
        static int CheckVmsUpdateRecordTime = 0;
        int inviteLimitLv = 10;
        bool isEnableUpdate = true;


        public Windows_MainUIScript()
        {
            Load("Windows_MainUI/Windows_MainUI");
        }

        protected override void OnInit()
        {
            base.OnInit();

            if (SDKManager.Instance.IsDriftScreen)
            {
                string[] arr = SDKManager.Instance.SafeArea().Split('&');
                RectTransform topMask = FindChild("TopMask").GetComponent<RectTransform>();
                Vector2 pos = topMask.localPosition;
                pos.y = Convert.ToInt32(arr[0]);
                topMask.localPosition = pos;

                RectTransform image = FindChild("Rect_Bottom/Anim/Image_Bg2").GetComponent<RectTransform>();
                Vector2 pos2 = image.localPosition;
                pos2.y -= Convert.ToInt32(arr[1]);
                image.localPosition = pos2;
            }
            leftUpper = new MainUI_LeftUpper(FindChild("Rect_LeftUpper"));
            rightUpper = new MainUI_RightUpper(FindChild("Rect_RightUpper"));
            leftLower = new MainUI_LeftLower(FindChild("Rect_LeftLower"), clickMap, clickTown, clickQuests);
            rightLower = new MainUI_RightLower(FindChild("Rect_RightLower"));
            bottom = new MainUI_Bottom(FindChild("Rect_Bottom"));
            maskGo = FindChild("Mask");
            heroSkillIcon = FindChildComponent<Image>("HeroSkillIcon");

            EmailModel.Instance.IsGet = false;
            SendTokenAndPush();
            SendBirthdayCS();

            inviteLimitLv = 10;
            ConfConstants confInviteLv = ConfConstants.Get("INVITE_OPEN_LEVEL");
            if (confInviteLv != null)
            {
                inviteLimitLv = int.Parse(confInviteLv.value);
            }
            //底层资源使用来记录可更新vms数据
            CheckVmsUpdateRecordTime = 0;
            GlobalConstants.GiftAddExist = CommonUtil.IsExistGiftAsset();
            GlobalConstants.HeroBreakThroughAddExist = CommonUtil.IsExistHeroBreakThroughAsset();

            //预加载菜单界面
            if (!GlobalConstants.GiftAddExist)
            {
                WindowManager.PreInitWindow(WindowID.WindowID_MoreMenu);
            }
        }

        private void SendTokenAndPush()
        {
            msg.CSPushToken csPushToken = new msg.CSPushToken();
            #if UNITY_IOS
            csPushToken.pushType = 2;
            #else
            csPushToken.pushType = 1;
            #endif
            string token = SDKManager.Instance.GetFCMToken();
            if (token != "" && token != null)
            {
                csPushToken.pushToken = token;
                Functions.Net.Send(csPushToken);
            }
        }

        /// <summary>
        /// 发送生日请求
        /// </summary>
        private void SendBirthdayCS()
        {
            HotSingleton<BirthdayModel>.Instance.CSGetBirthDay();
        }

        public override void Show(Transform parent)
        {
            base.Show(parent);

            GlobalConstants.GiftAddExist = CommonUtil.IsExistGiftAsset();
            GlobalConstants.HeroBreakThroughAddExist = CommonUtil.IsExistHeroBreakThroughAsset();
            GlobalConstants.HeroIconAddExist = CommonUtil.IsExistHeroIconAsset();
            GlobalConstants.HeroPhotoAddExist = CommonUtil.IsExistHeroPhotoAsset();

            Singleton<HeroDataModel>.Instance.InitHeroData();
            isEnableUpdate = true;
            maskGo.SetActive(ScreenManager.CurrentScreen == 3);
            if (!NewChatNetManager.Instance.IsConnected && !NewChatNetManager.Instance._connecting)
            {
                NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_START_CONNECT_CHAT_SERVER);
            }
            //图片直接从assetbundle中取，IOS替换弹窗按钮会有bug
            if (!GlobalConstants.HeroPhotoAddExist)
            {
                AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(IconType.IconType_Window, "HeroPhotoAdd_common", (Sprite sprite) =>
                {
                    if (sprite != null)
                    {
                        heroSkillIcon.sprite = sprite;
                    }
                });
            }
            if (!GlobalConstants.HeroIconAddExist)
            {
                AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(IconType.IconType_Hero, "HeroIconAdd_common", (Sprite sprite) =>
                {
                    if (sprite != null)
                    {
                        heroSkillIcon.sprite = sprite;
                    }
                });
            }
            if (!GlobalConstants.HeroSkillIconAddExist)
            {
                CommonUtil.SetHeroSkillIcon(heroSkillIcon, "icon_skill_5518");
            }
            if (!GlobalConstants.GiftAddExist) {
                AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(heroSkillIcon, IconType.IconType_Activity, "Ui_Sell_frame_01");
            }
            if (!GlobalConstants.HeroBreakThroughAddExist)
            {
                CommonUtil.SetHeroBreakThroughIcon(heroSkillIcon, "icon_breakthrough_5317");
            }
            AddNotify();

            CheckUpdateVmsData();
        }
        private void AddNotify()
        {
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CheckMainUIFunctionBtnOpen, CheckFunctionBtnOpen);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowChapterLevelInfo_HideMainUI, ShowChapterLevelInfo_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowQuestLevelInfo_HideMainUI, ShowQuestLevelInfo_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowMineList_HideMainUI, ShowMineList_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RelocateBuilding_SetMainUI, RelocateMainUITween);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, refreshTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RemoveRefreshTokenNotify, RemoveRefreshTokenNotify);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHANGE_PLAYER_INFO, refreshTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JUMP_QUEST_MASK, leftLower.GoQuests);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_Reset_MainUI, ResetMainUIShow);
            RunTimer.Instance.OnUpdate -= OnUpdate;
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHAT_ROOM_ADD_MESSAGE, OnAddRoomMsgInfo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHAT_ROOM_GAIN_MESSAGE_LIST, OnAddRoomMsgInfo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHAT_UPDATE_MAIN_MSG, OnAddRoomMsgInfo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_LEAVE, OnPlayerLeaveAlliance);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_JOIN_COMPLETE, OnPlayerJoinAlliance);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHAT_ROOM_NOT_OPEN, OnChatNotOpen);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_CREARED, OnPlayerJoinAlliance);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_INIT, OnPlayerAllianceInit);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CHAT_ROOM_ADD_MESSAGE, OnAddRoomMsgInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CHAT_ROOM_GAIN_MESSAGE_LIST, OnAddRoomMsgInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CHAT_UPDATE_MAIN_MSG, OnAddRoomMsgInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_LEAVE, OnPlayerLeaveAlliance);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_JOIN_COMPLETE, OnPlayerJoinAlliance);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CHAT_ROOM_NOT_OPEN, OnChatNotOpen);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_CREARED, OnPlayerJoinAlliance);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_INIT, OnPlayerAllianceInit);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CheckMainUIFunctionBtnOpen, CheckFunctionBtnOpen);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ShowChapterLevelInfo_HideMainUI, ShowChapterLevelInfo_HideMainUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ShowQuestLevelInfo_HideMainUI, ShowQuestLevelInfo_HideMainUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ShowMineList_HideMainUI, ShowMineList_HideMainUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_RelocateBuilding_SetMainUI, RelocateMainUITween);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, refreshTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_RemoveRefreshTokenNotify, RemoveRefreshTokenNotify);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_CHANGE_PLAYER_INFO, refreshTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_JUMP_QUEST_MASK, leftLower.GoQuests);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_Reset_MainUI, ResetMainUIShow);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, NotifyMainUIUpdate);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, NotifyMainUIUpdate);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_TaskJumpToMapEvent, TaskJumpToMap);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_TaskJumpToMapEvent, TaskJumpToMap);
            RunTimer.Instance.OnUpdate += OnUpdate;



            leftLower.Show();
            leftUpper.Show();
            rightUpper.Show(HarvestResAnimFinish);
            rightLower.Show();
            bottom.Show();

            CheckFunctionBtnOpen();
            CheckHideBlack();

            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null)
            {
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
                {
                    if (!HotSingleton<AllianceGveModel>.Instance.IsNotifyAllianceGve)
                    {
                        int needLv = ConfGameFunction.Get("alliance").needLevel;
                        if (PlayerModel.Instance.Level >= needLv)
                        {
                            HotSingleton<AllianceGveModel>.Instance.IsNotifyAllianceGve = true;
                            HotSingleton<AllianceGveModel>.Instance.ShowGveNotify(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo);
                        }
                    }
                }
            }
            HotSingleton<AllianceGveModel>.Instance.UpdateIsCheckRules();
            HotSingleton<AllianceGveModel>.Instance.UpdateGveRedPoint();
            //主堡血量详情
            ConfConstants lv = ConfConstants.Get("HP_DETAIL_NOTICE_LEVEL");

            var levelId = 11601;
            if (lv != null)
            {
                levelId = int.Parse(lv.value);
            }

            if (Singleton<WorldMapModel>.Instance.IsPassLevel(levelId))
            {
                if (PlayerPrefs.GetInt(string.Format("EnemyHpLabel{0}", PlayerModel.Instance.ID), 0) == 0)
                {
                    Singleton<RedDotManager>.Instance.SetPoint(RedDotType.SetNewMainUI, 1);
                }
                else
                {
                    Singleton<RedDotManager>.Instance.SetPoint(RedDotType.SetNewMainUI, 0);
                }
            }
        }

        public void CheckUpdateVmsData()
        {
            if (!HotSingleton<HotApplicationModel>.Instance.CheckVmsUpdateSwitch)
            {
                return;
            }
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                return;
            }
            int timeInterval = 600;
            ConfConstants interval = ConfConstants.Get("VMS_CHECK_INTERVAL_TIME");
            if (null != interval)
            {
                int.TryParse(interval.value, out timeInterval);
            }
            int tempInterval = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - CheckVmsUpdateRecordTime;
            if (CheckVmsUpdateRecordTime <= 0)
            {
                CheckVmsUpdateRecordTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                return;
            }
            if (tempInterval > timeInterval)
            {
                CheckVmsUpdateRecordTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                VmsDataManager.RequestVmsData();
            }
        }
        

        public override void Hide()
        {
            leftUpper.Hide();
            rightUpper.Hide();
            leftLower.Hide();
            rightLower.Hide();
            bottom.Hide();
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CheckMainUIFunctionBtnOpen, CheckFunctionBtnOpen);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowChapterLevelInfo_HideMainUI, ShowChapterLevelInfo_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowQuestLevelInfo_HideMainUI, ShowQuestLevelInfo_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ShowMineList_HideMainUI, ShowMineList_HideMainUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RelocateBuilding_SetMainUI, RelocateMainUITween);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, refreshTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_RemoveRefreshTokenNotify, RemoveRefreshTokenNotify);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_CHANGE_PLAYER_INFO, refreshTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_JUMP_QUEST_MASK, leftLower.GoQuests);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_Reset_MainUI, ResetMainUIShow);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_INIT, OnPlayerAllianceInit);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_NotifyMainUIUpdateEvent, NotifyMainUIUpdate);
            RunTimer.Instance.OnUpdate -= OnUpdate;

            base.Hide();
            removeRefreshTokenNotifyNum = 0;
        }
        void OnAddRoomMsgInfo()
        {
            rightLower.OnAddRoomMsgInfo();
        }
        void OnChatNotOpen()
        {
            rightLower.onChatNotOpen();
        }
        void OnPlayerLeaveAlliance(object obj)
        {
            rightLower.OnPlayerLeaveAlliance();
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null)
            {
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
                {
                    if (!HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd)
                    {
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
                        {
                            HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                        }
                    }
                }
            }
            //离开联盟去拉取联盟战力排行
            Singleton<RankNetManager>.Instance.RequestAllRankData();
        }
        void OnPlayerJoinAlliance(object obj)
        {
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null)
            {
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
                {
                    if (!HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd)
                    {
                        if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
                        {
                            HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                        }
                    }
                }
            }
            //新加入联盟拉取联盟战力排行 
            Singleton<RankNetManager>.Instance.RequestAllRankData();
        }

        void OnPlayerAllianceInit()
        {
            rightLower.RequestChatDataAfterAllianceMsg();
        }

        void CheckHideBlack()
        {
            if (Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.Open)
            {
                Singleton<BlackTransitionsManager>.Instance.HideBlack(HideBlackCallback);
            }
            else
            {
                if (Singleton<JumpManager>.Instance.ChangeToScreen == 3)
                {
                    ResetEnterHomeAnchorShow(true);
                }
                else if (Singleton<JumpManager>.Instance.ChangeToScreenIsWorldMap)
                {
                    bool isFrom = (Singleton<WorldMapModel>.Instance.CurWorldMapState == WorldMapState.WorldMap);
                    ResetEnterMapAnchorShow(isFrom);
                }
                else if (Singleton<JumpManager>.Instance.ChangeToScreen == 6)
                {
                    bool isFrom = (HotSingleton<QuestMapModel>.Instance.CurQuestMapState == QuestMapState.QuestMap);
                    ResetEnterQuestsAnchorShow(isFrom);
                }
            }
            //出现无法跳出的黑屏情况，加个保险
            UnityUtil.SetTimeOut(1f, () =>
            {
                if (ScreenManager.IsOpen(3))
                {
                    if (Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.Close)
                    {
                        ResetEnterHomeAnchorShow(true);
                    }
                }
            });
        }
        void HideBlackCallback()
        {
            if (ScreenManager.IsOpen(3))
            {
                EnterHomeBtnTween();
                ResetEnterHomeAnchorShow(false);
            }
            else if (IsOpenWorldMap())
            {
                EnterMapBtnTween();
            }
            else if (ScreenManager.IsOpen(6))
            {
                EnterQuestsBtnTween();
            }
        }
        bool IsOpenWorldMap()
        {
            return ScreenManager.IsOpen(4) || ScreenManager.IsOpen(5) || ScreenManager.IsOpen(8) || ScreenManager.IsOpen(9) || ScreenManager.IsOpen(10);
        }
        void EnterQuestsBtnTween()
        {
            leftLower.EnterMapOrQuestsBtnTween();
        }
        void EnterMapBtnTween()
        {
            leftLower.EnterMapOrQuestsBtnTween();
            rightUpper.EnterMapBtnTween();
        }
        void EnterHomeBtnTween()
        {
            leftLower.EnterHomeBtnTween();
            rightUpper.EnterHomeBtnTween();
        }
        void ResetEnterHomeAnchorShow(bool resetBtn)
        {
            EnterHomeMainUIShow(resetBtn);
            UnityUtil.SetTimeOut(0.1f, () =>
            {
                Singleton<BuildQueueModel>.Instance.SetBuildQueueSound();
            });
            //主场景显示建筑流动完毕后，触发建塔动画，然后回调
            UnityUtil.SetTimeOut(0.4f, () =>
            {
                maskGo.SetActive(false);
                if (Singleton<TalentModel>.Instance.CheckTalentAccwiz())
                {
                    return;
                }
                if (Singleton<HomeModel>.Instance.CheckConvertAccwiz())
                {
                    return;
                }
                if (Singleton<MineBattleModel>.Instance.CheckMineWar1Accwiz())
                {
                    return;
                }
                if (Singleton<MineBattleModel>.Instance.CheckMineWar2Accwiz())
                {
                    return;
                }
                if (Singleton<HomeModel>.Instance.CheckTroopConvertAccwiz())
                {
                    return;
                }
                if (!GlobalConstants.PlatformStatus && Singleton<InviteModel>.Instance.IsInviteAccwiz())
                {
                    if (Singleton<MessageQueueManager>.Instance.IsContainKey(MessageQueueType.Invite))
                    {
                        return;
                    }
                    WindowManager.ShowWindow(WindowID.WindowID_Friend, new Window_Friend.Param() { type = 2 }, null, align: AlignType.Center);
                    PlayerPrefs.SetInt("SHOW_INVITE_EVERYWEEK", HotCommonUtil.GetWeekOfYear());
                    rightLower.SetInviteAccwiz();
                }
                else
                {
                    AddInviteEvent();
                    Singleton<MessageQueueManager>.Instance.CheckMessageQueue(0);
                    Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
                }
            });
        }
        void EnterHomeMainUIShow(bool resetBtn)
        {
            leftUpper.ResetPosition(true);
            rightUpper.ResetPosition(true);
            leftLower.ResetPosition(true);
            rightLower.ResetPosition(true);
            bottom.ResetPosition(true);
            if (resetBtn)
            {
                leftLower.SetButtonMapQuests(true);
                leftLower.SetButtonMapActive(true);
                leftLower.SetButtonTownActive(false);
                rightUpper.ResetBtnPosition(true);
            }
        }
        void ResetEnterMapAnchorShow(bool isFrom)
        {
            leftUpper.ResetPosition(true);
            rightUpper.ResetPosition(isFrom);
            leftLower.ResetPosition(isFrom);
            rightLower.ResetPosition(isFrom);
            bottom.ResetPosition(isFrom);
            leftLower.SetButtonTownActive(isFrom);
            leftLower.SetButtonMapQuests(false);
            leftLower.SetButtonMapActive(!isFrom);
            rightUpper.ResetBtnPosition(false);
        }
        void ResetEnterQuestsAnchorShow(bool isFrom)
        {
            leftUpper.ResetPosition(true);
            rightUpper.ResetPosition(true);
            leftLower.ResetPosition(isFrom);
            rightLower.ResetPosition(isFrom);
            bottom.ResetPosition(isFrom);
            leftLower.SetButtonTownActive(isFrom);
            leftLower.SetButtonMapQuests(false);
            leftLower.SetButtonMapActive(!isFrom);
            rightUpper.ResetBtnPosition(isFrom);
        }
        void ResetMainUIShow()
        {
            EnterHomeMainUIShow(true);
        }
        
        void NotifyMainUIUpdate(object value)
        {
            isEnableUpdate = (value == null || (bool)value);
        }
        public void CheckFunctionBtnOpen()
        {
            leftUpper.CheckFunctionBtnOpen();
            leftLower.CheckFunctionBtnOpen();
            rightLower.CheckFunctionBtnOpen();
        }

        void OnUpdate()
        {
            if (isEnableUpdate)
            {
                rightUpper.OnUpdate();
                leftUpper.OnUpdate();
                leftLower.OnUpdate();
                rightLower.OnUpdate();
            }

        }

        private void refreshTokenUI()
        {
            leftUpper.Show();
            rightUpper.Show((HarvestResAnimFinish));
        }
        private void RemoveRefreshTokenNotify()
        {
            removeRefreshTokenNotifyNum++;
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, refreshTokenUI);
        }
        private void HarvestResAnimFinish()
        {
            removeRefreshTokenNotifyNum--;
            if (removeRefreshTokenNotifyNum <= 0)
            {
                refreshTokenUI();
                NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, refreshTokenUI);
            }
        }

        void clickMap()
        {
            if (Singleton<GuideManager>.Instance.Id == 220012)//Skip must go to chapter
            {
                Singleton<JumpManager>.Instance.Jump(eJumpType.JumpToMap, new object[] { Singleton<WorldMapModel>.Instance.CurChapterId, false, true });
                Singleton<GuideManager>.Instance.Next();
            }
            else
            {
                leftLower.GoMap();
                rightUpper.GoMap();
                Singleton<JumpManager>.Instance.EnterMapScreen(true);
            }
        }
        void TaskJumpToMap()
        {
            leftLower.GoMap();
            rightUpper.GoMap();
            Singleton<JumpManager>.Instance.EnterMapScreen(true);
        }

        void clickTown()
        {
            if (Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.Close)
            {
                leftLower.GoTown();
                rightUpper.GoTown();
                Singleton<JumpManager>.Instance.EnterHomeScreen(true);
            }
        }

        void clickQuests()//剧情副本
        {
            if (Singleton<GuideManager>.Instance.IsChapterMissionGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
            if (HotSingleton<QuestMapModel>.Instance.IsOpen)
            {
                leftLower.GoQuests();
                Singleton<JumpManager>.Instance.EnterQuestScreen(true);
                if (Singleton<GuideManager>.Instance.IsAccwiz)
                {
                    Singleton<GuideManager>.Instance.Next();
                }
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param() { TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"), InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"), OpenType = OpenTwiceNotarizeType.BuyVipClose, OKID = "UI_Window_HeroLevelUpResult_04" });
            }
        }

        void ShowChapterLevelInfo_HideMainUI(object value)
        {
            object[] valueArr = (object[])value;
            bool isFrom = (bool)valueArr[0];
            if ((bool)valueArr[1])
            {
                rightUpper.PlayTween(!isFrom);
                leftLower.PlayTween(!isFrom);
                rightLower.PlayTween(!isFrom);
                bottom.PlayTween(!isFrom);
                leftLower.SetButtonTownActive(!isFrom);
                leftLower.SetButtonMapActive(isFrom);
            }
            else
            {
                ResetEnterMapAnchorShow(!isFrom);
            }
        }
        void ShowQuestLevelInfo_HideMainUI(object value)
        {
            object[] valueArr = (object[])value;
            bool isFrom = (bool)valueArr[0];
            if ((bool)valueArr[1])
            {
                rightUpper.EnterQuestsBtnTween(isFrom);
                leftLower.PlayTween(!isFrom);
                rightLower.PlayTween(!isFrom);
                bottom.PlayTween(!isFrom);
                leftLower.SetButtonTownActive(!isFrom);
                leftLower.SetButtonMapActive(isFrom);
            }
            else
            {
                rightUpper.ResetBtnPosition(!isFrom);
                leftLower.ResetPosition(!isFrom);
                rightLower.ResetPosition(!isFrom);
                bottom.ResetPosition(!isFrom);
            }
        }
        public void ShowMineList_HideMainUI(object value)
        {
            object[] valueArr = (object[])value;
            bool isFrom = (bool)valueArr[0];
            if ((bool)valueArr[1])
            {
                rightUpper.EnterQuestsBtnTween(isFrom);
                leftLower.PlayTween(!isFrom);
                rightLower.PlayTween(!isFrom);
                bottom.PlayTween(!isFrom);
                leftLower.SetButtonTownActive(!isFrom);
                leftLower.SetButtonMapActive(isFrom);
                leftUpper.EnterMineListShow(isFrom);
                rightUpper.EnterMineListShow(isFrom);
            }
            else
            {
                rightUpper.ResetBtnPosition(!isFrom);
                leftLower.ResetPosition(!isFrom);
                rightLower.ResetPosition(!isFrom);
                bottom.ResetPosition(!isFrom);
                leftUpper.EnterMineListShow(isFrom);
                rightUpper.EnterMineListShow(isFrom);
            }
        }
        void RelocateMainUITween(object show)
        {
            bool isShow = (bool)show;
            leftUpper.PlayTween(isShow);
            rightUpper.PlayTween(isShow);
            leftLower.PlayTween(isShow);
            rightLower.PlayTween(isShow);
            bottom.PlayTween(isShow);
        }

        void AddInviteEvent()
        {
            if (PlayerModel.Instance.Level < inviteLimitLv)
            {
                return;
            }
            if (!Singleton<MessageQueueManager>.Instance.IsContainKey(MessageQueueType.AskTalentInfo) &&
                !Singleton<MessageQueueManager>.Instance.IsContainKey(MessageQueueType.Invite) &&
                HotCommonUtil.GetWeekOfYear() != PlayerPrefs.GetInt("SHOW_INVITE_EVERYWEEK", 1))
            {
                Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.Invite, false, null);
            }
        }
    }
}
