using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using msg;
using Google.Protobuf.Collections;
using SuperScrollView;
namespace Hot_Project
{
	public class Window_HeroTrainGift : UIWindow
	{
		public struct Param
		{
			public int giftId;
		}

		private Param mParam;
		
		private GameButton GameButton_Close;
		private GameButton GameButton_Buy;
		private Image mKuangBg;
		private Image mBg;
		private TextMeshProUGUI mTitle;
		private TextMeshProUGUI mTitle2;
		private TextMeshProUGUI mCd;
		private TextMeshProUGUI mStock;
		private TextMeshProUGUI mPrice;
		private GameButton GameButton_VoucherBuy;
		private TextMeshProUGUI Text_VoucherPrice;
		private UILayoutResize mUILayoutResize4Voucher;

		private ConfSell confSell;
		private DGiftInfo giftInfo;
		private List<TrainGiftHeroItem> heroList;
		private List<TrainGiftPropItem> propList;

		private int m_Instock = 0;

		protected override void OnInit()
		{
			base.OnInit();
			Effect = new ScaleBackEffect();
			
			mStock = FindChildComponent<TextMeshProUGUI>("RewardBg/Stock_text");
			mBg = FindChildComponent<Image>("Bg");
			mKuangBg = FindChildComponent<Image>("BgKuangImage");
			mCd = FindChildComponent<TextMeshProUGUI>("Time_bg/time_cd");
			GameButton_Buy = FindChildComponent<GameButton>("GameButton_Ok");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			mTitle = FindChildComponent<TextMeshProUGUI>("Text_Title");
			mTitle2 = FindChildComponent<TextMeshProUGUI>("Text_Title/Image/Text_Title2");
			mPrice = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
			GameButton_VoucherBuy = FindChildComponent<GameButton>("VoucherPayItem/GameButton_VoucherBuy");
			Text_VoucherPrice = FindChildComponent<TextMeshProUGUI>("VoucherPayItem/GameButton_VoucherBuy/LayoutGroup/Text_VoucherPrice");
			mUILayoutResize4Voucher = FindChildComponent<UILayoutResize>("VoucherPayItem");

			heroList = new List<TrainGiftHeroItem>();
			for (int i = 1; i <= 10; i++)
			{
				TrainGiftHeroItem item = FindChild("RewardBg/LayoutHeroList/HeroItem" + i).AddComponent<TrainGiftHeroItem>();
				item.Init();
				heroList.Add(item);
			}

			propList = new List<TrainGiftPropItem>();
			for (int i = 1; i <= 4; i++)
			{
				TrainGiftPropItem item = FindChild("RewardBg/LayoutItemList/PropItem" + i).AddComponent<TrainGiftPropItem>();
				item.Init();
				propList.Add(item);
			}
			
			
			GameButton_Close.onEnableClick.AddListener(CloseUI);
			GameButton_Buy.onEnableClick.AddListener(PayEvent);
			GameButton_VoucherBuy.onEnableClick.AddListener(OnClickVoucherPay);
		}

		protected override void OnData()
		{
			base.OnData();
			mParam = (Param)Data;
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
			if (giftInfo != null && confSell != null)
			{
				m_Instock = confSell.limitNum - giftInfo.buyedAmount;
				mStock.text = LanguageManager.Instance.GetLanguageText("sell_panel_in_stock_txt_001",m_Instock);
			}
			UpdateTxt();
			
			SetPriceText();
			UpdateVoucherView();

			RunTimer.Instance.OnUpdate += OnUpdate;
		}
		
		private void UpdateVoucherView()
		{
			if (!Singleton<ApplicationModel>.Instance.ShopVoucherSwitch)
			{
				GameButton_VoucherBuy.gameObject.SetActive(false);
				GameButton_Buy.gameObject.SetActive(true);
				GameButton_Buy.SetButtonEnable(m_Instock > 0);
				return;
			}
			ShopGemsItem item = confSell != null ? Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn) : null;
			if (item != null)
			{
				if (PlayerModel.Instance.IsUseVoucherPay(item.voucherPrice))
				{
					GameButton_Buy.gameObject.SetActive(false);
					GameButton_VoucherBuy.gameObject.SetActive(true);
					GameButton_VoucherBuy.SetButtonEnable(m_Instock > 0);
					Text_VoucherPrice.text = m_Instock > 0 ? item.voucherPrice :LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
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

		private void UpdateUIWidget(ConfSell sell)
		{
			
			mBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UIWindow, sell.bgImage);
			mKuangBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.UIBgImageFrame, sell.bgImageFrame);

			mTitle.text = LanguageManager.Instance.GetLanguageText(sell.name);
			mTitle2.text = LanguageManager.Instance.GetLanguageText(sell.name);
			mTitle.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor1));
			mTitle.outlineColor = CommonUtil.GetColorFromHtml(sell.nameColor3);
			mTitle2.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(sell.nameColor2));
			mTitle2.outlineWidth = 0f;

			mStock.color = UIColor.red2;
			
			DDropInfo info = Singleton<GiftModel>.Instance.GetGiftDrop(mParam.giftId);
			DBonus bonus;
			int propIndex = 0, heroIndex = 0;
			if (info != null)
			{
				var cnt = info.bonus.Count;
				for (int i = 0; i < cnt; i++)
				{
					bonus = info.bonus[i];
					if (bonus.type == 2)
					{
						if (propList.Count > propIndex)
						{
							propList[propIndex].SetData(bonus.amountType, bonus.amount);
							propIndex++;
						}
					}
					else if (bonus.type == 3)
					{
						if (heroList.Count > heroIndex)
						{
							heroList[heroIndex].SetData(bonus.amountType, bonus.amount);
							heroIndex++;
						}
					}
				}
			}
		}

		void OnUpdate()
		{
			if (Time.frameCount % 30 != 0)
				return;
			
			UpdateTxt();
		}
		
		void UpdateTxt()
		{
			if (giftInfo != null)
			{
				int leftTime = (int)(giftInfo.dispearTime * 0.001 - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
				if (leftTime >= 0)
				{
					mCd.text = TimeHelper.ToTimeText4(leftTime);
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

		private void SetPriceText()
		{
			ShopGemsItem item = confSell != null ? Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn) : null;
			if (item != null)
			{
				mPrice.text = item.uiPrice;
			}
		}
		
		public override void Hide()
		{
			RunTimer.Instance.OnUpdate -= OnUpdate;
		}
		
		void CloseUI()
		{
			WindowMemoryManager.HideWindow(WindowID.Window_HeroTrainGift);
		}
		
		void PayEvent()
		{
			var shopMem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (shopMem != null)
			{
#if UNITY_EDITOR || UNITY_ANDROID
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
					var msg = new HotMsg.CSGmCmd()
					{
						operateType = 25,
						@params = { $"{shopMem.sn}" }
					};
					HotNet.Send(msg, false);
				}
#endif
				Singleton<ShopNetManager>.Instance.RequestRechargeOrder(shopMem.sn);
				Singleton<DataCollectionManager>.Instance.EnterPayDataCollection(50101, shopMem.productId, "");
				Singleton<DataCollectionManager>.Instance.SpecialSellBuyCollection(shopMem.sn);
				Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 0, 1, 0);
			}
		}
		
		private void OnClickVoucherPay()
		{
			var shopMem = Singleton<ShopModel>.Instance.GetShopGemsItem(confSell.sn);
			if (shopMem != null)
			{
				var param = new Window_VoucherPayScript.Param();
				param.ShopGemsItem = shopMem;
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
				Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(confSell.sn, 0, 0, 1, 0, 0);
			}

			Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
			Dispose();
		}
	}
}
