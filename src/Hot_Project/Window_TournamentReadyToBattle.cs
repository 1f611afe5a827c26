/*
 * Drives the tournament screen shown before a PvP attack: it shows the player's attack team,
 * defeats and cups, asks the server for an opponent, then preloads battle assets and switches to
 * the Battle screen. OnInit finds the widgets and wires the buttons; OnData reads the Param and
 * RaidsModel state and, when opened from raids, sends a match request that repeats every 11
 * seconds until a result arrives. OnOpen subscribes to notifications that OnClose removes; both
 * match notifications land in PvpMatchResult, which stops the retry timer and either fills the
 * opponent panel or offers a retry dialog. After Attack, the BeforePvpBattleUt notification starts
 * the preload, and handleOnLoadAssetFinished then loads resourceList one prefab at a time before
 * opening the battle. Most data comes from the shared RaidsModel fields mSCRaidContestInit and
 * mSCRaidContestMatchResult.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using TMPro;
using msg;
using Google.Protobuf;
namespace Hot_Project
{
	public class Window_TournamentReadyToBattle : UIWindow
	{
		/// Param
		private Window_TournamentReadyToBattle.Param param;
		TournamentReadyScrollListSet scrollSet;
		GameButton GameButton_BeforBattleBG;
		GameButton GameButton_Close;
		GameButton GameButton_Food;
		GameButton GameButton_RaidEnergy;
		GameButton GameButton_EditTeam;
		GameButton GameButton_Reroll;
		GameButton GameButton_Attack;
		TextMeshProUGUI foodCostNum;
		TextMeshProUGUI energyCostNum;
		GameObject Rect_NoUt;
		GameObject Rect_Ut;
		GameObject warnObj;
		GameObject Rect_DefeatsDetail;
		WindowDownloadTip downloadTip;
		private List<GameObject> _listDefeats = new List<GameObject>();
		/// <summary>
		/// The default of 1 is replaced in OnData by RaidsModel.ATTTeamID; the team power text and
		/// the edit-team window both use this id.
		/// </summary>
		public int currentSelectTeamId = 1;
		TextMeshProUGUI teamPowerText;
		TextMeshProUGUI gbRankText;
		TextMeshProUGUI teamNumText;
		TextMeshProUGUI playerNameText;
		TextMeshProUGUI playerAllianceText;
		TextMeshProUGUI playerCupText;
		AvatarItem avatarItemPlayer;
		ScrollViewLoop otherScrollViewLoop_HeroLoopList;
		TextMeshProUGUI otherTeamPowerText;
		TextMeshProUGUI otherGbRankText;
		TextMeshProUGUI otherPlayerNameText;
		TextMeshProUGUI otherPlayerAllianceText;
		TextMeshProUGUI otherPlayerCupText;
		AvatarItem avatarItemOther;
		GameObject loading;
		GameObject otherContent;
		TextMeshProUGUI otherFoodNum;
		TextMeshProUGUI otherIronNum;
		TextMeshProUGUI otherCupNum;
		GameButton GameButton_CupTip;
		GameButton GameButton_PlayerInfo;
		PlayerEnergyScript mPlayerEnergyScript;
		/// <summary>
		/// Holds the most recently scheduled retry timer; each Delay method reassigns it, so
		/// StopCallPvpMatchCoroutine stops only the latest one in the chain.
		/// </summary>
		UnityEngine.Coroutine _delayMatchCoroutine;
		/// <summary>
		/// Taken from the tournament config's heroRestrictions in OnData and passed to the
		/// edit-team window as specialAttackSn.
		/// </summary>
		private int specialAttackSnRremain;
		/// <summary>
		/// realtimeSinceStartup when the last attack request was sent; 0 means none is pending.
		/// onAttack refuses new clicks for 15 seconds after this time, and OnOpen, StartPvpMatch
		/// and ResetClickTime reset it to 0.
		/// </summary>
		private float sendFightTime;
		private TeamData tournamentTeamData;
		/// <summary>
		/// Battle UI prefabs that handleOnLoadAssetFinished loads one after another, in this order,
		/// once the PvP preload has finished.
		/// </summary>
		private List<string> resourceList = new List<string>()
		{
			"Battle/Screen_Battle",
			"Battle/BattleHero",
			"Battle/CommonAttackItem",
			"Battle/DamageUI",
			"Battle/EnemyItem",

		};
		/// <summary>
		/// Position in resourceList of the next prefab to load; only StartLoad's callback advances
		/// it.
		/// </summary>
		private int index;
		
		protected override void OnInit()
		{
			// The table is created only when absent, so an existing one is kept;
			// InitOtherPlayerInfo registers background sprites in it for unloading.
			if (m_needUnload == null)
			{
				m_needUnload = new RecordUnloadAssetsTable();
			}
			base.OnInit ();
			scrollSet = new TournamentReadyScrollListSet(this);
			InitUIWidget();
			InitUIWidgetEvent();
		}
		
		protected override void OnData ()
		{
			base.OnData();
			// Unboxing copies the struct, so later changes to param do not reach Data.
			param = (Window_TournamentReadyToBattle.Param)Data;
			currentSelectTeamId = HotSingleton<RaidsModel>.Instance.ATTTeamID;
			// Kept so that OnCompleteTimer_HideLoading can enable Attack only for a team that has
			// heroes.
			tournamentTeamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(HotSingleton<RaidsModel>.Instance.ATTTeamID);
			// Requires mSCRaidContestInit to be set already, because its sn selects the tournament
			// config row.
			HotConfTournamentActive tou=HotConfTournamentActive.Get(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.sn);
			specialAttackSnRremain = tou.heroRestrictions;
			InitPlayerInfo();
			// A match is requested only for the FromRaids open type; other types neither send a
			// request nor show the loading state here.
			if (param.OpenRaidReadyToBattleType == OpenTournamentReadyToBattleType.FromRaids)
			{
				SendPvpMatch();
				// The first request goes out at once; DelayCallPvpMatch then re-sends and
				// reschedules itself every 11 seconds until PvpMatchResult or OnClose stops the
				// chain.
				_delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpMatch);
				SetLoadingState(true);
			}
		}
		
		protected override void OnOpen()
		{
			base.OnOpen();
			// Clears the attack click guard so a freshly opened window accepts the first Attack at
			// once.
			sendFightTime = 0;
			GameButton_BeforBattleBG.gameObject.SetActive(false);
			downloadTip.StopCheck();
			// Shows the power of currentSelectTeamId, which replaces the team-1 value written by
			// InitPlayerInfo.
			UpdatePlayerTeamPosInfo();
			scrollSet.OnOpen (currentSelectTeamId);
			NotificationManager.Instance.Add("ApplicationCMD_PvpMatch", PvpMatchResult);
            NotificationManager.Instance.Add("ApplicationCMD_TournamentMatch", PvpMatchResult);
			NotificationManager.Instance.Add("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
			// A reroll notification starts a single new match request through StartPvpMatch.
			NotificationManager.Instance.Add("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
			// When the server reports a same-alliance match, clearing the guard lets the player
			// press Attack again without waiting out the 15 seconds.
			NotificationManager.Instance.Add ("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
			UpdateEnergy ();
		}
		
		protected override void OnClose()
		{
			base.OnClose();
			downloadTip.StopCheck();
			NotificationManager.Instance.Remove("ApplicationCMD_PvpMatch", PvpMatchResult);
			NotificationManager.Instance.Remove("ApplicationCMD_TournamentMatch", PvpMatchResult);
			NotificationManager.Instance.Remove("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
			NotificationManager.Instance.Remove("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
			NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
			NotificationManager.Instance.Remove("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
			// Stops any pending retry, restores the attack button's normal look, and destroys the
			// opponent hero items that InitOtherPlayerHeroList created.
			StopCallPvpMatchCoroutine ();
			stopUtRotation ();
			UnityUtil.DestoryAllChild (otherScrollViewLoop_HeroLoopList.content);
			OnCloseClearRes ();
		}
		
		void InitUIWidget()
		{
			mPlayerEnergyScript = FindChildComponent<PlayerEnergyScript>("Rect_Top", null);
			if(mPlayerEnergyScript != null)
			{
				// Init is called only when the energy component exists under Rect_Top, and
				// UpdateEnergy makes the same null check.
				mPlayerEnergyScript.Init();
			}

			GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
			GameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
			GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
			GameButton_RaidEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
			GameButton_EditTeam = FindChildComponent<GameButton>("Rect_Player/edit_team_btn");
			GameButton_Reroll = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Reroll");
			GameButton_Attack = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Attack");
			// These children are searched under the attack and reroll buttons, so those buttons
			// must be found first.
			Rect_NoUt = FindChild("Rect_NoUt",GameButton_Attack.gameObject);
			Rect_Ut = FindChild("Rect_Ut",GameButton_Attack.gameObject);
			foodCostNum = FindChildComponent<TextMeshProUGUI>("num",GameButton_Reroll.gameObject);
			energyCostNum = FindChildComponent<TextMeshProUGUI>("Rect_NoUt/Text_NeedFightTok",GameButton_Attack.gameObject);
			warnObj = FindChild("Rect_Bottom/warn");
			foodCostNum.color = UIColor.green1;
			downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
			Rect_DefeatsDetail = FindChild("Rect_Bottom/Rect_DefeatsInfo/Rect_DefeatsDetail");
			
			teamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_power");
			gbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/global_rank_num");
			teamNumText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_num");
			playerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Name");
			playerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Alliance");
			playerCupText = FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_num");
			avatarItemPlayer = FindChildComponent<AvatarItem>("Rect_Player/IconPanel/AvatarItem");
			
			teamPowerText.color = UIColor.blue1;
			teamNumText.color = UIColor.blue2;
			playerAllianceText.color = UIColor.blue1;
			FindChildComponent<TextMeshProUGUI>("Rect_Player/defense_team").color = UIColor.blue1;
			FindChildComponent<TextMeshProUGUI>("Rect_Player/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;

			otherScrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/scrollViewLoop_HeroLoopList");
			otherTeamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/team_power");
			otherGbRankText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/global_rank_num");
			otherPlayerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Name");
			otherPlayerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Alliance");
			otherPlayerCupText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_num");
			avatarItemOther = FindChildComponent<AvatarItem>("Rect_Other/Other/IconPanel/AvatarItem");
			loading = FindChild("Rect_Other/loading");
			otherContent = FindChild("Rect_Other/Other");
			
			otherFoodNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Food/num");
			otherIronNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Iron/num");
			otherCupNum = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/Rect_Cup/num");
			GameButton_CupTip = FindChildComponent<GameButton>("Rect_Other/Other/tower_bg/Rect_Cup");
			GameButton_PlayerInfo = FindChildComponent<GameButton>("Rect_Other/Other/info_btn");
			
			otherPlayerAllianceText.color = UIColor.red2;
			otherTeamPowerText.color = UIColor.red2;
			FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/reward_tip").color = UIColor.red2;
			FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;

			
			// Collects the four defeat markers Image_bg0 to Image_bg3 in order; InitPlayerInfo
			// shows as many of them as the contest's failure count.
			for (int i = 0; i < 4; i++)
			{
				_listDefeats.Add(FindChild("Image_bg"+i+"/Image_X",Rect_DefeatsDetail));
			}
		}
		
		void InitUIWidgetEvent()
		{
			//添加事件

			GameButton_Close.onEnableClick.AddListener(closeUI);
			GameButton_EditTeam.onEnableClick.AddListener(ShowEditTeam);
			GameButton_Reroll.onEnableClick.AddListener(onReRoll);
			GameButton_Attack.onEnableClick.AddListener(onAttack);
			GameButton_PlayerInfo.onEnableClick.AddListener(onPlayerInfoClick);
			GameButton_CupTip.onEnableClick.AddListener (onCupTipClick);
		}
		
		private void InitPlayerInfo()
		{
			// The rank is shown only if the ranking message, its own entry and a positive ranking
			// all exist; otherwise "-" is shown.
			if (HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking != null
				&&HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank != null
				&& HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank.ranking > 0)
				
			
				gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", HotSingleton<RaidsModel>.Instance.mSCRaidContestRanking.myRank.ranking);
			else
				gbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current","-");
			// Uses team 1 at first; UpdatePlayerTeamPosInfo later writes the same text from
			// currentSelectTeamId.
			teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(1)); //战斗力
			int i;

			if(HotSingleton<RaidsModel>.Instance.mSCRaidContestInit!=null)
			{
			 for(i=0;i<_listDefeats.Count;i++)
				{
					// Example: with failure = 2, markers 0 and 1 are shown and markers 2 and 3 are
					// hidden; a failure of 4 or more shows all of them.
					if(i<HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.failure)
						_listDefeats[i].SetActive(true);
					else
						_listDefeats[i].SetActive(false);
				}
			}
			//奖杯赋值		
			playerCupText.text =HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.score+"";
			// The medal panel is resized after its number changes, so longer cup counts still fit.
			playerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
			
			//头像赋值
			AvatarItem.Param avatarItemParam = new AvatarItem.Param();
			avatarItemParam.AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo;
			avatarItemParam.ImageId = PlayerModel.Instance.ImageId;
			// The medal level is always 1 here, whatever the player's MedalLevel is.
			avatarItemParam.MedalLevel = 1;
			avatarItemParam.PlayerLevel = PlayerModel.Instance.Level;
			avatarItemPlayer.SetItemData(avatarItemParam);
			
			//玩家姓名赋值
			playerNameText.text = PlayerModel.Instance.Name;
			
			//消耗食物数量赋值
			foodCostNum.text = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost.ToString();
			
			//联盟
			if(Singleton<AllianceModel>.Instance.HasLeague)
			{
				playerAllianceText.text= Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
				playerAllianceText.gameObject.SetActive(true);
				// The name moves up to y 306 to make room for the alliance line; without an
				// alliance it sits at y 285.
				playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,306f,0);
				
			}
			else
			{
				playerAllianceText.gameObject.SetActive(false);
				playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D=new Vector3(0,285f,0);
			}
			
		}

		/// <summary>
		/// Re-reads cost and power for the current team, shows the power, and lets the scroll set
		/// refresh the team slots.
		/// </summary>
		public void UpdatePlayerTeamPosInfo()
		{
			int cost;
			int power;
			TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(currentSelectTeamId);
			teamData.GetTeamCostAndPower(out cost, out power);
			teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", power); //战斗力
			scrollSet.UpdatePlayerTeamPosInfo();
			
		}

		void SetLoadingState(bool show)
		{
			// Showing takes effect at once, but hiding waits for the timer to call
			// OnCompleteTimer_HideLoading, which also decides whether Attack is enabled.
			if(!show)
			{
				TimerManager.Add(9, 0.3f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
			}
			else
			{
				loading.SetActive(show);
				GameButton_EditTeam.SetButtonEnable(!show);
				otherContent.SetActive(!show);
				GameButton_Attack.gameObject.SetActive(!show);
			}
		}
		
		void OnCompleteTimer_HideLoading()
		{
			GameButton_EditTeam.SetButtonEnable(true);
			GameButton_Attack.gameObject.SetActive(true);
			// Attack stays visible but is disabled when the attack team has no heroes or the
			// contest energy is 0 or less.
			GameButton_Attack.SetButtonEnable(!tournamentTeamData.TeamHeroIsEmpty() && HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy > 0);
			loading.SetActive(false);
			otherContent.SetActive(true);
			// Refreshes the energy colour and warning as soon as the opponent panel appears.
			OnUpdatePvpEnergy ();
		}
		
		/// <summary>
		/// Runs only after a successful match (ret == 0), fills every opponent field from
		/// opponentInfo, builds the hero list, and then starts hiding the loading view.
		/// </summary>
		private void InitOtherPlayerInfo()
		{
			// A global rank of 0 or less is shown as "--".
			if (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.globalRank > 0)
				otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.globalRank);
			else
				otherGbRankText.text = LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current", "--");
			otherTeamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", HotSingleton<RaidsModel>.Instance.GetMatchInfoTeamPower(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo)); //战斗力
			
			//头像赋值
			avatarItemOther.SetItemData(new AvatarItem.Param(){
				AvatarInfo = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.avatarInfo, 
				ImageId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.imageId, 
				MedalLevel = 1, 
				PlayerLevel = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.level
			});
			
			//奖杯赋值
			otherPlayerCupText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.medal.ToString();
			otherPlayerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
			//玩家姓名赋值
			otherPlayerNameText.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.Name;
			
			//奖励赋值
			otherFoodNum.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.foodReward.ToString();
			otherIronNum.text= HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.ironReward.ToString();
			otherCupNum.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.winMedal.ToString();
			
			//联盟
			if(!string.IsNullOrEmpty(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.leagueName))
			{
				otherPlayerAllianceText.text= HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.leagueName;
				otherPlayerAllianceText.gameObject.SetActive(true);
				// With a league name the opponent's name moves to y 315; without one it goes to y
				// 285 and the alliance text is hidden.
				otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,315f,0);
				
			}
			else
			{
				otherPlayerAllianceText.gameObject.SetActive(false);
				otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D=new Vector3(0,285f,0);
			}
			
			InitOtherPlayerHeroList ();
			SetLoadingState(false);
			// Registers background sprites in m_needUnload so they can be released later.
			ReplaceAssetManager.AddUnloadSprite(m_needUnload,IconType.BackGround);
		}
		
		/// <summary>
		/// Builds five fixed slots, where null means an empty slot, and places each opponent hero
		/// by its 1-based position; a position outside 1 to 5 throws an index error.
		/// </summary>
		void InitOtherPlayerHeroList()
		{
			List<HeroData> otherHeroDatas = new List<HeroData>();
			otherHeroDatas.Add(null);otherHeroDatas.Add(null);otherHeroDatas.Add(null);otherHeroDatas.Add(null);otherHeroDatas.Add(null);
			
			List<HotMsg.DMatchHero> teamInfo = new List<HotMsg.DMatchHero> ();
			for(int i = 0; i < HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros.Count;++i)
			{
				teamInfo.Add (HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.heros [i]);
			}
			
			foreach (HotMsg.DMatchHero data in teamInfo) 
			{
				HeroData heroData = new HeroData();
				heroData.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(data.hero), data.troopSn, data.troopLevel, data.troopGrade
				                               ,data.equipmentSn, data.equipmentLevel, data.equipmentRank);
				// Example: a hero with position 3 goes into slot index 2, and slots that no hero
				// names stay null.
				otherHeroDatas[data.position-1]=heroData;
			}
			Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(otherHeroDatas);
			
			UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList.content);
			// Old items are destroyed first, then one item is created per slot in order, including
			// empty slots, so exactly five items appear.
			for (int i = 0; i < 5; i++)
			{
				RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList.content.gameObject, "Window_Raids/HeroItem").IniUI(otherHeroDatas[i],(OpenHeroInfoType)24,(OpenHeroInfoFrom)1,null,null,0,0);
			}
		}
		
		private int calculateTeamPower(int id)
		{
			int cost;
			int power;
			TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(id);
			teamData.GetTeamCostAndPower(out cost, out power);
			return power;
		}

		/// <summary>
		/// Adds FightNum over RaidsModel.teamHeroData and skips null slots; example: slots of 1200,
		/// null and 800 give 2000.
		/// </summary>
		private int calculateEnemyTeamPower()
		{
			List<HeroData> heroDatas = HotSingleton<RaidsModel>.Instance.teamHeroData;
			int power = 0;
			foreach (HeroData heroData in heroDatas)
			{
				if (heroData != null)
				{
					power += heroData.FightNum;
				}
			}
			return power;
		}
		
		public override void OnBack()
		{
			base.OnBack();
			closeUI();
		}

		/// <summary>
		/// Opens the window that matches pvpBattleType; for any other type no window is opened, but
		/// this one is still hidden.
		/// </summary>
		void closeUI()
		{
			if(HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
			{
				WindowManager.ShowWindow(WindowID.WindowID_StagePvp, new Window_StagePvpScript.Param(){StagePvpFrom = StagePvpFrom.FromTournamentReady});
			}
			else if(HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.Raids)
			{
				WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
			}
			else if(HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
			{
				WindowManager.ShowWindow(WindowID.RaidsLogWindow);
			}
			WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREADYTOBATTLE);
			if (warnObj != null) {
				warnObj.SetActive(false);
			}
		}

		//竞技场体力的刷新
		void OnUpdatePvpEnergy ()
		{
			// With less than 1 energy the cost turns red and the warning appears; otherwise the
			// cost is green and the warning is hidden.
			if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.raidContest.energy < 1)
			{
				energyCostNum.color = UIColor.red3;
				warnObj.SetActive(true);
			}
			else
			{
				energyCostNum.color = UIColor.green1;
				warnObj.SetActive(false);
			}

			UpdateEnergy();

		}

		public void UpdateEnergy()
		{
			if(mPlayerEnergyScript != null)
			{
				mPlayerEnergyScript.UpdateEnergy();
			}
		}
		
		/// <summary>
		/// The reroll food cost comes from the player's MedalLevel. With enough food a rematch
		/// starts at once; otherwise a confirm window offers to cover the shortfall with gems.
		/// </summary>
		void onReRoll()
		{

			int needcount = ConfRaidRerollCost.Get (PlayerModel.Instance.MedalLevel).rerollCost;
			if (PlayerModel.Instance.Food < needcount)
			{
				int needGem = PlayerModel.Instance.GetLackTokForGem(needcount - PlayerModel.Instance.GetTokForString("Food"), PlayerModel.Instance.TableFood);

                // LackTokenNum is needcount minus the food returned by GetTokForString("Food"),
                // and NeedGemNum is the gem price for that shortfall.
                WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                {
                    Callback = useitems => {
						// Each item chosen in the confirm window is converted to a hot message
						// before being handed to buyTokForFood.
						List<HotMsg.DItemUse> list = new List<HotMsg.DItemUse>();
						for(int i = 0; i < useitems.Count; i++)
						{
							list.Add(HotMsg.MsgUtil.ConvertToHot<HotMsg.DItemUse>(useitems[i]));
						}
						buyTokForFood(list);
					},
					ConfGameResourceSn = ConfGameResource.Get(2).sn,
					LackTokenNum = needcount-PlayerModel.Instance.GetTokForString("Food"),
					NeedGemNum = needGem
				});
				
			}
			else
			{
				StartPvpRematch ();
			}
		}
		
		
		/// <summary>
		/// Collects the battle type first and the battle parameter second into a list of longs.
		/// </summary>
		void buyTokForFood(List<HotMsg.DItemUse> list)
		{
			List<long> paramList = new List<long>();
			paramList.Add((long)HotSingleton<RaidsModel>.Instance.pvpBattleType);
			paramList.Add(HotSingleton<RaidsModel>.Instance.pvpBattleParam);
		}
		
		/// <summary>
		/// Copies the parameters into the message in the same order and sends it through HotNet.
		/// </summary>
		public void CSExchangeFunc(int functype,List<long> param)
		{
			HotMsg.CSExchangeFunc msg = new HotMsg.CSExchangeFunc();
			msg.funcType = functype;
			for(int i =0;i<param.Count;i++)
			{
				msg.@params.Add(param[i]);
			}			
			HotNet.Send(msg, true);
		}

		/// <summary>
		/// Stops any running retry chain before starting a new one, so only one 11-second chain
		/// keeps sending requests.
		/// </summary>
		void StartPvpRematch ()
		{
			SetLoadingState(true);

			StopCallPvpMatchCoroutine ();
			DelayCallPvpReMatch ();
		}

		/// <summary>
		/// Sends one request without a retry timer and clears the click guard so Attack works for
		/// the new opponent.
		/// </summary>
		void StartPvpMatch()
		{
			sendFightTime = 0;
			SetLoadingState(true);
			SendPlayerProtectPvpMatch ();
			GameButton_BeforBattleBG.gameObject.SetActive(false);
		}

		void onAttack()
		{
			// Example: an attack sent at 100 s blocks clicks at 110 s, but a click at 116 s goes
			// through; a pending relogin update blocks clicks as well.
			if((sendFightTime > 0 && (Time.realtimeSinceStartup - sendFightTime) < 15)||HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
			{
				LogUtil.LogInfo("防止连点");
				return;
			}
			// Hides the Battle screen and the opponent info window before the battle request is
			// sent.
			ScreenManager.HideScreen(ScreenID.Battle);
			if(WindowManager.IsActive(WindowID.WindowID_Window_RaidPlayerInfo))
			{
				WindowManager.HideWindow(WindowID.WindowID_Window_RaidPlayerInfo);
			}
			HotSingleton<RaidsModel>.Instance.CSRaidContestBattle(HotSingleton<RaidsModel>.Instance.ATTTeamID, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id);	
			// The time is stored after the request, which starts the 15-second guard.
			sendFightTime = Time.realtimeSinceStartup;
		}
		
		/// <summary>
		/// Preload callback: any failed count stops the load and shows the disconnect tip;
		/// otherwise the attack button switches to its Ut look and BeforBattleBG is shown.
		/// </summary>
		void startUtRotation(float value,int failCount)
		{
			if(failCount > 0)
			{
				LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
				LoadFailHandle();
				return;
			}
			Rect_Ut.SetActive(true);
			Rect_NoUt.SetActive(false);
			GameButton_BeforBattleBG.gameObject.SetActive(true);
		}

		void stopUtRotation()
		{
			Rect_Ut.SetActive(false);
			Rect_NoUt.SetActive(true);
			GameButton_BeforBattleBG.gameObject.SetActive(false);
			
		}
		
		void loadjAssetBeforeBattle()
		{
			GameButton_BeforBattleBG.gameObject.SetActive(true);
			// Starts the PvP preload for the attack team against the current opponent, with
			// callbacks for status, progress and completion.
			BattlePreLoadRes.preLoadRes4Pvp(HotSingleton<RaidsModel>.Instance.ATTTeamID, HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo, startUtRotation, downloadProgress, handleOnLoadAssetFinished, false);
			
		}

		/// <summary>
		/// Progress is reported only when there is something to download; at 0 loaded the tip is
		/// started before the first progress is set.
		/// </summary>
		void downloadProgress(int loadedCount, int sumCount)
		{
            if (sumCount > 0)
            {
                if (loadedCount == 0)
                {
                    downloadTip.StartDownload();
                    downloadTip.SetProgress(loadedCount, sumCount);
                    return;
                }
                
                downloadTip.SetProgress(loadedCount, sumCount);
            }
		}

		public void ResetClickTime()
		{
			sendFightTime = 0;
		}

		void LoadFailHandle()
		{
			BattlePreLoadRes.StopLoad();
			Singleton<NetConnectManager>.Instance.UnConnectTip();
		}
		/// <summary>
		/// Called first by the preload and then by StartLoad after each prefab. Each call loads
		/// resourceList[index] until index reaches the list's count, and only then does the battle
		/// open.
		/// </summary>
		void handleOnLoadAssetFinished(bool isSucceed)
		{	
			if(!isSucceed)
			{
				LogUtil.LogError("handleOnLoadAssetFinished, load fail");
				LoadFailHandle();
				return;
			}
			
			// Example: with five entries, the calls at index 0 to 4 each load one prefab, and the
			// call at index 5 falls through to open the battle.
			if(index < resourceList.Count)
			{
				StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]),handleOnLoadAssetFinished);
				return;
			}
			
			System.GC.Collect();
			int levelId=0;
			// Only PvpStage passes the current world map level; other battle types pass 0.
			if(HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
			{
				levelId = Singleton<WorldMapModel>.Instance.CurLevelId;
			}

			// Waits two frames, then hides the face UI and every window before showing the Battle
			// screen with this level and battle type.
			UnityUtil.SetFrameOut(2, ()=>{
				UIFaceManager.Hide();
				WindowManager.HideAllWindow();
				ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelId,"battleType",10));
			});
		}
		
		/// <summary>
		/// The loaded prefab is not used here; the callback always reports success after index has
		/// been advanced.
		/// </summary>
		private void StartLoad(string path, Action<bool> callBack)
		{
			ReplaceAssetManager.AsyncLoadPrefab(path,(go)=>
			{
				++index;
				callBack(true);
			});			
		}
		
		void onPlayerInfoClick()
		{
			// Opens the opponent's info using the player's defence team id and the opponent's
			// robot flag.
			WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo,new Window_RaidPlayerInfo.Param(){targetId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.id, teamId = HotSingleton<RaidsModel>.Instance.DefTeamID, OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,isRobot = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.isRobort});
		}

		void onCupTipClick()
		{
			// The tip is placed slightly right of and above the cup button.
			string tipTitle = LanguageManager.Instance.GetLanguageText("raids_tournament_available_bounty") + "\n";
			TipManager.Instance.ShowCommonTip(tipTitle, LanguageManager.Instance.GetLanguageText("resources_description_pvpeventbounty"), new Vector2(GameButton_CupTip.transform.position.x + 0.4f, GameButton_CupTip.transform.position.y + 0.8f), 0.5f, false);
		}

		public void ShowEditTeam()
		{
			// Records that the window was left for team editing, then opens the editor for the
			// current team with the hero restriction from the config.
			param.OpenRaidReadyToBattleType = OpenTournamentReadyToBattleType.FromEditTeam;
			WindowManager.ShowWindow(HotWindowType.Window_EditTeamTournament,new Window_EditTeamTournament.TournamentParam() 
			{
				teamId = currentSelectTeamId,
				specialAttackSn = specialAttackSnRremain,
				TournamentEditTeamType = OpenTournamentEditTeamType.FromTournamentReadyToBattle
			});
		}

		void onHandleRaidEnergyTips()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("resources_name_pvpeventenergy"), LanguageManager.Instance.GetLanguageText("resources_description_pvpeventenergy"), new Vector2(GameButton_RaidEnergy.transform.position.x, GameButton_RaidEnergy.transform.position.y - 0.7f), 0.5f, false);
		}
		
		void onHandleFoodTips()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Food"), new Vector2(GameButton_Food.transform.position.x, GameButton_Food.transform.position.y - 0.7f), 0.5f, false);
		}


		/// <summary>
		/// Stops the retry chain first. ret 0 shows the opponent; any other value opens a dialog
		/// whose OK button sends a single new request unless the type is BattleLog.
		/// </summary>
		void PvpMatchResult(object value)
		{
			
			StopCallPvpMatchCoroutine();
			
			if(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.ret == 0)
			{
				InitOtherPlayerInfo();
			}
			else
			{
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param(){
					OK = ()=>{
						if(HotSingleton<RaidsModel>.Instance.pvpBattleType != PvpBattleType.BattleLog)
						{
							SendPlayerProtectPvpMatch ();
						}

						WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
					},
					CloseAc = ()=>{
						WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
					},
					TitleID = LanguageManager.Instance.GetLanguageText ("raid_no_opponents_title_001"),
					InfoID = LanguageManager.Instance.GetLanguageText ("raid_no_opponents_desc_001"),
					OKID = LanguageManager.Instance.GetLanguageText ("UI_Window_HeroLevelUpResult_04"),
					OpenType = OpenTwiceNotarizeType.FromMatchFailed
				});
				LogUtil.LogInfo("match failed"+HotSingleton<RaidsModel>.Instance.errorCode.ToString());
			}
			
		}
		
		void SendPvpMatch()
		{	
			// This, SendPlayerProtectPvpMatch and SendPvpRematch all make the same
			// CSRaidContestMatch call.
			HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
		}

		/// <summary>
		/// Sends a request and schedules itself again after 11 seconds, replacing the stored timer.
		/// </summary>
		void DelayCallPvpMatch()
		{
			SendPvpMatch ();
			_delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpMatch);
		}

		void StopCallPvpMatchCoroutine()
		{
			UnityUtil.StopCoroution(_delayMatchCoroutine);
		}
		
		/// <summary>
		/// Works like DelayCallPvpMatch but is started by a reroll through StartPvpRematch.
		/// </summary>
		void DelayCallPvpReMatch()
		{
			SendPvpRematch ();
			_delayMatchCoroutine = UnityUtil.SetTimeOut(11f, DelayCallPvpReMatch);
		}

		void SendPlayerProtectPvpMatch()
		{
			HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
		}

		void SendPvpRematch()
		{
			HotSingleton<RaidsModel>.Instance.CSRaidContestMatch();
		}

		/// <summary>
		/// Passed in as Data; OpenRaidReadyToBattleType decides whether OnData requests a match.
		/// </summary>
		public struct Param
		{
			public OpenTournamentReadyToBattleType OpenRaidReadyToBattleType;
			public int logId;
		}
	}   
}
