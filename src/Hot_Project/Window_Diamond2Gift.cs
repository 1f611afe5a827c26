/*
 * Shows a time-limited diamond gift offer and lets the player buy it with the normal recharge flow
 * or with vouchers. OnData casts the window Data to Param, looks up the ConfSell row for giftId
 * and fills the static art and texts from it. OnOpen then reads the live gift state from GiftModel
 * to compute remaining stock, starts the countdown, picks which buy button to show and hooks
 * OnUpdate into RunTimer. Hide removes that hook again, and OnClose logs a close event, checks the
 * message queue for this window and disposes it.
 */
using System;
using HotMsg;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
	public class Window_Diamond2Gift : UIWindow
	{
		/// <summary>
		/// Passed in as the window Data; giftId is the key for both the ConfSell row and the
		/// GiftModel gift and drop lookups.
		/// </summary>
		public struct Param
		{
			public int giftId;
		}

		Param mParam;
		GameButton GameButton_Close, GameButton_Buy;
		Image mKuangBg, mBg, mDiamond;
		TextMeshProUGUI mDiamondText,
			mTitle, mPercent, mCd, mStock, mPrice;
		GameButton GameButton_VoucherBuy;
		TextMeshProUGUI Text_VoucherPrice;
		UILayoutResize mUILayoutResize4Voucher;

		protected ConfSell confSell;
		protected DGiftInfo giftInfo;

		/// <summary>
		/// Remaining purchases (limitNum minus buyedAmount), set in OnOpen; it stays at its
		/// previous value, 0 on first open, when GiftModel has no gift, so the buy buttons end up
		/// disabled.
		/// </summary>
		int m_Instock;

		/// <summary>
		/// Widgets must be found before the listeners are attached, because the three buttons come
		/// from InitUIWidget.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			Effect = new ScaleBackEffect();
			InitUIWidget();
			GameButton_Close.onEnableClick.AddListener(CloseUI);
			GameButton_Buy.onEnableClick.AddListener(PayEvent);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
		}

		protected override void OnData()
		{
			base.OnData();
			// Unboxing throws if Data is null or not a Param; OnOpen relies on mParam and confSell
			// set here.
			mParam = (Param) Data;
			confSell = ConfSell.Get(mParam.giftId);
			if (confSell != null)
			{
				UpdateUIWidget(confSell);
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			giftInfo = Singleton<GiftModel>.Instance.GetGift(mParam.giftId);
			if (giftInfo != null)
			{
				// Example: limitNum 3 and buyedAmount 1 give 2 in stock; with buyedAmount 3 the
				// stock is 0 and the buy button is disabled.
				m_Instock = confSell.limitNum - giftInfo.buyedAmount;
				mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
			}
			// Runs once right away so the countdown shows before the first timer tick; it can
			// close the window at once if the gift is gone or expired.
			UpdateTxt();
			SetPriceText();
			UpdateVoucherView();
			DDropInfo drop = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
			if (drop != null && confSell != null && mDiamondText)
			{
				mDiamondText.text = String.Format(LanguageManager.Instance.GetLanguageText(confSell.itemDesc[0]), drop.diamond);
			}
			// Paired with the removal in Hide; without that removal the timer would keep calling
			// OnUpdate after the window is hidden.
			RunTimer.Instance.OnUpdate += OnUpdate;
		}

		private void InitUIWidget()
		{
			mStock = FindChildComponent<TextMeshProUGUI>("stock_text");
			mBg = FindChildComponent<Image>("bg2");
			mKuangBg = FindChildComponent<Image>("BgKuangImage");
			mCd = FindChildComponent<TextMeshProUGUI>("time_bg/time_cd");
			GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			mTitle = FindChildComponent<TextMeshProUGUI>("title");
			mDiamond = FindChildComponent<Image>("diamond/image");
			mDiamondText = FindChildComponent<TextMeshProUGUI>("diamond/text");
			mPercent = FindChildComponent<TextMeshProUGUI>("hot_sale/Text");
			mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
		}

		private void UpdateUIWidget(ConfSell sell)
		{
			mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SellBg, sell.bgImage);
			mPercent.text = LanguageManager.Instance.GetLanguageText(sell.discountDesc, sell.discount);
			mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.DiamondSellKuang, sell.bgImageFrame);
			if (mDiamond)
			{
				mDiamond.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Diamond, sell.itemImage[0]);
			}
			mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
			// TMP's VertexGradient takes top-left, top-right, bottom-left, bottom-right, so
			// nameColor1 colours the top of the title and nameColor2 the bottom.
			mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1),
				CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
			mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
			mStock.color = UIColor.red2;
		}

		void OnUpdate()
		{
			// Refreshes only on every 30th frame, since the countdown only changes whole seconds.
			if (Time.frameCount % 30 != 0) return;
			UpdateTxt();
		}

		private void UpdateTxt()
		{
			if (giftInfo != null)
			{
				// dispearTime is scaled by 0.001 before it is compared with the player timestamp;
				// e.g. 5,000,000 and a timestamp of 4,900 give cd 100. A negative result closes
				// the window.
				int cd = (int) (giftInfo.dispearTime * .001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
				if (cd >= 0)
				{
					mCd.text = TimeHelper.ToTimeText4(cd);
				}
				else
				{
					CloseUI();
				}
			}
			else
			{
				CloseUI();
			}
		}
		
		/// <summary>
		/// Exactly one of the two buy buttons is left active. Either one is enabled only while
		/// stock is above zero.
		/// </summary>
		private void UpdateVoucherView()
		{
			if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
			{
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Buy.gameObject.SetActive(true);
				GameButton_Buy.SetButtonEnable(m_Instock > 0);
				return;
			}
			ShopGemsItem cacheItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (cacheItem != null)
			{
				if (PlayerModel.Instance.IsUseVoucherPay(cacheItem.voucherPrice))
				{
					GameButton_Buy.gameObject.SetActive(false);
					GameButton_VoucherBuy.gameObject.SetActive(true);
					GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
					// When sold out, the voucher button shows the sold-out text instead of a
					// price, and the layout is rebuilt so the button fits the new text width.
					Text_VoucherPrice.text = m_Instock > 0 ? cacheItem.voucherPrice : LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
					mUILayoutResize4Voucher.ForceRebuildLayout();
				}
				else
				{
					GameButton_Buy.gameObject.SetActive(true);
					GameButton_VoucherBuy.gameObject.SetActive(false);
					GameButton_Buy.SetButtonEnable(m_Instock > 0);
				}
			}
			else
			{
				GameButton_Buy.gameObject.SetActive(true);
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Buy.SetButtonEnable(m_Instock > 0);
			}
		}

		private void SetPriceText()
		{
			ShopGemsItem gemsItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (gemsItem != null)
			{
				mPrice.text = gemsItem.uiPrice;
			}
		}

		/// <summary>
		/// Only unsubscribes the countdown tick; closing itself goes through CloseUI and OnClose.
		/// </summary>
		public override void Hide()
		{
			RunTimer.Instance.OnUpdate -= OnUpdate;
		}

		void CloseUI()
		{
			WindowMemoryManager.HideWindow(Id);
		}
		
		/// <summary>
		/// Does nothing if ShopModel has no cached item for confSell.sn. In the Unity editor it
		/// also sends a CSGmCmd with operateType 25 and the item sn before the normal recharge
		/// order request, then logs the pay and buy events.
		/// </summary>
		void PayEvent()
		{
			ShopGemsItem cacheItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (cacheItem != null)
			{
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
					CSGmCmd cmd = new CSGmCmd();
					cmd.operateType = 25;
					cmd.@params.Add(cacheItem.sn.ToString());
					HotNet.Send(cmd, false);
				}
				Singleton<ShopNetManager>.Instance.RequestRechargeOrder(cacheItem.sn);
				Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, cacheItem.productId, "");
				Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(cacheItem.sn);
				Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
			}
		}
		
		/// <summary>
		/// Opens the voucher payment window and hands it this window's Id and Data as
		/// BackWindowType and WindowData.
		/// </summary>
		void OnClickVoucherPay()
		{
			ShopGemsItem cacheItem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (cacheItem != null)
			{
				Window_VoucherPayScript.Param param = new Window_VoucherPayScript.Param();
				param.ShopGemsItem = cacheItem;
				param.NotEnoughTip = null;
				param.BackWindowType = Id;
				param.WindowData = Data;
				WindowManager.ShowWindow(WindowID.WindowID_VoucherPay, param);
			}
		}
		
		protected override void OnClose()
		{
			base.OnClose();
			if (confSell != null)
			{
				// Logs the close event, but only when the OnData lookup found a ConfSell row.
				Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
			}
			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
			Dispose();
		}
	}
}
