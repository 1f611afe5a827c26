/*
 * Shows the settlement screen for the tower activity from a server settlement message: final
 * floor, score, ranking and rewards. OnData copies the message fields and looks up the quest by
 * its activity number. OnOpen plays a sound, wires the buttons and fills the view, and it always
 * asks for the animated reward reveal. Confirming, by button or by back, closes the window and
 * sends a request to collect the reward.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;

namespace Hot_Project
{
    //回廊结算界面
    public class Window_BabylonTowerResultsScript : UIWindow
    {
        #region 脚本工具生成的代码

        private TextMeshProUGUI Text_Title = null;
        private Image Image_Title = null;
        private TextMeshProUGUI Text_Desc = null;
        private TextMeshProUGUI Text_Floor = null;
        private TextMeshProUGUI Text_Score = null;
        private TextMeshProUGUI Text_Ranking = null;
        private GameObject Rect_RewardsContent = null;
        private BoxRewardScript RewardScript = null;
        private GameButton GameButton_EffectBg = null;
        private GameObject Rect_NoReward = null;
        private GameButton GameButton_Confirm = null;

        private QuestInfo m_QuestInfo;

        private Param m_Param;
        private int curFloor;
        private int curScore;
        private int curRank;
        private DDropInfo curRewards;
        private int curActivitySN;

        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            SoundManager.Instance.PlaySound(2003);
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        private void Init()
        {
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Text_Floor = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Floor/Value");
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value");
            Rect_RewardsContent = FindChild("Rect_Rewards/Content/Scroll View/Viewport/Content");
            RewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Scroll View");
            GameButton_EffectBg = FindChildComponent<GameButton>("Rect_Rewards/Content/GameButton_EffectBg");
            Rect_NoReward = FindChild("Rect_Rewards/Content/NoReward");
            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
        }

        private void InitData()
        {

        }

        private void AddListener()
        {
            GameButton_EffectBg.onEnableClick.AddListener(OnAwardEffectClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
        }

        private void RemoveListener()
        {
            GameButton_EffectBg.onEnableClick.RemoveListener(OnAwardEffectClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
        }

        private void OpenData()
        {
            // Data must be a SCSendSettlementUI or null; on null nothing is copied.
            SCSendSettlementUI scSendSettlementUI = (SCSendSettlementUI)Data;
            if (scSendSettlementUI != null)
            {
                curFloor = scSendSettlementUI.floor;
                curScore = scSendSettlementUI.score;
                curRank = scSendSettlementUI.ranking;
                curRewards = scSendSettlementUI.reward;
                curActivitySN = scSendSettlementUI.activitySN;

                // The activity number is used as the quest id for the title lookup.
                m_QuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(curActivitySN);
                UpdateData();
            }
        }

        private void UpdateData()
        {

        }

        private void UpdateView()
        {
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;

                if (m_QuestInfo.MainType == QuestMainType.MonthRace && m_QuestInfo.ConfMonthShow != null)
                {
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }

                Image_Title.color = m_QuestInfo.TitleBackColor;
            }

            // The view always asks for the animated reveal; the full list at once comes from
            // tapping the effect button.
            SetDifficulty(true);
        }

        #endregion

        /// <summary>
        /// Only forwards to SetRewardContent, where isEffect chooses between the animated reveal
        /// and the full list at once.
        /// </summary>
        private void SetDifficulty(bool isEffect = false)
        {
            SetRewardContent(isEffect);
        }

        private void SetRewardContent(bool isEffect = false)
        {
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            // The effect button is hidden first and shown again only on the animated path.
            GameButton_EffectBg.gameObject.SetActive(false);

            // Zero or below shows a dash, so a score of 0 gives - and 12345 gives 12,345 under
            // en-US. Rank and floor show without group separators.
            Text_Score.text = curScore > 0 ? string.Format("{0}", curScore.ToString("N0")) : "-";
            Text_Ranking.text = curRank > 0 ? string.Format("{0}", curRank) : "-";
            Text_Floor.text = curFloor > 0 ? string.Format("{0}", curFloor) : "-";

            // The else pairs with isEffect. With no rewards both branches are skipped, and
            // NoReward is shown below.
            if (curRewards != null)
                if (isEffect)
                {
                    GameButton_EffectBg.gameObject.SetActive(true);
                    // The message's DDropInfo is converted to msg.DDropInfo on each use, because
                    // BoxRewardScript is given that type.
                    StartCoroutine(RewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards)));
                }
                else
                {
                    GameButton_EffectBg.gameObject.SetActive(false);
                    StopAllCoroutine();
                    RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards));
                }
            Rect_NoReward.SetActive(curRewards == null);
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_BabylonTowerResultsScript);
        }

        private void OnConfirmClick()
        {
            HideWindow();
            // The collect request goes out after the window is hidden. OnBack routes here too, so
            // leaving by either path sends it.
            HotNet.Send(new CSCollectBabelReward(), false);
        }

        private void OnAwardEffectClick()
        {
            // Skipping hides the button, stops the reveal and shows every reward at once.
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();

            if (curRewards != null)
                RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards));
        }

        public override void OnBack()
        {
            base.OnBack();
            OnConfirmClick();
        }
        #region 外部参数
        public struct Param
        {
            public int Floor;
            public int Score;
            public int Rank;
            public DDropInfo dDropInfo;
            public int activitySN;
        }
        #endregion
    }
}
