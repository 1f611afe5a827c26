/*
 * A Unity window that shows championship standings in three tabs (room ranking, global ranking and
 * global rank rewards), together with a score-progress reward box, an activity countdown and a
 * hero display. OnInit finds child components, fills the lists from the shared ChampionshipModel
 * singleton, then attaches button, toggle, timer and model-change listeners. OnData recomputes the
 * remaining time and throttles a ranking request. OnOpen subscribes to two notifications and sets
 * up the hero, rank slider and box view. Tab toggles swap which list view is active and point
 * roomDataList at the model's room or global list, which the item callback reads by index.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ChampionRank : UIWindow
    {
        private TextMeshProUGUI Text_Title;
        private GameButton GameButton_Close;
        private GameButton GameButton_Help;
        private GameButton GameButton_OK;

        private LoopListView2 RankListView;
        private LoopListView2 RewardListView;
        private TextMeshProUGUI Text_ActTime;

        private ChampionShipData ChampionShipData;
        /// <summary>
        /// Backing list for the rank list view. It is reassigned by reference to the model's room
        /// or global list rather than filled, so OnGetItemByIndex always indexes whichever list the
        /// current tab selected.
        /// </summary>
        private List<ChampionRoomData> roomDataList = new List<ChampionRoomData>();
        /// <summary>
        /// Reward rows, taken from the model's global reward list in InitUIData and read by
        /// OnGetRewardItemByIndex.
        /// </summary>
        private List<ConfChampionshipRank> globalRewardDataList = new List<ConfChampionshipRank>();

        private ChampionRankSlider RankSlider;

        private LoopListView2 LoopScrollView;
        private GameButton arrowBtn;
        private RectTransform Tran_Content;
        private RectTransform Tran_RewardContent;
        /// <summary>
        /// Rank item bound to the arrow button that shows the local player's own row. SetSelfRank
        /// fills it.
        /// </summary>
        private ChampionRankItem ChampionRank_Arrow;
        /// <summary>
        /// Seconds parsed from the CHAMPIONSHIP_END_TIME constant in InitUI. It stays 0 when that
        /// constant is absent, in which case only an error is logged.
        /// </summary>
        private int stayTime;
        /// <summary>
        /// Selected tab. It starts as the room ranking and is reset to it in OnDispose.
        /// </summary>
        private ChampionRankType curChampionRankType = ChampionRankType.ROOMRANK;
        public HeroDisplayHandlePool heroDisplayHandlePool;

        private GameButton GameButton_RankTipClose;
        private ChampionRankRewardTip championRankRewardTip;

        // championTask

        private GameObject Rect_ChampionShip;
        /// <summary>
        /// Wrapper built over the ChampionTaskTip child in InitUI. Its first SetData is deferred
        /// three frames in OnOpen, and OnClickHelp2 refreshes it.
        /// </summary>
        private ChampionTaskTip championTaskTip;

        //宝箱领取
        private GameObject Rect_ChampionShipRewardBox;
               public  Slider Slider_ChampionShipBox;
               public  GameObject box_effect_reward_light;
               public  Image ChampionShipBoxIconImage;
               public  Animation ChampionShipBoxIconAnimation;
               public  GameButton ChampionShipBoxClick;
               public  TextMeshProUGUI Text_ChampionShipBoxProgressNums;
               public  TextMeshProUGUI Text_ChampionShipBoxDesc;
        private TextMeshProUGUI Text_ChampionShipBoxNum;
        /// <summary>
        /// Boxes the current score can claim, set by RefreshRewardBox and decremented locally in
        /// OnGetBox each time a claim is sent.
        /// </summary>
        private int boxNum;

        //toggle
        private Toggle mRoomToggle;
        private Toggle mGlobalToggle;
        private Toggle mRewardToggle;

        private Canvas mPlayerCanvas;
        private Canvas mRewardCanvas;

        /// <summary>
        /// Mask on the rank list viewport. OnGetItemByIndex disables it while binding an item, then
        /// re-enables it and refreshes its range.
        /// </summary>
        UIMask uiMask;

        /// <summary>
        /// The order is required: InitUI must resolve components before InitUIData fills them and
        /// before AddListener attaches handlers to them.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            InitUI();
            InitUIData();
            AddListener();
        }

        /// <summary>
        /// Remaining seconds are ChampionShipData.endTime divided by 1000, minus the current
        /// timestamp. For example, endTime 250000 and timestamp 200 give 50. The stored field is
        /// later read by OnGetBox.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null)
            {
                endTime = (int)(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime /
                                1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            }

            // Rankings are re-requested only when more than 5 seconds have passed since the
            // model's last request. The timestamp is stored before sending, so opening again
            // within that window sends nothing.
            if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp -
                HotSingleton<ChampionshipModel>.Instance.timeStamp > 5)
            {
                HotSingleton<ChampionshipModel>.Instance.timeStamp =
                    Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                HotSingleton<ChampionshipModel>.Instance.CSChampionshipRanking();
            }
        }

        /// <summary>
        /// Child lookups use string paths tied to the prefab hierarchy, so renaming or moving a
        /// node in the prefab requires changing the matching path here.
        /// </summary>
        private void InitUI()
        {
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_Top/Text_Title");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Content/Rect_Top/GameButton_Close");
            RankListView = FindChildComponent<LoopListView2>("Rect_Content/Scroll View");
            RewardListView = FindChildComponent<LoopListView2>("Rect_Content/Scroll View_Reward");
            
            mPlayerCanvas = RankListView.GetComponent<Canvas>();
            mRewardCanvas = RewardListView.GetComponent<Canvas>();
            
            GameButton_Help = FindChildComponent<GameButton>("Rect_Content/GameButton_Help");
            Tran_Content = FindChildComponent<RectTransform>("Rect_Content/Scroll View/Viewport/Content");
            Tran_RewardContent = FindChildComponent<RectTransform>("Rect_Content/Scroll View_Reward/Viewport/Content");
            arrowBtn = FindChildComponent<GameButton>("Rect_Content/Scroll View/arrowBtn");

            heroDisplayHandlePool =
                FindChildComponent<HeroDisplayHandlePool>("HeroMask/Image_Body");
            ChampionRank_Arrow = ChampionRankItem.GetByComponent(FindChild("Rect_Content/Scroll View/arrowBtn"));
            RankSlider = ChampionRankSlider.GetByComponent(FindChild("Rect_Content/Rect_Top/Slider_RankReward"));

            GameButton_Help2 = FindChildComponent<GameButton>("Rect_Content/GameButton_Help2");
            Text_ActTime = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_ActivityTime");

            GameButton_RankTipClose = FindChildComponent<GameButton>("ChampionRankTip");
            championRankRewardTip = ChampionRankRewardTip.GetByComponent(FindChild("ChampionRankTip/ChampionRankRewardTip"));

            Rect_ChampionShipRewardBox =  FindChild("Rect_Content/Rect_RewardBox");
            Slider_ChampionShipBox =      FindChildComponent<Slider>("Rect_Content/Rect_RewardBox/Rect_Box/Slider_Box");
            box_effect_reward_light =     FindChild("Rect_Content/Rect_RewardBox/Rect_Box/raid_effect_winer_light");
            ChampionShipBoxIconImage =    FindChildComponent<Image>("Rect_Content/Rect_RewardBox/Rect_Box/BoxIconImage");
            ChampionShipBoxIconAnimation= FindChildComponent<Animation>("Rect_Content/Rect_RewardBox/Rect_Box/BoxIconImage");
            ChampionShipBoxClick =        FindChildComponent<GameButton>("Rect_Content/Rect_RewardBox/Rect_Box/BoxClick");
            Text_ChampionShipBoxProgressNums = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_RewardBox/Rect_Box/Text_BoxProgressNums");
            Text_ChampionShipBoxDesc =         FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_RewardBox/Rect_Box/Text_BoxDesc");
            Text_ChampionShipBoxNum = FindChildComponent<TextMeshProUGUI>("Rect_Content/Rect_RewardBox/Rect_Box/Text_GetBoxNum");
            
            Rect_ChampionShip = FindChild("ChampionTaskTip");
            championTaskTip = new ChampionTaskTip(Rect_ChampionShip);

            mRoomToggle = FindChildComponent<Toggle>("Rect_Content/Toggle_Group/Toggle_Room");
            mGlobalToggle = FindChildComponent<Toggle>("Rect_Content/Toggle_Group/Toggle_Global");
            mRewardToggle = FindChildComponent<Toggle>("Rect_Content/Toggle_Group/Toggle_Reward");

            uiMask = FindChildComponent<UIMask>("Rect_Content/Scroll View/Viewport");

            // Int32.Parse throws if the constant's value is not an integer. A missing constant
            // leaves stayTime at 0.
            if (ConfConstants.Get("CHAMPIONSHIP_END_TIME") != null)
            {
                stayTime = Int32.Parse(ConfConstants.Get("CHAMPIONSHIP_END_TIME").value);
            }
            else
            {
                LogUtil.LogError("大哥 常量表间隔时间配错了啊 我读不到了  CHAMPIONSHIP_END_TIME");
            }
        }
        /// <summary>
        /// Listeners are attached only after this runs in OnInit, so setting a toggle's isOn here
        /// does not call OnToggleValueChanged. The matching list views are shown and hidden
        /// directly instead.
        /// </summary>
        private void InitUIData()
        {
            // 全国排行开关
            if (HotSingleton<HotApplicationModel>.Instance.ChampionGlobalRankSwitch == false)
            {
                mRoomToggle.gameObject.SetActive(false);
                mGlobalToggle.gameObject.SetActive(false);
                mRewardToggle.gameObject.SetActive(false);
                curChampionRankType = ChampionRankType.ROOMRANK;
            }
            else
            {
                mRoomToggle.gameObject.SetActive(true);
                mGlobalToggle.gameObject.SetActive(true);
                mRewardToggle.gameObject.SetActive(true);
            }
            
            globalRewardDataList = HotSingleton<ChampionshipModel>.Instance.listChampionshipGlobalReward;
            
            ChampionShipData = HotSingleton<ChampionshipModel>.Instance.ChampionShipData;
            switch (curChampionRankType)
            {
                case ChampionRankType.ROOMRANK:
                    mRoomToggle.isOn = true;
                    roomDataList = HotSingleton<ChampionshipModel>.Instance.ChampionRooms;
                    RankListView.gameObject.SetActive(true);
                    RewardListView.gameObject.SetActive(false);
                    break;
                case ChampionRankType.GLOBALRANK:
                    mGlobalToggle.isOn = true;
                    roomDataList = HotSingleton<ChampionshipModel>.Instance.ChampionGlobals;
                    RankListView.gameObject.SetActive(true);
                    RewardListView.gameObject.SetActive(false);
                    break;
                // The reward tab leaves roomDataList as it was. The reward list reads
                // globalRewardDataList instead.
                case ChampionRankType.REWARDRANK:
                    mRewardToggle.isOn = true;
                    RankListView.gameObject.SetActive(false);
                    RewardListView.gameObject.SetActive(true);
                    break;
            }

            // SetScorllRect resizes the rank list before SetValue builds its items. SetSelfRank
            // relies on the roomDataList chosen above.
            SetScorllRect();
            SetValue();
            SetSelfRank();

            // The reward list view is only sized and filled when the little-box switch is on.
            if (HotSingleton<HotApplicationModel>.Instance.ChampionLittleBoxSwitch)
            {
                SetRewardScorllRect();
                SetRewardValue();
            }
        }

        /// <summary>
        /// Builds the rank list with roomDataList.Count items using default parameters. Once it
        /// reports initialized, the count is set again and every shown item is redrawn from the
        /// current list.
        /// </summary>
        private void SetValue()
        {
            LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();

            RankListView.InitListView(roomDataList.Count, OnGetItemByIndex, param);

            if (RankListView.isListViewInited)
            {
                RankListView.SetListItemCount(roomDataList.Count, true);//算一遍count
                RankListView.RefreshAllShownItem();
            }
            else
            {
                RankListView.InitListView(-1, OnGetItemByIndex);
            }
        }

        /// <summary>
        /// Sets recycle distances of 7000 and creation distances of 6900 on both ends, with a
        /// default item size (including padding) of 30, before building the reward list with one
        /// item per reward row.
        /// </summary>
        private void SetRewardValue()
        {
            LoopListViewInitParam param = LoopListViewInitParam.CopyDefaultInitParam();

            param.mDistanceForRecycle0 = 7000;
            param.mDistanceForNew0 = 6900;
            param.mDistanceForRecycle1 = 7000;
            param.mDistanceForNew1 = 6900;
            param.mItemDefaultWithPaddingSize = 30;
            
            RewardListView.InitListView(globalRewardDataList.Count, OnGetRewardItemByIndex, param);

            if (RewardListView.isListViewInited)
            {
                RewardListView.SetListItemCount(globalRewardDataList.Count, true);//算一遍count
                RewardListView.RefreshAllShownItem();
            }
            else
            {
                RewardListView.InitListView(-1, OnGetRewardItemByIndex);
            }
        }

        /// <summary>
        /// On the room tab, scans roomDataList for rows whose PlayerId equals the local player ID
        /// as a string. If several match, the last one wins; if none match, the arrow keeps its
        /// previous data. The global tab uses the model's MyRoomData when it is not null. The
        /// reward tab leaves the arrow unchanged.
        /// </summary>
        private void SetSelfRank()
        {
            if (curChampionRankType == ChampionRankType.ROOMRANK)
            {
                foreach (var data in roomDataList)
                {
                    if (data.PlayerId == PlayerModel.Instance.ID.ToString())
                    {
                        ChampionRank_Arrow.SetData(data, curChampionRankType);
                    }
                }
            }
            else if (curChampionRankType == ChampionRankType.GLOBALRANK)
            {
                if (HotSingleton<ChampionshipModel>.Instance.MyRoomData != null)
                {
                    ChampionRank_Arrow.SetData(HotSingleton<ChampionshipModel>.Instance.MyRoomData, curChampionRankType);
                }
            }
        }

        /// <summary>
        /// Reads the model's ChampionShipData directly. Without stage rewards, the list is moved to
        /// y = -90 and its height is set to 930 - 26 = 904, and scoreHeight records 904. Otherwise
        /// scoreHeight takes the rect's current height unchanged.
        /// </summary>
        private void SetScorllRect()
        {
            var rect = RankListView.GetComponent<RectTransform>();
            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData.IsStageReward == false)
            {
                scoreHeight = 930 - 26;
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -90);
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, 930 - 26);
            }
            else
            {
                scoreHeight = rect.sizeDelta.y;
            }
        }

        /// <summary>
        /// The reward list always gets the same placement as the rank list without stage rewards: y
        /// = -90 and height 904.
        /// </summary>
        private void SetRewardScorllRect()
        {
            var rectReward = RewardListView.GetComponent<RectTransform>();
            rectReward.anchoredPosition = new Vector2(rectReward.anchoredPosition.x, -90);
            rectReward.sizeDelta = new Vector2(rectReward.sizeDelta.x, 930 - 26);
        }

        /// <summary>
        /// List callback. It returns null for an index outside roomDataList or for a null entry,
        /// and otherwise creates a "ChampionRankItem" prefab item bound to that row with the
        /// current tab type.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= roomDataList.Count)
            {
                return null;
            }

            ChampionRoomData data = roomDataList[index];
            if (data == null)
            {
                return null;
            }

            // The viewport mask is off while the new item is created and bound, then switched back
            // on and its range refreshed once the item's data is set.
            uiMask.enabled = false;
            LoopListViewItem2 item = listView.NewListViewItem("ChampionRankItem");
            var rankItem = ChampionRankItem.GetByComponent(item.gameObject);

            rankItem.SetData(data, curChampionRankType);
            uiMask.enabled = true;
            uiMask.RefreshRange();

            return item;
        }

        /// <summary>
        /// Reward list callback with the same range and null checks. It creates a
        /// "ChampionGlobalRewardItem" from the reward row at that index.
        /// </summary>
        LoopListViewItem2 OnGetRewardItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= globalRewardDataList.Count)
            {
                return null;
            }

            ConfChampionshipRank data = globalRewardDataList[index];
            if (data == null)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("ChampionGlobalRewardItem");
            var rankItem = ChampionGlobalRewardItem.GetByComponent(item.gameObject);

            rankItem.SetData(data);
            return item;
        }

        /// <summary>
        /// Runs on every timer tick through UpdateTime. Its only effect is to keep the arrow button
        /// active.
        /// </summary>
        private void CheckListViewAtEnd()
        {
            UpdateArrow();
        }

        private void UpdateArrow()
        {
            arrowBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Registers the notification handlers removed again in OnDispose. The hero is set only
        /// when both the championship data and its hero config (found by SpineSN) exist, and is
        /// placed at SpinePos.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            NotificationManager.Instance.Add("ApplicationCMD_ChampionShipRefreshRewardBox",
                RefreshRewardBox);
            NotificationManager.Instance.Add("ApplicationCMD_ChampionShipRefreshGlobalRankings",
                UpdateGlobalRankings);

            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null)
            {
                var cfgHero = ConfHero.Get(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.SpineSN);
                if (cfgHero != null)
                {
                    heroDisplayHandlePool.SetData(cfgHero, () => {});
                    heroDisplayHandlePool.ResetParentPos(new Vector2(
                        HotSingleton<ChampionshipModel>.Instance.ChampionShipData.SpinePos.x,
                        HotSingleton<ChampionshipModel>.Instance.ChampionShipData.SpinePos.y));
                }
            }
            
            // The task tip's initial data is applied three frames after opening, not immediately.
            UnityUtil.SetFrameOut(3, ()=>
            {
                championTaskTip.SetData(new Vector2(-22f, 0));
            });
            
            // Uses the ChampionShipData cached in InitUIData. Clicking a slider reward calls
            // OnClickReward.
            RankSlider.SetData(ChampionShipData, OnClickReward);
            UpdateView();
        }

        /// <summary>
        /// GameButton_RankTipClose is the shared root of the reward tip and the task tip.
        /// Activating it shows the tip, and clicking it hides the whole root again through
        /// OnClick_RewardTipClose.
        /// </summary>
        private void OnClickReward(SliderReward data)
        {
            GameButton_RankTipClose.gameObject.SetActive(true);
            championRankRewardTip.SetData(data, Vector2.zero);
        }

        private void OnClick_RewardTipClose()
        {
            GameButton_RankTipClose.gameObject.SetActive(false);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        /// <summary>
        /// Restores the room tab for the next open, removes both notification handlers, clears the
        /// mask range, and removes the button, timer and model-change listeners.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            curChampionRankType = ChampionRankType.ROOMRANK;
            NotificationManager.Instance.Remove("ApplicationCMD_ChampionShipRefreshRewardBox",
                RefreshRewardBox);
            NotificationManager.Instance.Remove("ApplicationCMD_ChampionShipRefreshGlobalRankings",
                UpdateGlobalRankings);
            uiMask.ClearRange();
            RemoveListener();
        }

        /// <summary>
        /// Sets the localized title from the championship config, loads the box icon asynchronously
        /// by its sprite name, then draws the box state.
        /// </summary>
        private void UpdateView()
        {
            Text_Title.text = LanguageManager.Instance.GetLanguageText(ChampionShipData.ConfChampionShip.title);
            AssetItemManager_IconObjectDictionary.Instance.GetIconSpriteAsync(
                ChampionShipBoxIconImage, IconType.ICON_SHOP_ITEM_IMAGE, "Ui_Sell_frame_248_1");
            RefreshRewardBox();
        }

        /// <summary>
        /// Draws the reward box from the player's score. With claimable boxes, the target becomes
        /// the current rank score, the slider is full and the icon animation plays. With no boxes
        /// and, say, score 30 against a target of 120, the slider shows 30/120 = 0.25. A score
        /// above the target shows the max text with a full slider.
        /// </summary>
        private void RefreshRewardBox()
        {
            // With the little-box switch off, the whole box panel is hidden and nothing else is
            // updated.
            if (HotSingleton<HotApplicationModel>.Instance.ChampionLittleBoxSwitch == false)
            {
                Rect_ChampionShipRewardBox.gameObject.SetActive(false);
                return;
            }

            Rect_ChampionShipRewardBox.gameObject.SetActive(true);
            // Animation and slider are reset first so a previous claimable state does not linger
            // when no box is available now.
            ChampionShipBoxIconAnimation.enabled = false;
            Slider_ChampionShipBox.value = 0.0f;
            //获取开宝箱的数量
            int nowScore = HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Score;
            int needScore = HotSingleton<ChampionshipModel>.Instance.GetChampionShipCurSlider(nowScore);
            boxNum = HotSingleton<ChampionshipModel>.Instance.GetChampionShipCanGetBoxNum(nowScore);
            if (boxNum > 0)
            {
                needScore= HotSingleton<ChampionshipModel>.Instance.GetChampionShipCurRankScore(nowScore);
                Text_ChampionShipBoxProgressNums.text = string.Format("{0}/{1}", nowScore, needScore);
                Text_ChampionShipBoxDesc.text = LanguageManager.Instance.GetLanguageText("championship_text_current_points");
                Slider_ChampionShipBox.value = 1.0f;
                ChampionShipBoxIconAnimation.enabled = true;
                ChampionShipBoxIconAnimation.Play(PlayMode.StopAll);
            }
            else
            {
                if (nowScore <= needScore)
                {
                    Text_ChampionShipBoxProgressNums.text = string.Format("{0}/{1}", nowScore, needScore);
                    Text_ChampionShipBoxDesc.text =
                        LanguageManager.Instance.GetLanguageText("championship_text_current_points");
                    Slider_ChampionShipBox.value = nowScore / (float) needScore;
                }
                else
                {
                    Text_ChampionShipBoxProgressNums.text = string.Format("{0}/{1}", nowScore, needScore);
                    Text_ChampionShipBoxDesc.text =
                        LanguageManager.Instance.GetLanguageText("championship_text_current_points_max");
                    Slider_ChampionShipBox.value = 1.0f;
                    box_effect_reward_light.SetActive(false);
                }
            }
            
            // The glow follows boxNum alone, after the branch above. The count label shows "x3"
            // for three boxes and stays empty for zero or one.
            box_effect_reward_light.SetActive(boxNum>0);
            if (boxNum >1)
            {
                Text_ChampionShipBoxNum.text = string.Format("x{0}", boxNum);
            }
            else
            {
                Text_ChampionShipBoxNum.text = "";
            }
        }

        /// <summary>
        /// Asks the model for a bonus ID for the current score. -1, which also results when there
        /// is no player data, opens the championship task window instead. A negative endTime from
        /// OnData shows the ended tip and sends nothing. Otherwise boxNum drops by one, the claim
        /// message is sent with the activity sn and box ID, and a data-collection event is logged
        /// with the box ID.
        /// </summary>
        private void OnGetBox(object obj)
        {
            if (HotSingleton<HotApplicationModel>.Instance.ChampionLittleBoxSwitch == false)
            {
                return;
            }

            int box = -1;
            if (HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData != null)
            {
                box = HotSingleton<ChampionshipModel>.Instance.GetChampionShipBonusID(
                    HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Score);
            }

            if (box != -1)
            {
                if (endTime < 0)
                {
                    TipManager.Instance.ShowErrorTip("championship_text_recent_reward_points_endshow");
                    return;
                }
                if (boxNum > 0)
                {
                    boxNum--;
                }
                
                var msg = new CSChampionshipScoreReward()
                {
                    gameActivitySn = HotSingleton<ChampionshipModel>.Instance.ChampionShipGameActivitySn,
                    boxId = box
                };
                HotNet.Send(msg);
                //领奖埋点
                Singleton<DataCollectionManager>.Instance.TaskDataCollection(60101, box.ToString());
            }
            else
            {
                WindowManager.ShowWindow(WindowID.Window_ChampionTask, null);
            }
        }

        /// <summary>
        /// Each toggle handler is wrapped in a lambda that passes its own toggle, so one method can
        /// tell the three apart. The timer's OnUpdate drives UpdateTime, and the model's
        /// OnChampionChg drives ChampionRankChange.
        /// </summary>
        private void AddListener()
        {
            GameButton_Help.onEnableClick.AddListener(OnClickHelp);
            GameButton_Close.onEnableClick.AddListener(HideWindow);
            GameButton_RankTipClose.onEnableClick.AddListener(OnClick_RewardTipClose);
            var arrowButton = arrowBtn.onEnableClick;
            arrowButton.AddListener(OnArrowClickEvent);
            GameButton_Help2.onEnableClick.AddListener(OnClickHelp2);

            mRoomToggle.onValueChanged.AddListener((bool isOn) => { OnToggleValueChanged(mRoomToggle, isOn); });
            mGlobalToggle.onValueChanged.AddListener((bool isOn) => { OnToggleValueChanged(mGlobalToggle, isOn); });
            mRewardToggle.onValueChanged.AddListener((bool isOn) => { OnToggleValueChanged(mRewardToggle, isOn); });
            ChampionShipBoxClick.AddListener(OnGetBox);
            RunTimer.Instance.OnUpdate += UpdateTime;
            HotSingleton<ChampionshipModel>.Instance.OnChampionChg += ChampionRankChange;
        }

        /// <summary>
        /// Removes the button, timer and model-change subscriptions added in AddListener. A
        /// subscription on the singleton timer or model would otherwise keep calling into this
        /// window after disposal.
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(HideWindow);
            GameButton_Help.onEnableClick.RemoveListener(OnClickHelp);
            GameButton_RankTipClose.onEnableClick.RemoveListener(OnClick_RewardTipClose);
            var arrowIButton = arrowBtn.onEnableClick;
            arrowIButton.RemoveListener(OnArrowClickEvent);
            GameButton_Help2.onEnableClick.RemoveListener(OnClickHelp2);
            RunTimer.Instance.OnUpdate -= UpdateTime;
            HotSingleton<ChampionshipModel>.Instance.OnChampionChg -= ChampionRankChange;
        }

        /// <summary>
        /// The "Label" and "Label1" children are swapped on both on and off events, but only an on
        /// event changes the tab. The room and global branches repoint roomDataList, reset the item
        /// count, jump to item 0, redraw the shown items and refresh the player's own row.
        /// </summary>
        void OnToggleValueChanged(Toggle obj, bool isOn)
        {
            FindChild("Label", obj.gameObject).SetActive(!isOn);
            FindChild("Label1", obj.gameObject).SetActive(isOn);
            if (isOn)
            {
                SoundManager.Instance.PlaySound(2002);
                if (obj == mRoomToggle)
                {
                    curChampionRankType = ChampionRankType.ROOMRANK;
                    RankListView.gameObject.SetActive(true);
                    RewardListView.gameObject.SetActive(false);
                    roomDataList = HotSingleton<ChampionshipModel>.Instance.ChampionRooms;
                    RankListView.SetListItemCount(roomDataList.Count, true);
                    RankListView.MovePanelToItemIndex(0, 0);
                    RankListView.RefreshAllShownItem();
                    SetSelfRank();
                }
                else if (obj == mGlobalToggle)
                {
                    // Same 5-second throttle as OnData, so switching back and forth to the global
                    // tab quickly does not resend the ranking request.
                    if (Singleton<PlayerInfoModel>.Instance.CurrentTimestamp -
                        HotSingleton<ChampionshipModel>.Instance.timeStamp > 5)
                    {
                        HotSingleton<ChampionshipModel>.Instance.timeStamp =
                            Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                        HotSingleton<ChampionshipModel>.Instance.CSChampionshipRanking();
                    }

                    curChampionRankType = ChampionRankType.GLOBALRANK;
                    RankListView.gameObject.SetActive(true);
                    RewardListView.gameObject.SetActive(false);
                    roomDataList = HotSingleton<ChampionshipModel>.Instance.ChampionGlobals;
                    RankListView.SetListItemCount(roomDataList.Count, true);
                    RankListView.MovePanelToItemIndex(0, 0);
                    RankListView.RefreshAllShownItem();
                    SetSelfRank();
                }
                else if (obj == mRewardToggle)
                {
                    // The reward tab only redraws the already built reward items. No data is
                    // reloaded.
                    curChampionRankType = ChampionRankType.REWARDRANK;
                    RankListView.gameObject.SetActive(false);
                    RewardListView.gameObject.SetActive(true);
                    RewardListView.RefreshAllShownItem();
                }
            }
        }

        /// <summary>
        /// Notification handler for new global rankings. It applies them only while the global tab
        /// is selected. Otherwise the global branch of OnToggleValueChanged re-reads
        /// ChampionGlobals when that tab is next chosen.
        /// </summary>
        private void UpdateGlobalRankings()
        {
            if (curChampionRankType == ChampionRankType.GLOBALRANK)
            {
                roomDataList = HotSingleton<ChampionshipModel>.Instance.ChampionGlobals;
                RankListView.SetListItemCount(roomDataList.Count, true);
                RankListView.MovePanelToItemIndex(0, 0);
                RankListView.RefreshAllShownItem();
                SetSelfRank();
            }
        }

        /// <summary>
        /// Skipped while the rank list is inactive, as on the reward tab. It redraws only the
        /// currently shown items without changing the item count, then refreshes the player's own
        /// row.
        /// </summary>
        void ChampionRankChange()
        {
            if (RankListView.gameObject.activeInHierarchy == false)
            {
                return;
            }

            RankListView.RefreshAllShownItem();
            SetSelfRank();
        }

        private GameButton GameButton_Help2;

        /// <summary>
        /// Shows the shared tip root and refreshes the task tip at a fixed offset. Clicking the
        /// root hides it again.
        /// </summary>
        private void OnClickHelp2()
        {
            GameButton_RankTipClose.gameObject.SetActive(true);
            championTaskTip.Refresh(new Vector2(-20, 0));
        }


        /// <summary>
        /// On the room tab, scrolls to the item whose index equals the player's Rank value as is,
        /// with an offset of 180. On the global tab, it scrolls only when Rank is 100 or more. On
        /// the reward tab it does nothing.
        /// </summary>
        private void OnArrowClickEvent()
        {
            if (curChampionRankType == ChampionRankType.ROOMRANK)
            {
                RankListView.MovePanelToItemIndex(HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Rank,
                    180);
            }
            else if (curChampionRankType == ChampionRankType.GLOBALRANK)
            {
                if (HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Rank >= 100)
                {
                    RankListView.MovePanelToItemIndex(HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData.Rank,
                        180);
                }
            }
        }

        /// <summary>
        /// Shows a common tip with an empty title and the localized introduction text, and only
        /// when championship data exists.
        /// </summary>
        private void OnClickHelp()
        {
            //出个简介
            if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null)
            {
                TipManager.Instance.ShowCommonTip(string.Empty,
                    LanguageManager.Instance.GetLanguageText(
                        HotSingleton<ChampionshipModel>.Instance.ChampionShipData.UIIntroduction),
                    new Vector2(-42, 2), 0.5f, false);
            }
        }

        /// <summary>
        /// Remaining seconds computed in OnData and read by OnGetBox. UpdateTime declares its own
        /// local of the same name and does not change this field.
        /// </summary>
        private int endTime;
        /// <summary>
        /// Height recorded by SetScorllRect.
        /// </summary>
        private float scoreHeight;

        /// <summary>
        /// Runs on each timer tick: it keeps the arrow shown, then writes the activity label. Each
        /// tick the label ends up showing only the formatted remaining time, or the localized ended
        /// text once the remaining seconds drop below zero.
        /// </summary>
        public void UpdateTime()
        {
            CheckListViewAtEnd();
            int endTime = (int) (ChampionShipData.endTime / 1000) -
                          Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (endTime >= 0)
            {
                Text_ActTime.text = LanguageManager.Instance.GetLanguageText("championship_text_016",
                    TimeHelper.ToTimeText4(endTime));
            }

            var endTime1 = (int) (HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime / 1000) -
                          Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            Text_ActTime.text = TimeHelper.ToTimeText4(endTime1);
            if (endTime1 < 0)
            {
                Text_ActTime.text = LanguageManager.Instance.GetLanguageText("sign_in_gift_gone_text");
            }
        }

        /// <summary>
        /// Bound to the close button. It asks the window manager to hide this window by its ID.
        /// </summary>
        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.Window_ChampionRank);
        }

        private bool isShow;
    }
}
