
/*
 * Maps the current summon type from the global summon model to its window id and opens that
 * window. It also counts how many summons the player can take for free. ReopenCurrentSummonWindow
 * falls back to the main summon window for unlisted types and advances a running guide.
 * GetFreeSummonNum adds token summons, the timed free summon, one hero exchange and the gem summon
 * count from SummonGemsModel.
 */
namespace Hot_Project
{
    /// 召唤英雄UI:2102

    public class SummonModel
    {
        /// <summary>
        /// 跳转界面的方式
        /// </summary>
        /// <param name="index"></param>
        public static void ReopenCurrentSummonWindow(int? index = null)
        {
            int windowID = WindowID.WindowIDSummonMain;
            // The global model's summon type is cast to the enum; any value not listed below takes
            // the default branch.
            var type = (HotSummonTypeEnum)Singleton<global::SummonModel>.Instance.CurSummonType;
            switch (type)
            {
                case HotSummonTypeEnum.Atlan_Valhalla:
                    windowID = WindowID.WindowIDSummon_Atlan_Valhalla;
                    break;
                case HotSummonTypeEnum.Artifact:
                    windowID = WindowID.WindowIDSummon_Artifact;
                    break;
                case HotSummonTypeEnum.Tavern_S2:
                    windowID = WindowID.WindowIDSummon_Tavern_S2;
                    break;
                case HotSummonTypeEnum.Lemuria_S3:
                    windowID = WindowID.WindowIDSummon_Lemuria_S3;
                    break;
                case HotSummonTypeEnum.BabylonTower:
                    windowID = WindowID.WindowIDSummon_Babylon;
                    break;
                case HotSummonTypeEnum.SummonOptional:
                    windowID = WindowID.WindowIDOptionalSummon;
                    break;
                case HotSummonTypeEnum.SummonS4:
                    windowID = WindowID.WindowIDOptionalSummonS4;
                    break;
                case HotSummonTypeEnum.SummonS5:
                    windowID = WindowID.WindowIDOptionalSummonS5;
                    break;
                case HotSummonTypeEnum.SummonMystery:
                    windowID = WindowID.WindowIDMysteryShop;
                    break;
                case HotSummonTypeEnum.LegendTroop:
                    windowID = WindowID.WindowIDLegendTroop;
                    break;
                case HotSummonTypeEnum.SuperElement:
                    windowID = WindowID.WindowIDSuperElement;
                    break;
                case HotSummonTypeEnum.GemVeins:
                    windowID = WindowID.WindowIDGemsSummon;
                    break;
                case HotSummonTypeEnum.BlackFriday:
                    windowID = WindowID.WindowID_BlackFridaySummon;
                    break;
                case HotSummonTypeEnum.Harvest:
                    windowID = WindowID.WindowID_Harvest;
                    break;
                    // LegendTroop and NewLegendTroop both open the same window.
                    case HotSummonTypeEnum.NewLegendTroop:
                        windowID = WindowID.WindowIDLegendTroop;
                        break;
                case HotSummonTypeEnum.Atlan_Valhalla_Regress:
                    windowID = WindowID.WindowID_Atlan_Valhalla_Regress;
                    break;
                case HotSummonTypeEnum.Wilderness:
                    windowID = WindowID.WindowID_Wilderness;
                    break;
                case HotSummonTypeEnum.Anniversary:
                    windowID = WindowID.WindowID_Anniversary;
                    break;
                default:
                    windowID = WindowID.WindowIDSummonMain;
                    // Only the default branch touches the guide: when a guide is running, it moves
                    // one step on before the main window opens.
                    if (GuideManager.Instance.IsGuide)
                        GuideManager.Instance.Next();
                    break;
            }
            // The optional index is passed to ShowWindow unchanged, and is null when the caller
            // gives none.
            WindowManager.ShowWindow(windowID, index);
        }




        public static int GetFreeSummonNum()
        {
            int num = 0;

            var freeSummoninfo = Singleton<global::SummonModel>.Instance.SummonInfo;
            var dfreeSummoninfo = Singleton<global::SummonModel>.Instance.FreeDSummonInfo;

            // Token and timed free summons are counted only when SummonInfo is present; the hero
            // exchange and gem checks below run either way.
            if (freeSummoninfo != null)
            {
                // 代币类(不区分Vip和普通抽卡数量)
                for (var i = 0; i < freeSummoninfo.summons.Count; i++)
                {
                    var confGroup = ConfSummonGroups.Get(freeSummoninfo.summons[i].summonSn);
                    if (confGroup != null)
                    {
                        var tokenItem = ItemModel.Instance.GetDataByKey(confGroup.tokenSn);
                        if (tokenItem != null && tokenItem.Num >= confGroup.tokenCnt)
                        {
                            // Integer division counts whole summons: 25 tokens at 10 per summon
                            // adds 2, and the guard skips entries below tokenCnt.
                            num += tokenItem.Num/confGroup.tokenCnt;
                        }
                    }
                }

                if (dfreeSummoninfo != null)
                {
                    // A next free time of zero or less means the free summon is ready; VIP players
                    // count it as two, others as one.
                    if(dfreeSummoninfo.nextFreeSummonTime <= 0)
                    {
                        if (PlayerModel.Instance.IsVip)
                            num += 2;
                        else
                            num += 1;
                    }
                }
            }

            if (HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen() &&
                HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough() &&
                HotSingleton<HeroExchangeModel>.Instance.IsAnyHeroSelectable())
            {
                // The hero exchange adds at most one, and only when it is open, its progress is
                // enough and some hero is selectable.
                num += 1;
            }

            if (HotSingleton<SummonGemsModel>.Instance.IsSummonGemsOpen() &&
                HotSingleton<SummonGemsModel>.Instance.HasAnySelectableAwardItem())
            {
                // GetCanSummonNum already caps the gem count at the number of selectable items.
                num += HotSingleton<SummonGemsModel>.Instance.GetCanSummonNum();
            }

            return num;
        }
    }
}
