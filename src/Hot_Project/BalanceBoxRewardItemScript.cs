/*
 * Shows one reward box of a ranking list: its box art, level name, a random preview of its rewards
 * and a rules tip. SetItemData reads the box's drops from config into dicRandomData (draw count
 * and candidate ids per drop) and dicNumInfo (amount per id). RefreshDropsInfo then asks
 * GetRandomRewards for a pick and builds one cell per id. The nested cell classes each clone a
 * prefab under the grid, fill it from their config table and open a detail window or tip on tap.
 * SetMonoSkin wires the UI parts and the tip button listener.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class BalanceBoxRewardItemScript
	{
		public Image box;
		public Image goldBg;
		public Image boxBg;
		public TextMeshProUGUI levelText;
		public TextMeshProUGUI tipText;
		public GridLayoutGroup itemScrollView;
		public GameObject TroopItem;
		public GameObject HeroItem;
		public GameObject MatetialItem;
		public GameObject TokenItem;
		public GameObject animObj;
		public GameObject slefRankTip;
		public GameObject particleObj;
		public GameButton _gamebuttonTip;
		private int timeRemain;
		/// <summary>
		/// Last box passed to SetItemData. GetRandomRewards and OnRulesClick read it, so
		/// SetItemData must have run with a non-null box before either is used.
		/// </summary>
		private ConfBalanceRank itemDataRemain;
		private int indexRemain;

		[HideInInspector]
		public bool randomState = false;
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		/// <summary>
		/// Ids drawn by the latest RefreshDropsInfo, in draw order.
		/// </summary>
		List<int> lootList = new List<int>();
		/// <summary>
		/// Maps each candidate item id to its rateNum from the first drop table that lists it.
		/// GetRandomRewards skips ids whose value is not above zero, and RefreshDropsInfo shows the
		/// value as the cell's amount.
		/// </summary>
		Dictionary<int, int> dicNumInfo = new Dictionary<int, int>();
		/// <summary>
		/// Maps each drop id to its draw count and candidate ids. For a repeated drop id, the first
		/// entry is kept.
		/// </summary>
		Dictionary<int, RewardItem> dicRandomData = new Dictionary<int, RewardItem>();

		public class RewardItem
		{
			public int randomTimes;
			public List<int> listID = new List<int>();
		}

		/// <summary>
		/// This is not a Unity message here; AfterSetMonoSkin calls it once when the skin is bound.
		/// </summary>
		void Start()
		{
			_gamebuttonTip.onEnableClick.AddListener(OnRulesClick);
		}

		/// <summary>
		/// Runs through the MonoSkin's destroy event and removes the listener that Start added.
		/// </summary>
		void OnDestroy()
		{
			_gamebuttonTip.onEnableClick.RemoveListener(OnRulesClick);
		}

		/// <summary>
		/// A null box leaves the row's earlier contents untouched. Both lookup tables are cleared
		/// first so entries from a previous box do not leak into this box's preview.
		/// </summary>
		public void SetItemData(ConfBalanceRank itemData, int index)
		{
			if (itemData == null)
			{
				return;
			}

			dicNumInfo.Clear();
			dicRandomData.Clear();
			itemDataRemain = itemData;
			indexRemain = index;
			if(itemData.boxEffect == 1)
            {
				particleObj.SetActive(true);
            }
            else
            {
				particleObj.SetActive(false);
			}

			// Removes the old reward cells. RefreshDropsInfo clears the grid again before building
			// new ones.
			UnityUtil.DestoryAllChild(itemScrollView.transform);

			if (!string.IsNullOrEmpty(itemData.boxImage))
			{
				box.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.RaidSeason, itemData.boxImage, null);
			}

			for (int i = 0; i < itemData.rewardId.Length; i++)
			{
				var rewardIndex = itemData.rewardId[i];

				// Drop ids missing from ConfDrops are skipped. A drop whose ConfItemDrop is
				// missing still gets an entry with its draw count but no candidates, so it yields
				// no draws.
				if (ConfDrops.Get(rewardIndex) is var confDrops && confDrops != null)
				{
					var rewardItemData = new RewardItem();
					rewardItemData.randomTimes = confDrops.item1Num[0];//抽取次数
					
					// 数据量统计
					if (ConfItemDrop.Get(confDrops.item1DropID) is var confDrop && confDrop != null)
					{
						//抽取 item1DropID 随机取item1Num
						rewardItemData.listID.AddRange(confDrop.itemID);
						// itemID and rateNum are read in parallel by index.
						for (int j = 0; j < confDrop.itemID.Length; j++)
						{
							if (!dicNumInfo.ContainsKey(confDrop.itemID[j]))
							{
								dicNumInfo[confDrop.itemID[j]] = confDrop.rateNum[j];
							}
						}
					}

					if (!dicRandomData.ContainsKey(itemData.rewardId[i]))
					{
						dicRandomData[itemData.rewardId[i]] = rewardItemData;
					}
				}
			}
            
			RefreshDropsInfo();

			// The box whose sn equals the player's rankRatio from the model's init data is marked:
			// the self-rank tip, gold background and animation show, and the plain box image
			// hides. Every other box shows the reverse.
			if(itemData.sn == HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceInit.raceBalance.rankRatio)
            {
				slefRankTip.gameObject.SetActive(true);
				box.gameObject.SetActive(false);
				goldBg.gameObject.SetActive(true);
				animObj.gameObject.SetActive(true);
			}
            else
            {
				box.gameObject.SetActive(true);
				slefRankTip.gameObject.SetActive(false);
				goldBg.gameObject.SetActive(false);
				animObj.gameObject.SetActive(false);
			}

			levelText.text = LanguageManager.Instance.GetLanguageText(itemData.name);
			randomState = true;
		}

		/// <summary>
		/// 刷新数据
		/// </summary>
		public void RefreshDropsInfo()
		{
			// Each call rerolls. The list and the grid's children are cleared, so calling it again
			// replaces the preview with a fresh draw from the same tables.
			lootList.Clear();
			UnityUtil.DestoryAllChild(itemScrollView.transform);
			lootList.AddRange(GetRandomRewards());

			if (lootList.Count > 0)
			{
				for (int index = 0; index < lootList.Count; index++)
				{
					var gsn = lootList[index];
					var num = 0;
					if (dicNumInfo.ContainsKey(gsn))
						num = dicNumInfo[gsn];
					// Ids 1 to 3, 6 and 101 become token cells looked up in ConfGameResource. Any
					// other id is checked against the item, hero and troop tables in turn, and
					// each table that knows the id adds its own cell. An id found in two tables
					// therefore shows twice, and an id found in none shows nothing.
					if ((gsn > 0 && gsn < 4) || gsn == 101 || gsn == 6)
					{
						TokenUIItem item = new TokenUIItem();
						item.Init(itemScrollView.gameObject, TokenItem);
						item.FillData(gsn, num);
					}
					else
					{
						if (ConfItem.Get(gsn) != null)
						{
							MatetialUIItem item = new MatetialUIItem();
							item.Init(itemScrollView.gameObject, MatetialItem);
							item.FillData(gsn, num);
						}
						if (ConfHero.Get(gsn) != null)
						{
							HeroUIItem item = new HeroUIItem();
							item.Init(itemScrollView.gameObject, HeroItem);
							item.FillData(gsn);
						}
						if (ConfTroops.Get(gsn) != null)
						{
							TroopUIItem item = new TroopUIItem();
							item.Init(itemScrollView.gameObject, TroopItem);
							item.FillData(gsn);
						}
					}
				}
			}
		}

		/// <summary>
		/// 随机抽取固定数据
		/// </summary>
		public List<int> GetRandomRewards()
		{
			List<int> listData = new List<int>();

			// Walks the drops in dictionary order, drawing randomTimes times from each. A draw
			// counts only when the id's dicNumInfo value is above zero, so draws can be lost and a
			// drop may contribute fewer than randomTimes ids.
			foreach (var item in dicRandomData)
			{
				System.Random round = new System.Random();
				for (int i = 0; i < item.Value.randomTimes && item.Value.listID.Count > 0; i++)
				{
					// Draws with replacement, so duplicates are possible. An empty listID gives no
					// draws.
					int targetIndex = round.Next(0, item.Value.listID.Count);//随机挑选
					if (dicNumInfo.ContainsKey(item.Value.listID[targetIndex]) && dicNumInfo[item.Value.listID[targetIndex]] > 0)
					{
						listData.Add(item.Value.listID[targetIndex]);
					}

					// Stops the whole walk once rewardShownum ids are collected. Example: with
					// rewardShownum 3 and two drops each with randomTimes 2 and all rates
					// positive, the first drop gives two ids, the second gives one, and the method
					// returns. A rewardShownum of 0 or less returns after the first draw with at
					// most one id.
					if (listData.Count >= itemDataRemain.rewardShownum)
					{
						return listData;
					}
				}
			}

			return listData;
		}

		//打开规则界面
		void OnRulesClick()
		{
			// The tipsNum values become string arguments for the placeholders in the tipsDesc3
			// text.
			List<string> listTipNumDesc = new List<string>();
			for (int index = 0; index < itemDataRemain.tipsNum.Length; index++)
			{
				listTipNumDesc.Add(itemDataRemain.tipsNum[index].ToString());
			}
			// The body is three translated texts joined by newlines. The title concatenates each
			// translated tipsTitle entry with no separator.
			var tempDesc = new StringBuilder(LanguageManager.Instance.GetLanguageText(itemDataRemain.tipsDesc1));
			tempDesc.Append("\n").Append(LanguageManager.Instance.GetLanguageText(itemDataRemain.tipsDesc2))
					.Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText(itemDataRemain.tipsDesc3), listTipNumDesc.ToArray()));

			var tipTitleDesc = new StringBuilder();
			for (int index = 0; index < itemDataRemain.tipsTitle.Length; index++)
			{
				tipTitleDesc.Append(LanguageManager.Instance.GetLanguageText(itemDataRemain.tipsTitle[index]));
			}

			// The tip is placed at x 0, 200 units below the button's world y.
			TipManager.Instance.ShowBigCommonTip(tipTitleDesc.ToString(), tempDesc.ToString(), new Vector2(0, _gamebuttonTip.transform.position.y - 200f));
		}

		public BalanceBoxRewardItemScript()
		{
		}

		public BalanceBoxRewardItemScript(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null)
			{
				this.SetMonoSkin(component);
			}
		}

		public BalanceBoxRewardItemScript(MonoSkin monoSkin)
		{
			this.SetMonoSkin(monoSkin);
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			this.gameObject = monoSkin.gameObject;
			this.transform = monoSkin.transform;
			this.box = monoSkin.GetComponentInMonoSkin<Image>("box");
			this.goldBg = monoSkin.GetComponentInMonoSkin<Image>("goldBg");
			this.boxBg = monoSkin.GetComponentInMonoSkin<Image>("boxBg");
			this.levelText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("levelText");
			this.tipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("tipText");
			this.itemScrollView = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("itemScrollView");
			this.TroopItem = monoSkin.GetGameObject("TroopItem");
			this.HeroItem = monoSkin.GetGameObject("HeroItem");
			this.MatetialItem = monoSkin.GetGameObject("MatetialItem");
			this.TokenItem = monoSkin.GetGameObject("TokenItem");
			this.animObj = monoSkin.GetGameObject("animObj");
			this.slefRankTip = monoSkin.GetGameObject("slefRankTip");
			this.particleObj = monoSkin.GetGameObject("particleObj");
			this._gamebuttonTip = monoSkin.GetComponentInMonoSkin<GameButton>("_gamebuttonTip");
			AfterSetMonoSkin();
		}

		/// <summary>
		/// Completes the binding: the tip listener is added now and removed when the skin reports
		/// its destruction.
		/// </summary>
		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		/// <summary>
		/// True only while the wrapper exists and its MonoSkin has not been destroyed, using
		/// Unity's object truth test.
		/// </summary>
		public static implicit operator bool(BalanceBoxRewardItemScript value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Returns the wrapper already bound to the GameObject's MonoSkin, or else creates and
		/// binds a new one, which also adds the tip listener.
		/// </summary>
		public static BalanceBoxRewardItemScript GetByComponent(GameObject go)
		{
			MonoSkin component = go.GetComponent<MonoSkin>();
			if (component != null && component.bindData is BalanceBoxRewardItemScript)
			{
				return component.bindData as BalanceBoxRewardItemScript;
			}
			return new BalanceBoxRewardItemScript(component);
		}

		/// <summary>
		/// Cell for a troop id. Init clones the prefab under the grid and finds its parts by child
		/// name, so it must run before FillData.
		/// </summary>
		public class TroopUIItem : UIWindow
		{
			public GameObject Go = null;

			private UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
			private UnityEngine.UI.Image Image_Icon;

			private GameButton GameButton_Bg;

			private int TroopId = 0;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(true);
				Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int troopId)
			{
				TroopId = troopId;
				ConfTroops confData = ConfTroops.Get(TroopId);
				if (confData != null)
				{
					Go.SetActive(true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Troop_Card3, confData.card);
					// Shows as many of the five star images as the star count. For example, star 3
					// turns on images 1 to 3 and hides 4 and 5, and a count above 5 shows all
					// five.
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confData.star);
					}
				}
				else
				{
					// Ids missing from the table hide the cell.
					Go.SetActive(false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				TroopData troopData = new TroopData();
				// The troop info window gets a TroopData built from the id, with 1 as the second
				// argument.
				troopData.InitDataByListID(TroopId, 1);
				WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
				{
					TroopData = troopData,
					OpenTroopInfoType = OpenTroopInfoType.FromRewardPreview
				});
			}
		}

		/// <summary>
		/// Cell for a hero id. It works like the troop cell, but its head image sits under a "head"
		/// child and it adds a relation frame.
		/// </summary>
		public class HeroUIItem : UIWindow
		{
			public GameObject Go = null;

			private UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
			private UnityEngine.UI.Image Image_Head;
			private UnityEngine.UI.Image Image_Relation;

			private GameButton GameButton_Bg;

			private int HeroId = 0;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(true);
				Image_Head = FindChildComponent<UnityEngine.UI.Image>("head/Image_Head", Go);
				Image_Relation = FindChildComponent<UnityEngine.UI.Image>("Image_Relation", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int heroId)
			{
				HeroId = heroId;
				ConfHero confData = ConfHero.Get(HeroId);
				if (confData != null)
				{
					Go.SetActive(true);
					Image_Head.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Hero_Head4, confData.icon);
					ConfRelation confRelation = ConfRelation.Get(confData.relation);
					// Without a ConfRelation entry, the frame keeps whatever sprite it already
					// has.
					if (confRelation != null)
					{
						Image_Relation.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Card_Frame2, confRelation.cardFrameImage);
					}
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confData.star);
					}
				}
				else
				{
					Go.SetActive(false);
				}
			}
			/// <summary>
			/// Opens hero info for a HeroData built from the id, with 1 as the second argument.
			/// </summary>
			private void OnClickButtonBg(object obj)
			{
				HeroData heroData = new HeroData();
				heroData.InitDataBySn(HeroId, 1);
				WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
				{
					HeroData = heroData,
					OpenHeroInfoType = OpenHeroInfoType.FromItemRewardPreview
				});
			}
		}

		/// <summary>
		/// Cell for an item id. It also stores the amount so the tap tip can build an ItemData with
		/// it.
		/// </summary>
		public class MatetialUIItem : UIWindow
		{
			public GameObject Go = null;

			private UnityEngine.UI.Image[] Image_Stars = new UnityEngine.UI.Image[5];
			private UnityEngine.UI.Image Image_Icon;
			private TextMeshProUGUI Text_Num;

			private GameButton GameButton_Bg;

			private int ItemId = 0;
			private int Num = 0;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(true);
				Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<UnityEngine.UI.Image>("Image_Star" + (i + 1), Go);
				}
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int itemId, int num)
			{
				ItemId = itemId;
				Num = num;
				ConfItem confData = ConfItem.Get(ItemId);
				if (confData != null)
				{
					Go.SetActive(true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, confData.icon);
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confData.star);
					}
					// The amount text is the language entry formatted with NumHelper's box-number
					// string of num.
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007",NumHelper.ToBoxNumberString(num));
				}
				else
				{
					Go.SetActive(false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				ItemData itemData = new ItemData();
				itemData.InitDataBySn(ItemId, Num);
				// The tip is anchored 0.4 world units below the cell.
				TipManager.Instance.ShowItemTip(itemData, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.4f));
			}
		}

		/// <summary>
		/// Cell for a resource id, with an icon and an amount but no stars.
		/// </summary>
		public class TokenUIItem : UIWindow
		{
			public GameObject Go = null;

			private UnityEngine.UI.Image Image_Icon;
			private TextMeshProUGUI Text_Num;

			private GameButton GameButton_Bg;

			private int TokenId = 0;
			private int Num = 0;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(true);
				Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int tokenId, int num)
			{
				TokenId = tokenId;
				Num = num;
				ConfGameResource confData = ConfGameResource.Get(TokenId);
				if (confData != null)
				{
					Go.SetActive(true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Resource, confData.resIcon);
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
				}
				else
				{
					Go.SetActive(false);
				}
			}

			/// <summary>
			/// Looks up the resource again and opens the help text its tipsId points to, offset 0.2
			/// to the right and 0.9 up from the cell.
			/// </summary>
			private void OnClickButtonBg(object obj)
			{
				ConfUiHelp confUiHelp = ConfUiHelp.Get(ConfGameResource.Get(TokenId).tipsId);
				TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title), LanguageManager.Instance.GetLanguageText(confUiHelp.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f), 0.5f);
			}
		}
	}
}
