/*
 * Shows the results of an alliance quest: the alliance and player scores, ranks and reward items,
 * plus a button that claims the rewards. OnInit caches the child components, OnData turns the
 * window's Data into two drop infos with their scores and ranks, and OnOpen subscribes the
 * listeners and draws both columns. The alliance column and the player column run the same logic
 * on separate fields. Confirming hides the window and sends the claim request. OnClose removes the
 * listeners and then checks the gift package message queue.
 */
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Hot_Project;
using Spine.Unity;

namespace Hot_Project
{
    public class Window_FamilyQuestResultsScript : UIWindow
    {
        public struct Param
        {
            public QuestInfo QuestInfo;
        }

        private TextMeshProUGUI Text_Title;
        private Image Image_Title;

        private TextMeshProUGUI Text_Desc;

        private TextMeshProUGUI Text_Alliance_Score;
        private TextMeshProUGUI Text_Alliance_Ranking;
        private TextMeshProUGUI Text_Player_Score;
        private TextMeshProUGUI Text_Player_Ranking;

        private TextMeshProUGUI Text_RewardType;

        private GameObject Rect_AllianceRewardsContent;
        private BoxRewardScript AllianceRewardScript;
        private GameButton GameButton_EffectBgAlliance;
        private GameObject Rect_NoRewardAlliance;

        private GameObject Rect_PlayerRewardsContent;
        private BoxRewardScript PlayerRewardScript;
        private GameButton GameButton_EffectBgPlayer;
        private GameObject Rect_NoRewardPlayer;

        private GameButton GameButton_Confirm;

        /// <summary>
        /// Reward payload taken from the window's Data in OpenData; the drop info, score and rank
        /// fields below are filled from its entries.
        /// </summary>
        private SCAllianceQuestReward m_SCAllianceQuestReward;
        /// <summary>
        /// Drop info from the type 1 entry, shown in the alliance column; while it is null, that
        /// column shows "-" texts and its NoReward node.
        /// </summary>
        private DDropInfo m_DropInfo1;
        /// <summary>
        /// Drop info from the type 2 entry, shown in the player column; while it is null, that
        /// column shows "-" texts and its NoReward node.
        /// </summary>
        private DDropInfo m_DropInfo2;
        private int allianceScore = 0;
        private int allianceRank = 0;
        private int playerScore = 0;
        private int playerRank = 0;

        private QuestInfo m_QuestInfo;


        /// <summary>
        /// Caches the child components first, so the view methods have their targets when they
        /// write to them.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }

        /// <summary>
        /// Converts the window's Data into the fields that UpdateView reads.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        /// <summary>
        /// Each listener added here is removed in OnClose, so every subscription is paired with one
        /// open.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            SoundManager.Instance.PlaySound((int)ConstSound.UI_WIN_OPEN);
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();

            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        /// <summary>
        /// Paths are relative to the window root. Each column (Alliance, Player) has the same set
        /// of children: a content parent that is cleared on every refresh, a BoxRewardScript on the
        /// scroll view, an effect button and a NoReward node.
        /// </summary>
        private void Init()
        {
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");

            Text_Alliance_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/AllianceScore/Value");
            Text_Alliance_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/AllianceRank/Value");
            Text_Player_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/PlayerScore/Value");
            Text_Player_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/PlayerRank/Value");

            Text_RewardType = FindChildComponent<TextMeshProUGUI>("Rect_Rewards/Content/Type/Text");

            Rect_AllianceRewardsContent = FindChild("Rect_Rewards/Content/Alliance/Scroll View/Viewport/Content");
            AllianceRewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Alliance/Scroll View");
            GameButton_EffectBgAlliance = FindChildComponent<GameButton>("Rect_Rewards/Content/Alliance/GameButton_EffectBg");
            Rect_NoRewardAlliance = FindChild("Rect_Rewards/Content/Alliance/NoReward");


            Rect_PlayerRewardsContent = FindChild("Rect_Rewards/Content/Player/Scroll View/Viewport/Content");
            PlayerRewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Player/Scroll View");
            GameButton_EffectBgPlayer = FindChildComponent<GameButton>("Rect_Rewards/Content/Player/GameButton_EffectBg");
            Rect_NoRewardPlayer = FindChild("Rect_Rewards/Content/Player/NoReward");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
        }


        private void InitData()
        {
        }
 
        #region Listener

