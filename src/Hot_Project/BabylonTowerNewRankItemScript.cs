/*
 * Shows one row of a ranking list from a DNewHumanBabelRankingInfo: rank number and frame, a
 * different background for the local player, the avatar, the name, the score and the floor. It
 * uses the same binding pattern as the level item: SetMonoSkin binds named children, and
 * AfterSetMonoSkin runs Start to add the click and language listeners and links OnDestroy to the
 * MonoSkin's destroy event. SetData stores the row data and callback, fills the view and shows the
 * row. Loaded sprite types are recorded in _needUnload, which OnDisable and OnDestroy pass to
 * ReplaceAssetManager.UnloadAll.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project {
    /// <summary>
    /// Plain wrapper around a MonoSkin; the instance is stored in bindData so GetByComponent
    /// returns it again.
    /// </summary>
    public class BabylonTowerNewRankItemScript
    {
        #region MonoSkin UI Code===Frame:Framework=====
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public GameButton GameButton_Item;
        public Image ImageBg;
        public Image Image_Rank;
        public TextMeshProUGUI Text_Rank;
        public AvatarItem avatarItem;
        public TextMeshProUGUI Text_Name;
        public TextMeshProUGUI Text_Score;
        public TextMeshProUGUI Text_Floor;
        /// <summary>
        /// m_ItemClick
        /// </summary>
        private Action m_ItemClick;
        /// <summary>
        /// m_QuestInfo
        /// </summary>
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// m_DHumanBTRankingInfo
        /// </summary>
        private HotMsg.DNewHumanBabelRankingInfo m_DHumanBTRankingInfo;
        /// <summary>
        /// m_NeedUnload
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        /// <summary>
        /// Called from AfterSetMonoSkin, because this class gets no Unity messages itself.
        /// </summary>
        private void Start()
        {
            AddListener();
        }

        void OnDestroy()
        {
            RemoveListener();
            ReplaceAssetManager.UnloadAll(_needUnload);

            // SetData creates a new table if the row is filled again later.
            _needUnload = null;
        }

        void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        #region Add Or Remove Listener
        /// <summary>
        /// AddListener
        /// </summary>
        private void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        /// <summary>
        /// RemoveListener
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        #endregion

        void Update()
        {
        }

        /// <summary>
        /// SetData
        /// </summary>
        public void SetData(QuestInfo questInfo, HotMsg.DNewHumanBabelRankingInfo humanBTRankingInfo, Material material, Action callback = null)
        {
            // OnDestroy leaves the table null, so a reused row needs a new one before loading
            // sprites.
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }

            // 子弹塔任务
            m_QuestInfo = questInfo;
            // Read by UpdateView right after; the callback may be null.
            m_DHumanBTRankingInfo = humanBTRankingInfo;
            m_ItemClick = callback;


            UpdateView(material);
            Show();
        }

        /// <summary>
        /// UpdateView
        /// </summary>
        private void UpdateView(Material material)
        {
            // Ranks 1, 2 and 3 each get their own frame sprite, and any other value, including 0,
            // uses one shared frame; the given material is applied to the rank text in every case.
            var rank = m_DHumanBTRankingInfo.ranking;
            Text_Rank.text = string.Format("{0}", rank);
           

            if (rank == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_rank_frame_003");
                Text_Rank.fontMaterial = material;
                // Each load records the BattleRankIcon type so UnloadAll can release it later.
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }
            else if (rank == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }
            else if (rank == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }
            else
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_rank_frame_002");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }

            // The background is chosen by comparing the row's id with the local player's ID.
            if (m_DHumanBTRankingInfo.id == PlayerModel.Instance.ID)
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_rank_frame_001");
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }
            else
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleRankIcon, "Ui_raids_frame_019");
                _needUnload.AddUnloadSprite(IconType.BattleRankIcon);
            }

            // The medal level is worked out from the raw medal value by
            // CommonUtil.CalculateMedalLv before it reaches the avatar.
            avatarItem.SetItemData(new AvatarItem.Param() { AvatarInfo = m_DHumanBTRankingInfo.avatarInfo, ImageId = m_DHumanBTRankingInfo.icon, MedalLevel = CommonUtil.CalculateMedalLv(m_DHumanBTRankingInfo.medal), PlayerLevel = m_DHumanBTRankingInfo.level });
            // The name goes through CommonUtil.FilterFontSizeTag before display.
            Text_Name.text = CommonUtil.FilterFontSizeTag(m_DHumanBTRankingInfo.name);
            // N0 groups the digits, so a score of 1234567 shows as 1,234,567 in an English
            // culture; the outer Format only wraps the result.
            Text_Score.text = string.Format("{0}", m_DHumanBTRankingInfo.score.ToString("N0"));
            Text_Floor.text = string.Format("{0}", m_DHumanBTRankingInfo.floor.ToString("N0"));
        }

        /// <summary>
        /// Show
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hide
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// OnItemClick
        /// </summary>
        private void OnItemClick()
        {
            // Every row forwards its click without any state check; a null callback does nothing.
            m_ItemClick?.Invoke();

        }

        #region Set Data



        #endregion
        #region Button Listener

        /// <summary>
        /// Registered for language changes but does nothing.
        /// </summary>
        private void OnSettingLanguageChange()
        {
          
        }

        #endregion
        #endregion


        #region MonoSkin UI Code===Frame:Framework=====
        /// <summary>
        /// bindData is set first; the children are found by name, so these strings must match the
        /// prefab.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            this.ImageBg = monoSkin.GetComponentInMonoSkin<Image>("ImageBg");
            this.Image_Rank = monoSkin.GetComponentInMonoSkin<Image>("Image_Rank");
            this.Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            this.Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            this.Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            this.Text_Floor = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Floor");
            this.avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Registers the listeners through Start and links OnDestroy to the MonoSkin's destroy
        /// event.
        /// </summary>
        public void AfterSetMonoSkin()
        {

            this.Start();
            this.monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        public BabylonTowerNewRankItemScript()
        {
        }

        /// <summary>
        /// Binds only when a MonoSkin is present; otherwise the fields stay null.
        /// </summary>
        public BabylonTowerNewRankItemScript(GameObject go)
        {
            var refer = go.GetComponent<MonoSkin>();
            if (refer != null)
            {
                this.SetMonoSkin(refer);
            }
        }

        public BabylonTowerNewRankItemScript(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// False when the wrapper is null or its monoSkin has been destroyed.
        /// </summary>
        public static implicit operator bool (BabylonTowerNewRankItemScript value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the instance already bound to this MonoSkin, or binds a new one.
        /// </summary>
        public static BabylonTowerNewRankItemScript GetByComponent(GameObject go)
        {
            var refer = go.GetComponent<MonoSkin>();
            if (refer != null && refer.bindData is BabylonTowerNewRankItemScript)
            {
                return (refer.bindData) as BabylonTowerNewRankItemScript;
            }
            return new BabylonTowerNewRankItemScript(refer);
        }
        #endregion
    }
}
