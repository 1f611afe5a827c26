/*
 * Drives one item cell in the bag UI as a plain class bound to a MonoSkin instead of being a
 * component itself. SetMonoSkin finds the cell's child widgets by name. AfterSetMonoSkin then
 * calls Awake and Start by hand and ties OnDestroy to the skin's destroy event. InitUI fills the
 * cell from an ItemData, and refreshButtonState decides whether the Use button is shown and
 * enabled from the item's type, useType and sn and the current model state; it runs again on every
 * token change. Every tenth frame RefreshItemEndTime redraws the expiry countdown, and clicks open
 * tips or windows according to the item type.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using Spine.Unity;
using Spine;
using DG.Tweening;

namespace Hot_Project
{
	public class ItemForBagScript
	{
		public GameObject Rect_New;
		public GameObject Rect_NewCount;
		public TextMeshProUGUI Text_Count;
		public GameButton GameButton_Bg;
		public Image Image_ItemIcon;
		public TextMeshProUGUI Text_Name;
		public TextMeshProUGUI Text_Nums;
		public Transform Image_Star1;
		public Transform Image_Star2;
		public Transform Image_Star3;
		public Transform Image_Star4;
		public Transform Image_Star5;
		public TextMeshProUGUI Text_Info;
		public GameButton GameButton_Use;
		public GameButton GameButton_VersionTip;
		public GameObject TimeObj;
		public TextMeshProUGUI Text_Time;
		/// <summary>
		/// Null until InitUI runs. refreshButtonState and RefreshItemEndTime check for null, but
		/// the click handlers read it directly, so they depend on InitUI having been called first.
		/// </summary>
		private ItemData itemData;
		public int ID;
		/// <summary>
		/// Built in Start from the five star fields in order, so entry i is star i+1; InitUI
		/// indexes into it by star count.
		/// </summary>
		public Transform[] Rect_Stars;


		/// <summary>
		/// Set by SetMonoSkin so the class can use gameObject and transform the way a component
		/// would.
		/// </summary>
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;

		/// <summary>
		/// Runs from AfterSetMonoSkin right after Awake, so Rect_Stars exists before any InitUI
		/// call.
		/// </summary>
		private void Start()
		{
			Rect_Stars = new Transform[]{Image_Star1, Image_Star2, Image_Star3, Image_Star4, Image_Star5};
		}
		/// <summary>
		/// Subscribes to the shared update tick, the three button clicks and token changes;
		/// OnDestroy removes the update, Bg, Use and token subscriptions.
		/// </summary>
		private void Awake()
		{
			RunTimer.Instance.OnUpdate += OnUpdate;

			GameButton_Bg.onEnableClick.AddListener(onHandleClick);

			GameButton_Use.onEnableClick.AddListener(onHandleUseClick);

			GameButton_VersionTip.onEnableClick.AddListener(OnClickTip);

			GameButton_Bg.IsPlayAnim = false;
			PlayerModel.Instance.OnTokenChange += refreshButtonState;
		}

		private void OnDestroy()
		{
			RunTimer.Instance.OnUpdate -= OnUpdate;

			GameButton_Bg.onEnableClick.RemoveListener(onHandleClick);

			GameButton_Use.onEnableClick.RemoveListener(onHandleUseClick);
			
			PlayerModel.Instance.OnTokenChange -= refreshButtonState;
		}

		/// <summary>
		/// Loads the cell prefab and adds it under parent. GetByComponent then returns the wrapper
		/// already bound to the skin, or creates one.
		/// </summary>
		public static ItemForBagScript GetItemForBag(GameObject parent)
		{
			GameObject cellView =ReplaceAssetManager.LoadPrefab( ResourcePath.GetUIPrefabPath("ItemForBag/ItemForBag"));
			return GetByComponent(UGUIHelper.AddChild(parent, cellView, true));
		}

		/// <summary>
		/// Resets the badges, timer and button first so that a reused cell keeps nothing from its
		/// previous item.
		/// </summary>
		public void InitUI(ItemData data)
		{
			Rect_New.SetActive(false);
			Rect_NewCount.SetActive(false);
			TimeObj.SetActive(false);
			// A new item shows the New badge. Otherwise the count badge appears only when
			// NewAmount > 0.
			if(data.IsNew)
			{
				Rect_New.SetActive(true);
			}
			else
			{
				Rect_NewCount.SetActive(data.NewAmount>0);
			}

			// The badge is capped at 99, so NewAmount 150 shows "+99" and 7 shows "+7".
			int shownNewAmount = data.NewAmount>99?99:data.NewAmount;
			Text_Count.text = string.Format("+{0}", shownNewAmount);
			ID = data.ID;
			itemData = data;
			GameButton_Use.gameObject.SetActive(false);
			Text_Info.gameObject.SetActive(false);
			Text_Name.text = LanguageManager.Instance.GetLanguageText(data.ConfItem.name).ToUpper();
			Image_ItemIcon.sprite = ReplaceAssetManager.LoadSprite((IconType.TextureItem),data.ConfItem.icon);
			// The version tip button appears when VersionCompatibilityModel reports the loaded
			// icon sprite's name as missing its resources.
			GameButton_VersionTip.gameObject.SetActive(VersionCompatibilityModel.Instance.NoHaveItemIconResources(Image_ItemIcon.sprite.name));
			Text_Nums.text = data.Num.ToString();
			Text_Info.text = LanguageManager.Instance.GetLanguageText(data.ConfItem.tips);
			// Hides all five stars, then shows the first ConfItem.star of them. star must be
			// between 0 and 5, because Rect_Stars has five entries.
			for (int i = 0; i < Rect_Stars.Length; i++)
			{
				Rect_Stars[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < data.ConfItem.star; i++)
			{
				Rect_Stars[i].gameObject.SetActive(true);
			}
			// Only types 5, 9, 10, 12 and 13 with a nonzero useType go through the Use-button
			// logic. All other items just show their info text, and the button stays hidden from
			// the earlier reset.
			if (data.ConfItem.type == 5 || data.ConfItem.type == 9 || data.ConfItem.type == 10 || data.ConfItem.type == 12 || data.ConfItem.type == 13)
			{
				if (data.ConfItem.useType != 0)
				{
					refreshButtonState();
				}
				else
				{
					Text_Info.gameObject.SetActive(true);
				}
			}
			else
			{
				Text_Info.gameObject.SetActive(true);
			}
			// Expiry is checked once here; after that, OnUpdate keeps it current.
			RefreshItemEndTime();
		}

		/// <summary>
		/// Also runs on every token change, so an energy button becomes enabled or disabled as soon
		/// as the player's values change.
		/// </summary>
		private void refreshButtonState()
		{
			// Uses Unity's object truth test, which also fails for a destroyed button.
			if (!GameButton_Use)
			{
				LogUtil.LogError(string.Format("GameButton_Use is {0}", GameButton_Use));
				return;
			}
			// Token changes can fire before InitUI, when there is no item yet, so the button is
			// just hidden.
			if (itemData == null || itemData.ConfItem == null)
			{
				GameButton_Use.gameObject.SetActive(false);
				return;
			}
			// Type 5 with a nonzero useType first picks the enabled state by sn (each energy item
			// is usable only below its cap), then applies the useType checks below.
			if (itemData.ConfItem.type == 5 && itemData.ConfItem.useType != 0)
			{
				GameButton_Use.gameObject.SetActive(true);
				if (itemData.ConfItem.sn == 4001)
				{
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Max_PveEnergy > PlayerModel.Instance.PveEnergy);
				}
				else if (itemData.ConfItem.sn == 4002)
				{
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.RaidEnergy != PlayerModel.Instance.Max_RaidEnergy);
				}
				else if (itemData.ConfItem.sn == 4003)
				{
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Max_BossEnergy != PlayerModel.Instance.BossEnergy);
				}
				else if (itemData.ConfItem.sn == 4004)
				{
					// sn 4004 is shown but always disabled.
					GameButton_Use.SetButtonEnable(false);
				}
				else if (itemData.ConfItem.sn == 4005)
				{
					// The tower item is usable only while the tower is open and BTEnergy differs
					// from the shared maximum.
					QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerInfo;
					if (questInfo != null && questInfo.CurBTState == BabylonTowerState.Open && CommonUtil.GetMaxBTEnergy() != PlayerModel.Instance.BTEnergy)
					{
						GameButton_Use.SetButtonEnable(true);
					}
					else
					{
						GameButton_Use.SetButtonEnable(false);
					}
				}
				else if (itemData.ConfItem.sn == 4006)
				{
					GameButton_Use.gameObject.SetActive(true);
					int max_energy = 0;
					// Contest mode 3 uses its own configured cap. Int32.Parse throws if the
					// constant is not numeric.
					if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
					{
						max_energy = Int32.Parse(ConfConstants.Get("INIT_3V3_TOURNAMENT").value);
					}
					else
					{
						max_energy = Int32.Parse(ConfConstants.Get("INIT_TOKEN_TOURNAMENT").value);
					}
					// Enabled only when contest data exists, the player is signed up and energy is
					// below the cap.
					GameButton_Use.SetButtonEnable(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit != null && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.signUp && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy < max_energy);
				}
				else if (itemData.ConfItem.sn == 4008)
				{
					GameButton_Use.gameObject.SetActive(true);
					int max_energy = 0;
					max_energy = int.Parse(ConfConstants.Get("INIT_TOKEN_BALANCE_MATCH").value);
					GameButton_Use.SetButtonEnable(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit != null && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.signUp && HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.energy < max_energy);
				}
				else if (itemData.ConfItem.sn == 4007)
				{
					GameButton_Use.gameObject.SetActive(true);
					// isOpen
					if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null && HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.CurWorldBossState == WorldBossState.Open)
					{
						GameButton_Use.SetButtonEnable(true);
					}
					else
					{
						GameButton_Use.SetButtonEnable(false);
					}
				}
				else if (itemData.ConfItem.sn == 4009)
				{
					QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.CurBabylonTowerNewInfo;
					if (questInfo != null && questInfo.CurBTState == BabylonTowerState.Open && CommonUtil.GetMaxBTEnergy() != PlayerModel.Instance.BTNewEnergy)
					{
						GameButton_Use.SetButtonEnable(true);
					}
					else
					{
						GameButton_Use.SetButtonEnable(false);
					}
				}
				else if (itemData.ConfItem.sn == 4010) //军团体力道具
				{
					GameButton_Use.gameObject.SetActive(true);
					int max_energy = 0;
					// The alliance cap depends on the alliance's GveLevel.
					max_energy = HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy(Singleton<AllianceModel>.Instance.MyAllianceInfo.GveLevel);
					// Needs activity data with errorCode not -2, gveStatus 3 and HumanEnergy below
					// the cap.
					GameButton_Use.SetButtonEnable(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 3 && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanEnergy < max_energy);
				}
				//英雄升级或升阶或天赋
				if (itemData.ConfItem.useType == 28)
				{
					// These useType checks come after the sn checks, so for useType 28, 29 and 30
					// they win: the button is always enabled and is visible only when the matching
					// ApplicationModel switch is on.
					GameButton_Use.SetButtonEnable(true);
					GameButton_Use.gameObject.SetActive(Singleton<ApplicationModel>.Instance.HeroLevelUpByItemSwitch);
				}
				else if (itemData.ConfItem.useType == 29)
				{
					GameButton_Use.SetButtonEnable(true);
					GameButton_Use.gameObject.SetActive(Singleton<ApplicationModel>.Instance.HeroAscendedByItemSwitch);
				}
				else if (itemData.ConfItem.useType == 30)
				{
					GameButton_Use.SetButtonEnable(true);
					GameButton_Use.gameObject.SetActive(Singleton<ApplicationModel>.Instance.HeroTalentByItemSwitch);
				}
			}
			else
			{
				// Food and mineral items are enabled only below their caps. Type 10 is always
				// enabled.
				if (itemData.ConfItem.type == 9 && itemData.ConfItem.useType == 8)//食物
				{
					GameButton_Use.gameObject.SetActive(true);
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Food < PlayerModel.Instance.Max_Food);
				}				
				else if (itemData.ConfItem.type == 9 && itemData.ConfItem.useType == 9) //矿石
				{
					GameButton_Use.gameObject.SetActive(true);
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Mineral < PlayerModel.Instance.Max_Mineral);
				}
				else if (itemData.ConfItem.type == 10)//材料
				{
					GameButton_Use.gameObject.SetActive(true);
					GameButton_Use.SetButtonEnable(true);
				}
				else if (itemData.ConfItem.type == 12 && itemData.ConfItem.useType == 17) //固定食物
				{
					GameButton_Use.gameObject.SetActive(true);
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Food < PlayerModel.Instance.Max_Food);
				}
				else if (itemData.ConfItem.type == 12 && itemData.ConfItem.useType == 18) //固定矿石
				{
					GameButton_Use.gameObject.SetActive(true);
					GameButton_Use.SetButtonEnable(PlayerModel.Instance.Mineral < PlayerModel.Instance.Max_Mineral);
				}
				else if(itemData.ConfItem.type == 13)//小熔炉宝石类道具
				{
					// Type 13 compares the held count of item 3030 with ESSENCE_COST. If that
					// constant does not parse, the button stays hidden and the info text stays
					// unchanged.
					int cItemNum = ItemModel.Instance.GetNumByID(3030);
					ConfConstants constData =  ConfConstants.Get("ESSENCE_COST");
					int value = 0;;
					if(int.TryParse(constData.value,out value)){
						// Clears the info text. InitUI leaves Text_Info hidden for these items
						// anyway.
						Text_Info.text = string.Empty;
						GameButton_Use.gameObject.SetActive(true);
					   	GameButton_Use.SetButtonEnable(cItemNum >= value);
					}
				}
			}
		}

		private void onHandleClick()
		{
			// Shows the item tip at the cell's world position.
			TipManager.Instance.ShowItemTip(itemData, transform.position);
		}

		/// <summary>
		/// Routes by type: 9, 10 and 12 open their own use windows, and 13 calls the alchemy model
		/// directly with no window. Type 5 with useType 28, 29 or 30 checks its switch again before
		/// opening anything. Everything else goes to one of the two add-vitality windows.
		/// </summary>
		private void onHandleUseClick()
		{
			if (itemData.ConfItem.type == 9)
			{
				WindowManager.ShowWindow(3101,new Window_BagUseItem1Script.Param{itemId = itemData.ConfItem.sn});
			}
			else if (itemData.ConfItem.type == 10)
			{
				WindowManager.ShowWindow(3109,new  Window_AddItemScript.Param(){itemId = itemData.ConfItem.sn});
			}
			else if (itemData.ConfItem.type == 12)
			{
				WindowManager.ShowWindow(3307,new  Window_BagUseItem3Script.Param(){itemId = itemData.ConfItem.sn});
			}
			else if (itemData.ConfItem.type == 13)
			{
				Singleton<AlchemyLabModel>.Instance.CSSmlterAlkashardsComp();
			}
			else if (itemData.ConfItem.type == 5 && itemData.ConfItem.useType == 28)//英雄升级
			{
				if (Singleton<ApplicationModel>.Instance.HeroLevelUpByItemSwitch)
				{
					WindowManager.ShowWindow(1202,new Window_HeroListScript.Param(){clickHeroType = OnClickHeroType.UseHeroLvItem,ItemData = itemData});
				}
			}
			else if (itemData.ConfItem.type == 5 && itemData.ConfItem.useType == 29)//英雄升阶
			{
				if (Singleton<ApplicationModel>.Instance.HeroAscendedByItemSwitch)
				{
					WindowManager.ShowWindow(1202,new  Window_HeroListScript.Param(){clickHeroType = OnClickHeroType.UseHeroAscendedItem,ItemData = itemData});
				}
			}
			else if (itemData.ConfItem.type == 5 && itemData.ConfItem.useType == 30)//天赋
			{
				if (Singleton<ApplicationModel>.Instance.HeroTalentByItemSwitch)
				{
					WindowManager.ShowWindow(3101,new  Window_BagUseItem1Script.Param(){itemId = itemData.ConfItem.sn});
				}
			}
			else
			{
				// sn 4010 and 4011 open the hot add-vitality window. All other sns open the
				// standard one.
				if (itemData.ConfItem.sn == 4010 || itemData.ConfItem.sn == 4011) 
				{
					WindowManager.ShowWindow(HotWindowType.Window_HotAddVit,new  Window_HotAddVitScript.Param(){itemId = itemData.ConfItem.sn});
				}
				else
				{
					WindowManager.ShowWindow(WindowID.WindowID_AddVitScript,new  Window_AddVitScript.Param(){itemId = itemData.ConfItem.sn});
				}
			}
		}

		//结束时间
		private void RefreshItemEndTime()
		{
			// With no item data, or no end time from ItemModel, the timer row is hidden.
			if (itemData==null || itemData.ConfItem == null)
			{
				TimeObj.SetActive(false);
				return;
			}
			string time = ItemModel.Instance.GetItemEndTime(itemData.ConfItem.sn);
			if (string.IsNullOrEmpty(time))
			{
				TimeObj.SetActive(false);
				return;
			}
			// The end time string is turned into a timestamp and compared with the server's
			// current timestamp.
			long endTime = TimeHelper.StringDataTimeToTimestamp(time);
			int _serverTime = PlayerInfoModel.Instance.CurrentTimestamp;
			if (endTime <= _serverTime)
			{
				// Notifies only when the timer row was visible, and then hides it, so each expiry
				// is announced once. An item that is already expired at InitUI is not announced,
				// because InitUI hid the row first.
				if (TimeObj.activeInHierarchy || TimeObj.activeSelf)
				{
					NotificationManager.Instance.Notify("ApplicationCMD_BagItemByondEndTime");
				}
				TimeObj.SetActive(false);
				return;
			}
			TimeObj.SetActive(true);
			// Remaining seconds, for example end 1000 and server 940 give 60.
			Text_Time.text = (TimeHelper.ToTimeText4((int)(endTime - _serverTime)));
		}

		private void OnUpdate()
		{
			// Refreshes only on frames divisible by ten: frame 30 runs, frames 31 to 39 skip.
			if (Time.frameCount % 10 != 0) return;
			RefreshItemEndTime();
		}

		void OnClickTip(){
			// Places the blank-item tip 0.8 units below the version tip button.
			TipManager.Instance.ShowCommonTip(string.Empty,LanguageManager.Instance.GetLanguageText("item_blank_tips"),new Vector2(GameButton_VersionTip.transform.position.x, GameButton_VersionTip.transform.position.y - 0.8f),0.5f);
		}
		/// <summary>
		/// Leaves every widget field null until SetMonoSkin is called.
		/// </summary>
		public ItemForBagScript()
		{
		}

		/// <summary>
		/// Binds only when go has a MonoSkin. Otherwise the instance stays unbound.
		/// </summary>
		public ItemForBagScript(GameObject go)
		{
			var monoSkin = go.GetComponent<MonoSkin> ();
			if (monoSkin != null) {
				SetMonoSkin (monoSkin);
			}
		}
			
		public ItemForBagScript(MonoSkin monoSkin)
		{
			SetMonoSkin (monoSkin);
		}

		/// <summary>
		/// Setting bindData lets GetByComponent return this same wrapper later. Widgets are looked
		/// up by child name, so renaming a child in the prefab breaks the lookup.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			this.Rect_New = monoSkin.GetGameObject("Rect_New");
			this.Rect_NewCount = monoSkin.GetGameObject("Rect_NewCount");
			this.Text_Count = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Count");
			this.GameButton_Bg = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Bg");
			this.Image_ItemIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemIcon");
			this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
			this.Text_Nums = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Nums");
			// The stars are fetched as RectTransform and stored as Transform.
			this.Image_Star1 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star1");
			this.Image_Star2 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star2");
			this.Image_Star3 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star3");
			this.Image_Star4 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star4");
			this.Image_Star5 = monoSkin.GetComponentInMonoSkin<RectTransform>("Image_Star5");
			this.Text_Info = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Info");
			this.GameButton_Use = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Use");
			this.GameButton_VersionTip  = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_VersionTip");
			this.TimeObj = monoSkin.GetGameObject("TimeObj");
			this.Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");

			AfterSetMonoSkin ();
		}

		/// <summary>
		/// Awake must come before Start here. Each call adds another set of event subscriptions,
		/// which OnDestroy removes when the skin is destroyed.
		/// </summary>
		public void AfterSetMonoSkin()
		{
			this.Awake ();
			this.Start ();
			monoSkin.OnDestoryEvent += this.OnDestroy;
		}

		/// <summary>
		/// True only when the wrapper exists and its skin has not been destroyed.
		/// </summary>
		public static implicit operator bool(ItemForBagScript value)
		{
			return value != null && value.monoSkin;
		}


		/// <summary>
		/// Reuses the wrapper already bound to go's skin. Otherwise it creates and binds a new one.
		/// </summary>
		public static ItemForBagScript GetByComponent(GameObject go) 
		{
			var monoSkin = go.GetComponent<MonoSkin> ();
			if (monoSkin != null && monoSkin.bindData is ItemForBagScript) {
				return (monoSkin.bindData as ItemForBagScript);
			} else {
				return new ItemForBagScript (monoSkin);
			}
		}
	}

}
