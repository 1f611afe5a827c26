/*
 * Shows one hero in a confirmation popup and runs the caller's callback when the player chooses to
 * switch. The opener passes a Param as the window data, and OnData stores it. OnOpen looks up the
 * hero by that id and fills the hero item. Close and Cancel only hide the window, while Switch
 * runs the confirm callback first and then hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
	public class Window_ChangeTroopTwice_New : UIWindow
	{
		#region UI Variable

		private GameButton GameButton_Close;
		private GameObject Rect_HeroItem;
		private GameButton GameButton_Cancel;
		private GameButton GameButton_Switch;
		#endregion Initialize



        /// <summary>
        /// Window data supplied by the opener. OnData unboxes Data straight to this struct, so null
        /// or any other type throws there.
        /// </summary>
        public struct Param
		{
            public int heroId;
            public Action confirmCallback;
        }

        #region Engine main line
		Param param;
		HeroItem_New heroItem;
		protected override void OnInit()
		{
			base.OnInit();
			Effect = new ScaleBackEffect();
			Rect_HeroItem = FindChild("Rect_HeroItem");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			GameButton_Cancel = FindChildComponent<GameButton>("GameButton_Cancel");
	 		GameButton_Switch = FindChildComponent<GameButton>("GameButton_Switch");
			GameButton_Close.onEnableClick.AddListener(closeUI);
			GameButton_Cancel.onEnableClick.AddListener(closeUI);
			GameButton_Switch.onEnableClick.AddListener(changeTroop);
		}

		protected override void OnData()
		{
			base.OnData();
			param = (Param)Data;
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			// The hero item is obtained from Rect_HeroItem and filled on every open, so it always
			// shows the hero id of the Param currently held.
			heroItem = HeroItem_New.GetHeroItem(Rect_HeroItem);
			HeroData hero = HeroModel.Instance.GetDataByKey(param.heroId);
			heroItem.IniUI(hero, OpenHeroInfoType.TroopInfo, false);
		}

		protected override void OnClose()
		{
			base.OnClose();
		}
		#endregion

		private void closeUI()
		{
			WindowManager.HideWindow(WindowID.Window_ChangeTroopTwice_New);
		}

		private void changeTroop()
		{
			// The callback runs before the window is hidden, through EventHelper rather than a
			// direct invoke.
			EventHelper.Instance.Do(param.confirmCallback);
			closeUI();
		}

	}
}
