/*
 * Drives one task tab in the battle-pass task list: an icon, a countdown to the task's end, a
 * selected frame and a red dot. SetData stores the index, the task data and a click callback,
 * looks up the quest config by taskSn, and marks index 0 as selected. A click on an unselected tab
 * reports its index to the callback, and RefreshView sets the selected frame and the red dot. The
 * countdown is refreshed from the MonoSkin update event every 30th frame. The red dot shows when
 * any reached tier still has an unclaimed reward on a track the pay status covers.
 */
using System;
using System.Reflection;
using DG.Tweening;
using HotMsg;
using msg;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
namespace Hot_Project
{
    public class NewBattlePassTaskItem
    {
        public GameButton GameButton_Task;
        public Image Image_TaskIcon;
        public TextMeshProUGUI Text_Time;
        public GameObject Rect_Selected;
        public RedDot RedDot_Task;
        /// <summary>
        /// True while this tab is selected; clicks are ignored while it is set.
        /// </summary>
        public bool m_isOn;
        private System.Action<int> m_taskClick;
        private int m_CurTaskIndex;
        private DNewBattlepassInfo m_CurTaskData;
        private ConfBattlepassNewQuest m_CurTaskInfo;
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Runs from AfterSetMonoSkin, so the listener is added once per binding. The lambda reads
        /// m_CurTaskIndex and m_taskClick at click time, so a later SetData changes what is
        /// reported and to whom.
        /// </summary>
        private void Start()
        {
            GameButton_Task.onEnableClick.AddListener(() => {
                if (!m_isOn)
                {
                    if (m_taskClick != null)
                    {
                        m_taskClick(m_CurTaskIndex);
                    }
                }
            });
        }
        private void OnDestroy()
        {
            // Removes every listener on the button, not just the one added in Start.
            GameButton_Task.onEnableClick.RemoveAllListeners();
            if (_needUnload != null)
            {
                _needUnload.UnloadAll();
                _needUnload = null;
            }
        }

        public void SetData(int index, DNewBattlepassInfo data, System.Action<int> itemClick)
        {
            m_CurTaskIndex = index;
            m_CurTaskData = data;
            m_CurTaskInfo = ConfBattlepassNewQuest.Get(m_CurTaskData.taskSn);
            m_taskClick = itemClick;
            // The first tab starts selected. RefreshView also computes the red dot, which needs
            // m_CurTaskInfo, set just above.
            if (m_CurTaskIndex == 0)
            {
                RefreshView(true);
            }
            else
            {
                RefreshView(false);
            }
            UpdateView();
        }
        private void UpdateView()
        {
            if (m_CurTaskInfo != null)
            {
                Image_TaskIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.BattlePass, m_CurTaskInfo.icon);
                _needUnload.AddUnloadSprite(IconType.BattlePass);
            }
        }
        /// <summary>
        /// Subscribed to the MonoSkin update event. The modulo limits the text refresh to one frame
        /// in 30, and SetData does not set the countdown itself, so the text waits for the next
        /// such frame.
        /// </summary>
        private void OnUpdate()
        {
            if (Time.frameCount % 30 != 0)
                return;

            SetEndTime();
        }
        private void SetEndTime()
        {
            if (m_CurTaskData != null)
            {
                // endTime is scaled by 0.001 before the current timestamp is subtracted. Example:
                // endTime 1,000,000 and timestamp 400 leave 600. Once the result is negative, the
                // text is left as it was.
                int SurplusTime = (int)(m_CurTaskData.endTime * 0.001) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (SurplusTime >= 0)
                {
                    Text_Time.text = TimeHelper.ToTimeText4(SurplusTime);
                }
            }
        }

        public void RefreshView(bool isOn)
        {
            m_isOn = isOn;
            if (m_isOn)
            {
                Rect_Selected.gameObject.SetActive(true);
            }
            else
            {
                Rect_Selected.gameObject.SetActive(false);
            }
            if (GetTaskRedDotStatus())
            {
                RedDot_Task.gameObject.SetActive(true);
            }
            else
            {
                RedDot_Task.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Walks every tier in data1, where data1[i] is the score needed for tier i and i is the
        /// index looked up in the claimed lists. For each reached tier it checks freeReward; for
        /// gold status it also checks reward1, and for diamond it checks reward1 and reward2. It
        /// returns true on the first missing index. Example: data1 {10, 20, 30}, score 25, gold
        /// status, freeReward {0, 1}, reward1 {0}: tier 1 lacks its gold claim, so the dot shows.
        /// Null task data, a missing config or any other payStatus gives false.
        /// </summary>
        private bool GetTaskRedDotStatus()
        {
            bool isShow = false;
            if (m_CurTaskData != null)
            {
                if (m_CurTaskInfo != null)
                {
                    switch (m_CurTaskData.payStatus)
                    {
                        case (int)NewBattlePassPayType.FreeType:

                            for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
                            {
                                if (m_CurTaskData.score >= m_CurTaskInfo.data1[i])
                                {
                                    if (!m_CurTaskData.freeReward.Contains(i))
                                    {
                                        isShow = true;
                                        // This break only leaves the for loop; the switch's own
                                        // break follows it.
                                        break;
                                    }
                                }
                            }
                            break;
                        case (int)NewBattlePassPayType.GoldType:
                            for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
                            {
                                if (m_CurTaskData.score >= m_CurTaskInfo.data1[i])
                                {
                                    if (!m_CurTaskData.freeReward.Contains(i))
                                    {
                                        isShow = true;
                                        break;
                                    }
                                    if (!m_CurTaskData.reward1.Contains(i))
                                    {
                                        isShow = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case (int)NewBattlePassPayType.DiamondType:
                            for (int i = 0; i < m_CurTaskInfo.data1.Length; i++)
                            {
                                if (m_CurTaskData.score >= m_CurTaskInfo.data1[i])
                                {
                                    if (!m_CurTaskData.freeReward.Contains(i))
                                    {
                                        isShow = true;
                                        break;
                                    }
                                    if (!m_CurTaskData.reward1.Contains(i))
                                    {
                                        isShow = true;
                                        break;
                                    }
                                    if (!m_CurTaskData.reward2.Contains(i))
                                    {
                                        isShow = true;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }

            return isShow;
        }
        public NewBattlePassTaskItem()
        {
        }
        public NewBattlePassTaskItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }
        public NewBattlePassTaskItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Stores this instance in bindData for GetByComponent and resolves the children by name.
        /// AfterSetMonoSkin must come last, because Start subscribes on GameButton_Task.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            GameButton_Task = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Task");
            Image_TaskIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_TaskIcon");
            Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
            Rect_Selected = monoSkin.GetGameObject("Rect_Selected");
            RedDot_Task = monoSkin.GetComponentInMonoSkin<RedDot>("RedDot_Task");
            AfterSetMonoSkin();
        }
        /// <summary>
        /// This class has no base type, so the MonoSkin's update and destroy events are what drive
        /// OnUpdate and OnDestroy.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnUpdateEvent += OnUpdate;
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        public static implicit operator bool(NewBattlePassTaskItem value)
        {
            // False for a null reference or for a missing or destroyed MonoSkin.
            return !ReferenceEquals(value, null) && value.monoSkin;
        }
        /// <summary>
        /// Returns the instance already bound to the object's MonoSkin, so one object never gets
        /// two click listeners through this path. Otherwise it creates and binds a new one.
        /// </summary>
        public static NewBattlePassTaskItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is NewBattlePassTaskItem)
            {
                return skin.bindData as NewBattlePassTaskItem;
            }
            return new NewBattlePassTaskItem(skin);
        }
    }
}
