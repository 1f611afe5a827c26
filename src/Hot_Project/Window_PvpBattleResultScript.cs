/*
 * Shows the end-of-battle screen for PVP fights: both players' names, avatars and medal changes,
 * the food and iron drops, a title for win, loss or flight, and buttons to continue, rematch or
 * send feedback. PreInit loads sprite atlases, OnInit finds widgets and wires handlers, OnData
 * stores the Param, and OnOpen fills every widget from that Param plus the shared player, raid and
 * alliance models. A PVP result notification can refill an open window by swapping the Param and
 * running OnOpen again. Next and Back route to a screen chosen by the battle type, and Rematch
 * opens the ready-to-battle window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using System;

namespace Hot_Project
{
    public class Window_PvpBattleResultScript : UIWindow
    {
        /// <summary>
        /// Window data passed to ShowWindow; OnData and UpdateResultData cast Data to this struct,
        /// so any other payload type throws InvalidCastException.
        /// </summary>
        public struct Param
        {
            public int targetId;
            public bool isWin;
			/// <summary>
			/// May be null, in which case no drop tokens are built and the empty label is shown.
			/// </summary>
			public HotMsg.DDropInfo dDropInfo;
            public int battleType;
            public PvpBattleType pvpBattleType;
            /// <summary>
            /// For PvpStage this is narrowed to int and used as the level id passed to GetLevelInfo
            /// in onNext.
            /// </summary>
            public long pvpBattleParam;
            /// <summary>
            /// Medal delta of this battle; current medal totals minus this value give the totals
            /// before the fight.
            /// </summary>
            public int medalChange;
            /// <summary>
            /// When true, drop tokens appear one by one with a delay and fade tween; otherwise they
            /// appear at once.
            /// </summary>
            public bool IsShowEffect;
            /// <summary>
            /// Shows Image_Bg while true.
            /// </summary>
            public bool isLoading;
        }

        GameButton GameButton_Next;
        GameButton GameButton_Rematch;
        Image rematchImg;
        GameObject playerObj;
        GameObject enemyPlayerObj;
        GameObject Rect_LayoutToken;
        TextMeshProUGUI emptyText;
        TextMeshProUGUI titleText;
        TextMeshProUGUI mMedalChangeText;
        GameObject winAnimationBg;
        /// <summary>
        /// Copy of the current window data, read by every fill and navigation method.
        /// </summary>
        Param param;
        /// <summary>
        /// Rebuilt by initToken on each open and consumed by the initTok coroutine.
        /// </summary>
        List<ReqBaseData> tokReqs = new List<ReqBaseData>();
        List<ReqBaseData> itemReqs = new List<ReqBaseData>();
        /// <summary>
        /// Holds only the most recently created token item; earlier ones live on as children of
        /// Rect_LayoutToken.
        /// </summary>
        TokenForPvpBattleResult tokenForBattleResult;
        ItemForBattleResultScript itemForBattleResultScript;
        TextMeshProUGUI reBattleTime;
        private GameObject Image_Bg;
        private GameButton GameButton_FeedBack;
        /// <summary>
        /// Widgets are looked up before events are wired because the listener registration reads
        /// the button fields.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
        }

        /// <summary>
        /// Loads four sprite dictionaries before the window opens and adds the same four icon types
        /// to m_needUnload.
        /// </summary>
        public override void PreInit(Transform parent, object data, AlignType align = AlignType.Max, Action<IWindow> onOpen = null, Action<IWindow> onClose = null)
        {
            base.PreInit(parent, data, align, onOpen, onClose);

            ReplaceAssetManager.LoadSpriteDictionary(IconType.TeamIcon);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.TypeIcon);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.CommonAtlas);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.BattleReport);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.TeamIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.TypeIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.CommonAtlas);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.BattleReport);
        }

        protected override void OnData()
        {
            base.OnData();
            // Stores the Param and asks the rank service for fresh data each time the window
            // receives new data.
            param = (Param)Data;
            Singleton<RankNetManager>.Instance.RequestAllRankData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Rematch is greyed out with its image hidden and a red counter once no rematches
            // remain; onRematch checks the same count again.
            if (HotSingleton<RaidsModel>.Instance.rebattleAmount == 0)
            {
                GameButton_Rematch.SetButtonEnable(false);
                rematchImg.gameObject.SetActive(false);
                reBattleTime.color = UIColor.red3;
            }
            else
            {
                GameButton_Rematch.SetButtonEnable(true);
                rematchImg.gameObject.SetActive(true);
                reBattleTime.color = UIColor.blue1;
            }

            // The feedback button's parent container is toggled, so the whole feedback item hides
            // together.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            // Both calls take the same win flag and differ only by the self flag, so the highlight
            // behind the winner ends up in the same place after each call.
            SetPlayerInfo(playerObj,param.isWin,true);
            SetPlayerInfo(enemyPlayerObj,param.isWin,false);
            // Counter text is built from the remaining rematch count and the fixed value 2.
            reBattleTime.text = LanguageManager.Instance.GetLanguageText("raid_battle_report_desc_006",HotSingleton<RaidsModel>.Instance.rebattleAmount,2);
            
            // Analytics outcome code passed as the last argument below: 1 for a win, 2 for a loss.
            int win = 1;

            if (param.isWin)
            {
                win = 1;
                GameButton_Rematch.gameObject.SetActive(false);
                reBattleTime.gameObject.SetActive(false);
                // On a win the rematch button is hidden, so Next is centred at x = 0 while its y
                // position is kept.
                GameButton_Next.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, GameButton_Next.transform.GetComponent<RectTransform>().anchoredPosition.y);
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_004");
            }
            else
            {
                win = 2;
                GameButton_Rematch.gameObject.SetActive(true);
                reBattleTime.gameObject.SetActive(true);
                // On a loss Next moves to x = 248 to sit beside the visible rematch button.
                GameButton_Next.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(248, GameButton_Next.transform.GetComponent<RectTransform>().anchoredPosition.y);
                // Fleeing is a loss with its own title; OnClose resets this flag so later results
                // are not shown as fled.
                if (HotSingleton<BattleManager>.Instance.isFledBattle)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_005");

                }
                else
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_001");
                }
            }
            // Runs after the player panels are filled; rebuilds the drop list and starts the token
            // coroutine.
            initTokenList();

            //竞技场奖励统计
            Singleton<DataCollectionManager>.Instance.RaidDataCollection(70001,//竞技场统计
                PlayerModel.Instance.MedalNum - param.medalChange,//操作前积分
                PlayerModel.Instance.MedalNum,//操作后积分
                CommonUtil.CalculateMedalLv(PlayerModel.Instance.MedalNum - param.medalChange),//操作前等级                
                CommonUtil.CalculateMedalLv(PlayerModel.Instance.MedalNum),//操作后等级               
                HotSingleton<RaidsModel>.Instance.dMatchInfo.medal,//敌人积分
                HotSingleton<RaidsModel>.Instance.dMatchInfo.medal - param.medalChange,//敌人操作前积分
                CommonUtil.CalculateMedalLv(HotSingleton<RaidsModel>.Instance.dMatchInfo.medal),//敌人操作前等级
                CommonUtil.CalculateMedalLv(HotSingleton<RaidsModel>.Instance.dMatchInfo.medal - param.medalChange),//敌人操作后等级
                win);//是否胜利
            // Background image visibility follows the isLoading flag alone.
            if (param.isLoading)
            {
                Image_Bg.SetActive(true);
            }
            else
            {
                Image_Bg.SetActive(false);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Hides the empty label so it does not flash on the next open before initTok decides
            // it again.
            emptyText.gameObject.SetActive(false);
            HotSingleton<BattleManager>.Instance.isFledBattle = false;
            OnCloseClearRes();
        }

        void InitUIWidget()
        {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            GameButton_Next = FindChildComponent<GameButton>("gameButton_Next");
            GameButton_Rematch = FindChildComponent<GameButton>("gameButton_Rematch");
            // Image taken from the same object as the rematch button, so OnOpen can hide the
            // button graphic separately from disabling it.
            rematchImg = FindChildComponent<Image>("gameButton_Rematch");
            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/title");
            
            
            playerObj = FindChild("player");
            enemyPlayerObj = FindChild("other_player");

            Rect_LayoutToken = FindChild("floor/Rect_Token/Rect_LayoutToken");
            reBattleTime = FindChildComponent<TextMeshProUGUI>("reBattleTime");
            emptyText = FindChildComponent<TextMeshProUGUI>("floor/Rect_Token/empty");
            mMedalChangeText = FindChildComponent<TextMeshProUGUI>("medal_change");
            winAnimationBg = FindChild("raid_effect_winer_light");
            Image_Bg = FindChild("Image_Bg");
        }

        void InitUIWidgetEvent()
        {
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_Next.onEnableClick.AddListener(onNext);
            GameButton_Rematch.onEnableClick.AddListener(onRematch);
            // Registers a handler for PVP result updates that refills this window while it is
            // open.
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_PVP_RESULT", UpdateResultData);
        }

        /// <summary>
        /// Ignored when the window is inactive; otherwise replaces Data and param, requests rank
        /// data again and reruns the whole OnOpen fill.
        /// </summary>
        void UpdateResultData(object value)
        {
            if(!IsActive)
            {
                return;
            }
            Data = value;
            param = (Param)Data;
            Singleton<RankNetManager>.Instance.RequestAllRankData();
            OnOpen();
        }


        /// <summary>
        /// Fills one player panel; self picks the local player's models, otherwise the matched
        /// enemy from RaidsModel.
        /// </summary>
        void SetPlayerInfo(GameObject parent, bool win, bool self)
        {
            GameObject addMedalIcon = FindChild("gold",parent);
            GameObject addMedalNum = FindChild("winner", parent);
            GameObject medalIcon = FindChild("cup", parent);
            TextMeshProUGUI nameText = FindChildComponent<TextMeshProUGUI>("name", parent);
            TextMeshProUGUI allianceText = FindChildComponent<TextMeshProUGUI>("alliance", parent);
            TextMeshProUGUI medalNum = FindChildComponent<TextMeshProUGUI>("cup/cup_num", parent);
            AvatarItem avatarItemObj = FindChildComponent<AvatarItem>("AvatarItem", parent);
		
		    // Base visibility of the medal-gain icon and number; each branch below sets them again
		    // for its own side.
		    addMedalIcon.SetActive(win);
            addMedalNum.SetActive(win);
            if (win)
            {
                winAnimationBg.transform.localPosition = playerObj.transform.localPosition;
            }
            else
            {
                winAnimationBg.transform.localPosition = enemyPlayerObj.transform.localPosition;
            }
            if(self)
            {
                medalIcon.SetActive(true);
                SetPlayerFontSize(nameText,PlayerModel.Instance.Name);
                nameText.text = PlayerModel.Instance.Name;
                // Avatar is built from the local player's avatar model, image, medal level and
                // player level.
                avatarItemObj.SetItemData(new AvatarItem.Param{
					AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
					ImageId = PlayerModel.Instance.ImageId,
				    MedalLevel = PlayerModel.Instance.MedalLevel,PlayerLevel = PlayerModel.Instance.Level});
                if (Singleton<AllianceModel>.Instance.HasLeague)
                {
                    allianceText.gameObject.SetActive(true);
                    allianceText.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                    // With an alliance line shown, the name moves up 9 units so both lines fit;
                    // without one it is reset to the centre.
                    nameText.transform.localPosition = new Vector3(0,9,0);
                }
                else
                {
                    allianceText.gameObject.SetActive(false);
                    nameText.transform.localPosition = new Vector3(0, 0, 0);
                }

                if (win)
                {
                    // Width is 30 units per character, with one extra slot for the added text of
                    // the win format, e.g. medalChange 25 gives 3 slots and a width of 90.
                    int lengt = param.medalChange.ToString().Length + 1;
                    medalNum.rectTransform.sizeDelta = new Vector2(lengt * 30,medalNum.rectTransform.sizeDelta.y);
                    medalNum.text = LanguageManager.Instance.GetLanguageText("raid_battle_report_desc_002",param.medalChange);

                    addMedalNum.gameObject.SetActive(true);
                    addMedalIcon.gameObject.SetActive(true);
                }
                else
                {
                    // On a loss the raw number is shown, so a minus sign, if present, counts as a
                    // character: -12 gives a width of 90.
                    int lengt = param.medalChange.ToString().Length;
                    medalNum.rectTransform.sizeDelta = new Vector2(lengt * 30, medalNum.rectTransform.sizeDelta.y);
                    medalNum.text = param.medalChange.ToString();
                    addMedalNum.gameObject.SetActive(false);
                    addMedalIcon.gameObject.SetActive(false);
                }
                // Level before the fight is computed from the old medal total; if it differs from
                // the current level, a rank-change line names both ranks.
                int oldlevel = CommonUtil.CalculateMedalLv(PlayerModel.Instance.MedalNum - param.medalChange);
                if (oldlevel != PlayerModel.Instance.MedalLevel)
                {
                    mMedalChangeText.gameObject.SetActive(true);
                    mMedalChangeText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_006",
                        LanguageManager.Instance.GetLanguageText("raid_rank_name_00" + oldlevel.ToString()),
                        LanguageManager.Instance.GetLanguageText("raid_rank_name_00" + PlayerModel.Instance.MedalLevel.ToString()));
                }
                else
                {
                    mMedalChangeText.gameObject.SetActive(false);
                }
            }
            else
            {
                // The cup icon is shown only on the local player's panel.
                medalIcon.SetActive(false);

                SetPlayerFontSize(nameText,HotSingleton<RaidsModel>.Instance.dMatchInfo.Name);
                nameText.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.Name;
                avatarItemObj.SetItemData(new AvatarItem.Param{
					AvatarInfo = HotSingleton<RaidsModel>.Instance.dMatchInfo.avatarInfo,
					ImageId = HotSingleton<RaidsModel>.Instance.dMatchInfo.imageId,
				    MedalLevel = CommonUtil.CalculateMedalLv(HotSingleton<RaidsModel>.Instance.dMatchInfo.medal),
					PlayerLevel = HotSingleton<RaidsModel>.Instance.dMatchInfo.level});
                if (!string.IsNullOrEmpty(HotSingleton<RaidsModel>.Instance.dMatchInfo.leagueName))
                {
                    allianceText.gameObject.SetActive(true);
                    allianceText.text = HotSingleton<RaidsModel>.Instance.dMatchInfo.leagueName;
                    nameText.transform.localPosition = new Vector3(0, 9, 0);
                }
                else
                {
                    allianceText.gameObject.SetActive(false);
                    nameText.transform.localPosition = new Vector3(0, 0, 0);
                }
               
                // The enemy's gain markers are shown only when the local player lost.
                if (!win)
                {                    
                    addMedalNum.gameObject.SetActive(true);
                    addMedalIcon.gameObject.SetActive(true);
                }
                else
                {
                    addMedalNum.gameObject.SetActive(false);
                    addMedalIcon.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shrinks the font for long names: over 20 characters gives 30, 16 to 20 gives 40,
        /// otherwise 55; name must be non-null.
        /// </summary>
        void SetPlayerFontSize(TextMeshProUGUI text, string name)
        {
            if (name.Length > 20)
            {
                text.fontSize = 30;
            }
            else if (name.Length > 15)
            {
                text.fontSize = 40;
            }
            else
            {
                text.fontSize = 55;
            }
        }
        /// <summary>
        /// initToken must run first because the coroutine reads tokReqs.
        /// </summary>
        void initTokenList()
        {
            initToken();
            StartCoroutine(initTok());
        }
		
		void initToken()
		{
			// Cleared each time so a refresh through UpdateResultData does not duplicate entries.
			tokReqs.Clear();
			if (param.dDropInfo!=null)
			{
				// Two entries are added in a fixed order, food first with id 2, then iron with id
				// 3, both drawn from the token icon atlas.
				ReqBaseData tokTemp = new ReqBaseData(2, param.dDropInfo.food, IconType.TokenIcon);
                tokReqs.Add(tokTemp);
				tokTemp = new ReqBaseData(3, param.dDropInfo.iron, IconType.TokenIcon);
                tokReqs.Add(tokTemp);
			}
		}

        IEnumerator initTok()
        {
			// Removes tokens from any earlier fill before new ones are created.
			UnityUtil.DestoryAllChild(Rect_LayoutToken.transform);

			if (param.IsShowEffect)
			{
				//延迟加载排序
				WaitForSeconds delayTime = new WaitForSeconds(0.3f);

				for (int i = 0; i < tokReqs.Count; i++)
            	{
                	yield return delayTime;
                	tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
					tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, true);
					// Turning on the alpha tween gives each token its fade-in effect; the plain
					// branch turns it off explicitly.
					tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = true;
            	}
			}
			else
			{
				for (int i = 0; i < tokReqs.Count; i++)
				{
					tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
					tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, false);
					tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = false;
				}
			}

			// Checked only after every token is built, including after all delays, so the empty
			// label reflects the final child count.
			if (Rect_LayoutToken.transform.childCount==0)
			{
				emptyText.gameObject.SetActive(true);
			}
			else
			{
				emptyText.gameObject.SetActive(false);
			}
        }

        /// <summary>
        /// Back behaves exactly like pressing Next.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            onNext();
        }

        void OnClickFeedBack()
        {
            WindowManager.ShowWindow(HotWindowType.Window_BattleFeedBack);
        }
        
        /// <summary>
        /// Each battle type has its own route; after routing this window is hidden, and any other
        /// type leaves it open.
        /// </summary>
        void onNext()
        {
            if (param.pvpBattleType == PvpBattleType.Raids)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false,true);
                WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
                WindowManager.HideWindow(WindowID.WindowID_Pvp_BattleResult);
            }
            else if (param.pvpBattleType == PvpBattleType.PvpStage)
            {
                int chapterid = (int)param.pvpBattleParam;
                // The stage's level info gives the chapter and the level's index, which decide
                // whether this was the chapter's last level.
                var levelInfo = Singleton<WorldMapModel>.Instance.GetLevelInfo(chapterid);
                int chapterId = levelInfo.ChapterId;
                ChapterInfo chapterInfo = Singleton<WorldMapModel>.Instance.GetChapterInfo(chapterId);
                bool isLastLevel = chapterInfo.IsLastLevel(levelInfo.Index);
                // After a chapter's last level the world map points are refreshed and the map
                // screen opens; otherwise the view jumps back to the same chapter.
                if (isLastLevel)
                {
                    Singleton<WorldMapModel>.Instance.RefreshWorldMapPoint();
                    Singleton<JumpManager>.Instance.EnterMapScreen(false,0,false);
                }
                else
                {
                    Singleton<JumpManager>.Instance.JumpMapChapter(chapterId);
                }
                WindowManager.HideWindow(WindowID.WindowID_Pvp_BattleResult);
            }
            else if (param.pvpBattleType == PvpBattleType.BattleLog)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
                // Opens the window with the numeric id 1907 after returning to the home screen.
                WindowManager.ShowWindow(1907);
                WindowManager.HideWindow(WindowID.WindowID_Pvp_BattleResult);
            }
        }
        /// <summary>
        /// Rematch is refused when no rematches remain.
        /// </summary>
        void onRematch()
        {
            if (HotSingleton<RaidsModel>.Instance.rebattleAmount == 0)
                return;
            // The branch is chosen from RaidsModel's battle type, not from param; each listed type
            // returns to the home screen first, and other types skip that step.
            if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.Raids)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);

            }
            else if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.BattleLog)
            {
                Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
            }
            // The ready window is told it was opened from this result screen, and only then is
            // this window hidden.
            WindowManager.ShowWindow(WindowID.WindowID_Window_ReadyToBattle, new Window_RaidReadyToBattleScript.Param { OpenRaidReadyToBattleType = OpenRaidReadyToBattleType.FromPvpBattleResult });
            WindowManager.HideWindow(WindowID.WindowID_Pvp_BattleResult);
        }
    }
}
