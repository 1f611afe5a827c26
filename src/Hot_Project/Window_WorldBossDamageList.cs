/*
 * Shows a scrolling list of alliance members' world boss damage, read from the league rank info
 * held by the WorldBossModel singleton. OnInit binds the child widgets and registers the row
 * factory with the LoopListView2. OnData fills the list once. While the window is open, the
 * ApplicationCMD_UpdateDataWorldBossDamageList notification runs the same refresh. Listeners are
 * added in OnOpen and removed in OnClose, so button clicks and notifications only reach this
 * window while it is shown. Each row is built on demand by OnMemberItemByIndex and can open a
 * player info window for its member.
 */
using System.Collections.Generic;
using HotMsg;
using SuperScrollView;
using UnityEngine.Events;

namespace Hot_Project
{
	public class Window_WorldBossDamageList : UIWindow
	{
		//ؼ
		private GameButton GameButton_Close;
		private UnityEngine.GameObject Rect_Members;
		private LoopListView2 LoopListView_Member;
		private GameButton GameButton_Confirm;

		/// <summary>
		/// Holds the model's member list, not a copy of it. It stays null until UpdateData finds
		/// rank info, which is why the row factory checks it.
		/// </summary>
		private List<DWordBossLeagueMemberInfo> m_WorldBossDamageList;

		/// <summary>
		/// Mask over the scroll viewport. It is switched off while a row is created, switched back
		/// on and re-ranged after, and cleared when the window closes.
		/// </summary>
		private UIMask uiMask;
		//ʼ
		protected override void OnInit()
		{
			base.OnInit();
			this.Effect = new ScaleBackEffect();
			Init();
			InitData();
		}

		protected override void OnData()
		{
			base.OnData();
			OpenData();
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			AddListener();
		}

		protected override void OnClose()
		{
			base.OnClose();
			uiMask.ClearRange();
			RemoveListener();
		}

		//ݳʼ
		private void Init()
		{
			GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
			Rect_Members = FindChild("Rect_Members");
			LoopListView_Member = FindChildComponent<LoopListView2>("Scroll View");
			GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");

			uiMask = FindChildComponent<UIMask>("Rect_Members/Scroll View/Viewport");
		}

		private void InitData()
		{
			// No item count is given here; UpdateData sets it later. Until then
			// OnMemberItemByIndex returns null for every index.
			LoopListView_Member.InitListView(-1, this.OnMemberItemByIndex);
		}

		//ע첻ɾеϢ
		private void AddListener()
		{
			GameButton_Close.onEnableClick.AddListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
			NotificationManager.Instance.Add("ApplicationCMD_UpdateDataWorldBossDamageList", UpdateData);
		}

		//ע
		private void RemoveListener()
		{
			GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
			GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
			NotificationManager.Instance.Remove("ApplicationCMD_UpdateDataWorldBossDamageList", UpdateData);
		}

		//ݳʼ
		private void OpenData()
		{
			UpdateData();
		}

		private void UpdateData()
		{
			// If either the rank info or its member list is null, the previous list and shown rows
			// stay as they were.
			if (null == HotSingleton<WorldBossModel>.Instance.mSCWorldBossLeagueRankInfo) return;
			if (null == HotSingleton<WorldBossModel>.Instance.mSCWorldBossLeagueRankInfo.dWordBossLeagueMemberInfo) return;
			m_WorldBossDamageList = HotSingleton<WorldBossModel>.Instance.mSCWorldBossLeagueRankInfo.dWordBossLeagueMemberInfo;

			// Resizes the list to the member count. RefreshAllShownItem then rebuilds the visible
			// rows, so a notification still shows new data when the count is unchanged.
			LoopListView_Member.SetListItemCount(m_WorldBossDamageList.Count, true);
			LoopListView_Member.RefreshAllShownItem();
		}

		private LoopListViewItem2 OnMemberItemByIndex(LoopListView2 listView, int index)
		{
			// Rejects negative indexes, indexes past the end, and calls made before any data has
			// arrived.
			if (index < 0 || null == m_WorldBossDamageList || index >= m_WorldBossDamageList.Count)
			{
				return null;
			}

			// The mask is off while the "Item" row is taken and filled, then turned back on and
			// refreshed so its range includes the new row.
			uiMask.enabled = false;
			LoopListViewItem2 item = listView.NewListViewItem("Item");
			WorldBossAllianceDamageItem script = WorldBossAllianceDamageItem.GetByComponent(item.gameObject);
			if (script != null)
			{
				// The lambda captures this local, so each row's callback opens info for its own
				// member id rather than the last index.
				DWordBossLeagueMemberInfo client2object = m_WorldBossDamageList[index];
				script.SetData(index, client2object, () =>
				{
					// Opens the member's info as an alliance member who is not a robot, passing
					// along this window's type and Data.
					WindowMemoryManager.ShowWindow(HotWindowType.Window_WorldBossDamageList, this.Data, WindowID.WindowID_Info, new Window_RaidPlayerInfo.Param
					{
						targetId = client2object.id,
						isRobot = false,
						OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromAlliance
					});
				});
			}

			uiMask.enabled = true;
			uiMask.RefreshRange();
			return item;
		}

		private void HideWindow()
		{
			WindowMemoryManager.HideWindow(HotWindowType.Window_WorldBossDamageList);
		}
		//رհť¼
		private void OnCloseClick()
		{
			HideWindow();
		}

		//ȷťö¼
		private void OnConfirmClick()
		{
			HideWindow();
		}

	}
}
