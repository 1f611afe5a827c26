/*
 * Shows the GIFT_VALHOLL offer: title, discount, stock, one reward line, price and a countdown,
 * with buttons to buy directly, buy with vouchers or close. OnInit caches child widgets. OnData
 * loads the gift, its ConfSell row and its shop item into fields. OnOpen subscribes and draws, and
 * OnClose unsubscribes. UpdateView, the throttled per-frame countdown and the gift-update
 * notification all read those cached fields, and the notification reloads them first. The window
 * hides itself when the gift is missing or its end time has passed.
 */
namespace Hot_Project
{
	using System.Collections.Generic;
	using msg;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Events;
	using TMPro;

	public class Window_ValhollGift1 : UIWindow
	{
		GameButton GameButton_Close;
		private Image Image_Bg;
		TextMeshProUGUI Text_Time;
		TextMeshProUGUI Text_Title;
		GameObject Rect_Reward;
		Image Image_Item1;
		TextMeshProUGUI Text_Item1;
		GameObject Rect_Item2;
		TextMeshProUGUI Text_HotValue;
		TextMeshProUGUI Text_Stock;
		GameButton GameButton_Confirm;
		TextMeshProUGUI Text_Confirm;
		GameButton GameButton_VoucherBuy;
		TextMeshProUGUI Text_VoucherPrice;
		UILayoutResize mUILayoutResize4Voucher;

		/// <summary>
		/// OpenData fills these three fields and every drawing and buying method reads them. They
		/// keep their previous values when GetGift returns null.
		/// </summary>
		ConfSell m_ConfSell;
		DGiftInfo m_DGiftInfo;
		ShopGemsItem m_ShopGemsItem;
		/// <summary>
		/// Remaining purchases, recomputed in UpdateView; it gates whichever buy button is visible.
		/// </summary>
		int m_Instock;

		protected override void OnInit()
		{
			base.OnInit();
			base.Effect = new ScaleBackEffect();
			Init();
			InitData();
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
			UpdateView();
		}

		/// <summary>
		/// Unsubscribing here pairs with AddListener in OnOpen; without it the RunTimer and
		/// NotificationManager singletons would keep calling this closed window.
		/// </summary>
		protected override void OnClose()
		{
			base.OnClose();
			RemoveListener();
			MessageQueueManager.Instance.CheckMessageQueue(Id);
			Dispose();
		}

		/// <summary>
		/// Paths are relative to the window root and must match the prefab hierarchy.
		/// </summary>
		void Init()
		{
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			Image_Bg = FindChildComponent<Image>("Image1");
			Text_Time = FindChildComponent<TextMeshProUGUI>("Time/Item/Text");
			Text_Title = FindChildComponent<TextMeshProUGUI>("Title");
			Rect_Reward = FindChild("Rect_Reward");
			Image_Item1 = FindChildComponent<Image>("Rect_Reward/Item1/Image");
			Text_Item1 = FindChildComponent<TextMeshProUGUI>("Rect_Reward/Item1/Text");
			Rect_Item2 = FindChild("Rect_Reward/Item2");
			Text_HotValue = FindChildComponent<TextMeshProUGUI>("Hot/Text");
			Text_Stock = FindChildComponent<TextMeshProUGUI>("StockText");
			GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
			Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
		}

		void InitData()
		{

		}

		void AddListener()
		{
			RunTimer.Instance.OnUpdate += OnUpdate;

			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
			NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
		}

		void RemoveListener()
		{
			RunTimer.Instance.OnUpdate -= OnUpdate;

			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
			GameButton_VoucherBuy.onEnableClick.RemoveListener(OnClickVoucherPay);
			NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_MAIN_UI_GIFT_UPDATE, OnUpdateGift);
		}

		/// <summary>
		/// Looks up the gift first, then its ConfSell row by the gift's sn, then the shop item by
		/// the ConfSell sn, so the three fields describe the same offer.
		/// </summary>
		void OpenData()
		{
			m_DGiftInfo = GiftModel.Instance.GetGift(GiftType.GIFT_VALHOLL);
			if (m_DGiftInfo != null)
			{
				m_ConfSell = ConfSell.Get(m_DGiftInfo.sn);
				m_ShopGemsItem = ShopModel.Instance.GetShopGemsItem(m_ConfSell.sn);
			}

			UpdateData();
		}

