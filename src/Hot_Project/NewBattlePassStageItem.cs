/*
 * Drives one stage row of the battle pass: a stage level label, a reached or not-reached look, and
 * three reward cells. Awake wraps the three TaskRewardItem children as NewBattlePassRewardItem
 * instances. SetData hands each cell the same index, stage level and task data, plus its own drop
 * id and pay track. The row counts as reached when the task score is at least the stage level.
 * Background sprites are recorded in a RecordUnloadAssetsTable that is released from the
 * MonoSkin's destroy event.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using HotMsg;
using msg;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Hot_Project
{
    public class NewBattlePassStageItem
    {
        public Image Image_Slider;
        public Image Image_GearReach;
        public TextMeshProUGUI Text_Gear;
        public GameObject Effect_Obj;
        public Image Image_Bg;
        public GameObject TaskRewardItem1;
        public GameObject TaskRewardItem2;
        public GameObject TaskRewardItem3;
        public NewBattlePassRewardItem NewBattlePassRewardItem1;
        public NewBattlePassRewardItem NewBattlePassRewardItem2;
        public NewBattlePassRewardItem NewBattlePassRewardItem3;
        private int m_CurStageLevel;
        private DNewBattlepassInfo m_CurTaskData;
        /// <summary>
        /// Holds the three cells in free, gold, diamond order, matching the tracks SetData assigns.
        /// Awake clears it first, so a repeated Awake does not leave six entries.
        /// </summary>
        public List<NewBattlePassRewardItem> NewBattlePassRewardItems = new List<NewBattlePassRewardItem>();
        /// <summary>
        /// Sprite categories to unload; OnDestroy sets it to null after unloading, so the release
        /// happens only once.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Needs TaskRewardItem1-3 assigned, so it runs from AfterSetMonoSkin after SetMonoSkin's
        /// lookups. GetByComponent reuses any cell already bound to a child object.
        /// </summary>
        private void Awake()
        {
            NewBattlePassRewardItem1 = NewBattlePassRewardItem.GetByComponent(TaskRewardItem1.gameObject);
            NewBattlePassRewardItem2 = NewBattlePassRewardItem.GetByComponent(TaskRewardItem2.gameObject);
            NewBattlePassRewardItem3 = NewBattlePassRewardItem.GetByComponent(TaskRewardItem3.gameObject);
            NewBattlePassRewardItems.Clear();
            NewBattlePassRewardItems.Add(NewBattlePassRewardItem1);
            NewBattlePassRewardItems.Add(NewBattlePassRewardItem2);
            NewBattlePassRewardItems.Add(NewBattlePassRewardItem3);
        }
        private void OnDestroy()
        {
            if (_needUnload != null)
            {
                _needUnload.UnloadAll();
                _needUnload = null;
            }
        }
        /// <summary>
        /// Does nothing when the row has no RectTransform.
        /// </summary>
        public void SetSizeDelta(Vector2 sizeDelta)
        {
            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
        }
        /// <summary>
        /// Refreshes the three cells before the row's own view; each cell reads its claim state
        /// from the same taskData.
        /// </summary>
        public void SetData(int index, int curStageLevel, int freeDropId, int GoldDropId, int DiamondDropId, DNewBattlepassInfo taskData, int MaxIndex)
        {
            m_CurStageLevel = curStageLevel;
            m_CurTaskData = taskData;
            NewBattlePassRewardItem1.SetData(index, curStageLevel, freeDropId, NewBattlePassPayType.FreeType, taskData, MaxIndex);
            NewBattlePassRewardItem2.SetData(index, curStageLevel, GoldDropId, NewBattlePassPayType.GoldType, taskData, MaxIndex);
            NewBattlePassRewardItem3.SetData(index, curStageLevel, DiamondDropId, NewBattlePassPayType.DiamondType, taskData, MaxIndex);
            UpdateView();
        }
        private void UpdateView()
        {
            Text_Gear.text = m_CurStageLevel.ToString();

            // Example: score 45 with stage level 40 shows the slider fill, the reached marker, the
            // effect and the reached frame. With stage level 50 all three are hidden and the other
            // frame is used.
            if (m_CurTaskData.score >= m_CurStageLevel)
            {
                Image_Slider.gameObject.SetActive(true);
                Image_GearReach.gameObject.SetActive(true);
                Effect_Obj.SetActive(true);
                Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_019");
                // The Activity category is recorded on every refresh, in both branches, so
                // UnloadAll in OnDestroy can free it.
                _needUnload.AddUnloadSprite(IconType.Activity);
            }
            else
            {
                Image_Slider.gameObject.SetActive(false);
                Image_GearReach.gameObject.SetActive(false);
                Effect_Obj.SetActive(false);
                Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Activity, "Ui_battlepass_frame_020");
                _needUnload.AddUnloadSprite(IconType.Activity);
            }
        }
        public NewBattlePassStageItem()
        {
        }
        public NewBattlePassStageItem(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }
        public NewBattlePassStageItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Stores this instance in bindData for GetByComponent, then resolves the children by name.
        /// AfterSetMonoSkin comes last because Awake reads the TaskRewardItem objects set here.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Image_Slider = monoSkin.GetComponentInMonoSkin<Image>("Image_Slider");
            Image_GearReach = monoSkin.GetComponentInMonoSkin<Image>("Image_GearReach");
            Text_Gear = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Gear");
            TaskRewardItem1 = monoSkin.GetGameObject("TaskRewardItem1");
            TaskRewardItem2 = monoSkin.GetGameObject("TaskRewardItem2");
            TaskRewardItem3 = monoSkin.GetGameObject("TaskRewardItem3");
            Effect_Obj = monoSkin.GetGameObject("Effect_Obj");
            Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            Awake();
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        /// <summary>
        /// False for a null reference or for a missing or destroyed MonoSkin.
        /// </summary>
        public static implicit operator bool(NewBattlePassStageItem value)
        {
            return !ReferenceEquals(value, null) && value.monoSkin;
        }
        /// <summary>
        /// Returns the instance already bound to the object's MonoSkin, or creates and binds a new
        /// one.
        /// </summary>
        public static NewBattlePassStageItem GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is NewBattlePassStageItem)
            {
                return skin.bindData as NewBattlePassStageItem;
            }
            return new NewBattlePassStageItem(skin);
        }
    }
}
