/*
 * Shows the result of a tournament PVP battle: both players' panels, the score panel, the loss
 * markers, the food and iron drop tokens, and buttons to go home, rematch or send feedback. OnData
 * stores the Param passed as Data and requests rank data. OnOpen then combines that Param with
 * RaidsModel and PlayerModel state to set the buttons, the title, both player panels and the token
 * list. An "ApplicationCMD_UPDATE_PVP_RESULT" notification that arrives while the window is active
 * replaces the Param and reruns the OnOpen steps. OnInit has to run first, because every widget
 * reference used later is looked up there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_TournamentBattleResult : UIWindow
    {
        /// <summary>
        /// 战斗输入结果参数
        /// </summary>
        public struct Param
        {
            public int targetId;
            public bool isWin;
            /// <summary>
            /// Source of the reward tokens. When null, no tokens are built and the empty text is
            /// shown.
            /// </summary>
            public HotMsg.DDropInfo dDropInfo;
            public int battleType;
            public PvpBattleType pvpBattleType;
            public Int64 pvpBattleParam;

            /// <summary>
            /// 积分改变
            /// </summary>
            public int medalChange;

            /// <summary>
            /// True reveals each token after a 0.3 s wait with its alpha tween enabled; false
            /// builds them all at once with the tween off.
            /// </summary>
            public bool IsShowEffect;
            /// <summary>
            /// Only toggles Image_Bg in OnOpen.
            /// </summary>
            public bool isLoading;

            /// <summary>
            /// Shown next to DifficultyScoreNum and added to it for the total; for example 120 and
            /// 30 show a total of 150.
            /// </summary>
            public int ScoreNum;
            public int DifficultyScoreNum;

            /// <summary>
            /// Number of loss markers lit. Only four markers exist, so any value of 4 or more
            /// lights all of them, and 0 or less lights none.
            /// </summary>
            public int DefeatsNum;

            /// <summary>
            /// 新锦标赛，敌人获得积分
            /// </summary>
            public int EnemyScore;

            /// <summary>
            /// 新锦标赛，自己获得积分
            /// </summary>
            public int SelfScore;
        }

        GameButton GameButton_Next;
        GameButton GameButton_Rematch;
        /// <summary>
        /// Image on the same object as the rematch button, shown only while rematches remain.
        /// </summary>
        Image rematchImg;

        GameObject playerObj;
        GameObject enemyPlayerObj;
        GameObject Rect_LayoutToken;
        TextMeshProUGUI emptyText;
        /// <summary>
        /// Rebuilt by initToken on every open, always food first and then iron.
        /// </summary>
        List<ReqBaseData> tokReqs = new List<ReqBaseData>();
        List<ReqBaseData> itemReqs = new List<ReqBaseData>();
        TextMeshProUGUI titleText;
        TextMeshProUGUI mMedalChangeText;

        /// <summary>
        /// 分数 元素值
        /// </summary>
        TextMeshProUGUI Text_Score;

        /// <summary>
        /// 难度分
        /// </summary>
        TextMeshProUGUI Text_DifficultyScore;

        /// <summary>
        /// 分数总 =元素值+难度分
        /// </summary>
        TextMeshProUGUI Text_ScoreSum;


        /// <summary>
        /// 新锦标赛，敌人获得积分文本  目前无颜色区分
        /// </summary>
        TextMeshProUGUI Text_NewTournamentEnemyScore;

        /// <summary>
        /// 新锦标赛，自己获得积分文本
        /// </summary>
        TextMeshProUGUI Text_NewTournamentSelfScore;

        /// <summary>
        /// Moved onto whichever player panel won.
        /// </summary>
        GameObject winAnimationBg;


        /// <summary>
        /// Exactly four markers, filled in InitUIWidget from Image_bg0 to Image_bg3. Index i is lit
        /// for the (i+1)-th loss.
        /// </summary>
        List<GameObject> _listDefeats = new List<GameObject>();
        GameObject Rect_DefeatsDetail;


        /// <summary>
        /// Copy of the Param that every display step reads. It is replaced by OnData and by
        /// UpdateResultData.
        /// </summary>
        Param param;

        GameButton GameButton_FeedBack;


        /// <summary>
        /// Holds only the most recently created token.
        /// </summary>
        TokenForPvpBattleResult tokenForBattleResult;
        ItemForBattleResultScript itemForBattleResultScript;
        private TextMeshProUGUI reBattleTime;
        private GameObject Image_Bg;

        /// <summary>
        /// Widgets must be found before the listeners are attached to the buttons found here.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
        }

        /// <summary>
        /// Loads four sprite dictionaries before the window opens and adds each of those icon types
        /// to m_needUnload. OnClose then calls OnCloseClearRes.
        /// </summary>
        public override void PreInit(Transform parent, object data,
            AlignType align = AlignType.Left, Action<IWindow> onOpen = null,
            Action<IWindow> onClose = null)
        {
            base.PreInit(parent, data, align, onOpen, onClose);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.Fortress);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.FortressAvatar);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.PlayerAvatar);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.LeagueEmblem);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Fortress);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.FortressAvatar);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.PlayerAvatar);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.LeagueEmblem);
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxing to the struct throws InvalidCastException if Data is not a Param.
            param = (Param)this.Data;
            Singleton<RankNetManager>.Instance.RequestAllRankData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Toggles the parent FeedBackItem, so the whole feedback item hides, not just the
            // button.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            HotSingleton<RaidsModel>.Instance.CSRaidContestRanking();
            // No rematches left disables the button and hides its image. onRematch checks the same
            // count again.
            if (HotSingleton<RaidsModel>.Instance.rebattleAmount == 0)
            {
                GameButton_Rematch.SetButtonEnable(false);
                rematchImg.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Rematch.SetButtonEnable(true);
                rematchImg.gameObject.SetActive(true);
            }
            // The self call runs first. Both calls rewrite the shared score panel, loss markers
            // and win glow, and those depend only on param and win, so the second call writes the
            // same values.
            SetPlayerInfo(playerObj, param.isWin, true);
            SetPlayerInfo(enemyPlayerObj, param.isWin, false);
            // A win hides the rematch button; rematchImg sits on the button itself, so the count
            // check above shows it again on a later open with rematches left.
            if (param.isWin)
            {
                GameButton_Rematch.gameObject.SetActive(false);
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_004");
            }
            else if (HotSingleton<BattleManager>.Instance.isFledBattle)
            {
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_005");
            }
            else
            {
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_001");
            }

            // Needs param to be set already, because the tokens come from param.dDropInfo.
            initTokenList();
            if (param.isLoading)
            {
                Image_Bg.SetActive(true);
            }
            else
            {
                Image_Bg.SetActive(false);
            }
        }
        /// <summary>
        /// Hides the empty text and clears the flee flag before the resources are cleared.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
           
            emptyText.gameObject.SetActive(false);
            HotSingleton<BattleManager>.Instance.isFledBattle = false;
            base.OnCloseClearRes();
        }
        void InitUIWidget()
        {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            GameButton_Next = FindChildComponent<GameButton>("gameButton_Next");
            GameButton_Rematch = FindChildComponent<GameButton>("gameButton_Rematch");
            // Same object as the rematch button, read as an Image.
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

            //积分面板数据
            Text_Score = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/ScoreNum");
            Text_DifficultyScore = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/DifficultyScoreNum");
            Text_ScoreSum = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/ScoreSumNum");
            //新锦标赛获得积分
            Text_NewTournamentEnemyScore=FindChildComponent<TextMeshProUGUI>("other_player/Text_Score");
            Text_NewTournamentSelfScore = FindChildComponent<TextMeshProUGUI>("player/Text_Score");
            // Both new-tournament scores start hidden. SetPlayerInfo shows them only in contest
            // model C.
            Text_NewTournamentEnemyScore.gameObject.SetActive(false);
            Text_NewTournamentSelfScore.gameObject.SetActive(false);


            //战损面板
            Rect_DefeatsDetail = FindChild("Rect_DefeatsInfo/Rect_DefeatsDetail");
            for (int i = 0; i < 4; i++)
            {
                _listDefeats.Add(FindChild($"Image_bg{i}/Image_X", Rect_DefeatsDetail));
            }
        }
        void InitUIWidgetEvent()
        {
            GameButton_Next.onEnableClick.AddListener(onNext);
            GameButton_Rematch.onEnableClick.AddListener(onRematch);
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            // Registered once at init. UpdateResultData ignores it while the window is inactive.
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_PVP_RESULT", UpdateResultData);
        }

        /// <summary>
        /// Repeats the OnData and OnOpen steps for a new result. The value must be a boxed Param,
        /// or the cast throws.
        /// </summary>
        private void UpdateResultData(object value)
        {
            if (!this.IsActive)
            {
                return;
            }
            this.Data = value;
            param = (Param) this.Data;
            Singleton<RankNetManager>.Instance.RequestAllRankData();
            OnOpen();
        }
        

        /// <summary>
        /// Fills one player panel. win is whether the local player won, and self picks the local
        /// panel or the opponent panel. Per-panel widgets are looked up under parent, while the
        /// score texts, loss markers and glow are shared fields rewritten on each call.
        /// </summary>
        void SetPlayerInfo(GameObject parent, bool win, bool self)
        {
            var goldObj = FindChild("gold", parent);
            var winnerObj = FindChild("winner", parent);
            var cupObj = FindChild("cup", parent);

            var name = FindChildComponent<TextMeshProUGUI>("name", parent);
            TextMeshProUGUI allianceName = FindChildComponent<TextMeshProUGUI>("alliance", parent);
            TextMeshProUGUI cupNum = FindChildComponent<TextMeshProUGUI>("cup/cup_num", parent);
            AvatarItem iconAvatar = FindChildComponent<AvatarItem>("AvatarItem", parent);
            //游戏内积分面板
            Text_Score.text = param.ScoreNum.ToString();
            Text_DifficultyScore.text = param.DifficultyScoreNum.ToString();
            Text_ScoreSum.text = (param.ScoreNum + param.DifficultyScoreNum).ToString();

            // Provisional: both branches below set gold and winner again, so the opponent panel
            // ends up showing them when the local player lost.
            goldObj.SetActive(win);


            // The null check lets the model test run before any contest init data exists. Only
            // model C shows both players' scores.
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit!=null &&
                HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model==(int)RaidsContestModel.C)
            {
                Text_NewTournamentEnemyScore.gameObject.SetActive(true);
                Text_NewTournamentSelfScore.gameObject.SetActive(true);
                Text_NewTournamentEnemyScore.text = $"{param.EnemyScore}";
                Text_NewTournamentSelfScore.text = $"{param.SelfScore}";

               
             
            }
            else
            {
                Text_NewTournamentEnemyScore.gameObject.SetActive(false);
                Text_NewTournamentSelfScore.gameObject.SetActive(false);
            }



            //战损面板
            for (int i = 0; i < _listDefeats.Count; i++)
            {
                // For example, DefeatsNum 2 lights markers 0 and 1 and hides 2 and 3.
                if (i < param.DefeatsNum)
                {
                    _listDefeats[i].SetActive(true);
                }
                else
                {
                    _listDefeats[i].SetActive(false);
                }
            }


            winnerObj.SetActive(win);
            // On a win the glow sits on the local panel, otherwise on the opponent panel.
            if (win)
            {
                winAnimationBg.transform.localPosition = playerObj.transform.localPosition;
            }
            else
            {
                winAnimationBg.transform.localPosition = enemyPlayerObj.transform.localPosition;
            }

            if (self)
            {
                name.text = PlayerModel.Instance.Name;
                iconAvatar.SetItemData(new AvatarItem.Param()
                {
                    AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                    ImageId = PlayerModel.Instance.ImageId,
                    MedalLevel = PlayerModel.Instance.MedalLevel,
                    PlayerLevel = PlayerModel.Instance.Level
                });
                if (Singleton<AllianceModel>.Instance.HasLeague)
                {
                    allianceName.gameObject.SetActive(true);
                    allianceName.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                }
                else
                {
                    allianceName.gameObject.SetActive(false);
                }

                // The cup text width is 30 units per character. On a win one extra slot is added:
                // a change of 25 gives (2 + 1) × 30 = 90.
                if (win)
                {
                    int digitCount = param.medalChange.ToString().Length + 1;
                    cupNum.rectTransform.sizeDelta = new Vector2(digitCount * 30, cupNum.rectTransform.sizeDelta.y);
                    cupNum.text = LanguageManager.Instance.GetLanguageText("raid_battle_report_desc_002", param.medalChange);
                    winnerObj.gameObject.SetActive(true);
                    goldObj.gameObject.SetActive(true);
                }
                else
                {
                    // On a loss the width uses the raw string, minus sign included: -12 gives 3 ×
                    // 30 = 90.
                    int digitCount = param.medalChange.ToString().Length;
                    cupNum.rectTransform.sizeDelta = new Vector2(digitCount * 30, cupNum.rectTransform.sizeDelta.y);
                    cupNum.text = param.medalChange.ToString();
                    winnerObj.gameObject.SetActive(false);
                    goldObj.gameObject.SetActive(false);
                }

                // Takes the level from before the battle by removing this battle's change from the
                // current medals. If that level differs from the current MedalLevel, both rank
                // names are shown. Each rank key is built by appending the level to
                // "raid_rank_name_00".
                int medalLevel = CommonUtil.CalculateMedalLv(PlayerModel.Instance.MedalNum - param.medalChange);
                if (medalLevel != PlayerModel.Instance.MedalLevel)
                {
                    mMedalChangeText.gameObject.SetActive(true);
                    mMedalChangeText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_006",
                        LanguageManager.Instance.GetLanguageText("raid_rank_name_00" + medalLevel),
                        LanguageManager.Instance.GetLanguageText("raid_rank_name_00" +
                                                                 PlayerModel.Instance.MedalLevel));
                }
                else
                {
                    mMedalChangeText.gameObject.SetActive(false);
                }
            }
            else
            {
                // Only the local panel shows the medal cup.
                cupObj.SetActive(false);
                // All opponent data comes from the last contest match result in RaidsModel.
                name.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.Name;
                iconAvatar.SetItemData(new AvatarItem.Param()
                {
                    AvatarInfo = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.avatarInfo,
                    ImageId = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.imageId,
                    MedalLevel = CommonUtil.CalculateMedalLv(HotSingleton<RaidsModel>.Instance
                        .mSCRaidContestMatchResult.opponentInfo.medal),
                    PlayerLevel = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo.level
                });
                // With an alliance name the player name moves up 9 units to make room, otherwise
                // it is centred at 0.
                if (!string.IsNullOrEmpty(HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo
                    .leagueName))
                {
                    allianceName.gameObject.SetActive(true);
                    allianceName.text = HotSingleton<RaidsModel>.Instance.mSCRaidContestMatchResult.opponentInfo
                        .leagueName;

                    name.transform.localPosition = new Vector3(0, 9, 0);
                }
                else
                {
                    allianceName.gameObject.SetActive(false);
                    name.transform.localPosition = new Vector3(0, 0, 0);
                }


                // The opponent panel shows winner and gold only when the local player lost.
                if (!win)
                {
                    winnerObj.gameObject.SetActive(true);
                    goldObj.gameObject.SetActive(true);
                }
                else
                {
                    winnerObj.gameObject.SetActive(false);
                    goldObj.gameObject.SetActive(false);
                }
            }
        }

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


        #region 初始化协荣耀令

        /// <summary>
        /// The request list is filled synchronously before the coroutine builds the token UI from
        /// it.
        /// </summary>
        void initTokenList()
        {
            initToken();


            StartCoroutine(initTok());
        }

        /// <summary>
        /// Always adds both food and iron when drop info exists, even when an amount is zero.
        /// </summary>
        void initToken()
        {
            tokReqs.Clear();

            if (param.dDropInfo != null)
            {
                var food = new ReqBaseData(2, param.dDropInfo.food, IconType.ITEM);
                tokReqs.Add(food);
                var iron = new ReqBaseData(3, param.dDropInfo.iron, IconType.ITEM);
                tokReqs.Add(iron);
            }
        }

        /// <summary>
        /// Old tokens are destroyed first so that a rerun from UpdateResultData does not stack
        /// them.
        /// </summary>
        IEnumerator initTok()
        {
            UnityUtil.DestoryAllChild(Rect_LayoutToken.transform);

            if (param.IsShowEffect)
            {
                // One wait object is reused, and the first token also waits. Two tokens finish
                // after 0.6 s.
                var delayWaitForSeconds = new WaitForSeconds(0.3f);
                for (int i = 0; i < tokReqs.Count; i++)
                {
                    yield return delayWaitForSeconds;
                    tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, true);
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

            // Runs only after all tokens are built, so the empty text reflects the final child
            // count.
            if (Rect_LayoutToken.transform.childCount == 0)
            {
                emptyText.gameObject.SetActive(true);
            }
            else
            {
                emptyText.gameObject.SetActive(false);
            }
        }

        #endregion

        /// <summary>
        /// The back action behaves exactly like the Next button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            onNext();
        }

        /// <summary>
        /// Returns to the home screen, opens the Raids window, then hides this result window.
        /// </summary>
        void onNext()
        {
            Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
            WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT);
        }

        /// <summary>
        /// Repeats the button's rematch-count check, so a click with no rematches left does
        /// nothing.
        /// </summary>
        void onRematch()
        {
            if (HotSingleton<RaidsModel>.Instance.rebattleAmount == 0)
            {
                return;
            }

            // PvpStage, Raids and BattleLog enter the home screen first. Any other type goes
            // straight to the ready window.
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

            // Marks the ready window as opened from a PVP result, then hides this window.
            WindowManager.ShowWindow(WindowID.WindowID_Window_ReadyToBattle, new Window_RaidReadyToBattleScript.Param()
            {
                OpenRaidReadyToBattleType = OpenRaidReadyToBattleType.FromPvpBattleResult
            });
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTBATTLERESULT);
        }

        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(HotWindowType.Window_BattleFeedBack);
        }
    }
}
