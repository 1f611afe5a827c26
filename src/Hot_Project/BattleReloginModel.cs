/*
 * Keeps the reload push from the web server and, on reconnect, decides whether the client must
 * restart. CheckReloginUpdate compares the excel data and asset versions of
 * VmsDataManager.CompareVmsData and GameUpdateManager.VmsData. Matching versions discard the push;
 * otherwise a stored push opens a confirm dialog whose OK kicks the player.
 */
using System;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 战斗中途断线重连
    /// </summary>
    public class BattleReloginModel : HotSingleton<BattleReloginModel>
    {
        /// <summary>
        /// 热更资源重置web服返回
        /// </summary>
        public HotMsg.SCPushClientReload scPushClientReload;
        /// <summary>
        /// Overwrites any earlier push, which then stays until ClearData.
        /// </summary>
        public void SCPushClientReload(HotMsg.SCPushClientReload data)
        {
            scPushClientReload = data;
        }
        /// <summary>
        /// 检测是否热更新
        /// </summary>
        /// <returns></returns>
        public bool CheckReloginUpdate()
        {
            // Both data objects must exist and both version strings must match. In that case the
            // push is discarded and false is returned, even if one was stored.
            if (VmsDataManager.CompareVmsData != null && GameUpdateManager.VmsData != null && VmsDataManager.CompareVmsData.versionSetting.excelDataVersion.Equals(GameUpdateManager.VmsData.versionSetting.excelDataVersion) && VmsDataManager.CompareVmsData.versionSetting.assetVersion.Equals(GameUpdateManager.VmsData.versionSetting.assetVersion))
            {
                LogUtil.LogInfo("==========BattleReloginModel.CheckReloginUpdate excelDataVersion is Equals ===========");
                ClearData();
                return false;
            }
            // The push is cleared before the dialog opens, so a repeated call returns false.
            if (scPushClientReload != null)
            {
                ClearData();
                ShowTwiceNotarize();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 二次确认弹框 取消为确定
        /// </summary>
        public void ShowTwiceNotarize()
        {
            // The dialog opens in OK mode, and its OK action disconnects through KickPlayer before
            // closing the dialog.
            Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
            {
                TitleID = LanguageManager.Instance.GetLanguageText("UI_update_desc_001"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_update_desc_002"),
                OpenType = OpenTwiceNotarizeType.OK,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () =>
                {
                    Singleton<NetConnectManager>.Instance.KickPlayer();
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                }
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        public void BattleVerificationFailed()
        {
            // Shows a notice only while a push is stored, and does not clear it, so
            // CheckReloginUpdate can still act on it afterwards.
            if (scPushClientReload != null)
            {
                Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_update_desc_003"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_update_desc_004"),
                    OpenType = OpenTwiceNotarizeType.OK,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK = () =>
                    {
                      // OK only closes this notice, with no disconnect.
                      WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    }
                };
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
            }
        }
        /// <summary>
        /// 数据清空
        /// </summary>
        public void ClearData()
        {
            scPushClientReload = null;
        }
    }
}
