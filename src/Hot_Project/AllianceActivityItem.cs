/*
 * Drives one entry in an alliance activity list; only the entry at index 0 does anything, showing
 * the GVE activity title and a status line with a countdown read from AllianceGveModel's activity
 * info. SetData stores the index and host window, draws once through UpdateView and rebinds the
 * button. OnUpdate, hooked to the skin's update event in AfterSetMonoSkin, redraws the countdown
 * every 30 frames while IsUpdateTime is set; when time runs out it may ask the server for fresh
 * info and then redraws through UpdateView. OnClick opens either the not-open window or the main
 * GVE window inside the host window that SetData received.
 */
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class AllianceActivityItem
	{
		#region 变量

		#region UI 对应变量

		/// <summary>
		/// Holds the localized text chosen in UpdateView; OnUpdate formats it again with the
		/// remaining time as {0}, so it must be set before ticking starts.
		/// </summary>
		private string status = "";
        private string titleContent = "";
        /// <summary>
        /// Remaining time: statusEndTime divided by 1000, minus CurrentTimestamp. It can go
        /// negative, and OnClick reads it for status 5.
        /// </summary>
        private int cdTime;
        public RedDot AllianceGveRedDot;			//红点节点
		#endregion

		/// <summary>
		/// Assets recorded here are released through ReplaceAssetManager.UnloadAll on both destroy
		/// and disable.
		/// </summary>
		private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
		#endregion

		#region 系统函数
		/// <summary>
		/// Runs through monoSkin.OnDestoryEvent, which AfterSetMonoSkin subscribes. The table is
		/// dropped after it is unloaded.
		/// </summary>
		private void OnDestroy()
		{
			ReplaceAssetManager.UnloadAll(_needUnload);
			_needUnload = null;
		}

		private void OnDisable()
		{
			ReplaceAssetManager.UnloadAll(_needUnload);
		}

		int mIndex;
		int mWindowId;
		object mWindowData;
		/// <summary>
		/// SetData draws before it rebinds the button. RemoveAllListeners runs first, so calling
		/// SetData again on a reused item leaves one click handler and does not stack them.
		/// </summary>
		public void SetData(int index,int windowId,object windowData)
		{
			this.mIndex = index;
			this.mWindowId = windowId;
			this.mWindowData = windowData;
			UpdateView();
			ItemIconBtn.onEnableClick.RemoveAllListeners();
			ItemIconBtn.onEnableClick.AddListener(OnClick);
		}
		/// <summary>
		/// Only index 0 is handled. With the GVE switch off it shows the unopened text and turns
		/// ticking off. Otherwise it takes the model's current info object and picks a text per
		/// gveStatus. A status value not listed in the switch keeps whatever text status held
		/// before.
		/// </summary>
		private void UpdateView()
		{
			if (mIndex == 0)
			{
                if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == false)
                {
                    titleContent = LanguageManager.Instance.GetLanguageText("alliance_activities_name");
                    title.text = titleContent;
                    time.text = LanguageManager.Instance.GetLanguageText("alliance_activities_unopened");
                    IsUpdateTime = false;
                    return;
                }
                titleContent = LanguageManager.Instance.GetLanguageText("alliance_activities_name");
                title.text = titleContent;

                mGveActivityInfo = HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo;
                // No info, or error code -2, shows the unopened text with a zero countdown, so the
                // branch below turns ticking off.
                if (mGveActivityInfo == null || mGveActivityInfo.errorCode == -2)
                {
                    status = LanguageManager.Instance.GetLanguageText("alliance_activities_unopened");
                    cdTime = 0;
                }
                else
                {
                    // Example: statusEndTime 1000060000 gives 1000060 after dividing by 1000; with
                    // CurrentTimestamp 1000000 the result is cdTime 60.
                    cdTime = (int)(mGveActivityInfo.statusEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                    switch (mGveActivityInfo.gveStatus)
                    {
                        case 2:
                            status = LanguageManager.Instance.GetLanguageText("alliance_activities_begin_time");
                            break;
                        case 3:
                            status = LanguageManager.Instance.GetLanguageText("alliance_activities_end_time");
                            break;
                        case 4:
                            status = LanguageManager.Instance.GetLanguageText("event_quest_processing_txt");
                            break;
                        case 5:
                            if (cdTime > 0)
                            {
                                status = LanguageManager.Instance.GetLanguageText("alliance_activities_award_time");
                            }
                            else
                            {
                                // Sets the shared model flag. OnClick checks it and the stage
                                // reward window sets it too, so after this clicks go to the
                                // not-open window.
                                HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd = true;
                                status = LanguageManager.Instance.GetLanguageText("alliance_activities_unopened");
                            }
                            break;
                    }
                }

                // Ticking continues while time remains, and for timed phases (status 2 or 3)
                // after they end, so refreshed info is picked up. Otherwise updates stop.
                if (cdTime > 0)
                {
                    IsUpdateTime = true;
                    // Status 4 text is shown as is, without a countdown.
                    if (mGveActivityInfo != null && mGveActivityInfo.gveStatus == 4)
                    {
                        time.text = status;
                    }
                    else
                    {
                        time.text = string.Format(status, TimeHelper.ToTimeText4(cdTime));
                    }
                }
                else
                {
                    // Example: status 3 with cdTime -5 turns IsUpdateTime on and shows the format
                    // with 0, so OnUpdate keeps polling. Status 5 with cdTime -5 turns it off and
                    // shows the plain text.
                    IsUpdateTime = mGveActivityInfo != null && mGveActivityInfo.errorCode != -2 && (mGveActivityInfo.gveStatus == 2 || mGveActivityInfo.gveStatus == 3);
                    time.text = IsUpdateTime ? string.Format(status, TimeHelper.ToTimeText4(0)) : status;
                }
            }
		}
		public void OnUpdate()
		{
			// Throttles the work to one frame in every 30.
			if (Time.frameCount % 30 != 0)
				return;

			if (mIndex == 0)
			{
                if (IsUpdateTime == true && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == true)
                {
                    // With no usable info the text stays as it is until UpdateView runs again.
                    if (mGveActivityInfo == null || mGveActivityInfo.errorCode == -2)
                    {
                        return;
                    }
                    cdTime = (int)(mGveActivityInfo.statusEndTime / 1000 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);

                    // Uses >= where UpdateView uses >, so a cdTime of exactly 0 still shows a
                    // countdown of 0 here instead of redrawing.
                    if (cdTime >= 0)
                    {
                        if (mGveActivityInfo.gveStatus == 4)
                        {
                            time.text = status;
                        }
                        else
                        {
                            time.text = string.Format(status, TimeHelper.ToTimeText4(cdTime));
                        }
                    }
                    else
                    {
                        // After status 3 or 4 expires, new info is requested at most once every 30
                        // timestamp units. The last request time is kept on the shared model, so
                        // any code that reads and writes timeStampActivity shares this limit.
                        // UpdateView then reads the model again and picks up a newer info object
                        // if one has replaced the old one.
                        if (mGveActivityInfo.gveStatus == 3 || mGveActivityInfo.gveStatus == 4)
                        {
                            if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - HotSingleton<AllianceGveModel>.Instance.timeStampActivity > 30)
                            {
                                HotSingleton<AllianceGveModel>.Instance.timeStampActivity = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                                HotSingleton<AllianceGveModel>.Instance.CSGveActivityInfo();
                            }
                        }
                        UpdateView();
                    }
                }
            }
		}

		/// <summary>
		/// Only index 0 reacts. A host window id other than the two handled opens nothing.
		/// </summary>
		public void OnClick()
		{
			if (mIndex == 0)
			{
                if (HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch == false)
                {
                    TipManager.Instance.ShowErrorTip("custom_gift_tips_invalidTime");
                    return;
                }

                // Any of these sends the player to the not-open window: no info, error -2, status
                // 2, status 5 after its time ran out, or the model's end flag.
                if (mGveActivityInfo == null || mGveActivityInfo.errorCode == -2 || mGveActivityInfo.gveStatus == 2 || (mGveActivityInfo.gveStatus == 5 && cdTime <= 0) || HotSingleton<AllianceGveModel>.Instance.IsAllianceGveEnd == true)
                {
                    if (mWindowId == WindowID.WindowID_AllianceMenu)
                    {
                        WindowMemoryManager.ShowWindow(WindowID.WindowID_AllianceMenu, mWindowData, WindowID.WindowID_AllianceGveNotOpen);

                    }
                    else if (mWindowId == WindowID.WindowID_NewAllianceMain)
                    {
                        WindowMemoryManager.ShowWindow(WindowID.WindowID_NewAllianceMain, mWindowData, WindowID.WindowID_AllianceGveNotOpen);
                    }
                }
                else
                {
                    if (mWindowId == WindowID.WindowID_AllianceMenu)
                    {
                        WindowMemoryManager.ShowWindow(WindowID.WindowID_AllianceMenu, mWindowData, WindowID.WindowID_AllianceGveMain);
                    }
                    else if (mWindowId == WindowID.WindowID_NewAllianceMain)
                    {
                        WindowMemoryManager.ShowWindow(WindowID.WindowID_NewAllianceMain, mWindowData, WindowID.WindowID_AllianceGveMain);
                    }
                }
            }
		}
