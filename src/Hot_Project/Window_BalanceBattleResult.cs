/*
 * Shows the result screen after a balance raid battle: both players' panels, the score breakdown,
 * the defeat marks, the medal change and food and iron tokens taken from the drop info. The
 * window's data is a Param struct read in OnData. OnOpen builds every part from that Param plus
 * the RaidsBalanceModel singleton, which supplies the rematch count and the opponent's info. An
 * update notification can swap in a new Param while the window is open and run OnOpen again, so
 * each step of OnOpen sets its widgets outright instead of relying on what an earlier open left.
 * Next or back returns to the home screen, and rematch opens the ready-to-battle window.
 */
using DG.Tweening;
using Google.Protobuf;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
    public class Window_BalanceBattleResult : UIWindow {

        private GameButton GameButton_Next;
        private GameButton GameButton_Rematch;
        /// <summary>
        /// Fetched from the same GameObject as GameButton_Rematch, so toggling its object toggles
        /// the rematch button's object as well.
        /// </summary>
        private Image rematchImg;

        private GameObject playerObj;
        private GameObject enemyPlayerObj;

        private GameObject Rect_LayoutToken;


        private TextMeshProUGUI emptyText;
        private TextMeshProUGUI titleText;
        private TextMeshProUGUI mMedalChangeText;

        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_DifficultyScore;
        private TextMeshProUGUI Text_ScoreSum;

        private GameObject winAnimationBg;

        private GameObject Rect_DefeatsDetail;

        /// <summary>
        /// The four defeat marks, each the Image_X child of Image_bg0 to Image_bg3, filled once in
        /// InitUIWidget; SetPlayerInfo shows the first DefeatsNum of them.
        /// </summary>
        private List<GameObject> _listDefeats = new List<GameObject>();

        /// <summary>
        /// Unboxed copy of the window's Data, set in OnData and replaced by UpdateResultData; all
        /// display methods read from it rather than from Data.
        /// </summary>
        private Param param;

        /// <summary>
        /// Result passed in as the window data. isWin is seen from the local player's side, and
        /// SetPlayerInfo subtracts medalChange from PlayerModel's MedalNum to find the medal level
        /// before this battle.
        /// </summary>
        public struct Param {
            public int targetId;
            public bool isWin;
            public HotMsg.DDropInfo dDropInfo;
            public int battleType;
            public PvpBattleType pvpBattleType;
            public long pvpBattleParam;
            public int medalChange;
            public bool IsShowEffect;
            public bool isLoading;//是否正在加载主城
            public int ScoreNum;
            public int DifficultyScoreNum;
            /// <summary>
            /// How many of the marks in _listDefeats to show; values above the list size show all,
            /// zero or less shows none.
            /// </summary>
            public int DefeatsNum;
            public int EnemyScore;
            public int SelfScore;

        }

        private GameButton GameButton_FeedBack;
        /// <summary>
        /// Holds only the most recent token made by initTok, since each new token overwrites it.
        /// </summary>
        private TokenForPvpBattleResult tokenForBattleResult;
        private ItemForBattleResultScript itemForBattleResultScript;

        private TextMeshProUGUI reBattleTime;

        private GameObject Image_Bg;

        protected override void OnInit() {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
        }

        /// <summary>
        /// Loads four icon sprite dictionaries before the window opens and registers each in
        /// m_needUnload so they are unloaded along with the window's resources.
        /// </summary>
        public override void PreInit(Transform parent, object data, AlignType align = AlignType.Default, Action<IWindow> onOpen = null, Action<IWindow> onClose = null) {
            base.PreInit(parent, data, align, onOpen, onClose);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.WorldIcon);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.BattleIcon);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.LChallengeIcon);
            ReplaceAssetManager.LoadSpriteDictionary(IconType.CrusadeIcon);

            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.WorldIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.BattleIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.LChallengeIcon);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.CrusadeIcon);
        }

        protected override void OnData() {
            base.OnData();

            // Unboxing throws if Data is null (Param is a struct) or holds any other type, so the
            // window must always be opened with a Param.
            param = (Param)Data;

            Singleton<RankNetManager>.Instance.RequestAllRankData();
        }

        protected override void OnOpen() {
            base.OnOpen();
            // Runs on every open, including the repeat open done by UpdateResultData.
            HotSingleton<RaidsBalanceModel>.Instance.CSRaceBalanceRanking();

            // With no rematches left the button is disabled; onRematch checks the same count again
            // before acting.
            if (HotSingleton<RaidsBalanceModel>.Instance.rebattleAmount == 0) {
                GameButton_Rematch.SetButtonEnable(false);
                rematchImg.gameObject.SetActive(false);
            } else {
                GameButton_Rematch.SetButtonEnable(true);
                rematchImg.gameObject.SetActive(true);
            }

            // Both panels get the same win flag; the self flag picks whose data fills the panel
            // and whether the panel shows the win markers on a win or on a loss.
            SetPlayerInfo(playerObj, param.isWin, true);
            SetPlayerInfo(enemyPlayerObj, param.isWin, false);

            // A win hides the rematch button. It is shown again on each open, so a later
            // UpdateResultData with a loss brings it back.
            GameButton_Rematch.gameObject.SetActive(true);
            if (param.isWin) {
                GameButton_Rematch.gameObject.SetActive(false);
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_004");
            } else if (HotSingleton<BattleManager>.Instance.isFledBattle) {
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_005");
            } else {
                titleText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_001");
            }

            // Rebuilds the tokens from param.dDropInfo, replacing any from an earlier open.
            initTokenList();

            // Image_Bg is shown only when the Param says the home city is still loading.
            if (param.isLoading == true) {
                Image_Bg.SetActive(true);
            } else {
                Image_Bg.SetActive(false);
            }

            // The switch hides the whole FeedBackItem container, not just the button.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch) {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            } else {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
        }

        protected override void OnClose() {
            base.OnClose();
            emptyText.gameObject.SetActive(false);
            // Reset here so the fled title in OnOpen only applies to the battle that set it.
            HotSingleton<BattleManager>.Instance.isFledBattle = false;

            OnCloseClearRes();
        }

        private void InitUIWidget() {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            GameButton_Next = FindChildComponent<GameButton>("gameButton_Next");
            GameButton_Rematch = FindChildComponent<GameButton>("gameButton_Rematch");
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

            // These score texts sit under the player panel, so SetPlayerInfo writes them whichever
            // panel it is filling.
            Text_Score = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/ScoreNum");
            Text_DifficultyScore = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/DifficultyScoreNum");
            Text_ScoreSum = FindChildComponent<TextMeshProUGUI>("player/Image_ScoreInfo/ScoreSumNum");

            Rect_DefeatsDetail = FindChild("Rect_DefeatsInfo/Rect_DefeatsDetail");
            // The loop count fixes the number of defeat marks; SetPlayerInfo iterates over
            // _listDefeats.Count, so it follows whatever is found here.
            for (int i = 0; i < 4; i++) {
                _listDefeats.Add(FindChild(string.Format("Image_bg{0}/Image_X", i), Rect_DefeatsDetail));
            }
        }

        private void InitUIWidgetEvent() {
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_Next.onEnableClick.AddListener(onNext);
            GameButton_Rematch.onEnableClick.AddListener(onRematch);

            // The handler replaces the shown result while the window is open.
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_PVP_RESULT", UpdateResultData);
        }

        private void UpdateResultData(System.Object value) {
            // Results that arrive while the window is hidden are dropped, not queued.
            if (IsActive == false) {
                return;
            }

            // Data is updated along with param so the window's Data matches what is shown. OnOpen
            // is called directly without OnData, which is why the rank request is repeated here.
            Data = value;
            param = (Param)Data;
            Singleton<RankNetManager>.Instance.RequestAllRankData();
            OnOpen();
        }

        /// <summary>
        /// Fills one player panel. parent is the panel to fill, win is the local player's result
        /// and self chooses between the local player's models and the opponent info in
        /// RaidsBalanceModel.
        /// </summary>
        private void SetPlayerInfo(GameObject parent, bool win, bool self) {
            GameObject winObj = FindChild("gold", parent);
            // The child named "winner" is kept as loser; together with gold it forms the pair of
            // win markers toggled in the branches below.
            GameObject loser = FindChild("winner", parent);
            GameObject cup = FindChild("cup", parent);
            TextMeshProUGUI name = FindChildComponent<TextMeshProUGUI>("name", parent);
            TextMeshProUGUI union = FindChildComponent<TextMeshProUGUI>("alliance", parent);
            TextMeshProUGUI medalChange = FindChildComponent<TextMeshProUGUI>("cup/cup_num", parent);




            AvatarItem mInfo = FindChildComponent<AvatarItem>("AvatarItem", parent);

            // Written on both calls with the same values; for example ScoreNum 120 and
            // DifficultyScoreNum 30 show a total of 150.
            Text_Score.text = param.ScoreNum.ToString();
            Text_DifficultyScore.text = param.DifficultyScoreNum.ToString();
            Text_ScoreSum.text = (param.ScoreNum + param.DifficultyScoreNum).ToString();

            // The gold and winner states set here are set again in both branches below, so the
            // branch values are what finally shows.
            winObj.SetActive(win);
            // Shows the first DefeatsNum marks: DefeatsNum 2 shows marks 0 and 1 and hides 2 and
            // 3.
            for(int i=0; i<_listDefeats.Count; i++) {
                if (i < param.DefeatsNum) {
                    _listDefeats[i].SetActive(true);
                } else {
                    _listDefeats[i].SetActive(false);
                }
            }

            loser.SetActive(win);

            // The light goes behind the local panel on a win and the opponent's on a loss; both
            // calls pass the same win flag, so they place it the same way.
            if (win) {
                winAnimationBg.transform.localPosition = playerObj.transform.localPosition;
            } else {
                winAnimationBg.transform.localPosition = enemyPlayerObj.transform.localPosition;
            }

            if (self) {
                name.text = PlayerModel.Instance.Name;
                mInfo.SetItemData(new AvatarItem.Param {
                    AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                    ImageId = PlayerModel.Instance.ImageId,
                    MedalLevel = PlayerModel.Instance.MedalLevel,
                    PlayerLevel = PlayerModel.Instance.Level
                });

                if (Singleton<AllianceModel>.Instance.HasLeague) {
                    union.gameObject.SetActive(true);
                    union.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                } else {
                    union.gameObject.SetActive(false);
                }

                // Text width is 30 units per character of medalChange, plus one extra slot on a
                // win: a gain of 25 gives (2 + 1) * 30 = 90, and a loss of -15 gives "-15", length
                // 3, so 90.
                Vector2 v = default;
                int length;
                if (win) {
                    length = param.medalChange.ToString().Length + 1;
                    v.x = length * 30;
                    v.y = medalChange.rectTransform.sizeDelta.y;
                    medalChange.rectTransform.sizeDelta = v;
                    medalChange.text = LanguageManager.Instance.GetLanguageText("raid_battle_report_desc_002", param.medalChange);

                    loser.gameObject.SetActive(true);
                    winObj.gameObject.SetActive(true);
                } else {
                    length = param.medalChange.ToString().Length;
                    v.x = length * 30;
                    v.y = medalChange.rectTransform.sizeDelta.y;
                    medalChange.rectTransform.sizeDelta = v;
                    medalChange.text = param.medalChange.ToString();

                    loser.gameObject.SetActive(false);
                    winObj.gameObject.SetActive(false);
                }
                // Medal level at the count without this battle's change; for example MedalNum 1040
                // and medalChange 40 looks up the level for 1040 - 40 = 1000 and compares it with
                // the current MedalLevel.
                int medalLv = CommonUtil.CalculateMedalLv(PlayerModel.Instance.MedalNum - param.medalChange);
                if (medalLv != PlayerModel.Instance.MedalLevel) {
                    mMedalChangeText.gameObject.SetActive(true);
                    // Rank names are keyed as "raid_rank_name_00" plus the level, so level 3 reads
                    // "raid_rank_name_003"; the first argument is the level before the change and
                    // the second the current one.
                    mMedalChangeText.text = LanguageManager.Instance.GetLanguageText("battle_report_lose_tips_006", LanguageManager.Instance.GetLanguageText("raid_rank_name_00" + medalLv.ToString()), LanguageManager.Instance.GetLanguageText("raid_rank_name_00" + PlayerModel.Instance.MedalLevel));
                } else {
                    mMedalChangeText.gameObject.SetActive(false);
                }
            } else {
                // The cup and medal change are shown for the local player only.
                cup.SetActive(false);

                name.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.Name;
                mInfo.SetItemData(new AvatarItem.Param {
                    AvatarInfo = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.avatarInfo,
                    ImageId = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.imageId,
                    MedalLevel = CommonUtil.CalculateMedalLv(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.medal),
                    PlayerLevel = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.level
                });


                // With an alliance line shown, the name moves up 9 units to make room; without one
                // it is centered.
                if (!string.IsNullOrEmpty(HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.leagueName)) {
                    union.gameObject.SetActive(true);
                    union.text = HotSingleton<RaidsBalanceModel>.Instance.mSCRaceBalanceMatchResult.opponentInfo.leagueName;
                    name.transform.localPosition = new Vector3(0, 9, 0);
                } else {
                    union.gameObject.SetActive(false);

                    name.transform.localPosition = new Vector3(0, 0, 0);
                }

                // The opponent's markers are inverted: they show when the local player lost.
                if (!win) {
                    loser.gameObject.SetActive(true);
                    winObj.gameObject.SetActive(true);
                } else {
                    loser.gameObject.SetActive(false);
                    winObj.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Picks a size from name length: more than 20 characters gives 30, 16 to 20 gives 40, and
        /// 15 or fewer gives 55, so an 18-character name gets 40.
        /// </summary>
        private void SetPlayerFontSize(TextMeshProUGUI text, string name) {
            if (name.Length > 20) {
                text.fontSize = 30;
            } else if (name.Length > 15) {
                text.fontSize = 40;
            } else {
                text.fontSize = 55;
            }
        }

        /// <summary>
        /// The requests must be built first because the coroutine reads tokReqs.
        /// </summary>
        private void initTokenList() {
            initToken();

            StartCoroutine(initTok());
        }

        /// <summary>
        /// Reused across opens; initToken clears tokReqs before refilling it.
        /// </summary>
        List<ReqBaseData> tokReqs = new List<ReqBaseData>();
        List<ReqBaseData> itemReqs = new List<ReqBaseData>();

        private void initToken() {
            // Clearing keeps a second open or an update from stacking tokens from the earlier
            // result.
            tokReqs.Clear();
            // Without drop info no requests are added, and initTok then shows the empty text.
            if (param.dDropInfo != null) {
                int type = 17;
                // Two requests share the same icon type: id 2 carries the food amount and id 3 the
                // iron amount.
                ReqBaseData reqData = new ReqBaseData(2, param.dDropInfo.food, (IconType)type);
                tokReqs.Add(reqData);

                reqData = new ReqBaseData(3, param.dDropInfo.iron, (IconType)type);
                tokReqs.Add(reqData);
            }
        }

        private IEnumerator initTok() {
            // Old tokens are destroyed first so each open shows only the current result's tokens.
            UnityUtil.DestoryAllChild(Rect_LayoutToken.transform);

            if (param.IsShowEffect) {
                // One wait object is reused, and each token waits before it appears, so with two
                // requests they show at about 0.3 and 0.6 seconds, each fading in through its
                // UTweenAlpha.
                var wait = new WaitForSeconds(0.3f);
                for (int i = 0; i < tokReqs.Count; i++) {
                    yield return wait;
                    tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, true);
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = true;
                }
            } else {
                // Without the effect all tokens appear at once with their fade disabled.
                for (int i = 0; i < tokReqs.Count; i++) {
                    tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, false);
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = false;
                }
            }

            // Checked after all tokens are created, so the empty text shows only when no token was
            // made.
            if (Rect_LayoutToken.transform.childCount == 0) {
                emptyText.gameObject.SetActive(true);
            } else {
                emptyText.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Going back behaves exactly like the Next button.
        /// </summary>
        public override void OnBack() {
            base.OnBack();

            onNext();
        }

        private void OnClickFeedBack() {
            WindowManager.ShowWindow(HotWindowType.Window_BattleFeedBack);
        }

        private void onNext() {
            // Enters the home screen first, then opens the raids window over it and hides this
            // one.
            Singleton<JumpManager>.Instance.EnterHomeScreen(false,true);

            WindowManager.ShowWindow(WindowID.WindowID_Window_Raids);
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEBATTLERESULT);
        }

        private void onRematch() {
            // Guard for the case where the click still arrives with no rematches left.
            if (HotSingleton<RaidsBalanceModel>.Instance.rebattleAmount == 0) {
                return;
            }
            // The three listed battle types all enter the home screen in the same way; any other
            // type goes straight to the ready-to-battle window.
            switch (HotSingleton<RaidsModel>.Instance.pvpBattleType) {
                case PvpBattleType.PvpStage:
                    Singleton<JumpManager>.Instance.EnterHomeScreen(false,true);
                    break;
                case PvpBattleType.Raids:
                    Singleton<JumpManager>.Instance.EnterHomeScreen(false,true);
                    break;
                case PvpBattleType.BattleLog:
                    Singleton<JumpManager>.Instance.EnterHomeScreen(false,true);
                    break;
            }

            // Tells the ready-to-battle window it was opened from this result screen.
            WindowManager.ShowWindow(WindowID.WindowID_Window_ReadyToBattle,new Window_RaidReadyToBattleScript.Param {
                OpenRaidReadyToBattleType = OpenRaidReadyToBattleType.FromPvpBattleResult

            });
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEBATTLERESULT);
        }
    }
}
