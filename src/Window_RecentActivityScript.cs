/*
 * Runs the recent-activity window. On init it finds its buttons and scrolling list. When given
 * data, it asks the reward record model for records and lists the ones the model already holds. It
 * refreshes when the model's reward-record notification is raised. Each list slot is filled by
 * OnAwardItemByIndex through the RecentActivityItemScript bound to that slot, and a placeholder
 * covers the empty case. Button and notification listeners exist only between OnOpen and OnClose.
 */
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_RecentActivityScript : UIWindow
{
    #region unity function
    /// <summary>
    /// Starts empty so the placeholder check and the item callback work before any records load;
    /// each UpdateData replaces the list wholesale.
    /// </summary>
    List<msg.DRewardRecord> m_DRewardRecords = new List<msg.DRewardRecord>();
    #endregion

    #region member variables
    private GameButton GameButton_Close;
    private GameButton GameButton_Help;
    private GameObject Rect_NoRecentActivity;
    private LoopListView2 LoopListView_Awards;
    private GameButton GameButton_Ok;
    #endregion

    #region init & close
    protected override void OnInit()
    {
        base.OnInit();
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
        UpdateView();
    }

    protected override void OnClose()
    {
        base.OnClose();
        RemoveListener();
    }
    #endregion

    #region private function
    private void Init()
    {
        GameButton_Close = FindChildComponent<GameButton>("Rect_Content/Rect_Top/GameButton_Close");
        GameButton_Help = FindChildComponent<GameButton>("Rect_Content/Rect_Top/Image_Help");
        Rect_NoRecentActivity = FindChild("Rect_Content/Scroll View/NoRecentActivity");
        LoopListView_Awards = FindChildComponent<LoopListView2>("Rect_Content/Scroll View");
        GameButton_Ok = FindChildComponent<GameButton>("Rect_Content/GameButton_Ok");
    }

    private void InitData()
    {
        // Starts the list before any records are known; UpdateData sets the real item count, and
        // the callback returns null for any index without a record.
        LoopListView_Awards.InitListView(-1, OnAwardItemByIndex, CommonUtil.GetSuperListViewInitParam(300));
    }

    private void AddListener()
    {
        GameButton_Close.onEnableClick.AddListener(OnCloseClick);
        GameButton_Help.onEnableClick.AddListener(OnHelpClick);
        GameButton_Ok.onEnableClick.AddListener(OnOkClick);
        // Paired with RemoveListener in OnClose, so record updates reach the window only while it
        // is open.
        NotificationManager.Instance.Add("ApplicationCMD_SCRewardRecord", OnSCRewardRecord);
    }

    private void RemoveListener()
    {
        GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
        GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
        GameButton_Ok.onEnableClick.RemoveListener(OnOkClick);
        NotificationManager.Instance.Remove("ApplicationCMD_SCRewardRecord", OnSCRewardRecord);
    }

    private void OpenData()
    {
        // The UpdateData call that follows shows the records the model holds right now;
        // OnSCRewardRecord reloads them when the notification is raised.
        Singleton<RewardRecordModel>.Instance.CSRewardRecord();
        UpdateData();
    }

    private void UpdateData()
    {
        m_DRewardRecords = Singleton<RewardRecordModel>.Instance.GetRewardRecords();
        LoopListView_Awards.SetListItemCount(m_DRewardRecords.Count);
        LoopListView_Awards.RefreshAllShownItem();
    }

    private void UpdateView()
    {
        // Recomputed on open and after each notification; OpenData only reloads the list and does
        // not touch the placeholder.
        Rect_NoRecentActivity.SetActive(m_DRewardRecords.Count <= 0);
    }

    private LoopListViewItem2 OnAwardItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || m_DRewardRecords == null || index >= m_DRewardRecords.Count)
        {
            return null;
        }

        LoopListViewItem2 item = listView.NewListViewItem("Item");
        // The list recycles slots, so GetByComponent reuses the script already bound to the slot's
        // skin, and SetData then overwrites it from the new record.
        RecentActivityItemScript itemScript = RecentActivityItemScript.GetByComponent(item.gameObject);

        msg.DRewardRecord record = m_DRewardRecords[index];
        itemScript.SetData(record);

        return item;
    }

    private void HideWindow()
    {
        WindowManager.HideWindow(WindowID.WINDOW_RECENTACTIVITY);
    }

    private void OnCloseClick()
    {
        HideWindow();
    }

    private void OnHelpClick()
    {
        string title = LanguageManager.Instance.GetLanguageText("setting_reward_show_panel_title");
        string desc = LanguageManager.Instance.GetLanguageText("setting_reward_show_panel_tips_desc_2");
        // Places the tip 1.5 world units below the help button.
        TipManager.Instance.ShowAllianceTip(title, desc, new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 1.5f));
    }

    private void OnOkClick()
    {
        HideWindow();
    }

    private void OnSCRewardRecord(object value)
    {
        // Reloads the list and the placeholder together so they agree on whether any records
        // exist.
        UpdateData();
        UpdateView();
    }

    #endregion




}
