/*
 * Two UI pieces for a boss event. The window fills its header from the current month-show config
 * and lights the attribute badge for the active boss's relation, and its Go button jumps to the
 * quest screen. The reward row is bound to a MonoSkin. SetItemData builds per-drop item pools from
 * drop tables, then RefreshDropsInfo rolls random ids from those pools and spawns a token,
 * material, hero or troop cell for each id. The row also shows whether the player's alliance rank
 * falls in its bracket, and opens a rules tip when the tip button is pressed.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_WorldBossOpen : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private Image Image_BgTop;
        private Image Image_WorldBossIcon;
        private GameButton GameButton_Go;
        public GameObject Rect_Attribute;
        private QuestInfo m_QuestInfo;

        /// <summary>
        /// Maps relation values 1 to 5 to the two badge images named Image_i and Image_i_1, so
        /// UpdateView can switch on the pair that matches a boss's relation.
        /// </summary>
        private Dictionary<int, List<GameObject>> dicWorldBossAttribute = new Dictionary<int, List<GameObject>>();  

        /// <summary>
        /// Init must run before InitData and before any OnOpen, because the listeners and
        /// UpdateView rely on the references it looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();

            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        /// <summary>
        /// Listeners are added before the view is drawn. All badges are hidden first, so only the
        /// current boss's pair ends up visible, even if a different relation was lit on an earlier
        /// open.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();

            foreach(var item in dicWorldBossAttribute)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    item.Value[i].SetActive(false);
                }
            }

            UpdateView();
        }

        /// <summary>
        /// Unhooks the same handlers that OnOpen added, then drops the looked-up references and
        /// disposes the window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            GameButton_Close = null;
            Text_Title = null;
            Image_Title = null;
            GameButton_Go = null;
            Dispose();
        }

        //初始化
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Image_Title/Text");
            Image_Title = FindChildComponent<Image>("Image_Title");
            Image_BgTop = FindChildComponent<Image>("Image_BgTop");
            Image_WorldBossIcon = FindChildComponent<Image>("Image_Title/Rect_Icon/Image_Icon");
            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
            Rect_Attribute = FindChild("Image_Title/Image_Attribute");

            // Keys run from 1 to 5 inclusive. A relation outside that range finds no entry, and
            // UpdateView then lights no badge.
            for(int i = 1; i <= 5; i++)
            {
                dicWorldBossAttribute[i] = new List<GameObject> { GameObjectUtil.FindChild(Rect_Attribute, $"Image_{i}"), GameObjectUtil.FindChild(Rect_Attribute, $"Image_{i}_1") };
            }
        }

        //初始化界面数据
        private void InitData()
        {

        }

        #region 监听
        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Go.onEnableClick.AddListener(OnGoClick);
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Go.onEnableClick.RemoveListener(OnGoClick); 
        }

        /// <summary>
        /// Takes header styling from the month-show config chosen by the current quest's SubType.
        /// The boss icon and badge come from the active world-boss entry, through its level data
        /// and then its first boss monster.
        /// </summary>
        private void UpdateView()
        {
            m_QuestInfo = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo;

            ConfMonthShow monthShowConf = ConfMonthShow.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.SubType);

            Text_Title.text = LanguageManager.Instance.GetLanguageText("mythic_titan_main_UI_title"); 

            // Styling is applied only when the config exists and names a background icon.
            // Otherwise the prefab's own colours and sprite stay.
            if (monthShowConf != null && !string.IsNullOrEmpty(monthShowConf.iconBg))
            {
                Image_BgTop.sprite = ReplaceAssetManager.LoadSprite(IconType.Meetingbg, monthShowConf.iconBg, m_needUnload);
                
                // TMP gradient corners are given as top-left, top-right, bottom-left,
                // bottom-right, so nameColor1 colours the top edge and nameColor2 the bottom edge.
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(monthShowConf.nameColor1), CommonUtil.GetColorFromHtml(monthShowConf.nameColor1), CommonUtil.GetColorFromHtml(monthShowConf.nameColor2), CommonUtil.GetColorFromHtml(monthShowConf.nameColor2));

                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(monthShowConf.nameColor3);

                Color color = Color.white;
                // backColor is read as an HTML colour string, for example a hex value, and tints
                // the title backing image.
                ColorUtility.TryParseHtmlString(monthShowConf.backColor, out color);
                Image_Title.color = color;
            }


            var curWorldBossInfo = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh();
            // With no active entry, the icon is not set and all badges stay hidden from OnOpen.
            if(curWorldBossInfo != null)
            {
                var confMonster = ConfMonster.Get(ConfLevelData.Get(curWorldBossInfo.battleData).boss1);
                if (confMonster != null)
                {
                    // For example, if the boss's relation is 3, both Image_3 and Image_3_1 are
                    // switched on.
                    if (dicWorldBossAttribute.ContainsKey(confMonster.relation))
                    {
                        for (int i = 0; i < dicWorldBossAttribute[confMonster.relation].Count; i++)
                        {
                            dicWorldBossAttribute[confMonster.relation][i].SetActive(true);
                        }
                    }

                    Image_WorldBossIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroPhoto, confMonster.icon);
                } 
            }
        }

        private void HideWindow()
        {
            // Hides this window through the window manager by its numeric id.
            WindowManager.HideWindow(6003);
        }
        #endregion

        #region 按钮事件
        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// The window is hidden before the jump notification and the quest-screen entry, so it is
        /// no longer open when the quest screen loads.
        /// </summary>
        private void OnGoClick()
        {
            HideWindow();
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen(true, 0, 0, false);
        }
        #endregion
    }

    /// <summary>
    /// Plain class driven by a MonoSkin rather than a MonoBehaviour. Start and OnDestroy are called
    /// through AfterSetMonoSkin and the skin's destroy event, not by Unity.
    /// </summary>
    public class WorldBossAllianceBoxRewardItem
    {
        public GameObject Rect_Self;
        public GameObject Rect_Other;
        public TextMeshProUGUI levelText;
        public TextMeshProUGUI tipText;
        public GridLayoutGroup itemScrollView;
        public GameObject TroopItem;
        public GameObject HeroItem;
        public GameObject MatetialItem;
        public GameObject TokenItem;

        private GameButton _gamebuttonTip;
        /// <summary>
        /// Local scale given to every reward cell spawned in the grid.
        /// </summary>
        private float scale = 0.8f;
        private int timeRemain = 0;
        private HotConfMythicTitanRank itemDataRemain;
        /// <summary>
        /// Set to true only after SetItemData has finished filling the row.
        /// </summary>
        public bool randomState = false;

        void Start()
        {
            this._gamebuttonTip.onEnableClick.AddListener(this.OnRulesClick);
        }

        void OnDestroy()
        {
            this._gamebuttonTip.onEnableClick.RemoveListener(this.OnRulesClick);
        }

        /// <summary>
        /// Ids from the most recent roll; rebuilt on every RefreshDropsInfo.
        /// </summary>
        private List<int> lootList = new List<int>();
        /// <summary>
        /// One drop's pool: how many draws to make and the item ids it can draw from.
        /// </summary>
        public class RewardItem
        {
            public int randomTimes = 0;
            public List<int> listID = new List<int>();
        }
        /// <summary>
        /// Item id to amount shown. Only the first rate seen for an id is kept, across all drops of
        /// the row.
        /// </summary>
        private Dictionary<int, int> dicNumInfo = new Dictionary<int, int>();
        /// <summary>
        /// Drop id to its pool. A drop id repeated in rewardId keeps only its first pool.
        /// </summary>
        private Dictionary<int, RewardItem> dicRandomData = new Dictionary<int, RewardItem>();
        /// <summary>
        /// A null entry returns at once and leaves the previous contents untouched. Otherwise both
        /// lookups are rebuilt from rewardId, the grid is rolled, and the self or other frame plus
        /// the rank label are set.
        /// </summary>
        public void SetItemData(HotConfMythicTitanRank itemData,int index)
        {
            if (null == itemData)
            {
                return;
            }
            dicNumInfo.Clear();
            dicRandomData.Clear();
            itemDataRemain = itemData;
            UnityUtil.DestoryAllChild(this.itemScrollView.transform);
            for (int i = 0; i < itemData.rewardId.Length; i++)
            {
                ConfDrops confDrops = ConfDrops.Get(itemData.rewardId[i]);
                if (confDrops != null)
                {
                    RewardItem item = new RewardItem();
                    // Only the first entry of item1Num is used as the draw count.
                    item.randomTimes = confDrops.item1Num[0];
                    ConfItemDrop confItemDrop = ConfItemDrop.Get(confDrops.item1DropID);
                    if (confItemDrop != null)
                    {
                        item.listID.AddRange(confItemDrop.itemID);
                        // itemID and rateNum are read as parallel arrays, so index k pairs an item
                        // with its amount.
                        for(int k = 0; k < confItemDrop.itemID.Length; ++k)
                        {
                            if (!dicNumInfo.ContainsKey(confItemDrop.itemID[k]))
                            {
                                dicNumInfo[confItemDrop.itemID[k]] = confItemDrop.rateNum[k];
                            }
                        }
                    }
                    if (!dicRandomData.ContainsKey(itemData.rewardId[i]))
                    {
                        dicRandomData[itemData.rewardId[i]] = item;
                    }
                }
            }

            RefreshDropsInfo();

            // The bracket runs from rankMax, the better number, to rankMin, the worse number. For
            // example, with rankMax 4, rankMin 10 and an own rank of 7, the Self frame is shown.
            // With an own rank of 11, Other is shown.
            if(HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank == itemData.rankMax ||
              (HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank > itemData.rankMax && HotSingleton<WorldBossModel>.Instance.mSCWorldBossRankInfo.leagueRank.selfLeagueRank <= itemData.rankMin))
            {
                this.Rect_Self.SetActive(true);
                this.Rect_Other.SetActive(false);
            }
            else
            {
                this.Rect_Self.SetActive(false);
                this.Rect_Other.SetActive(true);
            }


            string rankStr = string.Empty;
            // There are three label forms. A single first place is the name text formatted with 1.
            // A bounded range uses the plain number when both ends match, or a top-rank text built
            // from both ends. A rankMin of 0 or below gives an open range, such as the name text
            // with 51 followed by "+".
            if (itemData.rankMax == 1 && itemData.rankMax == itemData.rankMin)
            {
                rankStr = string.Format(LanguageManager.Instance.GetLanguageText(itemData.name), itemData.rankMax);
            }
            else if (itemData.rankMin > 0)
            {
                //具体几名
                rankStr = itemData.rankMax == itemData.rankMin ? itemData.rankMax.ToString() : string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_alliance_top_rank", itemData.rankMax, itemData.rankMin));
            }
            else
            {
                rankStr = string.Format(LanguageManager.Instance.GetLanguageText(itemData.name), itemData.rankMax) + "+";
            }
            levelText.text = rankStr;
            this.randomState = true;
        }

        /// <summary>
        /// Clears the grid and rolls again, so each call can show a different set of cells. An id
        /// with no amount entry is shown with 0.
        /// </summary>
        public void RefreshDropsInfo()
        {
            lootList.Clear();
            UnityUtil.DestoryAllChild(this.itemScrollView.transform);
            lootList.AddRange(GetRandomRewards());
            if (this.lootList.Count > 0)
            {
                for (var i = 0; i < this.lootList.Count; i++)
                {
                    var id = this.lootList[i];
                    int num = 0;
                    if (dicNumInfo.ContainsKey(id))
                    {
                        num = dicNumInfo[id];
                    }
                    // Ids 1, 2, 3, 6 and 101 are drawn as token cells. Every other id is checked
                    // against the item, hero and troop tables separately, so one id can produce a
                    // cell from each table where it is found, or no cell at all.
                    if (id > 0 && id < 4 || id == 101 || id == 6)
                    {
                        TokenUIItem item = new TokenUIItem();
                        item.Init(this.itemScrollView.gameObject, this.TokenItem, this.scale);
                        item.FillData(id, num);
                    }
                    else
                    {
                        if (ConfItem.Get(id) != null)
                        {
                            MatetialUIItem materialItem = new MatetialUIItem();
                            materialItem.Init(this.itemScrollView.gameObject, this.MatetialItem, this.scale);
                            materialItem.FillData(id, num);
                        }
                        if (ConfHero.Get(id) != null)
                        {
                            HeroUIItem item = new HeroUIItem();
                            item.Init(this.itemScrollView.gameObject, this.HeroItem, this.scale);
                            item.FillData(id);
                            
                        }
                        if (ConfTroops.Get(id) != null)
                        {
                            TroopUIItem item = new TroopUIItem();
                            item.Init(this.itemScrollView.gameObject, this.TroopItem, this.scale);
                            item.FillData(id);
                        }
                    }
                }
            }
        }
        //返回随机掉落道具的ID(队伍，道具，弟弟)
        public List<int> GetRandomRewards()
        {
            List<int> lootList = new List<int>();
            foreach(var item in dicRandomData)
            {
                System.Random _rnd = new System.Random();
                // An empty pool skips its draws, which avoids calling Next with a zero upper
                // bound.
                for (int i= 0; i < item.Value.randomTimes && item.Value.listID.Count > 0; ++i)
                {
                    int randomValue = _rnd.Next(0, item.Value.listID.Count);

                    // For example, with randomTimes 3, pool [a, b] and an amount of 0 for b, the
                    // draws a, b, a add a twice and drop b.
                    if(dicNumInfo.ContainsKey(item.Value.listID[randomValue]) && dicNumInfo[item.Value.listID[randomValue]] > 0)
                    {
                        lootList.Add(item.Value.listID[randomValue]);
                    }
                    // Requires SetItemData to have stored itemDataRemain first. A rewardShownum of
                    // 0 or less stops after the first draw.
                    if (lootList.Count >= this.itemDataRemain.rewardShownum)
                    {
                        return lootList;
                    }
                }
            }
            return lootList;
        }

        /// <summary>
        /// Troop reward cell. It copies the prefab under the grid and opens a troop preview when
        /// tapped.
        /// </summary>
        public class TroopUIItem: UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            private Image[] Image_Stars = new Image[5];
            private GameButton GameButton_Bg;
            private int TroopId;
            /// <summary>
            /// The same pattern is used by all four cell types: copy the prefab under parent, scale
            /// it uniformly, force it active, find its parts by path, and hook the background
            /// button.
            /// </summary>
            public void Init(GameObject parent, GameObject prefab, float scale = 1)
            {
                this.Go = UGUIHelper.AddChild(parent, prefab);
                this.Go.transform.localScale = Vector3.one * scale;
                this.Go.SetActive(true);
                this.Image_Icon = this.FindChildComponent<Image>("Image_Icon", Go);
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }
                GameButton_Bg = this.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }
            public void FillData(int troopId)
            {
                this.TroopId = troopId;
                var cfg = ConfTroops.Get(this.TroopId);
                if (cfg != null)
                {
                    this.Go.SetActive(true);
                    this.Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.Troop, cfg.card);
                    // Shows the first cfg.star of the five stars. A star count of 3 turns on
                    // indexes 0 to 2 and turns off 3 and 4. A count above 5 shows all five.
                    for (int i = 0; i < this.Image_Stars.Length; i++)
                    {
                        this.Image_Stars[i].gameObject.SetActive(i < cfg.star);
                    }
                }
                else
                {
                    this.Go.SetActive(false);
                }
            }
            private void OnClickButtonBg(object obj)
            {
                TroopData troopData = new TroopData();
                // Builds a preview troop from the id with a level or count of 1, for the info
                // window in preview mode.
                troopData.InitDataByListID(TroopId, 1);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo,
                    new Window_TroopInfoScript.Param { TroopData = troopData, OpenTroopInfoType = OpenTroopInfoType.TroopPreview });
            }
        }

        /// <summary>
        /// Hero reward cell, showing the head icon, the relation frame and stars.
        /// </summary>
        public class HeroUIItem: UIWindow
        {
            public GameObject Go;
            private Image Image_Head;
            private Image Image_Relation;
            private Image[] Image_Stars = new Image[5];
            private GameButton GameButton_Bg;
            private int HeroId;
            public void Init(GameObject parent, GameObject prefab, float scale = 1)
            {
                this.Go = UGUIHelper.AddChild(parent, prefab, true);
                this.Go.transform.localScale = Vector3.one * scale;
                this.Go.SetActive(true);
                this.Image_Head = this.FindChildComponent<Image>("head/Image_Head", Go);
                this.Image_Relation = this.FindChildComponent<Image>("Image_Relation", Go);
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }
                GameButton_Bg = this.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }

            public void FillData(int heroId)
            {
                HeroId = heroId;
                var cfg = ConfHero.Get(this.HeroId);
                if (cfg != null)
                {
                    this.Go.SetActive(true);
                    this.Image_Head.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroHead, cfg.icon);
                    var conf = ConfRelation.Get(cfg.relation);
                    if(conf != null)
                    {
                        // The frame sprite is replaced only when a relation config is found.
                        // Otherwise the prefab's frame stays.
                        this.Image_Relation.sprite = ReplaceAssetManager.LoadSprite(IconType.RelationLv, conf.cardFrameImage);
                    }
                    
                    for (int i = 0; i < this.Image_Stars.Length; i++)
                    {
                        this.Image_Stars[i].gameObject.SetActive(i < cfg.star);
                    }
                }
                else
                {
                    this.Go.SetActive(false);
                }
            }
            private void OnClickButtonBg(object obj)
            {
                HeroData heroData = new HeroData();
                // Builds a throwaway hero from the id with fixed numeric arguments, so the info
                // window can show it in preview mode.
                heroData.InitDataBySn(this.HeroId, 1, 1, 0, 1);
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo,
                    new Window_HeroInfoScript.Param { HeroData = heroData, OpenHeroInfoType = OpenHeroInfoType.HeroPreview });
            }
        }

        /// <summary>
        /// Item reward cell, showing the icon, stars and an amount label.
        /// </summary>
        public class MatetialUIItem: UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            private Image[] Image_Stars = new Image[5];
            private TextMeshProUGUI Text_Num;
            private GameButton GameButton_Bg;
            private int ItemId;
            private int Num;
            public void Init(GameObject parent, GameObject prefab, float scale = 1)
            {
                this.Go = UGUIHelper.AddChild(parent, prefab);
                this.Go.transform.localScale = Vector3.one * scale;
                this.Go.SetActive(true);
                this.Image_Icon = this.FindChildComponent<Image>("Image_Icon", Go);
                for (int i = 0; i < Image_Stars.Length; i++)
                {
                    Image_Stars[i] = FindChildComponent<Image>("Image_Star" + (i + 1), Go);
                }
                this.Text_Num = this.FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
                GameButton_Bg = this.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }
            public void FillData(int itemId, int num)
            {
                this.ItemId = itemId;
                this.Num = num;
                var cfg = ConfItem.Get(this.ItemId);
                if (cfg != null)
                {
                    this.Go.SetActive(true);
                    this.Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.Item, cfg.icon);
                    for (int i = 0; i < this.Image_Stars.Length; i++)
                    {
                        this.Image_Stars[i].gameObject.SetActive(i < cfg.star);
                    }
                    // The amount is run through the box-number formatter, then inserted into a
                    // localized template.
                    this.Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
                }
                else
                {
                    this.Go.SetActive(false);
                }
            }

            private void OnClickButtonBg(object obj)
            {
                ItemData itemData = new ItemData();
                itemData.InitDataBySn(ItemId, Num);
                // The tip is anchored 0.4 world units below the cell.
                TipManager.Instance.ShowItemTip(itemData, new Vector2(Go.transform.position.x, Go.transform.position.y - 0.4f), 0, false, PageTipType.PageTipType_2);
            }
        }

        /// <summary>
        /// Token cell for game resources, looked up by id in the game-resource table instead of the
        /// item table.
        /// </summary>
        public class TokenUIItem : UIWindow
        {
            public GameObject Go;
            private Image Image_Icon;
            private TextMeshProUGUI Text_Num;
            private GameButton GameButton_Bg;
            private int TokenId;
            private int Num;
            public void Init(GameObject parent, GameObject prefab, float scale = 1)
            {
                this.Go = UGUIHelper.AddChild(parent, prefab, true);
                this.Go.transform.localScale = Vector3.one * scale;
                this.Go.SetActive(true);
                this.Image_Icon = this.FindChildComponent<Image>("Image_Icon", Go);
                this.Text_Num = this.FindChildComponent<TextMeshProUGUI>("Text_Num", Go);
                GameButton_Bg = this.FindChildComponent<GameButton>("GameButton_Bg", Go);
                GameButton_Bg.AddListener(OnClickButtonBg);
            }
            public void FillData(int tokenId, int num)
            {
                this.TokenId = tokenId;
                this.Num = num;
                var cfg = ConfGameResource.Get(this.TokenId);
                if (cfg != null)
                {
                    this.Go.SetActive(true);
                    this.Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.CostIcon, cfg.resIcon);
                    this.Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToBoxNumberString(num));
                }
                else
                {
                    this.Go.SetActive(false);
                }
            }
            private void OnClickButtonBg(object obj)
            {
                // The resource's tipsId selects the help entry whose title and content fill the
                // common tip, placed up and to the right of the cell.
                ConfUiHelp confUiHelp = ConfUiHelp.Get(ConfGameResource.Get(this.TokenId).tipsId);
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title), LanguageManager.Instance.GetLanguageText(confUiHelp.content), new Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f), 0.5f, false);
            }
        }

        /// <summary>
        /// Builds the title from each localized tipsTitle line, formatted with rankMax and rankMin,
        /// one line per entry. Builds the body from tipsDesc1, a blank line, tipsDesc2 and
        /// tipsDesc3. The tip is placed 200 units below the tip button. It relies on itemDataRemain
        /// being set by SetItemData.
        /// </summary>
        private void OnRulesClick()
        {
            List<string> strUnLock = new List<string>();
            StringBuilder tips1 = new StringBuilder();
            for (int i = 0; i < this.itemDataRemain.tipsTitle.Length; i++)
            {
                if (i < this.itemDataRemain.tipsTitle.Length - 1)
                {
                    tips1.Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsTitle[i].ToString()), itemDataRemain.rankMax, itemDataRemain.rankMin)).Append("\n");
                }
                else
                {
                    tips1.Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsTitle[i]), itemDataRemain.rankMax, itemDataRemain.rankMin)).Append("\n");
                }
            }
            StringBuilder tips2 = new StringBuilder(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc1)).Append("\n");
            tips2.Append("\n").Append(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc2)).Append("\n");
            // strUnLock is never filled, so tipsDesc3 is formatted with an empty argument array.
            tips2.Append(string.Format(LanguageManager.Instance.GetLanguageText(this.itemDataRemain.tipsDesc3), strUnLock.ToArray()));

            TipManager.Instance.ShowBigCommonTip(tips1.ToString(), tips2.ToString(),
                    new UnityEngine.Vector2(0, this._gamebuttonTip.transform.position.y - 200));

        }

        #region
        /// <summary>
        /// Leaves every bound field null until SetMonoSkin is called.
        /// </summary>
        public WorldBossAllianceBoxRewardItem()
        {
        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin. Otherwise the wrapper stays unbound.
        /// </summary>
        public WorldBossAllianceBoxRewardItem(UnityEngine.GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public WorldBossAllianceBoxRewardItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public MonoSkin monoSkin;
        public UnityEngine.GameObject gameObject;
        public UnityEngine.Transform transform;
        /// <summary>
        /// Stores this wrapper as the skin's bindData, so GetByComponent can return the same
        /// wrapper later. It then fetches each named part and runs AfterSetMonoSkin, which needs
        /// _gamebuttonTip to be fetched first.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Rect_Self = monoSkin.GetGameObject("Rect_Self");
            this.Rect_Other = monoSkin.GetGameObject("Rect_Other");
            this.levelText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("levelText");
            this.tipText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("tipText");
            this.itemScrollView = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.GridLayoutGroup>("itemScrollView");
            this.TroopItem = monoSkin.GetGameObject("TroopItem");
            this.HeroItem = monoSkin.GetGameObject("HeroItem");
            this.MatetialItem = monoSkin.GetGameObject("MatetialItem");
            this.TokenItem = monoSkin.GetGameObject("TokenItem");
            this._gamebuttonTip = monoSkin.GetComponentInMonoSkin<GameButton>("_gamebuttonTip");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            // Hooking OnDestroy to the skin's destroy event pairs the listener that Start added
            // with its removal.
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// True only when the wrapper exists and its skin passes Unity's object check, which fails
        /// once the skin has been destroyed.
        /// </summary>
        public static implicit operator bool(WorldBossAllianceBoxRewardItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's skin, if any. Otherwise it creates and
        /// binds a new one.
        /// </summary>
        public static WorldBossAllianceBoxRewardItem GetByComponent(UnityEngine.GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is WorldBossAllianceBoxRewardItem)
            {
                return monoSkin.bindData as WorldBossAllianceBoxRewardItem;
            }
            return new WorldBossAllianceBoxRewardItem(monoSkin);
        }
        #endregion
    }
}
