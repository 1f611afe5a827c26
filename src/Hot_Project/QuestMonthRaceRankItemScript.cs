/*
 * Manages one row of a monthly ranking list that is bound to a MonoSkin. Binding looks up the
 * row's child components by name, then hooks click and language-change listeners, which are
 * removed when the skin raises its destroy event. SetData stores the quest, one ranking entry and
 * an optional click callback, then redraws and shows the row. The redraw picks a rank badge and
 * font material from the ranking, highlights the background when the entry belongs to the local
 * player, and fills the avatar, name and score. A skin must be bound before SetData, because
 * UpdateView writes to the looked-up components.
 */
using System;
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project{
    public class QuestMonthRaceRankItemScript
    {
		/// <summary>
		/// The bound skin; its bindData points back to this wrapper, which is how GetByComponent
		/// finds and reuses it.
		/// </summary>
		public MonoSkin monoSkin;
        //my code start here
        public GameObject gameObject;
        
        public Transform transform;
        //my code end here
        public GameButton GameButton_Item;
        public  Image ImageBg;
        public  Image Image_Rank;
        public  TextMeshProUGUI Text_Rank;
        public  AvatarItem avatarItem;
        public  TextMeshProUGUI Text_Name;
        public  TextMeshProUGUI Text_Score;

        //my code start here
        private Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// Entry from the last SetData call; UpdateView reads every displayed value from it.
        /// </summary>
        private DHumanMonthRankingInfo m_DHumanMonthRankingInfo;
        //my code end here
        public QuestMonthRaceRankItemScript() {

        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise the instance stays unbound and
        /// every component field stays null.
        /// </summary>
        public QuestMonthRaceRankItemScript(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null) {
                SetMonoSkin(skin);
            }
        }

        public QuestMonthRaceRankItemScript(MonoSkin monoSkin) {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// bindData is set first so the skin maps back to this wrapper. Every component is then
        /// resolved by child name before AfterSetMonoSkin, because adding the listeners needs
        /// GameButton_Item.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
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

			AfterSetMonoSkin();
        }

		/// <summary>
		/// The class is not a MonoBehaviour, so Start is called by hand here, and OnDestroy runs
		/// through the skin's destroy event, not through Unity.
		/// </summary>
		public void AfterSetMonoSkin() {
            Start();
			monoSkin.OnDestoryEvent += this.OnDestroy;
		}
        void Start()
        {
            AddListener();
        }
        void OnDestroy()
        {
            RemoveListener();
        }
        void AddListener()
        {   
            // Button clicks are routed to OnItemClick, which forwards them to the callback given
            // to SetData.
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        void Update()
        {
            
        }
        //my code start here
        public void SetData(QuestInfo questInfo, DHumanMonthRankingInfo humanMonthRankingInfo, Action callback = null)
        {
            m_QuestInfo = questInfo;
            m_DHumanMonthRankingInfo = humanMonthRankingInfo;
            // The callback may be null; OnItemClick then ignores clicks.
            m_ItemClick = callback;
            // UpdateView reads the fields set just above, so they must be assigned first.
            UpdateView();
            Show();
        }

        /// <summary>
        /// A second call on the same object returns the wrapper already stored in bindData, so
        /// listeners are not registered twice. Otherwise a new wrapper is created, which binds the
        /// skin.
        /// </summary>
        public static QuestMonthRaceRankItemScript GetByComponent(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is QuestMonthRaceRankItemScript) {
                return skin.bindData as QuestMonthRaceRankItemScript;
            }            
            return new QuestMonthRaceRankItemScript(skin);
        }
        void UpdateView()
        {
            // Only rankings 1, 2 and 3 get their own badge sprite and material. Any other value,
            // including 0 or negative, takes the last branch. For example, ranking 7 shows "7" on
            // the Ui_rank_frame_002 sprite.
            int intRank = m_DHumanMonthRankingInfo.ranking;
            Text_Rank.text = string.Format("{0}",intRank);
            if (intRank == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_rank_frame_003");
                // new Material(source) copies the loaded asset, so the text gets its own material
                // instance and the loaded one is left unchanged.
                Text_Rank.fontMaterial = new Material( TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            }
            else if (intRank == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = new Material( TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            }
            else if (intRank == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = new Material( TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            }
            else
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_rank_frame_002");
                Text_Rank.fontMaterial = new Material( TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            }
            
            // The row gets the highlighted background only when the entry's id equals the local
            // player's ID.
            if(m_DHumanMonthRankingInfo.id == PlayerModel.Instance.ID)
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_rank_frame_001"); 
            }
            else
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.QuestIconType, "Ui_raids_frame_019"); 
            }
            // The medal value goes through CalculateMedalLv before it reaches the avatar, while
            // the level is passed on unchanged.
            AvatarItem.Param avatarParam = new AvatarItem.Param
            {
                AvatarInfo = m_DHumanMonthRankingInfo.avatarInfo,
                ImageId = m_DHumanMonthRankingInfo.icon,
                MedalLevel = CommonUtil.CalculateMedalLv(m_DHumanMonthRankingInfo.medal),
                PlayerLevel = m_DHumanMonthRankingInfo.level
            };
            avatarItem.SetItemData(avatarParam);

            // The name goes through FilterFontSizeTag before display.
            Text_Name.text = CommonUtil.FilterFontSizeTag(m_DHumanMonthRankingInfo.name, true);
            // "N0" adds group separators and drops decimals. For example, 1234567 becomes
            // "1,234,567" in a culture that groups with commas.
            Text_Score.text = string.Format("{0}",m_DHumanMonthRankingInfo.score.ToString("N0"));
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
        /// Nothing happens when SetData was given no callback.
        /// </summary>
        void OnItemClick(){
            if (m_ItemClick != null)
            {
                m_ItemClick();
            }
        }
        void OnSettingLanguageChange()
        {
            
        }
        //my code end here
	}
}
