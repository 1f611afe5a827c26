/*
 * Drives one reward cell of a battle-pass stage for a single pay track: free, gold or diamond.
 * SetData stores the stage, track and task data, fills the award icon from a drop id and records
 * the one item that drop gives. UpdateView then sets the lock, claimed and effect objects from the
 * task's payStatus, score and claimed-index lists. A click either sends a claim request when the
 * cell is claimable or shows a tip for the recorded item. Instances are bound to a MonoSkin, whose
 * named children fill the fields and whose destroy event detaches the click listener.
 */
using System;
using DG.Tweening;
using HotMsg;
using msg;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DDropInfo = msg.DDropInfo;
namespace Hot_Project
{
    public class NewBattlePassRewardItem
    {
        public AwardItemScript1 AwardItem;
        public Image Image_Reach;
        public Image Image_UnLock;
        public GameButton Gamebutton_Receive;
        public GameObject Rect_EffectLight;
        public GameObject Rect_GoldEffect;
        public GameObject Rect_DiamondEffect;
        private int m_CurIndex;
        private int m_CurStageLevel;
        private int m_CurDropId;
        private NewBattlePassPayType m_CurPayType;
        /// <summary>
        /// Shared task state: payStatus, score and the freeReward, reward1 and reward2
        /// claimed-index lists drive both the view and the click decision.
        /// </summary>
        private DNewBattlepassInfo m_CurTaskData;
        private bool IsReachReward;
        /// <summary>
        /// True when m_CurIndex is already in the claimed list for this cell's track; it is
        /// recomputed on every UpdateView.
        /// </summary>
        private int m_CurMaxIndex;
        /// <summary>
        /// m_Type, m_ItemId and m_ItemNum hold the item chosen by SetDropInfo and select the tip
        /// shown on click. SetData with drop id 0 does not reset them, so they keep what an earlier
        /// call set, or zero at first, and type 0 matches no tip case.
        /// </summary>
        private int m_Type;
        private int m_ItemId;
        private int m_ItemNum;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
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
            Gamebutton_Receive.onEnableClick.AddListener(OnReceiveClick);
        }
        private void RemoveListener()
        {
            Gamebutton_Receive.onEnableClick.RemoveListener(OnReceiveClick);
        }
        /// <summary>
        /// Must run after SetMonoSkin, since it writes to the bound UI objects. A drop id of 0
        /// leaves the award icon and the item fields as they were and only refreshes the state
        /// images.
        /// </summary>
        public void SetData(int index, int curStageLevel, int curDropId, NewBattlePassPayType curPayType, DNewBattlepassInfo taskData, int MaxIndex)
        {
            m_CurIndex = index;
            m_CurStageLevel = curStageLevel;
            m_CurDropId = curDropId;
            m_CurPayType = curPayType;
            m_CurTaskData = taskData;
            m_CurMaxIndex = MaxIndex;
            if (m_CurDropId != 0)
            {
                AwardItem.Rect_Content.gameObject.SetActive(true);
                AwardItemHelper.SingleDropToSingleItem(m_CurDropId, AwardItem);
                SetDropInfo(m_CurDropId);
            }
            UpdateView();
        }
        private void UpdateView()
        {
            // The lock shows while the player's payStatus is below this cell's track, comparing
            // the enum by its integer value.
            Image_UnLock.gameObject.SetActive(m_CurTaskData.payStatus < (int)(m_CurPayType));
            // Clear the claimed mark and both track effects first, so the switch below only has to
            // turn on what applies.
            Image_Reach.gameObject.SetActive(false);
            Rect_GoldEffect.SetActive(false);
            Rect_DiamondEffect.SetActive(false);
            IsReachReward = false;
            switch (m_CurPayType)
            {
                case NewBattlePassPayType.FreeType:
                    if (m_CurTaskData.freeReward.Contains(m_CurIndex))
                    {
                        Image_Reach.gameObject.SetActive(true);
                        IsReachReward = true;
                    }
                    break;
                case NewBattlePassPayType.GoldType:
                    if (m_CurTaskData.reward1.Contains(m_CurIndex))
                    {
                        Image_Reach.gameObject.SetActive(true);
                        IsReachReward = true;
                    }
                    break;
                case NewBattlePassPayType.DiamondType:
                    if (m_CurTaskData.reward2.Contains(m_CurIndex))
                    {
                        Image_Reach.gameObject.SetActive(true);
                        IsReachReward = true;
                    }
                    break;
            }
            // A cell is claimable when its track is unlocked, its index is not yet claimed and the
            // score has reached the stage level. OnReceiveClick repeats this same test, so the two
            // must change together.
            if ((m_CurTaskData.payStatus >= (int)(NewBattlePassPayType)m_CurPayType && !IsReachReward && m_CurTaskData.score >= m_CurStageLevel))
            {
                Rect_EffectLight.SetActive(true);
            }
            else
            {
                Rect_EffectLight.SetActive(false);
            }
            // When the cell is not claimable, gold and diamond cells show their track effect
            // instead; free cells show neither.
            if (!Rect_EffectLight.activeSelf)
            {
                if (m_CurPayType == NewBattlePassPayType.GoldType)
                {
                    Rect_GoldEffect.SetActive(true);
                }
                if (m_CurPayType == NewBattlePassPayType.DiamondType)
                {
                    Rect_DiamondEffect.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Picks one item from the locally stored drop. The first positive field, in the order
        /// diamond, food, iron, farmer, exp, wins and returns at once. Only when all five are zero
        /// is the first bonus entry used. Because max is Int32.MaxValue, the first ++dropCount test
        /// to run always passes. Example: diamond 0 and food 500 give SetItemData(1, 2, 500). A
        /// missing drop leaves the item fields untouched.
        /// </summary>
        private void SetDropInfo(int dropId)
        {
            DDropInfo dropInfo = HotGiftModel.GetDropInfoFromLocal(dropId);
            if (dropInfo != null)
            {
                var dropCount = 0;
                var max = Int32.MaxValue;
                if (dropInfo.diamond > 0)
                {
                    if (++dropCount <= max)
                    {
                        SetItemData(1, 1, dropInfo.diamond);
                        return;
                    }
                }
                if (dropInfo.food > 0)
                {
                    if (++dropCount <= max)
                    {
                        SetItemData(1, 2, dropInfo.food);
                        return;
                    }
                }
                if (dropInfo.iron > 0)
                {
                    if (++dropCount <= max)
                    {
                        SetItemData(1, 3, dropInfo.iron);
                        return;
                    }
                }
                if (dropInfo.farmer > 0)
                {
                    if (++dropCount <= max)
                    {
                        SetItemData(1, 4, dropInfo.farmer);
                        return;
                    }
                }
                if (dropInfo.exp > 0)
                {
                    if (++dropCount <= max)
                    {
                        // Experience is recorded with type 101, which OnReceiveClick maps to the
                        // fixed experience tip text.
                        SetItemData(101, 101, dropInfo.exp);
                        return;
                    }
                }
                if (dropInfo.bonus[0] != null)
                {
                    SetItemData(dropInfo.bonus[0].type, dropInfo.bonus[0].amountType, dropInfo.bonus[0].amount);
                }
            }
        }
        private void SetItemData(int type, int itemId, int itemNum)
        {
            m_Type = type;
            m_ItemId = itemId;
            m_ItemNum = itemNum;
        }
        /// <summary>
        /// A claimable cell sends a claim for this stage level and track, with allReward false.
        /// Every other click, including locked or already claimed cells, shows a tip chosen by
        /// m_Type. For types 1, 2 and 101 the tip sits at the cell's position, lowered by 0.7
        /// units.
        /// </summary>
        private void OnReceiveClick()
        {
            if (m_CurTaskData.payStatus >= (int)(NewBattlePassPayType)m_CurPayType && !IsReachReward && m_CurTaskData.score >= m_CurStageLevel)
            {
                CSNewBattlepassReward data = new CSNewBattlepassReward() { activitySn = m_CurTaskData.activitySn, level = m_CurStageLevel, payStatus = (int)(NewBattlePassPayType)m_CurPayType, allReward = false };
                HotNet.Send(data, true);
            }
            else
            {
                switch (m_Type)
                {
                    case 1:
                        // Type 1 resources get their tip text through the tipsId of the
                        // ConfGameResource row for m_ItemId.
                        ConfUiHelp tasktips1 = ConfUiHelp.Get(ConfGameResource.Get(m_ItemId).tipsId);
                        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(tasktips1.title), LanguageManager.Instance.GetLanguageText(tasktips1.content), new Vector2(transform.position.x, transform.position.y - 0.7f), isClose: false);
                        break;
                    case 2:
                        ItemData data = new ItemData();
                        data.InitDataBySn(m_ItemId, m_ItemNum);
                        TipManager.Instance.ShowItemTip(data, new Vector2(transform.position.x, transform.position.y - 0.7f), 0, isClose: false);
                        break;
                    case 5: //头像
                            //点击头像
                        TipManager.Instance.HeadItemTips(m_ItemId, new Vector2(transform.position.x, transform.position.y), 0);
                        break;
                    case 6: //神器
                            //点击神器
                        ArtifactData artifactData = new ArtifactData();
                        artifactData.SetArtifactDataBySn(m_ItemId);
                        // Artifacts open a full info window rather than a tip, with the lock
                        // hidden.
                        WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, new Window_ArtifactInfoScript.Param
                        {
                            ArtifactInfoType = ArtifactInfoType.Star,
                            ArtifactData = artifactData,
                            IsShowLock = false,
                        });
                        break;
                    case 101:
                        TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Experience"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Experience"), new Vector2(transform.position.x, transform.position.y - 0.7f), isClose: false);
                        break;
                }
            }
        }
        public NewBattlePassRewardItem()
        {
        }
        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise every view field stays null and
        /// no listener is added.
        /// </summary>
        public NewBattlePassRewardItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }
        public NewBattlePassRewardItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Stores this instance in bindData so GetByComponent can return it later, then resolves
        /// each child by name. AfterSetMonoSkin must come last, because Awake subscribes on
        /// Gamebutton_Receive, which is only set here.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            AwardItem = monoSkin.GetComponentInMonoSkin<AwardItemScript1>("AwardItem");
            Image_Reach = monoSkin.GetComponentInMonoSkin<Image>("Image_Reach");
            Image_UnLock = monoSkin.GetComponentInMonoSkin<Image>("Image_UnLock");
            Gamebutton_Receive = monoSkin.GetComponentInMonoSkin<GameButton>("Gamebutton_Receive");
            Rect_EffectLight = monoSkin.GetGameObject("Rect_EffectLight");
            Rect_GoldEffect = monoSkin.GetGameObject("Rect_GoldEffect");
            Rect_DiamondEffect = monoSkin.GetGameObject("Rect_DiamondEffect");
            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            Awake();
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        /// <summary>
        /// False for a null reference and also when the bound MonoSkin is missing or destroyed,
        /// using Unity's own object truth test.
        /// </summary>
        public static implicit operator bool(NewBattlePassRewardItem value)
        {
            return !ReferenceEquals(value, null) && value.monoSkin;
        }
        /// <summary>
        /// Returns the instance already bound to the object's MonoSkin, so repeated lookups share
        /// one instance and one click subscription. Otherwise it creates and binds a new one.
        /// </summary>
        public static NewBattlePassRewardItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is NewBattlePassRewardItem)
            {
                return skin.bindData as NewBattlePassRewardItem;
            }
            return new NewBattlePassRewardItem(skin);
        }
    }
}
