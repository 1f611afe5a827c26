/*
 * Routes calls on main-project models and loaders into their Hot_Project counterparts. Each class
 * marked ReplaceType names a main type, and each static method marked ReplaceFunction mirrors a
 * member of it by name, taking the main object as an instance parameter where one is declared.
 * Most bodies ignore that instance and forward to a HotSingleton or to a hot static. Message
 * objects are converted with HotMsg.MsgUtil, ConvertToHot going in and ConvertToMain coming out.
 * HotEditTeamNewModel and HotGiftModel keep their logic here instead of forwarding, and HotTypes
 * collects the type names that hotApp.GetTypeNeedFixed hands out.
 */
using System.Collections.Generic;
using Hot_Project;
using Hot_Project.Script.Hot_Project.Game.Common.Util;
using wxb;

namespace Hot_Inject {
    /// <summary>
    /// All four loaders forward to the static Hot_Project.BattlePreLoadRes with the caller's
    /// delegates unchanged. Only the PvP path converts its match info to the hot message type; the
    /// mine path passes msg.DMineMatchInfo as it is.
    /// </summary>
    [ReplaceType(typeof(BattlePreLoadRes))]
    public class HotBattlePreLoadRes {
        [ReplaceFunction]
        static void preLoadRes4Pvp(int teamId, msg.DMatchInfo matchInfo, System.Action<float, int> _onProgress, System.Action<int, int> downloadProgress, System.Action<bool> _onFinish, bool isAllianceWar) {
            // ConvertToHot turns the main DMatchInfo into its HotMsg twin before the hot loader
            // sees it, while the progress and finish callbacks pass straight through.
            Hot_Project.BattlePreLoadRes.preLoadRes4Pvp(teamId, HotMsg.MsgUtil.ConvertToHot<HotMsg.DMatchInfo>(matchInfo), _onProgress, downloadProgress, _onFinish, isAllianceWar);
        }

        [ReplaceFunction]
        static void preLoadRes4Mine(int teamId, msg.DMineMatchInfo matchInfo, System.Action<float, int> _onProgress, System.Action<int, int> downloadProgress, System.Action<bool> _onFinish, bool isAllianceWar) {
            Hot_Project.BattlePreLoadRes.preLoadRes4Mine(teamId, matchInfo, _onProgress, downloadProgress, _onFinish, isAllianceWar);
        }


        [ReplaceFunction]
        static void preLoadRes(int teamId, int levelId, System.Action<float, int> _onProgress, System.Action<int, int> downloadProgress, System.Action<bool> _onFinish, bool checkAsset = false) {
            Hot_Project.BattlePreLoadRes.preLoadRes(teamId, levelId, _onProgress, downloadProgress, _onFinish);
        }

        [ReplaceFunction]
        static void StopLoad(){
            Hot_Project.BattlePreLoadRes.StopLoad();
        }
    }
    /// <summary>
    /// Battle replies arrive as main-project messages. Each one is converted to its HotMsg type
    /// before the hot BattleServerModel singleton handles it, so the hot handler never receives the
    /// main message object.
    /// </summary>
    [ReplaceType(typeof(BattleServerModel))]
    class HotBattleServerModel {
        [ReplaceFunction]
        public static void SCStageLevelBattle(BattleServerModel instance, msg.SCStageLevelBattle msg) {
            var hotMsg = HotMsg.MsgUtil.ConvertToHot<HotMsg.SCStageLevelBattle>(msg);
            Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Instance.SCStageLevelBattle(hotMsg);
        }

        [ReplaceFunction]
        public static void SCLeagueWarBattle(BattleServerModel instance, msg.SCLeagueWarBattle msg) {
            var hotMsg = HotMsg.MsgUtil.ConvertToHot<HotMsg.SCLeagueWarBattle>(msg);
            Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Instance.SCLeagueWarBattle(hotMsg);
        }

        /// <summary>
        /// The token is a plain string, so no conversion step is needed here.
        /// </summary>
        [ReplaceFunction]
        public static void SendBattleDataLocal(BattleServerModel instance, string token) {
            Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Instance.SendBattleDataLocal(token);
        }

    }
    /// <summary>
    /// Methods named get_X follow the C# naming of property getters, so these stand in for property
    /// reads on RaidsModel. Each returns the hot RaidsModel singleton's current value at the time
    /// of the call.
    /// </summary>
    [ReplaceType(typeof(RaidsModel))]
    class HotRaidsModel {
        [ReplaceFunction]
        static bool get_IsRankLootCheckPlayerInfo(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.IsRankLootCheckPlayerInfo;
        }

