/*
 * Result screen for a mine battle. It shows the player and the opponent side by side with winner
 * markings, a title for a win, a flight or a loss, and the drops earned, then routes onward when
 * the player leaves. The opener passes a Param through Data, read in OnData before OnOpen uses it.
 * The opponent's name, avatar and alliance come from MineBattleModel's current match info.
 * initToken splits drops into resource tokens and material items. A coroutine then adds one widget
 * per drop, spaced 0.3 seconds apart when IsShowEffect is set, and shows the empty label if the
 * container ends up with no children.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Hot_Project {
        public class Window_MineBattleResultScript : UIWindow
        {
            #region 脚本工具生成的代码
        private GameButton GameButton_Next;
        private GameObject playerObj;
        private GameObject enemyPlayerObj;
        /// <summary>
        /// Container for drop widgets; its child count decides whether the empty label shows.
        /// </summary>
        private GameObject Rect_LayoutToken;
        private TextMeshProUGUI emptyText;
        private TextMeshProUGUI titleText;
        /// <summary>
        /// Light effect placed over the winning side's panel.
        /// </summary>
        private GameObject winAnimationBg;
        private GameButton GameButton_FeedBack;
        protected override void OnInit()
        {
            base.OnInit();
            InitUIWidget();
            InitUIWidgetEvent();
        }
        #endregion
        public struct Param
        {
            public int targetId;
            public bool isWin;
            public HotMsg.DDropInfo dDropInfo;
            public int battleType;
            /// <summary>
            /// Together with isWin and canWatchVideo, decides which screen onNext goes to.
            /// </summary>
            public MineBattleType mineBattleType;
            public long mineBattleParam;
            public int medalChange;
            public bool IsShowEffect;
            public bool canWatchVideo; //是否可以看视频
        }

        /// <summary>
        /// Drops to display, cleared and rebuilt by initToken on each open: resource tokens in one
        /// list, material items in the other.
        /// </summary>
        private List<ReqBaseData> tokReqs = new List<ReqBaseData>();
        private List<ReqBaseData> itemReqs = new List<ReqBaseData>();

        private Param param;
        /// <summary>
        /// Hold only the most recently created widget; initTok overwrites them for every drop.
        /// </summary>
        private TokenForPvpBattleResult tokenForBattleResult;
        private ItemForMineBattleResultScript itemForBattleResultScript;

        protected override void OnData()
        {
            base.OnData();
            // Data must hold a boxed Param; the cast throws otherwise.
            param = (Param)Data;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            //是否显示反馈
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            // Called once per side with the same win value. The light placement inside depends
            // only on win, so both calls put it on the same panel.
            SetPlayerInfo(playerObj, param.isWin, true);
            SetPlayerInfo(enemyPlayerObj, param.isWin, false);
            if (param.isWin)
            {
                titleText.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_battle_result_win_title");
            }
            else
            {
                // A loss by fleeing gets its own title; OnClose clears the flag that marks it.
                if (HotSingleton<BattleManager>.Instance.isFledBattle)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_battle_result_run_title");
                }
                else
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_battle_result_lose_title");
                }
            }

            initTokenList();
        }

        protected override void OnClose()
        {
            base.OnClose();
            emptyText.gameObject.SetActive(false);
            // Cleared here so a later result screen doesn't show the fled title for an ordinary
            // loss.
            HotSingleton<BattleManager>.Instance.isFledBattle = false;
            // Drop widgets from this showing are removed so the container starts over on the next
            // open.
            UnityUtil.DestoryAllChild(Rect_LayoutToken.transform);
            base.OnCloseClearRes();
        }

        private void InitUIWidget()
        {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            GameButton_Next = FindChildComponent<GameButton>("gameButton_Next");
            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/title");
            playerObj = FindChild("player");
            enemyPlayerObj = FindChild("other_player");
            Rect_LayoutToken = FindChild("floor/Rect_Token/Rect_LayoutToken");
            emptyText = FindChildComponent<TextMeshProUGUI>("floor/Rect_Token/empty");
            winAnimationBg = FindChild("raid_effect_winer_light");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_Next.onEnableClick.AddListener(onNext);
        }

        /// <summary>
        /// Fills one side's panel. win is the local player's result, and self picks whose data is
        /// shown. The winner and gold marks go to the local side when win is true and to the
        /// opponent side when it is false.
        /// </summary>
        private void SetPlayerInfo(GameObject parent, bool win, bool self)
        {
            GameObject goldImg = FindChild("gold", parent);
            GameObject winner = FindChild("winner", parent);
            var playerName = FindChildComponent<TextMeshProUGUI>("name", parent);
            var allianceName = FindChildComponent<TextMeshProUGUI>("alliance", parent);
            AvatarItem avatar = FindChildComponent<AvatarItem>("AvatarItem", parent);
            // These first settings are overridden by the branches below; the opponent branch
            // inverts them.
            goldImg.SetActive(win);
            winner.SetActive(win);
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
                SetPlayerFontSize(playerName, PlayerModel.Instance.Name);
                playerName.text = PlayerModel.Instance.Name;
                AvatarItem.Param avatarParam = new AvatarItem.Param
                {
                    AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                    ImageId = PlayerModel.Instance.ImageId,
                    MedalLevel = PlayerModel.Instance.MedalLevel,
                    PlayerLevel = PlayerModel.Instance.Level
                };
                avatar.SetItemData(avatarParam);
                if (Singleton<AllianceModel>.Instance.HasLeague)
                {
                    allianceName.gameObject.SetActive(true);
                    allianceName.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
                    // When an alliance line is shown, the name is lifted 9 units to make room;
                    // without one it sits at the centre.
                    playerName.transform.localPosition = new Vector3(0, 9, 0);
                }
                else
                {
                    allianceName.gameObject.SetActive(false);
                    playerName.transform.localPosition = new Vector3(0, 0, 0);
                }
                if (win)
                {
                    winner.gameObject.SetActive(true);
                    goldImg.gameObject.SetActive(true);
                }
                else
                {
                    winner.gameObject.SetActive(false);
                    goldImg.gameObject.SetActive(false);
                }
            }
            else
            {
                SetPlayerFontSize(playerName, Singleton<MineBattleModel>.Instance.mMineMatchInfo.name);
                playerName.text = Singleton<MineBattleModel>.Instance.mMineMatchInfo.name;
                AvatarItem.Param avatarParam = new AvatarItem.Param
                {
                    AvatarInfo = Singleton<MineBattleModel>.Instance.mMineMatchInfo.avatarInfo,
                    ImageId = Singleton<MineBattleModel>.Instance.mMineMatchInfo.imageId,
                    MedalLevel = CommonUtil.CalculateMedalLv(Singleton<MineBattleModel>.Instance.mMineMatchInfo.medal),
                    PlayerLevel = Singleton<MineBattleModel>.Instance.mMineMatchInfo.level
                };
                avatar.SetItemData(avatarParam);
                if (!string.IsNullOrEmpty(Singleton<MineBattleModel>.Instance.mMineMatchInfo.leagueName))
                {
                    allianceName.gameObject.SetActive(true);
                    allianceName.text = Singleton<MineBattleModel>.Instance.mMineMatchInfo.leagueName;
                    playerName.transform.localPosition = new Vector3(0, 9, 0);
                }
                else
                {
                    allianceName.gameObject.SetActive(false);
                    playerName.transform.localPosition = new Vector3(0, 0, 0);
                }

                if (!win)
                {
                    winner.gameObject.SetActive(true);
                    goldImg.gameObject.SetActive(true);
                }
                else
                {
                    winner.gameObject.SetActive(false);
                    goldImg.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Longer names get smaller text: over 20 characters gives 30, 16 to 20 gives 40, and
        /// anything else 55. An 18-character name gets 40.
        /// </summary>
        private void SetPlayerFontSize(TextMeshProUGUI text, string name)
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

        private void initTokenList()
        {
            // The lists must be filled before the coroutine starts reading them, because the
            // coroutine runs across later frames.
            initToken();
            StartCoroutine(initTok());
        }

        private void initToken()
        {
            tokReqs.Clear();
            itemReqs.Clear();

            // Without drop info both lists stay empty, so only the empty label appears.
            if (param.dDropInfo != null)
            {
                // Each resource amount above zero becomes one token entry, in the fixed order
                // food, iron, diamond, ore, recruits, exp.
                if (param.dDropInfo.food > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.FOOD, param.dDropInfo.food, IconType.TokenIcon);
                    tokReqs.Add(req);
                }
                if (param.dDropInfo.iron > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.IRON, param.dDropInfo.iron, IconType.TokenIcon);
                    tokReqs.Add(req);
                }

                if (param.dDropInfo.diamond > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.DIAMOND, param.dDropInfo.diamond, IconType.TokenIcon);
                    tokReqs.Add(req);
                }

                if (param.dDropInfo.mine > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.ORE, param.dDropInfo.mine, IconType.TokenIcon);
                    tokReqs.Add(req);
                }
                if (param.dDropInfo.farmer > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.RECRUIT, param.dDropInfo.farmer, IconType.TokenIcon);
                    tokReqs.Add(req);
                }

                if (param.dDropInfo.exp > 0)
                {
                    ReqBaseData req = new ReqBaseData((int)ResourceType.EXP, param.dDropInfo.exp, IconType.TokenIcon);
                    tokReqs.Add(req);
                }
                // Only bonus entries of material type are listed; other types are skipped.
                for (int i = 0; i < param.dDropInfo.bonus.Count; i++)
                {
                    var item = param.dDropInfo.bonus[i];
                    if ((ItemType)item.type == ItemType.ItemTypeMaterial)
                    {
                        ReqBaseData req = new ReqBaseData(item.amountType, item.amount, IconType.ItemIcon);
                        itemReqs.Add(req);
                    }
            }
        }
    }

    private IEnumerator initTok()
        {
            // With effects on, every widget waits 0.3 seconds, tokens first and then items, so 2
            // tokens and 3 items finish after about 1.5 seconds.
            if (param.IsShowEffect)
            {
                // One wait object is reused for every step.
                var wait = new WaitForSeconds(0.3f);
                for (int i = 0; i < tokReqs.Count; ++i)
                {
                    yield return wait;
                    tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, true);
                    // Turns the fade-in on for the token just added.
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = true;
                }
                for (int i = 0; i < itemReqs.Count; ++i)
                {
                    yield return wait;
                    int type = 0;
                    // The item's star from config picks the drop sound; an id with no config keeps
                    // star 0.
                    ConfItem data = ConfItem.Get(itemReqs[i].ListID);
                    if (data != null)
                        type = data.star;

                    CommonUtil.GetDropAniTime(type);
                    itemForBattleResultScript = ItemForMineBattleResultScript.GetItemForBattleResult(Rect_LayoutToken);
                    itemForBattleResultScript.InitUI(itemReqs[i], true);
                    itemForBattleResultScript.StartAnimation();
                    SoundManager.Instance.PlaySound(CommonUtil.GetItemStarSound(type));
                    itemForBattleResultScript.gameObject.SetActive(true);
                // Layout is rebuilt after each item so the container arranges the new widget at
                // once.
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_LayoutToken.GetComponent<RectTransform>());
                }
            }
            else
            {
                // Without effects, every widget is added in the same frame with the token fade
                // switched off; items are still animated and still play their sound.
                for (int i = 0; i < tokReqs.Count; ++i)
                {
                    tokenForBattleResult = TokenForPvpBattleResult.GetTokenItem(Rect_LayoutToken);
                    tokenForBattleResult.InitUI(tokReqs[i].IconName, tokReqs[i].NeedNum, false);
                    tokenForBattleResult.gameObject.GetComponent<UTweenAlpha>().enabled = false;
                }
                for (int i = 0; i < itemReqs.Count; ++i)
                {
                    int type = 0;
                    ConfItem data = ConfItem.Get(itemReqs[i].ListID);
                    if (data != null)
                        type = data.star;

                    CommonUtil.GetDropAniTime(type);
                    itemForBattleResultScript = ItemForMineBattleResultScript.GetItemForBattleResult(Rect_LayoutToken);
                    itemForBattleResultScript.InitUI(itemReqs[i], true);
                    itemForBattleResultScript.StartAnimation();
                    SoundManager.Instance.PlaySound(CommonUtil.GetItemStarSound(type));
                    itemForBattleResultScript.gameObject.SetActive(true);
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_LayoutToken.GetComponent<RectTransform>());
                }
            }
            
            //数量为0,显示空物品栏
            if (Rect_LayoutToken.transform.childCount == 0)
            {
                emptyText.gameObject.SetActive(true);
            }
            else
            {
                emptyText.gameObject.SetActive(false);
            }
        }

    public override void OnBack()
    {
            base.OnBack();
            // Leaving with Back takes the same route as the Next button.
            onNext();
    }

    private void OnClickFeedBack()
    {
        WindowManager.ShowWindow(WindowID.Window_Feedback_BattleStatisticsItemUI);
    }

    private void onNext()
    {
            // The mine list for the current page is requested before any route is chosen, on every
            // path.
            Singleton<MineBattleModel>.Instance.RequestMineInfo(Singleton<MineBattleModel>.Instance.mineListCurPage);
            // While the mine war switch is on, the player goes straight to the home screen.
            if (Singleton<MineBattleModel>.Instance.IsMineWarSwitch) {

                Singleton<JumpManager>.Instance.EnterHomeScreen();
                return;
            }
            // A lost finder battle shows the watch-video window when video is allowed and the ad
            // test flag is set; all other cases return to the mine battle screen.
            if (!param.isWin && param.canWatchVideo && param.mineBattleType == MineBattleType.finder && Singleton<ApplicationModel>.Instance.isAdAbTestSeeAd)
            {
            WindowManager.ShowWindow(WindowID.Window_MineWatchVideoIsFailScript, null, null);
            }
            else
            {
                // Quest attacks pass 1 whatever the outcome; other battle types pass 1 for a win
                // and 2 for a loss.
                if (param.mineBattleType == MineBattleType.attackQuest)//任务战斗竞技场返回
                {
                    Singleton<JumpManager>.Instance.EnterQuestMineBattleScreen(false, true, 1);
                    return;
                }
            if (param.isWin)
            {
                Singleton<JumpManager>.Instance.EnterQuestMineBattleScreen(false, true, 1);
            }
            else
            {
                Singleton<JumpManager>.Instance.EnterQuestMineBattleScreen(false, true, 2);
            }
            }
        }
}
}
