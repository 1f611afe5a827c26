/*
 * Builds one reward-box cell for a balance bonus: SetItemData merges the drop tables named by the
 * bonus config into an ordered list of reward ids and a map of amounts, and RefreshDropsInfo then
 * rebuilds the grid with one cell per id. Each cell comes from one of four nested types. Each type
 * clones its prefab under the grid, finds its child widgets by name, fills them from a config
 * table and opens a detail window or tip on click. SetMonoSkin has to bind the widget fields
 * first, because SetItemData and RefreshDropsInfo read them without null checks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using SuperScrollView;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BalanceLittleBoxRewardItemScript
    {
        public UnityEngine.UI.Image box;
        public UnityEngine.UI.Image goldBg;
        public TMPro.TextMeshProUGUI levelText;

        /// <summary>
        /// Prefab templates that RefreshDropsInfo clones, one for each cell kind; a copy is made
        /// for each reward, so these templates are not shown themselves.
        /// </summary>
        public UnityEngine.GameObject TroopItem;
        public UnityEngine.GameObject HeroItem;
        public UnityEngine.GameObject MatetialItem;
        public UnityEngine.GameObject TokenItem;

        private int timeRemain = 0;
        private ConfBalanceBonus itemDataRemain = null;
        private int indexRemain = 0;
        public bool randomState = false;

        /// <summary>
        /// Working copy of rewardIdList that RefreshDropsInfo refills on each rebuild.
        /// </summary>
        private List<int> lootList = new List<int>();
        /// <summary>
        /// Reward id to amount to display. The first drop entry that mentions an id sets its
        /// amount, and later entries never overwrite it.
        /// </summary>
        private Dictionary<int, int> dicNumInfo = new Dictionary<int, int>();
        /// <summary>
        /// A null config returns at once and leaves the previous cells and data in place. Otherwise
        /// both collections are cleared first, so ids from an earlier config cannot leak into this
        /// one.
        /// </summary>
        public void SetItemData(ConfBalanceBonus itemData, int index)
        {
            if (itemData == null)
                return;

            dicNumInfo.Clear();
            rewardIdList.Clear();
            itemDataRemain = itemData;
            indexRemain = index;

            // Particles show only when boxEffect is exactly 1; every other value hides them.
            if (itemData.boxEffect == 1)
                this.particleObj.SetActive(true);
            else
                this.particleObj.SetActive(false);

            UnityUtil.DestoryAllChild(this.itemScrollView.transform);
            for (int i = 0; i < itemData.rewardId.Length; i++)
            {
                // Reward ids with no ConfDrops entry are skipped without any cell.
                ConfDrops confDrops = ConfDrops.Get(itemData.rewardId[i]);
                if (confDrops != null)
                {
                    // The four resource maxima map to fixed ids 1–4 in the order gem, food, iron,
                    // farmer. For example, if drop A has gemMax 50 and drop B has gemMax 80, the
                    // list holds 1 once and its amount is 50.
                    if(confDrops.gemMax > 0)
                    {
                        if (!rewardIdList.Contains(1))
                            rewardIdList.Add(1);

                        if (!dicNumInfo.ContainsKey(1))
                            dicNumInfo[1] = confDrops.gemMax;
                    }
                    
                    if(confDrops.foodMax > 0)
                    {
                        if (!rewardIdList.Contains(2))
                            rewardIdList.Add(2);

                        if (!dicNumInfo.ContainsKey(2))
                            dicNumInfo[2] = confDrops.foodMax;
                    }
                    
                    if(confDrops.ironMax > 0)
                    {
                        if (!rewardIdList.Contains(3))
                            rewardIdList.Add(3);

                        if (!dicNumInfo.ContainsKey(3))
                            dicNumInfo[3] = confDrops.ironMax;
                    }
                    
                    if (confDrops.farmerMax > 0)
                    {
                        if (!rewardIdList.Contains(4))
                            rewardIdList.Add(4);

                        if (!dicNumInfo.ContainsKey(4))
                            dicNumInfo[4] = confDrops.farmerMax;
                    }
                    
                    // Experience uses the ResourceType.EXP enum value as its id, so
                    // RefreshDropsInfo can send it to the token cell as well.
                    if (confDrops.exp > 0)
                    {
                        if (!rewardIdList.Contains((int)ResourceType.EXP))
                            rewardIdList.Add((int)ResourceType.EXP);

                        if (!dicNumInfo.ContainsKey((int)ResourceType.EXP))
                            dicNumInfo[(int)ResourceType.EXP] = confDrops.exp;
                    }

                    // sureItem and itemNum are read at the same index j, so itemNum must be at
                    // least as long as sureItem. Ids keep the order in which they first appear:
                    // the first drop's resources, then its sure items, then whatever is new in the
                    // next drop.
                    for (int j = 0; j < confDrops.sureItem.Length; j++)
                    {
                        if (!rewardIdList.Contains(confDrops.sureItem[j]))
                            rewardIdList.Add(confDrops.sureItem[j]);

                        if (!dicNumInfo.ContainsKey(confDrops.sureItem[j]))
                            dicNumInfo[confDrops.sureItem[j]] = confDrops.itemNum[j];
                    }
                }
            }

            RefreshDropsInfo();

            // The gold background marks a box whose sn is in the model's _BalanceTakeBoxs
            // collection.
            if (HotSingleton<RaidsBalanceModel>.Instance._BalanceTakeBoxs.Contains(itemData.sn))
                this.goldBg.gameObject.SetActive(true);
            else
                this.goldBg.gameObject.SetActive(false);

            // The label is the localized text with the config's value inserted as its argument.
            this.levelText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_bonus_points_explain", itemData.value.ToString());
        }

        /// <summary>
        /// Rebuilds the grid from rewardIdList and dicNumInfo as SetItemData left them, so it can
        /// be called again to redraw the same data. An empty list leaves the grid with no children.
        /// </summary>
        public void RefreshDropsInfo()
        {
            lootList.Clear();
            UnityUtil.DestoryAllChild(this.itemScrollView.transform);
            lootList.AddRange(this.rewardIdList);
            if (lootList.Count > 0)
            {
                for (int i = 0; i < lootList.Count; i++)
                {
                    int itemDropId = lootList[i];
                    int num = 0;
                    // An id with no recorded amount is shown as 0.
                    if (dicNumInfo.ContainsKey(itemDropId))
                        num = dicNumInfo[itemDropId];
                    // && binds tighter than ||, so this reads (1 ≤ id ≤ 4) || EXP || BalanceToken.
                    // For example, id 3 and the EXP id go to a token cell, while id 5 (if it is
                    // neither EXP nor BalanceToken) falls through to the table checks below.
                    if (itemDropId > 0 && itemDropId <= 4 || (itemDropId == (int)ResourceType.EXP) || (itemDropId == (int)ItemType.BalanceToken))
                    { 
                        var uiItem = new TokenUIItem();
                        uiItem.Init(this.itemScrollView.gameObject, TokenItem);
                        uiItem.FillData(itemDropId, num);
                    }
                    else
                    {
                        // The three lookups are independent rather than else-if. An id found in
                        // several tables gets one cell for each match, and an id found in none
                        // gets no cell at all.
                        ConfItem item = ConfItem.Get(itemDropId);
                        if (item != null)
                        {
                            var uiItem = new MatetialUIItem();
                            uiItem.Init(this.itemScrollView.gameObject, MatetialItem);
                            uiItem.FillData(itemDropId, num);
                        }
                        ConfHero hero = ConfHero.Get(itemDropId);
                        if (hero != null)
                        {
                            var uiItem = new HeroUIItem();
                            uiItem.Init(this.itemScrollView.gameObject, HeroItem);
                            uiItem.FillData(itemDropId);
                        }

                        ConfTroops troop = ConfTroops.Get(itemDropId);
                        if (troop != null)
                        {
                            var uiItem = new TroopUIItem();
                            uiItem.Init(this.itemScrollView.gameObject, TroopItem);
                            uiItem.FillData(itemDropId);
                        }
                    }
                }
            }
        }

        #region Data from MonoSkin
        /// <summary>
        /// Reward ids in first-seen order with no repeats; SetItemData fills it and
        /// RefreshDropsInfo reads it.
        /// </summary>
        List<int> rewardIdList = new List<int>();
        public UnityEngine.UI.GridLayoutGroup itemScrollView;
        public TMPro.TextMeshProUGUI tipText;
        public GameObject particleObj;
        public TextMeshProUGUI Text_scoretitle;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BalanceLittleBoxRewardItemScript()
        {
        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin. Otherwise every widget field stays null
        /// and the implicit bool conversion returns false.
        /// </summary>
        public BalanceLittleBoxRewardItemScript(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public BalanceLittleBoxRewardItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Setting bindData to this lets GetByComponent return this same wrapper later. Each widget
        /// is looked up by its child name, and then the empty AfterSetMonoSkin hook runs.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            box = monoSkin.GetComponentInMonoSkin<Image>("box");
            goldBg = monoSkin.GetComponentInMonoSkin<Image>("goldBg");
            levelText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("levelText");
            tipText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("tipText");
            itemScrollView = monoSkin.GetComponentInMonoSkin<GridLayoutGroup>("itemScrollView");
            TroopItem = monoSkin.GetGameObject("TroopItem");
            HeroItem = monoSkin.GetGameObject("HeroItem");
            MatetialItem = monoSkin.GetGameObject("MatetialItem");
            TokenItem = monoSkin.GetGameObject("TokenItem");
            particleObj = monoSkin.GetGameObject("particleObj");
            Text_scoretitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_scoretitle");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        /// <summary>
        /// Lets callers write if (item); it is false both for null and for a wrapper that was never
        /// bound to a MonoSkin.
        /// </summary>
        public static implicit operator bool(BalanceLittleBoxRewardItemScript value)
        {
            return value != null && value.monoSkin != null;
        }

        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin, and creates and binds a new
        /// one only when none is stored.
        /// </summary>
        public static BalanceLittleBoxRewardItemScript GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BalanceLittleBoxRewardItemScript)
                return skin.bindData as BalanceLittleBoxRewardItemScript;
            return new BalanceLittleBoxRewardItemScript(skin);
        }

        #endregion

        
        /// <summary>
        /// Troop cell. Init must run before FillData, because Init creates Go and looks up the
        /// icon, star images and button that FillData and the click handler use.
        /// </summary>
        public class TroopUIItem : UIWindow
        {
            private int TroopId;

            public GameObject Go;
            private Image Image_Icon;
            private Image[] Image_Stars = new Image[5];
            private GameButton GameButton_Bg;

            public void Init(GameObject parent, GameObject prefab)
            {
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);
                Image_Icon = base.FindChildComponent<Image>("Image_Icon", Go);

                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    // Star children are named Image_Star1 to Image_Star5, matching the five array
                    // slots.
                    Image_Stars[i] = base.FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }

                GameButton_Bg = base.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int troopId)
            {
                TroopId = troopId;
                ConfTroops troopConf = ConfTroops.Get(TroopId);
                if (troopConf != null)
                {
                    Go.SetActive(true);

                    Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HalfTroopCard, troopConf.card);

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        // Shows the first star count of stars; for example, star 3 leaves
                        // Image_Star1–3 visible and hides 4 and 5.
                        Image_Stars[i].gameObject.SetActive(i < troopConf.star);
                    }
                }
                else
                {
                    // An unknown troop id hides the cell but leaves it in the grid.
                    Go.SetActive(false);
                }
            }
            
            /// <summary>
            /// Builds troop data from the id stored by FillData and opens the troop info window in
            /// the Normal mode.
            /// </summary>
            private void OnClickButtonBg(object obj)
            {
                TroopData troopData = new TroopData();
                troopData.InitDataByListID(TroopId);
                var param = new Window_TroopInfoScript.Param()
                {
                    TroopData = troopData,
                    OpenTroopInfoType = OpenTroopInfoType.Normal
                };
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, param);
            }
        }

        /// <summary>
        /// Hero cell. It works like the troop cell, but shows a head icon and a relation frame and
        /// opens the hero info window in Balance mode.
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
                Go.SetActive(true);
                Image_Head = base.FindChildComponent<Image>("head/Image_Head", Go);
                Image_Relation = base.FindChildComponent<Image>("Image_Relation", Go);

                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i] = base.FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }

                GameButton_Bg = base.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int heroId)
            {
                HeroId = heroId;
                ConfHero heroConf = ConfHero.Get(HeroId);
                if (heroConf != null)
                {
                    Go.SetActive(true);

                    Sprite spriteIcon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Avatar, heroConf.icon);
                    Image_Head.sprite = spriteIcon;
                    ConfRelation confRelation = ConfRelation.Get(heroConf.relation);
                    // Without a relation entry, the frame keeps whatever sprite the prefab already
                    // had.
                    if (confRelation != null)
                    {
                        Sprite spriteRelation = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroCardFrame, confRelation.cardFrameImage);
                        Image_Relation.sprite = spriteRelation;
                    }

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        Image_Stars[i].gameObject.SetActive(i < heroConf.star);
                    }
                }
                else
                {
                    Go.SetActive(false);
                }
            }
            
            private void OnClickButtonBg(object obj)
            {
                HeroData heroData = new HeroData();
                // Creates hero data from the stored id with fixed arguments, so the window shows a
                // preset hero rather than one the player owns.
                heroData.InitDataBySn(HeroId, 1, 1, 0, 1);
                var param = new Window_HeroInfoScript.Param()
                {
                    HeroData = heroData,
                    OpenHeroInfoType = OpenHeroInfoType.Balance
                };
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, param);
            }
        }

        /// <summary>
        /// Item cell. It keeps the amount in Num so the click tip can show it.
        /// </summary>
        public class MatetialUIItem : UIWindow
        {
            private int ItemId;

            public GameObject Go;
            private Image Image_Icon;
            private Image[] Image_Stars = new Image[5];
            private TextMeshProUGUI Text_Num;
            private GameButton GameButton_Bg;
            private int Num;

            public void Init(GameObject parent, GameObject prefab)
            {
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);
                Image_Icon = base.FindChildComponent<Image>("Image_Icon", Go);

                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i] = base.FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }
                Text_Num = base.FindChildComponent<TextMeshProUGUI>("Text_Num", Go);

                GameButton_Bg = base.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int itemId, int num)
            {
                ItemId = itemId;
                Num = num;
                ConfItem itemConf = ConfItem.Get(ItemId);
                if (itemConf != null)
                {
                    Go.SetActive(true);

                    Sprite spriteIcon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, itemConf.icon);
                    Image_Icon.sprite = spriteIcon;

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        Image_Stars[i].gameObject.SetActive(i < itemConf.star);
                    }

                    // The amount is formatted by NumHelper.ToBoxNumberString and then put into the
                    // localized template.
                    Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
                }
                else
                {
                    Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                ItemData bagItem = new ItemData();
                bagItem.InitDataBySn(ItemId, Num);
                // The tip is placed 0.4 units below the cell's world position.
                TipManager.Instance.ShowItemTip(bagItem, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.4f), 0, false, PageTipType.None);
            }
        }

        /// <summary>
        /// Resource and token cell. Its id is looked up in ConfGameResource, not ConfItem, which is
        /// why ids 1–4, EXP and BalanceToken are routed here.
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
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);
                Image_Icon = FindChildComponent<Image>("Image_Icon", Go);
                Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
                GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int tokenId, int num)
            {
                TokenId = tokenId;
                Num = num;
                ConfGameResource gameResource = ConfGameResource.Get(TokenId);
                if (gameResource != null)
                {
                    Go.SetActive(true);
                    Sprite spriteIcon = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ResourcesIcon, gameResource.resIcon);
                    Image_Icon.sprite = spriteIcon;
                    Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
                }
                else
                {
                    Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                // Looks up the resource again to get its tipsId, then shows the localized help
                // title and content 0.2 units right of and 0.9 units above the cell.
                ConfUiHelp help = ConfUiHelp.Get(ConfGameResource.Get(TokenId).tipsId);
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(help.title), LanguageManager.Instance.GetLanguageText(help.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f), 0.5f);
            }
        }
    }

}
