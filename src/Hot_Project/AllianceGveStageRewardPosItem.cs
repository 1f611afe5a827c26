/*
 * Drives one reward slot in a stage row: it shows a drop's award icon, marks whether this drop is
 * the stage's chosen reward, and handles taps. SetMonoSkin resolves the widgets, then
 * AfterSetMonoSkin runs Awake to hook the button and subscribes OnDestroy to the skin so the
 * listener is removed. SetData stores the stage key, drop id and score threshold and fills the
 * icon. It also reads the drop's first positive reward into m_Type, m_ItemId and m_ItemNum, then
 * redraws the selected mark from the selection dictionary in AllianceGveModel. On a tap, an
 * eligible slot writes its selection to the model and runs the row's callback; otherwise m_Type
 * decides which detail tip or window to show.
 */
using System;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class AllianceGveStageRewardPosItem
    {
        /// <summary>
        /// AwardItem
        /// </summary>
        public AwardItemScript1 AwardItem;
        /// <summary>
        /// 选中
        /// </summary>
        public Image Image_Selected;
        /// <summary>
        /// 选中按钮
        /// </summary>
        public GameButton Gamebutton_Select;
        
        /// <summary>
        /// 行动的回调
        /// </summary>
        private Action OnClickAction { get; set; }

        /// <summary>
        /// This is the key into the model's selection dictionary; the row passes the stage config's
        /// sn here.
        /// </summary>
        private int m_CurStageLevel;

        private int m_CurDropId;
        private int m_CurScore;

        private void Awake()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
        }

        private void AddListener()
        {
            Gamebutton_Select.onEnableClick.AddListener(OnSelectClick);
        }

        private void RemoveListener()
        {
            Gamebutton_Select.onEnableClick.RemoveListener(OnSelectClick);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="stageLevel">当前解锁的关卡等级</param>
        /// <param name="dropId">奖励Id</param>
        /// <param name="score">奖励解锁要求积分</param>
        /// <param name="onClick">选中点击回调</param>
        public void SetData(int stageLevel, int dropId, int score, Action onClick)
        {
            m_CurStageLevel = stageLevel;
            m_CurDropId = dropId;
            m_CurScore = score;
            OnClickAction = onClick;
            // A zero dropId skips the icon and the drop lookup. m_Type, m_ItemId and m_ItemNum
            // then keep their earlier values (zero on a fresh slot), and Rect_Content's active
            // state is left as it was.
            if (dropId != 0)
            {
                AwardItem.Rect_Content.gameObject.SetActive(true);
                AwardItemHelper.SingleDropToSingleItem(dropId, AwardItem);
                SetDropInfo(dropId);
            }
            RefreshViewState();
        }

        /// <summary>
        /// These hold the reward kind, id and count picked by SetDropInfo; OnSelectClick switches
        /// on m_Type to choose a tip.
        /// </summary>
        private int m_Type;
        private int m_ItemId;
        private int m_ItemNum;

        /// <summary>
        /// 设置掉落数据
        /// </summary>
        /// <param name="dropId"></param>
        private void SetDropInfo(int dropId)
        {
            msg.DDropInfo dInfo = HotGiftModel.GetDropInfoFromLocal(dropId);
            if (dInfo != null)
            {
                // Because max is int.MaxValue, every ++bCnt <= max test passes, so the first
                // positive field in the order diamond, food, iron, farmer, exp wins. For example,
                // food 500 and iron 200 give type 1, id 2, count 500.
                int bCnt = 0;
                int max = int.MaxValue;
                if (dInfo.diamond > 0 && ++bCnt <= max)
                {
                    SetItemData(1, 1, dInfo.diamond);
                }
                else if (dInfo.food > 0 && ++bCnt <= max)
                {
                    SetItemData(1, 2, dInfo.food);
                }
                else if (dInfo.iron > 0 && ++bCnt <= max)
                {
                    SetItemData(1, 3, dInfo.iron);
                }
                else if (dInfo.farmer > 0 && ++bCnt <= max)
                {
                    SetItemData(1, 4, dInfo.farmer);
                }
                else if (dInfo.exp > 0 && ++bCnt <= max)
                {
                    SetItemData(101, 101, dInfo.exp);
                }
                else if (dInfo.bonus[0] != null)
                {
                    SetItemData(dInfo.bonus[0].type, dInfo.bonus[0].amountType, dInfo.bonus[0].amount);
                }
            }
        }

        /// <summary>
        /// 设置物品数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        private void SetItemData(int type, int itemId, int itemNum)
        {
            m_Type = type;
            m_ItemId = itemId;
            m_ItemNum = itemNum;
        }

        /// <summary>
        /// 刷新显示状态
        /// </summary>
        public void RefreshViewState()
        {
            // The mark needs three things: an entry for this stage in the dictionary, an alliance
            // score at or above this slot's threshold, and a stored drop equal to this slot's
            // drop. For example, with the stage mapped to drop 5002 and score 1500 against 1000,
            // the slot holding 5002 shows the mark and its sibling slots hide it.
            if (HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic.ContainsKey(m_CurStageLevel))
            {
                if (HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.AllianceScore >= m_CurScore)
                {
                    Image_Selected.gameObject.SetActive(HotSingleton<AllianceGveModel>.Instance._GveStageRewardSelectedDic[m_CurStageLevel] == m_CurDropId);
                }
                else
                {
                    Image_Selected.gameObject.SetActive(false);
                }
                return;
            }
            Image_Selected.gameObject.SetActive(false);
        }

        /// <summary>
        /// 选择点击
        /// </summary>
        private void OnSelectClick()
        {
            // Selecting needs all three conditions: the stage key is not above the reward count,
            // the score reaches the threshold, and IsReceivedStageReward is false.
            if (m_CurStageLevel <= HotSingleton<AllianceGveModel>.Instance._GveStageRewards.Count &&
                HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.AllianceScore >= m_CurScore && 
                !HotSingleton<AllianceGveModel>.Instance.IsReceivedStageReward)
            {
                HotSingleton<AllianceGveModel>.Instance.SetGveStageRewardSlected(m_CurStageLevel, m_CurDropId);
                // The row's callback redraws every slot, which turns off the mark of the
                // previously chosen drop.
                OnClickAction?.Invoke();
            }
            else
            {
                // Any slot that can't be selected shows details instead. Types 3 and 4 show
                // nothing, and any value without a case, including 0, also does nothing.
                switch (m_Type)
                {
                    case 1:
                        // For a type 1 reward, m_ItemId is the game-resource id whose tipsId
                        // selects the help title and content.
                        ConfUiHelp confUiHelp = ConfUiHelp.Get(ConfGameResource.Get(m_ItemId).tipsId);
                        // The tip is anchored 0.7 world units below the slot, as are the item and
                        // experience tips.
                        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title), LanguageManager.Instance.GetLanguageText(confUiHelp.content), new Vector2(transform.position.x, transform.position.y - 0.7f));
                        break;
                    case 2:
                    {
                        ItemData itemData = new ItemData();
                        // An item tip is built from the sn and count that SetDropInfo stored.
                        itemData.InitDataBySn(m_ItemId, m_ItemNum);
                        TipManager.Instance.ShowItemTip(itemData, new Vector2(transform.position.x, transform.position.y - 0.7f));
                    }
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        // The head-item tip is placed at the slot's own position with no offset.
                        TipManager.Instance.HeadItemTips(m_ItemId, new Vector2(transform.position.x, transform.position.y));
                        break;
                    case 6:
                    {
                        ArtifactData artifactData = new ArtifactData();
                        artifactData.SetArtifactDataBySn(m_ItemId);
                        WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param { ArtifactInfoType = ArtifactInfoType.BuildList, ArtifactData = artifactData, IsShowLock = false }, null);
                    }
                        break;
                    case 101:
                        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Experience"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Experience"), new Vector2(transform.position.x, transform.position.y - 0.7f));
                        break;
                }
            }
        }
    
        #region 代码生成

        public AllianceGveStageRewardPosItem(){}

        public AllianceGveStageRewardPosItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null) SetMonoSkin(monoSkin);
        }

        public AllianceGveStageRewardPosItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            AwardItem = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("AwardItem");
            Image_Selected = monoSkin.GetComponentInMonoSkin<Image>("Image_Selected");
            Gamebutton_Select = monoSkin.GetComponentInMonoSkin<GameButton>("Gamebutton_Select");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
            // This subscription is what removes the button listener when the skin is destroyed.
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(AllianceGveStageRewardPosItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// The object passed in must carry a MonoSkin, because the fallback hands it to a
        /// constructor that dereferences it.
        /// </summary>
        public static AllianceGveStageRewardPosItem GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is AllianceGveStageRewardPosItem)
                return monoSkin.bindData as AllianceGveStageRewardPosItem;
            return new AllianceGveStageRewardPosItem(monoSkin);
        }

        #endregion
    }
}
