/*
 * Wraps a UI item whose widgets are found through a MonoSkin instead of being a component itself.
 * SetMonoSkin is reached from either constructor or from GetByComponent. It looks up the title
 * text and the activate button by name and stores this wrapper as the skin's bindData. It then
 * calls Awake to subscribe the button and hooks OnDestroy to the skin's destroy event, so the
 * subscription ends with the skin. Callers pass a callback through SetData, the button click
 * invokes it, and Show and Hide toggle the bound GameObject.
 */
using System;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
	public class BattlePassTwoChallengsItem1
	{
		//Script generated begin
		public TextMeshProUGUI		Text_Title				;
		public GameButton		GameButton_Activate				;
		//Script generated end
		//Script generated begin	
		private Action m_Callback;
        //Script generated end	

        private void Awake()
        {
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
        }

        private void AddListener()
        {
            GameButton_Activate.onEnableClick.AddListener(OnActivateClick);
        }

        private void RemoveListener()
        {
            GameButton_Activate.onEnableClick.RemoveListener(OnActivateClick);
        }

        public void SetData(Action callback)
        {
            // The callback is stored before UpdateView, so a click after SetData reaches the
            // newest callback; a null callback makes clicks do nothing.
            m_Callback = callback;
            UpdateView();
        }

        private void UpdateView()
        {
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml("#D81D1D");
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        private void OnActivateClick()
        {
            if (m_Callback != null)
            {
                m_Callback();
            }
        }
        //Script generated begin
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public BattlePassTwoChallengsItem1() { }
        public BattlePassTwoChallengsItem1(GameObject go)
        {
            var tempMonoSkin = go.GetComponent<MonoSkin>();
            if (tempMonoSkin != null)
            {
                SetMonoSkin(tempMonoSkin);
            }
        }

        public BattlePassTwoChallengsItem1(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Writing the back-reference first lets GetByComponent return this same wrapper later
            // instead of building a second one, which would add a second click listener.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            GameButton_Activate = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Activate");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
            // This pairs the listener added by Awake with its removal when the skin is destroyed.
            this.monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        public static implicit operator bool(BattlePassTwoChallengsItem1 value)
        {
            // The MonoSkin test uses Unity's object truthiness, so a wrapper whose skin was
            // destroyed converts to false even though the reference itself is not null.
            return value != null && value.monoSkin;
        }

        public static BattlePassTwoChallengsItem1 GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is BattlePassTwoChallengsItem1)
            {
                return monoSkin.bindData as BattlePassTwoChallengsItem1;
            }
            return new BattlePassTwoChallengsItem1(monoSkin);
        }
        //Script generated end
    }
}
