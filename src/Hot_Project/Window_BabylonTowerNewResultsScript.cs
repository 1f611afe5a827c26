/*
 * Shows the season settlement: floor, score, ranking and reward list taken from the
 * SCNewSendSettlementUI passed as Data. OpenData copies the message fields and resolves the quest
 * from the activity SN. UpdateView draws the title and always starts the animated reward display,
 * which the effect background can skip. Confirm and Back both hide the window and send the
 * collect-reward request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using HotMsg;
using TMPro;
namespace Hot_Project
{
    /// <summary>
    /// End-of-season settlement. Data is the server's SCNewSendSettlementUI, and confirming sends
    /// the request to collect the reward.
    /// </summary>
    public class Window_BabylonTowerNewResultsScript : UIWindow
    {
        #region 脚本工具生成的代码
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Desc;
        private TextMeshProUGUI Text_Floor;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_Ranking;
        private GameObject Rect_RewardsContent;
        private BoxRewardScript RewardScript;
        private GameButton GameButton_EffectBg;
        private GameObject Rect_NoReward;
        private GameButton GameButton_Confirm;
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
        #endregion

        #region 模块私有方法
        QuestInfo m_QuestInfo;
         Window_BabylonTowerNewResultsScript.Param m_Param;
        int curFloor;
        int curScore;
        int curRank;
        DDropInfo curRewards;
        int curActivitySN;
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
            // A null message leaves every field, the quest included, at the values from an earlier
            // open.
            SCNewSendSettlementUI mData = (SCNewSendSettlementUI)Data;
            if (mData != null)
            {
                curFloor = mData.floor;
                curScore = mData.score;
                curRank = mData.ranking;
                curRewards = mData.reward;
                curActivitySN = mData.activitySN;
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
            // Opening always takes the animated reward path; SetDifficulty only forwards its flag
            // to SetRewardContent.
            SetDifficulty(true);
        }
        private void SetDifficulty(bool isEffect = false)
        {
            SetRewardContent(isEffect);
        }
        private void SetRewardContent(bool isEffect = false)
        {
            // Clears old reward rows and hides the skip layer before deciding which display to
            // use.
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            GameButton_EffectBg.gameObject.SetActive(false);
            // Values at or below 0 show as "-"; a score of 1500 shows as "1,500" with comma
            // grouping, while rank and floor have no grouping.
            Text_Score.text = curScore > 0 ? string.Format("{0}", curScore.ToString("N0")) : "-";
            Text_Ranking.text = curRank > 0 ? string.Format("{0}", curRank) : "-";
            Text_Floor.text = curFloor > 0 ? string.Format("{0}", curFloor) : "-";
            if (curRewards != null)
            {
                if (isEffect)
                {
                    GameButton_EffectBg.gameObject.SetActive(true);
                    // The stored rewards are converted to msg.DDropInfo, the type BoxRewardScript
                    // takes, on each use.
                    StartCoroutine(RewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards)));
                }
                else
                {
                    GameButton_EffectBg.gameObject.SetActive(false);
                    StopAllCoroutine();
                    RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards));
                }
            }
            // The no-reward placeholder is shown only when the message carried no rewards.
            Rect_NoReward.SetActive(curRewards == null);
        }
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_BabylonTowerNewResults);
        }
        private void OnConfirmClick()
        {
            // Hides first, then sends a collect request with no fields set; the server is left to
            // identify the reward.
            HideWindow();

            CSNewCollectBabelReward SEND_DATA = new CSNewCollectBabelReward();
            HotNet.Send(SEND_DATA);
        }
        private void OnAwardEffectClick()
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (curRewards != null)
            {
                RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(curRewards));
            }
        }
        /// <summary>
        /// Leaving through Back also collects the reward, since it runs the confirm path.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            OnConfirmClick();
        }
        #endregion

        public struct Param
        {
            public int Floor;
            public int Score;
            public int Rank;
            public DDropInfo dDropInfo;
            public int activitySN;
        }
    }
}
