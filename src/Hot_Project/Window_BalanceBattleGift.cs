/*
 * Shows up to three special balance gift packs as tabs, with the title, stock, rewards, price and
 * countdown of the selected pack. On open it loads the gift list of that type and picks a pack:
 * the remembered page if it is still valid, otherwise one found by scanning from the end for
 * stock. It fills countdowns on the tabs past the loaded gifts from upcoming sell entries of the
 * same group, selects the tab given by the config priority, and refreshes the view. A tab click
 * goes through BalanceBattleGiftPage, which calls SelectPage and then UpdateGiftData. All refresh
 * methods read the shared fields m_DGiftInfo, m_ConfSell and m_ShopGemsItem, and OnClose removes
 * each subscription that OnOpen adds.
 */
using HotMsg;
using msg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
	/// <summary>
	/// Tabs are 1-based: currentPage 1 maps to m_DGiftInfos[0], and 0 means no page has been chosen
	/// yet.
	/// </summary>
	public class Window_BalanceBattleGift : UIWindow
	{
		public class BalanceBattleGift
		{
			public int id;
			public int accountType;
			public int account;
		}

		/// <summary>
		/// The number of loaded gifts, which is also the number of unlocked tabs.
		/// </summary>
		private int GiftCount
		{
			get
			{
				return m_DGiftInfos.Count;
			}
		}

		/// <summary>
		/// Built once in OnInit; entries 0..2 control pages 1..3.
		/// </summary>
		private List<BalanceBattleGiftPage> pageList;
		/// <summary>
		/// Not reset in OnOpen, so a reopen of this instance tries the previously chosen page
		/// first.
		/// </summary>
		private int currentPage = 0;

		TextMeshProUGUI Text_Time;
		TextMeshProUGUI Text_Title;
		TextMeshProUGUI Text_Stock;


		GameButton GameButton_Close;

		GameButton GameButton_Confirm;
		TextMeshProUGUI Text_Confirm;

		GameObject Reward_Group1;
		GameObject Reward_Group2;
		GameObject Reward_Group3;
		TextMeshProUGUI Text_Diamond1;
		TextMeshProUGUI Text_Diamond2;

		GameObject awardItemParent;
		GameObject awardItemPrefab;

		/// <summary>
		/// Public so each page can move the selection effect under its own tab.
		/// </summary>
		public Transform selectEffectTf;

		GameButton GameButton_VoucherBuy;
		TextMeshProUGUI Text_VoucherPrice;
		UILayoutResize mUILayoutResize4Voucher;

		ConfSell m_ConfSell;
		DGiftInfo m_DGiftInfo;
		ShopGemsItem m_ShopGemsItem;
		/// <summary>
		/// Remaining purchases, set in UpdateView; UpdateVoucherView reads it, so it must run after
		/// that assignment.
		/// </summary>
		int m_Instock;

		protected override void OnInit()
		{
			base.OnInit();

			Effect = new ScaleBackEffect();

			pageList = new List<BalanceBattleGiftPage>();
			// Tabs are found as Page1..Page3, and each is given its 1-based index.
			for (int i = 1; i <= 3; i++)
			{
				GameObject go = FindChild("Button_Group/Page" + i);
				var balanceBattleGiftPage = new BalanceBattleGiftPage(this, go, i);
				pageList.Add(balanceBattleGiftPage);
			}
			Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
			Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
			Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
			Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

			Reward_Group1 = FindChild("Rect_Reward/Group1");
			Reward_Group2 = FindChild("Rect_Reward/Group2");
			Reward_Group3 = FindChild("Rect_Reward/Group3");
			Text_Diamond1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group1/Diamond/Text");
			Text_Diamond2 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Group2/Diamond/Text");
			awardItemParent = FindChild("Rect_Reward/Group2/Items");
			// These start as the Group2 containers; SetAwardItems switches them to match each
			// drop.
			awardItemPrefab = FindChild("Rect_Reward/Group2/Item");

			selectEffectTf = FindChild("effect_S2ChallengeGift_2").transform;

			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			RunTimer.Instance.OnUpdate += OnUpdate;
			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);

			NotificationManager.Instance.Add("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
			// 数据处理

			m_DGiftInfos = GiftModel.Instance.GetGiftInfoList(GiftType.GIFT_TYPE_SPECIAL_BALANCE_1);

			// Clamps the remembered page to the list size; e.g. page 3 with only 2 gifts becomes
			// page 2, which is index 1.
			if (currentPage > 0)
			{
				currentPage = currentPage > GiftCount ? GiftCount : currentPage;
				int exsitIndex = currentPage - 1;
				if (exsitIndex >= 0 && GiftCount > exsitIndex)
				{
					m_DGiftInfo = m_DGiftInfos[exsitIndex];//记录当前页礼包信息
					m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);//记录当前页shopgems字段信息
					m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo.sn);
				}
			}

			// Walks from the last gift to the first. With no gift chosen yet, the last gift is
			// taken whatever its stock, and the walk stops at the first in-stock gift. E.g. stock
			// [sold out, ok, sold out] picks index 2, then index 1, then stops. If every gift is
			// sold out, the last one stays chosen.
			if (m_DGiftInfo == null || m_ConfSell == null || m_DGiftInfo.buyedAmount >= m_ConfSell.limitNum)
			{
				for (int i = m_DGiftInfos.Count - 1; i >= 0; i--)
				{
					DGiftInfo item = m_DGiftInfos[i];
					var tmpConfSell = ConfSell.Get(item.sn);
					if (m_DGiftInfo == null || item.buyedAmount < tmpConfSell.limitNum)
					{
						m_DGiftInfo = item;
						m_ConfSell = tmpConfSell;
						m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo.sn);
						if (item.buyedAmount < tmpConfSell.limitNum)
						{
							break;
						}
					}
				}
			}

			if (m_ConfSell != null)
			{
				willOpenSellSnList.Clear();
				// Collects the sns of upcoming gifts that are not yet in the model and whose
				// config has the same group and type. They are sorted ascending, so they fill the
				// empty tabs in sn order.
				List<int> snList = GiftModel.Instance.GetWillOpenSnList();//第几天开启
				if (snList != null)
				{
					foreach (int sn in snList)
					{
						if (GiftModel.Instance.GetGift(sn) == null)
						{
							var shopSellItem = ConfSell.Get(sn);// 从xls表中读配置
							if (shopSellItem != null &&
								m_ConfSell.group == shopSellItem.group &&
								shopSellItem.type == (int)GiftType.GIFT_TYPE_SPECIAL_BALANCE_1)
							{
								willOpenSellSnList.Add(sn);
							}
						}
					}
					willOpenSellSnList.Sort((a, b) => a.CompareTo(b));
				}
			}

			int willOpenSellSnIndex = 0;
			int willOpenSellSn = 0;

			// Only the tabs from GiftCount up to index 2 get a countdown. Once the upcoming list
			// runs out, sn 0 is passed instead, and SetPageText clears the label if the returned
			// time is not positive. E.g. 1 gift and 1 upcoming sn: tab 2 shows that sn's time and
			// tab 3 gets sn 0.
			for (int i = GiftCount; i < 3; i++)
			{
				willOpenSellSn = 0;
				if (willOpenSellSnList.Count > willOpenSellSnIndex)
				{
					willOpenSellSn = willOpenSellSnList[willOpenSellSnIndex];
				}
				var time = GiftModel.Instance.GetWillOpenGiftTime(willOpenSellSn);
				pageList[i].SetPageText(time);
				willOpenSellSnIndex++;
			}
			// With an empty gift list there is no config and no page is chosen. The priority field
			// is used directly as the 1-based page number.
			if (m_ConfSell != null)
			{
				SelectPage(m_ConfSell.priority);
			}

			// 刷新ui
			UpdateView();
		}

		protected override void OnClose()
		{
			base.OnClose();
			RunTimer.Instance.OnUpdate -= OnUpdate;
			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);

			NotificationManager.Instance.Remove("ApplicationCMD_MAIN_UI_GIFT_UPDATE", OnUpdateGift);
			// Drops queued Train_Reward messages and rechecks the queue for this window's id
			// before disposing.
			MessageQueueManager.Instance.RemoveMessage(MessageQueueType.Train_Reward);
			MessageQueueManager.Instance.CheckMessageQueue(Id);
			Dispose(null);
		}

		/// <summary>
		/// Does nothing when either the gift or its config is missing, so the previous contents
		/// stay on screen.
		/// </summary>
		private void UpdateView()
		{
			if (m_ConfSell != null && m_DGiftInfo != null)
			{
				Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
				// The top corners use nameColor1 and the bottom corners use nameColor2, giving a
				// vertical gradient.
				Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1),
					CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1), CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2),
					CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
				Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);

				// E.g. limit 3 and bought 1 give 2 left, so the stock shows and the button is
				// enabled. With 3 bought it is 0, so the stock hides and the label reads sold out.
				m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
				Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
				Text_Stock.gameObject.SetActive(m_Instock > 0);

				GameButton_Confirm.SetButtonEnable(m_Instock > 0);
				if (m_Instock > 0)
				{
					if (m_ShopGemsItem != null)
					{
						// Without a shop item the confirm label keeps its previous text.
						Text_Confirm.text = m_ShopGemsItem.uiPrice;
					}
				}
				else
				{
					Text_Confirm.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
				}
				UpdateVoucherView();
				SetAwardItems();
				SetEndTime();
			}
		}
		private void UpdateVoucherView()
		{
			// With the voucher switch off, only the regular buy button is shown.
			if (!ApplicationModel.Instance.ShopVoucherSwitch)
			{
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Confirm.gameObject.SetActive(true);
				GameButton_Confirm.SetButtonEnable(m_Instock > 0);
				return;
			}

			if (m_ShopGemsItem != null)
			{
				// The voucher button replaces the confirm button when the player can pay the
				// voucher price.
				if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
				{
					GameButton_Confirm.gameObject.SetActive(false);
					GameButton_VoucherBuy.gameObject.SetActive(true);
					GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
					Text_VoucherPrice.text = m_Instock > 0 ? m_ShopGemsItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
					mUILayoutResize4Voucher.ForceRebuildLayout();
				}
				else
				{
					GameButton_Confirm.gameObject.SetActive(true);
					GameButton_VoucherBuy.gameObject.SetActive(false);
					GameButton_Confirm.SetButtonEnable(m_Instock > 0);
				}
			}
			else
			{
				GameButton_Confirm.gameObject.SetActive(true);
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Confirm.SetButtonEnable(m_Instock > 0);
			}
		}
		

		void OnUpdate()
		{
			// The countdown is refreshed only on every 10th frame.
			if (Time.frameCount % 10 != 0)
				return;

			SetEndTime();
		}

		void SetAwardItems()
		{
			// Layout: diamonds and no items use Group1, diamonds with items use Group2, and no
			// diamonds uses Group3. Both diamond texts use the format from itemDesc[0].
			DDropInfo ddropInfo = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
			if (ddropInfo != null)
			{
				Text_Diamond1.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), ddropInfo.diamond);
				Text_Diamond2.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0]), ddropInfo.diamond);
				int itemCount = ddropInfo.bonus.Count;
				if (ddropInfo.diamond > 0)
				{
					awardItemParent = FindChild("Rect_Reward/Group2/Items");
					awardItemPrefab = FindChild("Rect_Reward/Group2/Item");

					Reward_Group1.SetActive(itemCount <= 0);
					Reward_Group2.SetActive(itemCount > 0);
					Reward_Group3.SetActive(false);
				}
				else
				{
					Reward_Group1.SetActive(false);
					Reward_Group2.SetActive(false);
					Reward_Group3.SetActive(true);
					awardItemParent = FindChild("Rect_Reward/Group3/Items");
					awardItemPrefab = FindChild("Rect_Reward/Group3/Item");
				}
				// Old items are cleared right away so a refresh does not stack new items on top of
				// them.
				UnityUtil.ClearChildrenImmediate(awardItemParent.transform);
				for (int i = 0; i < itemCount; i++)
				{
					DBonus dBonus = ddropInfo.bonus[i];
					// amountType is passed as the itemId argument and amount as the count.
					CreateAwardItem(dBonus.type, dBonus.amountType, dBonus.amount, 1f);
				}
			}
		}

		void CreateAwardItem(int type, int itemId, int itemNum, float scale)
		{
			var item = UGUIHelper.AddChild(awardItemParent, awardItemPrefab);
			var scrip = item.GetComponent<AwardItemScript1>();

			scrip.SetItemData(type, itemId, itemNum, scale);
		}


		void SetEndTime()
		{
			if (m_DGiftInfo != null)
			{
				// dispearTime is in milliseconds and the current timestamp in seconds. E.g.
				// 1,000,000,500 ms becomes 1,000,000 s; with the clock at 999,940 that leaves 60
				// s. Zero still displays; a negative value closes the window.
				int leftSeconds = (int)(m_DGiftInfo.dispearTime / 1000L) - PlayerInfoModel.Instance.CurrentTimestamp;
				if (leftSeconds >= 0)
				{
					Text_Time.text = TimeHelper.ToTimeText4(leftSeconds);
				}
				else
				{
					HideWindow();
				}
			}
			else
			{
				// With no gift chosen there is nothing to count down, so the window closes.
				HideWindow();
			}
		}

		private void HideWindow()//关闭礼包界面，上传数据
		{
			if (m_ConfSell != null)
			{
				// Reports a show event for this sn before hiding the window by its numeric id.
				DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1, 0, 0);
			}
			WindowManager.HideWindow(6902);
		}

		void OnCloseClick()
		{
			HideWindow();
		}

		void OnConfirmClick()
		{
			// 点击购买礼包
			BuyCollection(m_ShopGemsItem, m_ConfSell);
		}

		private void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
		{
			if (shopGemsItem != null)
			{
				// In the editor a GM command with the sn is also sent before the normal order
				// request.
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
					var gmCmd = new CSGmCmd();
					gmCmd.operateType = (int)GMOperateType.GmCmdOpt_Other;
					gmCmd.@params.Add(shopGemsItem.sn.ToString());
					HotNet.Send(gmCmd);
				}
				ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);
				DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);//购买礼包，上传数据
				if (confSell != null)
				{
					DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);//购买数+1
				}
			}
		}

		void OnClickVoucherPay()
		{
			// 点击购买礼包
			if (m_ShopGemsItem != null)
			{
				// Opens the voucher payment window and passes this window's Id as the one to
				// return to.
				WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, new Window_VoucherPayScript.Param()
				{
					ShopGemsItem = m_ShopGemsItem,
					NotEnoughTip = null,
					BackWindowType = Id
				}, null, -1, AlignType.Center);
			}
		}

		/// <summary>
		/// Re-renders from the current fields; the gift list is not reloaded here.
		/// </summary>
		void OnUpdateGift()
		{
			UpdateView();
		}

		/// <summary>
		/// Pages above GiftCount are rejected, so locked tabs can't be selected; every tab is
		/// restyled before it returns true.
		/// </summary>
		public bool SelectPage(int index)//选择页索引
		{
			if (index > GiftCount)
			{
				return false;
			}

			currentPage = index;
			foreach (var page in pageList)
			{
				page.SelectPage(currentPage, GiftCount);
			}
			return true;
		}

		public void UpdateGiftData()//更新礼包数据
		{
			// Only reached after SelectPage accepted the page; it loads that page's gift, config
			// and shop item, then refreshes.
			currentPage = currentPage > GiftCount ? GiftCount : currentPage;
			int exsitIndex = currentPage - 1;
			m_DGiftInfo = m_DGiftInfos[exsitIndex];//记录当前页礼包信息
			m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);//记录当前页shopgems字段信息
			m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_DGiftInfo.sn);
			UpdateView();
		}

		List<DGiftInfo> m_DGiftInfos = new List<DGiftInfo>();
		List<int> willOpenSellSnList = new List<int>();
	}

	/// <summary>
	/// One tab; its Background button click is registered once, in the constructor.
	/// </summary>
	public class BalanceBattleGiftPage
	{
		Window_BalanceBattleGift window;
		GameObject pageGo;
		Image pageBg;
		Transform frontTf;
		TextMeshProUGUI text;
		int pageIndex;

		public BalanceBattleGiftPage(Window_BalanceBattleGift window, GameObject pageGo, int pageIndex)
		{
			this.window = window;
			this.pageGo = pageGo;
			this.pageIndex = pageIndex;

			pageBg = pageGo.FindChildComponent<Image>("Background");
			frontTf = pageGo.FindChild("Background/Image").transform;
			text = pageGo.FindChildComponent<TextMeshProUGUI>("Label");
			pageGo.FindChildComponent<GameButton>("Background").onEnableClick.AddListener(OnClickButton);
		}

		public void SetPageText(long openTime)
		{
			if (openTime > 0)
			{
				// openTime is in milliseconds and is turned into seconds remaining against the
				// current timestamp.
				int remainTime = (int)(openTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
				text.text = TimeHelper.ToTimeText10(remainTime);
			}
			else
			{
				text.text = string.Empty;
			}
		}
		void OnClickButton()
		{
			if (window.SelectPage(pageIndex))
			{
				window.UpdateGiftData();
			}
		}

		public void SelectPage(int selectPage, int activetePage)//选择页label显示
		{
			// Pages past the gift count are locked: they show the countdown label and frame 198.
			// Unlocked pages show the front image and frame 197.
			text.gameObject.SetActive(pageIndex > activetePage);
			frontTf.gameObject.SetActive(pageIndex <= activetePage);
			string bgName = pageIndex > activetePage ? "Ui_Sell_frame_198" : "Ui_Sell_frame_197";
			pageBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(AssetType.IconType_LevelBG, bgName);
			// The selected tab gets scale 1.0 and height 133, the others 0.8 and 120. E.g. 2 gifts
			// with page 1 selected: page 1 is large, page 2 small, and page 3 locked.
			float scale = selectPage == pageIndex ? 1.0f : 0.8f;
			frontTf.localScale = Vector3.one * scale;
			Vector2 size = pageBg.rectTransform.sizeDelta;
			size.y = selectPage == pageIndex ? 133 : 120;
			pageBg.rectTransform.sizeDelta = size;

			if (selectPage == pageIndex)
			{
				// The single shared effect is moved under the selected tab and centred there.
				window.selectEffectTf.transform.SetParent(pageGo.transform);
				window.selectEffectTf.transform.localPosition = Vector3.zero;
			}
		}
	}
}