		void UpdateData()
		{

		}

		/// <summary>
		/// Nothing is drawn while m_ConfSell is null, and SetEndTime is not reached from here in
		/// that case; hiding an empty window then falls to OnUpdate.
		/// </summary>
		void UpdateView()
		{
			if (m_ConfSell != null)
			{
				Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfSell.name);
				Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor1)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2)
					, CommonUtil.GetColorFromHtml(m_ConfSell.nameColor2));
				Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_ConfSell.nameColor3);
				Text_HotValue.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfSell.discountDesc), m_ConfSell.discount);
				if (m_DGiftInfo != null)
				{
					// Example: limitNum 3 and buyedAmount 1 leave 2 and an enabled button.
					// buyedAmount 3 leaves 0, which disables buying.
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
		/// Shows the voucher button only when the voucher switch is on, a shop item exists and
		/// PlayerModel accepts its voucher price. Every other case shows the normal confirm button.
		/// The visible button is enabled only while m_Instock is above zero.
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
					// When sold out, the voucher button shows the sold-out text instead of a
					// price, and the layout is rebuilt after the text change.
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
			// RunTimer raises this every frame, but the countdown refreshes only on frames
			// divisible by 10: frame 20 updates and frame 21 returns.
			if (Time.frameCount % 10 != 0)
				return;

			SetEndTime();
		}

		void SetAwardItems()
		{
			// Hidden first so the reward block stays hidden when the gift has no drop data.
			Rect_Reward.SetActive(false);

			var dForm = GiftModel.Instance.GetGiftDrop(m_ConfSell.sn);
			if (dForm != null)
			{
				Text_Item1.text = string.Format(
					LanguageManager.Instance.GetLanguageText(m_ConfSell.itemDesc[0])
					, dForm.diamond);

				var nCount = dForm.bonus.Count;
				if (nCount > 0)
				{
					// Only the first bonus is shown, in the fixed Item2 slot; any further bonuses
					// are not displayed.
					var bonus = dForm.bonus[0];
					CreateAwardItem(bonus.type, bonus.amountType, bonus.amount, 1.0f);
				}

				Rect_Reward.SetActive(true);
			}
		}

		/// <summary>
		/// Reuses the single AwardItemScript1 on Rect_Item2 instead of creating objects.
		/// </summary>
		void CreateAwardItem(int type, int itemId, int itemNum, float scale)
		{
			var script = Rect_Item2.GetComponent<AwardItemScript1>();
			script.SetItemData(type, itemId, itemNum, scale);
		}

		void SetEndTime()
		{
			if (m_DGiftInfo != null)
			{
				// dispearTime is divided by 1000 before CurrentTimestamp is subtracted: 90000
				// gives 90, and a timestamp of 30 leaves 60 to display. At exactly 0 the text
				// still shows, and below 0 the window hides.
				var nEndTime = (int)(m_DGiftInfo.dispearTime / 1000);
				var nCount = nEndTime - PlayerInfoModel.Instance.CurrentTimestamp;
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
		/// Records a show-collection event for the offer, then hides this window by its own Id.
		/// </summary>
		void HideWindow()
		{
			if (m_ConfSell != null)
			{
				DataCollectionManager.Instance.SpecialSellShowCollection(m_ConfSell.sn, 0, 0, 1);
			}
			WindowManager.HideWindow(Id);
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
		/// Requests a recharge order for the shop item and records buy and show-collection events.
		/// On debug Android builds and in the Windows editor it first sends a GM gift-buy command
		/// carrying the item sn. Nothing happens when the shop item is null.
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

				DataCollectionManager.Instance.SpecialSellBuyCollection(shopGemsItem.sn);
				if (confSell != null)
				{
					DataCollectionManager.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1);
				}
			}
		}

		/// <summary>
		/// Opens the voucher payment window with this shop item, passing this window's Id as the
		/// window to return to.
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

		/// <summary>
		/// Reloads the gift data before redrawing, so stock and end time reflect the updated gift.
		/// </summary>
		void OnUpdateGift()
		{
			OpenData();
			UpdateView();
		}
	}
}
