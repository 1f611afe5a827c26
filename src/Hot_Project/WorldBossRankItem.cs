/*
 * A row view in a world-boss ranking list. It is a plain class bound to a prefab through MonoSkin,
 * not a MonoBehaviour. SetMonoSkin finds the child components by name and stores itself as the
 * skin's bindData. It then runs Start, which hooks the button click and the language-change
 * notification, and attaches OnDestroy to the skin's OnDestoryEvent so that RemoveListener runs
 * when that event fires. SetData stores the ranking info and click callback, redraws the rank
 * badge, background, avatar, name and score, and activates the GameObject.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HotMsg;

namespace Hot_Project
{
    public class WorldBossRankItem
    {
        public GameButton GameButton_Item;
        public Image ImageBg;
        public Image Image_Rank;
        public TextMeshProUGUI Text_Rank;
        public AvatarItem avatarItem;
        public TextMeshProUGUI Text_Name;
        public TextMeshProUGUI Text_Score;
        private Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        private DWorldBossHumanRankingInfo m_DWorldBossHumanRankingInfo;

        /// <summary>
        /// Unity does not call this because the class is not a MonoBehaviour; it runs only through
        /// AfterSetMonoSkin.
        /// </summary>
        private void Start()
        {
            AddListener();//用c#的方式来加事件
        }
        private void OnDestroy()
        {
            RemoveListener();//用c#的方式来减事件
        }
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// RemoveListener must pass the same handlers and notification key for the removal to
        /// match.
        /// </summary>
        private void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);//加按钮的点击事件
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);//监听事件
        }
        private void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        /// <summary>
        /// UpdateView reads humanMonthRankingInfo right away, so it must be set. A null callback is
        /// allowed and makes clicks do nothing.
        /// </summary>
        public void SetData(QuestInfo questInfo, DWorldBossHumanRankingInfo humanMonthRankingInfo, Action callback = null)
        {
            m_QuestInfo = questInfo;
            m_DWorldBossHumanRankingInfo = humanMonthRankingInfo;
            m_ItemClick = callback;
            UpdateView();
            Show();
        }

        private void UpdateView()
        {
            // Ranks 1, 2 and 3 each get their own sprite and font material. Any other rank,
            // including 0 or negative values, uses the last branch; for example, rank 7 gets
            // Ui_rank_frame_002 and the HeroListInfoLevel2 material.
            int rank = m_DWorldBossHumanRankingInfo.ranking;
            Text_Rank.text = string.Format("{0}", rank);
            if (rank == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_rank_frame_003");
                // A new Material is built from the loaded asset, so this text gets its own
                // material instance rather than the shared one.
                Text_Rank.fontMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            }

            else if (rank == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            }
            else if (rank == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            }
            else
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_rank_frame_002");
                Text_Rank.fontMaterial = new Material(TMPro.TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            }

            // The player's own row is marked with a different background when the ranking id
            // equals PlayerModel.Instance.ID.
            if (m_DWorldBossHumanRankingInfo.id == PlayerModel.Instance.ID)
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_rank_frame_001");
            }
            else
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UI_Common, "Ui_raids_frame_019");
            }
            //显示头像
            avatarItem.SetItemData(new AvatarItem.Param()
            { 
                AvatarInfo = m_DWorldBossHumanRankingInfo.avatarInfo, 
                ImageId = m_DWorldBossHumanRankingInfo.icon, 
                MedalLevel = CommonUtil.CalculateMedalLv(m_DWorldBossHumanRankingInfo.medal), 
                PlayerLevel = m_DWorldBossHumanRankingInfo.level
            });
            Text_Name.text = CommonUtil.FilterFontSizeTag(m_DWorldBossHumanRankingInfo.name, true);
            // N0 adds group separators with no decimals, so 1234567 shows as 1,234,567 under a
            // culture that uses commas.
            Text_Score.text = string.Format("{0}", m_DWorldBossHumanRankingInfo.score.ToString("N0"));//显示分数
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// With no callback stored, a click does nothing.
        /// </summary>
        private void OnItemClick()
        {
            if (m_ItemClick != null)
            {
                m_ItemClick();
            }
        }
        private void OnSettingLanguageChange()
        {
            
        }

        #region MonoSkin 方式
        /// <summary>
        /// This leaves every field unset, so SetMonoSkin must run before SetData or Show.
        /// </summary>
        public WorldBossRankItem() { }
        //component构造函数
        public WorldBossRankItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (null != monoSkin)
            {
                SetMonoSkin(monoSkin);
            }
        }
        //MonoSkin构造函数
        public WorldBossRankItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        //初始化绑定monoSkin的Component
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // bindData is set so that GetByComponent can later return this same instance for the
            // GameObject.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;

            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            ImageBg = monoSkin.GetComponentInMonoSkin<Image>("ImageBg");
            Image_Rank = monoSkin.GetComponentInMonoSkin<Image>("Image_Rank");
            Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");

            // This runs last because Start uses GameButton_Item, which is looked up just above.
            AfterSetMonoSkin();
        }
        //执行Start()的方法
        public void AfterSetMonoSkin()
        {
            Start();
            // Each call adds the listeners and the destroy handler again, so it should run once
            // per skin.
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        //对象不为空且GameObject不为空
        public static implicit operator bool(WorldBossRankItem value)
        {
            // This is true only for a non-null item whose monoSkin passes Unity's object check,
            // which fails for a null or destroyed component.
            return null != value && value.monoSkin;
        }
        //通过Component得到脚本自身的实例，和普通的脚本实例调用方法一样
        public static WorldBossRankItem GetByComponent(GameObject go)
        {
            // If the skin already holds a WorldBossRankItem, that instance is returned; otherwise
            // a new one is built and bound to the skin.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (null != monoSkin)
            {
                if (monoSkin.bindData is WorldBossRankItem)
                {
                    return monoSkin.bindData as WorldBossRankItem;
                }
            }
            return new WorldBossRankItem(monoSkin);
        }
        #endregion
    }
}
