/*
 * Sends a one-time error report for the current battle. Report first filters out replays,
 * non-battle screens, missing results or tokens, tokens already reported, and stack traces
 * containing a blocked keyword. It then sends a CSBattleLogMsg whose battleLog is a JSON bundle
 * built by GetBattleData. That bundle holds the init info, the Base64-encoded battle result and
 * detail log report, the stack text and the client version, in the shape defined by
 * GetBattleDataString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using HotMsg;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public static class ReportBattleDataUtils
    {
        /// <summary>
        /// Holds the tokens already reported during this session. It is created lazily and lets at
        /// most one report be sent per battle token, however many errors occur.
        /// </summary>
        private static HashSet<string> _alreadySendBattleLog = null;
        /// <summary>
        /// Set only when a report is actually sent, so it holds the stack of the last report that
        /// went out.
        /// </summary>
        public static string StackInfo = "";
        /// <summary>
        /// During replays this callback runs in place of sending a report.
        /// </summary>
        public static Action OneBattleErrorAction;

        /// <summary>
        /// 屏蔽异常callStack关键词
        /// </summary>
        private static string[] ReportKeyWords = {
            "NetManager:Update()",
            "BattleServerModel.DelayCallBattleResult()",
            "HotSCBattleHandler.OnSCBattleResult",
            "未知的音乐资源",
            "音乐资源路径为空",
            "Coroutine continue failure",
            "代币类型",
            "csBattleResult time out",
        };

        public static void Report(string stackInfo)
        {
            if (ScreenBattle.IsReplay)
            {
                if (OneBattleErrorAction != null)
                {
                    OneBattleErrorAction();
                }
                return;
            }

            // Only errors raised while the battle screen is current are reported.
            if (ScreenManager.CurrentScreen != ScreenID.Battle)
            {
                return;
            }

            if (HotSingleton<BattleServerModel>.Instance == null)
            {
                return;
            }

            DBattleResult _battleResult = HotSingleton<BattleServerModel>.Instance.GetBattleResult();
            if (_battleResult == null)
            {
                return;
            }

            string battleToken = _battleResult.token;

            if (string.IsNullOrEmpty(battleToken))
            {
                return;
            }

            if (_alreadySendBattleLog == null)
            {
                _alreadySendBattleLog = new HashSet<string>();
            }

            // A token that has already been reported is skipped, so repeated errors in one battle
            // produce a single message.
            if (_alreadySendBattleLog.Contains(battleToken))
            {
                return;
            }

            //异常信息筛选
            if (!CheckReportSend(stackInfo))
            {
                return;
            }

            // The token is recorded before the message is built, so if building the message
            // throws, that battle is still treated as reported.
            _alreadySendBattleLog.Add(battleToken);
            CSBattleLogMsg msg = new CSBattleLogMsg();
            msg.token = battleToken;
            msg.battleType = _battleResult.battleType;
            msg.battleLog = GetBattleData(stackInfo);
            msg.enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate;
            StackInfo = stackInfo;

            HotNet.Send(msg, false);
        }

        private static string GetBattleData(string stackInfo)
        {
            GetBattleDataString getBattleDataString = new GetBattleDataString();
            //initInfo使用接矿时存储的信息
            getBattleDataString.initInfo = ScreenBattle.battleInitInfo;
            // The battle result is fetched again here; Report has already checked that it is
            // non-null and has a token.
            DBattleResult battleResult = HotSingleton<BattleServerModel>.Instance.GetBattleResult();
            getBattleDataString.battleResult = GetBase64Msg(battleResult);
            CSBattleDetailLogReport detail = new CSBattleDetailLogReport()
            {
                battleType = battleResult.battleType,
                token = battleResult.token,
                battleLog = HotSingleton<BattleServerModel>.Instance.GetBattleLogs(),
                enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate,
            };
            getBattleDataString.detail = GetBase64Msg(detail);
            getBattleDataString.stack = stackInfo;
            getBattleDataString.clientVersion = GlobalConstants.ClientVersion;
            return getBattleDataString.ToJson();
        }

        /// <summary>
        /// 消息序列化
        /// </summary>
        private static string GetBase64Msg(MessageBase msg)
        {
            // The message is encoded into memory and Base64-encoded, so the binary payload can sit
            // inside a JSON string field.
            string base64Msg = "";
            using (MemoryStream stream = new MemoryStream())
            {
                CodedOutputStream output = new CodedOutputStream(stream);
                msg.Encode(output);
                // Flush pushes the CodedOutputStream's buffered bytes into the MemoryStream;
                // without it, ToArray could miss the tail of the message.
                output.Flush();
                base64Msg = Convert.ToBase64String(stream.ToArray());
            }
            return base64Msg;
        }

        /// <summary>
        /// Returns false as soon as one keyword is found. Example: a stack containing
        /// "NetManager:Update()" returns false, and the report is dropped.
        /// </summary>
        public static bool CheckReportSend(string stackInfo)
        {
            bool send = true;
            for (int i = 0; i < ReportKeyWords.Length; i++)
            {
                var keyWord = ReportKeyWords[i];
                if (stackInfo.Contains(keyWord))
                {
                    send = false;
                    break;
                }
            }

            return send;
        }
    }

    public class GetBattleDataString
    {
        public BattleInitInfo initInfo;
        public string battleResult;
        public string detail;
        public string stack;
        public string clientVersion;

        public string ToJson()
        {
            // LitJson serializes the public fields, including the nested BattleInitInfo object.
            return LitJson.JsonMapper.ToJson(this);
        }

        public static GetBattleDataString JsonStringToBattleData(string jsonString)
        {
            // Reverses ToJson, so a stored report string can be turned back into its parts.
            return LitJson.JsonMapper.ToObject<GetBattleDataString>(jsonString);
        }
    }
}
