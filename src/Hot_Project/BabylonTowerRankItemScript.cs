/*
 * Fills one row of the tower leaderboard from a server ranking entry. Like the level item, it is a
 * plain class bound to a MonoSkin that looks up its widgets by name and calls Start itself.
 * SetData stores the quest, the ranking entry and a click callback, and then UpdateView picks the
 * rank badge, the row background, the avatar and the text fields. Sprites it loads are recorded in
 * _needUnload so they can be released together.
 */
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonTowerRankItemScript
    {
        public GameButton GameButton_Item;
        public Image ImageBg;
        public Image Image_Rank;
        public TextMeshProUGUI Text_Rank;
        public AvatarItem avatarItem;
        public TextMeshProUGUI Text_Name;
        public TextMeshProUGUI Text_Score;
        public TextMeshProUGUI Text_Floor;
        private System.Action m_ItemClick;
        private QuestInfo m_QuestInfo;
        private DHumanBabelRankingInfo m_DHumanBTRankingInfo;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// Records the icon types of sprites this row loaded. OnDestroy sets it to null, and
        /// SetData rebuilds it.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        private void Start()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        private void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        private void AddListener()
        {
            this.GameButton_Item.onEnableClick.AddListener(OnItemClick);

            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        
        private void RemoveListener()
        {
            this.GameButton_Item.onEnableClick.RemoveListener(OnItemClick);

            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        private void Update()
        {
        }

        /// <summary>
        /// The material is applied to the rank number in every case. The callback runs on each row
        /// click, with no state check.
        /// </summary>
        public void SetData(QuestInfo questInfo, DHumanBabelRankingInfo humanBTRankingInfo, Material material, System.Action callback = null)
        {
            if (_needUnload == null)
                _needUnload=new RecordUnloadAssetsTable();
            m_QuestInfo = questInfo;
            m_DHumanBTRankingInfo = humanBTRankingInfo;
            m_ItemClick = callback;
            UpdateView(material);
            Show();
        }

        private void UpdateView(Material material)
        {
            int rank = m_DHumanBTRankingInfo.ranking;
            Text_Rank.text = string.Format("{0}", rank);
            // Ranks 1, 2 and 3 each get their own badge frame, and every other rank shares a
            // single frame. The number itself is always written as plain text.
            if (rank == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_rank_frame_003");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }
            else if (rank == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }
            else if (rank == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }
            else
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_rank_frame_002");
                Text_Rank.fontMaterial = material;
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }

            // The row of the local player, matched by id against PlayerModel, gets a background of
            // its own.
            if (m_DHumanBTRankingInfo.id == PlayerModel.Instance.ID)
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_rank_frame_001");
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }
            else
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.PicIcon, "Ui_raids_frame_019");
                _needUnload.AddUnloadSprite(IconType.PicIcon);
            }

            // The medal value is converted to a medal level before it reaches the avatar, while
            // the player level is passed unchanged.
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = m_DHumanBTRankingInfo.avatarInfo,
                ImageId = m_DHumanBTRankingInfo.icon,
                MedalLevel = CommonUtil.CalculateMedalLv(m_DHumanBTRankingInfo.medal),
                PlayerLevel = m_DHumanBTRankingInfo.level,
            });
            
            // The name is filtered for font-size tags before display.
            Text_Name.text = CommonUtil.FilterFontSizeTag(m_DHumanBTRankingInfo.name, true);
            // Score and floor use N0, for example 1234567 gives "1,234,567" under an English
            // culture.
            Text_Score.text = string.Format("{0}", m_DHumanBTRankingInfo.score.ToString("N0"));
            Text_Floor.text = string.Format("{0}", m_DHumanBTRankingInfo.floor.ToString("N0"));
        }
        
        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        private void OnItemClick()
        {
            if (m_ItemClick != null)
                m_ItemClick();
        }

        private void OnSettingLanguageChange()
        {
        }

        public BabylonTowerRankItemScript()
        {
        }

        public BabylonTowerRankItemScript(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public BabylonTowerRankItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Binding the row as bindData is what lets GetByComponent find it again. Listeners are
            // added in AfterSetMonoSkin, after GameButton_Item is set.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            ImageBg = monoSkin.GetComponentInMonoSkin<Image>("ImageBg");
            Image_Rank = monoSkin.GetComponentInMonoSkin<Image>("Image_Rank");
            Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Text_Floor = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Floor");
            avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(BabylonTowerRankItemScript value)
        {
            // True only when the wrapper exists and has been bound to a skin.
            return value != null && value.monoSkin != null;
        }

        public static BabylonTowerRankItemScript GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            // Returns the row already bound to the object when there is one. Otherwise it builds a
            // new wrapper from the object's skin.
            if (skin != null && skin.bindData is BabylonTowerRankItemScript)
                return skin.bindData as BabylonTowerRankItemScript;
            return new BabylonTowerRankItemScript(skin);
        }
    }
}
