/*
 * Fills in a full-screen result screen after a world boss battle and keeps its timers running
 * while it is open. Init resolves the child widgets once and builds lookup tables for the
 * difficulty badges and the boss attribute icons. OnOpen hides every attribute icon, subscribes to
 * the per-frame timer and the token notification, and draws the settlement data from
 * WorldBossModel. Every 15th frame, RefreshTime then updates the boss escape countdown and the
 * energy refill countdown. OnClose undoes both subscriptions, so each open gets exactly one set of
 * handlers. Every button and the back action lead to the same exit path.
 */
namespace Hot_Project
{
    using DG.Tweening;
    using msg;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class Window_WorldBossBattleResult : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Next;
        private GameButton GameButton_WorldBossEnergy;
        private GameObject Rect_Time;
        private GameObject Rect_NewBest;
        private GameObject Rect_Attribute;
        private GameObject Rect_DificultyGrade;
        private Image Image_Time;
        private Image Image_WorldBossIcon;
        private Image Image_WorldBossEnergyIcon;
        private Image Image_AttributeIcon1;
        private Image Image_AttributeIcon2;
        private Image Image_DifficultType;
        private Image Image_Title;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_Ranking;
        private TextMeshProUGUI Text_CurrentDamageNum;
        private TextMeshProUGUI Text_BestAttackRankNum;
        private TextMeshProUGUI Text_BestAttackNum;
        private TextMeshProUGUI Text_TotalDamageRank;
        private TextMeshProUGUI Text_TotalDamageNum;
        private TextMeshProUGUI Text_AllianceDamageRank;
        private TextMeshProUGUI Text_AllianceTotalDamageNum;
        private TextMeshProUGUI Text_Desc1;
        private TextMeshProUGUI Text_Name;
        private TextMeshProUGUI Text_Desc3;
        private TextMeshProUGUI Text_WorldBossEnergy;
        private TextMeshProUGUI Text_Time;
        private TextMeshProUGUI Text_WorldBossEnergyTime;
        private TextMeshProUGUI Text_Title;
        private int timeRemain;
        private int timeWorldBossRemain;
        /// <summary>
        /// Difficulty badges keyed 1 to 3, filled by Init from children of Rect_DificultyGrade.
        /// </summary>
        private Dictionary<int, GameObject> dicDifficult = new Dictionary<int, GameObject>();
        /// <summary>
        /// 0x15180 is 86400, the number of seconds in a day. It sets the length of the energy
        /// countdown and the minimum remaining boss time for showing that countdown.
        /// </summary>
        private int daySeconds = 0x15180;
        /// <summary>
        /// Attribute icons keyed by the monster relation values 1 to 5, with two GameObjects per
        /// key.
        /// </summary>
        private Dictionary<int, List<GameObject>> dicWorldBossAttribute = new Dictionary<int, List<GameObject>>();
        private MonthRankData m_MonthRankData = new MonthRankData();
        /// <summary>
        /// Timestamp of the start of the server's current day. The energy countdown measures from
        /// it, and it is recomputed after each daily refill.
        /// </summary>
        private int stampDay;
        private GameButton GameButton_FeedBack;

        public Window_WorldBossBattleResult()
        {
        }

