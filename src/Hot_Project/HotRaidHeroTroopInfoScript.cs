/*
 * Shows one hero slot of a raid team: the hero card, the troop it carries and its artifact, each
 * built from its own prefab under a container and scaled to 0.88. GetListItemBox loads the slot
 * prefab, adds it under a parent and wraps it. initUI then stores the index, team id, open type
 * and callbacks, and either shows the no-data button or runs initHero, initTroops and initArtifact
 * in turn. Each of those clears its container first, so a repeat call with hero data replaces the
 * earlier children. SetMonoSkin stores the wrapper in the skin's bindData so GetByComponent can
 * reuse it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class HotRaidHeroTroopInfoScript
    {
        #region Variables
        private HeroData heroData;
        private TroopData troopData;
        private ArtifactData artifactData;

        private Action<int> showAllTroop;
        private OpenHeroInfoType openHeroInfoType = OpenHeroInfoType.OPENTYPE_SHOW_ALL;
        private Action OnClickHero;
        private bool isshowTeam = false;

        private RaidsHeroItemInfoScript HeroItem;
        private EditTeamTroopsItem TroopsItem;
        private EditTeamArtifactItem ArtifactItem;

        private int position = 0;

        private int CurteamID = 0;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public GameButton GameButton_NoData;
        public RectTransform Transform_Hero;
        public GameObject Transform_Troops;
        public GameObject Transform_Artifact;

        #endregion

        #region Instantiate Prefab

        public void initUI(int index, HeroData data, System.Action onClickHero, System.Action<int> onClickTroop, int CurteamID = 0, OpenHeroInfoType openHeroInfoType = OpenHeroInfoType.OPENTYPE_SHOW_ALL)
        {
            // The zero-based list index becomes a one-based position, so index 0 reaches the hero
            // card as position 1.
            position = index + 1;
            this.openHeroInfoType = openHeroInfoType;

            Transform_Troops.SetActive(true);
            heroData = data;
            this.CurteamID = CurteamID;

            showAllTroop = onClickTroop;
            OnClickHero = onClickHero;

            // With no hero, only the no-data button is shown and nothing below runs; the three
            // init methods rely on heroData being non-null.
            GameButton_NoData.gameObject.SetActive(heroData == null);
            if (heroData == null)
            {
                return;
            }

            initHero();
            initTroops();
            initArtifact();
        }
        #endregion

        #region UI Events
        private void initHero()
        {
            // Immediate clearing removes the old card in this frame, before the new one is added
            // under the same parent.
            UnityUtil.ClearChildrenImmediate(Transform_Hero);
            HeroItem = RaidsHeroItemInfoScript.GetHeroItem(Transform_Hero.gameObject, "Hot/Window_Raids/HeroItem", 0.88f);
            HeroItem.IniUI(heroData,
                openHeroInfoType,
                OpenHeroInfoFrom.FromPlayerTeam,
                OnClickHero,
                CurteamID: CurteamID,
                position: position);
        }

        private void initTroops()
        {
            UnityUtil.ClearChildrenImmediate(Transform_Troops.transform);
            // A hero without a carried troop leaves the troop container empty after the clear.
            if (heroData.carryTroop != null)
            {
                troopData = heroData.carryTroop;

                TroopsItem = EditTeamTroopsItem.GetEditTeamTroopsItem(Transform_Troops, "Hot/Window_EditTeam/EditTeamTroopsItem");
                TroopsItem.transform.localScale = Vector3.one * 0.88f;
                TroopsItem.InitUI(troopData, OpenTroopItemType.FromShow, CurteamID: CurteamID);
            }
        }

        private void initArtifact()
        {
            UnityUtil.ClearChildrenImmediate(Transform_Artifact.transform);
            // The artifact item is built whether or not the hero carries an artifact; the possibly
            // null data is passed along with AS_ShowEmpty.
            artifactData = heroData.carryArtifact;
            ArtifactItem = EditTeamArtifactItem.GetEditTeamArtifactItem(Transform_Artifact);

            ArtifactItem.transform.localScale = Vector3.one * 0.88f;
            ArtifactItem.SetData(artifactData, ArtifactState.AS_ShowEmpty, CurteamID: CurteamID);
        }
        #endregion

        public static HotRaidHeroTroopInfoScript GetListItemBox(GameObject parent)
        {
            // The prefab is loaded synchronously and instantiated under the parent before it is
            // wrapped.
            GameObject gameObject = AssetResourceManager.SyncLoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_Raids/PlayerInfoHeroTroopItem"));
            gameObject = UGUIHelper.AddChild(parent, gameObject, true);
            return GetByComponent(gameObject);
        }

        public HotRaidHeroTroopInfoScript()
        {
        }

        public HotRaidHeroTroopInfoScript(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public HotRaidHeroTroopInfoScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            GameButton_NoData = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_NoData");
            Transform_Hero = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Hero");
            Transform_Troops = monoSkin.GetGameObject("Transform_Troops");
            Transform_Artifact = monoSkin.GetGameObject("Transform_Artifact");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(HotRaidHeroTroopInfoScript value)
        {
            // True only for an existing wrapper that is bound to a skin.
            return value != null && value.monoSkin != null;
        }

        public static HotRaidHeroTroopInfoScript GetByComponent(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            // Reuses the wrapper already bound to the skin if there is one; otherwise a new one is
            // built on the skin and binds itself to it.
            if (skin != null && skin.bindData is HotRaidHeroTroopInfoScript)
                return skin.bindData as HotRaidHeroTroopInfoScript;
            return new HotRaidHeroTroopInfoScript(skin);
        }
    }
}
