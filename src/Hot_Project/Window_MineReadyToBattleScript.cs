/*
 * Runs the mine war pre-battle window, showing the player's selected team against a matched
 * opponent, the match rewards, food, mine energy and an activity badge, in one of two modes chosen
 * by MineBattleModel.mineBattleType (1 attacks the clicked mine, 2 replays from a battle log).
 * Depending on how it was opened, it either sends a match request and waits behind a loading
 * overlay for the ApplicationCMD_MineMatch notification, or it reuses the match info already held
 * in the model. Pressing attack sends a battle request and records sendFightTime, which blocks
 * repeated attacks and closing for 15 seconds. The ApplicationCMD_BeforeMineBattleUt notification
 * starts asset preloading, then a chain of five prefab loads, then the switch to the battle
 * screen. OnOpen subscribes the notification handlers and the per-frame update, and OnClose
 * removes the same set.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
	public class Window_MineReadyToBattleScript : UIWindow
	{
		/// <summary>
		/// Opening arguments; logId is sent as the match request's targetId and pvpBattleType as
		/// its battle type.
		/// </summary>
		public struct Param
		{
			public OpenMineReadyToBattleType OpenMineReadyToBattleType;

			public long logId;

			public int pvpBattleType;
		}

		/// <summary>
		/// Working copy of the opening arguments; ShowEditTeam changes its open type before handing
		/// it on.
		/// </summary>
		private Param param;

		private MineReadyScrollListSet scrollSet;

		private GameButton GameButton_BeforBattleBG;

		private GameButton GameButton_Close;

		private GameButton GameButton_Food;

		private GameButton GameButton_MineEnergy;

		private GameButton GameButton_EditTeam;

		private GameButton GameButton_Attack;

		private GameButton GameButton_AttackLog;

		private TextMeshProUGUI energyCostNum;

		private GameObject Rect_NoUt;

		private GameObject Rect_Ut;

		private GameObject Rect_NoUtLog;

		private GameObject Rect_UtLog;

		private GameObject warnObj;

		private WindowDownloadTip downloadTip;

		private TextMeshProUGUI teamPowerText;

		private TextMeshProUGUI teamNumText;

		private TextMeshProUGUI playerNameText;

		private TextMeshProUGUI playerAllianceText;

		private AvatarItem avatarItemPlayer;

		private Transform playerGroupTf;

		private GameObject minelogBg;

		private GameObject mineBg;

		private GameObject activateObj;

		private TextMeshProUGUI Text_MineLevelInfo;

		private TextMeshProUGUI Text_MineNameInfo;

		private Image Image_Countdown;

		private TextMeshProUGUI Text_Countdown;

		private GameObject inactivateObj;

		private ScrollViewLoop otherScrollViewLoop_HeroLoopList;

		private TextMeshProUGUI otherTeamPowerText;

		private TextMeshProUGUI otherPlayerNameText;

		private TextMeshProUGUI otherPlayerAllianceText;

		private AvatarItem avatarItemOther;

		private GameObject loading;

		private GameObject otherContent;

		private GameButton GameButton_PlayerInfo;

		private Transform otherPlayerGroupTf;

		private GameObject otherMinelogBg;

		private GameObject otherMineBg;

		private TextMeshProUGUI Text_OtherMineLevelInfo;

		private TextMeshProUGUI Text_OtherMineNameInfo;

		private GameObject otherMineCountdown;

		private Image Image_OtherCountdown;

		private TextMeshProUGUI Text_OtherCountdown;

		private bool isOtherPlayerOccupy;

		private Slider foodCollectSlider;

		private Text foodText;

		private Text energyText;

		private GameObject towerBg;

		private LoopListView2 dropLoopListView;

		/// <summary>
		/// Team every lookup here is keyed on (team data, energy, mine occupation) and the team
		/// sent in the battle request; OnData replaces the default according to battle type and
		/// open source.
		/// </summary>
		public int currentSelectTeamId = 301;

		/// <summary>
		/// Value of Time.realtimeSinceStartup when the last battle request was sent, 0 when none;
		/// onAttack and OnBack compare against it with a 15 second window.
		/// </summary>
		private float sendFightTime;

		private GameButton GameButton_Sign;

		private Image Image_Sign;

		private TextMeshProUGUI Text_Sign;

		/// <summary>
		/// Set when a battle request is sent and cleared when the preload notification arrives, so
		/// the 15 second timeout hides the blocking background only if the server never answered.
		/// </summary>
		public bool ScBattleReturn;

		/// <summary>
		/// Item whose held count decides whether the energy warning and the out-of-energy "use"
		/// button appear.
		/// </summary>
		private int MineEnergyItemId = 4004;

		public override bool IsAutoClose => false;

		/// <summary>
		/// Prefabs loaded one after another by handleOnLoadAssetFinished, in list order, before the
		/// battle screen is shown.
		/// </summary>
		private List<string> resourceList = new List<string>
		{
			"Battle/Screen_Battle",
			"Battle/BattleHero",
			"Battle/CommonAttackItem",
			"Battle/DamageUI",
			"Battle/EnemyItem"
		};

		/// <summary>
		/// Position in resourceList of the next prefab to load; only StartLoad's callback advances
		/// it.
		/// </summary>
		private int index;

		protected override void OnInit()
		{
			// The scroll set is built before widgets are looked up, and widgets must exist before
			// InitUIWidgetEvent attaches listeners to them.
			base.OnInit();
			scrollSet = new MineReadyScrollListSet(this);
			InitUIWidget();
			InitUIWidgetEvent();
		}

		protected override void OnData()
		{
			base.OnData();
			// Data may arrive as the top-level Param type, whose fields are copied over with the
			// open type cast to this namespace's enum, or as this nested Param; any other non-null
			// type makes the cast below throw InvalidCastException.
			if (base.Data is global::Window_MineReadyToBattleScript.Param)
			{
				global::Window_MineReadyToBattleScript.Param param = (global::Window_MineReadyToBattleScript.Param)base.Data;
				this.param = new Param
				{
					OpenMineReadyToBattleType = (OpenMineReadyToBattleType)param.OpenMineReadyToBattleType,
					logId = param.logId,
					pvpBattleType = param.pvpBattleType
				};
			}
			else
			{
				this.param = (Param)base.Data;
			}
			// Mode 1 restores the team last remembered by Window_MineWarReadyScript and shows the
			// attack button with energy; mode 2 always uses team 1, shows the log attack button
			// and hides the energy display and warning.
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				currentSelectTeamId = Window_MineWarReadyScript.playerSelectTeamId;
				GameButton_Attack.gameObject.SetActive(value: true);
				GameButton_AttackLog.gameObject.SetActive(value: false);
				GameButton_MineEnergy.gameObject.SetActive(value: true);
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				currentSelectTeamId = 1;
				GameButton_Attack.gameObject.SetActive(value: false);
				GameButton_AttackLog.gameObject.SetActive(value: true);
				warnObj.SetActive(value: false);
				GameButton_MineEnergy.gameObject.SetActive(value: false);
			}
			InitPlayerInfo();
			// Opening from the mine list or battle log asks the server for an opponent and shows
			// loading until MineMatchResult fires; the other two sources reuse mMineMatchInfo and
			// take the team from EditTeamNewModel, overriding the choice made above.
			if (param.OpenMineReadyToBattleType == OpenMineReadyToBattleType.FromMineList || param.OpenMineReadyToBattleType == OpenMineReadyToBattleType.FromMineBattleLog)
			{
				SendMineMatch();
				SetLoadingState(show: true);
			}
			else if (param.OpenMineReadyToBattleType == OpenMineReadyToBattleType.FromMineRank)
			{
				currentSelectTeamId = Singleton<EditTeamNewModel>.Instance.curMineWarSelectId;
				InitOtherPlayerInfo();
			}
			else if (param.OpenMineReadyToBattleType == OpenMineReadyToBattleType.FromEditMineBattleTeam)
			{
				currentSelectTeamId = Singleton<EditTeamNewModel>.Instance.curMineWarSelectId;
				InitOtherPlayerInfo();
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			// Clears the click guard so a freshly opened window can attack and close at once.
			sendFightTime = 0f;
			ScBattleReturn = false;
			GameButton_BeforBattleBG.gameObject.SetActive(value: false);
			downloadTip.StopCheck();
			// Refreshes the selected team's name, power, energy and mine state before the scroll
			// set is opened with the same team id.
			UpdatePlayerTeamPosInfo();
			scrollSet.OnOpen(currentSelectTeamId);
			UpdateEnergy();
			SetMineActive();
			NotificationManager.Instance.Add("ApplicationCMD_MineMatch", MineMatchResult);
			NotificationManager.Instance.Add("ApplicationCMD_BeforeMineBattleUt", loadjAssetBeforeBattle);
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_MINE_ENERGY", OnUpdateMineEnergy);
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", UpdateEnergy);
			NotificationManager.Instance.Add("ApplicationCMD_MINE_UPDATE", MineUpdate);
			NotificationManager.Instance.Add("ApplicationCMD_MINE_ACTIVE_UPDATE", SetMineActive);
			// OnUpdate runs every frame but does its work only every 15th frame.
			RunTimer.Instance.OnUpdate += OnUpdate;
		}

		protected override void OnClose()
		{
			base.OnClose();
			downloadTip.StopCheck();
			NotificationManager.Instance.Remove("ApplicationCMD_MineMatch", MineMatchResult);
			NotificationManager.Instance.Remove("ApplicationCMD_BeforeMineBattleUt", loadjAssetBeforeBattle);
			NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_MINE_ENERGY", OnUpdateMineEnergy);
			NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", UpdateEnergy);
			NotificationManager.Instance.Remove("ApplicationCMD_MINE_UPDATE", MineUpdate);
			NotificationManager.Instance.Remove("ApplicationCMD_MINE_ACTIVE_UPDATE", SetMineActive);
			// Puts the attack buttons back to their no-download look and hides the blocking
			// background.
			stopUtRotation();
			RunTimer.Instance.OnUpdate -= OnUpdate;
			// Removes the hero items InitOtherPlayerHeroList added, since each call to it adds
			// five new ones to this content.
			UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList.content);
			OnCloseClearRes();
		}

		/// <summary>
		/// Looks up every widget by path under the window; Rect_NoUt and Rect_Ut are searched under
		/// each attack button separately, so both buttons carry children with the same names.
		/// </summary>
		private void InitUIWidget()
		{
			GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
			GameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
			GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
			GameButton_MineEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
			GameButton_EditTeam = FindChildComponent<GameButton>("Rect_Player/edit_team_btn");
			GameButton_Attack = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Attack");
			GameButton_AttackLog = FindChildComponent<GameButton>("Rect_Bottom/gameButton_AttackLog");
			Rect_NoUt = FindChild("Rect_NoUt", GameButton_Attack.gameObject);
			Rect_Ut = FindChild("Rect_Ut", GameButton_Attack.gameObject);
			Rect_NoUtLog = FindChild("Rect_NoUt", GameButton_AttackLog.gameObject);
			Rect_UtLog = FindChild("Rect_Ut", GameButton_AttackLog.gameObject);
			energyCostNum = FindChildComponent<TextMeshProUGUI>("Rect_NoUt/Text_NeedFightTok", GameButton_Attack.gameObject);
			warnObj = FindChild("Rect_Bottom/warn");
			downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
			GameButton_Sign = FindChildComponent<GameButton>("Rect_Top/Sign");
			Image_Sign = FindChildComponent<Image>("Rect_Top/Sign");
			Text_Sign = FindChildComponent<TextMeshProUGUI>("Rect_Top/Sign/Text_Rule");
			teamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_power");
			teamNumText = FindChildComponent<TextMeshProUGUI>("Rect_Player/team_num");
			playerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Name");
			playerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Player/Alliance");
			avatarItemPlayer = FindChildComponent<AvatarItem>("Rect_Player/IconPanel/AvatarItem");
			teamPowerText.color = UIColor.blue1;
			teamNumText.color = UIColor.blue2;
			playerAllianceText.color = UIColor.blue1;
			TextMeshProUGUI textMeshProUGUI = FindChildComponent<TextMeshProUGUI>("Rect_Player/defense_team");
			textMeshProUGUI.color = UIColor.blue1;
			playerGroupTf = FindChild("Rect_Player/IconPanel").transform;
			minelogBg = FindChild("Rect_Player/MineLogBg");
			mineBg = FindChild("Rect_Player/MineBg");
			activateObj = FindChild("Rect_Player/MineBg/ActivateGroup");
			Text_MineLevelInfo = FindChildComponent<TextMeshProUGUI>("Rect_Player/MineBg/ActivateGroup/Text_LevelInfo");
			Text_MineNameInfo = FindChildComponent<TextMeshProUGUI>("Rect_Player/MineBg/ActivateGroup/Text_Name");
			Image_Countdown = FindChildComponent<Image>("Rect_Player/MineBg/ActivateGroup/Countdown/Fore");
			Text_Countdown = FindChildComponent<TextMeshProUGUI>("Rect_Player/MineBg/ActivateGroup/Countdown/CoolTime");
			inactivateObj = FindChild("Rect_Player/MineBg/InactivateGroup");
			otherScrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("Rect_Other/Other/scrollViewLoop_HeroLoopList");
			otherTeamPowerText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/team_power");
			otherPlayerNameText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Name");
			otherPlayerAllianceText = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/Alliance");
			avatarItemOther = FindChildComponent<AvatarItem>("Rect_Other/Other/IconPanel/AvatarItem");
			loading = FindChild("Rect_Other/loading");
			otherContent = FindChild("Rect_Other/Other");
			GameButton_PlayerInfo = FindChildComponent<GameButton>("Rect_Other/Other/info_btn");
			otherPlayerAllianceText.color = UIColor.red2;
			otherTeamPowerText.color = UIColor.red2;
			otherPlayerGroupTf = FindChild("Rect_Other/Other/IconPanel").transform;
			otherMinelogBg = FindChild("Rect_Other/Other/MineLogBg");
			otherMineBg = FindChild("Rect_Other/Other/MineBg");
			Text_OtherMineLevelInfo = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/MineBg/ActivateGroup/Text_LevelInfo");
			Text_OtherMineNameInfo = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/MineBg/ActivateGroup/Text_Name");
			otherMineCountdown = FindChild("Rect_Other/Other/MineBg/ActivateGroup/Countdown");
			Image_OtherCountdown = FindChildComponent<Image>("Rect_Other/Other/MineBg/ActivateGroup/Countdown/Fore");
			Text_OtherCountdown = FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/MineBg/ActivateGroup/Countdown/CoolTime");
			towerBg = FindChild("Rect_Other/Other/tower_bg");
			dropLoopListView = FindChildComponent<LoopListView2>("Rect_Other/Other/tower_bg/Drop_List");
			// Scrolling is disabled so the reward row stays fixed.
			ScrollRect scrollRect = FindChildComponent<ScrollRect>("Rect_Other/Other/tower_bg/Drop_List");
			scrollRect.horizontal = false;
			scrollRect.vertical = false;
			// The item count is supplied later by ShowBonusPanel through SetListItemCount.
			if (!dropLoopListView.isListViewInited)
			{
				dropLoopListView.InitListView(-1, OnGetItemByIndex);
			}
			// Food and energy figures use legacy UI Text, unlike the TextMeshPro labels above.
			foodText = FindChild("Rect_Top/Rect_Food/Text_FoodNums").GetComponent<Text>();
			foodCollectSlider = FindChild("Rect_Top/Rect_Food/Slider_SliderFood").GetComponent<Slider>();
			energyText = FindChild("Rect_Top/Rect_RaidEnergy/Num").GetComponent<Text>();
			GameButton_Food.onEnableClick.AddListener(onHandleFoodTips);
			GameButton_MineEnergy.onEnableClick.AddListener(onHandleRaidEnergyTips);
		}

		private void InitUIWidgetEvent()
		{
			GameButton_Close.onEnableClick.AddListener(closeUI);
			GameButton_EditTeam.onEnableClick.AddListener(ShowEditTeam);
			GameButton_Attack.onEnableClick.AddListener(onAttack);
			GameButton_AttackLog.onEnableClick.AddListener(onAttack);
			GameButton_PlayerInfo.onEnableClick.AddListener(onPlayerInfoClick);
			GameButton_Sign.onEnableClick.AddListener(onClickMineActive);
		}

		private void InitPlayerInfo()
		{
			// Shows the power of team 1 first; UpdatePlayerTeamPosInfo overwrites it with the
			// selected team's power.
			teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(1));
			avatarItemPlayer.SetItemData(new AvatarItem.Param
			{
				AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
				ImageId = PlayerModel.Instance.ImageId,
				MedalLevel = PlayerModel.Instance.MedalLevel,
				PlayerLevel = PlayerModel.Instance.Level
			});
			playerNameText.text = PlayerModel.Instance.Name;
			// With an alliance line the name moves up to y 306; without one it sits at y 285.
			if (Singleton<AllianceModel>.Instance.HasLeague)
			{
				playerAllianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
				playerAllianceText.gameObject.SetActive(value: true);
				playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 306f, 0f);
			}
			else
			{
				playerAllianceText.gameObject.SetActive(value: false);
				playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 285f, 0f);
			}
		}

		/// <summary>
		/// Refreshes everything that depends on currentSelectTeamId: team name, power from
		/// GetTeamCostAndPower (cost ignored), scroll set slots, energy warning and own mine
		/// occupation.
		/// </summary>
		public void UpdatePlayerTeamPosInfo()
		{
			TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(currentSelectTeamId);
			teamNumText.text = teamData.TeamName;
			teamData.GetTeamCostAndPower(out var outCost, out var outPower);
			teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", outPower);
			scrollSet.UpdatePlayerTeamPosInfo(currentSelectTeamId);
			OnUpdateMineEnergy();
			SetPlayerMineInfo();
		}

		/// <summary>
		/// Showing takes effect at once; hiding is deferred to a timer's OnComplete, which runs
		/// OnCompleteTimer_HideLoading.
		/// </summary>
		private void SetLoadingState(bool show)
		{
			if (!show)
			{
				TimerManager.Add(16, 0.3f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
				return;
			}
			loading.SetActive(show);
			// While loading, team editing is disabled and only the attack button of the current
			// mode is hidden.
			GameButton_EditTeam.SetButtonEnable(!show);
			otherContent.SetActive(!show);
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				GameButton_Attack.gameObject.SetActive(!show);
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				GameButton_AttackLog.gameObject.SetActive(!show);
			}
		}

		/// <summary>
		/// Undoes the loading state and re-evaluates the energy warning, since the attack button
		/// becomes visible again.
		/// </summary>
		private void OnCompleteTimer_HideLoading()
		{
			GameButton_EditTeam.SetButtonEnable(b: true);
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				GameButton_Attack.gameObject.SetActive(value: true);
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				GameButton_AttackLog.gameObject.SetActive(value: true);
			}
			loading.SetActive(value: false);
			otherContent.SetActive(value: true);
			OnUpdateMineEnergy();
		}

		/// <summary>
		/// Fills the opponent panel from mMineMatchInfo, so the model must hold the match result
		/// before this runs; the name sits at y 315 with an alliance name and 285 without.
		/// </summary>
		private void InitOtherPlayerInfo()
		{
			otherTeamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", CommonUtil.GetTeamPowerByHeros(Singleton<MineBattleModel>.Instance.mMineMatchInfo.heros));
			avatarItemOther.SetItemData(new AvatarItem.Param
			{
				AvatarInfo = Singleton<MineBattleModel>.Instance.mMineMatchInfo.avatarInfo,
				ImageId = Singleton<MineBattleModel>.Instance.mMineMatchInfo.imageId,
				MedalLevel = CommonUtil.CalculateMedalLv(Singleton<MineBattleModel>.Instance.mMineMatchInfo.medal),
				PlayerLevel = Singleton<MineBattleModel>.Instance.mMineMatchInfo.level
			});
			otherPlayerNameText.text = Singleton<MineBattleModel>.Instance.mMineMatchInfo.name;
			if (!string.IsNullOrEmpty(Singleton<MineBattleModel>.Instance.mMineMatchInfo.leagueName))
			{
				otherPlayerAllianceText.text = Singleton<MineBattleModel>.Instance.mMineMatchInfo.leagueName;
				otherPlayerAllianceText.gameObject.SetActive(value: true);
				otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 315f, 0f);
			}
			else
			{
				otherPlayerAllianceText.gameObject.SetActive(value: false);
				otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 285f, 0f);
			}
			InitOtherPlayerHeroList();
			// Ends the loading overlay through the deferred hide, then fills rewards and mine
			// info.
			SetLoadingState(show: false);
			ShowBonusPanel();
			SetOtherPlayerMineInfo();
		}

		public void ShowBonusPanel()
		{
			// matchReward is a ';'-separated list; an empty or null string hides the reward panel.
			if (string.IsNullOrEmpty(Singleton<MineBattleModel>.Instance.matchReward))
			{
				towerBg.gameObject.SetActive(value: false);
				return;
			}
			towerBg.gameObject.SetActive(value: true);
			string[] matchRewards = Singleton<MineBattleModel>.Instance.matchReward.Split(';');
			// One reward sets the list width to 350 and two set it to 700; other counts keep the
			// current width. Example: "a;b" splits into 2 entries, giving width 700 and two items.
			if (matchRewards.Length == 2)
			{
				dropLoopListView.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(700f, dropLoopListView.transform.GetComponent<RectTransform>().sizeDelta.y);
			}
			else if (matchRewards.Length == 1)
			{
				dropLoopListView.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(350f, dropLoopListView.transform.GetComponent<RectTransform>().sizeDelta.y);
			}
			dropLoopListView.SetListItemCount(matchRewards.Length);
			dropLoopListView.RefreshAllShownItem();
		}

		/// <summary>
		/// Builds five fixed slots and places each matched hero by its 1-based position, so
		/// position 3 goes into otherHeroes[2]. Empty slots stay null and are drawn as empty items. A
		/// position outside 1..5 throws.
		/// </summary>
		private void InitOtherPlayerHeroList()
		{
			List<HeroData> otherHeroes = new List<HeroData>();
			otherHeroes.Add(null);
			otherHeroes.Add(null);
			otherHeroes.Add(null);
			otherHeroes.Add(null);
			otherHeroes.Add(null);
			foreach (msg.DMatchHero hero in Singleton<MineBattleModel>.Instance.mMineMatchInfo.heros)
			{
				HeroData heroData = new HeroData();
				heroData.InitData(hero.hero, hero.troopSn, hero.troopLevel, hero.troopGrade, hero.equipmentSn, hero.equipmentLevel, hero.equipmentRank);
				otherHeroes[hero.position - 1] = heroData;
			}
			// The five-slot list, nulls included, is handed to the team model before the items are
			// drawn.
			Singleton<EditTeamNewModel>.Instance.GetTeamFamiy(otherHeroes);
			// Builds exactly five items under the hero list content, one per slot in position
			// order.
			for (int i = 0; i < 5; i++)
			{
				RaidsHeroItemInfoScript heroItem = RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList.content.gameObject, "Hot/Window_Raids/HeroItem");
				heroItem.IniUI(otherHeroes[i], OpenHeroInfoType.FromAngelPk, OpenHeroInfoFrom.FromSpecialTower);
			}
		}

		/// <summary>
		/// Returns the team's power from GetTeamCostAndPower and discards the cost.
		/// </summary>
		private int calculateTeamPower(int id)
		{
			TeamData teamData = Singleton<EditTeamNewModel>.Instance.GetTeamData(id);
			teamData.GetTeamCostAndPower(out var outCost, out var outPower);
			return outPower;
		}

		private void OnUpdate()
		{
			// Runs about four times a second at 60 fps; mode 2 is skipped because the mine
			// countdown panels are hidden in that mode.
			if (Time.frameCount % 15 != 0 || Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				return;
			}
			SetOtherPlayerOccupy();
			SetMyTeamOccupy();
		}

		private void SetOtherPlayerMineInfo()
		{
			// Mode 2 shows the log background with the avatar group centred at x 0; mode 1 shows
			// the mine background and shifts the group to x -210.
			otherMinelogBg.SetActive(Singleton<MineBattleModel>.Instance.mineBattleType == 2);
			otherMineBg.SetActive(Singleton<MineBattleModel>.Instance.mineBattleType == 1);
			Vector3 localPosition = otherPlayerGroupTf.localPosition;
			localPosition.x = ((Singleton<MineBattleModel>.Instance.mineBattleType == 2) ? 0 : (-210));
			otherPlayerGroupTf.localPosition = localPosition;
			msg.DMineInfo mCurClickMine = Singleton<MineBattleModel>.Instance.mCurClickMine;
			if (mCurClickMine != null)
			{
				// A missing mine config leaves the previous level and name text in place.
				ConfMineTemplate confMineTemplate = ConfMineTemplate.Get(mCurClickMine.mineSn);
				if (confMineTemplate != null)
				{
					Text_OtherMineLevelInfo.text = string.Format(LanguageManager.Instance.GetLanguageText("minewar_mining_area_name"), confMineTemplate.level);
					Text_OtherMineNameInfo.text = LanguageManager.Instance.GetLanguageText(confMineTemplate.name);
				}
			}
			SetOtherPlayerOccupy();
		}

		private void SetOtherPlayerOccupy()
		{
			msg.DMineInfo mCurClickMine = Singleton<MineBattleModel>.Instance.mCurClickMine;
			// The opponent's timer shows only while the clicked mine's endTime, in milliseconds,
			// is still ahead of the current server time.
			bool isActiveAndEnabled = mCurClickMine != null && mCurClickMine.endTime > Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
			otherMineCountdown.SetActive(isActiveAndEnabled);
			if (isActiveAndEnabled)
			{
				// Shows time elapsed since startTime, not time remaining. Example: start 0, end
				// 600000, now 150000 gives 150 seconds of text and a fill of 0.25.
				long elapsedMs = Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond - mCurClickMine.startTime;
				Text_OtherCountdown.text = TimeHelper.ToTimeText4((int)(elapsedMs * 0.001));
				Image_OtherCountdown.fillAmount = (float)elapsedMs / (float)(mCurClickMine.endTime - mCurClickMine.startTime);
			}
		}

		private void SetPlayerMineInfo()
		{
			minelogBg.SetActive(Singleton<MineBattleModel>.Instance.mineBattleType == 2);
			mineBg.SetActive(Singleton<MineBattleModel>.Instance.mineBattleType == 1);
			Vector3 localPosition = playerGroupTf.localPosition;
			localPosition.x = ((Singleton<MineBattleModel>.Instance.mineBattleType == 2) ? 0 : (-210));
			playerGroupTf.localPosition = localPosition;
			msg.DMineTeamInfo dMineTeamInfo = Singleton<MineBattleModel>.Instance.GetDMineTeamInfo(currentSelectTeamId);
			// A team counts as occupying a mine only when its status is 1; otherwise the inactive
			// group is shown.
			bool isOccupying = dMineTeamInfo != null && dMineTeamInfo.status == 1;
			activateObj.SetActive(isOccupying);
			inactivateObj.SetActive(!isOccupying);
			if (isOccupying)
			{
				ConfMineTemplate confMineTemplate = ConfMineTemplate.Get(dMineTeamInfo.mineSn);
				if (confMineTemplate != null)
				{
					Text_MineLevelInfo.text = string.Format(LanguageManager.Instance.GetLanguageText("minewar_mining_area_name"), confMineTemplate.level);
					Text_MineNameInfo.text = LanguageManager.Instance.GetLanguageText(confMineTemplate.name);
				}
			}
			SetMyTeamOccupy();
		}

		/// <summary>
		/// Same elapsed-time calculation as SetOtherPlayerOccupy, for the selected team; when the
		/// team is not occupying, the texts are left unchanged.
		/// </summary>
		private void SetMyTeamOccupy()
		{
			msg.DMineTeamInfo dMineTeamInfo = Singleton<MineBattleModel>.Instance.GetDMineTeamInfo(currentSelectTeamId);
			if (dMineTeamInfo != null && dMineTeamInfo.status == 1)
			{
				long elapsedMs = Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond - dMineTeamInfo.startTime;
				Text_Countdown.text = TimeHelper.ToTimeText4((int)(elapsedMs * 0.001));
				Image_Countdown.fillAmount = (float)elapsedMs / (float)(dMineTeamInfo.endTime - dMineTeamInfo.startTime);
			}
		}

		/// <summary>
		/// Adds the FightNum of every non-null hero in RaidsModel.teamHeroData; empty slots
		/// contribute nothing.
		/// </summary>
		private int calculateEnemyTeamPower()
		{
			List<HeroData> teamHeroData = HotSingleton<RaidsModel>.Instance.teamHeroData;
			int enemyPower = 0;
			{
				foreach (HeroData item in teamHeroData)
				{
					if (item != null)
					{
						enemyPower += item.FightNum;
					}
				}
				return enemyPower;
			}
		}

		public override void OnBack()
		{
			base.OnBack();
			// Back is ignored while the blocking background is up or within 15 seconds of the last
			// battle request.
			if (!GameButton_BeforBattleBG.gameObject.activeSelf)
			{
				if (Time.realtimeSinceStartup - sendFightTime >= 15f)
				{
					closeUI();
				}
			}
		}

		private void closeUI()
		{
			// Mode 1 writes the current team back to Window_MineWarReadyScript so it is reselected
			// next time; mode 2 reopens the reminder window in battle-log mode.
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				Window_MineWarReadyScript.playerSelectTeamId = currentSelectTeamId;
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				WindowManager.ShowWindow(WindowID.Window_MineWarReminder, new Window_MineWarReadyScript.Param
				{
					OpenMineWarReadyType = OpenMineWarReadyType.FromMineBattleLog
				});
			}
			WindowManager.HideWindow(4105);
			warnObj.SetActive(value: false);
		}

		private void OnUpdateMineEnergy()
		{
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				// Shows the selected team's energy over the MINEWAR_ENERGY_MAX_COUNT constant.
				energyText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_002", Singleton<MineBattleModel>.Instance.GetEnergyByTeamId(currentSelectTeamId), ConfConstants.Get("MINEWAR_ENERGY_MAX_COUNT").value);
				// Below 1 energy the cost turns red, and the warning appears only if the player
				// holds at least one energy item; otherwise the cost is green and the warning
				// hidden.
				if (Singleton<MineBattleModel>.Instance.GetEnergyByTeamId(currentSelectTeamId) < 1)
				{
					energyCostNum.color = UIColor.red3;
					if (GetMineEnergyItemNum() > 0)
					{
						warnObj.SetActive(value: true);
					}
					else
					{
						warnObj.SetActive(value: false);
					}
				}
				else
				{
					energyCostNum.color = UIColor.green1;
					warnObj.SetActive(value: false);
				}
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				warnObj.SetActive(value: false);
			}
		}

		private int GetMineEnergyItemNum()
		{
			// Returns 0 when the energy item has no entry.
			int energyItemNum = 0;
			ItemData dataByKey = ItemModel.Instance.GetDataByKey(MineEnergyItemId);
			if (dataByKey != null)
			{
				energyItemNum = dataByKey.Num;
			}
			return energyItemNum;
		}

		private void onAttack()
		{
			// Blocks a second attack within 15 seconds of the last send, or while
			// BattleReloginModel reports a pending relogin update. Example: sent at 100 s, a click
			// at 110 s is refused and one at 116 s passes.
			if ((sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f) || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
			{
				LogUtil.LogInfo("防止连点");
				return;
			}
			// Checks run in order and the first match wins: activity 201 with status 2 in mode 1,
			// then no energy in mode 1, then an empty team; only when none match is the battle
			// sent.
			if (Singleton<MineBattleModel>.Instance.mineActivity != null && Singleton<MineBattleModel>.Instance.mineActivity.activeId == 201 && Singleton<MineBattleModel>.Instance.mineActivity.status == 2L && Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					TitleID = LanguageManager.Instance.GetLanguageText("minewar_special_active_open_title_002"),
					InfoID = LanguageManager.Instance.GetLanguageText("minewar_special_active_open_desc_002"),
					OpenType = OpenTwiceNotarizeType.FormBackBtn,
					OKID = "UI_Window_HeroLevelUpResult_04"
				});
			}
			else if (Singleton<MineBattleModel>.Instance.GetEnergyByTeamId(currentSelectTeamId) < 1 && Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				string titleID = LanguageManager.Instance.GetLanguageText("energy_out_panel_title_mine_war_energy");
				string desc = LanguageManager.Instance.GetLanguageText("energy_out_panel_desc_mine_war_energy_001");
				string id = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
				if (GetMineEnergyItemNum() > 0)
				{
					id = LanguageManager.Instance.GetLanguageText("energy_out_panel_btn_use");
				}
				WindowManager.ShowWindow(WindowID.WindowID_MineOutOfEnergyScript, new Window_MineOutOfEnergyScript.Param
				{
					TitleText = titleID,
					DescText = desc,
					Type = MineTwiceNotarizeType.FormBackBtn,
					MiddleText = id,
					energyType = EnergyType.MineEnergy,
					OnMiddleClick = delegate
					{
						// The middle button opens the add-energy window for this team only if
						// energy items are still held when it is clicked.
						if (GetMineEnergyItemNum() > 0)
						{
							WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, new Window_AddVitScript.Param
							{
								itemId = MineEnergyItemId,
								mineTeamId = currentSelectTeamId
							});
						}
					}
				});
			}
			else if (Singleton<EditTeamNewModel>.Instance.GetTeamData(currentSelectTeamId).TeamHeroIsEmpty())
			{
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
					InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
					OpenType = OpenTwiceNotarizeType.FormBackBtn,
					OKID = "UI_Window_HeroLevelUpResult_04"
				});
			}
			else
			{
				// Covers the window until the server answers; the timeout clears the cover after
				// 15 seconds only if loadjAssetBeforeBattle has not run.
				GameButton_BeforBattleBG.gameObject.SetActive(value: true);
				ScBattleReturn = true;
				SetTimeout(delegate
				{
					if (ScBattleReturn)
					{
						GameButton_BeforBattleBG.gameObject.SetActive(value: false);
					}
				}, 15f);
				ScreenManager.HideScreen(2);
				if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
				{
					WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
				}
				// ident comes from BattleServerModel.GetGuid and pvpBattleType equals the current
				// mode.
				HotMsg.CSMineBattle cSMineBattle = new HotMsg.CSMineBattle();
				cSMineBattle.ident = HotSingleton<BattleServerModel>.Instance.GetGuid();
				cSMineBattle.teamId = currentSelectTeamId;
				cSMineBattle.pvpBattleType = Singleton<MineBattleModel>.Instance.mineBattleType;
				if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
				{
					Window_MineWarReadyScript.playerSelectTeamId = currentSelectTeamId;
					// Mode 1 targets the clicked mine, so mCurClickMine must be set; mode 2
					// targets the clicked battle log entry and is never an NPC fight.
					cSMineBattle.battleParam = Singleton<MineBattleModel>.Instance.mCurClickMine.mineId;
					cSMineBattle.isNpc = Singleton<MineBattleModel>.Instance.mCurClickMine.isNpc;
					cSMineBattle.targetId = Singleton<MineBattleModel>.Instance.mCurClickMine.targetId;
				}
				else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
				{
					cSMineBattle.battleParam = Singleton<MineBattleModel>.Instance.curClickMineBattleLog.id;
					cSMineBattle.isNpc = false;
					cSMineBattle.targetId = Singleton<MineBattleModel>.Instance.curClickMineBattleLog.targetId;
				}
				HotNet.Send(cSMineBattle);
				// The guard time is taken after the send, and the model records which team joined
				// the battle.
				sendFightTime = Time.realtimeSinceStartup;
				Singleton<MineBattleModel>.Instance.currentJoinBattleTeamId = currentSelectTeamId;
			}
		}

		private void startUtRotation(float value, int failCount)
		{
			// A positive failCount aborts preloading and shows the disconnect tip instead of the
			// download visuals.
			if (failCount > 0)
			{
				LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
				LoadFailHandle();
				return;
			}
			// Switches the current mode's attack button to its download look and keeps the
			// blocking background up.
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				Rect_Ut.SetActive(value: true);
				Rect_NoUt.SetActive(value: false);
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				Rect_UtLog.SetActive(value: true);
				Rect_NoUtLog.SetActive(value: false);
			}
			GameButton_BeforBattleBG.gameObject.SetActive(value: true);
		}

		/// <summary>
		/// Inverse of startUtRotation for the current mode, also lowering the blocking background.
		/// </summary>
		private void stopUtRotation()
		{
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				Rect_Ut.SetActive(value: false);
				Rect_NoUt.SetActive(value: true);
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				Rect_UtLog.SetActive(value: false);
				Rect_NoUtLog.SetActive(value: true);
			}
			GameButton_BeforBattleBG.gameObject.SetActive(value: false);
		}

		private void loadjAssetBeforeBattle()
		{
			// Clearing the flag stops the 15 second timeout from lowering the cover during
			// preload.
			ScBattleReturn = false;
			GameButton_BeforBattleBG.gameObject.SetActive(value: true);
			// Preloads the battle for this team and the current match, reporting through
			// startUtRotation, downloadProgress and handleOnLoadAssetFinished.
			BattlePreLoadRes.preLoadRes4Mine(currentSelectTeamId, Singleton<MineBattleModel>.Instance.mMineMatchInfo, startUtRotation, downloadProgress, handleOnLoadAssetFinished, false);
		}

		private void downloadProgress(int loadedCount, int sumCount)
		{
			// Nothing is shown when there is nothing to download; the tip is started only on a
			// call with loadedCount 0, and later calls just update progress.
			if (sumCount > 0)
			{
				if (loadedCount == 0)
				{
					downloadTip.StartDownload();
					downloadTip.SetProgress(loadedCount, sumCount);
				}
				else
				{
					downloadTip.SetProgress(loadedCount, sumCount);
				}
			}
		}

		/// <summary>
		/// Lets onAttack and OnBack proceed at once instead of waiting out the 15 seconds.
		/// </summary>
		public void ResetClickTime()
		{
			sendFightTime = 0f;
		}

		private void LoadFailHandle()
		{
			BattlePreLoadRes.StopLoad();
			Singleton<NetConnectManager>.Instance.UnConnectTip();
		}

		private void handleOnLoadAssetFinished(bool isSucceed)
		{
			// A failed preload stops loading and shows the disconnect tip; no further prefabs are
			// loaded.
			if (!isSucceed)
			{
				LogUtil.LogError("handleOnLoadAssetFinished, load fail");
				LoadFailHandle();
				return;
			}
			// Each successful call loads resourceList[index], and StartLoad's callback advances
			// index and calls back here with true, so the five prefabs load one at a time.
			// Example: index 0 loads Battle/Screen_Battle; after the fifth load index is 5 and the
			// battle screen is opened.
			if (index >= resourceList.Count)
			{
				GC.Collect();
				int levelId = 0;
				// Hiding the UI and opening the battle screen with level 0 and battle type 7 is
				// deferred through SetFrameOut.
				UnityUtil.SetFrameOut(2, delegate
				{
					UIFaceManager.Hide();
					WindowManager.HideAllWindow();
					ScreenManager.ShowScreen(2, ToolFuncs.HashMap("Data", levelId, "battleType", 7));
				});
			}
			else
			{
				StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]), handleOnLoadAssetFinished);
			}
		}

		private void StartLoad(string path, Action<bool> callBack)
		{
			// index must advance before the callback, or handleOnLoadAssetFinished would request
			// the same prefab again.
			ReplaceAssetManager.AsyncLoadPrefab(path, delegate
			{
				index++;
				callBack(obj: true);
			});
		}

		private void onPlayerInfoClick()
		{
			// Mode 1 asks for the clicked mine's owner by mine id; mode 2 by the battle log id.
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
				{
					targetId = Singleton<MineBattleModel>.Instance.mCurClickMine.mineId,
					pvpBattleType = 1,
					OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromMine
				});
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
				{
					targetId = Singleton<MineBattleModel>.Instance.curClickMineBattleLog.id,
					pvpBattleType = 2,
					OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromMine
				});
			}
		}

		public void ShowEditTeam()
		{
			if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
			{
				// The stored open type becomes FromEditMineBattleTeam, so when this param reaches
				// OnData again the window takes the branch that reuses the current match instead
				// of requesting a new one.
				param.OpenMineReadyToBattleType = OpenMineReadyToBattleType.FromEditMineBattleTeam;
				WindowMemoryManager.ShowWindow(base.Id, param, 1222, new Window_EditTeamMineWar.MineWarParam
				{
					teamId = currentSelectTeamId
				});
			}
			else if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
			{
				param.OpenMineReadyToBattleType = OpenMineReadyToBattleType.FromEditMineBattleTeam;
				WindowMemoryManager.ShowWindow(base.Id, param, WindowID.WindowID_EditTeam, new Window_EditTeam.WindowEditTeamParam
				{
					OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromRaidsReadyToBattle,
					teamId = currentSelectTeamId
				});
			}
		}

		private void onHandleRaidEnergyTips()
		{
			// The tip is anchored slightly right of and below the energy button.
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_energy_title"), LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_energy_content"), new Vector2(GameButton_MineEnergy.transform.position.x + 0.4f, GameButton_MineEnergy.transform.position.y - 0.8f));
		}

		private void onHandleFoodTips()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Food", PlayerModel.Instance.Max_Food), new Vector2(GameButton_Food.transform.position.x - 0.35f, GameButton_Food.transform.position.y - 0.8f));
		}

		/// <summary>
		/// Despite its name this refreshes food: the slider shows Food over Max_Food, so 500 of
		/// 1000 gives 0.5.
		/// </summary>
		private void UpdateEnergy()
		{
			foodText.text = NumHelper.ToNumberString(PlayerModel.Instance.Food);
			foodCollectSlider.value = (float)PlayerModel.Instance.Food / (float)PlayerModel.Instance.Max_Food;
		}

		public void MineUpdate()
		{
			// Mine updates only refresh the energy display and warning.
			OnUpdateMineEnergy();
		}

		private void MineMatchResult(object value)
		{
			// The notification payload is ignored; the opponent is read from the match info in the
			// model.
			InitOtherPlayerInfo();
		}

		private void SendMineMatch()
		{
			HotMsg.CSMineMatch cSMineMatch = new HotMsg.CSMineMatch();
			// The log id doubles as the match target.
			cSMineMatch.pvpBattleType = param.pvpBattleType;
			cSMineMatch.targetId = param.logId;
			HotNet.Send(cSMineMatch);
		}

		private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
		{
			// Splits matchReward again on each call and returns null for indexes outside the
			// entries.
			string[] matchRewards = Singleton<MineBattleModel>.Instance.matchReward.Split(';');
			if (index < 0 || index >= matchRewards.Length)
			{
				return null;
			}
			string prizeReward = matchRewards[index];
			if (prizeReward == null)
			{
				return null;
			}
			LoopListViewItem2 loopListViewItem = listView.NewListViewItem("dropItem");
			MineBattleReadyBonusItemScript component = loopListViewItem.GetComponent<MineBattleReadyBonusItemScript>();
			// The init flag is set once per pooled item; data is applied on every call.
			if (!loopListViewItem.IsInitHandlerCalled)
			{
				loopListViewItem.IsInitHandlerCalled = true;
			}
			component.SetData(prizeReward);
			return loopListViewItem;
		}

		public void SetMineActive()
		{
			// Hides the badge unless an activity exists with status 2.
			if (Singleton<MineBattleModel>.Instance.mineActivity != null && Singleton<MineBattleModel>.Instance.mineActivity.status == 2L)
			{
				// Mode 1 shows the badge for any such activity, using its config icon and title
				// when the config exists.
				if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
				{
					GameButton_Sign.gameObject.SetActive(value: true);
					ConfMineActiveShow confMineActiveShow = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
					if (confMineActiveShow != null)
					{
						Image_Sign.sprite = ReplaceAssetManager.LoadSprite(IconType.Mine, confMineActiveShow.buffIcon);
						Text_Sign.text = LanguageManager.Instance.GetLanguageText(confMineActiveShow.tipsTitle);
					}
				}
				// Mode 2 shows the badge for every activity except 201, which hides it.
				if (Singleton<MineBattleModel>.Instance.mineBattleType != 2)
				{
					return;
				}
				if (Singleton<MineBattleModel>.Instance.mineActivity.activeId != 201)
				{
					GameButton_Sign.gameObject.SetActive(value: true);
					ConfMineActiveShow confMineActiveShow2 = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
					if (confMineActiveShow2 != null)
					{
						Image_Sign.sprite = ReplaceAssetManager.LoadSprite(IconType.Mine, confMineActiveShow2.buffIcon);
						Text_Sign.text = LanguageManager.Instance.GetLanguageText(confMineActiveShow2.tipsTitle);
					}
				}
				else
				{
					GameButton_Sign.gameObject.SetActive(value: false);
				}
			}
			else
			{
				GameButton_Sign.gameObject.SetActive(value: false);
			}
		}

		public void onClickMineActive()
		{
			// Shows the activity's title and description in a tip just below the badge; nothing
			// happens without an activity or its config.
			if (Singleton<MineBattleModel>.Instance.mineActivity != null)
			{
				ConfMineActiveShow confMineActiveShow = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
				if (confMineActiveShow != null)
				{
					TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confMineActiveShow.tipsTitle), LanguageManager.Instance.GetLanguageText(confMineActiveShow.desc), new Vector2(GameButton_Sign.transform.position.x, GameButton_Sign.transform.position.y - 0.9f));
				}
			}
		}
	}
}