        /// <summary>
        /// Caches every widget by hierarchy path. OnInit runs it, and the listeners and refresh
        /// methods dereference these fields, so it has to come before them.
        /// </summary>
        private void Init()
        {
            this.GameButton_Close = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Close", null);
            this.GameButton_Next = base.FindChildComponent<GameButton>("GameButton_Next", null);
            this.GameButton_WorldBossEnergy = base.FindChildComponent<GameButton>("Rect_Top/Rect_WorldBossEnergy", null);
            this.Image_WorldBossEnergyIcon = base.FindChildComponent<Image>("Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyIcon", null);
            this.Text_WorldBossEnergy = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyBg/Text_WorldBossEnergyNum", null);
            this.Text_BestAttackRankNum = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_BestAttackRankNum", null);
            this.Text_BestAttackNum = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_BestAttackNum", null);
            this.Text_TotalDamageRank = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_TotalDamageRankNum", null);
            this.Text_TotalDamageNum = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_TotalDamageNum", null);
            this.Text_AllianceDamageRank = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_TotalAllanceDamageRankNum", null);
            this.Text_AllianceTotalDamageNum = base.FindChildComponent<TextMeshProUGUI>("Image_Middle0/Text_TotalAllanceDamageNum", null);
            this.Text_Desc1 = base.FindChildComponent<TextMeshProUGUI>("Image_Middle1/Text_TopDesc", null);
            this.Text_Name = base.FindChildComponent<TextMeshProUGUI>("Image_Middle1/Text_Name", null);
            this.Text_Desc3 = base.FindChildComponent<TextMeshProUGUI>("Image_Middle1/Text_MiddleDesc", null);
            this.Image_WorldBossIcon = base.FindChildComponent<Image>("Image_Middle1/Rect_Icon/Image_Icon", null);
            this.Image_AttributeIcon1 = base.FindChildComponent<Image>("Image_Middle1/Image_Icon/Image_frame/Image_0", null);
            this.Image_AttributeIcon2 = base.FindChildComponent<Image>("Image_Middle1/Image_Icon/Image_frame/Image_1", null);
            this.Image_DifficultType = base.FindChildComponent<Image>("Image_Middle1/Image_Icon/Image_Difficult", null);
            this.Rect_Time = base.FindChild("Rect_Top/Image_Time", null);
            this.Text_Time = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Time/Layout_Time/Text", null);
            this.Text_WorldBossEnergyTime = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_WorldBossEnergy/Image_WorldBossEnergyBg/Text_WorldBossEnergyTime", null);
            this.Image_Time = base.FindChildComponent<Image>("Rect_Top/Image_Time/Image_Bg/Layout_Time/Image_Icon", null);
            this.Text_Title = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Title/Text", null);
            this.Image_Title = base.FindChildComponent<Image>("Rect_Top/Image_Title", null);
            this.Rect_NewBest = base.FindChild("Image_Middle1/Rect_NewBest", null);
            this.Text_Score = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value", null);
            this.Text_Ranking = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value", null);
            this.Text_CurrentDamageNum = base.FindChildComponent<TextMeshProUGUI>("Image_Middle1/Text_AttackNum", null);
            this.GameButton_FeedBack = base.FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack", null);
            this.Rect_Attribute = base.FindChild("Image_Middle1/Image_Attribute", null);
            this.Rect_DificultyGrade = base.FindChild("Image_DificultyGrade", null);
            // Relation n maps to the pair "Image_n" and "Image_n_1" under Rect_Attribute, so
            // RefreshShowUI can switch both on together.
            for (int relation = 1; relation <= 5; relation++)
            {
                List<GameObject> attributeObjects = new List<GameObject>();
                attributeObjects.Add(GameObjectUtil.FindChild(this.Rect_Attribute, string.Format("Image_{0}", relation)));
                attributeObjects.Add(GameObjectUtil.FindChild(this.Rect_Attribute, string.Format("Image_{0}_1", relation)));
                this.dicWorldBossAttribute[relation] = attributeObjects;
            }
            for (int difficulty = 1; difficulty < 4; difficulty++)
            {
                // The guard keeps an already cached badge if Init runs again, instead of looking
                // it up a second time.
                if (!this.dicDifficult.ContainsKey(difficulty))
                {
                    this.dicDifficult[difficulty] = base.FindChild(string.Format("Image_{0}", difficulty), this.Rect_DificultyGrade);
                }
            }
        }

