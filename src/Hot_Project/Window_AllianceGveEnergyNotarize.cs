/*
 * A confirmation popup for refilling energy, whose texts depend on whether the player holds item
 * 4010. Opening the window pushes a canvas for the alliance main window onto WindowNavigator, and
 * closing it removes that canvas and clears resources. OK opens the token refill window only when
 * the item is held; in every case it then hides this popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Hot_Project
{
	public class Window_AllianceGveEnergyNotarize : UIWindow
	{
		private TextMeshProUGUI Text_Title;
		private TextMeshProUGUI Text_Info;
		private GameButton GameButton_Close;
		private GameButton GameButton_OK;
		private TextMeshProUGUI Text_OK;

		protected override void OnInit()
		{
			base.OnInit();
			Effect = new ScaleBackEffect();
			// Must run before the listener lines below, because those use the buttons that
			// bindingData finds.
			bindingData();
			GameButton_Close.onEnableClick.AddListener(onHandleClickClose);
			GameButton_OK.onEnableClick.AddListener(onhandleClickOK);
		}

		protected override void OnData()
		{
			base.OnData();
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			initUI();
			// Paired with RemoveCanvas in OnClose; each open adds one canvas and each close
			// removes one.
			WindowNavigator.AddCanvas(WindowID.WindowID_AllianceGveMain);
		}

		protected override void OnClose()
		{
			base.OnClose();
			WindowNavigator.RemoveCanvas();
			OnCloseClearRes();
		}

		#region UI绑定 事件

		private void bindingData()
		{
			Text_Title = FindChildComponent<TextMeshProUGUI>("Text_Title");
			Text_Info = FindChildComponent<TextMeshProUGUI>("Image/Text_Info");
			GameButton_OK = FindChildComponent<GameButton>("GameButton_OK");
			GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
			// Looked up under the OK button's own object, not under the window root.
			Text_OK =  FindChildComponent<TextMeshProUGUI>("Text_OK", GameButton_OK.gameObject);
		}

		private void initUI()
		{
			// If the item config is missing, none of the three texts are set.
			var itemConf = ConfItem.Get(4010);

			if (itemConf != null)
			{
				var itemData = ItemModel.Instance.GetDataByKey(4010);
				// Only the OK label differs between the two branches; the title and the body use
				// the same keys.
				if (itemData != null)
				{
					Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_BagScript_10");
					Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_body_title");
					Text_Info.text = LanguageManager.Instance.GetLanguageText("alliance_activities_body");
				}
				else
				{
                    Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
					Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_body_title");
					Text_Info.text = LanguageManager.Instance.GetLanguageText("alliance_activities_body");
				}
			}
		}

		private void onhandleClickOK()
		{
            var itemData = ItemModel.Instance.GetDataByKey(4010);
            // Without the item, OK only closes this popup.
            if (itemData != null)
			{
                // 选择已有代币补充活力
                WindowManager.ShowWindow(HotWindowType.Window_HotAddVit, new Window_HotAddVitScript.Param
				()
				{
                    itemId = 4010,
				});
			}
            WindowManager.HideWindow(HotWindowType.Window_AllianceGveEnergyNotarize);
		}

		private void onHandleClickClose()
		{
            WindowManager.HideWindow(HotWindowType.Window_AllianceGveEnergyNotarize);
		}

		#endregion
	}
}
