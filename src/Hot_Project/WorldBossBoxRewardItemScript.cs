/*
 * Builds one reward-tier row of the world boss box panel from a HotConfMythicTitanRank config. It
 * collects the fixed ("sure") drops and a random sample of the possible drops from each referenced
 * drop table, spawns one cell per reward in a grid, and resizes the row to fit. SetMonoSkin binds
 * the wrapper to a MonoSkin: it looks up the named widgets, wires the tip button and hooks
 * OnDestroy to the skin's destroy event. SetItemData must run before RefreshDropsInfo or
 * OnRulesClick, because they read the per-tier dictionaries and itemDataRemain that it fills. The
 * nested cell classes each clone a prefab under the grid and fill it from their own config table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project {
	/// <summary>
	/// Not a MonoBehaviour, so Unity never calls Start or OnDestroy itself; AfterSetMonoSkin and
	/// the skin's destroy event call them.
	/// </summary>
	public class WorldBossBoxRewardItemScript {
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
		[SerializeField]
		private GameButton _gamebuttonTip;
		/// <summary>
		/// Local scale applied to every reward cell spawned in RefreshDropsInfo.
		/// </summary>
		private float scale=0.85f;
		/// <summary>
		/// Rewards currently displayed, rebuilt by RefreshDropsInfo with sure items first, then the
		/// random draw.
		/// </summary>
		private List<RewardShow> lootList = new List<RewardShow>();
		private int timeRemain;
		/// <summary>
		/// Config of the current tier, kept for the draw cap in GetRandomRewards and the tip text
		/// in OnRulesClick.
		/// </summary>
		private HotConfMythicTitanRank itemDataRemain;
		[HideInInspector]
		public bool randomState;
		/// <summary>
		/// Holds the sn argument; for non-league rows a tier is highlighted when its own sn equals
		/// this.
		/// </summary>
		private int rankRatio;
		/// <summary>
		/// SetItemData tests this against 1 and OnRulesClick tests it against 0, so only 0 and 1
		/// get a matching layout and tip.
		/// </summary>
		private int showType;
		/// <summary>
		/// Position of this tier, compared in OnRulesClick with the number of type 3 rank configs
		/// to find the last tier.
		/// </summary>
		private int index_Reward;
		/// <summary>
		/// Item ID to rateNum from the random drop tables, first occurrence wins; it is the
		/// displayed count, and a random draw is kept only when it is positive.
		/// </summary>
		private Dictionary<int, int> dicNumInfo = new Dictionary<int, int>();
		/// <summary>
		/// Keyed by drop ID, so a drop ID repeated in rewardId contributes its draws only once.
		/// </summary>
		private Dictionary<int, RewardItem> dicRandomData = new Dictionary<int, RewardItem>();
		/// <summary>
		/// One entry per sure item per drop, duplicates kept, so a repeated sure item gets one cell
		/// each time.
		/// </summary>
		private List<RewardShow> listSure = new List<RewardShow>();
		/// <summary>
		/// This dictionary is cleared in SetItemData, so it holds sure counts for the current
		/// tier only.
		/// </summary>
		private Dictionary<int, int> dicSureNumInfo = new Dictionary<int, int>();
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		private void Start() {
			this._gamebuttonTip.onEnableClick.AddListener(new UnityEngine.Events.UnityAction(this.OnRulesClick));
		}
		private void OnDestroy() {
			// UnityAction delegates compare equal by target and method, so this removes the
			// listener added in Start.
			this._gamebuttonTip.onEnableClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnRulesClick));
		}
		/// <summary>
		/// Resets all per-tier state, reads every drop in rewardId, then builds the cells, sizes
		/// the row and sets highlight and label for the given type.
		/// </summary>
		public void SetItemData(HotConfMythicTitanRank itemData, int index, int sn, int type = 0) {
			// A null config leaves the previous state and cells in place.
			if (itemData == null) return;
			this.index_Reward = index;
			this.showType = type;
			this.rankRatio = sn;
			this.dicNumInfo.Clear();
			this.dicRandomData.Clear();
			this.listSure.Clear();
			this.dicSureNumInfo.Clear();
			this.itemDataRemain = itemData;
			UnityUtil.DestoryAllChild(this.itemScrollView.transform);
			if (!string.IsNullOrEmpty(itemData.boxImage)) {
				this.box.sprite = ReplaceAssetManager.LoadSprite(IconType.Box, itemData.boxImage);
			}
			for (int i = 0; i < itemData.rewardId.Length; i++) {
				ConfDrops drop = ConfDrops.Get(itemData.rewardId[i]);
				if (drop == null) continue;
				// sureItem and itemNum are read as parallel arrays, so itemNum must be at least as
				// long as sureItem.
				for (int j = 0; j < drop.sureItem.Length; j++) {
					RewardShow rewardShow = new RewardShow();
					rewardShow.ID = drop.sureItem[j];
					rewardShow.isSure = true;
					this.listSure.Add(rewardShow);
					// The first count wins for a repeated sure ID: item 5 with 10 in one drop and
					// 20 in a later one shows 10 on both cells.
					if (!this.dicSureNumInfo.ContainsKey(drop.sureItem[j])) {
						this.dicSureNumInfo[drop.sureItem[j]] = drop.itemNum[j];
					}
				}
				RewardItem rd = new RewardItem();
				// Only the first element of item1Num is used as the number of draws for this drop.
				rd.randomTimes = drop.item1Num[0];
				ConfItemDrop item = ConfItemDrop.Get(drop.item1DropID);
				if (item != null) {
					rd.listID.AddRange(item.itemID);
					for (int j = 0; j < item.itemID.Length; j++) {
						// itemID and rateNum are parallel; a later table listing the same ID does
						// not change its count.
						if (!this.dicNumInfo.ContainsKey(item.itemID[j])) {
							this.dicNumInfo[item.itemID[j]] = item.rateNum[j];
						}
					}
				}
				if (!this.dicRandomData.ContainsKey(itemData.rewardId[i])) {
					this.dicRandomData[itemData.rewardId[i]] = rd;
				}
			}
			// Each of these two calls makes its own random draw, and the row height uses the count
			// from the second one.
			this.RefreshDropsInfo();
			this.SetAwardItems();
			if (type == 1) {
				// Highlights the tier when selfLeagueRank equals rankMax, lies after rankMax up to
				// rankMin, or lies after rankMax when rankMin is 0 (open-ended). Tier 4–10
				// highlights ranks 4 to 10; tier 51 with rankMin 0 highlights 51 and every later
				// rank.
				if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank == itemData.rankMax || (HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank > itemData.rankMax && HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank <= itemData.rankMin) || (itemData.rankMin == 0 && HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank > itemData.rankMax)) {
					this.slefRankTip.gameObject.SetActive(true);
					this.box.gameObject.SetActive(true);
					this.goldBg.gameObject.SetActive(true);
					this.animObj.gameObject.SetActive(true);
				} else {
					this.box.gameObject.SetActive(true);
					this.slefRankTip.gameObject.SetActive(false);
					this.goldBg.gameObject.SetActive(false);
					this.animObj.gameObject.SetActive(false);
				}
				var level = string.Empty;
				// A tier for rank 1 alone formats its name text with rankMax. A bounded tier shows
				// one number or a localized range. An open-ended tier shows rankMax followed by a
				// localized suffix.
				if (itemData.rankMax == 1 && itemData.rankMax == itemData.rankMin) {
					level = string.Format(LanguageManager.Instance.GetLanguageText(itemData.name), itemData.rankMax);
				} else if (itemData.rankMin > 0) {
					level = itemData.rankMax == itemData.rankMin ? itemData.rankMax.ToString() : string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_alliance_top_rank", itemData.rankMax, itemData.rankMin));
				} else {
					level = itemData.rankMax.ToString() + " " + LanguageManager.Instance.GetLanguageText("event_quest_ranks_002");
				}
				this.levelText.text = level;
			} else {
				// Non-league rows highlight the tier whose sn matches the sn passed to
				// SetItemData.
				if (itemData.sn == this.rankRatio) {
					this.slefRankTip.gameObject.SetActive(true);
					this.box.gameObject.SetActive(true);
					this.goldBg.gameObject.SetActive(true);
					this.animObj.gameObject.SetActive(true);
				} else {
					this.box.gameObject.SetActive(true);
					this.slefRankTip.gameObject.SetActive(false);
					this.goldBg.gameObject.SetActive(false);
					this.animObj.gameObject.SetActive(false);
				}
				// The tier's rate is passed as an argument to its name text.
				this.levelText.text = LanguageManager.Instance.GetLanguageText(itemData.name, itemData.rate.ToString());
			}
			this.randomState = true;
		}
		/// <summary>
		/// Fits seven cells per row: 300 for the first row plus 106 per extra row. For 3 sure and 9
		/// random items, ceil(12/7) = 2 rows, giving 406. No items gives 0 rows, clamped to 1,
		/// giving 300. The width is kept.
		/// </summary>
		private void SetAwardItems() {
			int rowCount = (int)Math.Ceiling((this.GetRandomRewards().Count() + this.listSure.Count) / 7f);
			rowCount = rowCount <= 1 ? 1 : rowCount;
			float height = 300;
			if (rowCount > 1) {
				height += (rowCount - 1) * 106;
			}
			this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, height);
		}
		/// <summary>
		/// Each call makes a fresh random draw, so calling it again can change which random items
		/// are shown.
		/// </summary>
		public void RefreshDropsInfo() {
			this.lootList.Clear();
			UnityUtil.DestoryAllChild(this.itemScrollView.transform);
			this.lootList.AddRange(this.listSure);
			this.lootList.AddRange(this.GetRandomRewards());
			if (this.lootList.Count > 0) {
				for (int i = 0; i < this.lootList.Count; i++) {
					var itemId = this.lootList[i].ID;
					var num = 0;
					// Sure entries take their count from dicSureNumInfo. Random entries, and sure
					// ones not found there, fall back to dicNumInfo, otherwise 0.
					if (this.lootList[i].isSure && this.dicSureNumInfo.ContainsKey(itemId)) {
						num = this.dicSureNumInfo[itemId];
					} else if (this.dicNumInfo.ContainsKey(itemId)) {
						num = this.dicNumInfo[itemId];
					}
					// IDs 1 to 3, 6 and 101 go to a token cell backed by ConfGameResource; every
					// other ID is looked up in the item tables below.
					if ((itemId > 0 && itemId < 4) || itemId == 101 || itemId == 6) {
						TokenUIItem itemToken = new TokenUIItem();
						itemToken.Init(this.itemScrollView.gameObject, this.TokenItem, this.scale);
						itemToken.FillData(itemId, num);
					} else {
						// The item, hero and troop tables are checked independently. An ID found
						// in several tables gets one cell per table, and an ID found in none gets
						// no cell. Hero and troop cells show no count.
						var itemMat = ConfItem.Get(itemId);
						if (itemMat != null) {
							var item = new MatetialUIItem();
							item.Init(this.itemScrollView.gameObject, this.MatetialItem, this.scale);
							item.FillData(itemId, num);
						}
						var itemHero = ConfHero.Get(itemId);
						if (itemHero != null) {
							var item = new HeroUIItem();
							item.Init(this.itemScrollView.gameObject, this.HeroItem, this.scale);
							item.FillData(itemId);
						}
						var itemTroop = ConfTroops.Get(itemId);
						if (itemTroop != null) {
							var item = new TroopUIItem();
							item.Init(this.itemScrollView.gameObject, this.TroopItem, this.scale);
							item.FillData(itemId);
						}
					}
				}
			}
		}
		/// <summary>
		/// For each drop, draws randomTimes times, uniformly and with replacement, from its
		/// candidate IDs, so duplicates can appear. A draw is kept only when its dicNumInfo value
		/// is positive. With rewardShownum 8 and 4 sure items, at most 4 random items come back.
		/// </summary>
		public List<RewardShow> GetRandomRewards() {
			List<RewardShow> getRewards = new List<RewardShow>();
			foreach (var item in this.dicRandomData) {
				System.Random _rd0 = new System.Random();
				// A drop whose ConfItemDrop was missing has an empty listID and gives no draws.
				for (int i = 0; i < item.Value.randomTimes && item.Value.listID.Count > 0; i++) {
					// Next excludes its upper bound, so the index always falls inside listID.
					int getRd0 = _rd0.Next(0, item.Value.listID.Count);
					if (this.dicNumInfo.ContainsKey(item.Value.listID[getRd0]) && this.dicNumInfo[item.Value.listID[getRd0]] > 0) {
						var rewardShow = new RewardShow();
						rewardShow.ID = item.Value.listID[getRd0];
						getRewards.Add(rewardShow);
					}
					// The cap is checked after each draw. If rewardShownum does not exceed the
					// sure count, the first draw already returns, so at most one random item
					// appears.
					if (getRewards.Count >= this.itemDataRemain.rewardShownum - this.listSure.Count) return getRewards;
				}
			}
			return getRewards;
		}
		/// <summary>
		/// Builds a header and a detail text from the tier's tip fields and shows them in a large
		/// tip 200 units below the tip button.
		/// </summary>
		private void OnRulesClick() {
			StringBuilder headSb = new StringBuilder();
			StringBuilder detailSb = new StringBuilder();
			if (this.showType == 0) {
				List<string> timeList = new List<string>();
				// Each title key is localized and joined with newlines, with no newline after the
				// last one.
				for (int i = 0; i < this.itemDataRemain.tipsTitle.Length; i++) {
					if (i < this.itemDataRemain.tipsTitle.Length - 1) {
						headSb.Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsTitle[i].ToString())).Append("\n");
					} else {
						headSb.Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsTitle[i].ToString()));
					}
				}
				detailSb.Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc1)).Append("\n").Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc2)).Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc3), timeList.ToArray()));
			} else {
				// Every tier except the last gets a range header formatted from tipsTitle[0] with
				// rankMax and rankMin. With 5 type 3 configs, indices 0 to 3 get the range and
				// index 4 gets rankMax plus the suffix.
				var count = HotConfMythicTitanRank.array.FindAll(item => { return item.type == 3; }).Count;
				if (this.index_Reward < count - 1) {
					headSb.Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsTitle[0].ToString()), this.itemDataRemain.rankMax, this.itemDataRemain.rankMin)).Append("\n");
				} else {
					headSb.Append(this.itemDataRemain.rankMax).Append(" ").Append(LanguageManager.Instance.GetLanguageText("event_quest_ranks_002")).Append("\n");
				}
				// Unlike the showType 0 branch, this puts a blank line between the first and
				// second descriptions.
				detailSb.Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc1)).Append("\n").Append("\n").Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc2)).Append("\n").Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc3)));
			}
			TipManager.Instance.ShowBigCommonTip(headSb.ToString(), detailSb.ToString(), new Vector2(0, _gamebuttonTip.transform.position.y - 200));
		}
		public WorldBossBoxRewardItemScript() {
		}
		/// <summary>
		/// If the GameObject has no MonoSkin, nothing is bound and every widget field stays null.
		/// </summary>
		public WorldBossBoxRewardItemScript(GameObject go) {
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null) {
				SetMonoSkin(skin);
			}
		}
		public WorldBossBoxRewardItemScript(MonoSkin monoSkin) {
			SetMonoSkin(monoSkin);
		}
		/// <summary>
		/// Storing this as the skin's bindData lets GetByComponent return the same wrapper later.
		/// Widgets are fetched by the names below, so the prefab must use them.
		/// </summary>
		public void SetMonoSkin(MonoSkin monoSkin) {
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
		public void AfterSetMonoSkin() {
			Start();
			// Ties listener removal to the skin's lifetime, since Unity will not call OnDestroy on
			// this class.
			this.monoSkin.OnDestoryEvent += new Action(OnDestroy);
		}
		/// <summary>
		/// True only when bound to a skin, so a check like `if (item)` tests the binding as well as
		/// null.
		/// </summary>
		public static implicit operator bool(WorldBossBoxRewardItemScript value) {
			return value != null && value.monoSkin != null;
		}
		/// <summary>
		/// Reuses the wrapper already bound to the GameObject's MonoSkin; otherwise creates a new
		/// one and binds it.
		/// </summary>
		public static WorldBossBoxRewardItemScript GetByComponent(GameObject go) {
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null && skin.bindData is WorldBossBoxRewardItemScript) {
				return skin.bindData as WorldBossBoxRewardItemScript;
			}
			return new WorldBossBoxRewardItemScript(skin);
		}
		/// <summary>
		/// isSure marks fixed drops so RefreshDropsInfo reads their count from the sure-count
		/// table.
		/// </summary>
		public class RewardShow {
			public int ID;
			public bool isSure;
		}
		/// <summary>
		/// The draw settings of one drop table: how many draws to make and the candidate IDs.
		/// </summary>
		public class RewardItem {
			public int randomTimes;
			public List<int> listID = new List<int>();
		}
		/// <summary>
		/// Troop cell: Init clones the prefab under the grid at the given scale, and FillData shows
		/// the card and stars, or hides the cell when the troop config is missing.
		/// </summary>
		public class TroopUIItem : UIWindow{
			public GameObject Go;
			private int TroopId;
			private Image Image_Icon;
			Image[] Image_Stars = new Image[5];
			private GameButton GameButton_Bg;
			public void Init(GameObject parent,GameObject prefab,float scale=1){
				Go = UGUIHelper.AddChild(parent, prefab, true);
				Go.transform.localScale = Vector3.one * scale;
				Go.SetActive(true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				for(int i=0;i<Image_Stars.Length;i++){
					// Expects children named Image_Star1 through Image_Star5.
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1).ToString(), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}
			public void FillData(int troopId){
				TroopId = troopId;
				ConfTroops conf = ConfTroops.Get(TroopId);
				if (conf != null) {
					Go.SetActive(true);
					Image_Icon.sprite = ReplaceAssetManager.LoadSprite (IconType.Hero, conf.card);
					for (int i = 0; i < Image_Stars.Length; i++) {
						// Star i is shown when i < star, so 3 stars show the first three slots,
						// and any value above 5 shows all five.
						Image_Stars [i].gameObject.SetActive (i < conf.star);
					}
				} else {
					Go.SetActive (false);
				}
			}
			/// <summary>
			/// Opens the troop info window in preview mode for the stored troop ID.
			/// </summary>
			void OnClickButtonBg(object obj){
				TroopData data = new TroopData();
				data.InitDataByListID(TroopId, 1);
				WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param()
				{
					TroopData = data,
					OpenTroopInfoType = OpenTroopInfoType.Preview,
				});
			}
		}
		/// <summary>
		/// Hero cell: same clone-and-fill flow as the troop cell, plus a relation frame sprite
		/// taken from the hero's relation config.
		/// </summary>
		public class HeroUIItem : UIWindow{
			public GameObject Go;
			private int HeroId;
			private Image Image_Head;
			private Image Image_Relation;
			Image[] Image_Stars = new Image[5];
			private GameButton GameButton_Bg;
			public void Init(GameObject parent,GameObject prefab,float scale=1){
				Go = UGUIHelper.AddChild(parent, prefab, true);
				Go.transform.localScale = Vector3.one * scale;
				Go.SetActive(true);
				Image_Head = FindChildComponent<Image>("head/Image_Head", Go);
				Image_Relation = FindChildComponent<Image>("Image_Relation", Go);
				for(int i=0;i<Image_Stars.Length;i++){
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1).ToString(), Go);
				}
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}
			public void FillData(int heroId){
				HeroId = heroId;
				ConfHero hero = ConfHero.Get(HeroId);
				if (hero != null) {
					Go.SetActive(true);
					Image_Head.sprite = ReplaceAssetManager.LoadSprite(IconType.Itembag, hero.icon);
					ConfRelation confRelation = ConfRelation.Get (hero.relation);
					// Without a relation config, the frame keeps whatever sprite the prefab or an
					// earlier fill left.
					if (confRelation != null) {
						Image_Relation.sprite = ReplaceAssetManager.LoadSprite (IconType.UIHero, confRelation.cardFrameImage);
					}
					for (int i = 0; i < Image_Stars.Length; i++) {
						Image_Stars [i].gameObject.SetActive (i < hero.star);
					}
				} else {
					Go.SetActive (false);
				}
			}
			void OnClickButtonBg(object obj){
				HeroData heroData = new HeroData();
				heroData.InitDataBySn(HeroId, 1, 1, 0, 1);
				WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
				{
					HeroData = heroData,
					OpenHeroInfoType = OpenHeroInfoType.Preview,
				});
			}
		}
		/// <summary>
		/// Material cell: shows the icon, stars and a localized count built with
		/// NumHelper.ToBoxNumberString.
		/// </summary>
		public class MatetialUIItem : UIWindow{
			public GameObject Go;
			private int ItemId;
			private int Num;
			private Image Image_Icon;
			private TextMeshProUGUI Text_Num;
			Image[] Image_Stars = new Image[5];
			private GameButton GameButton_Bg;
			public void Init(GameObject parent,GameObject prefab,float scale=1){
				Go = UGUIHelper.AddChild(parent, prefab, true);
				Go.transform.localScale = Vector3.one * scale;
				Go.SetActive(true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				for(int i=0;i<Image_Stars.Length;i++){
					Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1).ToString(), Go);
				}
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}
			public void FillData(int itemId,int num){
				ItemId = itemId;
				Num = num;
				ConfItem conf = ConfItem.Get(ItemId);
				if (conf != null) {
					Go.SetActive(true);
					Image_Icon.sprite = ReplaceAssetManager.LoadSprite (IconType.ItemIcon, conf.icon);
					for (int i = 0; i < Image_Stars.Length; i++) {
						Image_Stars [i].gameObject.SetActive (i < conf.star);
					}
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
				} else {
					Go.SetActive (false);
				}
			}
			/// <summary>
			/// Shows the item tip slightly below the cell, using the same count as the cell.
			/// </summary>
			void OnClickButtonBg(object obj){
				ItemData itemData = new ItemData();
				itemData.InitDataBySn(ItemId, Num);
				TipManager.Instance.ShowItemTip(itemData, new Vector2(Go.transform.position.x,Go.transform.position.y-0.4f));
			}
		}
		/// <summary>
		/// Token cell for game resources: icon and localized count, with no stars.
		/// </summary>
		public class TokenUIItem : UIWindow{
			public GameObject Go;
			private int TokenId;
			private int Num;
			private Image Image_Icon;
			private TextMeshProUGUI Text_Num;
			private GameButton GameButton_Bg;
			public void Init(GameObject parent,GameObject prefab,float scale=1){
				Go = UGUIHelper.AddChild(parent, prefab, true);
				Go.transform.localScale = Vector3.one * scale;
				Go.SetActive(true);
				Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
				Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
				GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
				GameButton_Bg.AddListener(OnClickButtonBg);
			}
			public void FillData(int tokenId,int num){
				TokenId = tokenId;
				Num = num;
				ConfGameResource conf = ConfGameResource.Get(TokenId);
				if (conf != null) {
					Go.SetActive(true);
					Image_Icon.sprite = ReplaceAssetManager.LoadSprite (IconType.Currency, conf.resIcon);
					Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
				} else {
					Go.SetActive (false);
				}
			}
			void OnClickButtonBg(object obj){
				// Looks the resource config up again to find its help entry, then shows that
				// entry's localized title and content slightly above and right of the cell.
				ConfUiHelp confBroder = ConfUiHelp.Get (ConfGameResource.Get (TokenId).tipsId);
				TipManager.Instance.ShowCommonTip(
					LanguageManager.Instance.GetLanguageText (confBroder.title),
					LanguageManager.Instance.GetLanguageText (confBroder.content),
					new Vector2 (Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f));
			}
		}
	}
}
