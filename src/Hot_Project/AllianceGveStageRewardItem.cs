/*
 * Builds one stage row of the alliance GVE stage-reward list and drives its three reward slots.
 * SetMonoSkin looks up the row's widgets by name, then calls Awake through AfterSetMonoSkin, which
 * wraps the three slot objects as AllianceGveStageRewardPosItem instances and stores them in
 * StageRewardItems in order. SetData stores the stage config and level and redraws the row. Each
 * reward id goes to the slot at the same index, and the status texts are chosen by comparing
 * values held in the AllianceGveModel singleton. After a slot is selected it calls
 * RefreshStageRewardItems, so every filled slot in the row redraws its selected mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class AllianceGveStageRewardItem
    {
        /// <summary>
        /// 积分
        /// </summary>
        public TextMeshProUGUI Text_Score;
        /// <summary>
        /// 关卡等级
        /// </summary>
        public TextMeshProUGUI Text_StageLevel;
        /// <summary>
        /// 已达成
        /// </summary>
        public TextMeshProUGUI Text_Achieved;
        /// <summary>
        /// 未达成
        /// </summary>
        public TextMeshProUGUI Text_NoAchieved;
        /// <summary>
        /// 未满足
        /// </summary>
        public TextMeshProUGUI Text_NoSatisfied;
        /// <summary>
        /// ModalBlocker
        /// </summary>
        public Image ModalBlocker;
        /// <summary>
        /// GveStagePosItem1
        /// </summary>
        public GameObject GveStagePosItem1;
        /// <summary>
        /// GveStagePosItem2
        /// </summary>
        public GameObject GveStagePosItem2;
        /// <summary>
        /// GveStagePosItem3
        /// </summary>
        public GameObject GveStagePosItem3;
        
        /// <summary>
        /// AllianceGveStageRewardPosItem1
        /// </summary>
        public AllianceGveStageRewardPosItem AllianceGveStageRewardPosItem1;
        /// <summary>
        /// AllianceGveStageRewardPosItem2
        /// </summary>
        public AllianceGveStageRewardPosItem AllianceGveStageRewardPosItem2;
        /// <summary>
        /// AllianceGveStageRewardPosItem3
        /// </summary>
        public AllianceGveStageRewardPosItem AllianceGveStageRewardPosItem3;

        /// <summary>
        /// 奖励池子
        /// </summary>
        public List<AllianceGveStageRewardPosItem> StageRewardItems = new List<AllianceGveStageRewardPosItem>();
        /// <summary>
        /// 关卡奖励配置数据
        /// </summary>
        private ConfAllianceActivitiesStage m_StageRewardItemData;
        /// <summary>
        /// 当前关卡等级
        /// </summary>
        private int m_CurStageLevel;

        private void Awake()
        {
            // GetByComponent returns the wrapper already bound to a slot's MonoSkin, so running
            // Awake again reuses the existing slot objects instead of building new ones.
            AllianceGveStageRewardPosItem1 = AllianceGveStageRewardPosItem.GetByComponent(GveStagePosItem1.gameObject);
            AllianceGveStageRewardPosItem2 = AllianceGveStageRewardPosItem.GetByComponent(GveStagePosItem2.gameObject);
            AllianceGveStageRewardPosItem3 = AllianceGveStageRewardPosItem.GetByComponent(GveStagePosItem3.gameObject);
            // Clearing first keeps the list at three entries if Awake runs again. The list order
            // is the rewardId index order that UpdateView relies on.
            StageRewardItems.Clear();
            StageRewardItems.Add(AllianceGveStageRewardPosItem1);
            StageRewardItems.Add(AllianceGveStageRewardPosItem2);
            StageRewardItems.Add(AllianceGveStageRewardPosItem3);
        }

        /// <summary>
        /// 设置关卡奖励数据
        /// </summary>
        /// <param name="stageRewardItemData">关卡奖励配置数据</param>
        /// <param name="curStageLevel">当前关卡等级</param>
        public void SetData(ConfAllianceActivitiesStage stageRewardItemData, int curStageLevel)
        {
            m_StageRewardItemData = stageRewardItemData;
            m_CurStageLevel = curStageLevel;
            UpdateView();
        }

        /// <summary>
        /// 更新页面数据显示
        /// </summary>
        private void UpdateView()
        {
            // The loop relies on rewardId having no more entries than the three slots. Slots past
            // rewardId.Length are not touched and keep whatever they showed before.
            for (int i = 0; i < m_StageRewardItemData.rewardId.Length; i++)
            {
                // The slot receives the stage sn as its key into the model's selection dictionary
                // and alliancePoint as its score threshold. RefreshStageRewardItems is its click
                // callback.
                StageRewardItems[i].SetData(m_StageRewardItemData.sn, m_StageRewardItemData.rewardId[i], m_StageRewardItemData.alliancePoint, RefreshStageRewardItems);
            }

            Text_Score.text = m_StageRewardItemData.alliancePoint.ToString();
            Text_StageLevel.text = m_CurStageLevel.ToString();
            // For example, AllianceScore 1200 against alliancePoint 1000 shows the achieved text,
            // while 999 against 1000 shows the not-achieved text.
            if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.AllianceScore >= m_StageRewardItemData.alliancePoint)
            {
                Text_NoAchieved.gameObject.SetActive(false);
                Text_Achieved.gameObject.SetActive(true);
                Text_Achieved.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_achieve");
            }
            else
            {
                Text_Achieved.gameObject.SetActive(false);
                Text_NoAchieved.gameObject.SetActive(true);
                Text_NoAchieved.text = LanguageManager.Instance.GetLanguageText("alliance_activities_reward_status1");
            }

            // This check runs after the achieved branch and overrides it. For example, with three
            // entries in _GveStageRewards, level 4 hides both status texts and shows the blocker,
            // while level 3 hides the blocker.
            if (m_CurStageLevel > HotSingleton<AllianceGveModel>.Instance._GveStageRewards.Count)
            {
                Text_NoAchieved.gameObject.SetActive(false);
                Text_Achieved.gameObject.SetActive(false);
                ModalBlocker.gameObject.SetActive(true);
                // Only the text of Text_NoSatisfied is set in this class; its active state is
                // never changed here.
                Text_NoSatisfied.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_condition");
            }
            else
            {
                ModalBlocker.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新关卡奖励Item
        /// </summary>
        private void RefreshStageRewardItems()
        {
            // This redraws only the slots that received data in UpdateView, so SetData must have
            // run before the first slot click.
            for (int i = 0; i < m_StageRewardItemData.rewardId.Length; i++)
            {
                StageRewardItems[i].RefreshViewState();
            }
        }

        #region 代码生成

        public AllianceGveStageRewardItem(){}

        /// <summary>
        /// The wrapper is built only when the object carries a MonoSkin; otherwise every widget
        /// field stays null.
        /// </summary>
        public AllianceGveStageRewardItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null) SetMonoSkin(monoSkin);
        }

        public AllianceGveStageRewardItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Storing this wrapper in bindData lets GetByComponent return the same instance later.
        /// Each widget is then resolved by its name inside the skin, so these names must match the
        /// prefab.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Text_StageLevel = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_StageLevel");
            Text_Achieved = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Achieved");
            GveStagePosItem1 = monoSkin.GetGameObject("GveStagePosItem1");
            GveStagePosItem2 = monoSkin.GetGameObject("GveStagePosItem2");
            GveStagePosItem3 = monoSkin.GetGameObject("GveStagePosItem3");
            ModalBlocker = monoSkin.GetComponentInMonoSkin<Image>("ModalBlocker");
            Text_NoAchieved = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_NoAchieved");
            Text_NoSatisfied = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_NoSatisfied");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        /// <summary>
        /// The wrapper tests as true only when it exists and its MonoSkin passes Unity's object
        /// check, which a destroyed skin fails.
        /// </summary>
        public static implicit operator bool(AllianceGveStageRewardItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// The object passed in must carry a MonoSkin, because the fallback hands it straight to
        /// the MonoSkin constructor, which dereferences it.
        /// </summary>
        public static AllianceGveStageRewardItem GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is AllianceGveStageRewardItem)
                return monoSkin.bindData as AllianceGveStageRewardItem;
            return new AllianceGveStageRewardItem(monoSkin);
        }

        #endregion
    }
}
