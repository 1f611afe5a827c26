/*
 * Shows the remaining round count as localized text and, when the button is clicked, a localized
 * tip just below it. SetMonoSkin finds both nodes and then calls Awake, which adds the click
 * listener, so each SetMonoSkin call adds one more listener.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hot_Project
{
	public class RoundLimit
	{
		public MonoSkin monoSkin;
		public GameObject gameObject;
		public Transform transform;
		public TextMeshProUGUI Text_RoundRemain;
		public GameButton btn;

        public RoundLimit()
        {
        }

        public RoundLimit(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public RoundLimit(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Text_RoundRemain = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_RoundRemain");
            btn = monoSkin.GetComponentInMonoSkin<GameButton>("btn");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        public static implicit operator bool(RoundLimit value)
        {
            return value != null && value.monoSkin;
        }

        public static RoundLimit GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is RoundLimit)
            {
                return monoSkin.bindData as RoundLimit;
            }
            return new RoundLimit(monoSkin);
        }

        void Awake()
		{
			btn.onEnableClick.AddListener(this.OnClick);
		}

		private void OnClick()
		{
			// The tip is anchored 1 world unit below the button's position.
			TipManager.Instance.ShowCommonTip("", LanguageManager.Instance.GetLanguageText("battle_steplimit_tips2"), new Vector2(btn.transform.position.x, btn.transform.position.y - 1f), 0.5f);
		}

		/// <summary>
		/// remainRound fills the argument slot of the localized template.
		/// </summary>
		public void SetRemainRound(int remainRound)
		{
			Text_RoundRemain.text = LanguageManager.Instance.GetLanguageText("battle_steplimit_tips1", new object[]
			{
				remainRound
			});
		}
	}
}