        [ReplaceFunction]
        static bool get_IsTournamentLogCheckPlayerInfo(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.IsTournamentLogCheckPlayerInfo;
        }

        [ReplaceFunction]
        static bool get_IsTournamentReadyCheckPlayerInfo(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.IsTournamentReadyCheckPlayerInfo;
        }

        [ReplaceFunction]
        static int get_DefTeamID(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.DefTeamID;
        }

        [ReplaceFunction]
        static int get_ATTTeamID(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.ATTTeamID;
        }
        
        /// <summary>
        /// The same heroID argument is what the troop and artifact checks below receive too; each
        /// is forwarded unchanged to the hot method of the matching name.
        /// </summary>
        [ReplaceFunction]
        static bool HeroInToutnamentTeam(RaidsModel instance, int heroID){
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.HeroInToutnamentTeam(heroID);
        }

        [ReplaceFunction]
        static int GetToutnamentTeamID(RaidsModel instance, int heroID)
        {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.GetToutnamentTeamID(heroID);
        }

        [ReplaceFunction]
        static bool TroopInToutnamentTeam(RaidsModel instance, int heroID)
        {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.TroopInToutnamentTeam(heroID);
        }

        [ReplaceFunction]
        static bool ArtifactInToutnamentTeam(RaidsModel instance, int heroID)
        {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.ArtifactInToutnamentTeam(heroID);
        }

        [ReplaceFunction]
        static bool get_result(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.result;
        }
        [ReplaceFunction]
        static int get_errorCode(RaidsModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.errorCode;
        }
        /// <summary>
        /// Message-typed getters convert the hot object back with ConvertToMain, so callers of the
        /// main RaidsModel still get main-project message types.
        /// </summary>
        [ReplaceFunction]
        static msg.DMatchInfo get_dMatchInfo(RaidsModel instance) {
            return HotMsg.MsgUtil.ConvertToMain<msg.DMatchInfo>(Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.dMatchInfo);
        }
        [ReplaceFunction]
        static msg.SCRaidContestInit get_mSCRaidContestInit(RaidsModel instance) {
            return HotMsg.MsgUtil.ConvertToMain<msg.SCRaidContestInit>(Hot_Project.HotSingleton<Hot_Project.RaidsModel>.Instance.mSCRaidContestInit);
        }
    }

    /// <summary>
    /// Uses the same forwarding as HotRaidsModel for balance mode. The team ids and membership
    /// checks read the hot RaidsBalanceModel singleton, and only mSCRaceBalanceInit needs
    /// converting back to a main message.
    /// </summary>
    [ReplaceType(typeof(RaidsBalanceModel))]
    class HotRaidsBalanceModel {
        [ReplaceFunction]
        static msg.SCRaceBalanceInit get_mSCRaceBalanceInit(RaidsBalanceModel instance) {
            return HotMsg.MsgUtil.ConvertToMain<msg.SCRaceBalanceInit>(Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.mSCRaceBalanceInit);
        }
        [ReplaceFunction]
        static int get_BanDefTeamID(RaidsBalanceModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.BanDefTeamID;
        }
        [ReplaceFunction]
        static int get_BanAtkTeamID(RaidsBalanceModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.BanAtkTeamID;
        }
        [ReplaceFunction]
        static bool HeroInBalanceTeam(RaidsBalanceModel instance, int heroID) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.HeroInBalanceTeam(heroID);
        }

