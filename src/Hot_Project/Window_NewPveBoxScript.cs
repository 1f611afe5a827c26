/*
 * Shows the rewards of one chest as a grid of tiles and lets the player either claim the chest or
 * just dismiss the window. OnOpen reads a Param holding the quest, the chest's reward config and a
 * claim flag. It hides window 7005 when no quest came through and otherwise calls
 * RefreshAllContent. That method clears the content node, looks up the chest's drop config and
 * builds one tile per reward with the four nested tile classes; the tile count then picks the grid
 * shape. Each tile clones a template, fills itself from a config table and opens a detail window
 * or tip when clicked. The claim button sends CSNewPveTakeBox with the quest id and the chest sn,
 * then hides window 7005.
 */
using msg;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// RefreshAllContent relies on the buttons, templates and grid that OnInit looks up, so OnInit
    /// has to have run before the window opens.
    /// </summary>
    public class Window_NewPveBoxScript : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Get;
        private GameButton GameButton_Ok;
        private GameObject Rect_Rewards;
        private GameObject Rect_RewardsContent;
        /// <summary>
        /// Templates found under Rect_Rewards; every reward tile is a clone of one of these, added
        /// under Rect_RewardsContent.
        /// </summary>
        private GameObject TroopItem;
        private GameObject HeroItem;
        private GameObject MatetialItem;
        private GameObject TokenItem;
        /// <summary>
        /// Reshaped at the end of RefreshAllContent according to how many tiles were built.
        /// </summary>
        private GridLayoutGroup ContentGrid;

        /// <summary>
        /// Copied from Param in OnOpen; its Id becomes the activitySN of the claim request.
        /// </summary>
        private QuestInfo questInfo;
        /// <summary>
        /// Supplies the dropId that lists the rewards and the sn sent as boxId when claiming.
        /// </summary>
        private HotConfSingleSeasonReward chestReward;
        /// <summary>
        /// Chooses which one of GameButton_Get and GameButton_Ok is shown.
        /// </summary>
        private bool canGet;


        /// <summary>
        /// One troop reward tile. Init must run before FillData, because FillData writes to Go and
        /// to the images that Init finds.
        /// </summary>
        public class TroopUIItem : UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            /// <summary>
            /// Five star slots, filled by Init from children named Image_Star1 to Image_Star5.
            /// </summary>
            private Image[] Image_Stars = new Image[5];
            private GameButton GameButton_Bg;

            private int TroopId;
            public void Init(GameObject parent, GameObject prefab)
            {
                // The clone is activated explicitly, so the tile shows even if its template is
                // inactive.
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);

                Image_Icon = FindChildComponent<Image>("Image_Icon", Go);

                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    // i + 1 maps slot 0 to Image_Star1, so the prefab needs children Image_Star1
                    // through Image_Star5.
                    Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }

                GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int troopId)
            {
                TroopId = troopId;
                var troop = ConfTroops.Get(TroopId);
                // An unknown troop id hides the tile instead of drawing it; the caller still
                // counts it in shouldCount.
                if (troop != null)
                {
                    Go.SetActive(true);

                    Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.TROOPS, troop.card);

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        // Slot i shows only while i is below the star count: for star 3, slots 0
                        // to 2 show and slots 3 and 4 hide; any count of 5 or more shows all five.
                        Image_Stars[i].gameObject.SetActive(i < troop.star);
                    }
                }
                else
                {
                    Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                TroopData troopData = new TroopData();
                // Builds a fresh TroopData from the stored id only; the second argument is a
                // constant.
                troopData.InitDataByListID(TroopId, 1);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param() { TroopData = troopData, OpenTroopInfoType = OpenTroopInfoType.ROLE_PREVIEW });
            }
        }

        /// <summary>
        /// Hero tile, built like the troop tile but with an extra relation frame image.
        /// </summary>
        public class HeroUIItem : UIWindow
        {
            public GameObject Go;
            private Image Image_Head;
            private Image Image_Relation;
            private Image[] Image_Stars = new Image[5];
            private GameButton GameButton_Bg;

            private int HeroId;

            public void Init(GameObject parent, GameObject prefab)
            {
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);
                Image_Head = FindChildComponent<Image>("Image_Head", Go);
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
                var hero = ConfHero.Get(HeroId);
                if (hero != null)
                {
                    Go.SetActive(true);
                    Image_Head.sprite = ReplaceAssetManager.LoadSprite(IconType.HERO, hero.icon);
                    var relation = ConfRelation.Get(hero.relation);
                    // If the hero's relation has no config, Image_Relation keeps whatever sprite
                    // the clone came with.
                    if (relation != null)
                    {
                        Image_Relation.sprite = ReplaceAssetManager.LoadSprite(IconType.COMMON, relation.cardFrameImage);
                    }

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        Image_Stars[i].gameObject.SetActive(i < hero.star);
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
                // Only HeroId changes between hero tiles; the other arguments to InitDataBySn are
                // constants.
                heroData.InitDataBySn(HeroId, 1, 1, 0, 1);
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.HERO_DETAIL });
            }
        }

        /// <summary>
        /// Item tile with a star row and a count label. The count is stored so that the click tip
        /// can build ItemData with the same amount.
        /// </summary>
        public class MatetialUIItem : UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            private Image[] Image_Stars = new Image[5];
            private TextMeshProUGUI Text_Num;
            private GameButton GameButton_Bg;

            private int ItemId;
            private int Num;

            public void Init(GameObject parent, GameObject prefab)
            {
                Go = UGUIHelper.AddChild(parent, prefab);
                Go.SetActive(true);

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
                Num = num;
                var item = ConfItem.Get(ItemId);
                if (item != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.ITEM, item.icon);

                    for (int i = 0; i < Image_Stars.Length; i++)
                    {
                        Image_Stars[i].gameObject.SetActive(i < item.star);
                    }

                    // The label shows x followed by the count, e.g. num 25 gives x25.
                    Text_Num.text = "x" + num;
                }
                else
                {
                    Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                ItemData itemData = new ItemData();
                itemData.InitDataBySn(ItemId,Num);
                // The tip is anchored 0.4 world units below the tile's position.
                TipManager.Instance.ShowItemTip( itemData, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.4f), 0, false, PageTipType.VICTORY_BUILD);
            }
        }

        /// <summary>
        /// Game resource tile with an icon and a count but no stars; its ids are looked up in
        /// ConfGameResource.
        /// </summary>
        public class TokenUIItem : UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            private TextMeshProUGUI Text_Num;
            private GameButton GameButton_Bg;

            private int TokenId;
            private int Num;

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
                var item = ConfGameResource.Get(TokenId);
                if (item != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.GAMERESOURCE, item.resIcon);

                    Text_Num.text = "x" + num;
                }
                else
                {
                    Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                // Reads the resource config again at click time and follows its tipsId to a help
                // entry whose title and content keys are localized for the tip.
                ConfUiHelp uiHelp = ConfUiHelp.Get( ConfGameResource.Get(TokenId).tipsId);
                // The tip is placed 0.2 to the right of and 0.9 above the tile.
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(uiHelp.title), LanguageManager.Instance.GetLanguageText(uiHelp.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f));
            }
        }


        /// <summary>
        /// These four lifecycle overrides only call the base implementation.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }

        /// <summary>
        /// Looks up the buttons and reward containers once and wires the click handlers; the paths
        /// must match the prefab hierarchy.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Close.AddListener(OnClickButtonClose);
            GameButton_Get = FindChildComponent<GameButton>("GameButton_Get");
            GameButton_Get.AddListener(OnClickButtonGet);
            GameButton_Ok = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Ok.AddListener(OnClickButtonOk);

            Rect_Rewards = FindChild("Rect_Rewards");
            // Searched under Rect_Rewards. Tiles are added here, and this node carries the
            // GridLayoutGroup.
            Rect_RewardsContent = FindChild("Content", Rect_Rewards);
            TroopItem = FindChild("TroopItem", Rect_Rewards);
            HeroItem = FindChild("HeroItem", Rect_Rewards);
            MatetialItem = FindChild("MatetialItem", Rect_Rewards);
            TokenItem = FindChild("TokenItem", Rect_Rewards);
            ContentGrid = Rect_RewardsContent.GetComponent<GridLayoutGroup>();
        }

        private void OnClickButtonClose(object obj)
        {
            // Close and Ok both just hide window 7005 and send nothing.
            WindowManager.HideWindow(7005);
        }

        private void OnClickButtonOk(object obj)
        {
            WindowManager.HideWindow(7005);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Data has to be a boxed Param; any other type leaves questInfo null, and the window
            // closes before anything is drawn.
            if (Data is Param param)
            {
                questInfo = param.questInfo;
                chestReward = param.confReward;
                canGet = param.canGet;
            }
            else
            {
                // Without a Param, chestReward and canGet keep their values from the last open,
                // but the null check below returns before they are used.
                questInfo = null;
            }

            if (questInfo == null)
            {
                WindowManager.HideWindow(7005);
                return;
            }
            RefreshAllContent();
        }

        private void OnClickButtonGet(object obj)
        {
            // Claim request: questInfo.Id goes in as activitySN and the chest's sn as boxId. The
            // window is hidden right after the send, without waiting for a reply.
            Net.Send(new CSNewPveTakeBox()
            {
                activitySN = questInfo.Id,
                boxId = chestReward.sn,
            }, true);
            WindowManager.HideWindow(7005);
        }

        /// <summary>
        /// Rebuilds the whole reward list after clearing the content node, so tiles from an earlier
        /// open are not reused.
        /// </summary>
        private void RefreshAllContent()
        {
            // Exactly one of the two buttons is visible: Get when the chest can be claimed, Ok
            // otherwise.
            GameButton_Get.gameObject.SetActive(canGet);
            GameButton_Ok.gameObject.SetActive(!canGet);
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            var dropConf = ConfDrops.Get(chestReward.dropId);
            // With no drop config the content stays empty and the grid keeps its previous layout.
            if (dropConf == null) return;
            // Counts every tile created, including any that FillData hides for an unknown id; the
            // count picks the grid layout at the end.
            int shouldCount = 0;
            // Each positive maximum in the drop config becomes one resource tile, with a fixed
            // ConfGameResource id and the maximum as its count; zero or a negative value adds
            // nothing.
            if (dropConf.gemMax > 0)
            {
                TokenUIItem tokenItem = new TokenUIItem();
                tokenItem.Init(Rect_RewardsContent, TokenItem);
                tokenItem.FillData(1, dropConf.gemMax);
                shouldCount++;
            }
            if (dropConf.foodMax > 0)
            {
                TokenUIItem tokenItem = new TokenUIItem();
                tokenItem.Init(Rect_RewardsContent, TokenItem);
                tokenItem.FillData(2, dropConf.foodMax);
                shouldCount++;
            }
            if (dropConf.ironMax > 0)
            {
                TokenUIItem tokenItem = new TokenUIItem();
                tokenItem.Init(Rect_RewardsContent, TokenItem);
                tokenItem.FillData(3, dropConf.ironMax);
                shouldCount++;
            }
            if (dropConf.farmerMax > 0)
            {
                TokenUIItem tokenItem = new TokenUIItem();
                tokenItem.Init(Rect_RewardsContent, TokenItem);
                tokenItem.FillData(4, dropConf.farmerMax);
                shouldCount++;
            }
            if (dropConf.exp > 0)
            {
                TokenUIItem tokenItem = new TokenUIItem();
                tokenItem.Init(Rect_RewardsContent, TokenItem);
                tokenItem.FillData(101, dropConf.exp);
                shouldCount++;
            }
            // heros
            for (int i = 0; i < dropConf.sureHero.Length; i++)
            {
                // One tile per guaranteed hero id; hero tiles show no count.
                HeroUIItem heroItem = new HeroUIItem();
                heroItem.Init(Rect_RewardsContent, HeroItem);
                heroItem.FillData(dropConf.sureHero[i]);
                shouldCount++;
            }
            // items
            for (int i = 0; i < dropConf.sureItem.Length; i++)
            {
                MatetialUIItem matetialItem = new MatetialUIItem();
                matetialItem.Init(Rect_RewardsContent, MatetialItem);
                // sureItem and itemNum are read at the same index, so itemNum[i] is the count
                // shown for sureItem[i].
                matetialItem.FillData(dropConf.sureItem[i], dropConf.itemNum[i]);
                shouldCount++;
            }
            // troops
            for (int i = 0; i < dropConf.sureTroop.Length; i++)
            {
                TroopUIItem troopItem = new TroopUIItem();
                troopItem.Init(Rect_RewardsContent, TroopItem);
                troopItem.FillData(dropConf.sureTroop[i]);
                shouldCount++;
            }

            // Up to 8 tiles use four fixed columns of 155-wide cells, so 8 tiles fill two rows.
            // More tiles switch to two fixed rows of narrower 129-wide cells and the grid grows
            // sideways, e.g. 11 tiles give 6 columns.
            if (shouldCount <= 8)
            {
                ContentGrid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                ContentGrid.constraintCount = 4;
                ContentGrid.cellSize = new Vector2(155, 278);
            }
            else
            {
                ContentGrid.cellSize = new Vector2(129, 278);
                ContentGrid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                ContentGrid.constraintCount = 2;
            }
        }
        /// <summary>
        /// Passed as the window's Data. questInfo must be non-null or OnOpen closes the window, and
        /// canGet decides whether the claim button is offered.
        /// </summary>
        public struct Param
        {
            public QuestInfo questInfo;
            public HotConfSingleSeasonReward confReward;
            public bool canGet;

        }
    }
}
