/*
 * Shows another alliance's details and member list, with join buttons or a war-energy readout
 * depending on the passed parameter. OnInit looks up the child objects and builds two sub-views,
 * an info panel and a member list, which are then driven through the same init, data, open, update
 * and close steps as the window. OnData stores the parameter, shows the searching state and asks
 * AllianceModel for the alliance; the GET_ALLIANCE_INFO notification then reads
 * AllianceModel.OtherAllianceInfo, redraws both sub-views and reveals the panels. Join and request
 * clicks go through AllianceModel, and their results come back as the other two notifications
 * registered in AddListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

namespace Hot_Project
{
    public class Window_AllianceInfoScript : UIWindow
    {
        GameButton GameButton_Close;
        GameObject Rect_Info;
        AllianceInfoScript m_AllianceInfoScript;
        GameObject Rect_JoinButtons;
        GameButton GameButton_Join;
        GameButton GameButton_RequestJoin;
        GameObject Rect_WarPoints;
        TextMeshProUGUI Text_WarPoints;
        GameObject Rect_Members;
        /// <summary>
        /// Its height is reset in UpdateView: 930 when no join button row is shown, 800 when that
        /// row or the war points take space.
        /// </summary>
        RectTransform Rect_LoopListView;
        AllianceMemberListScript m_AllianceMemberListScript;
        GameObject Rect_NoData;
        GameObject Rect_Searching;
        GameButton GameButton_Confirm;

        /// <summary>
        /// Filled from AllianceModel.OtherAllianceInfo in UpdateData; UpdateView and the click
        /// handlers read it.
        /// </summary>
        AllianceInfo m_AllianceInfo;

        Param m_Param;
        /// <summary>
        /// Normalised copy of the open data; OpenData also accepts the global-namespace Param of
        /// the same name and converts it into this one.
        /// </summary>
        public struct Param
        {
            public long AllianceId;
            public AllianceInfoType AllianceInfoType;
            public int Energy;
        }

        protected override void OnInit()
        {
            base.OnInit();

            Effect = new ScaleBackEffect();

            // Must run before InitOtherView, because it creates the two sub-view objects whose
            // OnInit is called there.
            Init();

            InitOtherView();
        }

        protected override void OnData()
        {
            base.OnData();

            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();

            OnInfoOpen();

            OnMemberListOpen();
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            OnInfoClose();

            OnMemberListClose();

            OnCloseClearRes();
        }

        #region UI 
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            Rect_Info = FindChild("Rect_Info");
            SetInfoRoot(Rect_Info);

            Rect_JoinButtons = FindChild("Rect_JoinButtons");
            GameButton_Join = FindChildComponent<GameButton>("Rect_JoinButtons/JoinButton");
            GameButton_RequestJoin = FindChildComponent<GameButton>("Rect_JoinButtons/RequestJoinButton");

            Rect_WarPoints = FindChild("Rect_WarPoints");
            // The war points text and the scroll view are looked up under their own parent
            // objects, not the window root.
            Text_WarPoints = FindChildComponent<TextMeshProUGUI>("Text", Rect_WarPoints);

            Rect_Members = FindChild("Rect_Members");
            Rect_LoopListView = FindChildComponent<RectTransform>("Scroll View", Rect_Members);
            SetMemberListRoot(Rect_Members);

            Rect_NoData = FindChild("Text_NoData");

            Rect_Searching = FindChild("Rect_Searching");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
        }

        private void InitOtherView()
        {
            OnInfoInit();

            OnMemberListInit();
        }
        #endregion

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Join.onEnableClick.AddListener(OnJoinClick);
            GameButton_RequestJoin.onEnableClick.AddListener(OnRequestJoinClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);

            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_GET_ALLIANCE_INFO, OnGetAllianceInfo);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_CAN_REQUEST, OnAllianceCanRequest);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_ALLIANCE_JOIN_COMPLETE, OnAllianceJoinComplete);
        }

        /// <summary>
        /// Mirrors AddListener handler for handler, so each button and notification subscription
        /// made on open is taken off on close.
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Join.onEnableClick.RemoveListener(OnJoinClick);
            GameButton_RequestJoin.onEnableClick.RemoveListener(OnRequestJoinClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);

            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_GET_ALLIANCE_INFO, OnGetAllianceInfo);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_CAN_REQUEST, OnAllianceCanRequest);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_ALLIANCE_JOIN_COMPLETE, OnAllianceJoinComplete);
        }

        #region 数据处理

        /// <summary>
        /// If Data is null, m_Param is not touched and keeps whatever the previous opening left in
        /// it.
        /// </summary>
        private void OpenData()
        {
            if (Data != null)
            {
                if (Data is global::Window_AllianceInfoScript.Param)
                {
                    global::Window_AllianceInfoScript.Param info = (global::Window_AllianceInfoScript.Param)Data;

                    m_Param = new Param() 
                    {
                        AllianceId = info.AllianceId,
                        AllianceInfoType = (AllianceInfoType)info.AllianceInfoType,
                        Energy = info.Energy
                    };
                }
                else
                {
                    // Any other non-null type makes this unboxing cast throw InvalidCastException.
                    m_Param = ((Param)Data);
                }
            }

            // Panels stay hidden behind the searching view until the GET_ALLIANCE_INFO
            // notification arrives.
            SetSearching(true);

            Rect_WarPoints.SetActive(false);

            Singleton<AllianceModel>.Instance.CSGetLeagueInfo(m_Param.AllianceId);

            // Runs before the reply, so m_AllianceInfo holds whatever OtherAllianceInfo contains
            // at this moment; OnGetAllianceInfo calls UpdateData again once the new data is in.
            UpdateData();
        }

        /// <summary>
        /// The sub-views receive the raw Data object, not the converted m_Param.
        /// </summary>
        private void UpdateData()
        {
            OnInfoData();

            OnMemberListData();

            m_AllianceInfo = Singleton<AllianceModel>.Instance.OtherAllianceInfo;
        }

        /// <summary>
        /// Switches between the searching view and the content panels; the war points and no-data
        /// objects are left as they are.
        /// </summary>
        private void SetSearching(bool value)
        {
            Rect_Info.SetActive(!value);

            Rect_JoinButtons.SetActive(!value);

            Rect_Members.SetActive(!value);

            Rect_Searching.SetActive(value);
        }
        #endregion

        private void UpdateView()
        {
            Rect_WarPoints.SetActive(false);

            Rect_NoData.SetActive(false);

            OnUpdateInfoView();

            // Both buttons are enabled only on the trophy rule, but the grayscale below also needs
            // a free slot, so a full alliance (for example 50 of 50 members) shows enabled yet
            // gray buttons.
            GameButton_Join.SetButtonEnable(PlayerModel.Instance.MedalNum >= m_AllianceInfo.RequiredTrophies);

            GameButton_RequestJoin.SetButtonEnable(PlayerModel.Instance.MedalNum >= m_AllianceInfo.RequiredTrophies);

            if (m_AllianceInfo.CurMemberNum < m_AllianceInfo.MaxMemberNum && PlayerModel.Instance.MedalNum >= m_AllianceInfo.RequiredTrophies)
            {
                ShaderManager.SetEffect(GameButton_Join.transform, ShaderType.None);
                ShaderManager.SetEffect(GameButton_RequestJoin.transform, ShaderType.None);
            }
            else
            {
                ShaderManager.SetEffect(GameButton_Join.transform, ShaderType.Grayscale);
                ShaderManager.SetEffect(GameButton_RequestJoin.transform, ShaderType.Grayscale);
            }


            // Only None and War are handled; for any other type the buttons, war points and list
            // height keep their earlier state.
            switch (m_Param.AllianceInfoType)
            {
                case AllianceInfoType.None:
                    // A player who already has a league gets no join row, so the list takes the
                    // full 930 height.
                    if (Singleton<AllianceModel>.Instance.HasLeague)
                    {
                        GameButton_Join.gameObject.SetActive(false);
                        GameButton_RequestJoin.gameObject.SetActive(false);

                        Rect_LoopListView.sizeDelta = new Vector2(937, 930);
                    }
                    else
                    {
                        // AllianceType.Both offers the direct join; every other type routes
                        // through the request flow instead.
                        if (m_AllianceInfo.Type == AllianceType.Both)
                        {
                            GameButton_Join.gameObject.SetActive(true);
                            GameButton_RequestJoin.gameObject.SetActive(false);
                        }
                        else
                        {
                            GameButton_Join.gameObject.SetActive(false);
                            GameButton_RequestJoin.gameObject.SetActive(true);
                        }

                        Rect_LoopListView.sizeDelta = new Vector2(937, 800);
                    }
                    break;
                // War mode hides both join paths and shows the total war energy passed in the
                // parameter.
                case AllianceInfoType.War:
                    GameButton_Join.gameObject.SetActive(false);
                    GameButton_RequestJoin.gameObject.SetActive(false);

                    Rect_WarPoints.SetActive(true);

                    Rect_LoopListView.sizeDelta = new Vector2(937, 800);

                    Text_WarPoints.text = string.Format(LanguageManager.Instance.GetLanguageText("alliance_war_total_war_energy_txt"), m_Param.Energy);
                    break;
            }

            OnUpdateMemberListView();
        }

        private void HideWindow()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_AllianceInfoScript);
        }

        #region 信息
        /// <summary>
        /// Info panel and member list are built with this window's ID.
        /// </summary>
        private void SetInfoRoot(GameObject root)
        {
            m_AllianceInfoScript = new AllianceInfoScript(root, WindowID.WindowID_AllianceInfoScript);
        }

        private void OnInfoInit()
        {
            m_AllianceInfoScript.OnInit();
        }

        /// <summary>
        /// Called from UpdateData, so it runs both when the window opens and when the alliance info
        /// reply arrives.
        /// </summary>
        private void OnInfoData()
        {
            m_AllianceInfoScript.OnData(Data);
        }

        private void OnInfoOpen()
        {
            m_AllianceInfoScript.OnOpen();
        }

        private void OnUpdateInfoView()
        {
            m_AllianceInfoScript.OnUpdateView();
        }

        private void OnInfoClose()
        {
            m_AllianceInfoScript.OnClose();
        }
        #endregion

        #region 成员列表
        private void SetMemberListRoot(GameObject root)
        {
            m_AllianceMemberListScript = new AllianceMemberListScript(root, WindowID.WindowID_AllianceInfoScript);
        }

        private void OnMemberListInit()
        {
            m_AllianceMemberListScript.OnInit();
        }

        private void OnMemberListData()
        {
            m_AllianceMemberListScript.OnData(Data);
        }

        private void OnMemberListOpen()
        {
            m_AllianceMemberListScript.OnOpen();
        }

        private void OnUpdateMemberListView()
        {
            m_AllianceMemberListScript.OnUpdateView();
        }

        private void OnMemberListClose()
        {
            m_AllianceMemberListScript.OnClose();
        }
        #endregion

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Repeats the trophy check made in UpdateView; when it fails, an error tip is shown and
        /// nothing is sent.
        /// </summary>
        private void OnJoinClick()
        {
            if (PlayerModel.Instance.MedalNum >= m_AllianceInfo.RequiredTrophies)
            {
                // Sends the join request with an empty string as its second argument; completion
                // arrives as ALLIANCE_JOIN_COMPLETE.
                Singleton<AllianceModel>.Instance.CSLeagueRequest(m_AllianceInfo.Id, "");
            }
            else
            {
                TipManager.Instance.ShowErrorTip("player_info_panel_desc_005");
            }
        }

        private void OnRequestJoinClick()
        {
            if (PlayerModel.Instance.MedalNum >= m_AllianceInfo.RequiredTrophies)
            {
                // Only asks whether a request is allowed; the reply is handled by
                // OnAllianceCanRequest.
                Singleton<AllianceModel>.Instance.CSCanRequest(m_AllianceInfo.Id);
            }
            else
            {
                TipManager.Instance.ShowErrorTip("player_info_panel_desc_005");
            }
        }

        private void OnConfirmClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Redraws from the fresh model data first, then chooses what to reveal.
        /// </summary>
        private void OnGetAllianceInfo(object value)
        {
            UpdateData();

            UpdateView();

            // A member count above zero shows the content panels; war points stay visible here if
            // UpdateView turned them on.
            if (m_AllianceInfo.CurMemberNum > 0)
            {
                SetSearching(false);

                Rect_NoData.SetActive(false);
            }
            else
            {
                // With no members, every panel, the war points and the searching view are hidden
                // so only the no-data text remains.
                Rect_NoData.SetActive(true);

                Rect_Info.SetActive(false);

                Rect_JoinButtons.SetActive(false);

                Rect_Members.SetActive(false);

                Rect_WarPoints.SetActive(false);

                Rect_Searching.SetActive(false);
            }
        }

        private void OnAllianceCanRequest(object value)
        {
            // Opens the request window from this one, handing over the current open data and the
            // alliance info loaded for it.
            WindowMemoryManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, Data, WindowID.WindowID_AllianceRequestScript, m_AllianceInfo);
        }

        private void OnAllianceJoinComplete(object value)
        {
            // Asks for fresh GVE activity info only when an activity reply exists, its error code
            // is not -2, the activity is not over and its status is above 2.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2
                && !HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus > 2)
            {
                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
            }

            // The window closes whether or not the GVE refresh was sent.
            HideWindow();
        }
    }
}
