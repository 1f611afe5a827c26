/*
 * Fetches version settings from an update server when the game runs outside the Unity editor and
 * prompts the player if the server's Excel data version differs from the local one. RequestVmsData
 * starts a coroutine on AppEngine that sends a GET with the package name and client version, then
 * hands the response text to ParseGameVersionJson. The parse result goes into the static
 * CompareVmsData, which CheckExcelDataUpdate reads afterwards, so the check only runs after a
 * successful parse and validation. Network, HTTP and parse failures are logged and end the flow
 * without retrying.
 */
using System.Collections;
using UnityEngine.Networking;
using UnityEngine;

namespace Hot_Project
{
    using System;
    using LitJson;

    public class VmsDataManager
    {
        /// <summary>
        /// Reset to null at the start of each parse; it stays null if deserialization throws, and
        /// it keeps the parsed object even when CheckValid rejects it.
        /// </summary>
        public static GameUpdateManager.VMSData CompareVmsData;
        public static void RequestVmsData()
        {
            // In the Windows and macOS editors no request is sent, so CompareVmsData keeps
            // whatever value it already had.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                return;
            AppEngine.Instance.StartCoroutine(GetVersionInfoByWebRequest());
        }
        private static string GetUpdateUrl()
        {
            string url = GlobalConstants.GetUpdateUrl();
     
            // With base URL U, package P and client version V, the result is
            // "U?packageName=P&version=V".
            url += "?packageName=" + Application.identifier;
            url += "&version=" + GlobalConstants.ClientVersion;
            Debug.LogWarning("RUL:" + url);
            return url;
        }
        private static IEnumerator GetVersionInfoByWebRequest()
        {
            LogUtil.LogInfo("================VmsDataManager.GetVersionInfoByWebRequest==================");
            UnityWebRequest request = UnityWebRequest.Get(GetUpdateUrl());
            // UnityWebRequest.timeout is whole seconds, and the int cast truncates toward zero, so
            // 10.9 becomes 10.
            request.timeout = (int) GlobalConstants.GetHttpTimeOut();

            yield return request.SendWebRequest();

            // Transport and HTTP errors go to the failure log; only a completed request with
            // exactly code 200 is parsed, and any other code is reported as a failure.
            if (request.isNetworkError || request.isHttpError)
            {
                GetVersionInfoByWebRequestFail(request.error);
            }
            else if (request.isDone)
            {
                if (request.responseCode == 200)
                {
                    GetVersionInfoByWebRequestSuccess(request.downloadHandler.text);
                }
                else
                {
                    GetVersionInfoByWebRequestFail("request responseCode is ===" + request.responseCode.ToString());
                }
            }

            // Runs after every branch so the request's native resources are released whether it
            // succeeded or failed.
            request.Dispose();
        }

        private static void GetVersionInfoByWebRequestSuccess(string content)
        {
            ParseGameVersionJson(content, GameUpdateManager.HttpMethodEnum.POST);
        }

        public static void GetVersionInfoByWebRequestFail(string error)
        {
            LogUtil.LogInfo("VmsDataManager:" + error);
        }
        private static void ParseGameVersionJson(string json, GameUpdateManager.HttpMethodEnum methodEnum)
        {
            LogUtil.LogInfo("==========VmsDataManager.ParseGameVersionJson===========");

            CompareVmsData = null;
          
            try
            {
                // A malformed body throws here; the exception is swallowed so the null check below
                // treats it as invalid data.
                CompareVmsData = JsonMapper.ToObject<GameUpdateManager.VMSData>(json);
            }
            catch (Exception)
            {
            }

            bool isValid = false;
            if (CompareVmsData != null)
            {    
                isValid = CompareVmsData.CheckValid();
            }
               
            // Invalid data logs the raw JSON and stops before the version comparison, which needs
            // versionSetting to be present.
            if (!isValid)
            {
                LogUtil.LogError("==========VmsDataManager.Check vms data is not valid !===========str:" + json);
                return;
            }
            CheckExcelDataUpdate();
        }

        private static void CheckExcelDataUpdate()
        {
            LogUtil.LogInfo("==========VmsDataManager.CheckExcelDataUpdate===========");
            // Any mismatch triggers the prompt, whether the server version is higher or lower,
            // e.g. local 12 against server "13" or "11". int.Parse throws if the server string is
            // not an integer.
            if (GlobalConstants.ExcelDataVersion != int.Parse(CompareVmsData.versionSetting.excelDataVersion))
            {
                LogUtil.LogInfo("==========VmsDataManager.CheckExcelDataUpdate excelDataVersion need update ===========");
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("use_item_desc_error_title"),
                    InfoID = LanguageManager.Instance.GetLanguageText("system_download_filee_panel_desc_002"),
                    OpenType = OpenTwiceNotarizeType.NotarizeByBaseTip,
                    NotarizeID = "UI_Window_HeroLevelUpResult_04",
                    CancelID = "UI_Window_TwiceNotarize_08",
                    NotarizeAc = () =>
                    {
                        // Relogin data is cleared before the kick so the reconnect doesn't restore
                        // battle state tied to the old data.
                        HotSingleton<BattleReloginModel>.Instance.ClearData();
                        Singleton<NetConnectManager>.Instance.KickPlayer();
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },
                    CancelAc = () =>
                    {
                        // Cancel only closes the prompt, and nothing here updates the local Excel
                        // data version.
                        WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    },
                });
            }
            
        }
    }
}