        private void AddListener()
        {
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_EffectBgAlliance.onEnableClick.AddListener(OnAllianceAwardEffectClick);
            GameButton_EffectBgPlayer.onEnableClick.AddListener(OnPlayerAwardEffectClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_EffectBgAlliance.onEnableClick.RemoveListener(OnAllianceAwardEffectClick);
            GameButton_EffectBgPlayer.onEnableClick.RemoveListener(OnPlayerAwardEffectClick);
            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
        }


        #endregion

        #region Data
        /// <summary>
        /// Type 1 entries fill the alliance fields and type 2 entries fill the player fields. Other
        /// types are ignored, and a later entry of the same type overwrites an earlier one.
        /// Example: rewards [{type 2, score 500, rank 3}] sets only playerScore 500 and playerRank
        /// 3, plus m_DropInfo2.
        /// </summary>
        private void OpenData()
        {
            // The explicit cast throws InvalidCastException if Data holds any other type.
            m_SCAllianceQuestReward = (SCAllianceQuestReward)Data;
            m_QuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(m_SCAllianceQuestReward.activitySN);

            for (int i = 0; i < m_SCAllianceQuestReward.rewards.Count; i++)
            {
                var reward = m_SCAllianceQuestReward.rewards[i];
                if (reward.type == 1)
                {
                    m_DropInfo1 = reward.dropInfo;
                    allianceScore = reward.score;
                    allianceRank = reward.rank;
                }
                else if (reward.type == 2)
                {
                    m_DropInfo2 = reward.dropInfo;
                    playerScore = reward.score;
                    playerRank = reward.rank;
                }
            }
            UpdateData();
        }

        /// <summary>
        /// Subscribed to RunTimer while the window is open; it returns early on every frame whose
        /// frameCount is not a multiple of 10.
        /// </summary>
        private void OnUpdate()
        {
            var _timeCount = Time.frameCount % 10 != 0;
            if (_timeCount)
            {
                return;
            }
        }

        private void UpdateData()
        {
        }
        #endregion

        #region View
        /// <summary>
        /// Draws both columns with isEffect false, so the rewards appear in their final state
        /// through OnClickButtonEffectBg instead of the RefreshAllContent coroutine.
        /// </summary>
        private void UpdateView()
        {
            SetAllianceRewardContent(false);
           SetPlayerRewardContent(false);
        }

 

        /// <summary>
        /// Clears the old reward items and hides the effect button. With drop info, it writes the
        /// score and rank, then either starts the RefreshAllContent coroutine and shows the effect
        /// button (isEffect true), or stops coroutines and draws the final state directly. Without
        /// drop info, both texts show "-" and NoReward appears.
        /// </summary>
        public void SetAllianceRewardContent(bool isEffect = false)
        {
            UnityUtil.ClearChildrenImmediate(Rect_AllianceRewardsContent.transform);

            GameButton_EffectBgAlliance.gameObject.SetActive(false);
            if (m_DropInfo1 != null)
            {
                // A value of zero or below shows "-". Positive scores use N0 grouping, e.g. 12345
                // becomes "12,345" under an English culture, while the rank stays plain, e.g. "7".
                Text_Alliance_Score.text = allianceScore > 0 ? $"{allianceScore.ToString("N0")}" : "-";
                Text_Alliance_Ranking.text = allianceRank > 0 ? $"{allianceRank}" : "-";
                if (isEffect)
                {
                    GameButton_EffectBgAlliance.gameObject.SetActive(true);
                    // The drop info is converted with MsgUtil.ConvertToMain into msg.DDropInfo
                    // before it is passed to the BoxRewardScript.
                    StartCoroutine(AllianceRewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo1)));
                }
                else
                {
                    GameButton_EffectBgAlliance.gameObject.SetActive(false);
                    StopAllCoroutine();
                    AllianceRewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo1));
                }
            }
            else
            {
                Text_Alliance_Score.text = "-";
                Text_Alliance_Ranking.text = "-";
            }
            Rect_NoRewardAlliance.SetActive(m_DropInfo1 == null);
        }
        /// <summary>
        /// Mirrors SetAllianceRewardContent for the type 2 entry, writing to the player column's
        /// texts, content, effect button and NoReward node.
        /// </summary>
        private void SetPlayerRewardContent(bool isEffect = false)
        {
            UnityUtil.ClearChildrenImmediate(Rect_PlayerRewardsContent.transform);

            GameButton_EffectBgPlayer.gameObject.SetActive(false);
            if (m_DropInfo2 != null)
            {
                Text_Player_Score.text = playerScore > 0 ? $"{playerScore.ToString("N0")}" : "-";
                Text_Player_Ranking.text = playerRank > 0 ? $"{playerRank}" : "-";
                if (isEffect)
                {
                    GameButton_EffectBgPlayer.gameObject.SetActive(true);
                    StartCoroutine(PlayerRewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo2)));
                }
                else
                {
                    GameButton_EffectBgPlayer.gameObject.SetActive(false);
                    StopAllCoroutine();
                    PlayerRewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo2));
                }
            }
            else
            {
                Text_Player_Score.text = "-";
                Text_Player_Ranking.text = "-";
            }
            Rect_NoRewardPlayer.SetActive(m_DropInfo2 == null);
        }

        #endregion

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestResults);
        }


        #region EventListener

        /// <summary>
        /// Hides the window first, then sends CSObtainAllianceQuestReward with no fields set.
        /// </summary>
        private void OnConfirmClick()
        {
            HideWindow();
            HotNet.Send(new CSObtainAllianceQuestReward());
        }

        /// <summary>
        /// Hides the alliance effect button and stops coroutines, then draws the final reward
        /// state. This is the same end state that SetAllianceRewardContent reaches with isEffect
        /// false, but the item content is not cleared here.
        /// </summary>
        private void OnAllianceAwardEffectClick()
        {
            GameButton_EffectBgAlliance.gameObject.SetActive(false);
            StopAllCoroutine();
            if (m_DropInfo1!=null)
            {
                AllianceRewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo1));
            }
        }
        /// <summary>
        /// Player counterpart of OnAllianceAwardEffectClick, using m_DropInfo2 and the player
        /// column.
        /// </summary>
        private void OnPlayerAwardEffectClick()
        {
            GameButton_EffectBgPlayer.gameObject.SetActive(false);
            StopAllCoroutine();
            if (m_DropInfo2 != null)
            {
                PlayerRewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo2));
            }
        }
        #endregion
    }
}
