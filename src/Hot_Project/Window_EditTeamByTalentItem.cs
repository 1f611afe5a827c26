/*
 * Shows a full-screen team review before a special-attack battle and lets the player start it: it
 * lists the team's heroes, troops, artifacts and four item slots, the energy cost and the attack's
 * class conditions. OnData stores the entry parameters, and OnOpen subscribes to two notifications
 * and builds the view from EditTeamNewModel. The fight button runs a chain of checks before
 * OnFight saves the team and calls OnSendFight. The later battle notification starts resource
 * preloading, whose callbacks either call OnBeforeBattle or fall back to LoadFailHandle.
 * sendFightTime, ScBattleReturn and the active state of the pre-battle background together block
 * repeat clicks and the back key while a battle is being sent or loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotMsg;

namespace Hot_Project
{
	public class Window_EditTeamByTalentItem : UIWindow
	{
		/// <summary>
		/// Entry parameters for this window. Other windows are given this struct as their data so
		/// they can reopen this window in the same state. Because it is a struct, assignment copies
		/// it: clearing isFillItem changes only this window's copy.
		/// </summary>
		public struct TalentItemParam
		{
			public int CombatLevelsID;
			public int teamId;
			public int specialAttackSn;
			/// <summary>
			/// Energy cost of the fight, compared with PlayerModel.PveEnergy in RefreshTokenInfo
			/// and onHandleClickFight.
			/// </summary>
			public int needToken;
			/// <summary>
			/// When true, OnOpen fills the item slots once and clears the flag, so a later OnOpen
			/// without new data does not fill them again.
			/// </summary>
			public bool isFillItem;
			/// <summary>
			/// Invoked at the end of OnFight, after the team has been saved.
			/// </summary>
			public Action OnSendFight;
			/// <summary>
			/// Invoked two frames after battle assets load successfully.
			/// </summary>
			public Action OnBeforeBattle;
			public int EnemyPowerNum;
		}
		/// <summary>
		/// While this background is active, the window counts as preparing a battle and OnBack
		/// ignores the back key. OnFight, startUtRotation and OnBattleReady show it; stopUtRotation
		/// and the 15 second timeout hide it.
		/// </summary>
		private GameButton GameButton_BeforBattleBG;
		private GameButton GameButton_Close;
		private GameObject Rect_Tok;
		private GameButton GameButton_Tok;
		private Image Image_Tok;
		private TextMeshProUGUI Text_TokNum;

		private TextMeshProUGUI Text_TeamTitle;
		private TextMeshProUGUI Text_TeamName;
		private GameButton GameButton_TeamPower;
		private GameButton GameButton_TeamCost;
		private TextMeshProUGUI Text_TeamPower;
		private TextMeshProUGUI Text_TeamCost;
		public Transform HeroTroopGroup;

		public GameButton GameButton_Desc;
		private TextMeshProUGUI Text_ItemText1;
		private Image Image_Item1;
		private TextMeshProUGUI Text_ItemText2;
		private Image Image_Item2;
		private GameObject GameObject_Item1;
		private GameObject GameObject_Item2;
		
		private Transform BttleItemGroup;
		private GameObject RectItemObj;
		private GameObject ItemEmptyObj;
		private GameButton GameButton_Fight;
		private GameButton GameButton_Apply;
		
		private GameObject Rect_NoUt;
		/// <summary>
		/// The two states of the fight button. Rect_Ut shows while the window waits or loads;
		/// Rect_NoUt shows otherwise and holds the energy-cost text.
		/// </summary>
		private GameObject Rect_Ut;
		private TextMeshProUGUI Text_NeedFightTok;
		/// <summary>
		/// Shown only when energy is short of needToken and the player holds at least one item with
		/// key 4001.
		/// </summary>
		private GameObject FillTokObj;
		private WindowDownloadTip downloadTip;

		private TalentItemParam _talentItemParam;
		private TeamData currentTeamData;
		/// <summary>
		/// Time in realtimeSinceStartup at which OnFight last ran, reset to 0 by OnOpen.
		/// onHandleClickFight and OnBack block input for 15 seconds after it.
		/// </summary>
		private float sendFightTime;
		/// <summary>
		/// Set true by OnFight and false by OnBattleReady. The 15 second timeout restores the fight
		/// button only if no battle notification has cleared it first.
		/// </summary>
		public bool ScBattleReturn = false;

		/// <summary>
		/// Several lookups are relative to objects found earlier (Rect_Tok, the power and cost
		/// buttons, the fight button), so their order must be kept. Click listeners are added only
		/// here, so each is registered once per window instance.
		/// </summary>
		protected override void OnInit()
		{
			base.OnInit();
			GameButton_BeforBattleBG = FindChildComponent<GameButton>("GameButton_BeforBattleBG");
			GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
			
			Rect_Tok = FindChild("Rect_Top/Rect_Tok");
			GameButton_Tok = Rect_Tok.GetComponent<GameButton>();
			Image_Tok = FindChildComponent<Image>("Image_Tok", Rect_Tok);
			Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_TokBg/Text_TokNum", Rect_Tok);

			Text_TeamTitle = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamTitle");
			Text_TeamName = FindChildComponent<TextMeshProUGUI>("Rect_TeamInfo/Text_TeamName");
			GameButton_TeamPower = FindChildComponent<GameButton>("Rect_TeamInfo/Image_LeftBg");
			Text_TeamPower = FindChildComponent<TextMeshProUGUI>("Text_TeamPower", GameButton_TeamPower.gameObject);
			GameButton_TeamCost = FindChildComponent<GameButton>("Rect_TeamInfo/Image_RightBg");
			Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);

			GameButton_Desc = FindChildComponent<GameButton>("Rect_Condition");
			Text_ItemText1 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item1/Text_Tip");
			Image_Item1 = FindChildComponent<Image>("Rect_Condition/Items/Item1/Image");
			Text_ItemText2 = FindChildComponent<TextMeshProUGUI>("Rect_Condition/Items/Item2/Text_Tip");
			Image_Item2 = FindChildComponent<Image>("Rect_Condition/Items/Item2/Image");
			GameObject_Item1 = FindChild("Rect_Condition/Items/Item1");
			GameObject_Item2 = FindChild("Rect_Condition/Items/Item2");

			HeroTroopGroup = FindChild("Rect_HeroTroop/HeroTroopGroup").transform;
			BttleItemGroup = FindChild("Rect_TeamItem/Rect_Item/BattleItemGroup").transform;
			RectItemObj = FindChild("Rect_TeamItem/Rect_Item");
			ItemEmptyObj = FindChild("Rect_TeamItem/Empty");
			GameButton_Apply = FindChildComponent<GameButton>("GameButton_Apply");
			GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
			Rect_NoUt = FindChild("Rect_NoUt", GameButton_Fight.gameObject);
			Rect_Ut = FindChild("Rect_Ut", GameButton_Fight.gameObject);

			Text_NeedFightTok = FindChildComponent<TextMeshProUGUI>("Text_NeedFightTok", Rect_NoUt);
			FillTokObj = FindChild("FillTok");

			downloadTip = FindChildComponent<WindowDownloadTip>("DownloadTip");
			
			GameButton_Close.onEnableClick.AddListener(OnClickClose);
			GameButton_TeamPower.onEnableClick.AddListener(onHandleTeamPower);
			GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCost);
			GameButton_Fight.onEnableClick.AddListener(onHandleClickFight);
			GameButton_Tok.onEnableClick.AddListener(onHandleClickToken);
			GameButton_Desc.onEnableClick.AddListener(onHandleClickDesc);
		}

		/// <summary>
		/// Accepts either EditTeamParamByTalentItem, whose fields are copied, or a boxed
		/// TalentItemParam, the form passed back by the change-artifact window, OnClickItem and
		/// OpenShop. Unboxing any other type throws InvalidCastException, and unboxing null throws
		/// NullReferenceException.
		/// </summary>
		protected override void OnData()
		{
			base.OnData();
			if (Data is EditTeamParamByTalentItem enterData)
			{
				_talentItemParam = new TalentItemParam()
				{
					CombatLevelsID = enterData.CombatLevelsID,
					teamId = enterData.teamId, 
					specialAttackSn = enterData.specialAttackSn,
					OnSendFight = enterData.OnSendFight,
					OnBeforeBattle = enterData.OnBeforeBattle,
					needToken = enterData.needToken,
					isFillItem = enterData.isFillItem,
					EnemyPowerNum = enterData.EnemyPowerNum
				};
			}
			else
			{
				_talentItemParam = (TalentItemParam)Data;
			}
			
		}

		protected override bool IsFullScreen
		{
			get
			{
				return true;
			}
		}

		public override bool IsAutoClose
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The two notification handlers added here are removed in OnClose. The fight button is
		/// reset to its idle state before the team is read.
		/// </summary>
		protected override void OnOpen()
		{
			base.OnOpen();
			NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
			NotificationManager.Instance.Add("ApplicationCMD_QUEST_BATTLE", OnBattleReady);

			stopUtRotation();
			downloadTip.StopCheck();
			GameButton_BeforBattleBG.gameObject.SetActive(false);
			// These model calls run before currentTeamData is read below.
			Singleton<EditTeamNewModel>.Instance.CheckTeamInvalidHeroAndTroop(_talentItemParam.teamId);
			Singleton<EditTeamNewModel>.Instance.CancelEditTeamOperate();
			if (_talentItemParam.isFillItem)
			{
				_talentItemParam.isFillItem = false;
				Singleton<EditTeamNewModel>.Instance.FillItem(_talentItemParam.teamId, Int32.MaxValue);
			}

			currentTeamData = Singleton<EditTeamNewModel>.Instance.GetShowTeamData(_talentItemParam.teamId);
			ConfSpecialAttack specialAttack = ConfSpecialAttack.Get(_talentItemParam.specialAttackSn);
			// If the special attack is not found, the title, name and condition slots keep
			// whatever they showed before.
			if (specialAttack != null)
			{
				Text_TeamTitle.text = LanguageManager.Instance.GetLanguageText(specialAttack.specialTeamTitle);
				Text_TeamName.text = LanguageManager.Instance.GetLanguageText(specialAttack.specialTeamName);
				// par1 lists class ids. Two ids fill both slots, one id fills only the first, and
				// any other length hides both. A slot whose ConfClass is missing is also hidden;
				// for example, par1 = {a, b} with no config for b shows only Item1.
				int[] classIds = specialAttack.par1;
				if (classIds.Length == 2)
				{
					ConfClass conf1 = ConfClass.Get(classIds[0]);
					if (conf1 != null)
					{
						GameObject_Item1.SetActive(true);
						Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(conf1.description);
						Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.Patch, conf1.icon);
					}
					else
					{
						GameObject_Item1.SetActive(false);
					}
					ConfClass conf2 = ConfClass.Get(classIds[1]);
					if (conf2 != null)
					{
						GameObject_Item2.SetActive(true);
						Text_ItemText2.text = LanguageManager.Instance.GetLanguageText(conf2.description);
						Image_Item2.sprite = ReplaceAssetManager.LoadSprite(IconType.Patch, conf2.icon);
					}
					else
					{
						GameObject_Item2.SetActive(false);
					}
				}
				else if (classIds.Length == 1)
				{
					ConfClass conf = ConfClass.Get(classIds[0]);
					if (conf != null)
					{
						GameObject_Item1.SetActive(true);
						Text_ItemText1.text = LanguageManager.Instance.GetLanguageText(conf.description);
						Image_Item1.sprite = ReplaceAssetManager.LoadSprite(IconType.Patch, conf.icon);
					}
					else
					{
						GameObject_Item1.SetActive(false);
					}
					GameObject_Item2.SetActive(false);
				}
				else
				{
					GameObject_Item1.SetActive(false);
					GameObject_Item2.SetActive(false);
				}
			}
			

			//队伍消耗
			int teamCost = 0;
			int teamPower = 0;
			currentTeamData.GetTeamCostAndPower(out teamCost, out teamPower);
			// Shown as used/limit, with the limit taken from ConfHuman for the player's level; a
			// team costing 35 under a limit of 40 reads "35/40".
			Text_TeamCost.text =  $"{teamCost}/{ConfHuman.Get(PlayerModel.Instance.Level).teamCost}";
			Text_TeamPower.text = teamPower.ToString();
			GameButton_Apply.gameObject.SetActive(false);

			RefreshTokenInfo();
			UnityUtil.ClearChildrenImmediate(HeroTroopGroup);
			// Hero slots are rebuilt on every open and numbered 1 to 5, the positions passed to
			// the click handlers.
			for (int i = 1; i <= 5; i++)
			{
				HeroAndSoldierItem_New item = HeroAndSoldierItem_New.CreateItem(HeroTroopGroup.gameObject);
				item.gameObject.SetActive(true);
				HeroData heroData = currentTeamData.GetHeroData(i);
				TroopData troopData = currentTeamData.GetTroopData(i);
				ArtifactData artifactData = currentTeamData.GetArtifactData(i);
				item.initUI(heroData, troopData, artifactData, OnClickHero, OnClickTeamTroop, OnClickTeamArtifact, ShowHeroAndSoldierType.Both, i, 0);
			}
			
			RectItemObj.SetActive(true);
			ItemEmptyObj.SetActive(false);
			UnityUtil.ClearChildrenImmediate(BttleItemGroup);
			int itemCount = currentTeamData.itemList.Count;
			// Always four item slots. Slots past itemList.Count get null data; with two items,
			// slots 2 and 3 are empty.
			for (int i = 0; i < 4; i++)
			{
				ItemForEditTeam_New item = ItemForEditTeam_New.GetItemForEdit(BttleItemGroup.gameObject);
				item.gameObject.SetActive(true);
				ItemData itemData = null;
				if (i < itemCount)
				{
					itemData = ItemModel.Instance.GetDataByKey(currentTeamData.itemList[i]);
				}

				item.InitUI(i, itemData, OnClickItem);
			}
			// Clearing both guards lets a reopened window accept a new fight click and back
			// presses at once.
			sendFightTime = 0f;
			ScBattleReturn = false;
		}

		/// <summary>
		/// Also runs on the REFRESH_TOKEN notification. The cost text takes one colour when
		/// PveEnergy covers needToken and the other when it does not.
		/// </summary>
		private void RefreshTokenInfo()
		{
			Text_TokNum.text = $"{PlayerModel.Instance.PveEnergy}/{PlayerModel.Instance.Max_PveEnergy}";
			
			// Hidden first, so it only reappears when energy is short and the item count is above
			// zero.
			FillTokObj.SetActive(false);
			Text_NeedFightTok.text = $"{_talentItemParam.needToken}";
			Text_NeedFightTok.color = PlayerModel.Instance.PveEnergy >= _talentItemParam.needToken ?
					new Color32(173, 255, 49, 255) : new Color32(246, 83, 86, 255);
			int itemCount = 0;
			if (PlayerModel.Instance.PveEnergy < _talentItemParam.needToken)
			{
				ItemData itemData = ItemModel.Instance.GetDataByKey(4001);
				if (itemData != null)
				{
					itemCount = itemData.Num;
				}

				FillTokObj.SetActive(itemCount > 0);
			}
		}
		/// <summary>
		/// Removes exactly the handlers added in OnOpen, so a closed window stops reacting to token
		/// and battle notifications.
		/// </summary>
		protected override void OnClose()
		{
			base.OnClose();
			downloadTip.StopCheck();
			NotificationManager.Instance.Remove("ApplicationCMD_QUEST_BATTLE", OnBattleReady);
			NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenInfo);
		}

		/// <summary>
		/// base.OnBack always runs, but closing is skipped while a battle is being prepared or
		/// within 15 seconds of sending one.
		/// </summary>
		public override void OnBack()
		{
			base.OnBack();
			if (GameButton_BeforBattleBG.gameObject.activeSelf)
				return;
			if(Time.realtimeSinceStartup - sendFightTime < 15f)
				return;
			OnClickClose();
		}

		/// <summary>
		/// The change windows get this window's Id and Data so they can return here; the artifact
		/// version passes the current _talentItemParam copy instead.
		/// </summary>
		private void OnClickHero(int position)
		{
			WindowManager.ShowWindow(WindowID.WindowID_ChangeHeroForEditTeam, new Window_ChangeHeroForEditTeam_New.Param()
			{
				TeamID = _talentItemParam.teamId,
				specialAttackSn = _talentItemParam.specialAttackSn,
				OperatePosition = position,
				EditTeamWindow = Id,
				Data = Data
			});
		}

		private void OnClickTeamTroop(int position)
		{
			WindowManager.ShowWindow(WindowID.WindowID_ChangeTroopForEditTeam_New, new Window_ChangeTroopForEditTeam_New.Param()
			{
				TeamID = _talentItemParam.teamId,
				specialAttackSn = _talentItemParam.specialAttackSn,
				OperatePosition = position,
				EditTeamWindow = Id,
				Data = Data
			});
		}

		private void OnClickTeamArtifact(int position)
		{
			WindowManager.ShowWindow(WindowID.WindowID_ChangeArtifactForEditTeam, new Window_ChangeArtifactForEditTeam.Param
			{
				TeamID = _talentItemParam.teamId,
				specialAttackSn = _talentItemParam.specialAttackSn,
				OperatePosition = position,
				EditTeamWindow = Id,
				Data =_talentItemParam
			});
		}
		/// <summary>
		/// Goes through WindowMemoryManager with this window's id and parameters, so it can be
		/// restored when the item window closes.
		/// </summary>
		private void OnClickItem()
		{
			WindowMemoryManager.ShowWindow(WindowID.UI_EditTeamByTalentItem, _talentItemParam, WindowID.WindowID_ChangeItemForEditTeam, new Window_ChangeItemForEditTeam_New.Param
			{
				TeamID = _talentItemParam.teamId,
				specialAttackSn = _talentItemParam.specialAttackSn
			});
		}

		/// <summary>
		/// With pending edits, a confirmation dialog lets the player save and close or close
		/// without saving. Both paths end in CloseWindow, which deletes the edit data.
		/// </summary>
		private void OnClickClose()
		{
			if (Singleton<EditTeamNewModel>.Instance.IsEditTeam())
			{
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					CancelAc = CloseWindow,
					NotarizeAc = () =>
					{
						WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
						Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
						CloseWindow();
					},
					TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_06"),
					InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_07"),
					CancelID = "UI_Window_TwiceNotarize_08",
					NotarizeID = "UI_Window_TwiceNotarize_09",
					OpenType = OpenTwiceNotarizeType.CancelOrNotarize
				});
			}
			else
			{
				CloseWindow();
			}
		}
		
		private void CloseWindow()
		{
			WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
			WindowMemoryManager.HideWindow(WindowID.UI_EditTeamByTalentItem);
			Singleton<EditTeamNewModel>.Instance.DeleteEditTeamData();
		}
		/// <summary>
		/// Checks run in order, and the first one that fails returns: repeat click or relogin
		/// update, energy, empty team, full hero bag. Because &amp;&amp; binds tighter than ||, a
		/// pending relogin update blocks the click even when no fight was sent.
		/// </summary>
		private void onHandleClickFight()
		{
			// 正在发送战斗时，玩家再次点击，需要屏蔽（防止连点）
			if (sendFightTime > 0f && Time.realtimeSinceStartup - sendFightTime < 15f ||
				HotSingleton<BattleReloginModel>.Instance.CheckReloginUpdate())
			{
				LogUtil.LogInfo("防止连点");
				return;
			}

			if (PlayerModel.Instance.PveEnergy < _talentItemParam.needToken)
			{
				WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param
				{
					energyType = EnergyType.PveEnergy,
					goBackWindow = this.Id,
					Data = this.Data
				});
				return;
			}

			if (currentTeamData.TeamHeroIsEmpty())
			{
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					TitleID = LanguageManager.Instance.GetLanguageText("team_empty_panel_title_001"),
					InfoID = LanguageManager.Instance.GetLanguageText("team_empty_panel_desc_001"),
					OKID = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04"),
					OpenType = OpenTwiceNotarizeType.OK
				});
				return;
			}

			if (HeroModel.Instance.Length >= PlayerModel.Instance.MaxHeroBagNum)
			{
				// isGoHeroList is true once every bag tier has been bought. temp is the next tier,
				// capped at the table size: with 5 tiers and 2 bought, temp is 3; with 4 or more
				// bought, it stays 5.
				bool isGoHeroList = PlayerModel.Instance.BuyHeroBagAmount >= ConfHeroBag.array.Count;
				int temp = ((PlayerModel.Instance.BuyHeroBagAmount + 1 >= ConfHeroBag.array.Count)
					? ConfHeroBag.array.Count
					: PlayerModel.Instance.BuyHeroBagAmount + 1);
				ConfHeroBag hbuf = ConfHeroBag.Get(temp);
				// Cancel fights anyway with the full bag, Notarize sends a bag purchase, and the
				// shop action opens the gem shop.
				WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param
				{
					CancelAc = OnFight,
					TitleID = "hero_full_title_001",
					InfoID = "hero_full_desc_001",
					CancelID = "hero_full_btn_001",
					NotarizeID = "hero_full_btn_002",
					TokenIcon = "icon_resource_gem",
					TokenNum = hbuf.costGem,
					NotarizeAc = BuyHeroBagNum,
					IsGoHeroList = isGoHeroList,
					ShopAc = OpenShop
				});
				return;
			}

			OnFight();
		}

		/// <summary>
		/// Puts the button into its waiting state before sending. If no battle notification clears
		/// ScBattleReturn within 15 seconds, the timeout puts it back to idle.
		/// </summary>
		private void OnFight()
		{
			Rect_Ut.SetActive(true);
			Rect_NoUt.SetActive(false);
			GameButton_BeforBattleBG.gameObject.SetActive(true);

			ScBattleReturn = true;
			
			SetTimeout(()=>
			{
				if (ScBattleReturn)
				{
					Rect_Ut.SetActive(false);
					Rect_NoUt.SetActive(true);
					GameButton_BeforBattleBG.gameObject.SetActive(false);
				}
			
			},15f);
			
			// The team is filled and saved before OnSendFight, and the bag-full dialog is closed
			// if this was its cancel action.
			Singleton<EditTeamNewModel>.Instance.FillItem(_talentItemParam.teamId, Int32.MaxValue);
			Singleton<EditTeamNewModel>.Instance.CSSaveTeam(true, 0);
			ScreenManager.HideScreen(2);
			if (WindowManager.IsActive(WindowID.WindowID_ScTokTwiceNotarize))
			{
				WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
			}

			_talentItemParam.OnSendFight.Invoke();
			// Recorded last, after the fight is sent, to start the 15 second guard used by
			// onHandleClickFight and OnBack.
			sendFightTime = Time.realtimeSinceStartup;
		}

		private void BuyHeroBagNum()
		{
			HotNet.Send(new CSBuyHeroBag(), true);
		}

		/// <summary>
		/// When the shop closes, this window is shown again with the current parameters, which
		/// OnData unboxes.
		/// </summary>
		private void OpenShop()
		{
			WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
			{
				OpenShopType = OpenShopType.Gem,
				CloseCallBack = () =>
				{
					WindowManager.ShowWindow(WindowID.UI_EditTeamByTalentItem, _talentItemParam);
				}
			});
		}
		/// <summary>
		/// Tip anchors here and below are fixed values; the token and description tips are placed
		/// 0.7 below and 1.5 above their buttons.
		/// </summary>
		private void onHandleTeamPower()
		{
			TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamPower", "ui_tips_content_TeamPower", new Vector2(-213f, 729f));
		}

		private void onHandleTeamCost()
		{
			TipManager.Instance.ShowBigCommonTip("ui_tips_title_TeamCost", "ui_tips_content_TeamCost", new Vector2(216f, 729f));
		}
		private void onHandleClickToken()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"),
				LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"),
				new Vector2(Rect_Tok.transform.position.x, Rect_Tok.transform.position.y - 0.7f), 0.5f);
		}
		
		private void onHandleClickDesc()
		{
			TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("special_team_desc_002"),
				LanguageManager.Instance.GetLanguageText("special_team_talent_tips_desc"),
				new Vector2(GameButton_Desc.transform.position.x, GameButton_Desc.transform.position.y + 1.5f), 0.5f);
		}

		/// <summary>
		/// Start callback of BattlePreLoadRes.preLoadRes. A positive failCount aborts through
		/// LoadFailHandle; otherwise it shows the loading state. value is not read.
		/// </summary>
		private void startUtRotation(float value, int failCount)
		{
			//失败
			if (failCount > 0)
			{
				LogUtil.LogErrorFormat("startUtRotation, failCount={0} ", failCount);
				LoadFailHandle();
				return;
			}
			Rect_Ut.SetActive(true);
			Rect_NoUt.SetActive(false);
			GameButton_BeforBattleBG.gameObject.SetActive(true);			
		}
		
		private void stopUtRotation()
		{
			Rect_Ut.SetActive(false);
			Rect_NoUt.SetActive(true);
			GameButton_BeforBattleBG.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Reports with sumCount 0 are ignored. The first report with loadedCount 0 also starts the
		/// download tip before setting progress, e.g. (0, 12) starts the tip, then (5, 12) only
		/// updates it.
		/// </summary>
		private void downloadProgress(int loadedCount, int sumCount)
		{
			if (sumCount > 0)
			{
				if (loadedCount == 0)
				{
					downloadTip.StartDownload();
					downloadTip.SetProgress(loadedCount,sumCount);
				}
				else
				{
					downloadTip.SetProgress(loadedCount,sumCount);
				}
			}			
		}
		
		/// <summary>
		/// Clearing ScBattleReturn stops the pending 15 second timeout from undoing the loading
		/// state while preloading runs.
		/// </summary>
		private void OnBattleReady(object value)
		{
			ScBattleReturn = false;
			BattlePreLoadRes.preLoadRes(_talentItemParam.teamId, _talentItemParam.CombatLevelsID,startUtRotation, downloadProgress, handleOnLoadAssetFinished, true);
			GameButton_BeforBattleBG.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// On failure it goes through LoadFailHandle. On success it collects garbage, then waits
		/// two frames before hiding the UI face and calling OnBeforeBattle.
		/// </summary>
		private void handleOnLoadAssetFinished(bool isSucceed)
		{
			if (!isSucceed)
			{
				LogUtil.LogError("handleOnLoadAssetFinished, load fail");
				LoadFailHandle();
				return;
			}
			GC.Collect();
			
			UnityUtil.SetFrameOut(2, () =>
			{
				UIFaceManager.Hide();
				_talentItemParam.OnBeforeBattle.Invoke();		
			});
		}
		
		private void LoadFailHandle()
		{
			// Stops any further loading, restores the fight button, then shows the network tip.
			BattlePreLoadRes.StopLoad();
			stopUtRotation();

			Singleton<NetConnectManager>.Instance.UnConnectTip();
		}
	}
}
