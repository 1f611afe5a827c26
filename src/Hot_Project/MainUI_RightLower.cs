/*
 * Controls the right-lower area of the main UI. It owns a bottom menu and a button list and
 * forwards Show, Hide and OnUpdate to them. It also runs a small chat preview backed by a
 * LoopListView2. Whether the preview is open is stored in PlayerPrefs and restored by
 * RequestChatData, which shows a loading state. OnAddRoomMsgInfo then points messageInfos at the
 * NewChatModel list for the current room type and switches between the message list and the
 * no-message panel. The chat button toggles the preview and saves the new state.
 */
using LitJson;
using msg;
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Hot_Project
{
	public class MainUI_RightLower
	{
		private MainUI_BottomMenu bottomMenu;

		private MainUI_RightLowerButtonList buttonList;

		private GameObject mGameObject;

		/// <summary>
		/// Tween on the "Anim" child that PlayTween runs forward or backward.
		/// </summary>
		private UTweenPosition uTweenPositionRightLower;

		private GameButton GameButton_Menu;

		private Transform menuFront;

		private GameButton GameButton_Chat;

		private GameObject mChatObject;

		private LoopListView2 mLoopListView;

		private GameButton GameButton_ChatContent;

		private GameObject mNoMsg;

		private GameObject mLoading;

		private GameObject mChatContent;

		private GameButton GameButton_GiftChain;

		/// <summary>
		/// Set when the player toggles chat. onChatNotOpen shows the closed-function dialog only
		/// after such a click, then clears it.
		/// </summary>
		private bool isClickChat;

		/// <summary>
		/// PlayerPrefs key: 1 while the preview is open, 0 or missing when it is closed.
		/// </summary>
		private string PrefChatContent = "chat_content";

		/// <summary>
		/// PlayerPrefs key read by RequestChatDataAfterAllianceMsg; a missing value counts as 1.
		/// </summary>
		private string PreChatType = "chat_type";

		/// <summary>
		/// After OnAddRoomMsgInfo this refers to a NewChatModel list rather than a copy. Until then
		/// it is empty, so the list view gets no items.
		/// </summary>
		private List<msg.DZChatMessageInfo> messageInfos = new List<msg.DZChatMessageInfo>();

		public MainUI_RightLower(GameObject gameObject)
		{
			mGameObject = gameObject;
			bottomMenu = new MainUI_BottomMenu(mGameObject);
			buttonList = new MainUI_RightLowerButtonList(GameObjectUtil.FindChild(mGameObject, "Anim/LayoutButtonList"), 
				mGameObject.transform.parent);
			GameButton_Menu = mGameObject.FindChildComponent<GameButton>("Anim/Rect_Menu/GameButton_Menu");
			menuFront = GameButton_Menu.transform.Find("Menu_Front");
			// The menu icon starts rotated -60 degrees; onHandleMenu passes it to the bottom menu.
			menuFront.localRotation = Quaternion.Euler(0f, 0f, -60f);
			GameButton_Chat = mGameObject.FindChildComponent<GameButton>("Anim/Rect_Chat/GameButton_Chat");
			mChatObject = mGameObject.FindChild("Anim/chat_content");
			mNoMsg = mGameObject.FindChild("Anim/chat_content/no_msg");
			mLoading = mGameObject.FindChild("Anim/chat_content/Rect_Ut");
			mChatContent = mGameObject.FindChild("Anim/chat_content/Viewport");
			GameButton_GiftChain = mGameObject.FindChildComponent<GameButton>("Anim/LayoutButtonList/Rect_GiftChain/GameButton");
			mLoopListView = mGameObject.FindChildComponent<LoopListView2>("Anim/chat_content");
			GameButton_ChatContent = mChatObject.GetComponent<GameButton>();
			GameButton_ChatContent.IsPlayAnim = false;
			uTweenPositionRightLower = GameObjectUtil.FindChild(mGameObject, "Anim").GetComponent<UTweenPosition>();
			GameButton_GiftChain.onEnableClick.AddListener(onGiftChain);
			GameButton_Menu.onEnableClick.AddListener(onHandleMenu);
			GameButton_Chat.onEnableClick.AddListener(onHandleClickChat);
			// A click on the disabled chat button opens the unlock tip instead.
			GameButton_Chat.onUnEnableClick.AddListener(onHandleUnEnableClickChat);
			GameButton_ChatContent.onEnableClick.AddListener(onHandleClickChatContent);
			// The real item count is set later by SetListItemCount in OnAddRoomMsgInfo.
			mLoopListView.InitListView(-1, OnGetItemByIndex);
			// The preview cannot be scrolled by the player; only code moves it.
			mLoopListView.ScrollRect.vertical = false;
			mLoopListView.ScrollRect.horizontal = false;
			Init();
		}

		public void Init()
		{
			RequestChatData();
		}

		private void onGiftChain()
		{
			WindowManager.ShowWindow(6501);
		}

		public void Show()
		{
			bottomMenu.Show();
			buttonList.Show();
			// Requests fresh chat state when the model asks for it; otherwise it only asks
			// listeners to redraw the preview.
			if (Singleton<NewChatModel>.Instance.isNeedRequest)
			{
				RequestChatData();
			}
			else
			{
				NotificationManager.Instance.Notify("ApplicationCMD_CHAT_UPDATE_MAIN_MSG", new object[0]);
			}
			// Chat and menu buttons stay hidden during a forced guide.
			GameButton_Chat.transform.parent.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
			GameButton_Menu.transform.parent.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsForceGuide);
		}

		public void Hide()
		{
			bottomMenu.Hide();
			buttonList.Hide();
		}

		public void RequestChatData()
		{
			int preChatType = CommonUtil.GetPreChatType();
			Singleton<NewChatModel>.Instance.roomType = (ChatType)preChatType;
			// Restores an open preview in the loading state; content stays hidden until
			// OnAddRoomMsgInfo runs.
			if (PlayerPrefs.GetInt(PrefChatContent, 0) == 1)
			{
				mChatObject.SetActive(true);
				mLoading.SetActive(true);
				mChatContent.SetActive(false);
				mNoMsg.SetActive(false);
			}
			else
			{
				mChatObject.SetActive(false);
			}
			// Handles a pending chat login result once, then clears the flag.
			if (Singleton<NewChatModel>.Instance.isChatLoginResult)
			{
				NotificationManager.Instance.Notify("ApplicationCMD_CHAT_UPDATE_MAIN_MSG");
				Singleton<NewChatModel>.Instance.isChatLoginResult = false;
			}
		}

		public void RequestChatDataAfterAllianceMsg()
		{
			// Does nothing while the stored chat type is 1 or unset.
			if (PlayerPrefs.GetInt(PreChatType, 1) == 1)
			{
				return;
			}
			int preChatType = CommonUtil.GetPreChatType();
			Singleton<NewChatModel>.Instance.roomType = (ChatType)preChatType;
			if (PlayerPrefs.GetInt(PrefChatContent, 0) == 1)
			{
				mChatObject.SetActive(true);
				mLoading.SetActive(true);
				mChatContent.SetActive(false);
				mNoMsg.SetActive(false);
				NotificationManager.Instance.Notify("ApplicationCMD_CHAT_UPDATE_MAIN_MSG");
			}
			else
			{
				mChatObject.SetActive(false);
			}
		}

		public void CheckFunctionBtnOpen()
		{
			bottomMenu.CheckFunctionBtnOpen();
			int needLevel = ConfGameFunction.Get("chat").needLevel;
			// The level gate both enables the button and force-closes the preview below the
			// required level.
			GameButton_Chat.SetButtonEnable(PlayerModel.Instance.Level >= needLevel);
			if (PlayerModel.Instance.Level < needLevel)
			{
				mChatObject.SetActive(false);
			}
			// The gift chain entry shows only when the switch is on and a customized gift package
			// exists.
			GameButton_GiftChain.transform.parent.gameObject.SetActive(Singleton<ApplicationModel>.Instance.GiftChainSwitch && Singleton<CustomizedGiftPackageModel>.Instance.ContainCustomizedGiftPackage());
		}

		private void GetChatMsg()
		{
			Singleton<ChatNetManager>.Instance.RequestChatMsg();
		}

		private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
		{
			// Out-of-range indices and null entries give null, so the view creates no item.
			if (index < 0 || index >= messageInfos.Count)
			{
				return null;
			}
			msg.DZChatMessageInfo data = messageInfos[index];
			if (data == null)
			{
				return null;
			}
			LoopListViewItem2 loopListViewItem = listView.NewListViewItem("ItemPrefab1");
			ChatListItemMain component = loopListViewItem.GetComponent<ChatListItemMain>();
			if (!loopListViewItem.IsInitHandlerCalled)
			{
				loopListViewItem.IsInitHandlerCalled = true;
			}
			component.SetItemData(data, index);
			return loopListViewItem;
		}

		public void OnPlayerLeaveAlliance()
		{
			// Leaving an alliance falls back to the Monster room, saves type 1, drops alliance
			// messages and redraws.
			Singleton<NewChatModel>.Instance.roomType = ChatType.Monster;
			CommonUtil.SetPreChatType(1);
			Singleton<NewChatModel>.Instance.allianceChatList.Clear();
			Singleton<NewChatModel>.Instance.allianceOriChatList.Clear();
			OnAddRoomMsgInfo();
		}

		public void OnAddRoomMsgInfo()
		{
			// The login flag is cleared even when the preview is closed and nothing is drawn.
			Singleton<NewChatModel>.Instance.isChatLoginResult = false;
			if (!mChatObject.activeInHierarchy)
			{
				return;
			}
			// Any other room type leaves messageInfos pointing at its previous list.
			if (Singleton<NewChatModel>.Instance.roomType == ChatType.Monster)
			{
				messageInfos = Singleton<NewChatModel>.Instance.mainUIChatMsgList;
			}
			else if (Singleton<NewChatModel>.Instance.roomType == ChatType.Alliance)
			{
				messageInfos = Singleton<NewChatModel>.Instance.allianceChatList;
			}
			if (messageInfos.Count > 0)
			{
				mLoading.SetActive(false);
				mNoMsg.SetActive(false);
				mChatContent.SetActive(true);
				// Sets the count without resetting position, then scrolls toward the end of the
				// list.
				mLoopListView.SetListItemCount(messageInfos.Count, false);
				mLoopListView.MovePanelToItemIndex(messageInfos.Count, 0f);
			}
			else
			{
				mLoopListView.SetListItemCount(0, true);
				mLoading.SetActive(false);
				mChatContent.SetActive(false);
				mNoMsg.SetActive(true);
			}
		}

		public void PlayTween(bool show)
		{
			if (show)
			{
				uTweenPositionRightLower.PlayBackward();
			}
			else
			{
				uTweenPositionRightLower.PlayForward();
			}
		}

		public void ResetPosition(bool isFrom)
		{
			uTweenPositionRightLower.ResetPosition(isFrom);
		}

		private void onHandleMenu()
		{
			bottomMenu.OnHandleMenu(menuFront);
		}

		private void onHandleClickChat()
		{
			isClickChat = true;
			// Toggles the preview and saves the new state in PlayerPrefs.
			mChatObject.SetActive(!mChatObject.activeInHierarchy);
			if (mChatObject.activeInHierarchy)
			{
				// With no cached messages it asks the chat server and shows loading until
				// OnAddRoomMsgInfo fills the list.
				if (messageInfos.Count == 0)
				{
					GetChatMsg();
					mLoading.SetActive(true);
					mChatContent.SetActive(false);
					mNoMsg.SetActive(false);
				}
				else
				{
					OnAddRoomMsgInfo();
				}
				PlayerPrefs.SetInt(PrefChatContent, 1);
			}
			else
			{
				PlayerPrefs.SetInt(PrefChatContent, 0);
			}
		}

		public void onChatNotOpen()
		{
			// Both branches close the preview and save it as closed; only a player click also
			// shows the dialog.
			if (isClickChat)
			{
				mChatObject.SetActive(false);
				PlayerPrefs.SetInt(PrefChatContent, 0);
				WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
				{
					TitleID = LanguageManager.Instance.GetLanguageText("Function_close_title"),
					InfoID = LanguageManager.Instance.GetLanguageText("Function_close_text_tips"),
					OpenType = OpenTwiceNotarizeType.cancel,
					OKID = "UI_Window_HeroLevelUpResult_04"
				});
				isClickChat = false;
			}
			else
			{
				mChatObject.SetActive(false);
				PlayerPrefs.SetInt(PrefChatContent, 0);
			}
		}

		private void onHandleClickChatContent()
		{
			// Opens the full chat window only after loading has finished.
			if (!mLoading.activeInHierarchy)
			{
				WindowManager.ShowWindow(2001);
			}
		}

		private void onHandleUnEnableClickChat()
		{
			int needLevel = ConfGameFunction.Get("chat").needLevel;
			// The required level is passed into the unlock description text.
			WindowManager.ShowWindow(1130, new Window_FunctionOpenTip.Param
			{
				TitleID = "chat_unlock_panel_title_001",
				InfoID = string.Format(LanguageManager.Instance.GetLanguageText("chat_unlock_panel_desc_001", needLevel)),
				IconType = IconType.UI,
				Icon = "Ui_chat_frame_008"
			});
		}

		private void onHandleClickFaceBook()
		{
			// Opens window 1132 only when no Facebook name is stored.
			if (string.IsNullOrEmpty(PlayerModel.Instance.FBName))
			{
				WindowManager.ShowWindow(1132);
			}
		}

		public void SetInviteAccwiz()
		{
			// The null-conditional covers calls made after Dispose has cleared bottomMenu.
			bottomMenu?.SetInviteAccwiz(menuFront);
		}

		public void OnUpdate()
		{
			buttonList.OnUpdate();
		}

		public void Dispose()
		{
			// After this, Show, Hide and OnUpdate must not be called, because they dereference
			// these fields.
			bottomMenu = null;
			buttonList = null;
		}
	}
}
