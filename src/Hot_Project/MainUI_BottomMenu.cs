/*
 * Drives the main screen's bottom menu. The constructor finds buttons, red-dot badges and two
 * sliding rows under "Anim", wires each button to open a window, and subscribes to an
 * unread-message notification. Show registers the button holders with GuideManager and the badges
 * with RedDotManager, and sets visibility from the guide state. Hide unregisters them, so the two
 * work as a pair. OnHandleMenu swaps between the two rows by chaining tweens, sharing isUp and
 * isMove with the one-shot callbacks upDown and downUp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project {
	public class MainUI_BottomMenu {
		private GameObject mGameObject;

		private UTweenPosition uTweenPositionBottom;

		private GameObject Rect_Bottom1;
		private GameObject Rect_Bottom2;
		private GameObject Image_Black1;
		private GameObject Image_Black2;
		private GameObject Image_White;

		private GameButton GameButton_Heros;
		private GameButton GameButton_Missions;
		private GameButton GameButton_Alliance;
		private GameButton GameButton_Inbox;
		private GameButton GameButton_Ranking;
		private GameButton GameButton_Shop;
		private GameButton GameButton_Options;
		private GameButton GameButton_Inventory;

		private UTweenPosition uTweenPosition1;
		private UTweenPosition uTweenPosition2;

		/// <summary>
		/// isUp is true while the first row is shown and false after the swap to the second. isMove
		/// is true from the start of a swap tween until its callback runs, and it blocks further
		/// toggles meanwhile.
		/// </summary>
		private bool isMove,isUp;

		/// <summary>
		/// Anchored positions of the two black images, captured once in the constructor; the white
		/// image is moved onto one of them when the rows swap.
		/// </summary>
		private Vector2 pos1, pos2;

		private GameObject Effect_AllianceGve;

		/// <summary>
		/// A plain GameObject rather than a RedDot, switched directly by GetUnReadMsgCount instead
		/// of through RedDotManager.
		/// </summary>
		private GameObject SetRedDot;

		private RedDot HeroListRedDot;
		private RedDot MissionRedDot;
		private RedDot InboxRedDot;
		private RedDot InventoryRedDot;
		private RedDot AllianceRedDot;
		private RedDot AllianceWarRedDot;
		private RedDot AllianceGveRedDot;
		private RedDot ShopRedDot;
		private RedDot SetNewRedDot;

		public MainUI_BottomMenu(GameObject gameObject) {
			mGameObject = gameObject;
			// Subscribed in the constructor rather than in Show, so it is not tied to the
			// Show/Hide registration cycle.
			NotificationManager.Instance.Add("ApplicationCMD_GET_UNREAD_SERVICE_MSG_COUNT", GetUnReadMsgCount);
			Rect_Bottom1 = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Bottom1");
			Rect_Bottom2 = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Bottom2");
			Image_Black1 = GameObjectUtil.FindChild(mGameObject, "Anim/Image_Black1");
			Image_Black2 = GameObjectUtil.FindChild(mGameObject, "Anim/Image_Black2");
			Image_White = GameObjectUtil.FindChild(mGameObject, "Anim/Image_White");
			GameButton_Heros = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom1/Rect_Heros/GameButton_Heros");
			// Each badge is looked up under its own button's object, so these lookups must follow
			// the button lookups.
			HeroListRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Heros.gameObject, "RedDotItem");
			GameButton_Missions = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom1/Rect_Missions/GameButton_Missions");
			MissionRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Missions.gameObject, "RedDotItem");
			GameButton_Alliance = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom1/Rect_Alliance/GameButton_Alliance");
			GameButton_Inbox = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom1/Rect_Inbox/GameButton_Inbox");
			InboxRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Inbox.gameObject, "RedDotItem");
			GameButton_Ranking = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom2/Rect_Ranking/GameButton_Ranking");
			GameButton_Shop = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom2/Rect_Shop/GameButton_Shop");
			GameButton_Options = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom2/Rect_Options/GameButton_Options");
			GameButton_Inventory = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Anim/Rect_Bottom2/Rect_Inventory/GameButton_Inventory");
			InventoryRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Inventory.gameObject, "RedDotItem");
			AllianceRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Alliance.gameObject, "RedDotItem1");
			AllianceWarRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Alliance.gameObject, "RedDotItem2");
			AllianceGveRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Alliance.gameObject, "RedDotItem3");
			ShopRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Shop.gameObject, "RedDotItem");

			GameObject anim = GameObjectUtil.FindChild(mGameObject, "Anim");
			uTweenPositionBottom = anim.GetComponent<UTweenPosition>();

			Effect_AllianceGve = GameObjectUtil.FindChild(mGameObject, "Anim/Rect_Bottom1/Rect_Alliance/effect_UI_activity_1");

			SetRedDot = GameObjectUtil.FindChild(GameButton_Options.gameObject, "RedDotItem");
			SetNewRedDot = GameObjectUtil.FindChildComponent<RedDot>(GameButton_Options.gameObject, "RedDotItem2");

			uTweenPosition1 = Rect_Bottom1.GetComponent<UTweenPosition>();
			uTweenPosition2 = Rect_Bottom2.GetComponent<UTweenPosition>();
			pos1 = Image_Black1.GetComponent<RectTransform>().anchoredPosition;
			pos2 = Image_Black2.GetComponent<RectTransform>().anchoredPosition;

			GameButton_Heros.onEnableClick.AddListener(showHeroList);
			GameButton_Inventory.onEnableClick.AddListener(showBag);
			GameButton_Missions.onEnableClick.AddListener(onHandleClickMission);
			GameButton_Alliance.onEnableClick.AddListener(onAlliance);
			GameButton_Alliance.onUnEnableClick.AddListener(onUnEnableAlliance);
			GameButton_Options.onEnableClick.AddListener(onHandleClickOptions);
			GameButton_Inbox.onEnableClick.AddListener(onHandleClickInbox);
			GameButton_Ranking.onEnableClick.AddListener(onHandleClickRank);
			GameButton_Shop.onEnableClick.AddListener(onHandleClickShop);


			isUp = true;
			isMove = false;
		}

		public void Show() {

			// The buttons' parents, not the buttons, are what the guide targets and what gets
			// hidden, so a whole holder disappears with its button.
			Transform menuFront = GameButton_Missions.transform.parent;
			Transform heroMenuFront = GameButton_Heros.transform.parent;
			Transform inboxMenuFront = GameButton_Inbox.transform.parent;

			// Hide removes these same five guide ids, so an id added here must also be removed
			// there.
			Singleton<GuideManager>.Instance.Add(170001, menuFront.GetComponent<RectTransform>());
			Singleton<GuideManager>.Instance.Add(310001, heroMenuFront.GetComponent<RectTransform>());
			Singleton<GuideManager>.Instance.Add(350001, heroMenuFront.GetComponent<RectTransform>());
			Singleton<GuideManager>.Instance.Add(420002, menuFront.GetComponent<RectTransform>());
			Singleton<GuideManager>.Instance.Add(1070002, inboxMenuFront.GetComponent<RectTransform>());

			// Hide passes these same id and RedDot pairs to RemovePoint.
			Singleton<RedDotManager>.Instance.AddPoint(301, HeroListRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(101, MissionRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(401, InboxRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(201, InventoryRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(601, AllianceRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(604, AllianceWarRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(605, AllianceGveRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(RedDotType.SetNewMainUI, SetNewRedDot);
			Singleton<RedDotManager>.Instance.AddPoint(702, ShopRedDot);
			// During a forced guide, missions appear once the guide Id passes 160004 and heroes
			// once it passes 300005. For example, Id 160005 shows missions but still hides heroes.
			// Inbox and alliance stay hidden for the whole forced guide.
			menuFront.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide || Singleton<GuideManager>.Instance.Id > 160004);
			heroMenuFront.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide || Singleton<GuideManager>.Instance.Id > 300005);
			inboxMenuFront.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
			GameButton_Alliance.transform.parent.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);

			Image_Black1.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
			Image_Black2.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
			Image_White.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
		}

		public void Hide() {

			Singleton<GuideManager>.Instance.Remove(170001);
			Singleton<GuideManager>.Instance.Remove(310001);
			Singleton<GuideManager>.Instance.Remove(350001);
			Singleton<GuideManager>.Instance.Remove(420002);
			Singleton<GuideManager>.Instance.Remove(1070002);

			Singleton<RedDotManager>.Instance.RemovePoint(301, HeroListRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(101, MissionRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(401, InboxRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(201, InventoryRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(501, InventoryRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(601, AllianceRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(604, AllianceWarRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(605, AllianceGveRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(702, ShopRedDot);
			Singleton<RedDotManager>.Instance.RemovePoint(RedDotType.SetNewMainUI, SetNewRedDot);
			// Only CheckFunctionBtnOpen turns this effect back on.
			Effect_AllianceGve.SetActive(false);
		}

		public void CheckFunctionBtnOpen() {
			int allianceLv = ConfGameFunction.Get("alliance").needLevel;
			// The level check is inclusive: with needLevel 10, a level-10 player gets the button
			// enabled. Below that level the button is disabled, and clicking it runs
			// onUnEnableAlliance instead.
			if (PlayerModel.Instance.Level >= allianceLv) {
				GameButton_Alliance.SetButtonEnable(true);
				// A null activity info counts as inactive; the effect shows only when gveStatus is
				// 2.
				if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 2){
					Effect_AllianceGve.SetActive(true);
				}
				else
				{
					Effect_AllianceGve.SetActive(false);
				}
			}
			else {
				GameButton_Alliance.SetButtonEnable(false);
				Effect_AllianceGve.SetActive(false);
			}
		}

		private void showHeroList() {
			WindowManager.ShowWindow(1202);
			// While a guide is running, this click advances it with Next after the window is
			// opened.
			if (Singleton<GuideManager>.Instance.IsGuide) {
				Singleton<GuideManager>.Instance.Next();
			}
		}

		private void showBag() {
			WindowManager.ShowWindow(1201, null, null, 1);
		}

		private void onHandleClickMission() {
			WindowManager.ShowWindow(1128);
			if (Singleton<GuideManager>.Instance.IsGuide) {
				Singleton<GuideManager>.Instance.Next();
			}
		}

		private void onAlliance() {
			Singleton<AllianceNotificationModel>.Instance.ShowAllianceWindow(null);
		}

		/// <summary>
		/// Runs when the disabled alliance button is clicked. The required level is read from
		/// config again and placed into the localized text's first placeholder, so a needLevel of
		/// 10 fills {0} with 10.
		/// </summary>
		private void onUnEnableAlliance() {
			int needlv = ConfGameFunction.Get("alliance").needLevel;
			WindowManager.ShowWindow(1130, new Window_FunctionOpenTip.Param {
				IconType = IconType.Hero,
				Icon = "Ui_main_face_btn_alliances",
				TitleID = "player_info_panel_desc_005",
				InfoID = string.Format(LanguageManager.Instance.GetLanguageText("alliance_unlock_panel_desc_001"), needlv)
			});
		}

		public void OnHandleMenu(Transform menuFront) {
			// Toggling is ignored while a guide runs without IsAccwiz set, and also while a
			// previous swap is still animating.
			if (Singleton<GuideManager>.Instance.IsGuide && !Singleton<GuideManager>.Instance.IsAccwiz) {
				return;
			}
			if (isMove) { return; }
			if (isUp) {
				// In the up state, the white marker moves to the second position and the first
				// row's tween plays forward. upDown is attached to run when that tween finishes,
				// and the menu front is turned to -25 degrees around Z.
				Image_White.GetComponent<RectTransform>().anchoredPosition = pos2;
				uTweenPosition1.PlayForward();
				isMove = true;
				uTweenPosition1.onFinished += upDown;
				menuFront.localRotation = Quaternion.Euler(0,0,-25f);
			}
			else {
				// This mirrors the up branch using the second row's tween, the downUp callback,
				// the first position and a -60 degree turn.
				Image_White.GetComponent<RectTransform>().anchoredPosition = pos1;
				uTweenPosition2.PlayForward();
				isMove = true;
				uTweenPosition2.onFinished += downUp;
				menuFront.localRotation = Quaternion.Euler(0, 0, -60f);
			}
		}

		/// <summary>
		/// Records the down state and detaches itself so later plays of this tween do not call it
		/// again. It then brings the second row in by playing that row's tween backward. isMove is
		/// already cleared at that point, so a new toggle can start during the second tween.
		/// </summary>
		private void upDown() {
			isMove = false;
			isUp = false;
			uTweenPosition1.onFinished -= upDown;
			uTweenPosition2.PlayBackward();
		}

		/// <summary>
		/// The counterpart of upDown: it records the up state, detaches itself and plays the first
		/// row's tween backward.
		/// </summary>
		private void downUp() {
			isMove = false;
			isUp = true;
			uTweenPosition2.onFinished -= downUp;
			uTweenPosition1.PlayBackward();
		}

		private void onHandleClickOptions() {
			WindowManager.ShowWindow(1131);
		}

		private void onHandleClickInbox() {	//邮件
			WindowManager.ShowWindow(WindowID.InviteEmailUI, new Window_EmailScript.Param{type = 1});
			if (Singleton<GuideManager>.Instance.IsGuide) {
				Singleton<GuideManager>.Instance.Next();
			}
		}

		private void onHandleClickRank() {
			WindowManager.ShowWindow(WindowID.WindowID_Window_Rank, new Window_RankScript.Param {
				rankType = RankType.GLOBALRANK,
			});
		}

		private void onHandleClickShop() {	//商店
			WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param {
				OpenShopType = OpenShopType.Normal,
			});
		}

		/// <summary>
		/// Acts only when the second row is showing, sending the menu back to the first row. It
		/// still passes through OnHandleMenu's guards, so it does nothing mid-swap or during a
		/// guide without IsAccwiz.
		/// </summary>
		public void SetInviteAccwiz(Transform menuFront) {
			if (!isUp) {
				OnHandleMenu(menuFront);
			}
		}


		/// <summary>
		/// 获取未读消息数,使用服务器推送感觉是最佳选择
		/// </summary>
		public void GetUnReadMsgCount(object value) {
			// A null payload counts as zero; any other value must be a boxed int, or the cast
			// throws InvalidCastException. A positive count shows the badge, while zero or a
			// negative count hides it.
			int count = value == null ? 0 : (int)value;
			if (count>0) {
				SetRedDot.gameObject.SetActive(true);
			}else {
				SetRedDot.gameObject.SetActive(false);
			}
		}
	}
}
