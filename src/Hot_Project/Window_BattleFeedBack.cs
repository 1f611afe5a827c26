/*
 * Feedback dialog for a battle: the player picks one of several report categories, types a
 * length-limited message and sends it. The categories come from a comma-separated constant and
 * appear as toggles in a recycling scroll list, and the index of the chosen toggle becomes the
 * report type. For a replayed battle, sending hands the battle to BatchBattleInfoManager as an
 * error. Otherwise the current battle result is packed with its init, team and mode data into a
 * protobuf message, Base64-encoded and sent in a CSBattleReport, at most once per battle token.
 * Closing clears the input and, if the window was opened with data, opens a confirmation window
 * with that data.
 */
using Google.Protobuf;
using Hot_Project;
using HotMsg;
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using System.IO.Compression;
using System.Text;

namespace Hot_Project
{
    public class Window_BattleFeedBack : UIWindow
    {

        #region UI资源
        private TMP_InputField FeedBack_Input;
        private GameObject Spam;
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private LoopListView2 toggleScrollView;
        #endregion

        private List<string> optionList = new List<string>();
        /// <summary>
        /// Maps a list index to the Toggle the scroll view created for it; filled lazily in
        /// OnGetItemByIndex, so it holds only the indices the view has requested.
        /// </summary>
        private Dictionary<int, Toggle> toggleDic = new Dictionary<int, Toggle>();
        /// <summary>
        /// Index into optionList, sent as reportType; reset to 0 on each open, matching the first
        /// toggle being switched on.
        /// </summary>
        private int SelectOptionType = 0;

        private int charLength;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            this.InitUIWidget();

            this.InitUIWidgetEvent();
            InitData();
            // InitData must run first, because the item count is taken from optionList.
            toggleScrollView.InitListView(optionList.Count, OnGetItemByIndex);
        }

       
        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            Spam.SetActive(false);

            // 使用常量表的CHAT_CHARACTER_NUMBER作为文本限制
            charLength = Int32.Parse(ConfConstants.Get("CHAT_CHARACTER_NUMBER").value);

            // 为输入框添加字数限制
            FeedBack_Input.characterLimit = charLength;

