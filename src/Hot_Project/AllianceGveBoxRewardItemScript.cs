/*
 * Builds one reward-box row of the alliance GVE personal reward list. SetItemData reads the box's
 * drop config and collects reward ids with their quantities into rewardIdList and dicNumInfo.
 * RefreshDropsInfo then turns each id into a cell under Rect_RewardContent, using one of the four
 * nested item classes; each of these clones its prefab, caches its child widgets and opens a
 * detail window or tip on click. After the cells are built, the row grows taller for each extra
 * row of five cells, and the claimed, in-progress and take-button states are set from the shared
 * AllianceGveModel. Instances are bound to a MonoSkin through SetMonoSkin, which also wires the
 * take button's listener and removes it when the skin is destroyed.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class AllianceGveBoxRewardItemScript
	{
		/// <summary>
		/// Cell for a troop reward that shows the troop card icon and its stars, and opens the
		/// troop info window on click.
		/// </summary>
		public class TroopUIItem : UIWindow
		{
			private int TroopId;

			public GameObject Go;

			private Image Image_Icon;

			private Image[] Image_Stars = new Image[5];

			private GameButton GameButton_Bg;

			/// <summary>
			/// Clones prefab under parent, activates it and caches children by fixed names, so the
			/// prefab must contain Image_Icon, Image_Star1 to Image_Star5 and GameButton_Bg. It
			/// must run before FillData, which writes into these fields.
			/// </summary>
			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(value: true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int troopId)
			{
				// Stored for the click handler; an id with no ConfTroops entry hides the cell
				// instead of leaving the previous icon and stars showing.
				TroopId = troopId;
				ConfTroops confTroops = ConfTroops.Get(TroopId);
				if (confTroops != null)
				{
					Go.SetActive(value: true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_UI_Troops, confTroops.card);
					// Shows the first star stars of the five: with star 3, Image_Star1 to
					// Image_Star3 are visible and 4 and 5 are hidden; values above 5 show all
					// five, and 0 or less shows none.
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confTroops.star);
					}
				}
				else
				{
					Go.SetActive(value: false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				// Uses the id saved by the last FillData; a click before any FillData passes 0.
				TroopData troopData = new TroopData();
				troopData.InitDataByListID(TroopId, 1);
				WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
				{
					TroopData = troopData,
					OpenTroopInfoType = OpenTroopInfoType.Male
				});
			}
		}

		/// <summary>
		/// Cell for a hero reward with head icon, relation frame and stars; clicking opens the hero
		/// info window in AllianceRaids mode.
		/// </summary>
		public class HeroUIItem : UIWindow
		{
			private int HeroId;

			public GameObject Go;

			private Image Image_Head;

			private Image Image_Relation;

			private Image[] Image_Stars = new Image[5];

			private GameButton GameButton_Bg;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(value: true);
				// The head image sits under a child named head, so this path differs from the
				// Image_Icon used by the other cells.
				Image_Head = FindChildComponent<Image>("head/Image_Head", Go);
				Image_Relation = FindChildComponent<Image>("Image_Relation", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int heroId)
			{
				HeroId = heroId;
				ConfHero confHero = ConfHero.Get(HeroId);
				if (confHero != null)
				{
					Go.SetActive(value: true);
					Image_Head.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_UI_Hero, confHero.icon);
					ConfRelation confRelation = ConfRelation.Get(confHero.relation);
					// A hero whose relation has no config keeps whatever relation sprite the
					// prefab or an earlier fill left in place.
					if (confRelation != null)
					{
						Image_Relation.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_UI_Relation, confRelation.cardFrameImage);
					}
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confHero.star);
					}
				}
				else
				{
					Go.SetActive(value: false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				HeroData heroData = new HeroData();
				heroData.InitDataBySn(HeroId, 1, 1, 0, 1);
				WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
				{
					HeroData = heroData,
					OpenHeroInfoType = OpenHeroInfoType.AllianceRaids
				});
			}
		}

		/// <summary>
		/// Cell for an item reward with stars and a quantity label; clicking shows the item tip
		/// below the cell.
		/// </summary>
		public class MatetialUIItem : UIWindow
		{
			private int ItemId;

			private int Num;

			public GameObject Go;

			private Image Image_Icon;

			private Image[] Image_Stars = new Image[5];

			private TextMeshProUGUI Text_Num;

			private GameButton GameButton_Bg;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab);
				Go.SetActive(value: true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				for (int i = 0; i < Image_Stars.Length; i++)
				{
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
				}
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			public void FillData(int itemId, int num)
			{
				ItemId = itemId;
				// Num is kept so the tip can show the same quantity that is formatted into
				// Text_Num here.
				Num = num;
				ConfItem confItem = ConfItem.Get(ItemId);
				if (confItem != null)
				{
					Go.SetActive(value: true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_UI_GET_Tips, confItem.icon);
					for (int i = 0; i < Image_Stars.Length; i++)
					{
						Image_Stars[i].gameObject.SetActive(i < confItem.star);
					}
					// The quantity goes through NumHelper.ToBoxNumberString and is then inserted
					// into a localized string; TokenUIItem uses the same key.
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
				}
				else
				{
					Go.SetActive(value: false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				ItemData itemData = new ItemData();
				itemData.InitDataBySn(ItemId, Num);
				// The tip is anchored 0.4 world units below the cell, built from the stored ItemId
				// and Num.
				TipManager.Instance.ShowItemTip(itemData, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.4f), 0, isClose: false, PageTipType.Formation);
			}
		}

		/// <summary>
		/// Cell for the ids that RefreshDropsInfo routes to resources, showing icon and quantity;
		/// clicking shows a help tip.
		/// </summary>
		public class TokenUIItem : UIWindow
		{
			private int TokenId;

			private int Num;

			public GameObject Go;

			private Image Image_Icon;

			private TextMeshProUGUI Text_Num;

			private GameButton GameButton_Bg;

			public void Init(GameObject parent, GameObject prefab)
			{
				Go = UGUIHelper.AddChild(parent, prefab, true);
				Go.SetActive(value: true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}

			/// <summary>
			/// Looks the id up in ConfGameResource, and an id with no entry hides the cell.
			/// </summary>
			public void FillData(int tokenId, int num)
			{
				TokenId = tokenId;
				Num = num;
				ConfGameResource confGameResource = ConfGameResource.Get(TokenId);
				if (confGameResource != null)
				{
					Go.SetActive(value: true);
					Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon_UI_Resources, confGameResource.resIcon);
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
				}
				else
				{
					Go.SetActive(value: false);
				}
			}

			private void OnClickButtonBg(object obj)
			{
				// Reads tipsId from the resource config, then the title and content keys from
				// ConfUiHelp; both entries must exist for TokenId. The tip sits 0.2 right of and
				// 0.9 above the cell.
				ConfUiHelp confUiHelp = ConfUiHelp.Get(ConfGameResource.Get(TokenId).tipsId);
				TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title), LanguageManager.Instance.GetLanguageText(confUiHelp.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f), 0.5f, isClose: false);
			}
		}

		public TextMeshProUGUI Text_Score;

		public TextMeshProUGUI Text_Achieved;

		public TextMeshProUGUI Text_ScoreProgress;

		public GameButton GameButton_Take;

		public GridLayoutGroup Rect_RewardContent;

		public GameObject TroopItem;

		public GameObject HeroItem;

		public GameObject MatetialItem;

		public GameObject TokenItem;

		public RectTransform Transform_Item;

		/// <summary>
		/// Working copy of rewardIdList, rebuilt on every RefreshDropsInfo.
		/// </summary>
		private List<int> lootList = new List<int>();

		/// <summary>
		/// Reward id to quantity; the first value stored for an id wins and later duplicates are
		/// ignored.
		/// </summary>
		private Dictionary<int, int> dicNumInfo = new Dictionary<int, int>();

		/// <summary>
		/// Reward ids in display order, with no duplicates.
		/// </summary>
		private List<int> rewardIdList = new List<int>();

		/// <summary>
		/// Recomputed in SetItemData; together with isShowProgress it decides which status widgets
		/// are visible.
		/// </summary>
		private bool isAchievedBox;

		private bool isShowProgress;

		private int timeRemain;

		/// <summary>
		/// The box config last passed to SetItemData; OnReceiveClick reads its sn, and while it is
		/// null no claim is sent.
		/// </summary>
		private ConfAllianceActivitiesPersonal itemDataRemain;

		public MonoSkin monoSkin;

		public GameObject gameObject;

		public Transform transform;

		/// <summary>
		/// Called from AfterSetMonoSkin, not by Unity, because this class is not a MonoBehaviour;
		/// OnDestroy runs through the skin's OnDestoryEvent.
		/// </summary>
		private void Start()
		{
			GameButton_Take.onEnableClick.AddListener(OnReceiveClick);
		}

		private void OnDestroy()
		{
			GameButton_Take.onEnableClick.RemoveListener(OnReceiveClick);
		}

		/// <summary>
		/// Rebuilds the whole row for one box config; a null itemData leaves everything as it was.
		/// </summary>
		public void SetItemData(ConfAllianceActivitiesPersonal itemData, int index)
		{
			if (itemData != null)
			{
				dicNumInfo.Clear();
				rewardIdList.Clear();
				itemDataRemain = itemData;
				UnityUtil.DestoryAllChild(Rect_RewardContent.transform);
				// A missing drop config leaves both collections empty, so no cells are built and
				// the height stays at its base value.
				ConfDrops confDrops = ConfDrops.Get(itemData.rewardId);
				if (confDrops != null)
				{
					// Each positive resource maximum becomes a fixed reward id, in this display
					// order: gem 1, food 2, iron 3, farmer 4, exp 101.
					if (confDrops.gemMax > 0)
					{
						if (!rewardIdList.Contains(1))
						{
							rewardIdList.Add(1);
						}
						if (!dicNumInfo.ContainsKey(1))
						{
							dicNumInfo[1] = confDrops.gemMax;
						}
					}
					if (confDrops.foodMax > 0)
					{
						if (!rewardIdList.Contains(2))
						{
							rewardIdList.Add(2);
						}
						if (!dicNumInfo.ContainsKey(2))
						{
							dicNumInfo[2] = confDrops.foodMax;
						}
					}
					if (confDrops.ironMax > 0)
					{
						if (!rewardIdList.Contains(3))
						{
							rewardIdList.Add(3);
						}
						if (!dicNumInfo.ContainsKey(3))
						{
							dicNumInfo[3] = confDrops.ironMax;
						}
					}
					if (confDrops.farmerMax > 0)
					{
						if (!rewardIdList.Contains(4))
						{
							rewardIdList.Add(4);
						}
						if (!dicNumInfo.ContainsKey(4))
						{
							dicNumInfo[4] = confDrops.farmerMax;
						}
					}
					if (confDrops.exp > 0)
					{
						if (!rewardIdList.Contains(101))
						{
							rewardIdList.Add(101);
						}
						if (!dicNumInfo.ContainsKey(101))
						{
							dicNumInfo[101] = confDrops.exp;
						}
					}
					// sureItem and itemNum are parallel arrays matched by index, so itemNum must
					// be at least as long as sureItem. A repeated id keeps its first position and
					// first quantity: sureItem [7, 7] with itemNum [2, 5] gives one cell of 2.
					for (int i = 0; i < confDrops.sureItem.Length; i++)
					{
						if (!rewardIdList.Contains(confDrops.sureItem[i]))
						{
							rewardIdList.Add(confDrops.sureItem[i]);
						}
						if (!dicNumInfo.ContainsKey(confDrops.sureItem[i]))
						{
							dicNumInfo[confDrops.sureItem[i]] = confDrops.itemNum[i];
						}
					}
				}
				int itemNum = 0;
				RefreshDropsInfo(out itemNum);
				// The container grows for each extra grid row of five cells. For 7 cells,
				// ceil(1.4) = 2 rows, so the height is 223 + 80 = 303; five cells or fewer,
				// including none, keep 223.
				int rowCount = (int)Math.Ceiling((float)itemNum / 5f);
				float y = 223f;
				if (rowCount > 1)
				{
					y += (float)((rowCount - 1) * 80);
				}
				Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, y);
				Text_Score.text = itemData.personalPoint.ToString();
				// The box counts as claimed when its sn is in the received list, and as in
				// progress while HumanScore is below personalPoint. The take button shows only
				// when neither holds, and a claimed box whose score is still short shows both
				// labels.
				isAchievedBox = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Contains(itemData.sn);
				isShowProgress = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.HumanScore < itemData.personalPoint;
				Text_Achieved.gameObject.SetActive(isAchievedBox);
				Text_ScoreProgress.gameObject.SetActive(isShowProgress);
				if (isShowProgress)
				{
					Text_ScoreProgress.text = LanguageManager.Instance.GetLanguageText("alliance_activities_reward_status1");
				}
				GameButton_Take.gameObject.SetActive(!isAchievedBox && !isShowProgress);
			}
		}

		/// <summary>
		/// Recreates every reward cell from rewardIdList and counts the cells made into itemNum,
		/// which SetItemData uses for the height. Ids 1 to 4, 101 and 6 become token cells. Any
		/// other id gets one cell for each of ConfItem, ConfHero and ConfTroops that contains it,
		/// so an id found in none adds nothing and one found in two adds two.
		/// </summary>
		public void RefreshDropsInfo(out int itemNum)
		{
			lootList.Clear();
			UnityUtil.DestoryAllChild(Rect_RewardContent.transform);
			lootList.AddRange(rewardIdList);
			itemNum = 0;
			if (lootList.Count <= 0)
			{
				return;
			}
			for (int i = 0; i < lootList.Count; i++)
			{
				int k = lootList[i];
				// Ids with no stored quantity get 0.
				int num = 0;
				if (dicNumInfo.ContainsKey(k))
				{
					num = dicNumInfo[k];
				}
				if (k > 0 && k <= 4)
				{
					TokenUIItem tokenUIItem = new TokenUIItem();
					tokenUIItem.Init(Rect_RewardContent.gameObject, TokenItem);
					tokenUIItem.FillData(k, num);
					itemNum++;
				}
				else if (k == 101)
				{
					TokenUIItem tokenUIItem2 = new TokenUIItem();
					tokenUIItem2.Init(Rect_RewardContent.gameObject, TokenItem);
					tokenUIItem2.FillData(k, num);
					itemNum++;
				}
				else if (k == 6)
				{
					TokenUIItem tokenUIItem3 = new TokenUIItem();
					tokenUIItem3.Init(Rect_RewardContent.gameObject, TokenItem);
					tokenUIItem3.FillData(k, num);
					itemNum++;
				}
				else
				{
					if (ConfItem.Get(k) != null)
					{
						MatetialUIItem matetialUIItem = new MatetialUIItem();
						matetialUIItem.Init(Rect_RewardContent.gameObject, MatetialItem);
						matetialUIItem.FillData(k, num);
						itemNum++;
					}
					if (ConfHero.Get(k) != null)
					{
						HeroUIItem heroUIItem = new HeroUIItem();
						heroUIItem.Init(Rect_RewardContent.gameObject, HeroItem);
						heroUIItem.FillData(k);
						itemNum++;
					}
					if (ConfTroops.Get(k) != null)
					{
						TroopUIItem troopUIItem = new TroopUIItem();
						troopUIItem.Init(Rect_RewardContent.gameObject, TroopItem);
						troopUIItem.FillData(k);
						itemNum++;
					}
				}
			}
		}

		/// <summary>
		/// Claims the box only when the player belongs to an alliance, GVE info exists, the GVE
		/// switch is on, a box is set and its sn is not yet received. The row's widgets are not
		/// changed here; they change on the next SetItemData.
		/// </summary>
		private void OnReceiveClick()
		{
			if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0L && HotSingleton<AllianceGveModel>.Instance._allianceGveInfo != null && HotSingleton<HotApplicationModel>.Instance.AllianceGveSwitch && itemDataRemain != null && !HotSingleton<AllianceGveModel>.Instance._allianceGveInfo._GveReceivedBoxs.Contains(itemDataRemain.sn))
			{
				HotMsg.CSGevHumanReward cS_Msg = new HotMsg.CSGevHumanReward
				{
					humanTask = itemDataRemain.sn
				};
				HotNet.Send(cS_Msg, true);
				// Records the claim with DataCollectionManager, passing the box sn as text.
				Singleton<DataCollectionManager>.Instance.TaskDataCollection(60101, itemDataRemain.sn.ToString());
			}
		}

		public AllianceGveBoxRewardItemScript()
		{
		}

		/// <summary>
		/// A GameObject without a MonoSkin yields an unbound instance whose widget fields stay
		/// null.
		/// </summary>
		public AllianceGveBoxRewardItemScript(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null)
			{
				SetMonoSkin(skin);
			}
		}

		public AllianceGveBoxRewardItemScript(MonoSkin monoSkin)
		{
			SetMonoSkin(monoSkin);
		}

		/// <summary>
		/// Sets this instance as the skin's bindData so GetByComponent can return it later. It then
		/// resolves every widget and template by name and finishes wiring in AfterSetMonoSkin.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;
			Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
			Text_Achieved = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Achieved");
			Text_ScoreProgress = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_ScoreProgress");
			GameButton_Take = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Take");
			Rect_RewardContent = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("Rect_RewardContent");
			TroopItem = monoSkin.GetGameObject("TroopItem");
			HeroItem = monoSkin.GetGameObject("HeroItem");
			MatetialItem = monoSkin.GetGameObject("MatetialItem");
			TokenItem = monoSkin.GetGameObject("TokenItem");
			Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
			AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
			Start();
			monoSkin.OnDestoryEvent += OnDestroy;
		}

		/// <summary>
		/// True only when the instance exists and its MonoSkin passes Unity's object truth test,
		/// which fails once the skin has been destroyed.
		/// </summary>
		public static implicit operator bool(AllianceGveBoxRewardItemScript value)
		{
			return value != null && value.monoSkin;
		}

		/// <summary>
		/// Reuses the instance already bound to the object's MonoSkin, or otherwise creates and
		/// binds a new one.
		/// </summary>
		public static AllianceGveBoxRewardItemScript GetByComponent(GameObject go)
		{
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null && skin.bindData is AllianceGveBoxRewardItemScript)
			{
				return skin.bindData as AllianceGveBoxRewardItemScript;
			}
			return new AllianceGveBoxRewardItemScript(skin);
		}
	}
}
