/*
 * Drives the main screen's lower-right column of entry buttons: a fixed set of gift buttons keyed
 * by gift type, plus Facebook, chapter-mission and balance-race buttons. The constructor binds
 * every child object once. Show subscribes to notifications and does a first refresh, and Hide
 * removes the same subscriptions, so the two must be called in pairs. UpdateGift rebuilds which
 * gift buttons are visible from the gift model. OnUpdate refreshes their countdown texts every 30
 * frames. Both passes share typeList to skip gift keys they have already handled in the current
 * pass.
 */
namespace Hot_Project
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using msg;
	using TMPro;

	public class MainUI_RightLowerButtonList
	{



		private GameObject mGameObject;

		private GameButton GameButton_FaceBook;

		private GridLayoutGroup layoutGroup;

		private TransformAnchor anchor;

		GameButton _chapterMissionBtn;
		TextMeshProUGUI _chapterMissionText;
		RedDot _chapterMissionRedDot;

		//平衡赛btn
		GameButton _BalanceBtn;
		TextMeshProUGUI _BalanceText;
		RedDot _BalanceRedDot;

		private Transform mRootTransform;

		private bool IsExistGiftAsset;

		/// <summary>
		/// Keys are either a sell type or, for special gift types, the composite key built in
		/// UpdateGift. Buttons created at run time are added here too, through the dictionary
		/// returned by MainUI_Utils.DynamicCreateGiftButton.
		/// </summary>
		private Dictionary<int, MainUI_GiftButton> giftButtonDict;

		/// <summary>
		/// The most distinct gift keys UpdateGift shows outside test mode. It is read once from
		/// config in the constructor.
		/// </summary>
		private int nButtonCountLimit;

		/// <summary>
		/// Keys already handled in the current pass. UpdateGift and UpdateGiftText both clear and
		/// refill it, so after a timer tick it holds only gifts with less than a day left.
		/// </summary>
		private List<int> typeList = new List<int>();

		public MainUI_RightLowerButtonList(GameObject gameObject, Transform rootTransform)
		{
			this.mGameObject = gameObject;
			this.mRootTransform = rootTransform;
			this.layoutGroup = mGameObject.GetComponent<GridLayoutGroup>();
			GameButton_FaceBook = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Rect_FaceBook/GameButton_FaceBook");
			GameButton_FaceBook.onEnableClick.AddListener(onHandleClickFaceBook);

			giftButtonDict = new Dictionary<int, MainUI_GiftButton>();

			// Each fixed child object is registered under its gift type. A later assignment with
			// the same key would replace an earlier one.
			int type = FunctionConst.GIFT_TRAIN_EQUIP;
			var gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewbieGift"), type);
			this.giftButtonDict[type] = gift;

			type = (int)FunctionConst.GIFT_FIRST_PAY;
			gift = new MainUI_GiftButton( GameObjectUtil.FindChild(mGameObject, "Rect_FirstPay"), type);
			this.giftButtonDict[type] = gift;

			type = (int)FunctionConst.GIFT_WEEK_PACK;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_FantasticOpening"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_VIP;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_VipGift"), type);
			this.giftButtonDict[type] = gift;

			
			type = FunctionConst.GIFT_DIAMOND_1;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_Diamond1Gift"), type);
			this.giftButtonDict[type] = gift;
			type = FunctionConst.GIFT_DIAMOND_2;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_Diamond2Gift"), type);
			this.giftButtonDict[type] = gift;
			type = FunctionConst.GIFT_DIAMOND_3;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_Diamond3Gift"), type);
			this.giftButtonDict[type] = gift;
			type = FunctionConst.GIFT_DIAMOND_4;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_Diamond4Gift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_SALE_RANDOM_CARD;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ScouringCouponGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_ASCENSION;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_HeroAscendedGift"), type);
			this.giftButtonDict[type] = gift;

			type = (int)FunctionConst.GIFT_POWER_PACK;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_GiftPacks"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_TRAIN_EXP;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_HeroTrainGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_FORCE_CARD_EXP;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_HeroGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_TALENT;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_TalentGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_GEM;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ElementGift"), type);
			this.giftButtonDict[type] = gift;

			type = (int)FunctionConst.GIFT_MONTH_CARD;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_MonthlyGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_DUPLEX;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_DuplexGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_VALHALL_1;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ValhollGift1"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_VALHALL_2;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ValhollGift2"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_RESOURCE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ResourcesGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_RESOURCE_FOOD;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ResourcesFoodGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_RESOURCE_IRON;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ResourcesIronGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_RESOURCE_ORE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ResourcesOreGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_MILITARY_PRECEPTS;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_MilitaryExpGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_ARTIFACT;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ArtifactGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_PUB_CARD_POINT;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_PubGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_ORACLE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_MythologyGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_EXCHANGE_ARTIFACT;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_TokenGift"), type);
			this.giftButtonDict[type] = gift;

			type = FunctionConst.GIFT_TRANS_CULTIVATION_4;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_HeroUltimateTrainGift"), type);
			this.giftButtonDict[type] = gift;

			type = (int)FunctionConst.GiftBlackFriday;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_BlackFridayGift"), type);
			this.giftButtonDict[type] = gift;

			//5s活动礼包
			type = 1211;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_S5ChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//4s活动礼包
			type = 1207;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_S4ChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//3s活动礼包
			type = FunctionConst.GIFT_S3_CHALLENGE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_S3ChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//2s活动礼包
			type = FunctionConst.GIFT_S2_CHALLENGE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_S2ChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//1s活动礼包
			type = FunctionConst.GIFT_CHALLENGE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_ChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//新月度赛礼包
			type = FunctionConst.GIFT_MONTHLY_RACE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewMonthlyRaceGift"), type);
			this.giftButtonDict[type] = gift;

			//酒馆活动礼包
			type = FunctionConst.GIFT_TAVERN_CHALLENGE;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_TavernChallengeGift"), type);
			this.giftButtonDict[type] = gift;

			//巴别塔回响礼包
			type = FunctionConst.GIFT_BABYLON_TOWER;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_BabylonTowerGift"), type);
			this.giftButtonDict[type] = gift;

			//新巴别塔活动
			type = FunctionConst.GIFT_NEW_BABYLON_TOWER;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_NewBabylonTowerGift"), type);
			this.giftButtonDict[type] = gift;

			
			type = FunctionConst.GIFT_MYSTERIOUS;
			gift = new MainUI_GiftButton(GameObjectUtil.FindChild(mGameObject, "Rect_MysteriousGift"), type);
			this.giftButtonDict[type] = gift;

			ConfConstants result;
			// If the config key is missing, the field keeps its default of 0. If the value is
			// present but not an integer, 3 is used.
			if (ConfConstants.GetConfig("RIGHT_GIFT_ENTER_NUM", out result))
			{
				if (!int.TryParse(result.value, out nButtonCountLimit))
					nButtonCountLimit = 3;
			}
			// The anchor gets this column's object and two reference rects, one in the upper-right
			// group and one in the lower-right group. It is re-laid out later in ResetLayout.
			this.anchor = new TransformAnchor(gameObject, mRootTransform,
				mRootTransform.Find("Rect_RightUpper/Anim/Rect_Summon").GetComponent<RectTransform>(),
				mRootTransform.Find("Rect_RightLower/Anim/Rect_Chat").GetComponent<RectTransform>());
			if (anchor != null)
			{
				string enterScale = ConfConstants.Get("RIGHT_GIFT_ENTER_SCALE").value;
				anchor.Init(enterScale);
			}
			_chapterMissionBtn = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Rect_ChapterMission/GameButton_ChapterMission");
			_chapterMissionText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Rect_ChapterMission/Text_ChapterMission");
			_chapterMissionRedDot = GameObjectUtil.FindChildComponent<RedDot>(mGameObject, "Rect_ChapterMission/RedDotItem");
			_chapterMissionBtn.onEnableClick.AddListener(OnClickChapterMission);

			//平衡赛活动入口btn初始化
			_BalanceBtn = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Rect_Balance/GameButton_Balance");
			// Unlike the other lookups, the red dot is found at the column's root, not under
			// Rect_Balance.
			_BalanceText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Rect_Balance/Text_Balance");
			_BalanceRedDot = GameObjectUtil.FindChildComponent<RedDot>(mGameObject, "BalanceRedDotItem");
			_BalanceBtn.onEnableClick.AddListener(OnClickBalance);
			// The balance red dot is registered only if the switch is on at construction time.
			// Hide removes it unconditionally.
			if (HotApplicationModel.Instance.BalanceSwitch)
			{
				_BalanceRedDot.SetData(HotRedDotType.BalanceIconMainUI);
				RedDotManager.Instance.AddPoint(HotRedDotType.BalanceIconMainUI, _BalanceRedDot);
			}
		}

		public void Show()
		{
			// Checked once per Show. When it is false, UpdateGift hides every gift button and adds
			// none.
			this.IsExistGiftAsset = CommonUtil.IsExistGiftAsset();

			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SDK_BIND_USER_SUCCESS, this.SetFaceBookShow);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, this.UpdateGift);

			// Each refresh runs once now for the current state, and the registrations below repeat
			// it on later events.
			RefreshChapterBtn();
			RedDotManager.Instance.AddPoint(HotRedDotType.ChapterMission, _chapterMissionRedDot);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_OnChapterMissionSync, RefreshChapterBtn);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, RefreshChapterBtn);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshChapterBtn);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshChapterBtn);

			// The red dot starts hidden here. RefreshBalanceBtn only updates its point state, and
			// only while the switch and the watchtower are both valid.
			_BalanceRedDot.gameObject.SetActive(false);
			RefreshBalanceBtn();
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, RefreshBalanceBtn);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshBalanceBtn);

			// SetFaceBookShow runs before UpdateGift so that UpdateGift's rule can still hide the
			// Facebook button when three or more gift keys are shown.
			SetFaceBookShow();
			this.UpdateGift();
		}

		/// <summary>
		/// Runs one frame late, at end of frame, so the layout has already taken the new active
		/// children. A count of 6 or more sends true with the move-right notification, and fewer
		/// sends false.
		/// </summary>
		private IEnumerator ResetLayout(float count)
		{
			yield return new WaitForEndOfFrame();
			this.anchor.Reset();
			NotificationManager.Instance.Notify(ApplicationCMD.ApplicationCMD_MAIN_UI_BUTTON_GROUP_MOVE_RIGHT, count >= 6);
		}

		public void Hide()
		{
			// Mirrors every registration made in Show, including both language-change
			// registrations of RefreshChapterBtn.
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SDK_BIND_USER_SUCCESS, this.SetFaceBookShow);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, this.UpdateGift);
			
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_OnChapterMissionSync, RefreshChapterBtn);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, RefreshChapterBtn);
			RedDotManager.Instance.RemovePoint(HotRedDotType.ChapterMission, _chapterMissionRedDot);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshChapterBtn);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshChapterBtn);

			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SERVER_SWITCH_UPDATE, RefreshBalanceBtn);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_SETTING_LANGUAGE_CHANGE, RefreshBalanceBtn);
			RedDotManager.Instance.RemovePoint(HotRedDotType.BalanceIconMainUI, _BalanceRedDot);
		}

		private void SetFaceBookShow()
		{
			// Visible only while no Facebook name is set and no forced guide is running. It is
			// hidden regardless once facebookReward is set.
			this.GameButton_FaceBook.transform.parent.gameObject.SetActive(string.IsNullOrEmpty(PlayerModel.Instance.FBName) && !GuideManager.Instance.IsForceGuide);
			if (PlayerModel.Instance.facebookReward)
			{
				GameButton_FaceBook.transform.parent.gameObject.SetActive(false);
			}

			// Re-runs horizontal layout so the grid accounts for the parent being toggled.
			this.layoutGroup.SetLayoutHorizontal();
		}

		private void onHandleClickFaceBook()
		{
			if (string.IsNullOrEmpty(PlayerModel.Instance.FBName))
			{
				WindowManager.ShowWindow(HotWindowType.Window_FaceBook, null);
			}
		}

		private void UpdateGift()
		{

			// Starts at 1 when the balance button is visible, and each gift button shown adds 1.
			// This lets the loop below stop once the balance button plus gifts reach 10.
			var isBalanceBtnOpen = _BalanceBtn.gameObject.activeInHierarchy ? 1 : 0;
			
			// Every button is hidden first. Only gifts that pass the checks below are turned back
			// on, so a gift that disappeared from the model stays hidden.
			foreach (var item in this.giftButtonDict.Values)
			{
				item.SetActive(false);
			}

			typeList.Clear();

			var dataList = GiftModel.Instance.GetRightGift();
			// Order matters because the count limit keeps only the first gifts: highest priority
			// first, with regression gifts moved to the end.
			ListUtil.Sort(dataList, GiftSort);

			//回归特供礼包放到最后
			RegressionGiftSort(dataList);
			int len = dataList.Count;

			if (IsExistGiftAsset)
			{
				// Stops when, outside test mode, typeList has reached nButtonCountLimit, or when
				// the counter reaches 10 in any mode. Test mode lifts only the first limit.
				for (int i = 0; i < len; i++)
				{
					// 展示达到最大后，只会刷新出现过的按钮倒计时
					if (!GameConfigManager.Instance.TestPattern && typeList.Count >= this.nButtonCountLimit || isBalanceBtnOpen >= 10)
						break;
					var data = dataList[i];
					// Multiplies dispearTime by 0.001 and subtracts the current timestamp. For
					// example, dispearTime 1,000,500,000 and timestamp 1,000,000 give 500.
					var time = (int)(data.dispearTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
					// Expiry is checked only when the disappear time was set. Without it, time may
					// be zero or negative and the gift is still shown.
					if (data.dispearTimeSpecified)
					{
						//礼包已过消失时间则不显示
						if (time <= 0)
						{
							continue;
						}
					}

					ConfSell sell;
					// Gifts whose sn has no sell config are skipped entirely.
					if (!ConfSell.GetConfig(data.sn, out sell))
						continue;
					int type = sell.type;
					// With this switch set to "1", the first-pay gift is never shown by this loop.
					if (Singleton<ApplicationModel>.Instance.GetSwitch("first_pay_gift_special_control") == "1")
					{
						if (type == FunctionConst.GIFT_FIRST_PAY)
						{
							continue;
						}
					}

					// Only the first gift, by sort order, of each type gets the button. Later
					// gifts of the same type are skipped.
					if (typeList.Contains(type))
						continue;

					//新手赛礼包和月度赛礼包
					if (HotGiftModel.SpecialGiftTypes.Contains(type))
					{
						// The one-step new gift is dropped while the regression gift flag is on.
						if (type == HotGiftType.OneStepNewGift && HotSingleton<HotApplicationModel>.Instance.RegressionGift)
							continue;
						// Special types share one sell type, so subtype and subtype2 are folded
						// into a separate key. For example, type 5, subtype 2 and subtype2 3 give
						// (5 + 2 + 10000) * 100 + 3 = 1000703.
						int newType = (type + sell.subtype + 10000) * 100 + sell.subtype2;
						if (typeList.Contains(newType))
							continue;

						// The key is recorded before the button lookup, so it counts toward the
						// limit even if no button ends up matching it.
						typeList.Add(newType);

						MainUI_GiftButton gift;
						if (this.giftButtonDict.TryGetValue(newType, out gift))
						{
							isBalanceBtnOpen++;
							gift.SetActive(true);
							gift.SetData(data, sell, time);
						}
						else
						{
							//未设置固定按钮的礼包类型动态按钮
							giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(this.giftButtonDict, (int)FunctionConst.GIFT_FIRST_PAY, mGameObject, "Rect_FirstPay", sell);
							// The returned dictionary replaces the field and the lookup is
							// retried. If there is still no entry for this key, nothing is shown
							// but the key stays in typeList.
							if (this.giftButtonDict.TryGetValue(newType, out gift))
							{
								isBalanceBtnOpen++;
								gift.SetActive(true);
								gift.SetData(data, sell, time);
							}
						}
					}
					else
					{
						typeList.Add(type);

						MainUI_GiftButton gift;
						if (this.giftButtonDict.TryGetValue(type, out gift))
						{
							isBalanceBtnOpen++;
							gift.SetActive(true);
							//已首充时首充礼包时间给0
							if (type == (int)FunctionConst.GIFT_FIRST_PAY && GiftModel.Instance.alreadyFirstPay)
							{
								// Once the first purchase is done, the first-pay button gets 0
								// instead of the remaining time.
								gift.SetData(data, sell, 0);
							}
							else
							{
								gift.SetData(data, sell, time);
							}

						}
						else
						{
							//未设置固定按钮的礼包类型动态按钮
							giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(this.giftButtonDict, (int)FunctionConst.GIFT_FIRST_PAY, mGameObject, "Rect_FirstPay", sell);
							if (this.giftButtonDict.TryGetValue(type, out gift))
							{
								isBalanceBtnOpen++;
								gift.SetActive(true);
								if (type == (int)FunctionConst.GIFT_FIRST_PAY && GiftModel.Instance.alreadyFirstPay)
								{
									gift.SetData(data, sell, 0);
								}
								else
								{
									gift.SetData(data, sell, time);
								}
							}
						}
					}
				}
				// A second pass for the first-pay gift after the first purchase. It has no count
				// or expiry check, so that button can appear even when the first pass stopped at
				// the limit or skipped it.
				for (int i = 0; i < len; i++)
				{
					var data = dataList[i];
					ConfSell sell;
					if (!ConfSell.GetConfig(data.sn, out sell))
						continue;
					int type = sell.type;
					//已首充时仍显示首充礼包，时间给0
					if (type == (int)FunctionConst.GIFT_FIRST_PAY && GiftModel.Instance.alreadyFirstPay)
					{
						if (Singleton<ApplicationModel>.Instance.GetSwitch("first_pay_gift_special_control") == "1")
						{
							if (type == FunctionConst.GIFT_FIRST_PAY)
							{
								continue;
							}						
						}

						// Skipped if the first pass already showed this type.
						if (typeList.Contains(type))
							continue;

						typeList.Add(type);

						MainUI_GiftButton gift;
						if (this.giftButtonDict.TryGetValue(type, out gift))
						{
							isBalanceBtnOpen++;
							gift.SetActive(true);
							gift.SetData(data, sell, 0);
						}
						else
						{
							//未设置固定按钮的礼包类型动态按钮
							giftButtonDict = MainUI_Utils.DynamicCreateGiftButton(this.giftButtonDict, (int)FunctionConst.GIFT_FIRST_PAY, mGameObject, "Rect_FirstPay", sell);
							if (this.giftButtonDict.TryGetValue(type, out gift))
							{
								isBalanceBtnOpen++;
								gift.SetActive(true);
								gift.SetData(data, sell, 0);
							}
						}
					}
				}

			}

			// With three or more gift keys, the Facebook entry is hidden regardless of
			// SetFaceBookShow.
			if (typeList.Count >= 3)
			{
				GameButton_FaceBook.transform.parent.gameObject.SetActive(false);
			}

			//为解决Layout刷新不及时，设置Layout都在协程中1帧后设置
			CoroutineUtil.Inst.StartCoroutine(ResetLayout(typeList.Count));
		}

		/// <summary>
		/// 按照配置表里面的优先级做排序
		/// </summary>
		/// <param name="g1"></param>
		/// <param name="g2"></param>
		private int GiftSort(DGiftInfo g1, DGiftInfo g2)
		{
			// Higher priority sorts first: a gift with priority 5 comes before one with priority
			// 3. If either sell config is missing, the pair compares equal.
			var sell1 = ConfSell.Get(g1.sn);
			var sell2 = ConfSell.Get(g2.sn);
			if (sell1 != null && sell2 != null)
			{
				return sell2.priority.CompareTo(sell1.priority);
			}
			return 0;
		}

		/// <summary>
		/// 回归礼包排序
		/// 回归礼包放最后显示
		/// </summary>
		/// <param name="giftList"></param>
		private void RegressionGiftSort(List<DGiftInfo> giftList)
		{
			// Rebuilds the list in place as two groups, keeping each group's earlier relative
			// order. Null entries are dropped, and gifts with no sell config go with the normal
			// group.
			List<DGiftInfo> regressionPack = new List<DGiftInfo>();
			List<DGiftInfo> normalGiftPack = new List<DGiftInfo>();

			for (int i = 0; i < giftList.Count; i++)
			{
				var giftInfo = giftList[i];
				if (giftInfo != null)
				{
					var sell1 = ConfSell.Get(giftInfo.sn);
					if (sell1?.type == HotGiftType.RegressionGift)
					{
						regressionPack.Add(giftInfo);
					}
					else
					{
						normalGiftPack.Add(giftInfo);
					}
				}
			}

			//交换数据顺序
			giftList.Clear();
			giftList.AddRange(normalGiftPack);
			giftList.AddRange(regressionPack);
		}

		public void OnUpdate()
		{
			// Texts refresh only on frames that are a multiple of 30, not every frame.
			if (Time.frameCount % 30 != 0)
				return;
			UpdateGiftText();
		}

		private void UpdateGiftText()
		{
			typeList.Clear();
			var dataList = GiftModel.Instance.GetRightGift();
			for (int i = 0; i < dataList.Count; i++)
			{
				var data = dataList[i];
				int time = (int)(data.dispearTime * 0.001 - PlayerInfoModel.Instance.CurrentTimestamp);
				// Only gifts with more than 0 and less than one day left get their text updated.
				// Longer timers keep the text set by UpdateGift.
				if (time > 0 && time < DateUtils.SecondsPerDay)
				{
					ConfSell sell;
					if (ConfSell.GetConfig(data.sn, out sell))
					{
						int type = sell.type;
						if (HotGiftModel.SpecialGiftTypes.Contains(type))
						{
							// Same composite key as in UpdateGift, so texts reach the same
							// buttons.
							int newType = (type + sell.subtype + 10000) * 100 + sell.subtype2;
							if (typeList.Contains(newType))
								continue;

							typeList.Add(newType);

							MainUI_GiftButton gift;
							if (this.giftButtonDict.TryGetValue(newType, out gift))
							{
								gift.UpdateText(time);
							}
						}
						else
						{
							if (typeList.Contains(type))
								continue;

							typeList.Add(type);

							MainUI_GiftButton gift;
							if (this.giftButtonDict.TryGetValue(type, out gift))
							{
								//已首充时首充礼包时间给0
								if (type == (int)FunctionConst.GIFT_FIRST_PAY && GiftModel.Instance.alreadyFirstPay)
								{
									// Matches UpdateGift: after the first purchase, the first-pay
									// button keeps showing 0.
									gift.UpdateText(0);
								}
								else
								{
									gift.UpdateText(time);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 刷新章节任务按钮
		/// </summary>
		private void RefreshChapterBtn()
		{
			// The button is visible only when the switch is on, chapter info exists and its reward
			// is not yet claimed. The text then reads, for example, "<label> (2/5)" for 2 of 5
			// tasks done.
			if (Singleton<ApplicationModel>.Instance.ChapterMissionSwitch)
			{
				if (ChapterMissionModel.Instance.ChapterInfo == null || ChapterMissionModel.Instance.ChapterInfo.isAward)
				{
					_chapterMissionBtn.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					_chapterMissionBtn.transform.parent.gameObject.SetActive(true);
					int total = ChapterMissionModel.Instance.ChapterInfo.chapterTaskInfos.Count;
					int complete = ChapterMissionModel.Instance.CompleteMissionNum;
					string enterText = LanguageManager.Instance.GetLanguageText("chapter_enter_text");
					_chapterMissionText.text = string.Format("{0} ({1}/{2})", enterText, complete, total);
				}
			}
			else
			{
				_chapterMissionBtn.transform.parent.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 刷新平衡赛免费活动按钮
		/// </summary>
		private void RefreshBalanceBtn()
		{
			// The entry shows only for race statuses 1 to 4, and only while the switch is on, the
			// watchtower is valid and no forced guide is running.
			if (HotApplicationModel.Instance.BalanceSwitch && Singleton<WatchtowerModel>.Instance.WatchtowerValid && !GuideManager.Instance.IsForceGuide)
			{

				//平衡赛综合赛报名活动开启时,显示平衡赛活动按钮ICON
				if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus >= 1 && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus <= 4)
				{
					_BalanceBtn.transform.parent.gameObject.SetActive(true);
					_BalanceText.text = LanguageManager.Instance.GetLanguageText("raids_tab_balance_match");
				}
				else
				{
					_BalanceBtn.transform.parent.gameObject.SetActive(false);
				}
			}
			else
			{
				_BalanceBtn.transform.parent.gameObject.SetActive(false);
			}

			//平衡赛综合赛小红点检测
			//报名小红点,选人小红点,提交采集小红点(风之拨片)
			if (HotApplicationModel.Instance.BalanceSwitch && Singleton<WatchtowerModel>.Instance.WatchtowerValid)
			{
				//1 平衡赛第一个阶段(报名阶段)
				if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1 &&
					!HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
				{
					//平衡赛主界面icon报名响铃
					_BalanceRedDot.RefreshPoint(1);
					// The first matching status branch sets the point and returns. Statuses 1 and
					// 2 are distinguished by sign-up and, for status 2, by energy above 0.
					return;
				}
				//2 平衡赛第一个阶段(报名阶段)
				else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 1 &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp)
				{
					var defTeamData = Singleton<EditTeamNewModel>.Instance.GetDefTeamData(HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID);

					// 0 when a defense team exists for the ban team id and is full, otherwise 1.
					int showIconType = (defTeamData != null && defTeamData.TeamHeroIsFull()) ? 0 : 1;

					//平衡赛主界面icon选英雄响铃
					_BalanceRedDot.RefreshPoint(showIconType);
					return;
				}
				//3 平衡赛第二个阶段(PVE战斗阶段) && 已经报名 && 有风之拨片
				else if (HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.raceBalanceStatus == 2 &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp &&
					HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy > 0)
				{
					//平衡赛主界面icon提交采集物响铃
					_BalanceRedDot.RefreshPoint(2);
					return;
				}

				//无active红点
				_BalanceRedDot.RefreshPoint(0);
				// Reached when the switch and watchtower are valid but no branch matched. If
				// either is invalid, the point keeps its previous state.
				return;
			}
		}

		private void OnClickChapterMission()
		{
			WindowManager.ShowWindow(WindowID.WindowID_ChapterMissionList);
		}

		private void OnClickBalance()
		{
			var param = new Window_RaidsNewScript.Param();
			param.RaidsViewType = RaidsViewType.VIEW_BALANCE;
			// Opens the raids window already switched to the balance view.
			WindowManager.ShowWindow(WindowID.WindowID_Window_Raids, param);
		}

		/// <summary>
		/// Releases nothing. All subscriptions are removed only by Hide.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