        [ReplaceFunction]
        static bool TroopInBalanceTeam(RaidsBalanceModel instance, int troopID) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.TroopInBalanceTeam(troopID);
        }

        [ReplaceFunction]
        static bool ArtifactInBalanceTeam(RaidsBalanceModel instance, int artifactID) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.ArtifactInBalanceTeam(artifactID);
        }

        [ReplaceFunction]
        static int GetBalanceTeamID(RaidsBalanceModel instance, int heroID) {
            return Hot_Project.HotSingleton<Hot_Project.RaidsBalanceModel>.Instance.GetBalanceTeamID(heroID);
        }
    }

    /// <summary>
    /// This replacement takes no instance parameter, unlike most in this file.
    /// </summary>
    [ReplaceType(typeof(MainSysModel))]
    public class HotSysModel {
        [ReplaceFunction]
        public static UnityEngine.RectTransform GetItemRectTransform(int startX, int startY) {
            // The result of getItem is used directly, so the hot SysModel must return an item for
            // every (startX, startY) asked for.
            return Hot_Project.HotSingleton<Hot_Project.SysModel>.Instance.getItem(startX, startY)._rectTransform;
        }
    }

    /// <summary>
    /// The player info message goes to the hot handler as the main-project type, with no
    /// ConvertToHot step.
    /// </summary>
    [ReplaceType(typeof(NewOtherPlayerModel))]
    class HotNewOtherPlayerModel {
        [ReplaceFunction]
        public static void OnSCGetPlayerInfo(NewOtherPlayerModel instance, msg.SCGetPlayerInfo msg) {
            Hot_Project.HotSingleton<Hot_Project.NewOtherPlayerModel>.Instance.OnSCGetPlayerInfo(msg);
        }
    }

    /// <summary>
    /// Both methods call statics on Hot_Project.SummonModel and ignore the instance. A null index
    /// passes through unchanged.
    /// </summary>
    [ReplaceType(typeof(SummonModel))]
    public class HotSummonModel {
        [ReplaceFunction]
        public static void ReopenCurrentSummonWindow(SummonModel instance, int? index = null) {
            Hot_Project.SummonModel.ReopenCurrentSummonWindow(index);
        }

        [ReplaceFunction]
        public static int GetFreeSummonNum(SummonModel instance) {
            return Hot_Project.SummonModel.GetFreeSummonNum();
        }
    }


    [ReplaceType(typeof(QuestMapModel))]
    class HotQuestMapModel {
        [ReplaceFunction]
        public static void SetCurQuestMapState(QuestMapModel instance, QuestMapState questMapState) {
            // The enum cast keeps the numeric value, so the main and hot QuestMapState must give
            // each state the same number.
            Hot_Project.QuestMapModel.Instance.SetCurQuestMapState((Hot_Project.QuestMapState)questMapState);
        }
        [ReplaceFunction]
        public static void SetMineWarQuestPoint(QuestMapModel instance) {
             Hot_Project.HotSingleton<Hot_Project.QuestMapModel>.Instance.SetMineWarQuestPoint();
        }
        /// <summary>
        /// The getter and setter share the hot singleton's questRedDot, so a value written through
        /// the main model is what later reads return.
        /// </summary>
        [ReplaceFunction]
        public static int get_questRedDot(QuestMapModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.QuestMapModel>.Instance.questRedDot;
        }
        [ReplaceFunction]
        public static void set_questRedDot(QuestMapModel instance, int value) {
            Hot_Project.HotSingleton<Hot_Project.QuestMapModel>.Instance.questRedDot = value;
        }
    }

    /// <summary>
    /// Handles the save-team reply here instead of forwarding it to hot code.
    /// </summary>
    [ReplaceType(typeof(EditTeamNewModel))]
    public class HotEditTeamNewModel
    {
        [ReplaceFunction]
        public static void SCSaveTeam(EditTeamNewModel instance, msg.SCSaveTeam msg)
        {
            // Success and the 502 confirmation end the same way: the edit-team UI is told to close
            // and the alliance war red point is refreshed. Other failures only log.
            if (msg.result)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_EDITTEAM_CLOSE_UI");
                Singleton<AllianceModel>.Instance.UpdateWarRedPoint();
            }
            else
            {
                ///502 联盟战预备阶段结束错误码
                if(msg.errorCode == 502)
                {
                     // The window shows only an OK button, and its OK callback repeats the success
                     // steps. For a 502 reply, the editor therefore closes only after the player
                     // confirms.
                     WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                            {
                                TitleID = LanguageManager.Instance.GetLanguageText("tournament_readyPhase_end_title"),
                                InfoID = LanguageManager.Instance.GetLanguageText("tournament_readyPhase_end_text"),
                                OpenType = OpenTwiceNotarizeType.onlyOK,
                                OKID = "UI_Window_HeroLevelUpResult_04",
                                OK = () =>
                                {
                                    NotificationManager.Instance.Notify("ApplicationCMD_EDITTEAM_CLOSE_UI");
                                    Singleton<AllianceModel>.Instance.UpdateWarRedPoint();
                                },
                            });
                }

                // Every failure is logged with its error code, including 502 after its window is
                // shown.
                LogUtil.LogInfo("#Error# SCSaveTeam errorCode ===" + msg.errorCode);
            }
        }
    }

    /// <summary>
    /// Gift ids come from one of two sources. The per-type list in giftShowInfosPlusDic is used
    /// when the key exists and the list is non-null; otherwise the flat giftShowList is used.
    /// </summary>
    [ReplaceType(typeof(GiftModel))]
    public class HotGiftModel {
        /// <summary>
        /// 获取礼包列表
        /// </summary>
        /// <param name="giftType"></param>
        /// <returns></returns>
        [ReplaceFunction]
        public static List<int> GetShowGiftList(GiftModel instance, int giftType) {
            List<int> replaceList = new List<int>();
            if (instance.giftShowInfosPlusDic.ContainsKey(giftType) && instance.giftShowInfosPlusDic[giftType] != null) {
                for (int index = 0; index < instance.giftShowInfosPlusDic[giftType].Count; index++) {
                    ConfSell conf = ConfSell.Get(instance.giftShowInfosPlusDic[giftType][index]);
                    if (conf != null && conf.type == giftType) {
                        replaceList.Add(instance.giftShowInfosPlusDic[giftType][index]);
                    }
                }

                replaceList.Sort((a, b) => a.CompareTo(b));
                return replaceList;
            }
            else {
                for (int index = 0; index < instance.giftShowList.Count; index++) {
                    ConfSell conf = ConfSell.Get(instance.giftShowList[index]);
                    if (conf != null && conf.type == giftType) {
                        replaceList.Add(instance.giftShowList[index]);
                    }
                }

                replaceList.Sort((a, b) => a.CompareTo(b));
                return replaceList;
            }
        }

        /// <summary>
        /// 获取礼包列表
        /// </summary>
        /// <param name="giftType"></param>
        /// <returns></returns>
        [ReplaceFunction]
        public static List<int> GetShowGiftListBysubtype(GiftModel instance, int giftType, int subtype) {
            List<int> replaceList = new List<int>();
            if (instance.giftShowInfosPlusDic.ContainsKey(giftType) && instance.giftShowInfosPlusDic[giftType] != null) {
                for (int index = 0; index < instance.giftShowInfosPlusDic[giftType].Count; index++) {
                    ConfSell conf = ConfSell.Get(instance.giftShowInfosPlusDic[giftType][index]);
                    if (conf != null && conf.type == giftType && conf.subtype == subtype) {
                        replaceList.Add(instance.giftShowInfosPlusDic[giftType][index]);
                    }
                }

                replaceList.Sort((a, b) => a.CompareTo(b));
                return replaceList;
            }
            else {
                for (int index = 0; index < instance.giftShowList.Count; index++) {
                    ConfSell conf = ConfSell.Get(instance.giftShowList[index]);
                    if (conf != null && conf.type == giftType && conf.subtype == subtype) {
                        replaceList.Add(instance.giftShowList[index]);
                    }
                }

                replaceList.Sort((a, b) => a.CompareTo(b));
                return replaceList;
            }
        }
    }

    /// <summary>
    /// A static with no instance parameter: the rate is stored on the hot BattleManager singleton.
    /// </summary>
    [ReplaceType(typeof(BattleManager))]
    public class HotBattleManager {
        [ReplaceFunction]
        public static void SetEnemySkillRate(double rate) {
            Hot_Project.HotSingleton<Hot_Project.BattleManager>.Instance.EnemySkillRate = rate;
        }
    }

    /// <summary>
    /// Mine ranking replies and the collect count go to the hot RankModel singleton without
    /// conversion.
    /// </summary>
    [ReplaceType(typeof(RankModel))]
    public class HotRankModel {
        [ReplaceFunction]
        public static void SCMineRanking(RankModel instance, msg.SCMineRanking obj) {
            Hot_Project.HotSingleton<Hot_Project.RankModel>.Instance.SCMineRanking(obj);
        }

        [ReplaceFunction]
        public static void SetMineCollectNumber(RankModel instance, long num) {
            Hot_Project.HotSingleton<Hot_Project.RankModel>.Instance.SetMineCollectNumber(num);
        }
    }

    /// <summary>
    /// A second replacement class for GiftModel, separate from HotGiftModel, covering only
    /// CheckAddMessageTip. It forwards to the hot ReplaceGiftModel singleton with the main
    /// DGiftInfo unconverted.
    /// </summary>
    [ReplaceType(typeof(GiftModel))]
    public class HotReplaceGiftModel {
        [ReplaceFunction]
        public static void CheckAddMessageTip(GiftModel instance, msg.DGiftInfo gift, bool checkDiffTime) {
            Hot_Project.HotSingleton<Hot_Project.ReplaceGiftModel>.Instance.CheckAddMessageTip(gift, checkDiffTime);
        }
    }

    /// <summary>
    /// Recharge and no-recharge gift replies are forwarded unconverted to the hot ShopModel1
    /// singleton.
    /// </summary>
    [ReplaceType(typeof(ShopModel))]
    public class HotShopModel {
        [ReplaceFunction]
        public static void SCRechargeSuccessVipAndGift(ShopModel instance, msg.SCRechargeSuccessVipAndGift obj) {
            Hot_Project.HotSingleton<Hot_Project.ShopModel1>.Instance.SCRechargeSuccessVipAndGift(obj);
        }

        [ReplaceFunction]
        public static void OnSCBuyNoRechargeGift(ShopModel instance, msg.SCBuyNoRechargeGift obj) {
            Hot_Project.HotSingleton<Hot_Project.ShopModel1>.Instance.OnSCBuyNoRechargeGift(obj);
        }
    }

    [ReplaceType(typeof(BabylonTowerModel))]
    public class HotBabylonTowerModel {
        [ReplaceFunction]
        public static List<int> GetBlessList(BabylonTowerModel instance) {
            return Hot_Project.HotSingleton<Hot_Project.BabylonTowerModel>.Instance.GetBlessList();
        }
    }

    /// <summary>
    /// Unlike the singleton forwards, this passes the main instance itself to a static on the hot
    /// script type, so the hot code acts on the main component.
    /// </summary>
    [ReplaceType(typeof(BabylonTipBlessItemScript))]
    public class HotBabylonTipBlessItemScript {
        [ReplaceFunction]
        public static void SetItemData(BabylonTipBlessItemScript instance, int itemIndex, int skillId) {
            Hot_Project.BabylonTipBlessItemScript.SetItemData(instance, itemIndex, skillId);
        }
    }

    /// <summary>
    /// Holds namespace-qualified type names for preheating. The static constructor fills
    /// hotPreWarmList once, before its first use.
    /// </summary>
    class HotPreWarm {
        public static List<string> hotPreWarmList;

        static HotPreWarm() {
            var list = new List<string>();
            list.Add(typeof(Hot_Project.HotConfFact).FullName);
            list.Add(typeof(Hot_Inject.HotBattlePreLoadRes).FullName);
            hotPreWarmList = list;
        }
    }

    /// <summary>
    /// The static constructor runs once, before hotList is first read, and adds the FullName of
    /// every ReplaceType class in this file. A new replacement class needs its own entry here to
    /// appear in the list.
    /// </summary>
    class HotTypes {
        /// <summary>
        /// hotApp.GetTypeNeedFixed returns this list object itself, not a copy, so any change to it
        /// is seen by the caller.
        /// </summary>
        public static List<string> hotList;

        static HotTypes() {
            var list = new List<string>();
            list.Add(typeof(Hot_Inject.HotBattleServerModel).FullName);
            list.Add(typeof(Hot_Inject.HotBattlePreLoadRes).FullName);
            list.Add(typeof(Hot_Inject.HotRaidsModel).FullName);
            list.Add(typeof(Hot_Inject.HotQuestMapModel).FullName);
            list.Add(typeof(Hot_Inject.HotRankModel).FullName);
            list.Add(typeof(Hot_Inject.HotBabylonTowerModel).FullName);
            list.Add(typeof(Hot_Inject.HotBabylonTipBlessItemScript).FullName);
            list.Add(typeof(Hot_Inject.HotSysModel).FullName);
            list.Add(typeof(Hot_Inject.HotNewOtherPlayerModel).FullName);
            list.Add(typeof(Hot_Inject.HotRaidsBalanceModel).FullName);
            list.Add(typeof(Hot_Inject.HotShopModel).FullName);
            list.Add(typeof(Hot_Inject.HotSummonModel).FullName);
            list.Add(typeof(Hot_Inject.HotReplaceGiftModel).FullName);
            list.Add(typeof(Hot_Inject.HotGiftModel).FullName);
            list.Add(typeof(Hot_Inject.HotBattleManager).FullName);
            list.Add(typeof(Hot_Inject.HotEditTeamNewModel).FullName);
            hotList = list;
        }
    }
}
