/*
 * Shows the GIFT_NEWCOMMER offer: background color and frame sprite, title, discount, stock, a
 * scrollable reward list, price and countdown, with direct-buy, voucher and close buttons. OnInit
 * caches widgets. OnData loads the gift, its ConfSell row and its shop item. OnOpen subscribes to
 * the frame timer, buttons and gift-update notification, then draws. The notification calls
 * UpdateView directly, so it redraws from the fields OpenData last filled without fetching the
 * gift again. OnClose removes the same handlers OnOpen added.
 */
namespace Hot_Project
{
	using System.Collections.Generic;
	using msg;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;
	using TMPro;

	public class Window_TalentGift : UIWindow
	{
		GameButton GameButton_Close;
		private Image Image_Bg;
		private Image Image_Frame;
		TextMeshProUGUI Text_Time;
		TextMeshProUGUI Text_Title;
		TextMeshProUGUI Text_HotValue;
		TextMeshProUGUI Text_Stock;
		GameObject Rect_Item;
		GameObject Rect_Content;
		GameButton GameButton_Confirm;
		TextMeshProUGUI Text_Confirm;
		GameButton GameButton_VoucherBuy;
		TextMeshProUGUI Text_VoucherPrice;
		UILayoutResize mUILayoutResize4Voucher;

		ConfSell m_ConfSell;
		DGiftInfo m_DGiftInfo;
		ShopGemsItem m_ShopGemsItem;
		/// <summary>
		/// Remaining purchases, set in UpdateView; it enables or disables whichever buy button is
		/// visible.
		/// </summary>
		int m_Instock;

		protected override void OnInit()
		{
			base.OnInit();
			base.Effect = new ScaleBackEffect();
			Init();
		}

		protected override void OnData()
		{
			base.OnData();

			OpenData();
		}

		/// <summary>
		/// Each subscription here has a matching removal in OnClose; adding without removing would
		/// stack handlers across reopenings.
		/// </summary>
		protected override void OnOpen()
		{
			base.OnOpen();

			RunTimer.Instance.OnUpdate += OnUpdate;

			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, UpdateView);
			UpdateView();
		}

		protected override void OnClose()
		{
			base.OnClose();

			RunTimer.Instance.OnUpdate -= OnUpdate;

			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, UpdateView);
			MessageQueueManager.Instance.CheckMessageQueue(Id);

