/*
 * Shows world boss rewards on three tabs (best attack, total damage and alliance damage), all
 * taken from the SCSendWorldBossCountReward passed in Param. OnInit binds the widgets, builds the
 * attribute-image table for relations 1 to 5, and wires the toggles and buttons. OnOpen hides
 * every attribute image, reads Param and selects the attack tab. It then fills the boss icon and
 * title colours through ShowBossInfo. Next, RefresTopRankInfo fills the rank, score, tier text and
 * reward box of the active tab. Next sends the collect request and hides the window, while the
 * alliance button requests league rank info and opens the damage list window.
 */
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using HotMsg;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class Window_WorldBossGetReward : UIWindow
    {
        /// <summary>
        /// Data must be this struct. Otherwise OnOpen hides the window at once.
        /// </summary>
        public struct Param
        {
            public SCSendWorldBossCountReward mWorldBossCountReward;
        };

        /// <summary>
        /// Selects the reward panel. RefresTopRankInfo shows the panel matching this value and
        /// hides the other two.
        /// </summary>
        private enum TopToggleType
        {
            NONE,
            ATTACKS,
            TOTALS,
            ALLIANCES,
            
        }

        /// <summary>
        /// The TOTALS default is replaced by ATTACKS in OnOpen before the first refresh.
        /// </summary>
        private TopToggleType topToggleType = TopToggleType.TOTALS;  //шϸз

        /// <summary>
        /// Maps each monster relation from 1 to 5 to two images, Image_i and Image_i_1, under
        /// Rect_Attribute. ShowBossInfo activates the pair for the boss's relation.
        /// </summary>
        private Dictionary<int, List<GameObject>> dicWorldBossAttribute = new Dictionary<int, List<GameObject>>();

		

        private GameButton GameButton_Next;

        private GameObject Rect_RewardsBestAttack;    //3Ľ
        private GameObject Rect_RewardsTotalDamage;   //3Ľ
        private GameObject Rect_RewardsAllianceDamage;//3Ľ

        private GameObject Rect_RewardsContentBestAttack;    //3Ľ
        private GameObject Rect_RewardsContentTotalDamage;   //3Ľ
        private GameObject Rect_RewardsContentAllianceDamage;//3Ľ

		private ScrollViewLoop Scroll_Rewards;       //Ľʼ
		private GameObject TroopItem;                //battleitem ʿ
		private GameObject HeroItem;                 //Ӣ
		private GameObject MatetialItem;             //
		private GameObject TokenItem;                
		private Image Image_Title;                   //Bosɫ
		private TextMeshProUGUI titleText;                  //titleı
		private TextMeshProUGUI Text_Score;                 //İֺ
		private TextMeshProUGUI Text_LootTier;              //ȼ

		private TextMeshProUGUI subTitleText;               //subTitleı
		private TextMeshProUGUI Text_Desc1;                 //ʾ1 (а뽵
		private TextMeshProUGUI Text_Desc2;                 //ʾ2 ( xx%)
		private TextMeshProUGUI Text_Desc3;                 //ʾ3 ֱûл

		private Sequence mScoreSequence;
		/// <summary>
		/// Drop of the most recently refreshed tab. Each refresh overwrites it with that tab's
		/// drop.
		/// </summary>
		private DDropInfo dropInfo;
        private FromType fromType;
        private BoxRewardNewScript rewardScriptBestAttack;
        private BoxRewardNewScript rewardScriptTotalDamage;
        private BoxRewardNewScript rewardScriptAllianceDamage;
        private int rankType;

        private Toggle Toggle_Attacks;   //˺
        private Toggle Toggle_Totals;    //ۻ˺
        private Toggle Toggle_Alliances; //ͬ˺

        private TextMeshProUGUI Text_DesignRankTitle;//ҵıͷ
        private TextMeshProUGUI Text_DesignRankNum;  //ҵıʾ
        private TextMeshProUGUI Text_DesignDamageTitle;//˺ıͷ
        private TextMeshProUGUI Text_DesignDamageNum;//˺ʾ
        private TextMeshProUGUI Text_Title; //עα
        private GameObject Rect_NoRweward;  //ʾû
        private Image Image_WorldBossIcon; //bossͼƬ

        private GameButton GameButton_AllianceRank;  //Ľܰť

        /// <summary>
        /// Last tab a toggle refreshed. It starts at NONE, so the first toggle-on event always
        /// refreshes.
        /// </summary>
        private TopToggleType remainTopToggleType;
        private GameObject Rect_Attribute;


        /// <summary>
        /// Rank data for all three tabs. Every refresh reads from it, and a new open replaces it.
        /// </summary>
        private SCSendWorldBossCountReward WorldBossCountReward;


        protected override void OnClose()
        {
            base.OnClose();
            Dispose();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            GameButton_Next = FindChildComponent<GameButton>("GameButton_Next");
            Rect_RewardsBestAttack = FindChild("Rect_RewardsBestAttack");
            rewardScriptBestAttack = BoxRewardNewScript.GetByComponent(Rect_RewardsBestAttack);
           
            Rect_RewardsContentBestAttack = FindChild("Content",Rect_RewardsBestAttack);

            Rect_RewardsTotalDamage = FindChild("Rect_RewardsTotalDamage");
            rewardScriptTotalDamage = BoxRewardNewScript.GetByComponent(Rect_RewardsTotalDamage);
            Rect_RewardsContentTotalDamage = FindChild("Content", Rect_RewardsTotalDamage);
            

            Rect_RewardsAllianceDamage = FindChild("Rect_RewardsAllianceDamage");
            rewardScriptAllianceDamage = BoxRewardNewScript.GetByComponent(Rect_RewardsAllianceDamage);
            Rect_RewardsContentAllianceDamage = FindChild("Content", Rect_RewardsAllianceDamage);
            

            Scroll_Rewards = Rect_RewardsBestAttack.GetComponent<ScrollViewLoop>();

            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            subTitleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text");
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Score");
            Text_LootTier = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_LootTier");
            Text_Desc1 = FindChildComponent<TextMeshProUGUI>("Image_Wood/Image_Brown/Text_Desc1");
            Text_Desc2 = FindChildComponent<TextMeshProUGUI>("Image_Wood/Image_Brown/Text_Desc2");
            Text_Desc3 = FindChildComponent<TextMeshProUGUI>("Image_Wood/Image_Brown/Text_Desc3");
            Rect_NoRweward = FindChild("Image_Wood/Image_Brown/Text_NoReward");


            Text_DesignRankTitle = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopRank/Text_RankTitle");
            Text_DesignRankNum = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopRank/Text_RankNum");
            Text_DesignDamageTitle= FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopDamage/Text_DamageTitle");
            Text_DesignDamageNum= FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Toggle/Rect_TopInfo/Rect_TopDamage/Text_DamageNum");
            Toggle_Attacks = FindChildComponent<Toggle>("Rect_Top/Image_Toggle/Toggle_Menus/Content/Toggle_Attacks");
            Toggle_Totals = FindChildComponent<Toggle>("Rect_Top/Image_Toggle/Toggle_Menus/Content/Toggle_Totals");
            Toggle_Alliances = FindChildComponent<Toggle>("Rect_Top/Image_Toggle/Toggle_Menus/Content/Toggle_Alliances");

            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_Title/Text_Title");

            Image_Title = FindChildComponent<Image>("Rect_Top/Image_Title");

            Image_WorldBossIcon = FindChildComponent<Image>("Rect_Avatar/Rect_Icon/Image_Icon");

            Rect_Attribute = FindChild("Rect_Avatar/Image_Attribute");
            // Only relations 1 to 5 get entries. A boss with any other relation lights no
            // attribute image.
            for (int i = 1; i <= 5; i++)
            {
                dicWorldBossAttribute[i] = new List<GameObject>
                {
                    GameObjectUtil.FindChild(Rect_Attribute, string.Format("Image_{0}",i)),
                    GameObjectUtil.FindChild(Rect_Attribute, string.Format("Image_{0}_1",i))
                };
            }

            GameButton_AllianceRank = FindChildComponent<GameButton>("GameButton_AllianceRank");
            GameButton_AllianceRank.onEnableClick.AddListener(OnAllianceRankClick);

            GameButton_Next.AddListener(OnClickButtonOk);
            // Each toggle handler acts only on its "on" event and ignores "off" events. It records
            // the new tab before comparing.
            Toggle_Attacks.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    topToggleType = TopToggleType.ATTACKS;
                    // Selecting the tab that is already shown skips the refresh.
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });
            Toggle_Totals.onValueChanged.AddListener((bool isOn) =>
            {
                
                if (isOn)
                {
                    topToggleType = TopToggleType.TOTALS;
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });
            Toggle_Alliances.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    topToggleType = TopToggleType.ALLIANCES;
                    if (remainTopToggleType != topToggleType)
                    {
                        OnToggleClick();
                        remainTopToggleType = topToggleType;
                    }
                }
            });

            // SetAutoKill(false) keeps the DOTween sequence alive after it completes so it can be
            // reused.
            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }
		
		protected override void OnOpen()
		{
			base.OnOpen();
			SoundManager.Instance.PlaySound(2003);
            // Every attribute image is hidden first, so a pair lit for a previous boss does not
            // remain after reopening.
            foreach (KeyValuePair<int, List<GameObject>> kv in dicWorldBossAttribute)
            {
                for (int j = 0; j < kv.Value.Count; j++)
                {
                    kv.Value[j].SetActive(false);
                }
            }
            if (Data is Param)
            {
                WorldBossCountReward = ((Param)Data).mWorldBossCountReward;
                // The tab is set before isOn because Unity raises no onValueChanged when a toggle
                // already has that value. In that case the handler never runs, and the direct
                // RefresTopRankInfo below still sees ATTACKS.
                topToggleType = TopToggleType.ATTACKS;
                Toggle_Attacks.isOn = true;
                ShowBossInfo();
                // Called directly for the same reason. When the toggle does fire, the attack tab
                // is simply refreshed twice.
                RefresTopRankInfo();
            }
            else
            {
                // Opened without a Param, the reward window closes itself.
                WindowManager.HideWindow(WindowID.WindowID_WorldBossReward);
            }

            GameButton_Next.SetMusicIndex(1);
		}

        private void OnToggleClick()
        {
            RefresTopRankInfo();
        }

        public void ShowBossInfo()
        {
            //ǰboss
            ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(WorldBossCountReward.normalActiveId);
            if (null != confActiveInfo)
            {
                // The shown boss is boss1 of the activity's battle level. Its icon comes from the
                // CountryFlag sprite set, and its relation picks the attribute pair.
                ConfMonster monster = ConfMonster.Get(ConfLevelData.Get(confActiveInfo.battleData).boss1);
                if (null != monster)
                {
                    Image_WorldBossIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.CountryFlag, monster.icon);
                    if (dicWorldBossAttribute.ContainsKey(monster.relation))
                    {
                        for (int i = 0; i < dicWorldBossAttribute[monster.relation].Count; i++)
                        {
                            dicWorldBossAttribute[monster.relation][i].SetActive(true);
                        }
                    }
                }
            }
            ConfMonthShow confMonstrShow = ConfMonthShow.Get(WorldBossCountReward.activeType);
            // Title colours apply only when backColor is set. nameColor1 fills the top two
            // gradient corners, nameColor2 the bottom two, and nameColor3 the outline.
            if (null != confMonstrShow && !string.IsNullOrEmpty(confMonstrShow.backColor))
            {
                Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(confMonstrShow.nameColor1), CommonUtil.GetColorFromHtml(confMonstrShow.nameColor1), CommonUtil.GetColorFromHtml(confMonstrShow.nameColor2), CommonUtil.GetColorFromHtml(confMonstrShow.nameColor2));
                Text_Title.outlineColor = CommonUtil.GetColorFromHtml(confMonstrShow.nameColor3);
                Color color = Color.white;
                ColorUtility.TryParseHtmlString(confMonstrShow.backColor, out color);
                Image_Title.color = color;
            }
        }

        private void RefresTopRankInfo()
        {
            // The builder gains text only when a tier config is found, so Text_Desc1 ends up empty
            // when there is none.
            StringBuilder builder = new StringBuilder(string.Empty);
            // Exactly one of the three reward panels is active after these lines.
            Rect_RewardsBestAttack.SetActive(topToggleType == TopToggleType.ATTACKS);
            Rect_RewardsTotalDamage.SetActive(topToggleType == TopToggleType.TOTALS);
            Rect_RewardsAllianceDamage.SetActive(topToggleType == TopToggleType.ALLIANCES);

            switch (topToggleType)
            {
                case TopToggleType.ATTACKS:
                    GameButton_AllianceRank.gameObject.SetActive(false);
                    Text_DesignRankTitle.text = LanguageManager.Instance.GetLanguageText("event_quest_rank_001");
                    // A rank of zero or less shows "-". A positive score is printed with N0, so
                    // 1234567 reads as 1,234,567 in a culture that uses commas.
                    Text_DesignRankNum.text = WorldBossCountReward.selfRank.ranking > 0 ? WorldBossCountReward.selfRank.ranking.ToString() : "-";//How well you ranked for Best Attack
                    Text_DesignDamageTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_best_attack");
                    Text_DesignDamageNum.text = WorldBossCountReward.selfRank.score > 0 ? WorldBossCountReward.selfRank.score.ToString("N0") : "-";//Your best Attack
                    HotConfMythicTitanRank confWorldBossRank = HotConfMythicTitanRank.Get(WorldBossCountReward.selfRank.tier);
                    if (confWorldBossRank != null)
                    {
                        // The tier's language text is a format string, with the tier's rate
                        // substituted into it.
                        builder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_best_attack")).Append(":").Append(string.Format(LanguageManager.Instance.GetLanguageText(confWorldBossRank.name), confWorldBossRank.rate));
                    }
                    dropInfo = WorldBossCountReward.selfRank.dropInfo;
                    Text_Desc1.text = builder.ToString();
                    // The no-reward marker follows whether this tab's drop is null.
                    Rect_NoRweward.SetActive(dropInfo == null);//ûн
                    // The reward box is filled only while its Content has no children. Switching
                    // back to a tab therefore keeps the items already built.
                    if (Rect_RewardsContentBestAttack.transform.childCount == 0)
                    {
                        rewardScriptBestAttack.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
                    }
                    // The personal tabs show Text_Desc2 and hide Text_Desc3. The alliance tab
                    // without a rank does the reverse.
                    Text_Desc2.gameObject.SetActive(true);
                    Text_Desc3.gameObject.SetActive(false);
                    break;
                case TopToggleType.TOTALS:
                    {
                        GameButton_AllianceRank.gameObject.SetActive(false);
                        Text_DesignRankTitle.text = LanguageManager.Instance.GetLanguageText("event_quest_rank_001");
                        Text_DesignRankNum.text = WorldBossCountReward.totalRank.ranking > 0 ? WorldBossCountReward.totalRank.ranking.ToString() : "-";
                        Text_DesignDamageTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_total_damage");
                        Text_DesignDamageNum.text = WorldBossCountReward.totalRank.score > 0 ? WorldBossCountReward.totalRank.score.ToString("N0") : "-";

                        HotConfMythicTitanRank confWorldBossRanks = HotConfMythicTitanRank.Get(WorldBossCountReward.totalRank.tier);
                        if (confWorldBossRanks != null)
                        {
                            builder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_total_damage")).Append(":").Append(string.Format(LanguageManager.Instance.GetLanguageText(confWorldBossRanks.name),confWorldBossRanks.rate));
                        }
                        Text_Desc1.text = builder.ToString();

                        dropInfo = WorldBossCountReward.totalRank.dropInfo;
                        Rect_NoRweward.SetActive(dropInfo == null);//ûн
                        if (Rect_RewardsContentTotalDamage.transform.childCount == 0)
                        {
                            rewardScriptTotalDamage.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
                        }
                        Text_Desc2.gameObject.SetActive(true);
                        Text_Desc3.gameObject.SetActive(false);
                        break;
                    }
                case TopToggleType.ALLIANCES:
                    GameButton_AllianceRank.gameObject.SetActive(true);
                    // The alliance rank button is visible only on this tab. It is enabled only
                    // when the player's alliance id is nonzero.
                    GameButton_AllianceRank.SetButtonEnable(AllianceModel.Instance.MyAllianceInfo.Id != 0);
                    Text_DesignRankTitle.text = LanguageManager.Instance.GetLanguageText("mythic_titan_your_alliance_ranking");
                    // allianceRank may be null, so each read of it checks first.
                    Text_DesignRankNum.text = WorldBossCountReward.allianceRank != null && WorldBossCountReward.allianceRank.ranking > 0 ? WorldBossCountReward.allianceRank.ranking.ToString(): "-";
                    Text_DesignDamageTitle.text= LanguageManager.Instance.GetLanguageText("mythic_titan_total_damage");
                    //назλ֮ǰҵд֡
                    Text_DesignDamageNum.text = WorldBossCountReward.allianceRank != null && WorldBossCountReward.allianceRank.score > 0 ? WorldBossCountReward.allianceRank.score.ToString("N0") : "-";
                    if (WorldBossCountReward.allianceRank != null)
                    {
                        HotConfMythicTitanRank confWorldBossRanks = HotConfMythicTitanRank.Get(WorldBossCountReward.allianceRank.tier);
                        if (confWorldBossRanks != null)
                        {
                            builder.Append(LanguageManager.Instance.GetLanguageText("mythic_titan_alliance_damage_txt")).Append(":");

                            string rankStr = string.Empty;
                            //ǰ = Left X
                            if (confWorldBossRanks.rankMax == 1 && confWorldBossRanks.rankMax == confWorldBossRanks.rankMin)
                            {
                                rankStr = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current_02"), confWorldBossRanks.rankMax);
                            }
                            //rank range
                            else if (confWorldBossRanks.rankMin > 0)
                            {
                                rankStr = confWorldBossRanks.rankMax == confWorldBossRanks.rankMin ?
                                    confWorldBossRanks.rankMax.ToString() : string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_alliance_top_rank", confWorldBossRanks.rankMax, confWorldBossRanks.rankMin));
                            }
                            // Top X+
                            else
                            {
                                rankStr = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current_02"), confWorldBossRanks.rankMax) +
                                          LanguageManager.Instance.GetLanguageText("event_quest_ranks_002");
                            }
                            builder.Append(rankStr);
                        }
                        Text_Desc1.text = builder.ToString();

                        // This tab's drop becomes the current dropInfo. As on the other tabs, the
                        // box is built only when its Content is empty.
                        dropInfo = WorldBossCountReward.allianceRank.dropInfo;
                        if (Rect_RewardsContentAllianceDamage.transform.childCount == 0)
                        {
                            rewardScriptAllianceDamage.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
                        }
                    }
                    else
                    {
                        // With no alliance rank: no tier text, Text_Desc3 instead of Text_Desc2,
                        // and the no-reward marker shown.
                        Text_Desc1.text = string.Empty;
                        Text_Desc2.gameObject.SetActive(false);
                        Text_Desc3.gameObject.SetActive(true);//Ż
                        Rect_NoRweward.SetActive(true);
                    }
                    
                    break;
            }
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }
        
        private void OnClickButtonClose(object obj)
        {
            HotSingleton<WorldBossModel>.Instance.CSCollectWorldBossReward();
            WindowManager.HideWindow(WindowID.WindowID_WorldBossReward);
        }

        /// <summary>
        /// Bound to the Next button in OnInit. It asks WorldBossModel to collect the reward, then
        /// hides the reward window.
        /// </summary>
        private void OnClickButtonOk(object obj)
        {
            HotSingleton<WorldBossModel>.Instance.CSCollectWorldBossReward();
            WindowManager.HideWindow(WindowID.WindowID_WorldBossReward);
        }

        private void OnAllianceRankClick()
        {
            // Membership is checked again here. The request needs the alliance id and the id of
            // the current world boss activity from QuestMapModel.
            if (AllianceModel.Instance.MyAllianceInfo.Id != 0)
            {
                //ûлⲻ
                CSWorldBossLeagueRankInfo msg = new CSWorldBossLeagueRankInfo()
                {
                    activityId = HotSingleton<QuestMapModel>.Instance.CurWorldBossInfo.Id,
                    leagueId = AllianceModel.Instance.MyAllianceInfo.Id,
                };

                HotNet.Send(msg, true);
                // The damage list reads WorldBossModel when it opens and again on its update
                // notification, so it can open right after the request is sent.
                WindowMemoryManager.ShowWindow(WindowID.WindowID_WorldBossReward, Data, HotWindowType.Window_WorldBossDamageList);
            }
        }

        void OnClickButtonEffectBg(object obj)
        {
            StopAllCoroutine();
            rewardScriptBestAttack.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
        }
    }
}
