/*
 * Wraps a challenge panel built from a MonoSkin. Binding looks up the title and time texts and
 * three sub-item objects, then runs Awake and Start by hand, and Start wraps the three sub-items
 * into Items. SetData stores the battle pass data and refreshes the time text with the seconds
 * left until one day after the start of the current server day. Teardown runs through the skin's
 * destroy event, which calls OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using DG.Tweening;
using System.Collections.Generic;

namespace Hot_Project {
    public class BattlePassTwoChallengsItem2 {

        //Auto generated code
        public TextMeshProUGUI Text_Title;
        public TextMeshProUGUI Text_Time;
        public GameObject SubItem1;
        public GameObject SubItem2;
        public GameObject SubItem3;

        public BattlePassTwoChallengsSubItem SubItemsc1;
        public BattlePassTwoChallengsSubItem SubItemsc2;
        public BattlePassTwoChallengsSubItem SubItemsc3;

        private BattlePassTwoData m_BattlePassTwoData;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        //自定义代码写在这里
        private void Awake()
        {
            this.AddListener();
        }
        /// <summary>
        /// The class does not derive from MonoBehaviour, so Unity never calls Awake, Start, Update
        /// or OnDestroy here. AfterSetMonoSkin calls Awake and then Start, and it subscribes
        /// OnDestroy to the skin's OnDestoryEvent.
        /// </summary>
        private void Start()
        {
            // The list is cleared first because SetMonoSkin can run again on the same wrapper, and
            // without the clear the list would collect duplicates. Items has a field initializer,
            // so it already exists when the constructor reaches this point.
            Items.Clear();

            // GetByComponent reuses a wrapper already bound to each sub-object's MonoSkin, so
            // these entries share state with any other lookup of the same object.
            this.SubItemsc1 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem1);
            this.SubItemsc2 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem2);
            this.SubItemsc3 = BattlePassTwoChallengsSubItem.GetByComponent(SubItem3);

            this.Items.Add(SubItemsc1);
            this.Items.Add(SubItemsc2);
            this.Items.Add(SubItemsc3);
        }
        private void Update()
        {
        }
        private void OnDestroy()
        {
            this.RemoveListener();
        }
        private void AddListener()
        {
        }

        private void RemoveListener()
        {
        }

        public void SetData(BattlePassTwoData battlePassTwoData)
        {
            this.m_BattlePassTwoData = battlePassTwoData;

            this.UpdateView();
        }

        /// <summary>
        /// Does nothing when the object has no RectTransform.
        /// </summary>
        public void SetSizeDelta(Vector2 sizeDelta)
        {
            RectTransform rectTransform = this.gameObject.GetComponent<RectTransform>();
            if(rectTransform != null)
            {
                rectTransform.sizeDelta = sizeDelta;
            }
        }
        private void UpdateView()
        {
            this.SetEndTime();
        }

        /// <summary>
        /// Start fills this in SubItem1, SubItem2, SubItem3 order, so index 0 is always SubItem1's
        /// wrapper.
        /// </summary>
        public List<BattlePassTwoChallengsSubItem> Items = new List<BattlePassTwoChallengsSubItem>();
        private void SetEndTime()
        {
            // Does nothing until SetData supplies non-null data. The target is the start of the
            // server day plus 24 hours, and the code treats both values as milliseconds before
            // dividing down to seconds for TimeHelper.ToTimeText4.
            if(m_BattlePassTwoData != null)
            {
                DateTime dateTime = Singleton<PlayerInfoModel>.Instance.ServerTime;
                // Example: with CurrentTimestampMiSecond 10 hours past the computed day start,
                // time - curTime is 50,400,000 ms, which gives 50,400 seconds.
                long time = TimeHelper.GetCurrentTimeUnixUTC(new DateTime(dateTime.Year, dateTime.Month, dateTime.Day)) + 3600L * 1000L * 24;
                long curTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
                long count_time = (time - curTime) / 1000L;
                // A gap above one day drops one day, so 90,000 seconds becomes 3,600. A gap of
                // exactly 86,400 is kept because the test is strictly greater.
                count_time = count_time > 3600L *24? count_time - 3600L * 24 : count_time;
                this.Text_Time.text = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_challenges_daily_tasks_time"), TimeHelper.ToTimeText4((int)count_time));
            }
        }

        /// <summary>
        /// Leaves every field null, so SetMonoSkin must run before any other member is used.
        /// </summary>
        public BattlePassTwoChallengsItem2() {

        }
        /// <summary>
        /// If go has no MonoSkin, the wrapper stays unbound and its fields stay null.
        /// </summary>
        public BattlePassTwoChallengsItem2(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                this.SetMonoSkin(ms);
            }
        }
        public BattlePassTwoChallengsItem2(MonoSkin monoSkin) {
            this.SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Binds both ways: the skin's bindData points back here, which GetByComponent relies on.
        /// AfterSetMonoSkin comes last because Awake and Start use the fields looked up above.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            this.Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
            this.SubItem1 = monoSkin.GetGameObject("SubItem1");
            this.SubItem2 = monoSkin.GetGameObject("SubItem2");
            this.SubItem3 = monoSkin.GetGameObject("SubItem3");
            this.AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin() {
            this.Awake();
            this.Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        /// <summary>
        /// True only while the wrapper exists and its skin is a live Unity object.
        /// UnityEngine.Object's own bool conversion makes a destroyed skin count as false.
        /// </summary>
        public static implicit operator bool(BattlePassTwoChallengsItem2 value) {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin, so repeated lookups share
        /// one instance. Otherwise it builds a new wrapper, which binds itself through SetMonoSkin.
        /// </summary>
        public static BattlePassTwoChallengsItem2 GetByComponent(GameObject go) {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is BattlePassTwoChallengsItem2) {
                return ms.bindData as BattlePassTwoChallengsItem2;
            }
            else {
                return new BattlePassTwoChallengsItem2(ms);
            }
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
