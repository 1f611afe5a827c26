/*
 * Shows a player's profile card for raids and other modes: name, avatar, medal count, global rank,
 * last activity, the team's heroes with power and cost, and the player's alliance. OnInit looks up
 * the widgets and wires the buttons. OnData stores the Param and shows the loading view. OnOpen
 * subscribes to the other-player-info notification and then calls sendCSGetPlayerInfo. For the
 * tournament, world boss and balance modes, the card is filled at once from the local player's own
 * models; other modes send a request and fill the card from OtherPlayerInfoModel when the
 * notification fires. When the viewed player is in the viewer's alliance, the alliance buttons
 * send kick, rank change and leader recall requests through AllianceModel after a confirmation
 * window.
 */
using msg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{

    public class Window_RaidPlayerInfo : UIWindow
    {
        /// <summary>
        /// Open arguments for the window. OpenRaidPlayerInfoType chooses the request sent, the data
        /// source and the team title, and the other fields are forwarded into that request.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// Sent as humanId in the player and Babel rank requests, and as battleParam in the
            /// FromMine request.
            /// </summary>
            public long targetId;

            /// <summary>
            /// Compared with RaidsBalanceModel's BanDefTeamID and BanAtkTeamID to choose balance
            /// cost rules. It also selects the local team in the self modes and is forwarded in
            /// some requests.
            /// </summary>
            public int teamId;

            /// <summary>
            /// Forwarded only in CSGetPlayerInfo requests.
            /// </summary>
            public bool isRobot;

            public OpenRaidPlayerInfoType OpenRaidPlayerInfoType;

            /// <summary>
            /// Read only when the window opens in FromMine mode, where it is sent in
            /// CSMineDetailView.
            /// </summary>
            public int pvpBattleType;
        }

        /// <summary>
        /// Copy of the open arguments taken in OnData. Every later step reads this field rather
        /// than base.Data.
        /// </summary>
        private Param param;

        private DMatchInfo playerData;

        private GridLayoutGroup playerScrollViewLoop_HeroLoopList;

        private GameButton GameButton_Close;

        private GameButton GameButton_Ok;

        private GameButton GameButton_TeamPower;

        private GameButton GameButton_TeamCost;

        private TextMeshProUGUI teamTitleText;

        private TextMeshProUGUI teamPowerText;

        private GameObject teamEmpty;

        private TextMeshProUGUI gbRankText;

        private TextMeshProUGUI boxTipText;

        private TextMeshProUGUI playerNameText;

        private TextMeshProUGUI playerAllianceText;

        private TextMeshProUGUI playerCupText;

        private TextMeshProUGUI costText;

        private GameObject imageNow;

        private GameObject loadingObj;

        private GameObject playerObj;

        private GameObject empty;

        private GameObject Rect_AllianceInfo;

        private Image Image_AllianceIcon;

        private Image Image_Alliance;

        private GameButton gameButton_View;

        private TextMeshProUGUI Text_AllianceName;

        private TextMeshProUGUI Text_AllianceRank;

        private TextMeshProUGUI Text_Joined;

        private GameObject Rect_Button;

        private GameButton gameButton_Left;

        private TextMeshProUGUI Text_gameButton_Left;

        private GameButton gameButton_Right;

        private GameButton GameButton_LeagueDismiss;

        private MedalNumAutoSize medalNumAutoSize;

        private AvatarItem avatarItem;

        /// <summary>
        /// Error id chosen when a rank-change confirmation opens and passed to CSLeagueChangeRank
        /// when it is confirmed. The click handler must set it before cSLeagueChangeRankUp runs,
        /// because the confirm callback reads it later.
        /// </summary>
        private AllianceError type;

        /// <summary>
        /// Runs InitUIWidget before any listener is added, because the AddListener calls
        /// dereference the button fields that it fills.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            base.Effect = new ScaleBackEffect();
            InitUIWidget();
            // Close and Ok both hide the window through WindowMemoryManager.
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
            GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
            gameButton_View.onEnableClick.AddListener(onHandleClickView);
            gameButton_Left.onEnableClick.AddListener(onHandleClickLeftButton);
            gameButton_Right.onEnableClick.AddListener(onHandleClickRightButton);
            GameButton_LeagueDismiss.onEnableClick.AddListener(onHandleClickLeagueDismiss);
        }

        /// <summary>
        /// Copies the incoming Param so that later handlers read a stable value, then hides the
        /// player panel behind the loading view until data is filled.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (base.Data is Param)
            {
                Param param = (Param)base.Data;
                // Field-by-field copy of the boxed struct. Any new Param field must also be added
                // here, or it will silently keep its default value.
                this.param = new Param
                {
                    targetId = param.targetId,
                    teamId = param.teamId,
                    isRobot = param.isRobot,
                    OpenRaidPlayerInfoType = param.OpenRaidPlayerInfoType,
                    pvpBattleType = param.pvpBattleType
                };
            }
            else
            {
                this.param = (Param)base.Data;
            }
            SetLoadingState(show: true);
        }

        /// <summary>
        /// Subscribes before calling sendCSGetPlayerInfo, so the handler is already in place when
        /// the reply notification arrives.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            NotificationManager.Instance.Add("ApplicationCMD_GetOtherPlayerInfo", GetOtherPlayerInfo);
            sendCSGetPlayerInfo();
        }

        /// <summary>
        /// Removes the handler added in OnOpen, so a closed window stops reacting to replies meant
        /// for a later card.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_GetOtherPlayerInfo", GetOtherPlayerInfo);
        }

        /// <summary>
        /// Paths are relative to the objects found earlier, so the order matters. For example,
        /// teamPowerText is searched under GameButton_TeamPower, Image_Alliance under
        /// Image_AllianceIcon, and both side buttons under Rect_Button.
        /// </summary>
        private void InitUIWidget()
        {
            loadingObj = FindChild("GameButton_BlackBg/Rect_Loading");
            playerObj = FindChild("GameButton_BlackBg/Rect_Player");

            GameButton_TeamPower = FindChildComponent<GameButton>("GameButton_TeamPower", playerObj);
            GameButton_TeamCost = FindChildComponent<GameButton>("GameButton_TeamCost", playerObj);
            teamTitleText = FindChildComponent<TextMeshProUGUI>("defense_team", playerObj);
            teamPowerText = FindChildComponent<TextMeshProUGUI>("team_power_num", GameButton_TeamPower.gameObject);
            teamEmpty = FindChild("team_empty", playerObj);
            costText = FindChildComponent<TextMeshProUGUI>("team_cost_num", GameButton_TeamCost.gameObject);
            GameButton_Close = FindChildComponent<GameButton>("GameButton_BlackBg/Rect_Top/gameButton_Close");
            GameButton_Ok = FindChildComponent<GameButton>("gameButton_Ok", playerObj);
            gbRankText = FindChildComponent<TextMeshProUGUI>("IconPanel/global_rank_num", playerObj);
            playerNameText = FindChildComponent<TextMeshProUGUI>("Name", playerObj);
            playerAllianceText = FindChildComponent<TextMeshProUGUI>("Alliance", playerObj);
            playerCupText = FindChildComponent<TextMeshProUGUI>("IconPanel/medal_panel/cup_num", playerObj);
            playerScrollViewLoop_HeroLoopList = FindChildComponent<GridLayoutGroup>("player_list_bg/scrollViewLoop_TeamHeroLoopList/Content", playerObj);
            empty = FindChild("player_alliance_panel/empty", playerObj);
            Rect_AllianceInfo = FindChild("player_alliance_panel/Rect_AllianceInfo", playerObj);
            Image_AllianceIcon = FindChildComponent<Image>("Image_AllianceIcon", Rect_AllianceInfo);
            Image_Alliance = FindChildComponent<Image>("Image_Alliance", Image_AllianceIcon.gameObject);
            gameButton_View = FindChildComponent<GameButton>("gameButton_View", Rect_AllianceInfo);
            Rect_Button = FindChild("Rect_Button", Rect_AllianceInfo);
            Text_AllianceName = FindChildComponent<TextMeshProUGUI>("Text_AllianceName", Rect_AllianceInfo);
            Text_AllianceRank = FindChildComponent<TextMeshProUGUI>("Text_AllianceRank", Rect_AllianceInfo);
            Text_Joined = FindChildComponent<TextMeshProUGUI>("Text_Joined", Rect_AllianceInfo);
            gameButton_Left = FindChildComponent<GameButton>("gameButton_Left", Rect_Button);
            gameButton_Right = FindChildComponent<GameButton>("gameButton_Right", Rect_Button);
            Text_gameButton_Left = FindChildComponent<TextMeshProUGUI>("Text_gameButton_Left", gameButton_Left.gameObject);
            GameButton_LeagueDismiss = FindChildComponent<GameButton>("GameButton_LeagueDismiss", Rect_Button);
            // The cup sign keeps no field; its colour is set once here.
            FindChildComponent<TextMeshProUGUI>("IconPanel/medal_panel/cup_sign", playerObj).color = UIColor.blue1;
            medalNumAutoSize = FindChildComponent<MedalNumAutoSize>("IconPanel/medal_panel", playerObj);
            avatarItem = FindChildComponent<AvatarItem>("IconPanel/AvatarItem", playerObj);
        }

        /// <summary>
        /// Fills the card from the local player's models (PlayerModel, AllianceModel and
        /// EditTeamNewModel) with no server round trip. sendCSGetPlayerInfo calls it only for the
        /// tournament, world boss and balance modes.
        /// </summary>
        private void InitSelfPlayerInfo()
        {
            // Exactly one of the empty hint and the alliance block is shown, depending on whether
            // the local player has a league.
            empty.SetActive(!Singleton<AllianceModel>.Instance.HasLeague);
            Rect_AllianceInfo.SetActive(Singleton<AllianceModel>.Instance.HasLeague);
            gbRankText.text = CommonUtil.SetGlobalRankFormat(PlayerModel.Instance.globalRank);
            // CalculateTeamPower also writes costText as a side effect, so no separate cost step
            // is needed on this path.
            teamPowerText.text = CalculateTeamPower(param.teamId).ToString();


            // Only the tournament, balance and world boss types set a title here. Any other type
            // leaves the text from the previous showing or from the prefab.
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournament ||
                param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournamentAttack)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_team_defense");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalance || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalanceAttack)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_team_defense");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBoss)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("special_team_title_txt_001");
            }

            playerCupText.text = PlayerModel.Instance.MedalNum.ToString();
            // Resized after the cup number changes, so the medal panel fits the new text length.
            medalNumAutoSize.ReSize();
            playerNameText.text = PlayerModel.Instance.Name;
            avatarItem.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = PlayerModel.Instance.MedalLevel,
                PlayerLevel = (int)PlayerModel.Instance.Level
            });
            // -1 hides the line, 0 appends a fixed phrase, and any other value is read as a
            // Java-style timestamp and formatted as a date after the prefix.
            if (PlayerModel.Instance.LastLoginDate == -1)
            {
                playerAllianceText.gameObject.SetActive(false);
            }
            else if (PlayerModel.Instance.LastLoginDate == 0L)
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + LanguageManager.Instance.GetLanguageText("player_info_panel_desc_007");
            }
            else
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(PlayerModel.Instance.LastLoginDate));
            }
            // The hero list is built first. The alliance details are filled only when a league
            // exists, since they read MyAllianceInfo and MyAllianceMemberInfo.
            InitSelfTeamHeroList();
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                initSelfAllianceInfo();
            }
        }

        /// <summary>
        /// Returns the team's power and writes "cost/cap" into costText. Balance teams use the
        /// balance cost and power and the BALANCE_MATCH_LEADERSHIP constant as the cap. Other teams
        /// use the cap from ConfHuman for the player's level, so a cost of 45 with a level cap of
        /// 60 shows "45/60".
        /// </summary>
        private int CalculateTeamPower(int teamId)
        {
            int cost;
            int power;
            TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(teamId);
            if (teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID || teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
            {
                teamData.GetBalanceTeamCostAndPower(out cost, out power);
                costText.text = string.Format("{0}/{1}", cost, ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value);
            }
            else
            {
                teamData.GetTeamCostAndPower(out cost, out power);
                costText.text = string.Format("{0}/{1}", cost, ConfHuman.Get((int)PlayerModel.Instance.Level).teamCost);
            }
            return power;
        }


        /// <summary>
        /// Fills the alliance block from the local player's alliance: the flag background, the
        /// flag, the name, the viewer's own rank name and the join date. The View button follows
        /// IsOpenAlliance.
        /// </summary>
        private void initSelfAllianceInfo()
        {
            Image_AllianceIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture2D, ConfAllianceFlag.Get(Singleton<AllianceModel>.Instance.MyAllianceInfo.IconBgId).image);
            ConfAllianceFlag conf = ConfAllianceFlag.Get(Singleton<AllianceModel>.Instance.MyAllianceInfo.IconId);
            // The flag image is hidden when the flag config's value is 1, but its sprite is still
            // assigned.
            Image_Alliance.gameObject.SetActive(conf.value != 1);
            Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture2D, conf.image);
            // The Texture2D lookup is tried first. If it yields null, the same image name is
            // loaded as a Sprite.
            if (Image_Alliance.sprite == null)
            {
                Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite, conf.image);
            }
            Text_AllianceName.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
            Text_AllianceRank.text = LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get((int)Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.Type).name);
            Text_Joined.text = LanguageManager.Instance.GetLanguageText("player_info_alliance_join_desc_001", TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.JoinTime)));
            gameButton_View.gameObject.SetActive(Singleton<AllianceModel>.Instance.IsOpenAlliance());
            // The member buttons start hidden and are shown only in FromAlliance mode when
            // OtherPlayerInfoModel holds someone else in the viewer's own league.
            Rect_Button.gameObject.SetActive(false);
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromAlliance)
            {
                if (!Singleton<AllianceModel>.Instance.HasLeague)
                {
                    return;
                }
                Rect_Button.gameObject.SetActive(Singleton<OtherPlayerInfoModel>.Instance.leagueId == Singleton<AllianceModel>.Instance.MyAllianceInfo.Id && Singleton<OtherPlayerInfoModel>.Instance.id != PlayerModel.Instance.ID);
                setButtonState();
            }
        }

        private List<HeroData> playerTeamData = new List<HeroData>(5);

        /// <summary>
        /// Builds one list item per filled slot of the local team. The troop and artifact are
        /// attached to each hero before the item is created, so the item shows the carried gear.
        /// </summary>
        private void InitSelfTeamHeroList()
        {
            // Clears items left from an earlier fill, so a reused window does not stack old heroes
            // under new ones.
            UnityUtil.DestoryAllChild(playerScrollViewLoop_HeroLoopList.transform);
            List<HeroData> heroDataActiveList = Singleton<EditTeamNewModel>.Instance.GetTeamHeroList(param.teamId);
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(heroDataActiveList);
            TeamData team = Singleton<EditTeamNewModel>.Instance.GetTeamData(param.teamId);
            List<HeroData> teamHeroes = new List<HeroData>();
            // Balance ban teams read the balance variants of hero, troop and artifact data. Slot
            // emptiness is still tested with GetHeroData on both branches.
            if (param.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID || param.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
            {
                // Slots are numbered 1 to 5 and empty ones are skipped, so the list is compacted.
                // With slot 2 empty, slots 1, 3, 4 and 5 become list positions 0 to 3.
                for (int index = 1; index <= 5; index++)
                {
                    if (team.GetHeroData(index) != null)
                    {

                        var carryTroop = team.GetBalanceTroopData(index);
                        // This writes onto the hero objects returned by the team, so the attached
                        // troop and artifact stay on those shared objects after the window closes.
                        team.GetBalanceHeroData(index).carryTroop = carryTroop;
                        var carryArtifact = team.GetBalanceArtifactData(index);
                        team.GetBalanceHeroData(index).carryArtifact = carryArtifact;
                        teamHeroes.Add(team.GetBalanceHeroData(index));
                    }
                }
            }
            else
            {
                for (int index = 1; index <= 5; index++)
                {
                    if (team.GetHeroData(index) != null)
                    {
 
                        var carryTroop = team.GetTroopData(index);
                        team.GetHeroData(index).carryTroop = carryTroop;
                        var carryArtifact = team.GetArtifactData(index);
                        team.GetHeroData(index).carryArtifact = carryArtifact;
                        teamHeroes.Add(team.GetHeroData(index));
                    }
                }
            }
            int shownCount = 0;
            for (int i = 0; i < teamHeroes.Count; i++)
            {
                {
                    HotRaidHeroTroopInfoScript HotRaidHeroTroopInfoScript = HotRaidHeroTroopInfoScript.GetListItemBox(playerScrollViewLoop_HeroLoopList.gameObject);
                    var openHeroInfoType = OpenHeroInfoType.MedalSelfOppenent;
                    // The item's hero-info mode is MedalSelfOppenent except for the infinite tower
                    // ranking, which gets its own mode.
                    if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromInfiniteTowerRank)
                    {
                        openHeroInfoType = OpenHeroInfoType.InfiniteTowerRank;
                    }
                    // i is the compacted list position, not the slot number. The two callbacks do
                    // nothing.
                    HotRaidHeroTroopInfoScript.initUI(i, teamHeroes[i], () =>
                     {
                     },
                     (relation) =>
                     {

                     }, 
                     param.teamId,
                     openHeroInfoType);
                    shownCount++;
                }
            }
            // The empty-team hint shows only when no hero item was created. For example, a team
            // with 0 filled slots gives shownCount 0, and the hint is shown.
            teamEmpty.SetActive(shownCount <= 0);
        }

        /// <summary>
        /// Fills the card from OtherPlayerInfoModel after the server reply. It mirrors
        /// InitSelfPlayerInfo, but the power and cost come from the reply rather than being
        /// computed.
        /// </summary>
        private void InitPlayerInfo()
        {
            // A leagueId of 0 means no alliance: the empty hint shows and the alliance block is
            // hidden.
            empty.SetActive(Singleton<OtherPlayerInfoModel>.Instance.leagueId == 0L);
            Rect_AllianceInfo.SetActive(Singleton<OtherPlayerInfoModel>.Instance.leagueId != 0L);
            gbRankText.text = CommonUtil.SetGlobalRankFormat(Singleton<OtherPlayerInfoModel>.Instance.globalRank);
            teamPowerText.text = Singleton<OtherPlayerInfoModel>.Instance.teamPower.ToString();
            // Unlike the self path, every type gets a title here. Types not listed fall back to
            // the generic team title key.
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeMonthRace)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("special_team_title_txt_001");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBabylonTower ||
                param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBabylonTowerNew)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("special_team_title_txt_001");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournament||
                param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournamentAttack)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_team_defense");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalance || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalanceAttack)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_team_defense");
            }
            else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBoss ||
                param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBossOther)
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("special_team_title_txt_001");
            }
            else
            {
                teamTitleText.text = LanguageManager.Instance.GetLanguageText("UI_Window_EditTeamScript_04");
            }
            playerCupText.text = Singleton<OtherPlayerInfoModel>.Instance.medal.ToString();
            medalNumAutoSize.ReSize();
            playerNameText.text = Singleton<OtherPlayerInfoModel>.Instance.Name;
            avatarItem.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = Singleton<OtherPlayerInfoModel>.Instance.avatarInfo,
                ImageId = Singleton<OtherPlayerInfoModel>.Instance.imageId,
                MedalLevel = CommonUtil.CalculateMedalLv(Singleton<OtherPlayerInfoModel>.Instance.medal),
                PlayerLevel = Singleton<OtherPlayerInfoModel>.Instance.level
            });
            // The same -1, 0 or timestamp rule as the self path, applied to the viewed player's
            // lastActiveTime.
            if (Singleton<OtherPlayerInfoModel>.Instance.lastActiveTime == -1)
            {
                playerAllianceText.gameObject.SetActive(false);
            }
            else if (Singleton<OtherPlayerInfoModel>.Instance.lastActiveTime == 0L)
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + LanguageManager.Instance.GetLanguageText("player_info_panel_desc_007");
            }
            else
            {
                playerAllianceText.gameObject.SetActive(true);
                playerAllianceText.text = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_001") + TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(Singleton<OtherPlayerInfoModel>.Instance.lastActiveTime));
            }
            // The cap follows the same balance-or-level rule as CalculateTeamPower. The cost
            // itself is the server's teamCost, and the level cap uses the viewed player's level.
            if (param.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID || param.teamId == HotSingleton<RaidsBalanceModel>.Instance.BanAtkTeamID)
            {
                costText.text = string.Format("{0}/{1}", Singleton<OtherPlayerInfoModel>.Instance.teamCost, ConfConstants.Get("BALANCE_MATCH_LEADERSHIP").value);
            }
            else
            {
                costText.text = string.Format("{0}/{1}", Singleton<OtherPlayerInfoModel>.Instance.teamCost, ConfHuman.Get(Singleton<OtherPlayerInfoModel>.Instance.level).teamCost);
            }
            InitTeamHeroList();
            if (Singleton<OtherPlayerInfoModel>.Instance.leagueId != 0L)
            {
                initAllianceInfo();
            }
        }

        /// <summary>
        /// Creates items only for non-null entries of teamHeros, but passes the original index. For
        /// [hero, null, hero], the items get indexes 0 and 2, and shownCount is 2.
        /// </summary>
        private void InitTeamHeroList()
        {
            // GetTeamFamiy is run on the reply's hero list before any item is created, as the self
            // path does with the local list.
            Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(Singleton<OtherPlayerInfoModel>.Instance.teamHeros);
            UnityUtil.DestoryAllChild(playerScrollViewLoop_HeroLoopList.transform);
            int shownCount = 0;
            for (int i = 0; i < Singleton<OtherPlayerInfoModel>.Instance.teamHeros.Count; i++)
            {
                if (Singleton<OtherPlayerInfoModel>.Instance.teamHeros[i] != null)
                {
                    HotRaidHeroTroopInfoScript HotRaidHeroTroopInfoScript = HotRaidHeroTroopInfoScript.GetListItemBox(playerScrollViewLoop_HeroLoopList.gameObject);
                    var openHeroInfoType = OpenHeroInfoType.MedalSelfOppenent;
                    if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromInfiniteTowerRank)
                    {
                        openHeroInfoType = OpenHeroInfoType.InfiniteTowerRank;
                    }
                    HotRaidHeroTroopInfoScript.initUI(i, Singleton<OtherPlayerInfoModel>.Instance.teamHeros[i], () =>
                        {
                        },
                     (relation) =>
                     {
                     }
                     ,param.teamId, openHeroInfoType);
                    shownCount++;
                }
            }
            teamEmpty.SetActive(shownCount <= 0);
        }

        /// <summary>
        /// Same layout as initSelfAllianceInfo, filled from the viewed player's banner, bannerBack,
        /// league name, rank and join time instead of the local alliance.
        /// </summary>
        private void initAllianceInfo()
        {
            Image_AllianceIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture2D, ConfAllianceFlag.Get(Singleton<OtherPlayerInfoModel>.Instance.bannerBack).image);
            ConfAllianceFlag conf = ConfAllianceFlag.Get(Singleton<OtherPlayerInfoModel>.Instance.banner);
            Image_Alliance.gameObject.SetActive(conf.value != 1);
            Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.Texture2D, conf.image);
            if (Image_Alliance.sprite == null)
            {
                Image_Alliance.sprite = ReplaceAssetManager.LoadSprite(IconType.Sprite, conf.image);
            }
            Text_AllianceName.text = Singleton<OtherPlayerInfoModel>.Instance.LeagueName;
            Text_AllianceRank.text = LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(Singleton<OtherPlayerInfoModel>.Instance.rank).name);
            Text_Joined.text = LanguageManager.Instance.GetLanguageText("player_info_alliance_join_desc_001", TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(Singleton<OtherPlayerInfoModel>.Instance.joinTime)));
            gameButton_View.gameObject.SetActive(Singleton<AllianceModel>.Instance.IsOpenAlliance());
            Rect_Button.gameObject.SetActive(false);
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromAlliance)
            {
                if (!Singleton<AllianceModel>.Instance.HasLeague)
                {
                    return;
                }
                // Stops when the viewed player is in another league or is the viewer, so
                // setButtonState runs only for fellow members.
                if (Singleton<OtherPlayerInfoModel>.Instance.leagueId != Singleton<AllianceModel>.Instance.MyAllianceInfo.Id || Singleton<OtherPlayerInfoModel>.Instance.id == PlayerModel.Instance.ID)
                {
                    return;
                }
                Rect_Button.gameObject.SetActive(Singleton<OtherPlayerInfoModel>.Instance.leagueId == Singleton<AllianceModel>.Instance.MyAllianceInfo.Id && Singleton<OtherPlayerInfoModel>.Instance.id != PlayerModel.Instance.ID);
                setButtonState();
            }
        }

        /// <summary>
        /// Showing is immediate. Hiding is left to a timer, whose completion swaps the loading view
        /// for the player panel.
        /// </summary>
        private void SetLoadingState(bool show)
        {
            if (!show)
            {
                // The OnComplete handler swaps the views, so the player panel appears only after
                // this timer ends, not on this call.
                TimerManager.Add(9, 0.3f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
                return;
            }
            loadingObj.SetActive(value: true);
            playerObj.SetActive(value: false);
        }

        private void OnCompleteTimer_HideLoading()
        {
            playerObj.SetActive(value: true);
            loadingObj.SetActive(value: false);
        }

        /// <summary>
        /// Notification handler. The card is filled before the reveal is scheduled, so the panel
        /// never appears half-filled.
        /// </summary>
        private void GetOtherPlayerInfo()
        {
            InitPlayerInfo();
            SetLoadingState(show: false);
        }

        /// <summary>
        /// Chooses the request for the open mode. FromMine and both Babylon tower modes send their
        /// own messages and return. The three self modes fill the card at once and schedule the
        /// reveal without any request. Every other mode sends CSGetPlayerInfo.
        /// </summary>
        private void sendCSGetPlayerInfo()
        {
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromMine)
            {
                Functions.Net.Send(new CSMineDetailView
                {
                    battleParam = param.targetId,
                    pvpBattleType= param.pvpBattleType
                });
                return;
            }
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBabylonTower)
            {
                Functions.Net.Send(new CSGetBabelRankHumanInfo
                {
                    humanId = param.targetId
                });
                return;
            }
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBabylonTowerNew)
            {
                // The new Babylon tower mode goes through HotNet with a HotMsg type instead of
                // Functions.Net.
                HotNet.Send(new HotMsg.CSNewGetBabelRankHumanInfo
                {
                    humanId = param.targetId
                }, false);
                return;
            }
            // No request is made here, so the loading view is cleared right away and the
            // notification listener stays idle.
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournament
                || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBoss
                || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalance)
            {
                InitSelfPlayerInfo();
                SetLoadingState(show: false);
            }
            else if (param.OpenRaidPlayerInfoType== OpenRaidPlayerInfoType.FromInfiniteTowerRank)
            {
                Functions.Net.Send(new CSGetPlayerInfo
                {
                    humanId = param.targetId,
                    isRobot = param.isRobot,
                    teamId = param.teamId
                });
            }
            else
            {
                CSGetPlayerInfo cSGetPlayerInfo = new CSGetPlayerInfo();
                cSGetPlayerInfo.humanId = param.targetId;
                cSGetPlayerInfo.isRobot = param.isRobot;
                // In the general branch, teamId is set only for month race and the attack or
                // other-player variants of tournament, world boss and balance. Any other mode
                // leaves the field unset.
                if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeMonthRace)
                {
                    cSGetPlayerInfo.teamId = param.teamId;
                }
                else if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournamentAttack
                    || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBossOther
                    || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalanceAttack)
                {
                    cSGetPlayerInfo.teamId = param.teamId;
                }
                Functions.Net.Send(cSGetPlayerInfo);
            }
        }

        /// <summary>
        /// Decides which member actions the viewer may take on the viewed player. The recall button
        /// starts hidden. When the viewed rank value is at most the viewer's own Type value, the
        /// kick and rank buttons are hidden and only recall can appear. Otherwise the buttons
        /// follow the permission bits.
        /// </summary>
        private void setButtonState()
        {
            GameButton_LeagueDismiss.gameObject.SetActive(false); 
            ConfAllianceRank confAllianceRank = ConfAllianceRank.Get((int)Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.Type);
            ConfAllianceJurisdiction confAllianceJurisdiction = ConfAllianceJurisdiction.Get("Kick");
            ConfAllianceJurisdiction confAllianceJurisdiction2 = ConfAllianceJurisdiction.Get("ChangeRank");
            // Example: a viewed rank of 3 against the viewer's Type 2 gives 3 <= 2, which is
            // false, so the permission checks below apply. A viewed rank of 2 against Type 2 hides
            // both buttons.
            if (Singleton<OtherPlayerInfoModel>.Instance.rank <= (int)Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.Type)
            {
                gameButton_Left.gameObject.SetActive(false);
                gameButton_Right.gameObject.SetActive(false);
                // Recall shows only when the viewed player is the alliance leader, has a non-zero
                // lastActiveTime, and has been inactive for at least
                // RECELL_LEADER_NEED_INACTIVE_TIME, measured as server time minus lastActiveTime
                // in the same Java-style units. int.Parse throws if the constant is not an
                // integer.
                if (Singleton<AllianceModel>.Instance.MyAllianceLeaderInfo.Id == Singleton<OtherPlayerInfoModel>.Instance.id && Singleton<OtherPlayerInfoModel>.Instance.lastActiveTime != 0L && (TimeHelper.DateTimeToJavaLongTime(Singleton<PlayerInfoModel>.Instance.NewServerTime) - Singleton<OtherPlayerInfoModel>.Instance.lastActiveTime) >= int.Parse(ConfConstants.Get("RECELL_LEADER_NEED_INACTIVE_TIME").value))
                {
                    GameButton_LeagueDismiss.gameObject.SetActive(true);
                }
                else
                {
                    GameButton_LeagueDismiss.gameObject.SetActive(false);
                }
                return;
            }
            // Each button shows when the viewer's rank Permission mask shares a bit with the
            // action's PermissionID. With a mask of 6 and a Kick id of 2, 6 & 2 = 2 > 0, so Left
            // shows.
            gameButton_Left.gameObject.SetActive(((int)confAllianceRank.Permission & confAllianceJurisdiction.PermissionID) > 0);
            gameButton_Right.gameObject.SetActive(((int)confAllianceRank.Permission & confAllianceJurisdiction2.PermissionID) > 0);
            // At rank value 4, the left button is labelled for kicking, matching
            // onHandleClickLeftButton. Otherwise it is labelled for demotion.
            if (Singleton<OtherPlayerInfoModel>.Instance.rank == 4)
            {
                Text_gameButton_Left.text = LanguageManager.Instance.GetLanguageText("player_info_alliance_officer_btn_001");
                return;
            }
            Text_gameButton_Left.text = LanguageManager.Instance.GetLanguageText("player_info_alliance_officer_btn_003");
        }

        private void closeUI()
        {
            WindowMemoryManager.HideWindow(WindowID.WindowID_Window_RaidPlayerInfo);
        }

        /// <summary>
        /// Each tip handler opens a shared tip with its own title and content keys at a fixed
        /// screen offset.
        /// </summary>
        private void onHandleTeamPower()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 227f));
        }

        private void onHandleTeamCost()
        {
            TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 227f));
        }

        /// <summary>
        /// The self modes show the local player's alliance, so View opens that alliance's id. Other
        /// modes open the viewed player's leagueId. This window's id and Data are passed along with
        /// the target window's Param.
        /// </summary>
        private void onHandleClickView()
        {
            if (param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeTournament
                || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromWorldBoss
                || param.OpenRaidPlayerInfoType == OpenRaidPlayerInfoType.FromeBalance)
            {
                WindowMemoryManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, Data, WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param
                {
                    AllianceId = Singleton<AllianceModel>.Instance.MyAllianceInfo.Id,
                    AllianceInfoType = AllianceInfoType.None
                });
                return;
            }
            WindowMemoryManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, Data, WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param
            {
                AllianceId = Singleton<OtherPlayerInfoModel>.Instance.leagueId,
                AllianceInfoType = AllianceInfoType.None
            });
        }

        /// <summary>
        /// Both branches open a confirmation window. Rank value 4 confirms a kick, and any other
        /// rank confirms a demotion to rank + 1, whose name is read from ConfAllianceRank. The
        /// request is sent only from the confirm callback.
        /// </summary>
        private void onHandleClickLeftButton()
        {
            if (Singleton<OtherPlayerInfoModel>.Instance.rank == 4)
            {
                WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                    InfoID = LanguageManager.Instance.GetLanguageText("alliance_kick_panel_desc_001", Singleton<OtherPlayerInfoModel>.Instance.Name),
                    NotarizeID = "player_info_alliance_officer_btn_001",
                    CancelID = "UI_Window_TwiceNotarize_04",
                    OpenType = OpenAllianceTwiceNotarizeType.BlueOKandRedCancel,
                    NotarizeAc = cSLeagueKick
                });
                return;
            }
            WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
            {
                TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                InfoID = LanguageManager.Instance.GetLanguageText("alliance_member_demote_desc_001", Singleton<OtherPlayerInfoModel>.Instance.Name, LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(Singleton<OtherPlayerInfoModel>.Instance.rank + 1).name)),
                NotarizeID = "player_info_alliance_officer_btn_003",
                CancelID = "UI_Window_TwiceNotarize_04",
                OpenType = OpenAllianceTwiceNotarizeType.BlueOKandRedCancel,
                NotarizeAc = cSLeagueChangeRankDown
            });
        }

        /// <summary>
        /// Sent only after confirmation. It reads OtherPlayerInfoModel at confirm time, not at
        /// click time.
        /// </summary>
        private void cSLeagueKick()
        {
            Singleton<AllianceModel>.Instance.CSLeagueKick(Singleton<OtherPlayerInfoModel>.Instance.id, Singleton<OtherPlayerInfoModel>.Instance.leagueId);
        }

        /// <summary>
        /// Demotion always uses String_ID_21 and targets rank + 1. For example, rank 3 is sent as
        /// 4.
        /// </summary>
        private void cSLeagueChangeRankDown()
        {
            type = AllianceError.String_ID_21;
            Singleton<AllianceModel>.Instance.CSLeagueChangeRank(Singleton<OtherPlayerInfoModel>.Instance.id, Singleton<OtherPlayerInfoModel>.Instance.rank + 1, Singleton<OtherPlayerInfoModel>.Instance.leagueId, type);
        }

        /// <summary>
        /// Promotion takes one of three paths. Rank 2 with a chairman leader uses a two-button
        /// confirm and String_ID_25. A target of rank 2 when IsCanAppointCoLeader is false shows
        /// error String_ID_24 and sends nothing. Every other case uses a one-button confirm and
        /// String_ID_20.
        /// </summary>
        private void onHandleClickRightButton()
        {
            if (Singleton<OtherPlayerInfoModel>.Instance.rank == 2 && Singleton<AllianceModel>.Instance.MyAllianceLeaderInfo.Type == AllianceMemberType.AllianceType_Chairman)
            {
                type = AllianceError.String_ID_25;
                WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                    InfoID = LanguageManager.Instance.GetLanguageText("alliance_member_promote_desc_002", Singleton<OtherPlayerInfoModel>.Instance.Name, LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(1).name), LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(2).name)),
                    NotarizeID = "player_info_alliance_officer_btn_002",
                    CancelID = "UI_Window_TwiceNotarize_04",
                    OpenType = OpenAllianceTwiceNotarizeType.BlueOKandRedCancel,
                    NotarizeAc = cSLeagueChangeRankUp
                });
                return;
            }
            // A rank of 3 gives 3 - 1 = 2, so promoting to rank 2 is blocked when the alliance
            // cannot appoint one.
            if (Singleton<OtherPlayerInfoModel>.Instance.rank - 1 == 2 && !Singleton<AllianceModel>.Instance.MyAllianceInfo.IsCanAppointCoLeader)
            {
                Singleton<AllianceNotificationModel>.Instance.ShowErrorTip(AllianceError.String_ID_24);
                return;
            }
            type = AllianceError.String_ID_20;
            WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
            {
                TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                InfoID = LanguageManager.Instance.GetLanguageText("alliance_member_promote_desc_001", Singleton<OtherPlayerInfoModel>.Instance.Name, LanguageManager.Instance.GetLanguageText(ConfAllianceRank.Get(Singleton<OtherPlayerInfoModel>.Instance.rank - 1).name)),
                BlueID = "player_info_alliance_officer_btn_002",
                CancelID = "UI_Window_TwiceNotarize_04",
                OpenType = OpenAllianceTwiceNotarizeType.OnlyBlueOK,
                BlueAc = cSLeagueChangeRankUp
            });
        }

        /// <summary>
        /// Sends rank - 1 with the type set by the click handler. For example, rank 3 becomes 2.
        /// </summary>
        private void cSLeagueChangeRankUp()
        {
            Singleton<AllianceModel>.Instance.CSLeagueChangeRank(Singleton<OtherPlayerInfoModel>.Instance.id, Singleton<OtherPlayerInfoModel>.Instance.rank - 1, Singleton<OtherPlayerInfoModel>.Instance.leagueId, type);
        }

        /// <summary>
        /// Before offering the recall, checks that the viewer's own membership has lasted at least
        /// RECELL_LEADER_NEED_JOIN_TIME, in the same Java-style time units. If it has, the viewer
        /// is asked to confirm. If not, a window with only an OK button shows an explanatory
        /// message and no request is possible.
        /// </summary>
        private void onHandleClickLeagueDismiss()
        {
            if ((TimeHelper.DateTimeToJavaLongTime(Singleton<PlayerInfoModel>.Instance.NewServerTime) - Singleton<AllianceModel>.Instance.MyAllianceMemberInfo.JoinTime) >= int.Parse(ConfConstants.Get("RECELL_LEADER_NEED_JOIN_TIME").value))
            {
                WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                    InfoID = LanguageManager.Instance.GetLanguageText("alliance_recall_panel_desc_001", Singleton<OtherPlayerInfoModel>.Instance.Name),
                    NotarizeID = "player_info_alliance_officer_btn_004",
                    CancelID = "UI_Window_TwiceNotarize_04",
                    OpenType = OpenAllianceTwiceNotarizeType.BlueOKandRedCancel,
                    NotarizeAc = cSLeagueDismiss
                });
            }
            else
            {
                WindowManager.ShowWindow(WindowID.Window_AllianceTwiceNotarize, new Window_AllianceTwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("player_info_panel_desc_005"),
                    InfoID = LanguageManager.Instance.GetLanguageText("alliance_recall_panel_desc_003"),
                    OpenType = OpenAllianceTwiceNotarizeType.OnlyOK,
                    OKID = "UI_Window_HeroLevelUpResult_04"
                });
            }
        }

        /// <summary>
        /// Sends the viewed player's leagueId and id, read when the confirm callback runs.
        /// </summary>
        private void cSLeagueDismiss()
        {
            Singleton<AllianceModel>.Instance.CSLeagueDismiss(Singleton<OtherPlayerInfoModel>.Instance.leagueId, Singleton<OtherPlayerInfoModel>.Instance.id);
        }
    }
}
