/*
 * Shows a time-limited diamond gift offer that also has a hero figure and up to three bonus reward
 * slots, and offers either a normal recharge purchase or a voucher purchase. OnData casts Data to
 * Param, loads the ConfSell row for giftId and sets up art, texts and the hero display from it.
 * OnOpen reads the gift state from GiftModel for stock, starts the countdown, chooses the buy
 * button, fills the rewards from the gift drop and hooks OnUpdate into RunTimer. Hide unhooks it,
 * and OnClose logs the close, checks the message queue for this window and disposes it.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DBonus = msg.DBonus;
using DDropInfo = msg.DDropInfo;
using DGiftInfo = msg.DGiftInfo;

namespace Hot_Project
{
	public class Window_Diamond3Gift : UIWindow
	{
		/// <summary>
		/// Window Data for this gift; giftId selects the ConfSell row, the GiftModel gift and its
		/// drop.
		/// </summary>
		public struct Param
		{
			public int giftId;
		}

		Param mParam;
		GameButton GameButton_Close, GameButton_Buy;
		Image mKuangBg, mBg, mDiamond;
		TextMeshProUGUI mDiamondText,
			mTitle, mPercent, mCd, mStock, mPrice, mRewardDesc;
		Transform HeroBodyPos;
		GameButton GameButton_VoucherBuy;
		TextMeshProUGUI Text_VoucherPrice;
		UILayoutResize mUILayoutResize4Voucher;
		HeroDisplayHandlePool heroDisplayHandlePool;

		ConfSell confSell;
		DGiftInfo giftInfo;
		/// <summary>
		/// Holds the three reward slots Item1 to Item3 in order; SetAward fills them by index.
		/// </summary>
		List<AwardItemScript1> awardItemList;
		
		/// <summary>
		/// Remaining purchases from confSell.limitNum minus giftInfo.buyedAmount; it is left
		/// unchanged when no gift is found, which is 0 on first open.
		/// </summary>
		int m_Instock;

		/// <summary>
		/// InitUIWidget runs first so the buttons exist before the click handlers are added.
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
			// Unboxing throws when Data is null or holds another type; OnOpen then uses the mParam
			// and confSell set here.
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
				// Example: limitNum 5 and buyedAmount 2 give 3 left, and the buy buttons stay
				// enabled; at 0 they are disabled.
				m_Instock = confSell.limitNum - giftInfo.buyedAmount;
				mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001", m_Instock);
			}
			// An immediate countdown update, so the time is shown at once; it can close the window
			// if the gift is missing or already expired.
			UpdateTxt();
			SetPriceText();
			UpdateVoucherView();
			SetAward();
			// Removed again in Hide; leaving it would keep the countdown running for a hidden
			// window.
			RunTimer.Instance.OnUpdate += OnUpdate;
		}

		private void InitUIWidget()
		{
			mStock = FindChildComponent<TextMeshProUGUI>("stock_text");
			mBg = FindChildComponent<Image>("bg1");
			mKuangBg = FindChildComponent<Image>("BgKuangImage");
			mCd = FindChildComponent<TextMeshProUGUI>("time_bg/time_cd");
			GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			mTitle = FindChildComponent<TextMeshProUGUI>("title");
			mDiamond = FindChildComponent<Image>("diamond");
			mDiamondText = FindChildComponent<TextMeshProUGUI>("diamond/text");
			mPercent = FindChildComponent<TextMeshProUGUI>("hot_sale/Text");
			mRewardDesc = FindChildComponent<TextMeshProUGUI>("Reward_Desc");
			mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
			HeroBodyPos = FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");
			heroDisplayHandlePool = FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");
			awardItemList = new List<AwardItemScript1>();
			// The loop runs from 1 to 3 inclusive, so the list always has three entries, one for
			// each child Rect_Reward/Item1 to Item3.
			for(int i = 1;i <= 3;i++)
			{
				awardItemList.Add(FindChildComponent<AwardItemScript1>(string.Format("Rect_Reward/Item{0}", i)));
			}
		}

		private void UpdateUIWidget(ConfSell sell)
		{
			mRewardDesc.text = LanguageManager.Instance.GetLanguageText(sell.desc);
			mPercent.text = LanguageManager.Instance.GetLanguageText(sell.discountDesc, sell.discount);
			mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.DiamondSellKuang, sell.bgImageFrame);
			mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SellBg, sell.bgImage);
			mDiamond.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Diamond, sell.itemImage[0]);
			mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
			// Top vertices use nameColor1 and bottom vertices nameColor2, giving a vertical
			// gradient on the title.
			mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1), CommonUtil.GetColorFromHtml(sell.nameColor1),
				CommonUtil.GetColorFromHtml(sell.nameColor2), CommonUtil.GetColorFromHtml(sell.nameColor2));
			mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
			mStock.color = UIColor.red2;
			ConfHero hero = ConfHero.Get(sell.bgHumanId);
			// The callback given to SetData sets the hero skeleton's freeze flag to false.
			heroDisplayHandlePool.SetData(hero , () => { heroDisplayHandlePool.skeletonGraphic.freeze = false; });
			RectTransform t = HeroBodyPos.GetComponent<RectTransform>();
			// X scale comes from bgHumanScaleX, while both Y and Z use bgHumanScaleY.
			t.localScale = new Vector3(sell.bgHumanScaleX, sell.bgHumanScaleY, sell.bgHumanScaleY);
			t.anchoredPosition = new Vector2(sell.bgHumanPosX, sell.bgHumanPosY);
		}

		void OnUpdate()
		{
			// Skips all but every 30th frame; for example frames 30, 60 and 90 update the
			// countdown.
			if (Time.frameCount % 30 != 0) return;
			UpdateTxt();
		}

		private void UpdateTxt()
		{
			if (giftInfo != null)
			{
				// Seconds left: dispearTime times 0.001 minus the current player timestamp; e.g.
				// 8,000,000 with timestamp 7,940 leaves 60. Below zero the window closes.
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
		/// With the voucher switch off, or without a cached shop item, or when IsUseVoucherPay is
		/// false, the normal buy button is shown; otherwise the voucher button is shown.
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
					// Sold-out text replaces the voucher price at zero stock; the forced layout
					// rebuild resizes the row to the new label.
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
		/// Sets the diamond amount text and fills reward slots from the drop's bonus list. With
		/// more than three bonuses the extras are skipped; with fewer, the remaining slots keep
		/// whatever data they already had.
		/// </summary>
		private void SetAward()
		{
			DDropInfo drop = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
			if (drop != null && confSell != null)
			{
				mDiamondText.text = String.Format(LanguageManager.Instance.GetLanguageText(confSell.itemDesc[0]), drop.diamond);
				int awardItemCount = drop.bonus.Count;
				for (int i = 0; i < awardItemCount; i++)
				{
					DBonus dBonus = drop.bonus[i];
					if(awardItemList.Count > i)
					{
						awardItemList[i].SetData(dBonus.type, dBonus.amountType, dBonus.amount);
					}
				}
			}
		}

		/// <summary>
		/// Only stops the countdown tick added in OnOpen.
		/// </summary>
		public override void Hide()
		{
			RunTimer.Instance.OnUpdate -= OnUpdate;
		}

		void CloseUI()
		{
			// Hides by the fixed WindowID.Window_Diamond3Gift rather than by Id.
			WindowMemoryManager.HideWindow(WindowID.Window_Diamond3Gift);
		}

		/// <summary>
		/// Needs a cached shop item for confSell.sn. In the Unity editor it first sends a CSGmCmd
		/// with operateType 25 and the sn, then requests the recharge order and records pay, buy
		/// and show events.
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
		/// Hands the cached item, this window's Id and its Data to the voucher payment window.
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
				// Close logging depends on confSell having been found in OnData.
				Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
			}
			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
			Dispose();
		}
	}
}
