/*
 * Drives the screen shown before a raid or PVP attack: it shows the player's selected team beside
 * a matched opponent, and lets the player reroll the opponent for food, edit the team or attack.
 * OnData picks, from the open type, which server request to send first. Replies arrive as
 * notifications that OnOpen registers and OnClose removes, and PvpMatchResult fills the opponent
 * panel from RaidsModel.dMatchInfo. Opponent searches started from FromRaids or from a reroll
 * resend themselves on a timer held in _delayMatchCoroutine until StopCallPvpMatchCoroutine
 * cancels it. Before a battle, assets are preloaded and then the five prefabs in resourceList load
 * one after another before the battle screen opens.
 */
using System;
using System.Collections.Generic;
using HotMsg;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
  public class Window_RaidReadyToBattleScript : UIWindow {

    /// <summary>
    /// Open arguments carried inside the window. The open type selects a branch in OnData, and
    /// logId is used only by the FromRaidEnemy and FromWatchTower branches, where it is sent as the
    /// battle parameter.
    /// </summary>
    public struct Param
    {
      public OpenRaidReadyToBattleType OpenRaidReadyToBattleType;
      public int logId;
    }

    #region WindowUI
    /// <summary>
    /// Kept so ShowEditTeam can hand it back to WindowMemoryManager with its type changed to
    /// FromEditTeam.
    /// </summary>
    private Param param;
    /// <summary>
    /// Creates the unload table only when none exists yet, so an existing one is kept. The scroll
    /// set is built before the widgets are bound.
    /// </summary>
    protected override void OnInit()
    {
      if (m_needUnload == null) m_needUnload = new RecordUnloadAssetsTable();
      base.OnInit();
      scrollSet = new RaidReadyScrollListSet(this);
      InitUIWidget();
      InitUIWidgetEvent();
    }

    protected override void OnData()
    {
      base.OnData();
      // Data arrives either as the generated parameter class, whose open type is an int converted
      // to the enum here, or as a boxed Param. Any other Data makes the cast in the else branch
      // throw.
      if (Data is Window_RaidReadyToBattleScriptParam param)
      {
        this.param = new Param
        {
          OpenRaidReadyToBattleType = (OpenRaidReadyToBattleType)param.OpenRaidReadyToBattleType,
          logId = param.logId
        };
      }
      else
      {
        this.param = (Param)Data;
      }

      // Defaults to the team used in the last PVP attack. The FromEditTeam branch replaces it with
      // the team chosen in the team editor.
      currentSelectTeamId = EditTeamNewModel.Instance.LastPvpAttackTeamId;
      InitPlayerInfo();
      // FromRaids sends one match request at once and schedules DelayCallPvpMatch after 4 + 7 =
      // 11, which sends again and reschedules itself, so the search repeats every 11 until
      // PvpMatchResult or OnClose stops it.
      if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromRaids)
      {
        SendPvpMatch();
        _delayMatchCoroutine = UnityUtil.SetTimeOut(4 + 7, DelayCallPvpMatch);
        SetLoadingState(true);

      }
      else if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromEditTeam)
      {
        // Coming back from the team editor sends no request; the opponent already stored in
        // RaidsModel is drawn again, and InitOtherPlayerInfo also ends the loading state.
        currentSelectTeamId = HotSingleton<RaidsModel>.Instance.readyTeamId;
        InitOtherPlayerInfo();
      }
      else if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromPvpBattleResult)
      {
        // Battle-log fights cannot reroll, so the button is hidden before the rebattle request
        // goes out.
        if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
        {
          GameButton_Reroll.gameObject.SetActive(false);
        }

        SendPvpReBattle();
        SetLoadingState(true);
      }
      else if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromPvpStageLevel)
      {
        // Stage-level entry shows the loading state and then fills the opponent at once from
        // RaidsModel, which starts the delayed hide of that loading state.
        SetLoadingState(true);
        InitOtherPlayerInfo();
      }
      else if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromRaidEnemy)
      {
        SetLoadingState(true);
        // This overload sends a match request of type BattleLog with logId as its parameter, not a
        // rebattle message.
        SendPvpReBattle(this.param.logId);
        GameButton_Reroll.gameObject.SetActive(false);
      }
      else if (this.param.OpenRaidReadyToBattleType == OpenRaidReadyToBattleType.FromWatchTower)
      {
        SetLoadingState(true);
        SendPvpReBattle(this.param.logId);
        GameButton_Reroll.gameObject.SetActive(false);
      }
    }

    protected override void OnOpen()
    {
      base.OnOpen();
      // Clears the attack click guard so onAttack is not blocked by a send time from an earlier
      // opening.
      sendFightTime = 0;
      GameButton_BeforBattleBG.gameObject.SetActive(false);
      downloadTip.StopCheck();
      UpdatePlayerTeamPosInfo();
      // Uses whatever currentSelectTeamId holds at this point, the value OnData or a previous
      // visit chose.
      scrollSet.OnOpen(currentSelectTeamId);
      // Each handler added here has a matching Remove in OnClose. Adding without removing would
      // leave this window answering notifications while hidden.
      NotificationManager.Instance.Add("ApplicationCMD_PvpMatch", PvpMatchResult);
      NotificationManager.Instance.Add("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
      NotificationManager.Instance.Add("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
      NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
      NotificationManager.Instance.Add("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
      UpdateEnergy();
    }

    protected override void OnClose()
    {
      base.OnClose();
      downloadTip.StopCheck();
      // Re-enables reroll on close because several OnData branches hide it and nothing else shown
      // restores it for the next opening.
      GameButton_Reroll.gameObject.SetActive(true);
      NotificationManager.Instance.Remove("ApplicationCMD_PvpMatch", PvpMatchResult);
      NotificationManager.Instance.Remove("ApplicationCMD_BeforePvpBattleUt", loadjAssetBeforeBattle);
      NotificationManager.Instance.Remove("ApplicationCMD_PVP_RE_ROLL", StartPvpMatch);
      NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnUpdatePvpEnergy);
      NotificationManager.Instance.Remove("ApplicationCMD_PvpMatchSameAlliance", ResetClickTime);
      // Cancels any pending match or rematch resend, so no request is sent after the window has
      // closed.
      StopCallPvpMatchCoroutine();
      stopUtRotation();
      // Destroys the opponent hero items; InitOtherPlayerHeroList creates them again on the next
      // fill.
      UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList.content);
      base.OnCloseClearRes();
    }

    #region UI引用

    /// <summary>
    /// Owns the player's hero list; it is told the selected team in OnOpen and refreshed by
    /// UpdatePlayerTeamPosInfo.
    /// </summary>
    private RaidReadyScrollListSet scrollSet;
    private GameButton GameButton_BeforBattleBG;
    private GameButton GameButton_Close;
    private GameButton GameButton_Food;
    private GameButton GameButton_RaidEnergy;
    private GameButton GameButton_EditTeam;
    private GameButton GameButton_Reroll;
    private GameButton GameButton_Attack;
    private TextMeshProUGUI foodCostNum;
    private TextMeshProUGUI energyCostNum;
    private GameObject Rect_NoUt;
    private GameObject Rect_Ut;
    private GameObject warnObj;
    // my data
    private WindowDownloadTip downloadTip;
    private TextMeshProUGUI teamPowerText;
    private TextMeshProUGUI gbRankText;
    private TextMeshProUGUI teamNumText;
    private TextMeshProUGUI playerNameText;
    private TextMeshProUGUI playerAllianceText;
    private TextMeshProUGUI playerCupText;
    private AvatarItem avatarItemPlayer;
    // enemy data

    private ScrollViewLoop otherScrollViewLoop_HeroLoopList;
    private TextMeshProUGUI otherTeamPowerText;
    private TextMeshProUGUI otherGbRankText;
    private TextMeshProUGUI otherPlayerNameText;
    private TextMeshProUGUI otherPlayerAllianceText;
    private TextMeshProUGUI otherPlayerCupText;
    private AvatarItem avatarItemOther;
    private GameObject loading;
    private GameObject otherContent;
    private TextMeshProUGUI otherFoodNum;
    private TextMeshProUGUI otherIronNum;
     private TextMeshProUGUI otherCupNum;
    /// <summary>
    /// Opens the opponent detail window from the current dMatchInfo.
    /// </summary>
    private GameButton GameButton_PlayerInfo;
    private PlayerEnergyScript mPlayerEnergyScript;
    /// <summary>
    /// Handle of the self-rescheduling match or rematch resend. DelayCallPvpMatch and
    /// DelayCallPvpReMatch overwrite it on every resend, so it always refers to the latest pending
    /// call.
    /// </summary>
    private Coroutine _delayMatchCoroutine = null;

    #endregion

    private void InitUIWidget()
    {
      // The energy display is optional; UpdateEnergy checks for null before using it.
      mPlayerEnergyScript = FindChildComponent<PlayerEnergyScript>("Rect_Top");
      if (mPlayerEnergyScript != null)
        mPlayerEnergyScript.Init();
      #region Widget bind

      GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
      GameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
      GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
      GameButton_RaidEnergy = FindChildComponent<GameButton>("Rect_Top/Rect_RaidEnergy");
      GameButton_EditTeam = FindChildComponent<GameButton>("Rect_Player/edit_team_btn");
      GameButton_Reroll = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Reroll");
      GameButton_Attack = FindChildComponent<GameButton>("Rect_Bottom/gameButton_Attack");
      // Rect_Ut and Rect_NoUt are two states of the attack button: the Ut rect is shown while
      // pre-battle assets load, and the NoUt rect holds the energy cost text.
      Rect_NoUt = FindChild("Rect_NoUt", this.GameButton_Attack.gameObject);
      Rect_Ut = FindChild("Rect_Ut", this.GameButton_Attack.gameObject);
      foodCostNum = FindChildComponent<TextMeshProUGUI>("num", this.GameButton_Reroll.gameObject);
      energyCostNum = FindChildComponent<TextMeshProUGUI>("Rect_NoUt/Text_NeedFightTok", this.GameButton_Attack.gameObject);
      warnObj = FindChild("Rect_Bottom/warn");
      foodCostNum.color = UIColor.green1;
      downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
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
      GameButton_PlayerInfo = FindChildComponent<GameButton>("Rect_Other/Other/info_btn");
      otherPlayerAllianceText.color = UIColor.red2;
      otherTeamPowerText.color = UIColor.red2;
      FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/tower_bg/reward_tip").color = UIColor.red2;
      FindChildComponent<TextMeshProUGUI>("Rect_Other/Other/IconPanel/medal_panel/cup_sign").color = UIColor.blue1;
      #endregion
    }

    private void InitUIWidgetEvent()
    {
      GameButton_Close.onEnableClick.AddListener(closeUI);
      GameButton_EditTeam.onEnableClick.AddListener(ShowEditTeam);
      GameButton_Reroll.onEnableClick.AddListener(onReRoll);
      GameButton_Attack.onEnableClick.AddListener(onAttack);
      GameButton_PlayerInfo.onEnableClick.AddListener(onPlayerInfoClick);
    }

    /// <summary>
    /// Fills the player's side from the models. The power text here is for team 1, and
    /// UpdatePlayerTeamPosInfo writes the same field again for currentSelectTeamId.
    /// </summary>
    private void InitPlayerInfo()
    {
      gbRankText.text = CommonUtil.SetGlobalRankFormat(PlayerModel.Instance.globalRank);
      teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", calculateTeamPower(1));
      playerCupText.text = PlayerModel.Instance.MedalNum.ToString();
      playerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
      avatarItemPlayer.SetItemData(new AvatarItem.Param {AvatarInfo = PlayerAvatarModel.Instance.AvatarInfo, ImageId = PlayerModel.Instance.ImageId, 
        MedalLevel = PlayerModel.Instance.MedalLevel, PlayerLevel = PlayerModel.Instance.Level});
      playerNameText.text = PlayerModel.Instance.Name;
      // The reroll food cost is looked up by the player's medal level; onReRoll and
      // OnUpdatePvpEnergy read the same table row.
      foodCostNum.text = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost.ToString();
      // With an alliance, its name is shown and the player name moves up to y 306; without one,
      // the alliance text is hidden and the name sits at y 285.
      if (AllianceModel.Instance.HasLeague)
      {
        playerAllianceText.text = AllianceModel.Instance.MyAllianceInfo.Name;
        playerAllianceText.gameObject.SetActive(true);
        playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 306, 0);
      }
      else
      {
        playerAllianceText.gameObject.SetActive(false);
        playerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 285, 0);
      }
    }

    /// <summary>
    /// Shows the selected team's name and power, taking power from GetTeamCostAndPower; the cost
    /// output is not used here.
    /// </summary>
    public void UpdatePlayerTeamPosInfo()
    {
       TeamData teamData = EditTeamNewModel.Instance.GetTeamData(currentSelectTeamId);
      teamNumText.text = teamData.TeamName;
      int teamCost;
      int power;
      teamData.GetTeamCostAndPower(out teamCost, out power);
      teamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005",
        power);
      scrollSet.UpdatePlayerTeamPosInfo();
    }

    /// <summary>
    /// Showing is immediate: spinner on, team editing off, opponent panel and action buttons
    /// hidden. Hiding is deferred to a timer whose completion runs OnCompleteTimer_HideLoading, so
    /// the panel does not switch back in the same frame.
    /// </summary>
    private void SetLoadingState(bool show)
    {
      if (show)
      {
        loading.SetActive(show);
        GameButton_EditTeam.SetButtonEnable(!show);
        otherContent.SetActive(!show);
        // In battle-log mode reroll stays hidden whatever the loading state.
        if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
        {
          GameButton_Reroll.gameObject.SetActive(false);
        }
        else
        {
          GameButton_Reroll.gameObject.SetActive(!show);
        }
        GameButton_Attack.gameObject.SetActive(!show);
      }
      else
      {
        // The timer arguments are passed as they stand; only the OnComplete handler matters to
        // this window.
        TimerManager.Add(9, 0.3f, 0.3f, 1, 1000).OnComplete += OnCompleteTimer_HideLoading;
      }
    }

    /// <summary>
    /// Reverses what the show branch of SetLoadingState did, keeping reroll hidden for battle logs,
    /// and then recolors the energy and food costs for the newly shown buttons.
    /// </summary>
    private void OnCompleteTimer_HideLoading()
    {
      GameButton_EditTeam.SetButtonEnable(true);
      if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
      {
        GameButton_Reroll.gameObject.SetActive(false);
      }
      else
      {
        GameButton_Reroll.gameObject.SetActive(true);
      }
      GameButton_Attack.gameObject.SetActive(true);
      loading.SetActive(false);
      otherContent.SetActive(true);
      OnUpdatePvpEnergy();
    }

    /// <summary>
    /// Fills the opponent side from RaidsModel.dMatchInfo. The medal level comes from
    /// RaidsModel.medalLv and the power from RaidsModel.teamPower, not from dMatchInfo.
    /// </summary>
    private void InitOtherPlayerInfo()
    {
      otherGbRankText.text = CommonUtil.SetGlobalRankFormat(HotSingleton<RaidsModel>.Instance.dMatchInfo.globalRank);
      otherTeamPowerText.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_005", HotSingleton<RaidsModel>.Instance.teamPower);
      avatarItemOther.SetItemData(new AvatarItem.Param
      {
        AvatarInfo = HotSingleton<RaidsModel>.Instance.dMatchInfo.avatarInfo,
        ImageId = HotSingleton<RaidsModel>.Instance.dMatchInfo.imageId,
        MedalLevel = HotSingleton<RaidsModel>.Instance.medalLv,
        PlayerLevel = HotSingleton<RaidsModel>.Instance.dMatchInfo.level
      });
      otherPlayerCupText.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.medal.ToString();
      otherPlayerCupText.transform.parent.transform.GetComponent<MedalNumAutoSize>().ReSize();
      otherPlayerNameText.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.Name;
      otherFoodNum.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.foodReward.ToString();
      otherIronNum.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.ironReward.ToString();
      // The cup text combines the medals gained on a win and lost on a loss through one localized
      // format.
      otherCupNum.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_008", HotSingleton<RaidsModel>.Instance.dMatchInfo.winMedal, HotSingleton<RaidsModel>.Instance.dMatchInfo.lossMedal);
      // An empty or null league name hides the alliance text and sets the name to y 285; otherwise
      // the name moves up to y 315.
      if (!string.IsNullOrEmpty(HotSingleton<RaidsModel>.Instance.dMatchInfo.leagueName))
      {
        otherPlayerAllianceText.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.leagueName;
        otherPlayerAllianceText.gameObject.SetActive(true);
        otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 315, 0);
      }
      else
      {
        otherPlayerAllianceText.gameObject.SetActive(false);
        otherPlayerNameText.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 285, 0);
      }

      InitOtherPlayerHeroList();
      // Drawing the opponent is what ends the loading state, so every path that calls this method
      // also hides the spinner after the timer.
      SetLoadingState(false);
    }

    private void InitOtherPlayerHeroList()
    {
      // Five slots indexed by position minus one: position 1 fills index 0 and position 5 fills
      // index 4. Slots with no hero stay null and are still drawn as items. A position outside 1
      // to 5 throws, and a repeated position keeps the later hero.
      List<HeroData> heroData = new List<HeroData> {null, null, null, null, null};
      foreach (var pos in HotSingleton<RaidsModel>.Instance.dMatchInfo.heros)
      {
        HeroData data = new HeroData();
        // Each hero arrives in the HotMsg type and is converted to the msg DHero that
        // HeroData.InitData takes, together with its troop and equipment fields.
        var dhero = MsgUtil.ConvertToMain<msg.DHero>(pos.hero);
        data.InitData(dhero, pos.troopSn, pos.troopLevel, pos.troopGrade, pos.equipmentSn, pos.equipmentLevel, pos.equipmentRank);
        heroData[pos.position - 1] = data;
      }
      // The full five-slot list, nulls included, is passed to the model before the items are
      // built.
      EditTeamNewModel.Instance.GetTeamFamiy(heroData);
      UnityUtil.DestoryAllChild(otherScrollViewLoop_HeroLoopList.content);
      // Builds exactly five items in slot order, so an empty slot keeps its place in the row.
      for (int i = 0; i < 5; ++i)
      {
        var heroItem = RaidsHeroItemInfoScript.GetHeroItem(otherScrollViewLoop_HeroLoopList.content.gameObject, "Hot/Window_Raids/HeroItem");
        heroItem.IniUI(heroData[i], OpenHeroInfoType.PvpEnemyHeroInfo, OpenHeroInfoFrom.FromPvpTeamInfo);
      }
    }

    private int calculateTeamPower(int id)
    {
      TeamData teamData = EditTeamNewModel.Instance.GetTeamData(id);
      teamData.GetTeamCostAndPower(out var teamCost, out var power);
      return power;
    }

    /// <summary>
    /// Adds FightNum over RaidsModel.teamHeroData and skips null slots. For example, slots null,
    /// 100 and 250 give 350.
    /// </summary>
    private int calculateEnemyTeamPower()
    {
      List<HeroData> listHeroData = HotSingleton<RaidsModel>.Instance.teamHeroData;
      int power = 0;
      foreach (var heroData in listHeroData)
      {
        if (heroData != null)
        {
          power += heroData.FightNum;
        }
      }
      return power;
    }
    
    /// <summary>
    /// Team sent with an attack and shown on the player's side. OnData sets it, and ShowEditTeam
    /// passes it to the team editor.
    /// </summary>
    public int currentSelectTeamId = 1;

    public override void OnBack()
    {
      base.OnBack();
      closeUI();
    }

    /// <summary>
    /// Returns to the window matching the current battle type: the stage PVP select view, the raids
    /// window or the raid result. For any other type this window is only hidden.
    /// </summary>
    private void closeUI()
    {
      if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
      {
        WindowManager.ShowWindow(WindowID.WindowID_StagePvp, new Window_StagePvpScript.Param
        {
          StagePvpFrom = StagePvpFrom.Select
        });
      }
      else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.Raids)
      {
        WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
      }
      else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
      {
        WindowManager.ShowWindow(WindowID.WindowID_RaidResult);
      }
      WindowManager.HideWindow(WindowID.WindowID_RaidReady);
      if (warnObj != null)
      {
        warnObj.SetActive(false);
      }
    }

    /// <summary>
    /// Registered for the token refresh notification and also called after loading ends. Energy
    /// below 1 turns the attack cost red and shows the warning, and food below the reroll cost
    /// turns that cost red.
    /// </summary>
    private void OnUpdatePvpEnergy()
    {
      if (PlayerModel.Instance.RaidEnergy < 1)
      {
        energyCostNum.color = UIColor.red3;
        warnObj.SetActive(true);
      }
      else
      {
        energyCostNum.color = UIColor.green1;
        warnObj.SetActive(false);
      }

      if (PlayerModel.Instance.Food < ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost)
      {
        foodCostNum.color = UIColor.red3;
      }
      else
      {
        foodCostNum.color = UIColor.green1;
      }
      UpdateEnergy();
    }


    public void UpdateEnergy()
    {
      if (mPlayerEnergyScript != null)
        mPlayerEnergyScript.UpdateEnergy();
    }

    /// <summary>
    /// With enough food the rematch starts directly. Otherwise a confirmation window offers to make
    /// up the shortfall: for a cost of 500 and 320 food held, it shows a lack of 180 and the gem
    /// price GetLackTokForGem gives for 180.
    /// </summary>
    private void onReRoll()
    {
      int needToken = ConfRaidRerollCost.Get(PlayerModel.Instance.MedalLevel).rerollCost;
      if (PlayerModel.Instance.Food < needToken)
      {
        int haveNum = (int)PlayerModel.Instance.GetTokForString("Food");
        int needGem = PlayerModel.Instance.GetLackTokForGem(needToken - haveNum,
          PlayerModel.Instance.TableFood);
        // The confirmation window returns msg items; they are converted to HotMsg here and
        // converted back to msg in buyTokForFood before sending.
        System.Action<List<msg.DItemUse>> useItemCallback = delegate(List<msg.DItemUse> useitems)
        {
          List<HotMsg.DItemUse> useItems = new List<HotMsg.DItemUse>();
          for (int i = 0; i < useitems.Count; i++)
          {
            useItems.Add(MsgUtil.ConvertToHot<HotMsg.DItemUse>(useitems[i]));
          }

          buyTokForFood(useItems);
        };
        WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru,
          new Window_TwiceTokenConfirmForConstrustScript.Param
          {
            Callback = useItemCallback,
            ConfGameResourceSn = ConfGameResource.Get((int)ResourceType.FOOD).sn,
            LackTokenNum = needToken - haveNum,
            NeedGemNum = needGem
          });
      }
      else
      {
        StartPvpRematch();
      }
      
    }

    /// <summary>
    /// Sends an exchange of the chosen items for the reroll token type. The battle type and battle
    /// parameter are appended in that order, as the following comment describes.
    /// </summary>
    void buyTokForFood(List<HotMsg.DItemUse> list)
    {
      List<long> extendParams = new List<long>();
      // 攻打的类型和ID
      extendParams.Add((int)HotSingleton<RaidsModel>.Instance.pvpBattleType);
      extendParams.Add(HotSingleton<RaidsModel>.Instance.pvpBattleParam);

      List<msg.DItemUse> msgItems = new List<msg.DItemUse>();
      for (int i = 0; i < list.Count; ++i)
      {
        msgItems.Add(MsgUtil.ConvertToMain<msg.DItemUse>(list[i]));
      }
      HomeModel.Instance.CSExchangeFunc((int)UseExchangeItemType.RaidReflashToken, extendParams, msgItems);
    }

    /// <summary>
    /// Shows loading and sends the first rematch request at once. DelayCallPvpReMatch then
    /// reschedules itself every 11 until StopCallPvpMatchCoroutine is called.
    /// </summary>
    private void StartPvpRematch()
    {
      SetLoadingState(true);
      DelayCallPvpReMatch();
    }

    /// <summary>
    /// Registered for the reroll notification. It clears the click guard and asks for a new
    /// opponent using the battle type and parameter stored in RaidsModel; this request is sent once
    /// and is not repeated.
    /// </summary>
    private void StartPvpMatch()
    {
      sendFightTime = 0;
      SetLoadingState(true);
      SendPlayerProtectPvpMatch();
      GameButton_BeforBattleBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Real time in seconds of the last attack request, or 0 when none is pending. onAttack uses it
    /// to block repeated clicks.
    /// </summary>
    private float sendFightTime;

    /// <summary>
    /// Prefabs loaded in order by handleOnLoadAssetFinished after the battle preload succeeds.
    /// index points at the next one to load.
    /// </summary>
    private List<string> resourceList = new List<string>
    {
      "Battle/Screen_Battle",
      "Battle/BattleHero",
      "Battle/CommonAttackItem",
      "Battle/DamageUI",
      "Battle/EnemyItem"
    };

    private int index;

    private void onAttack()
    {
      // && binds tighter than ||, so a click is dropped either when an attack was sent under 15
      // seconds ago or when the relogin check reports an update. A send at 100.0 blocks a click at
      // 110.0 but not one at 116.0.
      if (sendFightTime > 0 && Time.realtimeSinceStartup - sendFightTime < 15 || HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
      {
        LogUtil.LogInfo("防止连点");
        return;
      }
      if (PlayerModel.Instance.RaidEnergy < 1)
      {
        // With no raid energy, the out-of-energy window opens and is given this window's Data so
        // it can return here.
        WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param
        {
          energyType = EnergyType.Raidenergy,
          goBackWindow = WindowID.WindowID_RaidReady,
          Data = Data
        });
      }
      else
      {
        if (EditTeamNewModel.Instance.GetTeamData(currentSelectTeamId).TeamHeroIsEmpty())
        {
          WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
          {
            TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
            InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
            OpenType = OpenTwiceNotarizeType.TipOnly,
            OKID = "UI_Window_HeroLevelUpResult_04"
          });
        }
        else
        {
          ScreenManager.HideScreen(ScreenID.Battle);
          if (WindowManager.IsActive(WindowID.WindowID_WorldMap))
          {
            WindowManager.HideWindow(WindowID.WindowID_WorldMap);
          }

          // Only this branch records a send time, so the 15-second guard starts only after a
          // request has gone out; ResetClickTime clears it when the same-alliance notification
          // arrives.
          HotNet.Send(new HotMsg.CSPvpBattleNew() { teamId = currentSelectTeamId, ident = BattleServerModel.Instance.GetGuid(), pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType }, true);
          sendFightTime = Time.realtimeSinceStartup;
        }
      }
    }

    /// <summary>
    /// Called by the preloader with a progress value and a failure count. Any failure stops loading
    /// and shows the disconnect tip; otherwise the attack button switches to its loading state and
    /// the blocking background is shown.
    /// </summary>
    private void startUtRotation(float value, int failCount)
    {
      if (failCount > 0)
      {
        LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
        LoadFailHandle();
      }
      else
      {
        Rect_Ut.SetActive(true);
        Rect_NoUt.SetActive(false);
        GameButton_BeforBattleBG.gameObject.SetActive(true);
      }
    }

    private void stopUtRotation()
    {
      Rect_Ut.SetActive(false);
      Rect_NoUt.SetActive(true);
      GameButton_BeforBattleBG.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Runs on the before-battle notification. The background is shown first to block input, then
    /// the preload starts for the last attack team and the matched opponent, with callbacks for
    /// progress and completion.
    /// </summary>
    private void loadjAssetBeforeBattle()
    {
      GameButton_BeforBattleBG.gameObject.SetActive(true);
      BattlePreLoadRes.preLoadRes4Pvp(EditTeamNewModel.Instance.LastPvpAttackTeamId, HotSingleton<RaidsModel>.Instance.dMatchInfo, startUtRotation,
        downloadProgress, handleOnLoadAssetFinished, false);
    }

    /// <summary>
    /// A total of 0 shows nothing. The first report with 0 loaded opens the download tip, and each
    /// later report only updates the progress.
    /// </summary>
    private void downloadProgress(int loadedCount, int sumCount)
    {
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

    public void ResetClickTime()
    {
      sendFightTime = 0;
    }
    
    private void LoadFailHandle()
    {
      BattlePreLoadRes.StopLoad();
      NetConnectManager.Instance.UnConnectTip();
    }

    /// <summary>
    /// Loads the prefabs in resourceList in a chain: StartLoad raises index and calls this method
    /// again with true, so the five prefabs load one after another. Once index reaches the list
    /// length, memory is collected and the battle screen opens.
    /// </summary>
    private void handleOnLoadAssetFinished(bool isSucceed)
    {
      if (!isSucceed)
      {
        LogUtil.LogError("handleOnLoadAssetFinished, load fail");
        LoadFailHandle();
      }
      else if (index < resourceList.Count)
      {
        StartLoad(ResourcePath.GetUIPrefabPath(resourceList[index]), handleOnLoadAssetFinished);
      }
      else
      {
        GC.Collect();

        int levelId = 0;
        // Only stage PVP passes the current world-map level to the battle; other types pass 0.
        if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
        {
          levelId = WorldMapModel.Instance.CurLevelId;
        }

        // The screen change waits two frames, then every window and the face UI are hidden before
        // the battle screen is shown with battle type 2.
        UnityUtil.SetFrameOut(2, () =>
        {
          UIFaceManager.Hide();
          WindowManager.HideAllWindow();
          ScreenManager.ShowScreen(ScreenID.Battle, ToolFuncs.HashMap("Data", levelId, "battleType", 2));
        });
      }
    }

    #endregion

    /// <summary>
    /// The completion callback raises index before reporting success, which is what moves
    /// handleOnLoadAssetFinished to the next entry. This callback reports success for every load it
    /// completes.
    /// </summary>
    private void StartLoad(string path, Action<bool> callBack)
    {
      ReplaceAssetManager.AsyncLoadPrefab(path, (GameObject objj) =>
      {
        index++;
        callBack.Invoke(true);
      });
    }

    #region tips

    private void onPlayerInfoClick()
    {
      WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
      {
        targetId = HotSingleton<RaidsModel>.Instance.dMatchInfo.id,
        isRobot = HotSingleton<RaidsModel>.Instance.dMatchInfo.isRobort
      });
    }

    /// <summary>
    /// Changes the stored open type to FromEditTeam before saving it with this window's Id. If this
    /// window is shown again with that param, OnData takes the branch that reads the edited team
    /// and draws the stored opponent without a new match.
    /// </summary>
    public void ShowEditTeam()
    {
      param.OpenRaidReadyToBattleType = OpenRaidReadyToBattleType.FromEditTeam;
      WindowMemoryManager.ShowWindow(Id, param, WindowID.WindowID_EditTeam,
        new Window_EditTeam.WindowEditTeamParam
        {
          OpenEditTeamType = Window_EditTeam.OpenEditTeamType.FromRaidsReadyToBattle,
          teamId = currentSelectTeamId
        });
    }

    private void onHandleRaidEnergyTips()
    {
      // Places the tip 0.7 world units below the energy button's position.
      TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_RaidEnergy"),
        LanguageManager.Instance.GetLanguageText("ui_tips_content_RaidEnergy"),
        new Vector2(GameButton_RaidEnergy.transform.position.x,
          GameButton_RaidEnergy.transform.position.y - 0.7f), 0.5f);
    }

    private void onHandleFoodTips()
    {
      TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"),
        LanguageManager.Instance.GetLanguageText("ui_tips_content_Food"),
        new Vector2(GameButton_Food.transform.position.x,
          GameButton_Food.transform.position.y - 0.7f), 0.5f);
    }

    #endregion

    #region Network

    /// <summary>
    /// Any match reply stops the resend timer first. A successful result draws the opponent.
    /// Otherwise a tip dialog whose OK asks for a new opponent, except in battle-log mode, and
    /// whose close only hides the dialog. The error code is logged in both cases.
    /// </summary>
    private void PvpMatchResult(object value)
    {
      StopCallPvpMatchCoroutine();
      if (HotSingleton<RaidsModel>.Instance.result)
      {
        InitOtherPlayerInfo();
      }
      else
      {
        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,
          new Window_TwiceNotarizeScript.Param
          {
            OK = () =>
            {
              if (HotSingleton<RaidsModel>.Instance.pvpBattleType != PvpBattleType.BattleLog)
              {
                SendPlayerProtectPvpMatch();
              }

              WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            },
            CloseAc = () =>
            {
              WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
            },
            TitleID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_title_001"),
            InfoID = LanguageManager.Instance.GetLanguageText("raid_no_opponents_desc_001"),
            OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
            OpenType = OpenTwiceNotarizeType.TipOnly
          }
        );
      }

      LogUtil.LogInfo("match failed" + HotSingleton<RaidsModel>.Instance.errorCode);
    }

    /// <summary>
    /// Sends the stage PVP type with the player's own ID, whatever RaidsModel holds; FromRaids and
    /// DelayCallPvpMatch send this form.
    /// </summary>
    private void SendPvpMatch()
    {
      HotNet.Send(new HotMsg.CSPvpMatch()
      {
        pvpBattleType = (int)PvpBattleType.PvpStage,
        pvpBattleParam = PlayerModel.Instance.ID
      });
    }

    /// <summary>
    /// Each run sends one request and schedules the next after 11, storing the new handle so
    /// StopCallPvpMatchCoroutine cancels the latest one.
    /// </summary>
    private void DelayCallPvpMatch()
    {
      SendPvpMatch();
      _delayMatchCoroutine = UnityUtil.SetTimeOut(4 + 7, DelayCallPvpMatch);
    }

    private void StopCallPvpMatchCoroutine()
    {
      UnityUtil.StopCoroution(_delayMatchCoroutine);
    }

    /// <summary>
    /// Same repeat scheme as DelayCallPvpMatch, sending a rematch request instead and sharing the
    /// same handle field.
    /// </summary>
    private void DelayCallPvpReMatch()
    {
      SendPvpRematch();
      _delayMatchCoroutine = UnityUtil.SetTimeOut(4 + 7, DelayCallPvpReMatch);
    }

    private void SendPlayerProtectPvpMatch()
    {
      HotNet.Send(new HotMsg.CSPvpMatch()
      {
        pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType,
        pvpBattleParam = HotSingleton<RaidsModel>.Instance.pvpBattleParam
      });
    }

    private void SendPvpRematch()
    {
      HotNet.Send(new HotMsg.CSPvpRematch()
      {
        pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType,
        pvpBattleParam = HotSingleton<RaidsModel>.Instance.pvpBattleParam
      });
    }

    /// <summary>
    /// Asks to fight the same opponent again with the last attack team, using the battle type and
    /// parameter stored in RaidsModel.
    /// </summary>
    private void SendPvpReBattle()
    {
      HotNet.Send(new HotMsg.CSPvpRebattle()
      {
        teamId = EditTeamNewModel.Instance.LastPvpAttackTeamId,
        pvpBattleType = (int)HotSingleton<RaidsModel>.Instance.pvpBattleType,
        pvpBattleParam = HotSingleton<RaidsModel>.Instance.pvpBattleParam
      });
    }

    /// <summary>
    /// Looks up a logged battle: sends a match request of type BattleLog with logId as the
    /// parameter.
    /// </summary>
    private void SendPvpReBattle(int logId)
    {
      HotNet.Send(new HotMsg.CSPvpMatch()
      {
        pvpBattleType = (int)PvpBattleType.BattleLog,
        pvpBattleParam = logId
      });
    }
    #endregion
  }
}
