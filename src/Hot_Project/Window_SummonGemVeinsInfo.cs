/*
 * Drives a full-screen summon window for one summon group. OnInit looks up every widget by child
 * path once, and OnOpen then reads the server summon entry at an index along with its group
 * config. From these it fills a snapping card carousel of heroes or troops, a sign-box progress
 * bar and the one, ten and thirty summon buttons. A LateUpdate hook scales cards by their distance
 * from the snap centre, auto-advances the carousel after five idle seconds and counts the box
 * cooldown down once a second. Several methods share state: serverData and confSummonGroups are
 * set in OnOpen, CanSummonCount and IsCanFreeSummon are set by RefreshBtn and read by OnOneBtn,
 * and boxNum is set in OnOpen and decremented by OnClickBox.
 */
using DG.Tweening;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Hot_Project
{
	public class Window_SummonGemVeinsInfo : UIWindow
	{
		/// <summary>
		/// Reported to the window base as true, so this window is treated as covering the whole
		/// screen.
		/// </summary>
		protected override bool IsFullScreen
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Runs before any OnOpen, because every widget field read later is resolved here by a path
		/// under the view root. A path that does not match the prefab leaves its field null and
		/// fails on first use.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			// The unload table is created only when absent, so sprites recorded before a repeated
			// init stay tracked.
			if (this.m_needUnload == null)
			{
				this.m_needUnload = new RecordUnloadAssetsTable();
			}
			// On drift screens the SafeArea string must hold at least two '&'-separated parts, the
			// second an integer. If the second part is "40", shadowImage moves 40 units down in
			// local y. A non-numeric part makes Convert.ToInt32 throw.
			if (SDKManager.Instance.IsDriftScreen)
			{
				string[] safeAreaParts = SDKManager.Instance.SafeArea().Split(new char[]
				{
					'&'
				});
				RectTransform shadowRect = base.FindChild("shadowImage", null).GetComponent<RectTransform>();
				Vector2 localPosition = shadowRect.localPosition;
				localPosition.y -= (float)Convert.ToInt32(safeAreaParts[1]);
				shadowRect.localPosition = localPosition;
			}
			this.mLoopListView = base.FindChildComponent<LoopListView2>("ScrollView", null);
			// The per-frame work is hooked here once per init. LateUpdate guards itself by
			// returning while ViewRoot is inactive, so a hidden window does no scaling or
			// countdown.
			RunTimer.Instance.OnLateUpdate += new Action(this.LateUpdate);
			this.GameButton_Close = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Close", null);
			this.Text_GemNum = base.FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum", null);
			this.Rect_Gem = base.FindChildComponent<GameButton>("Rect_Top/Rect_Gem", null);
			this.GemBtn = base.FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn", null);
			this.text_Title = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title", null);
			this.GameButton_Details = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Details", null);
			// Existing close listeners are removed first so that a click runs OnCloseUI exactly
			// once.
			this.GameButton_Close.onEnableClick.RemoveAllListeners();
			this.GameButton_Close.onEnableClick.AddListener(new UnityAction(this.OnCloseUI));
			this.SummonDescText = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText", null);
			this.DropTipBtn = base.FindChildComponent<GameButton>("Rect_Top/DropTipBtn", null);
			Transform transform = base.FindChildComponent<Transform>("Rect_Down/StarObj", null);
			// StarList is cleared before refilling so a repeated init does not append duplicates.
			// Stars keep child order, and OnSnapNearestChanged indexes 0 to 4, so StarObj needs at
			// least five children.
			this.StarList.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				this.StarList.Add(transform.GetChild(i).gameObject);
			}
			this.HeroInfoBtn = base.FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn", null);
			this.ListDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/ListDescTxt", null);
			this.AtkTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt", null);
			this.DefTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt", null);
			this.HpTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt", null);
			this.Rect_Hero_Att2 = base.FindChild("Rect_Down/Rect_Hero_Att2", null);
			this.Rect_TroopProperty = base.FindChildComponent<TroopPropertyRect>("Rect_Down/Rect_TroopProperty", null);
			this.NameTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/NameTxt", null);
			this.MaxDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/MaxDescTxt", null);
			this.OneBtn = base.FindChildComponent<GameButton>("Rect_Down/OneBtn", null);
			this.OneCostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum", null);
			this.CostTokenNum2_600 = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2", null);
			this.TokenImage2_600 = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2", null);
			this.Image_Mainbg = base.FindChildComponent<Image>("Rect_Top/Image_Background", null);
			this.TenBtn = base.FindChildComponent<GameButton>("Rect_Down/TenBtn", null);
			this.Image_Gem = base.FindChildComponent<Image>("Rect_Down/OneBtn/Image_Gem", null);
			this.TenCostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum", null);
			this.OneCostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt", null);
			this.TenCostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/Txt", null);
			this.Ten3CostDescTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/Txt", null);
			this.Toggle_Token = base.FindChildComponent<Toggle>("Rect_Down/Spam", null);
			this.Ten3Btn = base.FindChildComponent<GameButton>("Rect_Down/Ten3Btn", null);
			this.Ten3CostTxt = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/TxtNum", null);
			this.CostTokenNum = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum", null);
			this.TokenImage = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage", null);
			this.HeroRelutionImg = base.FindChildComponent<Image>("Rect_Down/HeroRelutionImg", null);
			this.CostTokenNum2 = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2", null);
			this.TokenImage2 = base.FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2", null);
			this.Slider_Box = base.FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box", null);
			this.BoxIconImage = base.FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage", null);
			this.Text_BoxProgressNums = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums", null);
			this.Text_BoxNum = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum", null);
			this.DropBoxDesc = base.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc", null);
			this.Rect_BoxBtn = base.FindChildComponent<GameButton>("Rect_Down/Rect_Box", null);
			this.box_effect_reward_light = base.FindChild("Rect_Down/Rect_Box/box_effect_reward_light", null);
			this.Image_FamilyIcon = base.FindChildComponent<Image>("Rect_Down/FamilyRect/Image_FamilyIcon", null);
			this.Family_Rect = base.FindChild("Rect_Down/FamilyRect", null);
			// The summon and info buttons go through AddListener with an object argument, while
			// the close and gem buttons use onEnableClick directly.
			this.OneBtn.AddListener(new Action<object>(this.OnOneBtn));
			this.TenBtn.AddListener(new Action<object>(this.OnTenBtn));
			this.Ten3Btn.AddListener(new Action<object>(this.OnTen3Btn));
			this.HeroInfoBtn.AddListener(new Action<object>(this.OnHeroInfoBtn));
			this.DropTipBtn.AddListener(new Action<object>(this.OnDropTipBtn));
			// Only the box icon itself opens a box; clicks on the Rect_Box button go to
			// OnRect_BoxBtn, which just shows the chest tip.
			base.AddMouseClick(this.BoxIconImage.gameObject, new UnityAction(this.OnClickBox));
			this.Rect_BoxBtn.AddListener(new Action<object>(this.OnRect_BoxBtn));
			this.Rect_Gem.onEnableClick.AddListener(new UnityAction(this.onHandleGemTips));
			this.GemBtn.onEnableClick.AddListener(new UnityAction(this.onHandleGemBtn));
			this.GameButton_Details.AddListener(new Action<object>(this.OnGameButton_Details));
			this.Toggle_Token.onValueChanged.AddListener(new UnityAction<bool>(this.OnTokenToggleValueChanged));
			this.TokenSummonList.Clear();
			// SUMMON_TOKEN_NUMDIV is parsed only when a comma appears after the first character. A
			// single value leaves TokenSummonList empty, and GetTokenSummonCount then always
			// yields 1. For example "1,10,30" becomes [1, 10, 30]; int.Parse throws on any
			// non-numeric entry.
			ConfConstants confConstants = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
			if (confConstants != null && confConstants.value.IndexOf(",") > 0)
			{
				string[] tokenCountTexts = confConstants.value.Split(new char[]
				{
					','
				});
				for (int j = 0; j < tokenCountTexts.Length; j++)
				{
					this.TokenSummonList.Add(int.Parse(tokenCountTexts[j]));
				}
			}
		}

		/// <summary>
		/// On drift screens a DriftScreenBottomHelper is added to ViewRoot only if none exists yet,
		/// so repeated opens reuse one helper and only re-run its UpdateDrift.
		/// </summary>
		protected override void OnLaterOpen()
		{
			base.OnLaterOpen();
			if (SDKManager.Instance.IsDriftScreen)
			{
				DriftScreenBottomHelper driftScreenBottomHelper = base.ViewRoot.GetComponent<DriftScreenBottomHelper>();
				if (driftScreenBottomHelper == null)
				{
					driftScreenBottomHelper = base.ViewRoot.AddComponent<DriftScreenBottomHelper>();
				}
				driftScreenBottomHelper.UpdateDrift();
			}
		}

		/// <summary>
		/// Hides this window and shows the main summon window. NoRequest is set true, and
		/// IsHomeScreenEnter records whether the current screen is Home.
		/// </summary>
		private void OnCloseUI()
		{
            WindowManager.HideWindow(HotWindowType.Window_SummonGemVeinsInfo);
			Window_Summon.Param param = new Window_Summon.Param();
            param.IsHomeScreenEnter = (ScreenManager.CurrentScreen == ScreenID.Home);
			param.NoRequest = true;
			WindowManager.ShowWindow(WindowID.WindowID_Summon, param);
		}

		/// <summary>
		/// The back action runs the base handling first and then the same close path as the close
		/// button.
		/// </summary>
		public override void OnBack()
		{
			base.OnBack();
			this.OnCloseUI();
		}

        /// <summary>
        /// Stores 1 or 0 under the key "&lt;player id&gt;_&lt;SUMMON_TOKEN_TEN&gt;", the same key
        /// GetTokenSummonCount reads. Calling RefreshBtn afterwards updates the one-button count
        /// straight away.
        /// </summary>
        private void OnTokenToggleValueChanged(bool isOn)
		{
			if (isOn)
			{
				PlayerPrefs.SetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 1);
			}
			else
			{
				PlayerPrefs.SetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0);
			}
			this.RefreshBtn();
		}

		/// <summary>
		/// Shows the function description tip beside the details button. The click is reported to
		/// data collection only the first time per open, because OnOpen resets
		/// clickFunctionDescription.
		/// </summary>
		private void OnGameButton_Details(object obj)
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_rank_func_title"), LanguageManager.Instance.GetLanguageText("summon_gem_func_desc"), new Vector2(this.GameButton_Details.transform.position.x + 0.8f, this.GameButton_Details.transform.position.y - 0.2f), 1f, false);
			if (!this.clickFunctionDescription)
			{
				this.clickFunctionDescription = true;
				Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(HotWindowType.Window_SummonGemVeinsInfo, this.confSummonGroups.sn, "Click FunctionDescription", 0, 0);
			}
		}

		/// <summary>
		/// Opens the gem shop and hides this window; closing the shop shows it again. That
		/// reopening passes no Data, so OnOpen reuses the previous oldIndex and the same summon
		/// group comes back.
		/// </summary>
		private void onHandleGemBtn()
		{
			WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
			{
				OpenShopType = OpenShopType.Gem,
				CloseCallBack = delegate()
				{
                    WindowManager.ShowWindow(HotWindowType.Window_SummonGemVeinsInfo);
				}
			});
		    WindowManager.HideWindow(HotWindowType.Window_SummonGemVeinsInfo);
		}

		private void onHandleGemTips()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(this.Rect_Gem.transform.position.x - 0.4f, this.Rect_Gem.transform.position.y - 0.7f), 0.5f, false);
		}

		/// <summary>
		/// When no box is ready this only shows the chest tip. Otherwise it sends an open request
		/// for the group's sign, asks SummonModel to refresh the box and lowers boxNum locally
		/// without waiting for a reply. The label shows "xN" only above 1. For example, boxNum 2
		/// becomes 1, the label goes empty and the reward light stays on.
		/// </summary>
		private void OnClickBox()
		{
			if (this.boxNum <= 0)
			{
				this.OnRect_BoxBtn(null);
				return;
			}
			Functions.Net.Send(new msg.CSSummonOpenSignBox
			{
				sign = this.confSummonGroups.sign
			}, true);
			Singleton<global::SummonModel>.Instance.RefreshSummonBox(this.confSummonGroups.dropId, this.confSummonGroups.getGiftNum, this.confSummonGroups.sign);
			this.boxNum--;
			this.box_effect_reward_light.SetActive(this.boxNum > 0);
			if (this.boxNum > 1)
			{
				this.Text_BoxNum.text = string.Format("x{0}", this.boxNum);
			}
			else
			{
				this.Text_BoxNum.text = "";
			}
			// Mirrors OnOpen's box display. When sold out, the slider is emptied and grayed, and
			// the icon is grayed once no boxes remain.
			if (this.CanShowSoldOut)
			{
				this.Slider_Box.value = 0f;
				this.Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
				ShaderManager.SetEffect(this.Slider_Box.transform, ShaderType.GRAY);
				if (this.boxNum <= 0)
				{
					ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.GRAY);
					return;
				}
			}
			else
			{
				// With no cooldown running, progress reads signBoxTimes modulo getGiftNum over
				// getGiftNum; for example signBoxTimes 23 with getGiftNum 10 shows "3/10" and sets
				// the slider to 0.3. While a cooldown runs, LateUpdate owns the text, and this
				// only grays an empty icon.
				if (this.serverData.epicBoxCdTime <= 0L)
				{
					this.Text_BoxProgressNums.text = string.Format("{0}/{1}", this.serverData.signBoxTimes % this.confSummonGroups.getGiftNum, this.confSummonGroups.getGiftNum);
				}
				else if (this.boxNum <= 0)
				{
					ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.GRAY);
				}
				this.Slider_Box.value = (float)(this.serverData.signBoxTimes % this.confSummonGroups.getGiftNum) / (float)this.confSummonGroups.getGiftNum;
			}
		}

		/// <summary>
		/// Virtual so a derived window can redefine sold out. Here it holds exactly when the server
		/// reports zero gem boxes left.
		/// </summary>
		protected virtual bool CanShowSoldOut
		{
			get
			{
				return this.serverData.leftGemBoxs == 0;
			}
		}

		/// <summary>
		/// Shows the player's current gem count. It is also called through the token refresh
		/// notification registered in OnOpen.
		/// </summary>
		private void InitTokenUI()
		{
			this.Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
		}

		/// <summary>
		/// Data, when present, is the index into SummonModel's summons list. When Data is null the
		/// previous oldIndex is reused, which is 0 on the first open.
		/// </summary>
		protected override void OnOpen()
		{
			base.OnOpen();
			if (base.Data != null)
			{
				this.oldIndex = (int)base.Data;
			}
			this.serverData = Singleton<global::SummonModel>.Instance.SummonInfo.summons[this.oldIndex];
			this.confSummonGroups = ConfSummonGroups.Get(this.serverData.summonSn);
			this.text_Title.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.name);
			this.CanSummonCount = 0;
			// HideHeroList is filled from this group's config only while it is empty, so a list
			// set earlier is kept.
			if (Singleton<global::SummonModel>.Instance.HideHeroList.Count == 0)
			{
				Singleton<global::SummonModel>.Instance.HideHeroList = this.confSummonGroups.hideHeroId.ToList<int>();
			}
			this.IconObjectDictionaryName = "";
			// The event background is loaded only when both bgImage and cardBg are set, and cardBg
			// has the prefix "Ui_summon_list_event_bg_" followed by an integer after its last
			// underscore. For example "Ui_summon_list_event_bg_7" loads "SummonMonthAddEvent_7".
			// If both are set but cardBg does not match, Image_Mainbg is left in whatever state it
			// had.
			if (!string.IsNullOrEmpty(this.confSummonGroups.bgImage) && !string.IsNullOrEmpty(this.confSummonGroups.cardBg))
			{
				string cardBg = this.confSummonGroups.cardBg;
				int suffixStart = cardBg.LastIndexOf("_") + 1;
				string suffix = cardBg.Substring(suffixStart, cardBg.Length - suffixStart);
				int eventIndex;
				if (cardBg.StartsWith("Ui_summon_list_event_bg_") && int.TryParse(suffix, out eventIndex))
				{
					this.IconObjectDictionaryName = string.Format("SummonMonthAddEvent_{0}", eventIndex);
					AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(this.IconObjectDictionaryName, new Action<LoadAssetItem>(this.LoadAssetCallback2), AssetLoadedEvents.Nothing);
				}
			}
			else
			{
				this.Image_Mainbg.gameObject.SetActive(false);
			}
			// The list view is built only once per window instance, with mPageCount items and its
			// drag and snap callbacks. The snap velocity threshold is raised to 99999 so scroll
			// speed does not hold snapping back.
			if (!this.isInit)
			{
				LoopListViewInitParam loopListViewInitParam = LoopListViewInitParam.CopyDefaultInitParam();
				loopListViewInitParam.mSnapVecThreshold = 99999f;
				this.mLoopListView.mOnBeginDragAction = new Action(this.OnBeginDrag);
				this.mLoopListView.mOnDragingAction = new Action(this.OnDraging);
				this.mLoopListView.mOnEndDragAction = new Action(this.OnEndDrag);
				this.mLoopListView.mOnSnapNearestChanged = new Action<LoopListView2, LoopListViewItem2>(this.OnSnapNearestChanged);
				this.mLoopListView.InitListView(this.mPageCount, new Func<LoopListView2, int, LoopListViewItem2>(this.OnGetItemByIndex), loopListViewInitParam);
				this.isInit = true;
			}
			// The carousel starts mid-range so the user can scroll far either way; with the
			// default page count that is 5,000,000. For mutex above 3, or mutex 3 with priority
			// 400, it searches forward for the first index whose hero equals featureHeroId[0]. The
			// search covers as many steps as the drop troop entry count for this group, or 100
			// when there is none, and stays at the middle if nothing matches.
			int startIndex = this.mPageCount / 2;
			if (this.confSummonGroups.mutex > 3 || (this.confSummonGroups.mutex == 3 && this.confSummonGroups.priority == 400))
			{
				int searchCount = 100;
				if (Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(this.confSummonGroups.sn))
				{
					searchCount = Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic[this.confSummonGroups.sn].Count;
				}
				for (int i = startIndex; i < startIndex + searchCount; i++)
				{
					if (Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(i, this.confSummonGroups.sn) == this.confSummonGroups.featureHeroId[0])
					{
						startIndex = i;
						break;
					}
				}
			}
			// Jumps there and finishes snapping at once, so the first card is centred with no
			// scroll animation.
			this.mLoopListView.MovePanelToItemIndex(startIndex, 0f);
			this.mLoopListView.FinishSnapImmediately();
			this.InitTokenUI();
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitTokenUI));
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", new NotificationManager.MsgCallbackForVoid(this.RefreshBtn));
			// The idle timer restarts here, so the first auto-advance comes at least five seconds
			// after opening.
			this.DragTime = Time.unscaledTime;
			this.SummonDescText.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.tip);
			this.ListDescTxt.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.resultLanguage);
			this.Slider_Box.transform.parent.gameObject.SetActive(true);
			this.DropBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("summon_panel_desc_004"), this.confSummonGroups.getGiftNum);
			// Integer division gives the number of full boxes ready; 23 sign times with getGiftNum
			// 10 gives 2. getGiftNum must be non-zero, both here and in every modulo below.
			this.boxNum = this.serverData.signBoxTimes / this.confSummonGroups.getGiftNum;
			this.box_effect_reward_light.SetActive(this.boxNum > 0);
			if (this.boxNum > 1)
			{
				this.Text_BoxNum.text = string.Format("x{0}", this.boxNum);
			}
			else
			{
				this.Text_BoxNum.text = "";
			}
			if (this.CanShowSoldOut)
			{
				this.Slider_Box.value = 0f;
				this.Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
				ShaderManager.SetEffect(this.Slider_Box.transform, ShaderType.GRAY);
				if (this.boxNum <= 0)
				{
					ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.GRAY);
				}
			}
			else
			{
				if (this.serverData.epicBoxCdTime <= 0L)
				{
					this.Text_BoxProgressNums.text = string.Format("{0}/{1}", this.serverData.signBoxTimes % this.confSummonGroups.getGiftNum, this.confSummonGroups.getGiftNum);
				}
				else if (this.boxNum <= 0)
				{
					ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.GRAY);
				}
				this.Slider_Box.value = (float)(this.serverData.signBoxTimes % this.confSummonGroups.getGiftNum) / (float)this.confSummonGroups.getGiftNum;
			}
			// Restores the saved toggle state. If this changes isOn, the toggle listener fires,
			// rewrites the same pref and refreshes. The explicit RefreshBtn covers the case where
			// the value does not change.
			this.Toggle_Token.isOn = (PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1);
			this.RefreshBtn();
			this.OneCostTxt.text = this.confSummonGroups.diamondCost.ToString();
			this.TenCostTxt.text = this.confSummonGroups.diamond10Cost.ToString();
			this.Ten3CostTxt.text = this.confSummonGroups.diamond30Cost.ToString();
			this.TenCostDescTxt.text = string.Format("{0} x10", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001"));
			this.Ten3CostDescTxt.text = string.Format("{0} x30", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001"));
			// Called with a null item to fill the detail panel for the card already centred,
			// before the user scrolls.
			this.OnSnapNearestChanged(this.mLoopListView, null);
			NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", new NotificationManager.MsgCallbackForVoid(this.OnCloseShowPanel));
			// Anchors three guide steps to the one-summon button; OnClose removes the same three
			// ids.
			Singleton<GuideManager>.Instance.Add(120004, this.OneBtn.GetComponent<RectTransform>(), null);
			Singleton<GuideManager>.Instance.Add(160004, this.OneBtn.GetComponent<RectTransform>(), null);
			Singleton<GuideManager>.Instance.Add(1051004, this.OneBtn.GetComponent<RectTransform>(), null);
			NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", new NotificationManager.MsgCallback(this.OnAutoRun));
			// A new feature hero group is built on every open from the current group config.
			this._featureHeroGroup = new SummonFeatureHeroGroup(base.ViewRoot, this.confSummonGroups);
			// Resets the first-click flags so each open reports hero info, drop tip and
			// description clicks at most once.
			this.clickHeroInfo = false;
			this.clickDropTip = false;
			this.clickFunctionDescription = false;
		}

		/// <summary>
		/// The notification payload is cast straight to bool, so it must be one; a false value
		/// stops the idle auto-advance in LateUpdate.
		/// </summary>
		public void OnAutoRun(object auto)
		{
			this.canAutoRun = (bool)auto;
		}

		/// <summary>
		/// Called when the async background load ends. A null asset does nothing; otherwise the
		/// sprite is taken from the loaded dictionary, which is then recorded for unloading.
		/// </summary>
		private void LoadAssetCallback2(LoadAssetItem assetItem)
		{
			if (assetItem.Obj == null)
			{
				return;
			}
			this.Image_Mainbg.gameObject.SetActive(true);
			this.Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(this.IconObjectDictionaryName, this.confSummonGroups.bgImage, null);
			this.m_needUnload.AddUnloadSprite(this.IconObjectDictionaryName);
		}

		/// <summary>
		/// Chooses between the token and gem cost displays. The token path applies when the player
		/// holds at least tokenCnt of the group's token item. It sets CanSummonCount and
		/// IsCanFreeSummon, which OnOneBtn reads to send a token summon without confirmation.
		/// </summary>
		private void RefreshBtn()
		{
			this.IsCanFreeSummon = false;
			ItemData dataByKey = ItemModel.Instance.GetDataByKey(this.confSummonGroups.tokenSn);
			if (dataByKey != null && dataByKey.Num >= this.confSummonGroups.tokenCnt)
			{
				this.Image_Gem.gameObject.SetActive(false);
				this.OneCostTxt.gameObject.SetActive(false);
				this.TokenImage.transform.parent.gameObject.SetActive(true);
				this.TokenImage.gameObject.SetActive(true);
				this.CostTokenNum.gameObject.SetActive(true);
				this.TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, dataByKey.ConfItem.icon, null);
				this.m_needUnload.AddUnloadSprite(IconType.Item);
				// The displayed count multiplies by 100, matching GetTokenSummonCount's per-summon
				// token amount. For example 1500 tokens with thresholds [1, 10, 30] and the toggle
				// on give a count of 10, a "x10" label and a cost built from 1000.
				this.CanSummonCount = this.GetTokenSummonCount(dataByKey.Num);
				if (this.CanSummonCount > 1)
				{
					this.OneCostDescTxt.text = string.Format("{0} x{1}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001"), this.CanSummonCount);
				}
				else
				{
					this.OneCostDescTxt.text = string.Format("{0}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001"));
				}
				this.CostTokenNum.text = string.Format("x{0}", NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 10000));
				this.IsCanFreeSummon = true;
			}
			else
			{
				// Gem path: the token group's parent is switched on and then off again, so it ends
				// hidden while the gem icon and cost show.
				this.OneCostDescTxt.text = string.Format("{0}", LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001"));
				this.Image_Gem.gameObject.SetActive(true);
				this.OneCostTxt.gameObject.SetActive(true);
				this.TokenImage.transform.parent.gameObject.SetActive(true);
				this.TokenImage.gameObject.SetActive(false);
				this.CostTokenNum.gameObject.SetActive(false);
				this.TokenImage.transform.parent.gameObject.SetActive(false);
			}
			// The second token label is always refreshed. In the gem path CanSummonCount keeps its
			// earlier value, which is 0 right after OnOpen.
			ConfItem confItem = ConfItem.Get(this.confSummonGroups.tokenSn);
			if (confItem != null)
			{
				this.TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, confItem.icon, null);
			}
			this.m_needUnload.AddUnloadSprite(IconType.Item);
			if (dataByKey != null)
			{
				this.CostTokenNum2.text = string.Format("{0}/{1}", dataByKey.Num, NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 1000));
				// The text is green when the held tokens cover CanSummonCount times 100 and pink
				// when they do not.
				if (dataByKey.Num >= this.CanSummonCount * 100)
				{
					this.CostTokenNum2.color = new Color32(173, byte.MaxValue, 49, byte.MaxValue);
				}
				else
				{
					this.CostTokenNum2.color = new Color32(238, 187, 187, byte.MaxValue);
				}
			}
			else
			{
				this.CostTokenNum2.text = string.Format("{0}/{1}", 0, this.confSummonGroups.tokenCnt);
				this.CostTokenNum2.color = new Color32(238, 187, 187, byte.MaxValue);
			}
			// The ten-summon toggle is visible only on the token path once GetTokenSummonCount has
			// found a threshold of at least 10.
			this.Toggle_Token.gameObject.SetActive(this.IsCanFreeSummon && this.IsShowTokenToggle);
		}

		/// <summary>
		/// Walks TokenSummonList, which must be in ascending order, and keeps the last threshold
		/// whose value times 100 the player can afford, stopping at the first one that fails.
		/// Example: 1500 tokens with [1, 10, 30] accepts 1 and 10 and stops at 30, since 3000
		/// exceeds 1500. Also sets IsShowTokenToggle as a side effect.
		/// </summary>
		private int GetTokenSummonCount(int mPlayerTokenNum)
		{
			int result = 1;
			if (this.TokenSummonList != null)
			{
				for (int i = 0; i < this.TokenSummonList.Count; i++)
				{
					if (mPlayerTokenNum < this.TokenSummonList[i] * 100)
					{
						break;
					}
					result = this.TokenSummonList[i];
				}
			}
			// For a result of 10 or more, the toggle pref decides between the full count and a
			// single summon. Below 10 the toggle is hidden and 1 is returned, as it is for an
			// empty list.
			if (result >= 10)
			{
				this.IsShowTokenToggle = true;
				if (PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1)
				{
					return result;
				}
				return 1;
			}
			this.IsShowTokenToggle = false;
			return 1;
		}

		/// <summary>
		/// Runs on the close-summon-check notification and clears the pause that OnHeroInfoBtn
		/// sets, so auto-advance can resume.
		/// </summary>
		private void OnCloseShowPanel()
		{
			this.IsStopAutoRun = false;
		}

		/// <summary>
		/// With enough tokens this sends summon type 2 with CanSummonCount at once. Otherwise the
		/// gem cost is checked, and a confirmation dialog sends type 3 only after the player
		/// agrees.
		/// </summary>
		private void OnOneBtn(object obj)
		{
			if (this.IsCanFreeSummon)
			{
				Singleton<global::SummonModel>.Instance.SummonType = 2;
				Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 2, this.CanSummonCount);
				return;
			}
			if (!this.GemIsEnu(this.confSummonGroups.diamondCost))
			{
				return;
			}
			Singleton<global::SummonModel>.Instance.SummonType = 1;
			WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
			{
				Action_Confirm = delegate()
				{
					Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 3, 0);
				},
				NeedGemNum = this.confSummonGroups.diamondCost
			});
		}

		/// <summary>
		/// Same gem check and confirmation as the single summon, sending type 4 for the ten-summon
		/// cost.
		/// </summary>
		private void OnTenBtn(object obj)
		{
			if (!this.GemIsEnu(this.confSummonGroups.diamond10Cost))
			{
				return;
			}
			Singleton<global::SummonModel>.Instance.SummonType = 1;
			WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
			{
				Action_Confirm = delegate()
				{
					Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 4, 0);
				},
				NeedGemNum = this.confSummonGroups.diamond10Cost
			});
		}

		/// <summary>
		/// Same flow for the thirty-summon cost, sending type 5.
		/// </summary>
		private void OnTen3Btn(object obj)
		{
			if (!this.GemIsEnu(this.confSummonGroups.diamond30Cost))
			{
				return;
			}
			Singleton<global::SummonModel>.Instance.SummonType = 1;
			WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
			{
				Action_Confirm = delegate()
				{
					Singleton<global::SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 5, 0);
				},
				NeedGemNum = this.confSummonGroups.diamond30Cost
			});
		}

		/// <summary>
		/// Pauses auto-advance and looks up the id at the current snap index. A hero id opens hero
		/// info at its max title and the last titleLv entry, in SummonHeroInfo mode only for
		/// priority 600. Any other id is treated as a troop at max level, so it must exist in
		/// ConfTroops.
		/// </summary>
		private void OnHeroInfoBtn(object obj)
		{
			this.IsStopAutoRun = true;
			this.herosn = this.GetDataByIndex(this.mLoopListView.CurSnapNearestItemIndex);
			ConfHero confHero = ConfHero.Get(this.herosn);
			if (confHero != null)
			{
				HeroData heroData = new HeroData();
				heroData.InitDataBySn(this.herosn, confHero.titleLv[confHero.titleLv.Length - 1], confHero.maxTitle, 0, 1);
				if (this.confSummonGroups.priority == 600)
				{
					WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
					{
						HeroData = heroData,
						OpenHeroInfoType = OpenHeroInfoType.SummonHeroInfo
					});
				}
				else
				{
					WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
					{
						HeroData = heroData,
						OpenHeroInfoType = OpenHeroInfoType.SummonGemVeinHeroInfo
					});
				}
			}
			else
			{
				ConfTroops confTroops = ConfTroops.Get(this.herosn);
				TroopData troopData = new TroopData();
				troopData.InitDataByListID(this.herosn, confTroops.maxLevel);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
				{
					TroopData = troopData,
					OpenTroopInfoType = OpenTroopInfoType.TroopDetail
				});
			}
			if (!this.clickHeroInfo)
			{
				this.clickHeroInfo = true;
				Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(HotWindowType.Window_SummonGemVeinsInfo, this.confSummonGroups.sn, "Click HeroInfo", 0, this.herosn);
			}
		}

		/// <summary>
		/// Shows the chest tip, filled with the gift interval and the number of gem boxes the
		/// server says are left.
		/// </summary>
		private void OnRect_BoxBtn(object obj)
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_reward_title_001"), string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_006"), this.confSummonGroups.getGiftNum, this.serverData.leftGemBoxs), new Vector2(this.BoxIconImage.transform.position.x + 0.2f, this.BoxIconImage.transform.position.y + 0.2f), 0f, false);
		}

		/// <summary>
		/// Mutex 1 and 2 groups show only the base rate lines. Every other group also shows the
		/// month and secret rate title and description pairs.
		/// </summary>
		private void OnDropTipBtn(object obj)
		{
			if (this.confSummonGroups.mutex == 1 || this.confSummonGroups.mutex == 2)
			{
				TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc), this.confSummonGroups.rateTipsValue), "", "", "", "", new Vector2(this.DropTipBtn.transform.position.x + 1.2f, this.DropTipBtn.transform.position.y - 0.2f), 1f);
			}
			else
			{
				TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc), this.confSummonGroups.rateTipsValue), LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateDesc), this.confSummonGroups.monthRateValue), LanguageManager.Instance.GetLanguageText(this.confSummonGroups.secretRateTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.secretRateDesc), this.confSummonGroups.secretRateValue), new Vector2(this.DropTipBtn.transform.position.x + 1.2f, this.DropTipBtn.transform.position.y - 0.2f), 1f);
			}
			if (!this.clickDropTip)
			{
				this.clickDropTip = true;
				Singleton<DataCollectionManager>.Instance.SummonClickDataCollection(HotWindowType.Window_SummonGemVeinsInfo, this.confSummonGroups.sn, "Click DropTip", 0, 0);
			}
		}

		/// <summary>
		/// Returns true when the player has at least costGem gems. Otherwise it shows an
		/// insufficient-gems dialog and returns false so the caller stops. The dialog's OK opens
		/// the gem shop, and closing the shop reopens this window.
		/// </summary>
		private bool GemIsEnu(int costGem)
		{
			if (PlayerModel.Instance.Gem < costGem)
			{
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					OK = delegate()
					{
						WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
						{
							OpenShopType = OpenShopType.Gem,
							CloseCallBack = delegate()
							{
                                WindowManager.ShowWindow(HotWindowType.Window_SummonGemVeinsInfo);
							}
						});
						WindowManager.HideWindow(HotWindowType.Window_SummonGemVeinsInfo);
					},
					TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
					InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
					OpenType = OpenTwiceNotarizeType.GemAmount,
					OKID = "insufficient_gems_panel_btn_001"
				});
				return false;
			}
			return true;
		}

		/// <summary>
		/// Refreshes the bottom detail panel for the id nearest the snap centre; the item argument
		/// is not read. Heroes show attack, defence and HP at max title and family info, while
		/// troops show the troop property rect instead.
		/// </summary>
		private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
		{
			this.herosn = this.GetDataByIndex(listView.CurSnapNearestItemIndex);
			ConfHero confHero = ConfHero.Get(this.herosn);
			if (confHero != null)
			{
				this.Rect_TroopProperty.gameObject.SetActive(false);
				this.Rect_Hero_Att2.SetActive(true);
				this.AtkTxt.transform.parent.gameObject.SetActive(true);
				// Relation sprites are named "<relation>_1"; a relation of 3 looks up "3_1".
				this.HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Relation, string.Format("{0}_1", confHero.relation), null);
				this.m_needUnload.AddUnloadSprite(IconType.Relation);
				// Lights the first star-count stars of five; a hero with star 4 shows stars 0 to
				// 3.
				for (int i = 0; i < 5; i++)
				{
					this.StarList[i].SetActive(i < confHero.star);
				}
				int maxTitleLv = confHero.titleLv[confHero.titleLv.Length - 1];
				this.NameTxt.text = LanguageManager.Instance.GetLanguageText(confHero.name);
				this.AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
				this.DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
				this.HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(confHero, confHero.maxTitle, maxTitleLv, 0, 0).ToString();
				if (confHero.family > 0)
				{
					this.Family_Rect.SetActive(true);
					ConfFamily confFamily = ConfFamily.Get(confHero.family);
					this.Image_FamilyIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Family, confFamily.icon, null);
					this.m_needUnload.AddUnloadSprite(IconType.Family);
					// The click listener is bound with this confHero as its parameter, so
					// OnFamilyClick describes the hero shown at that moment.
					UIEventListener.Get(this.Image_FamilyIcon.gameObject, confHero).onClickWithParam = new UIEventListener.ParamDelegate(this.OnFamilyClick);
					return;
				}
				this.Family_Rect.SetActive(false);
				return;
			}
			else
			{
				this.Rect_TroopProperty.gameObject.SetActive(true);
				this.Rect_Hero_Att2.SetActive(false);
				this.AtkTxt.transform.parent.gameObject.SetActive(false);
				ConfTroops confTroops = ConfTroops.Get(this.herosn);
				this.HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Relation, string.Format("{0}_1", confTroops.relation), null);
				this.m_needUnload.AddUnloadSprite(IconType.Relation);
				for (int j = 0; j < 5; j++)
				{
					this.StarList[j].SetActive(j < confTroops.star);
				}
				this.Rect_TroopProperty.Init(confTroops);
				this.NameTxt.text = LanguageManager.Instance.GetLanguageText(confTroops.name);
				return;
			}
		}

		/// <summary>
		/// Builds the family tip from a header, bonusDes2 and one bullet each for bonus1 and
		/// bonus2, and shows it at a fixed position.
		/// </summary>
		private void OnFamilyClick(GameObject go, object parameter)
		{
			ConfHero confHero = parameter as ConfHero;
			if (confHero == null)
			{
				return;
			}
			ConfFamily confFamily = ConfFamily.Get(confHero.family);
			if (confFamily != null)
			{
				string tipText = string.Empty;
				tipText = LanguageManager.Instance.GetLanguageText("family_tip_description") + "\r\n\n" + LanguageManager.Instance.GetLanguageText(confFamily.bonusDes2) + "\r\n";
				// Family 10 fills bonus1 with entries 1 to 4 of the rate list selected by
				// ManaSpeed, plus a text picked by star minus 3. The index is clamped to the text
				// list, so star 5 picks entry 2 and star 2 picks entry 0. ManaSpeed must return 0
				// to 3, and the rate list needs at least five entries.
				if (confFamily.sn == 10)
				{
					string[] rateKeys = new string[]
					{
						"DRAGONSLAYER_GEM_SKILL_VFAST_RATE",
						"DRAGONSLAYER_GEM_SKILL_FAST_RATE",
						"DRAGONSLAYER_GEM_SKILL_AVG_RATE",
						"DRAGONSLAYER_GEM_SKILL_SLOW_RATE"
					};
					List<string> stringArr = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
					int manaSpeed = ConfigExtend.ManaSpeed(confHero);
					List<int> integerArr = ConfigExtend.GetIntegerArr(ConfConstants.Get(rateKeys[manaSpeed]));
					int index = Mathf.Clamp(confHero.star - 3, 0, stringArr.Count - 1);
					if (!string.IsNullOrEmpty(confFamily.bonus1))
					{
						tipText += "\r\n· ";
						tipText += string.Format(LanguageManager.Instance.GetLanguageText(confFamily.bonus1), new object[]
						{
							integerArr[1],
							integerArr[2],
							integerArr[3],
							integerArr[4],
							stringArr[index]
						});
					}
					if (!string.IsNullOrEmpty(confFamily.bonus2))
					{
						tipText += "\r\n· ";
						tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus2);
					}
				}
				else
				{
					if (!string.IsNullOrEmpty(confFamily.bonus1))
					{
						tipText += "\r\n· ";
						tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus1);
					}
					if (!string.IsNullOrEmpty(confFamily.bonus2))
					{
						tipText += "\r\n· ";
						tipText += LanguageManager.Instance.GetLanguageText(confFamily.bonus2);
					}
				}
				TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(confFamily.name), tipText, new Vector2(254f, -271f));
			}
		}

		/// <summary>
		/// Indexes outside 0 to mPageCount minus 1 return null, which ends the list in that
		/// direction. Hero ids get the "ItemHero" prefab and everything else gets "ItemTroop".
		/// HeroId is overwritten on every call.
		/// </summary>
		private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
		{
			if (pageIndex < 0 || pageIndex >= this.mPageCount)
			{
				return null;
			}
			this.HeroId = this.GetDataByIndex(pageIndex);
			LoopListViewItem2 loopListViewItem;
			if (ConfHero.Get(this.HeroId) != null)
			{
				loopListViewItem = listView.NewListViewItem("ItemHero");
				loopListViewItem.GetComponent<SummonCardItem>().Init(this.HeroId, this.confSummonGroups.sn, false);
			}
			else
			{
				loopListViewItem = listView.NewListViewItem("ItemTroop");
				loopListViewItem.GetComponent<SummonTroopItem>().Init(this.HeroId, this.confSummonGroups.sn);
			}
			return loopListViewItem;
		}

		/// <summary>
		/// Maps a page index to an id according to mutex: 1 draws from both the hero and troop
		/// groups, 2 only from the troop group, and any other value only from the group's heroes.
		/// </summary>
		private int GetDataByIndex(int pageIndex)
		{
			if (this.confSummonGroups.mutex == 1)
			{
				return Singleton<global::SummonModel>.Instance.GetGroupHeroAndTroopIndex(pageIndex, this.confSummonGroups.sn, this.confSummonGroups.troopGroupId);
			}
			if (this.confSummonGroups.mutex == 2)
			{
				return Singleton<global::SummonModel>.Instance.GetGroupTroopIndex(pageIndex, this.confSummonGroups.troopGroupId);
			}
			return Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(pageIndex, this.confSummonGroups.sn);
		}

		/// <summary>
		/// Scale is 1 minus the distance from the snap centre divided by 1000, clamped to 0.5
		/// through 1. A distance of 300 gives 0.7, and 600 gives 0.4, which is clamped to 0.5.
		/// Effects are drawn at 1.5 times that scale.
		/// </summary>
		private void LateUpdate()
		{
			if (!base.ViewRoot.activeSelf)
			{
				return;
			}
			this.mLoopListView.UpdateAllShownItemSnapData();
			int shownItemCount = this.mLoopListView.ShownItemCount;
			for (int i = 0; i < shownItemCount; i++)
			{
				LoopListViewItem2 shownItemByIndex = this.mLoopListView.GetShownItemByIndex(i);
				SummonCardItem cardItem = shownItemByIndex.GetComponent<SummonCardItem>();
				if (cardItem)
				{
					float scale = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 1000f;
					scale = Mathf.Clamp(scale, 0.5f, 1f);
					cardItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
					cardItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);
					cardItem.UpdateColor(scale);
					// Cards above 0.9 move to canvas order 24 and cards at 0.5 drop to 23. Cards
					// in between keep whichever order they last had.
					if (scale > 0.9f)
					{
						cardItem.UpdateCanvas(24);
					}
					if (scale <= 0.5f)
					{
						cardItem.UpdateCanvas(23);
					}
				}
				else
				{
					SummonTroopItem troopItem = shownItemByIndex.GetComponent<SummonTroopItem>();
					float scale = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 1000f;
					scale = Mathf.Clamp(scale, 0.5f, 1f);
					troopItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
					troopItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);
					troopItem.UpdateColor(scale);
					float effectAlpha = 1f - Mathf.Abs(shownItemByIndex.DistanceWithViewPortSnapCenter) / 500f;
					effectAlpha = Mathf.Clamp(effectAlpha, 0f, 1f);
					troopItem.EffectObj.GetComponent<CanvasGroup>().alpha = effectAlpha;
				}
			}
			// After more than five seconds without a drag or an advance, and unless paused or
			// disabled, the carousel snaps to the next item. Resetting DragTime spaces further
			// advances five seconds apart.
			if (Time.unscaledTime - this.DragTime > 5f && !this.IsStopAutoRun && this.canAutoRun)
			{
				this.DragTime = Time.unscaledTime;
				this.mLoopListView.SetSnapTargetItemIndex(this.mLoopListView.CurSnapNearestItemIndex + 1);
			}
			// Runs once per second; oldTime starts at 0, so the first tick comes right away. The
			// cooldown is treated as milliseconds and reduced by 1000 per tick. The countdown
			// shows in whole seconds, and "0/getGiftNum" appears once it reaches zero.
			if (Time.unscaledTime - this.oldTime >= 1f)
			{
				this.oldTime = Time.unscaledTime;
				if (this.serverData.epicBoxCdTime > 0L)
				{
					this.serverData.epicBoxCdTime -= 1000L;
					this.Slider_Box.value = 0f;
					this.Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int)(this.serverData.epicBoxCdTime / 1000L));
					if (this.serverData.epicBoxCdTime <= 0L)
					{
						this.Text_BoxProgressNums.text = string.Format("{0}/{1}", 0, this.confSummonGroups.getGiftNum);
					}
				}
			}
		}

		/// <summary>
		/// Recording the drag time delays auto-advance. The pointer x is saved for OnEndDrag.
		/// </summary>
		private void OnBeginDrag()
		{
			this.DragTime = Time.unscaledTime;
			this.startPosX = UnityUtil.GetInputPos().x;
		}

		private void OnDraging()
		{
		}

		/// <summary>
		/// Picks the snap target after a drag. A horizontal speed below 60 settles on the nearest
		/// item. Otherwise the nearest item's corner position in the viewport and the drag
		/// direction decide between staying and moving one item either way.
		/// </summary>
		private void OnEndDrag()
		{
			this.startPosX -= UnityUtil.GetInputPos().x;
			float x = this.mLoopListView.ScrollRect.velocity.x;
			int curSnapNearestItemIndex = this.mLoopListView.CurSnapNearestItemIndex;
			LoopListViewItem2 shownItemByItemIndex = this.mLoopListView.GetShownItemByItemIndex(curSnapNearestItemIndex);
			// When the nearest item is not among those shown, pending snap data is cleared instead
			// of choosing a target.
			if (shownItemByItemIndex == null)
			{
				this.mLoopListView.ClearSnapData();
				return;
			}
			if (Mathf.Abs(x) < 60f)
			{
				this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
				return;
			}
			Vector3 itemCornerPosInViewPort = this.mLoopListView.GetItemCornerPosInViewPort(shownItemByItemIndex);
			// A right-shifted item with a rightward fling goes to the previous item, and with a
			// leftward fling it stays.
			if (itemCornerPosInViewPort.x > 0f)
			{
				if (x > 0f)
				{
					this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
					return;
				}
				this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
				return;
			}
			else
			{
				// A left-shifted item stays on a rightward fling and goes to the next item on a
				// leftward one. At exactly zero the fling direction alone picks previous or next.
				if (itemCornerPosInViewPort.x < 0f)
				{
					if (x > 0f)
					{
						this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
						return;
					}
					this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
					return;
				}
				else
				{
					if (x > 0f)
					{
						this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
						return;
					}
					this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
					return;
				}
			}
		}

		/// <summary>
		/// Removes the three guide anchors added in OnOpen, clears loaded resources and stops
		/// listening for auto-run changes.
		/// </summary>
		protected override void OnClose()
		{
			base.OnClose();
			Singleton<GuideManager>.Instance.Remove(120004);
			Singleton<GuideManager>.Instance.Remove(160004);
			Singleton<GuideManager>.Instance.Remove(1051004);
			base.OnCloseClearRes();
			NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", new NotificationManager.MsgCallback(this.OnAutoRun));
		}

		/// <summary>
		/// The virtual page count is large enough for the carousel to behave as endless; OnOpen
		/// starts in the middle.
		/// </summary>
		private int mPageCount = 10000000;

		public LoopListView2 mLoopListView;

		private GameButton GameButton_Close;

		private GameButton GameButton_Details;

		private Text Text_GemNum;

		private TextMeshProUGUI text_Title;

		private ConfSummonGroups confSummonGroups;

		private int HeroId;

		private bool isInit;

		private float DragTime;

		private TextMeshProUGUI SummonDescText;

		private GameButton HeroInfoBtn;

		private TextMeshProUGUI ListDescTxt;

		private TextMeshProUGUI AtkTxt;

		private TextMeshProUGUI DefTxt;

		private TextMeshProUGUI HpTxt;

		private TextMeshProUGUI NameTxt;

		private TextMeshProUGUI MaxDescTxt;

		private List<GameObject> StarList = new List<GameObject>();

		private GameButton OneBtn;

		private GameButton TenBtn;

		private GameButton Ten3Btn;

		private Image Image_Gem;

		private TextMeshProUGUI OneCostTxt;

		private TextMeshProUGUI TenCostTxt;

		private TextMeshProUGUI Ten3CostTxt;

		private TextMeshProUGUI OneCostDescTxt;

		private TextMeshProUGUI TenCostDescTxt;

		private TextMeshProUGUI Ten3CostDescTxt;

		private Image TokenImage;

		private TextMeshProUGUI CostTokenNum;

		private Image TokenImage2;

		private TextMeshProUGUI CostTokenNum2;

		private Image HeroRelutionImg;

		private GameObject Rect_Hero_Att2;

		private TroopPropertyRect Rect_TroopProperty;

		/// <summary>
		/// Server state for the open summon entry; LateUpdate lowers its epicBoxCdTime in place
		/// each second.
		/// </summary>
		private msg.DSummonInfo serverData;

		private Image Image_Mainbg;

		private Slider Slider_Box;

		private Image BoxIconImage;

		private TextMeshProUGUI Text_BoxProgressNums;

		private TextMeshProUGUI Text_BoxNum;

		private TextMeshProUGUI DropBoxDesc;

		private GameButton DropTipBtn;

		private GameButton Rect_BoxBtn;

		private GameObject box_effect_reward_light;

		private GameButton Rect_Gem;

		private GameButton GemBtn;

		private Image Image_FamilyIcon;

		private GameObject Family_Rect;

		/// <summary>
		/// Ascending summon-count thresholds from SUMMON_TOKEN_NUMDIV, each costing 100 tokens per
		/// summon.
		/// </summary>
		private List<int> TokenSummonList = new List<int>();

		private Image TokenImage2_600;

		private TextMeshProUGUI CostTokenNum2_600;

		private Toggle Toggle_Token;

		private SummonFeatureHeroGroup _featureHeroGroup;

		/// <summary>
		/// The token summon count RefreshBtn last computed; OnOneBtn sends it with type 2.
		/// </summary>
		private int CanSummonCount;

		private bool IsCanFreeSummon;

		private bool IsShowTokenToggle;

		/// <summary>
		/// Starts true and is changed only by the auto-run notification.
		/// </summary>
		private bool canAutoRun = true;

		/// <summary>
		/// Full boxes ready to open, computed in OnOpen and counted down locally by OnClickBox.
		/// </summary>
		private int boxNum;

		private int oldIndex;

		/// <summary>
		/// Set while hero info is open and cleared by the close-summon-check notification; while
		/// true, auto-advance is skipped.
		/// </summary>
		private bool IsStopAutoRun;

		private bool clickHeroInfo;

		private bool clickDropTip;

		private bool clickFunctionDescription;

		public string IconObjectDictionaryName;

		private int herosn;

		/// <summary>
		/// Unscaled time of the last once-per-second cooldown tick in LateUpdate.
		/// </summary>
		private float oldTime;

		private float startPosX;
	}
}
