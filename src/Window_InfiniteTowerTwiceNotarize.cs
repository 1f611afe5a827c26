/*
 * Shows a two-button confirmation dialog whose texts and actions come from a Param passed as
 * window data. The button labels are looked up by language id, while the title and info strings
 * are shown as given. A button whose action is null just closes the dialog; otherwise its action
 * is run through EventHelper. The dialog adds a navigator canvas on open, removes it on close and
 * then disposes itself.
 */
using System;
using Hot_Project;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Window_InfiniteTowerTwiceNotarize : UIWindow
{
    private TextMeshProUGUI Text_Title;
    private TextMeshProUGUI Text_Info;
    private GameButton GameButton_Cancel;
    private GameButton GameButton_Notarize;
    private TextMeshProUGUI Text_Cancel;
    private TextMeshProUGUI Text_Notarize;
    private Param param;

    protected override void OnInit()
    {
        base.OnInit();
        Effect = new ScaleBackEffect();
        bindingData();
        // Listeners are attached once at init, not on each open.
        GameButton_Cancel.onEnableClick.AddListener(onHandleClickCancel);
        GameButton_Notarize.onEnableClick.AddListener(onHandleClickNotarize);
    }

    protected override void OnData()
    {
        base.OnData();
        param = (Param)Data;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        initUI();
        // This AddCanvas call is paired with RemoveCanvas in OnClose.
        WindowNavigator.AddCanvas(24);
    }

    protected override void OnClose()
    {
        base.OnClose();
        WindowNavigator.RemoveCanvas();
        OnCloseClearRes();
        // Dispose runs after resources are cleared. closeUI hides the window through the window
        // manager, which runs OnClose once, so the canvas is removed as well.
        Dispose();
    }

    private void bindingData()
    {
        Text_Title = FindChildComponent<TextMeshProUGUI>("Text_Title");
        Text_Info = FindChildComponent<TextMeshProUGUI>("Image/Text_Info");
        GameButton_Cancel = FindChildComponent<GameButton>("GameButton_Cancel");
        GameButton_Notarize = FindChildComponent<GameButton>("GameButton_Notarize");
        Text_Cancel = FindChildComponent<TextMeshProUGUI>("GameButton_Cancel/Text_Cancel");
        Text_Notarize = FindChildComponent<TextMeshProUGUI>("GameButton_Notarize/Text_Notarize");
    }

    private void initUI()
    {
        Text_Notarize.text = LanguageManager.Instance.GetLanguageText(param.NotarizeID);
        Text_Cancel.text = LanguageManager.Instance.GetLanguageText(param.CancelID);
        // Unlike the button labels, title and info are used as literal text, not as language ids.
        Text_Title.text = param.TitleID;
        Text_Info.text = param.InfoID;
        Text_Info.enableWordWrapping = true;
    }

    private void closeUI()
    {
        WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerTwiceNotarize);
    }

    private void onHandleClickCancel()
    {
        // This handler closes the window only when no action is set. With an action, closing is
        // left to whatever that action does.
        if (param.CancelAc == null)
        {
            closeUI();
            return;
        }
        EventHelper.Instance.Do(param.CancelAc);
    }

    private void onHandleClickNotarize()
    {
        if (param.NotarizeAc == null)
        {
            closeUI();
            return;
        }

        EventHelper.Instance.Do(param.NotarizeAc);
    }

    /// <summary>
    /// TitleID and InfoID hold display text. NotarizeID and CancelID are language ids for the
    /// button labels. A null action means the button just closes the dialog.
    /// </summary>
    public struct Param
    {
        public string TitleID;
        public string InfoID;

        public Action NotarizeAc;
        public Action CancelAc;
        public string NotarizeID;
        public string CancelID;
    }

}
