/*
 * Drives one ranked row in a list of league members' damage totals, bound to a MonoSkin rather
 * than being a Unity component itself. SetMonoSkin looks up the child widgets by name, stores this
 * wrapper in the skin's bindData and wires the click listener through Start, which is undone by
 * the skin's destroy event. SetData then stores a zero-based index, the member record and an
 * optional callback, and UpdateView fills every widget from them.
 */
using System;
using HotMsg;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    // WorldBossAllianceDamageItem
    public class WorldBossAllianceDamageItem
    {
        public GameButton GameButton_Item;
        public TextMeshProUGUI Text_Rank;
        public AvatarItem avatarItem;
        public TextMeshProUGUI Text_Name;
        public TextMeshProUGUI Text_Damage;
        public TextMeshProUGUI Text_AttackCount;

        private Action onItemClick;
        private int m_Index;
        private DWordBossLeagueMemberInfo m_DWordBossLeagueMemberInfo;

        /// <summary>
        /// The class derives from nothing, so Unity never calls this; AfterSetMonoSkin invokes it
        /// once the button has been looked up.
        /// </summary>
        private void Start()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
        }

        /// <summary>
        /// Runs through monoSkin.OnDestoryEvent and removes the same listener Start added.
        /// </summary>
        private void OnDestroy()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
        }

        /// <summary>
        /// Replaces any earlier callback, so passing null turns off clicks for a reused row.
        /// </summary>
        public void SetData(int index, DWordBossLeagueMemberInfo dWordBossLeagueMemberInfo, Action callback = null)
        {
            m_Index = index;
            m_DWordBossLeagueMemberInfo = dWordBossLeagueMemberInfo;
            onItemClick = callback;
            UpdateView();
        }

        public void UpdateView()
        {
            // The index is zero-based, so index 0 shows rank "1".
            Text_Rank.text = string.Format("{0}", m_Index + 1);
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = m_DWordBossLeagueMemberInfo.avatarInfo,
                ImageId = m_DWordBossLeagueMemberInfo.image,
                MedalLevel = CommonUtil.CalculateMedalLv(m_DWordBossLeagueMemberInfo.medal),
                PlayerLevel = -1,
            });
            Text_Name.text = m_DWordBossLeagueMemberInfo.name;
            // Both counts go into localized format strings rather than being printed raw.
            Text_Damage.text = LanguageManager.Instance.GetLanguageText("mythTitanUnionDamage_num", m_DWordBossLeagueMemberInfo.attackTotal);
            Text_AttackCount.text = LanguageManager.Instance.GetLanguageText("mythTitanUnionATKtimes_num", m_DWordBossLeagueMemberInfo.attackCount);
        }

        private void OnItemClick()
        {
            // The callback is optional in SetData, hence the null check.
            if (onItemClick != null)
            {
                onItemClick();
            }
        }

        // 导出构造函数
        public WorldBossAllianceDamageItem()
        {
        }

        // 导出构造函数
        public WorldBossAllianceDamageItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            // Without a MonoSkin the widget fields stay null and no listener is attached.
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        // 导出构造函数
        public WorldBossAllianceDamageItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this lets GetByComponent hand back this wrapper instead of building another.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            // These names must match the skin's registered child names or the fields come back
            // unset.
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
            Text_Damage = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Damage");
            Text_AttackCount = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_AttackCount");

            // Must follow the lookups, because Start reads GameButton_Item.
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(WorldBossAllianceDamageItem value)
        {
            // Relies on Unity's bool conversion of monoSkin, so a destroyed skin makes the wrapper
            // read false.
            return value != null && value.monoSkin;
        }

        public static WorldBossAllianceDamageItem GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                // Reusing the bound wrapper avoids adding a second click listener to the same
                // button.
                if (monoSkin.bindData is WorldBossAllianceDamageItem)
                    return monoSkin.bindData as WorldBossAllianceDamageItem;
                return new WorldBossAllianceDamageItem(monoSkin);
            }

            return null;
        }
    }
}
