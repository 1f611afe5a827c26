/*
 * Wraps a bottom UI object: the tween on its "Anim" child slides it in or out, and Show sets its
 * visibility from the guide state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
	public class MainUI_Bottom {
		private GameObject mGameObject;

		private UTweenPosition uTweenPositionBottom;

		public MainUI_Bottom(GameObject gameObject) {
			mGameObject = gameObject;
			GameObject anim = GameObjectUtil.FindChild(mGameObject, "Anim");
			uTweenPositionBottom = anim.GetComponent<UTweenPosition>();
		}

		public void Show() {
			// Visible unless a forced guide is running with Id 160005 or lower; for example, Id
			// 160006 shows it.
			mGameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide || Singleton<GuideManager>.Instance.Id > 160005);
		}

		public void Hide() {
		}

		public void PlayTween(bool show) {
			if (show) {
				uTweenPositionBottom.PlayBackward();
			}
			else {
				uTweenPositionBottom.PlayForward();
			}
		}

		public void ResetPosition(bool isFrom) => uTweenPositionBottom.ResetPosition(isFrom);
	}
}