#endregion
		#region bind

		//------------------bind--------------//
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public TextMeshProUGUI title;
		public TextMeshProUGUI time;
		public UnityEngine.UI.Image ItemIconImg;
		public GameButton ItemIconBtn;
		/// <summary>
		/// The parameterless constructor leaves every binding null until SetMonoSkin is called.
		/// </summary>
		public AllianceActivityItem()
		{
		}
		/// <summary>
		/// If the object has no MonoSkin, nothing is bound and the implicit bool conversion returns
		/// false.
		/// </summary>
		public AllianceActivityItem(GameObject go)
		{
			var monoSkin = go.GetComponent<MonoSkin>();
			if (monoSkin!= null)
			{
				SetMonoSkin(monoSkin);
			}
		}
		public AllianceActivityItem(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}
		/// <summary>
		/// SetMonoSkin must run before SetData, which uses ItemIconBtn. Widgets are found by child
		/// name, and the skin's bindData points back here so GetByComponent can find this object
		/// again.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			this.title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("title");
			this.time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("time");
			this.ItemIconImg = monoSkin.GetComponentInMonoSkin<Image>("ItemIconImg");
			this.ItemIconBtn = monoSkin.GetComponentInMonoSkin<GameButton>("ItemIconBtn");
            this.AllianceGveRedDot = monoSkin.GetComponentInMonoSkin<RedDot>("RedDotItem");
            AfterSetMonoSkin();

		}
		public void AfterSetMonoSkin()
		{
			monoSkin.OnUpdateEvent += this.OnUpdate;
			monoSkin.OnDestoryEvent += this.OnDestroy;
		}
        /// <summary>
        /// Set only in UpdateView; OnUpdate does nothing while it is false.
        /// </summary>
        private bool IsUpdateTime = false;
        /// <summary>
        /// The info object UpdateView read from the model last; OnUpdate and OnClick read this
        /// copy, not the model.
        /// </summary>
        HotMsg.SCGveActivityInfo mGveActivityInfo = null;
        /// <summary>
        /// True only when the item exists and its skin passes Unity's object truth test, which
        /// fails once the skin has been destroyed.
        /// </summary>
        public static implicit operator bool (AllianceActivityItem value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Reuses the wrapper already stored in bindData when it is of this type; otherwise it
		/// builds and binds a new one.
		/// </summary>
		public static AllianceActivityItem GetByComponent(GameObject go)
		{
			var monoSkin = go.GetComponent<MonoSkin>();
			if (monoSkin != null && monoSkin.bindData is AllianceActivityItem)
			{
				return (monoSkin.bindData as AllianceActivityItem);
			}
			return new AllianceActivityItem(monoSkin);
		}
        #endregion
    }
}