        /// <summary>
        /// Called on every open and paired with RemoveListener on close. Without that pairing,
        /// reopening would stack duplicate click handlers.
        /// </summary>
        private void AddListener()
        {
            UnityEvent onEnableClick = GameButton_FeedBack.onEnableClick;
            onEnableClick.AddListener(new UnityAction(OnClickFeedBack));

            onEnableClick = GameButton_Close.onEnableClick;
            onEnableClick.AddListener(new UnityAction(OnCloseClick));

            onEnableClick = GameButton_WorldBossEnergy.onEnableClick;
            onEnableClick.AddListener(new UnityAction(OnWorldBossEnergyClick));

            onEnableClick = GameButton_Next.onEnableClick;
            onEnableClick.AddListener(new UnityAction(OnNextBattleClick));

            // Redraws the energy count whenever the token refresh notification fires.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitTokenUI));
        }

        private void RemoveListener()
        {
            UnityEvent onEnableClick = GameButton_FeedBack.onEnableClick;
            // A new UnityAction made from the same target and method compares equal to the one
            // that was added, so this removes the earlier listener.
            onEnableClick.RemoveListener(new UnityAction(OnClickFeedBack));

            onEnableClick = GameButton_Close.onEnableClick;
            onEnableClick.RemoveListener(new UnityAction(OnCloseClick));

            onEnableClick = GameButton_WorldBossEnergy.onEnableClick;
            onEnableClick.RemoveListener(new UnityAction(OnWorldBossEnergyClick));

            onEnableClick = GameButton_Next.onEnableClick;
            onEnableClick.RemoveListener(new UnityAction(OnNextBattleClick));

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitTokenUI));
        }

        /// <summary>
        /// Shows the current energy total from WorldBossModel. It is used on open, on token
        /// notifications and after the daily refill.
        /// </summary>
        private void InitTokenUI()
        {
            this.Text_WorldBossEnergy.text = HotSingleton<WorldBossModel>.Instance.WorldBossEnergy.ToString();
        }

        private void UpdateView()
        {
            this.InitTokenUI();
        }

        /// <summary>
        /// Returns the timestamp of midnight on the server's current date, formed by building a
        /// date from year, month and day only and passing its string form to TimeHelper.
        /// </summary>
        public int CheckServerTime()
        {
            DateTime time = new DateTime(Singleton<PlayerInfoModel>.Instance.ServerTime.Year, Singleton<PlayerInfoModel>.Instance.ServerTime.Month, Singleton<PlayerInfoModel>.Instance.ServerTime.Day);
            return (int) TimeHelper.StringDataTimeToTimestamp(time.ToString());
        }

        /// <summary>
        /// Reverses what OnOpen subscribed: the frame update and all listeners.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= new Action(this.OnUpdate);
            this.RemoveListener();
        }

        protected override void OnData()
        {
            base.OnData();
            // Captures the day start that RefreshEnergyTime counts down from.
            this.stampDay = this.CheckServerTime();
        }

        protected override void OnInit()
        {
            base.OnInit();
            this.Init();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The feedback button's parent container is shown or hidden as a whole, following the
            // application's feedback switch.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                this.GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            // Subscribed here and removed in OnClose. OnUpdate throttles the refresh to every 15th
            // frame.
            RunTimer.Instance.OnUpdate += new Action(this.OnUpdate);
            this.timeRemain = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            // RefreshShowUI only switches attribute icons on, so all of them are cleared first.
            // Otherwise icons for a boss shown earlier would stay visible.
            foreach (KeyValuePair<int, List<GameObject>> pair in this.dicWorldBossAttribute)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    pair.Value[i].SetActive(false);
                }
            }
            this.AddListener();
            this.RefreshShowUI();
            this.UpdateView();
        }

        /// <summary>
        /// The back action behaves like the next and close buttons.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            this.OnNextBattleClick();
        }

        /// <summary>
        /// Goes to the quest screen, shows window 0x1771 only if main boss info is already cached,
        /// requests fresh main info, then hides window 0x1775.
        /// </summary>
        private void OnCloseClick()
        {
            Singleton<JumpManager>.Instance.EnterQuestScreen(true, 0, 0, false);
            if (HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo != null)
            {
                WindowManager.ShowWindow(0x1771, null, null, -1, AlignType.Top);
            }
            HotSingleton<WorldBossModel>.Instance.CSWorldBossMainInfo();
            WindowManager.HideWindow(0x1775);
        }

        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(0x16c1, null, null, -1, AlignType.Top);
        }

        /// <summary>
        /// Next battle shares the close path.
        /// </summary>
        private void OnNextBattleClick()
        {
            this.OnCloseClick();
        }

        private void OnUpdate()
        {
            // Refreshes the timers roughly four times a second at 60 fps, not on every frame.
            if ((Time.frameCount % 15) == 0)
            {
                this.RefreshTime();
            }
        }

        private void OnWorldBossEnergyClick()
        {
            // The tip is anchored 0.7 world units below the energy button.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("mythic_titan_energy"), LanguageManager.Instance.GetLanguageText("mythic_titan_energy_tips"), new Vector2(this.GameButton_WorldBossEnergy.transform.position.x, this.GameButton_WorldBossEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        /// <summary>
        /// Counts down to the next daily energy grant. If the day start lies ahead of now, it
        /// counts down to it. Otherwise it counts down to one day after it. For example, with now
        /// equal to stampDay + 3600, it shows 86400 - 3600 = 82800 seconds.
        /// </summary>
        private void RefreshEnergyTime()
        {
            int secondsLeft = 0;
            if (this.stampDay > Singleton<PlayerInfoModel>.Instance.CurrentTimestamp)
            {
                secondsLeft = this.stampDay - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            }
            else
            {
                secondsLeft = this.daySeconds - (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - this.stampDay);
            }
            this.Text_WorldBossEnergyTime.text = TimeHelper.ToTimeText4(secondsLeft);
            // A negative remainder leaves the energy text untouched and skips the refill.
            if (secondsLeft >= 0)
            {
                this.Text_WorldBossEnergy.text = HotSingleton<WorldBossModel>.Instance.WorldBossEnergy.ToString();
                // Only an exact zero grants the refill, so it fires only when an update lands on
                // that second.
                if (secondsLeft == 0)
                {
                    // The daily amount comes from config. int.Parse throws if that value is not an
                    // integer.
                    int dailyEnergy = int.Parse(ConfConstants.Get("INIT_TOKEN_MYTHIC_TITAN").value);
                    HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.energy += dailyEnergy;
                    this.InitTokenUI();
                    // Moves the baseline to the new server day, so the next countdown starts again
                    // from a full day.
                    this.stampDay = this.CheckServerTime();
                }
            }
        }

        /// <summary>
        /// Draws the settlement panel: difficulty badge, title colours, new-best flag, damage and
        /// rank figures, and the boss portrait with its attribute icons.
        /// </summary>
        private void RefreshShowUI()
        {
            // All badges are hidden first, so only the settlement's difficulty remains visible.
            foreach (KeyValuePair<int, GameObject> pair in this.dicDifficult)
            {
                pair.Value.SetActive(false);
            }
            if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
            {
                ConfMonthShow show = ConfMonthShow.Get(HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.SubType);
                // Title colours change only when a show config exists and has a back colour. The
                // text uses nameColor1 on top and nameColor2 on the bottom of the gradient, with
                // nameColor3 as the outline.
                if ((show != null) && !string.IsNullOrEmpty(show.backColor))
                {
                    this.Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(show.nameColor1), CommonUtil.GetColorFromHtml(show.nameColor1), CommonUtil.GetColorFromHtml(show.nameColor2), CommonUtil.GetColorFromHtml(show.nameColor2));
                    this.Text_Title.outlineColor = CommonUtil.GetColorFromHtml(show.nameColor3);
                    Color white = Color.white;
                    ColorUtility.TryParseHtmlString(show.backColor, out white);
                    this.Image_Title.color = white;
                }
            }
            // A difficulty outside 1 to 3 leaves every badge hidden.
            if (this.dicDifficult.ContainsKey(HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.difficulty))
            {
                this.dicDifficult[HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.difficulty].SetActive(true);
            }
            this.Rect_NewBest.SetActive(HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.isNewBest);
            // "N0" adds group separators with no decimals, so 1234567 shows as 1,234,567 in
            // cultures that use comma grouping.
            this.Text_CurrentDamageNum.text = HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.score.ToString("N0");
            // A rank or score of zero or less shows as "-" instead of a number. The same rule
            // applies to the single, total and alliance figures below.
            this.Text_BestAttackRankNum.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.onceAttack.rank > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.onceAttack.rank.ToString() : "-";
            this.Text_BestAttackNum.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.onceAttack.score > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.onceAttack.score.ToString("N0") : "-";
            this.Text_TotalDamageRank.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.totalAttack.rank > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.totalAttack.rank.ToString() : "-";
            this.Text_TotalDamageNum.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.totalAttack.score > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.totalAttack.score.ToString("N0") : "-";
            this.Text_AllianceDamageRank.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.leagueAttack.rank > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.leagueAttack.rank.ToString() : "-";
            this.Text_AllianceTotalDamageNum.text = (HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.leagueAttack.score > 0L) ? HotSingleton<WorldBossModel>.Instance.mSCWorldBossSettlement.leagueAttack.score.ToString("N0") : "-";
            // The portrait comes from the first boss of the active refresh's level data. If there
            // is no active info or no monster, the previous icon and name stay.
            ConfActiveInfo activeInfoByActiveRefresh = HotSingleton<WorldBossModel>.Instance.GetActiveInfoByActiveRefresh();
            if (activeInfoByActiveRefresh != null)
            {
                var boss1 = ConfLevelData.Get(activeInfoByActiveRefresh.battleData).boss1;
                ConfMonster monster = ConfMonster.Get(boss1);
                if (monster != null)
                {
                    this.Image_WorldBossIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.ICON_GENERAL, monster.icon);
                    this.Text_Name.text = LanguageManager.Instance.GetLanguageText(monster.name);
                    // Switches on both icons for the monster's relation. Relations outside 1 to 5
                    // show no icon.
                    if (this.dicWorldBossAttribute.ContainsKey((int) monster.relation))
                    {
                        for (int i = 0; i < this.dicWorldBossAttribute[(int) monster.relation].Count; i++)
                        {
                            this.dicWorldBossAttribute[(int) monster.relation][i].SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no world boss is current. Otherwise limitTime is the number of seconds
        /// until the boss ends.
        /// </summary>
        private void RefreshTime()
        {
            if (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo != null)
            {
                // EndTime is divided by 1000 before CurrentTimestamp is subtracted, so EndTime is
                // treated as milliseconds and the timestamp as seconds.
                int limitTime = ((int) (HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.EndTime / 0x3e8L)) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // The energy countdown appears only when energy is used up and at least a full day
                // of the boss remains. For example, limitTime 90000 with 0 energy shows it, while
                // limitTime 50000 clears the text.
                if ((HotSingleton<WorldBossModel>.Instance.WorldBossEnergy <= 0) && (limitTime >= this.daySeconds))
                {
                    this.RefreshEnergyTime();
                }
                else
                {
                    this.Text_WorldBossEnergyTime.text = string.Empty;
                }
                // The escape timer is hidden once the end time has passed.
                if (limitTime > 0)
                {
                    this.Rect_Time.SetActive(true);
                    this.Text_Time.text = LanguageManager.Instance.GetLanguageText("titan_escaped_time_desc_001") + TimeHelper.ToTimeText4(limitTime);
                }
                else
                {
                    this.Rect_Time.SetActive(false);
                }
            }
        }

        protected override bool IsFullScreen =>
            true;
    }
}
