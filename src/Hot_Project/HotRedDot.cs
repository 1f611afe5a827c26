/*
 * Wraps a badge view found through a MonoSkin and shows a count on it. SetMonoSkin binds the
 * wrapper to the skin and caches its number text and two symbol objects. SetData stores the badge
 * type, which RefreshPoint uses to decide how a count is shown and whether the badge is visible.
 */
using TMPro;
using UnityEngine;

namespace Hot_Project
{
	public class HotRedDot
	{
		public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public TextMeshProUGUI Text_Num;
        public GameObject Rect_Text_Symbol;
        public GameObject Rect_Battle;

        private int pointType;

		public HotRedDot()
        {

		}

		public HotRedDot(GameObject go)
        {
			MonoSkin skin = go.GetComponent<MonoSkin>();
			if (skin != null)
			{
				SetMonoSkin(skin);
			}
		}

		public HotRedDot(MonoSkin monoSkin)
        {
			SetMonoSkin(monoSkin);
		}

		public void SetMonoSkin(MonoSkin monoSkin)
		{
			monoSkin.bindData = this;
			this.monoSkin = monoSkin;
			gameObject = monoSkin.gameObject;
			transform = monoSkin.transform;

            Text_Num = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Num");
            Rect_Text_Symbol = monoSkin.GetGameObject("Rect_Text_Symbol");
            Rect_Battle = monoSkin.GetGameObject("Rect_Battle");

            AfterSetMonoSkin();
		}

		public void AfterSetMonoSkin()
		{
        }

		public static implicit operator bool(HotRedDot value)
        {
			// True only when the wrapper exists and its monoSkin converts to true, so a wrapper
			// made with the parameterless constructor tests false.
			return value != null && value.monoSkin;
		}

		public void SetData(int type)
        {
			pointType = type;
		}

		public void RefreshPoint(int num)
        {
			if (Text_Num != null)
            {
				// Counts of 100 or more, e.g. 150, show "99+". The text is updated even when
				// gameObject is null.
				if (num >= 100)
				{
					Text_Num.text = "99+";
				}
				else
				{
				    Text_Num.text = num.ToString();
				}
			}

			if (gameObject != null)
			{
				// 天梯红点逻辑
				if (pointType == HotRedDotType.RaidsTournament || pointType == HotRedDotType.RaidsTournamentMainUI)
				{
					// For these types the number is hidden: 1 shows only the symbol object, 2
					// shows only the battle object, and any positive count keeps the badge
					// visible.
					Text_Num.gameObject.SetActive(false);
					if (Rect_Text_Symbol != null && Rect_Battle != null)
					{
						Rect_Text_Symbol.SetActive(num == 1);
						Rect_Battle.SetActive(num == 2);
					}

					gameObject.SetActive(num > 0);
				}
				else if (pointType == 804)
				{
					// While that window is open, the badge's visibility is left as it was.
					if (!WindowManager.IsOpen(WindowID.Window_QuestInfo))
					{
						gameObject.SetActive(num > 0);
					}
				}
				else
				{
					gameObject.SetActive(num > 0);
				}
			}
		}

		public void RefreshPoint()
        {
			// Reads the count for pointType from the RedDotManager singleton, so SetData must have
			// been called first; otherwise type 0 is used.
			int pointCount = Singleton<RedDotManager>.Instance.GetPoint(pointType);
			RefreshPoint(pointCount);
		}
	}
}