            // Requires the scroll view to have created item 0 already, which needs at least one
            // option; the loop below also assumes the keys run from 0 to Count-1 with no gaps.
            toggleDic[0].isOn = true;
            for (int i = 0; i < toggleDic.Count; i++)
            {
                // Labels are rebuilt through the language manager on every open so that they
                // follow the current language.
                GameObjectUtil.FindChildComponent<TextMeshProUGUI>(toggleDic[i].gameObject, "Label").text = LanguageManager.Instance.GetLanguageText(optionList[i]);
            }
            SelectOptionType = 0;
            toggleScrollView.SetListItemCount(optionList.Count);
        }

        protected override void OnClose()
        {
            base.OnClose();

        }

        private void InitData()
        {
            toggleDic.Clear();
            optionList.Clear();
            string optionsTypes = "BATTLE_ERROR_UPLOAD";
            ConfConstants type = ConfConstants.Get(optionsTypes);
            if (type != null)
            {
                // Options are taken only when a comma appears after the first character: "A,B"
                // gives two options, but a single value "A" gives none.
                if (type.value.IndexOf(",") > 0)
                {
                    string[] arr = type.value.Split(',');
                    optionList.AddRange(arr);
                }
            }
            SelectOptionType = 0;
        }


        #region 加载UI资源方法
        private void InitUIWidget()
        {
            FeedBack_Input = this.FindChildComponent<TMP_InputField>("content/inputField");
            GameButton_Close = this.FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            toggleScrollView = this.FindChildComponent<LoopListView2>("content/ScrollView_Toggle");
            GameButton_Ok = this.FindChildComponent<GameButton>("content/gameButton_ok");
            Spam = this.FindChild("content/ScrollView_Toggle/Viewport/Content/Spam");
        }
        #endregion

        #region UI控件事件
        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(this.closeUI);
            GameButton_Ok.onEnableClick.AddListener(this.OnClickSendFeedBack);
        }
        #endregion

        /// <summary>
        /// Item provider for LoopListView2; out-of-range indices return null, so no item is built
        /// for them.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= optionList.Count)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("Spam");
            Toggle itemScript = item.GetComponent<Toggle>();
            if (item.IsInitHandlerCalled == false)
            {
                item.IsInitHandlerCalled = true;
            }
            itemScript.gameObject.SetActive(true);
            GameObjectUtil.FindChildComponent<TextMeshProUGUI>(itemScript.gameObject, "Label").text = LanguageManager.Instance.GetLanguageText(optionList[index]);
            // The handler receives the toggle rather than the index; OnSubToggleValueChanged works
            // out the index from toggleDic and the item's current ItemIndex.
            itemScript.onValueChanged.AddListener((bool isOn) =>
            {
                OnSubToggleValueChanged(itemScript, isOn);
            });
            // Recycled items can be handed back for an index, so an existing entry is replaced
            // rather than added twice.
            if (toggleDic.ContainsKey(index))
            {
                toggleDic[index] = itemScript;
            }
            else
            {
                toggleDic.Add(index, itemScript);
            }

            return item;
        }

        #region UI事件
        void OnSubToggleValueChanged(Toggle obj, bool isOn)
        {
            if (isOn)
            {
                SoundManager.Instance.PlaySound(ConstSound.SOUND_ID_2002);
                for (int i = 0; i < toggleDic.Count; i++)
                {
                    // Both checks are needed because a recycled Toggle may still sit in toggleDic
                    // under an old key; it counts as index i only when its current ItemIndex is
                    // also i.
                    if (obj == toggleDic[i] && obj.GetComponent<LoopListViewItem2>().ItemIndex == i)
                    {
                        SelectOptionType = i;
                        return;
                    }
                }
            }
        }

        public void OnClickSendFeedBack()
        {
            // Replays send no report: the replay's files are copied as an error case and the
            // battle is ended, and the window is not closed on this path.
            if (ScreenBattle.IsReplay)
            {
                BatchBattleInfoManager.OneBattleError();
            }
            else
            {

                if (HotSingleton<BattleServerModel>.Instance == null)
                {
                    return;
                }
                var result = HotSingleton<BattleServerModel>.Instance.GetBattleResult();
                if (result == null) return;
                string token = result.token;
                if (string.IsNullOrEmpty(token))
                    return;

                // The token set is static, so it is shared by every instance of this window and
                // lasts for the whole process; a token that was sent once is refused even after
                // the window is reopened.
                if (_alreadySendBattleFeedBack == null)
                {
                    _alreadySendBattleFeedBack = new HashSet<string>();
                }
                if (!_alreadySendBattleFeedBack.Contains(token))
                {
                    _alreadySendBattleFeedBack.Add(token);

                    // Produces "[PlaybackData]:<Base64 or error text>,[clientVersion]:'<version>'"
                    // as the report's battle log.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("[PlaybackData]:");
                    sb.Append(GetPlaybackData(result));
                    sb.Append(",");
                    sb.Append("[clientVersion]:'");
                    sb.Append(GlobalConstants.ClientVersion);
                    sb.Append("'");

                    var mg = new CSBattleReport()
                    {
                        reportType = SelectOptionType,
                        message = this.FeedBack_Input.text,
                        battleType = result.battleType,
                        token = token,
                        enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate,
                        battleLog = sb.ToString(),
                        levelId = HotSingleton<BattleManager>.Instance.BattleScene != null ? HotSingleton<BattleManager>.Instance.BattleScene.GetLevelId : 0
                    };
                    HotNet.Send(mg);
                    TipManager.Instance.ShowErrorTip("battlelog_upload_success");
                    closeUI();
                }
                else
                {
                    TipManager.Instance.ShowErrorTip("battlelog_upload_already_upload");
                    closeUI();
                }
            }
        }

        /// <summary>
        /// 打包所有战报数据
        /// </summary>
        /// <returns></returns>
        private static string GetBattleData()
        {
            var coData = new GetBattleDataString();
            coData.initInfo = ScreenBattle.battleInitInfo;
            var result = HotSingleton<BattleServerModel>.Instance.GetBattleResult();
            coData.battleResult = GetBase64Msg(result);
            var bbmg = new CSBattleDetailLogReport()
            {
                battleType = result.battleType,
                token = result.token,
                battleLog = HotSingleton<BattleServerModel>.Instance.GetBattleLogs(),
                enemySkillRate = HotSingleton<BattleManager>.Instance.EnemySkillRate
            };
            coData.detail = GetBase64Msg(bbmg);
            coData.stack = Hot_Project.ReportBattleDataUtils.StackInfo;
            coData.clientVersion = GlobalConstants.ClientVersion;
            return coData.ToJson();
        }

        /// <summary>
        /// Encodes the message through a CodedOutputStream into memory; Flush is required before
        /// ToArray, because the coded stream buffers output and unflushed bytes would be lost.
        /// </summary>
        private static string GetBase64Msg(HotMsg.MessageBase msg)
        {
            string result = "";
            using (MemoryStream stream = new MemoryStream())
            {
                CodedOutputStream output = new CodedOutputStream(stream);
                msg.Encode(output);
                output.Flush();
                result = Convert.ToBase64String(stream.ToArray());
            }
            return result;
        }

        /// <summary>
        /// 生成镜头数据
        /// </summary>
        /// <returns></returns>
        public static string GetPlaybackData(HotMsg.DBattleResult dBattleResult)
        {
            // Missing inputs return an error string instead of throwing, and that string is placed
            // in the report in place of the data.
            if (dBattleResult == null) return "error: dBattleResult is null";
            if (ScreenBattle.battleInitInfo == null) return "error: battleInitInfo is null";

            //打包pveInfo
            DBattlePveInfo pveInfo;
            // Without a stage-level battle the PvE part is sent as an empty message.
            if (HotSingleton<BattleServerModel>.Instance.dStageLevelBattle != null)
            {
                pveInfo = new DBattlePveInfo()
                {
                    info = HotSingleton<BattleServerModel>.Instance.dStageLevelBattle,
                    seed = dBattleResult.seed,
                    serverSeed = dBattleResult.serverSeed,
                };
            }
            else
            {
                pveInfo = new DBattlePveInfo();
            }

            //SkillId获取
            int skill = 0;
            // The battle type decides which skill id is taken from the init info; every other type
            // uses s2SkillId.
            if (dBattleResult.battleType == 6)
                skill = ScreenBattle.battleInitInfo.allianceSkillId;
            else if (dBattleResult.battleType == 7)
                skill = ScreenBattle.battleInitInfo.MineBattleSkillId;
            else
                skill = ScreenBattle.battleInitInfo.s2SkillId;

            //enermyHeros获取
            List<DMatchHero> enermyHeros = new List<DMatchHero>();
            if (ScreenBattle.battleInitInfo.enemyStartInfo != null && ScreenBattle.battleInitInfo.enemyStartInfo.pvpMonsterHeros != null)
            {
                for (int i = 0; i < ScreenBattle.battleInitInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
                {
                    // Enemy entries without a matchHero are skipped, so the list can be shorter
                    // than pvpMonsterHeros.
                    if (ScreenBattle.battleInitInfo.enemyStartInfo.pvpMonsterHeros[i].matchHero != null)
                    {
                        enermyHeros.Add(ScreenBattle.battleInitInfo.enemyStartInfo.pvpMonsterHeros[i].matchHero);
                    }
                }
            }
            //打包pvpInfo
            var pvpInfo = new DBattlePvpInfo()
            {
                seed = dBattleResult.seed,
                serverSeed = dBattleResult.serverSeed,
                skillId = skill,
                enermyHeros = enermyHeros
            };
            //打包bossInfo
            var bossInfo = new DBattleBossInfo()
            {
                seed = dBattleResult.seed,
                serverSeed = dBattleResult.serverSeed,
                bossId = dBattleResult.bossId,
                bossHp = (int)dBattleResult.bossStartHp,
                bossTime = dBattleResult.bossTime
            };
            //打包questInfo
            DBattleQuestInfo questInfo;
            // Quest data is filled only for activity-stage battles; null skill and round lists are
            // replaced with empty ones before packing.
            if (HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle != null)
            {
                var zhufuSkills = ScreenBattle.battleInitInfo.zhufuSkillIds;
                if (zhufuSkills == null)
                    zhufuSkills = new List<int>();
                var zhufuSkillLevels = ScreenBattle.battleInitInfo.zhufuSkillLevels;
                if (zhufuSkillLevels == null)
                    zhufuSkillLevels = new List<int>();
                var roundInfo = HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle.roundInfo;
                if (roundInfo == null)
                    roundInfo = new List<DBattleRoundInfo>();
                var levelId = HotSingleton<BattleManager>.Instance.BattleScene != null ? HotSingleton<BattleManager>.Instance.BattleScene.GetLevelId : 0;
                questInfo = new DBattleQuestInfo()
                {
                    seed = dBattleResult.seed,
                    serverSeed = dBattleResult.serverSeed,
                    levelId = levelId,
                    difficulty = dBattleResult.difficulty,
                    roundInfo = roundInfo,
                    zhufuSkills = zhufuSkills,
                    zhufuSkillLevels = zhufuSkillLevels,
                    activitySN = HotSingleton<BattleServerModel>.Instance.dStageLevelActivityBattle.activitySN
                };
            }
            else
            {
                questInfo = new DBattleQuestInfo();
            }
            //打包battleTeam
            var battleTeam = HotSingleton<BattleServerModel>.Instance._battleTeam;
            // A missing team is sent as an empty DBattleTeam rather than null.
            if (battleTeam == null)
                battleTeam = new DBattleTeam();

            //打包整个结构体
            var coData = new SCBattleValidate()
            {
                battleType = dBattleResult.battleType,
                humanId = PlayerModel.Instance.ID,
                token = dBattleResult.token,
                result = dBattleResult,
                teamId = HotSingleton<BattleServerModel>.Instance.curBattleTeamId,
                battleTeam = battleTeam,
                pveInfo = pveInfo,
                pvpInfo = pvpInfo,
                bossInfo = bossInfo,
                questInfo = questInfo,
                battleLogPush = HotSingleton<BattleServerModel>.Instance._isBattleLogPush,
                clientUseTime = dBattleResult.totalUseTime,
                enemySkillRate = dBattleResult.enemySkillRate,
                hasFamily = HotSingleton<BattleServerModel>.Instance.HasFamily,
                boModel = HotSingleton<BattleServerModel>.Instance.TournamentModel,
                clientResult = dBattleResult.isWin ? 1 : 0
            };
            string outputString = "";
            // An encoding failure does not escape: the exception message becomes the output, and
            // it is both logged and returned as the playback data.
            try
            {
                outputString = GetBase64Msg(coData);
            }
            catch (Exception e)
            {
                outputString = e.Message;
            }
            LogUtil.LogInfo("<color=#ff0000>[playBackData]:" + outputString + "</color>");
            return outputString;
        }


        private void closeUI()
        {
            //清除数据
            FeedBack_Input.text = "";

            // A window opened with data passes that data on to the confirmation window after
            // hiding itself.
            if (this.Data != null)
            {
                WindowManager.HideWindow(HotWindowType.Window_BattleFeedBack);
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, this.Data);
            }
            else
            {
                WindowManager.HideWindow(HotWindowType.Window_BattleFeedBack);
            }
        }

        private static HashSet<string> _alreadySendBattleFeedBack;
        #endregion
    }
}