			Dispose();
		}

		void Init()
		{
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			Image_Bg = FindChildComponent<Image>("Image1");
			Image_Frame = FindChildComponent<Image>("Image7");
			Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
			Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
			Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
			Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
			// Rect_Item is a template that stays hidden and is cloned once per reward into
			// Rect_Content.
			Rect_Item = FindChild("Rect_Reward/Scroll View/Item");
			Rect_Content = FindChild("Rect_Reward/Scroll View/Viewport/Content");
			GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
			Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
		}

		/// <summary>
		/// Fills the three offer fields from the gift, then its ConfSell row, then the shop item.
		/// It does not draw anything.
		/// </summary>
		void OpenData()
		{
			m_DGiftInfo = GiftModel.Instance.GetGift(GiftType.GIFT_NEWCOMMER);
			if (m_DGiftInfo != null)
			{
				m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
				m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_ConfSell.sn);
			}
		}

		void OnUpdate()
		{
			// The countdown refreshes only on every tenth frame, for example frame 30 but not
			// frame 31.
			if (Time.frameCount % 10 != 0)
				return;

			SetEndTime();
		}

		void UpdateView()
		{
			if (m_ConfSell != null)
			{
				// Background color and frame sprite come from the ConfSell row.
				Image_Bg.color = CommonUtil.GetColorFromHtml(m_ConfSell.bgImageColor);
				Image_Frame.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.CurrencyIcon, m_ConfSell.bgImageFrame);

				Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
				Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
				Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
				Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
				if (m_DGiftInfo != null)
				{
					// Example: limitNum 5 and buyedAmount 5 leave 0, so the visible buy button is
					// disabled.
					m_Instock = m_ConfSell.limitNum - m_DGiftInfo.buyedAmount;
					Text_Stock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
				}

				if (m_ShopGemsItem != null)
				{
					Text_Confirm.text = m_ShopGemsItem.uiPrice;
				}
				UpdateVoucherView();
				SetAwardItems();
				SetEndTime();
			}
		}

		/// <summary>
		/// The voucher button appears only when the switch is on, a shop item exists and
		/// PlayerModel accepts its voucher price. Otherwise the confirm button is shown. Either
		/// way, the button is enabled only while stock is above zero.
		/// </summary>
		private void UpdateVoucherView()
		{
			if (!ApplicationModel.Instance.ShopVoucherSwitch)
			{
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Confirm.gameObject.SetActive(true);
				GameButton_Confirm.SetButtonEnable(m_Instock > 0);
				return;
			}

			if (m_ShopGemsItem != null)
			{
				if (PlayerModel.Instance.IsUseVoucherPay(m_ShopGemsItem.voucherPrice))
				{
					GameButton_Confirm.gameObject.SetActive(false);
					GameButton_VoucherBuy.gameObject.SetActive(true);
					GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
					// Sold-out text replaces the voucher price at zero stock, and the layout is
					// rebuilt after the text change.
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

		/// <summary>
		/// Rebuilds the reward list from scratch: the template is hidden, the content is hidden and
		/// emptied, items are added, and then the content is shown. The content is shown again even
		/// when the drop is null, which leaves an empty list.
		/// </summary>
		void SetAwardItems()
		{
			Rect_Item.SetActive(false);
			Rect_Content.SetActive(false);
			UnityUtil.ClearChildren(Rect_Content.transform);
			
			DDropInfo dForm = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
			if (dForm != null)
			{
				// Currency amounts come first, each added only when positive, with type 1 and the
				// ids 1, 2, 3, 4 and 101 in that order. Every bonus entry follows in list order.
				// Example: diamond 100, food 0 and one bonus give two items.
				float scale = 1.4f;
				if (dForm.diamond > 0)
				{
					CreateAwardItem(1, 1, dForm.diamond, scale);
				}
				if (dForm.food > 0)
				{
					CreateAwardItem(1, 2, dForm.food, scale);
				}
				if (dForm.iron > 0)
				{
					CreateAwardItem(1, 3, dForm.iron, scale);
				}
				if (dForm.farmer > 0)
				{
					CreateAwardItem(1, 4, dForm.farmer, scale);
				}
				if (dForm.exp > 0)
				{
					CreateAwardItem(1, 101, dForm.exp, scale);
				}

				DBonus dBonus;
				int nCount = dForm.bonus.Count;
				for (int i = 0; i < nCount; i++)
				{
					dBonus = dForm.bonus[i];
					CreateAwardItem(dBonus.type, dBonus.amountType, dBonus.amount, scale);
				}
			}
			Rect_Content.SetActive(true);
		}

		/// <summary>
		/// Clones the Rect_Item template under Rect_Content and fills the clone's AwardItemScript1.
		/// </summary>
		void CreateAwardItem(int type, int itemId, int itemNum, float scale)
		{
			GameObject obj = UGUIHelper.AddChild(Rect_Content, Rect_Item);
			AwardItemScript1 script = obj.GetComponent<AwardItemScript1>();
			script.SetItemData(type, itemId, itemNum, scale);
		}

		void SetEndTime()
		{
			if (m_DGiftInfo != null)
			{
				// Example: dispearTime 120000 gives 120. A CurrentTimestamp of 100 leaves 20 to
				// show, and 121 leaves -1, which hides the window.
				int nEndTime = (int)(m_DGiftInfo.dispearTime / 1000);
				int nCount = nEndTime - PlayerInfoModel.Instance.CurrentTimestamp;
				if (nCount >= 0)
				{
					Text_Time.text = TimeHelper.ToTimeText4(nCount);
				}
				else
				{
					HideWindow();
				}
			}
			else
			{
				HideWindow();
			}
		}

		/// <summary>
		/// Records a show-collection event for the offer and hides the window by the fixed
		/// WindowID.Window_TalentGift instead of the instance Id.
		/// </summary>
		void HideWindow()
		{
			if (m_ConfSell != null)
			{
				DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
			}
			WindowManager.HideWindow(WindowID.Window_TalentGift);
		}

		void OnCloseClick()
		{
			HideWindow();
		}

		void OnConfirmClick()
		{
			BuyCollection(m_ShopGemsItem, m_ConfSell);
		}

		/// <summary>
		/// For a non-null shop item, it requests a recharge order and records pay-entry, buy and
		/// show-collection events. On debug Android builds and in the Windows editor it first sends
		/// a GM gift-buy command with the item sn.
		/// </summary>
		void BuyCollection(ShopGemsItem shopGemsItem, ConfSell confSell)
		{
			if (shopGemsItem != null)
			{
				if ((Application.platform == RuntimePlatform.Android && Debug.isDebugBuild) || Application.platform == RuntimePlatform.WindowsEditor)
				{
					HotMsg.CSGmCmd gm = new HotMsg.CSGmCmd();
					gm.operateType = (int)GMOperateType.GM_GIFT_BUY;
					gm.@params.Add(shopGemsItem.sn.ToString());
					HotNet.Send(gm);
				}

				ShopNetManager.Instance.RequestRechargeOrder(shopGemsItem.sn);

				DataCollectionManager.Instance.EnterPayDataCollection((int)PayUserType.PayUserHome_Special_Sell, shopGemsItem.productId, "");
				DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
				if (confSell != null)
				{
					DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
				}
			}
		}

		/// <summary>
		/// Opens the voucher payment window for this shop item, with this window's Id as the window
		/// to return to.
		/// </summary>
		void OnClickVoucherPay()
		{
			if (m_ShopGemsItem != null)
			{
				Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param();
				param.ShopGemsItem = m_ShopGemsItem;
				param.NotEnoughTip = null;
				param.BackWindowType = Id;
				WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
			}
		}
	}
}
