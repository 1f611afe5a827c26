/*
 * A popup that offers the next paid tier of a battle pass task and lists the rewards that buying
 * it would bring. OnData reads the task passed in as window Data. It then picks the sell package
 * and the shop entry from the task's payStatus. OnOpen wires the buttons and builds two merged
 * reward grids: rewards payable right away and rewards still locked behind score thresholds.
 * m_CurTaskData, m_CurTaskInfo, m_ConfSell and m_ShopGemsItem are shared state set in OpenData, so
 * OpenData must run before UpdateView and the click handlers. The purchase goes either through a
 * recharge order or through the voucher pay window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotMsg;

namespace Hot_Project
{
	public class Window_NewBattlePassPayGift : UIWindow
	{
		/// <summary>
		/// Payload the caller must pass as the window Data; OpenData casts Data to it directly.
		/// </summary>
		public struct Param
		{
			public DNewBattlepassInfo CurTaskData;
		}

		/// <summary>
		/// Merged reward totals, where both dictionaries share the same keys. The first maps an
		/// item key to its summed amount, and the second maps that key to the type passed on to the
		/// award item.
		/// </summary>
		public class RewardDorpData
		{
			public Dictionary<int, int> m_RewardNumToItemIdDic;
			public Dictionary<int, int> m_RewardNumToTypeDic;

			/// <summary>
			/// Both maps start empty so MergeRewardDropInfo can add to them without null checks.
			/// </summary>
			public RewardDorpData()
			{
				m_RewardNumToItemIdDic = new Dictionary<int, int>();
				m_RewardNumToTypeDic = new Dictionary<int, int>();
			}

		}

		/// <summary>
		/// Component lookup happens once here; the lookups are reused every time the window
		/// reopens.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			Effect = new ScaleBackEffect();
			Init();
		}

		protected override void OnData()
		{
			base.OnData();
			OpenData();
		}

		/// <summary>
		/// Listeners are added on every open and removed in OnClose, so each open and close pair
		/// leaves each button with no extra handler.
		/// </summary>
		protected override void OnOpen()
		{
			base.OnOpen();
			AddListener();
			UpdateView();
		}

		/// <summary>
		/// Listeners are removed before the message queue is checked and before Dispose runs.
		/// </summary>
		protected override void OnClose()
		{
			base.OnClose();
			RemoveListener();
			MessageQueueManager.Instance.CheckMessageQueue(Id);
			Dispose();
		}

		#region Private Method
		private GameButton GameButton_Close;
		private GameButton GameButton_Help;
		private TextMeshProUGUI Text_Title1;
		private TextMeshProUGUI Text_Title2;
		private Image Image_Bg1;
		private Image Image_Bg2;
		private Image Image_PayIcon;
		private Image Image_BgFrame;
		private Image Image_Effect1;
		private Image Image_Effect2;
		private TextMeshProUGUI Text_CurRewardTitle;
		private TextMeshProUGUI Text_UnLockRewardTitle;
		private Image Image_CurRewardBg;
		private Image Image_UnLockRewardBg;
		private TextMeshProUGUI Text_Tips;
		private GameObject Rect_CurRewardItem;
		private GameObject Rect_CurRewardContent;
		private GameObject Rect_UnLockRewardItem;
		private GameObject Rect_UnLockRewardContent;
		private GameButton GameButton_Confirm;
		private TextMeshProUGUI Text_Confirm;
		private GameButton GameButton_VoucherBuy;
		private TextMeshProUGUI Text_VoucherPrice;
		private UILayoutResize mUILayoutResize4Voucher;
		/// <summary>
		/// Sell package for the tier being offered, chosen by payStatus in OpenData; UpdateView
		/// draws nothing while it is null.
		/// </summary>
		private ConfSell m_ConfSell;
		/// <summary>
		/// Shop entry for m_ConfSell; it gives the price texts and is the item sent by both buy
		/// paths.
		/// </summary>
		private ShopGemsItem m_ShopGemsItem;
		private Param m_Param;
		private DNewBattlepassInfo m_CurTaskData = null;
		/// <summary>
		/// Quest config for the task; its data1 thresholds index the parallel freeReward,
		/// paid1Reward and paid2Reward arrays.
		/// </summary>
		private ConfBattlepassNewQuest m_CurTaskInfo = null;

		/// <summary>
		/// The paths are relative to the window root. The Rect_Effect images are stored as the
		/// Effect fields, separate from the top-level Image_Bg1 and Image_Bg2.
		/// </summary>
		private void Init()
		{
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			GameButton_Help = FindChildComponent<GameButton>("GameButton_Help");
			Text_Title1 = FindChildComponent<TextMeshProUGUI>("Text_Title1");
			Text_Title2 = FindChildComponent<TextMeshProUGUI>("Text_Title2");
			Image_Bg1 = FindChildComponent<Image>("Image_Bg1");
			Image_Bg2 = FindChildComponent<Image>("Image_Bg2");
			Image_PayIcon = FindChildComponent<Image>("Image_PayIcon");
			Image_BgFrame = FindChildComponent<Image>("Image_BgFrame");
			Image_Effect1 = FindChildComponent<Image>("Rect_Effect/Image_Bg1");
			Image_Effect2 = FindChildComponent<Image>("Rect_Effect/Image_Bg2");
			Text_CurRewardTitle = FindChildComponent<TextMeshProUGUI>("Rect_CurReward/Text_Title");
			Text_UnLockRewardTitle = FindChildComponent<TextMeshProUGUI>("Rect_UnLockReward/Text_Title");
			Image_CurRewardBg = FindChildComponent<Image>("Rect_CurReward/Image_Bg");
			Image_UnLockRewardBg = FindChildComponent<Image>("Rect_UnLockReward/Image_Bg");
			Text_Tips = FindChildComponent<TextMeshProUGUI>("Rect_UnLockReward/Items/Text_Tips");
			Rect_CurRewardItem = FindChild("Rect_CurReward/Items/Scroll View/Item");
			Rect_CurRewardContent = FindChild("Rect_CurReward/Items/Scroll View/Viewport/Content");
			Rect_UnLockRewardItem = FindChild("Rect_UnLockReward/Items/Scroll View/Item");
			Rect_UnLockRewardContent = FindChild("Rect_UnLockReward/Items/Scroll View/Viewport/Content");
			GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
			Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
		}

		private void AddListener()
		{
			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Help.onEnableClick.AddListener(OnHelpClick);
			GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
		}

		private void RemoveListener()
		{
			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
			GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
		}

		/// <summary>
		/// Data must be a Param, or the cast throws.
		/// </summary>
		private void OpenData()
		{
			m_Param = (Param)Data;
			m_CurTaskData = m_Param.CurTaskData;
			if (m_CurTaskData != null)
			{
				m_CurTaskInfo = ConfBattlepassNewQuest.Get(m_CurTaskData.taskSn);
			}
			if (m_CurTaskData != null)
			{
				// payStatus + 1 is the tier being offered. For example, payStatus 0 offers tier 1
				// (paid1Package) and payStatus 1 offers tier 2 (paid2Package).
				if ((m_CurTaskData.payStatus + 1) == 1)
				{
					m_ConfSell = ConfSell.Get(m_CurTaskInfo.paid1Package);
				}
				else if ((m_CurTaskData.payStatus + 1) == 2)
				{
					m_ConfSell = ConfSell.Get(m_CurTaskInfo.paid2Package);
				}
				// The shop entry is looked up by the chosen package's sn, so both prices come from
				// the same package.
				m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_ConfSell.sn);
			}
		}

		/// <summary>
		/// Styles the popup for the tier on offer, fills the price, and rebuilds both reward grids.
		/// </summary>
		private void UpdateView()
		{
			if (m_ConfSell != null)
			{
				if (m_CurTaskData != null)
				{
					// Tier 1 and tier 2 use the same text keys for the two reward section titles,
					// but differ in title text, gradients, sprites, effect colours and section
					// backgrounds.
					if ((m_CurTaskData.payStatus + 1) == 1)
					{
						Text_Title1.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_title1");
						Text_Title2.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc1");
						Text_Title1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml("#fff7e5"), CommonUtil.GetColorFromHtml("#fff7e5"), CommonUtil.GetColorFromHtml("#fbda68"), CommonUtil.GetColorFromHtml("#fbda68"));
						Text_Title1.outlineColor = CommonUtil.GetColorFromHtml("#d81d1d");
						Image_Bg1.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_027");
						// Each loaded sprite registers its icon type with m_needUnload right after
						// loading.
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_Bg2.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_012");
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_PayIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_044");
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_BgFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.Window, "Ui_summon_frame_045");
						m_needUnload.AddUnloadSprite(IconType.Window);
						Image_Effect1.color = new Color32(255, 68, 68, 255);
						Image_Effect2.color = new Color32(205, 34, 34, 125);
						Text_CurRewardTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc3");
						Text_CurRewardTitle.color = CommonUtil.GetColorFromHtml("#f2aac1");
						Text_UnLockRewardTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc4");
						Text_UnLockRewardTitle.color = CommonUtil.GetColorFromHtml("#fff1a5");
						Image_CurRewardBg.color = CommonUtil.GetColorFromHtml("#7D2029");
						Image_UnLockRewardBg.color = CommonUtil.GetColorFromHtml("#62151D");
					}
					else if ((m_CurTaskData.payStatus + 1) == 2)
					{
						Text_Title1.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_title2");
						Text_Title2.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc2");
						Text_Title1.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml("#00f0ff"), CommonUtil.GetColorFromHtml("#00f0ff"), CommonUtil.GetColorFromHtml("#f884ff"), CommonUtil.GetColorFromHtml("#f884ff"));
						Text_Title1.outlineColor = CommonUtil.GetColorFromHtml("#6a0e85");
						Image_Bg1.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_040");
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_Bg2.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_common_frame_180");
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_PayIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_045");
						m_needUnload.AddUnloadSprite(IconType.Activity);
						Image_BgFrame.sprite = ReplaceAssetManager.LoadSprite(IconType.Window, "Ui_summon_frame_047");
						m_needUnload.AddUnloadSprite(IconType.Window);
						Image_Effect1.color = new Color32(255, 113, 243, 255);
						Image_Effect2.color = new Color32(177, 47, 179, 125);
						Text_CurRewardTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc3");
						Text_CurRewardTitle.color = CommonUtil.GetColorFromHtml("#f2aac1");
						Text_UnLockRewardTitle.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc4");
						Text_UnLockRewardTitle.color = CommonUtil.GetColorFromHtml("#fff1a5");
						Image_CurRewardBg.color = CommonUtil.GetColorFromHtml("#3A2173");
						Image_UnLockRewardBg.color = CommonUtil.GetColorFromHtml("#3A2173");
					}
					// Without a shop entry, the confirm text keeps whatever it showed before.
					if (m_ShopGemsItem != null)
					{
						Text_Confirm.text = m_ShopGemsItem.uiPrice;
					}

					// The immediate grid merges the package's own dropId with every drop already
					// earned under the reached thresholds.
					List<int> dropList = new List<int>();
					dropList.Add(m_ConfSell.dropId);
					dropList.AddRange(GetDropIdList(1));
					RewardDorpData rewardData = MergeRewardDropInfo(dropList);
					SetAwardItems(1, rewardData);

					List<int> dropIdList = GetDropIdList(2);
					// The tip text appears only when no locked rewards remain.
					if (dropIdList.Count > 0)
					{
						Text_Tips.gameObject.SetActive(false);
					}
					else
					{
						Text_Tips.gameObject.SetActive(true);
						Text_Tips.text = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_desc5");
					}
					RewardDorpData rewardData2 = MergeRewardDropInfo(dropIdList);
					// The voucher check runs before the locked grid is built; it only switches
					// which buy button is shown.
					UpdateVoucherView();
					SetAwardItems(2, rewardData2);
				}
			}
		}

		/// <summary>
		/// Shows exactly one of the two buy buttons. The voucher button appears only when the
		/// voucher switch is on, a shop entry exists and PlayerModel accepts the voucher price;
		/// every other case falls back to the confirm button.
		/// </summary>
		private void UpdateVoucherView()
		{
			if (!ApplicationModel.Instance.ShopVoucherSwitch)
			{
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Confirm.gameObject.SetActive(true);
				return;
			}
			if (m_ShopGemsItem != null)
			{
				if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
				{
					GameButton_Confirm.gameObject.SetActive(false);
					GameButton_VoucherBuy.gameObject.SetActive(true);
					Text_VoucherPrice.text = m_ShopGemsItem.voucherPrice;
					// The layout is rebuilt after the price text changes so the button fits the
					// new text length.
					mUILayoutResize4Voucher.ForceRebuildLayout();
				}
				else
				{
					GameButton_Confirm.gameObject.SetActive(true);
					GameButton_VoucherBuy.gameObject.SetActive(false);
				}
			}
			else
			{
				GameButton_Confirm.gameObject.SetActive(true);
				GameButton_VoucherBuy.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// GetType 1 collects drops for thresholds already reached, and GetType 2 collects drops
		/// for thresholds not yet reached. Any other value, or a payStatus of 2 or more, returns an
		/// empty list.
		/// </summary>
		private List<int> GetDropIdList(int GetType)
		{
			List<int> dropIdList = new List<int>();
			if (GetType == 1)
			{
				if (m_CurTaskData.payStatus < 1)
				{
					// Example: data1 is {100,200,300}, score is 250, payStatus is 0 and freeReward
					// holds {0}. The result is paid1Reward[0], freeReward[1], paid1Reward[1].
					// Index 0 drops its free reward because 0 is already listed.
					for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
					{
						if (m_CurTaskData.score >= m_CurTaskInfo.data1[i])
						{
							if (!m_CurTaskData.freeReward.Contains(i))
							{
								dropIdList.Add(m_CurTaskInfo.freeReward[i]);
							}
							dropIdList.Add(m_CurTaskInfo.paid1Reward[i]);
						}
					}
				}
				else if (m_CurTaskData.payStatus < 2)
				{
					for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
					{
						if (m_CurTaskData.score >= m_CurTaskInfo.data1[i])
						{
							if (!m_CurTaskData.freeReward.Contains(i))
							{
								dropIdList.Add(m_CurTaskInfo.freeReward[i]);
							}
							if (!m_CurTaskData.reward1.Contains(i))
							{
								dropIdList.Add(m_CurTaskInfo.paid1Reward[i]);
							}
							dropIdList.Add(m_CurTaskInfo.paid2Reward[i]);
						}
					}
				}
			}
			else if (GetType == 2)
			{
				// Locked thresholds get every tier reward up to the offered tier, free reward
				// included, with no check against the task's recorded lists.
				if (m_CurTaskData.payStatus < 1)
				{
					for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
					{
						if (m_CurTaskData.score < m_CurTaskInfo.data1[i])
						{
							dropIdList.Add(m_CurTaskInfo.freeReward[i]);
							dropIdList.Add(m_CurTaskInfo.paid1Reward[i]);
						}
					}
				}
				else if (m_CurTaskData.payStatus < 2)
				{
					for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
					{
						if (m_CurTaskData.score < m_CurTaskInfo.data1[i])
						{
							dropIdList.Add(m_CurTaskInfo.freeReward[i]);
							dropIdList.Add(m_CurTaskInfo.paid1Reward[i]);
							dropIdList.Add(m_CurTaskInfo.paid2Reward[i]);
						}
					}
				}
			}
			return dropIdList;
		}

		/// <summary>
		/// Sums all drops into one amount per key. Diamond, food, iron, farmer and exp use the
		/// fixed keys 1, 2, 3, 4 and 101, each with type 1. Bonus entries use their amountType as
		/// key and keep their bonus type. Drop ids with no local info are skipped.
		/// </summary>
		private RewardDorpData MergeRewardDropInfo(List<int> dropIdList)
		{
			RewardDorpData rewardData = new RewardDorpData();
			for (int i = 0; i < dropIdList.Count; i++)
			{
				msg.DDropInfo dropInfo = HotGiftModel.GetDropInfoFromLocal(dropIdList[i]);
				if (dropInfo != null)
				{
					if (dropInfo.diamond > 0)
					{
						// Example: two drops of 100 and 50 diamonds give key 1 the value 150. The
						// type map is written only on the first insert, so a later bonus whose
						// amountType is also 1 adds to that sum and keeps type 1.
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(1))
						{
							rewardData.m_RewardNumToItemIdDic[1] += dropInfo.diamond;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(1, dropInfo.diamond);
							rewardData.m_RewardNumToTypeDic.Add(1, 1);
						}
					}
					if (dropInfo.food > 0)
					{
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(2))
						{
							rewardData.m_RewardNumToItemIdDic[2] += dropInfo.food;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(2, dropInfo.food);
							rewardData.m_RewardNumToTypeDic.Add(2, 1);
						}
					}
					if (dropInfo.iron > 0)
					{
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(3))
						{
							rewardData.m_RewardNumToItemIdDic[3] += dropInfo.iron;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(3, dropInfo.iron);
							rewardData.m_RewardNumToTypeDic.Add(3, 1);
						}
					}
					if (dropInfo.farmer > 0)
					{
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(4))
						{
							rewardData.m_RewardNumToItemIdDic[4] += dropInfo.farmer;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(4, dropInfo.farmer);
							rewardData.m_RewardNumToTypeDic.Add(4, 1);
						}
					}
					if (dropInfo.exp > 0)
					{
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(101))
						{
							rewardData.m_RewardNumToItemIdDic[101] += dropInfo.exp;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(101, dropInfo.exp);
							rewardData.m_RewardNumToTypeDic.Add(101, 1);
						}
					}
					for (int j = 0; j < dropInfo.bonus.Count; j++)
					{
						msg.DBonus bonus = dropInfo.bonus[j];
						if (rewardData.m_RewardNumToItemIdDic.ContainsKey(bonus.amountType))
						{
							rewardData.m_RewardNumToItemIdDic[bonus.amountType] += bonus.amount;
						}
						else
						{
							rewardData.m_RewardNumToItemIdDic.Add(bonus.amountType, bonus.amount);
							rewardData.m_RewardNumToTypeDic.Add(bonus.amountType, bonus.type);
						}
					}
				}
			}
			return rewardData;
		}

		/// <summary>
		/// ShowType 1 fills the immediate grid and ShowType 2 fills the locked grid; any other
		/// value does nothing. Every item is drawn at scale 1.2.
		/// </summary>
		private void SetAwardItems(int ShowType, RewardDorpData dropInfo)
		{
			float scale = 1.2f;
			switch (ShowType)
			{
				case 1:
					// The template item stays hidden, and the content is hidden while it is
					// cleared and refilled, then shown again.
					Rect_CurRewardItem.SetActive(false);
					Rect_CurRewardContent.SetActive(false);
					UnityUtil.ClearChildren(Rect_CurRewardContent.transform, null);
					// One award item is created per merged key. The order follows the dictionary's
					// enumeration, and the type lookup relies on both maps having the same keys.
					foreach (KeyValuePair<int, int> rewardNumPair in dropInfo.m_RewardNumToItemIdDic)
					{
						CreateAwardItem(dropInfo.m_RewardNumToTypeDic[rewardNumPair.Key], rewardNumPair.Key, rewardNumPair.Value, scale, ShowType);
					}
					Rect_CurRewardContent.SetActive(true);
					break;
				case 2:
					Rect_UnLockRewardItem.SetActive(false);
					Rect_UnLockRewardContent.SetActive(false);
					UnityUtil.ClearChildren(Rect_UnLockRewardContent.transform, null);
					foreach (KeyValuePair<int, int> rewardNumPair in dropInfo.m_RewardNumToItemIdDic)
					{
						CreateAwardItem(dropInfo.m_RewardNumToTypeDic[rewardNumPair.Key], rewardNumPair.Key, rewardNumPair.Value, scale, ShowType);
					}
					Rect_UnLockRewardContent.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Adds a child from the template item under the matching grid and passes the type, key and
		/// amount to its AwardItemScript1.
		/// </summary>
		private void CreateAwardItem(int type, int itemId, int itemNum, float scale, int showType)
		{
			switch (showType)
			{
				case 1:
					GameObject popItem1 = UGUIHelper.AddChild(Rect_CurRewardContent, Rect_CurRewardItem, true);
					AwardItemScript1 itemScript1 = popItem1.GetComponent<AwardItemScript1>();
					itemScript1.SetItemData(type, itemId, itemNum, scale, 1, false, -1);
					break;
				case 2:
					GameObject popItem2 = UGUIHelper.AddChild(Rect_UnLockRewardContent, Rect_UnLockRewardItem, true);
					AwardItemScript1 itemScript2 = popItem2.GetComponent<AwardItemScript1>();
					itemScript2.SetItemData(type, itemId, itemNum, scale, 1, false, -1);
					break;
			}
		}

		/// <summary>
		/// Reports a close for the shown package before hiding. The close report sets a different
		/// flag slot than the purchase report in BuyCollection.
		/// </summary>
		private void HideWindow()
		{
			if (m_ConfSell != null)
			{
				DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
			}
			WindowManager.HideWindow(HotWindowType.Window_NewBattlePassPayGift);
		}

		private void OnCloseClick()
		{
			HideWindow();
		}

		private void OnHelpClick()
		{
			string title = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_exp_title");
			string content = LanguageManager.Instance.GetLanguageText("new_battlepass_buy_popup_exp");
			TipManager.Instance.ShowCommonTip(title, content, new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 1.5f), 0.5f, false);
		}

		private void OnConfirmClick()
		{
			BuyCollection(m_ShopGemsItem, m_ConfSell);
		}

		/// <summary>
		/// Does nothing without a shop entry. Otherwise it requests a recharge order for the
		/// entry's sn and records the buy, plus a show record with the purchase flag when a package
		/// is known.
		/// </summary>
		private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
		{
			if (shopGemsItem != null)
			{
				// Only in the Windows or macOS editor, a GM command carrying the item sn is also
				// sent before the normal recharge request.
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
					CSGmCmd cSGmCmd = new CSGmCmd
					{
						operateType = Convert.ToInt32("25")
					};
					cSGmCmd.@params.Add(shopGemsItem.sn.ToString());
					HotNet.Send(cSGmCmd, false);
				}
				ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
				//商品点击量收集
				DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
				if (confSell != null)
				{
					DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
				}
			}
		}

		/// <summary>
		/// Opens the voucher pay window with this window's Id and original Data, so that window
		/// gets the same payload this one was opened with.
		/// </summary>
		private void OnClickVoucherPay()
		{
			if (m_ShopGemsItem != null)
			{
				WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
				{
					ShopGemsItem = m_ShopGemsItem,
					NotEnoughTip = null,
					BackWindowType = Id,
					WindowData = Data,
				}, null, -1, (AlignType)9);
			}
		}
		#endregion
	}
}
