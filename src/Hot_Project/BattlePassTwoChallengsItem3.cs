/*
 * Wraps a UI row, bound to a MonoSkin, that can show a title strip and holds three challenge
 * sub-item rows. SetMonoSkin binds the wrapper to the skin, looks up child objects by name, then
 * runs Awake and Start. Start wraps each of the three child objects in a
 * BattlePassTwoChallengsSubItem, reusing any wrapper already bound, and collects them in Items in
 * slot order 1, 2, 3. Callers then drive the row through SetData, which toggles the title, and
 * SetSizeDelta. The skin's destroy event triggers listener removal.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BattlePassTwoChallengsItem3
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public GameObject Rect_Title;
        public TextMeshProUGUI Text_Title;

        public GameObject SubItem1;
        public GameObject SubItem2;
        public GameObject SubItem3;
        public BattlePassTwoChallengsSubItem SubItemsc1;
        public BattlePassTwoChallengsSubItem SubItemsc2;
        public BattlePassTwoChallengsSubItem SubItemsc3;
        /// <summary>
        /// Set only by SetData and read by UpdateView to show or hide Rect_Title.
        /// </summary>
        bool m_IsTitle;

        /// <summary>
        /// Rebuilt on each Start, so it holds the three sub-item wrappers in slot order and callers
        /// can index them 0 to 2.
        /// </summary>
        public List<BattlePassTwoChallengsSubItem> Items = new List<BattlePassTwoChallengsSubItem>();

        #region Init
        public BattlePassTwoChallengsItem3()
        {
        }

        /// <summary>
        /// When the object has no MonoSkin, every field stays unset and the instance then converts
        /// to false.
        /// </summary>
        public BattlePassTwoChallengsItem3(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public BattlePassTwoChallengsItem3(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Setting bindData first lets GetByComponent on the same object return this instance
            // instead of building a second wrapper.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;

            Rect_Title = monoSkin.GetGameObject("Rect_Title");
            Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            SubItem1 = monoSkin.GetGameObject("SubItem1");
            SubItem2 = monoSkin.GetGameObject("SubItem2");
            SubItem3 = monoSkin.GetGameObject("SubItem3");
            // This must come after the lookups above, because Start reads SubItem1 to SubItem3.
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(BattlePassTwoChallengsItem3 value)
        {
            // Uses Unity's object-to-bool check on monoSkin, so a wrapper whose skin has been
            // destroyed also reads as false.
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin, or builds and binds a new
        /// one.
        /// </summary>
        public static BattlePassTwoChallengsItem3 GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is BattlePassTwoChallengsItem3 scp)
            {
                return scp;
            }

            return new BattlePassTwoChallengsItem3(monoSkin);
        }

        private void Awake()
        {
            AddListener();
        }

        private void Start()
        {
            // Clearing first keeps Items at exactly three entries if Start ever runs again.
            Items.Clear();
            // GetByComponent reuses a sub-item already bound to that child, so the sub-item's
            // button listeners are not added a second time.
            SubItemsc1 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem1);
            SubItemsc2 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem2);
            SubItemsc3 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem3);
           
            Items.Add(SubItemsc1);
            Items.Add(SubItemsc2);
            Items.Add(SubItemsc3);
        }
        
        private void OnDestroy()
        {
            RemoveListener();
        }

        private void AddListener()
        {

        }

        private void RemoveListener()
        {

        }
        #endregion

        public void SetData(bool isTitle)
        {
            m_IsTitle = isTitle;
            UpdateView();
        }

        public void SetSizeDelta(Vector2 sizeDelta)
        {
            // The RectTransform is looked up on each call, and nothing happens when the object has
            // none.
            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
        }

        private void UpdateView()
        {
            Rect_Title.SetActive(m_IsTitle);
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        #region OnClick
        #endregion
    }
}
