/*
 * Fills one row of a world boss alliance ranking list from a ranking record and passes clicks on
 * that row on as the alliance id. A row is built around a MonoSkin: a constructor or
 * GetByComponent calls SetMonoSkin, which binds the instance to the skin, looks up each named
 * child widget, and then runs Start to register the click and language listeners. It also hooks
 * the skin's destroy event so that those listeners are removed again. Callers then pass a record
 * to SetData, which stores it, redraws the row and activates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

namespace Hot_Project
{
    public class WorldBossAllianceRankItem
    {
        public GameButton GameButton_Item;
        public UnityEngine.UI.Image ImageBg;
        public UnityEngine.UI.Image Image_Rank;
        public TextMeshProUGUI Text_Rank;
        public UnityEngine.UI.Image Image_AllianceIconBg;
        public UnityEngine.UI.Image Image_AllianceIcon;
        public TextMeshProUGUI Text_AllianceLeaderName;
        public TextMeshProUGUI Text_AllianceName;
        public TextMeshProUGUI Text_Score;

        /// <summary>
        /// Set by SetData and replaced on every call; while it is null, a click does nothing.
        /// </summary>
        private Action<long> clickCallback;

        private QuestInfo m_QuestInfo;
        private HotMsg.DWorldBossLeagueRankingInfo allianceRankingInfo;

        public MonoSkin monoSkin;
        public UnityEngine.GameObject gameObject;
        public UnityEngine.Transform transform;

        private void Start()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
        }

        private void AddListener()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        private void RemoveListener()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        /// <summary>
        /// Must run after SetMonoSkin, because UpdateView writes straight into the widget fields
        /// that SetMonoSkin fills. The callback is optional, and passing none clears any earlier
        /// one.
        /// </summary>
        public void SetData(QuestInfo questInfo,HotMsg.DWorldBossLeagueRankingInfo rankingInfo, Action<long> callback = null)
        {
            m_QuestInfo = questInfo;
            allianceRankingInfo = rankingInfo;
            clickCallback = callback;
            UpdateView();
            Show();
        }

        private void UpdateView()
        {
            // Ranks 1 to 3 each get their own frame sprite and font material. Any other value,
            // including 0, takes the last branch. For example, rank 7 gets frame 002 and the
            // HeroListInfoLevel2 material.
            var ranking = allianceRankingInfo.ranking;
            Text_Rank.text = string.Format("{0}", ranking);

            if (ranking == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_rank_frame_003");
                // new Material copies the loaded asset, so this label gets its own material
                // instance on every redraw instead of sharing the asset.
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            }
            else if (ranking == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            }
            else if (ranking == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            }
            else
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_rank_frame_002");
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            }

            // MyAllianceInfo is checked for null first, so a player with no alliance sees the
            // normal background. The highlight frame is used only when the row's id matches the
            // player's own alliance.
            if (Singleton<AllianceModel>.Instance.MyAllianceInfo != null && allianceRankingInfo.id == Singleton<AllianceModel>.Instance.MyAllianceInfo.Id)
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_rank_frame_001");
            }
            else
            {
                ImageBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_UI_atlas, "Ui_raids_frame_019");
            }

            // The banner background and the banner emblem are looked up separately in
            // ConfAllianceFlag.
            Image_AllianceIconBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Png_Flag, ConfAllianceFlag.Get(allianceRankingInfo.bannerBackgroud).image);
            var allianceFlag = ConfAllianceFlag.Get(allianceRankingInfo.banner);
            // A flag whose value is 1 hides the emblem, but its sprite is still assigned below.
            Image_AllianceIcon.gameObject.SetActive(allianceFlag.value != 1);
            Image_AllianceIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Png_Flag, allianceFlag.image);
            // If the flag image is not found among the flag PNGs, the same image name is tried in
            // the clan icon set.
            if (Image_AllianceIcon.sprite == null)
            {
                Image_AllianceIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Icon_Clan, allianceFlag.image);
            }
            Text_AllianceName.text = CommonUtil.FilterFontSizeTag(allianceRankingInfo.name, true);
            Text_AllianceLeaderName.text = string.Format(LanguageManager.Instance.GetLanguageText("alliance_leader_name_001"), CommonUtil.FilterFontSizeTag(allianceRankingInfo.leader, true));
            // N0 adds group separators and drops decimals, so 1234567 shows as "1,234,567" under a
            // culture that uses commas.
            Text_Score.text = string.Format("{0}", allianceRankingInfo.score.ToString("N0"));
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
        /// Reports the id of the record most recently given to SetData.
        /// </summary>
        private void OnItemClick()
        {
            if (clickCallback != null)
            {
                clickCallback.Invoke(allianceRankingInfo.id);
            }
        }

        private void OnSettingLanguageChange()
        {

        }

        public WorldBossAllianceRankItem() { }

        /// <summary>
        /// If the object has no MonoSkin, no widgets are bound, and the implicit bool conversion
        /// returns false.
        /// </summary>
        public WorldBossAllianceRankItem(UnityEngine.GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public WorldBossAllianceRankItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// bindData is set first so that GetByComponent can find this instance later. The widgets
        /// are resolved before AfterSetMonoSkin, because AddListener uses GameButton_Item.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;

            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            ImageBg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("ImageBg");
            Image_Rank = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Rank");
            Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            Image_AllianceIconBg = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_AllianceIconBg");
            Image_AllianceIcon = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_AllianceIcon");
            Text_AllianceLeaderName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_AllianceLeaderName");
            Text_AllianceName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_AllianceName");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            AfterSetMonoSkin();
        }

        /// <summary>
        /// The class has no Unity base type, so Unity never calls Start or OnDestroy on it. Start
        /// is called here directly, and OnDestroy runs through the skin's destroy event.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            this.Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// True only when the instance exists and its skin converts to true, so a row whose skin is
        /// gone counts as false.
        /// </summary>
        public static implicit operator bool(WorldBossAllianceRankItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reusing the instance already bound to the skin avoids registering the click and language
        /// listeners a second time.
        /// </summary>
        public static WorldBossAllianceRankItem GetByComponent(UnityEngine.GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is WorldBossAllianceRankItem)
            {
                return monoSkin.bindData as WorldBossAllianceRankItem;
            }
            return new WorldBossAllianceRankItem(monoSkin);
        }

    }//class
}//namespace
