/*
 * View wrapper for one main assist slot. It binds to a MonoSkin, caches its button, hero icon and
 * position label, and opens the single-hero assist info window for its position when clicked.
 * While alive it listens for the update-assist-hero notification. On the skin's destroy event it
 * unloads its sprites and removes that listener along with its button listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Hot_Project
{
    public class InfiniteTowerAssistMainSeatItem
    {
        // 脚本需要
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        private int position;       // 助战主位上的位置 1-4

        // 存储所有节点
        public GameButton GameButton_Assist;
        public Image Image_HeroIcon;
        public GameObject Text_Pos;
        public RecordUnloadAssetsTable m_UnloadTable;

        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestory;

            GameButton_Assist.onEnableClick.AddListener(OnAssistBtnClick);
            // This subscription must be matched by the Remove in OnDestory with the same method,
            // or the notification keeps calling into a destroyed slot.
            NotificationManager.Instance.Add("ApplicationCMD_UpdateInfiniteTowerAssistHero", OnUpdateInfiniteTowerAssistHero);
        }

        public InfiniteTowerAssistMainSeatItem() { }

        public InfiniteTowerAssistMainSeatItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public InfiniteTowerAssistMainSeatItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            // Each bind gets its own unload table, and OnDestory releases the sprites recorded in
            // it.
            this.m_UnloadTable = new RecordUnloadAssetsTable();
            GameButton_Assist = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Assist");
            Image_HeroIcon = monoSkin.GetComponentInMonoSkin<Image>("Icon");
            Text_Pos = monoSkin.GetGameObject("Text_Pos");
            AfterSetMonoSkin();
        }

        public void Init(int position)
        {
            // The stored position is what the click handler later passes to the info window.
            this.position = position;

            // Init always starts in the empty state, with the position label shown and the hero
            // icon hidden.
            this.Text_Pos.SetActive(true);
            this.Image_HeroIcon.gameObject.SetActive(false);
            UpdateAssistBtn();

        }

        /// <summary>
        /// 上阵点击事件
        /// </summary>
        private void OnAssistBtnClick()
        {
            // The info window is opened for a single hero and is told which of this slot's
            // positions was clicked.
            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerAssistInfo, new Window_InfiniteTowerAssistInfoScript.Param()
            {
                type = InfiniteTowerAssistInfoType.SingleHero,
                position = this.position,
            });
        }

        private void OnDestory()
        {
            // Sprites are released first, then the button and notification listeners are removed,
            // so nothing refreshes the slot after its assets are gone.
            this.m_UnloadTable.UnloadAll();
            GameButton_Assist.onEnableClick.RemoveAllListeners();
            NotificationManager.Instance.Remove("ApplicationCMD_UpdateInfiniteTowerAssistHero", OnUpdateInfiniteTowerAssistHero);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private void OnUpdateInfiniteTowerAssistHero(object value)
        {
            // Every update-assist-hero notification re-runs the same refresh that Init performs.
            UpdateAssistBtn();
        }

        private void UpdateAssistBtn()
        {
        }

        public static implicit operator bool(InfiniteTowerAssistMainSeatItem value)
        {
            return value != null && value.monoSkin;
        }

        public static InfiniteTowerAssistMainSeatItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is InfiniteTowerAssistMainSeatItem)
            {
                return (monoSkin.bindData as InfiniteTowerAssistMainSeatItem);
            }
            return new InfiniteTowerAssistMainSeatItem(monoSkin);
        }

        /// <summary>
        /// 载入英雄头像
        /// </summary>
        private void LoadHeroHead(HeroData heroData)
        {
            // A null hero shows the position label in place of an icon. Otherwise the model sets
            // the icon sprite, and the HeroTeamBand sprite type is recorded so it is unloaded on
            // destroy.
            if (heroData == null)
            {
                this.Text_Pos.SetActive(true);
                this.Image_HeroIcon.gameObject.SetActive(false);
            }
            else
            {
                this.Text_Pos.SetActive(false);
                this.Image_HeroIcon.gameObject.SetActive(true);
                HotSingleton<InfiniteTowerModel>.Instance.SetAssistHeroIcon(this.Image_HeroIcon, heroData);
                ReplaceAssetManager.AddUnloadSprite(m_UnloadTable, IconType.HeroTeamBand);
            }
        }
    }
}
