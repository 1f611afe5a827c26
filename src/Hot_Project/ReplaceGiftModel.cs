/*
 * Decides whether buying a sell item should queue a gift pop-up. It looks up the ConfSell row for
 * the gift's sn and skips purchases past the row's limit. It can also skip a tip when the last one
 * for the same player, type, subtype and subtype2 was shown within pushTime. When a tip goes
 * ahead, the current timestamp is saved in PlayerPrefs first, and then the row's type code picks a
 * MessageQueueType. Types with no branch here are passed on by name to a CheckAddMessageTip method
 * on Hot_Project.HotGiftModel.
 */
namespace Hot_Project
{
	using msg;

	public class ReplaceGiftModel : HotSingleton<Hot_Project.ReplaceGiftModel>
    {
        /** 隔一段時間後才做訊息通知使用time防止玩家送禮後馬上就顯示 **/
        public void CheckAddMessageTip(DGiftInfo gift, bool checkDiffTime)
        {
            // gift.sn is used as the ConfSell key. With no matching row, nothing is queued and no
            // timestamp is written.
            ConfSell confSell = ConfSell.Get(gift.sn);
            if (confSell != null)
            {
                // Returns only when the bought amount is above limitNum. With limitNum 3, a count
                // of 3 still continues and 4 returns.
                if (gift.buyedAmount > confSell.limitNum)
                {
                    return;
                }
                // The key holds the player id and the row's type, subtype and subtype2, not its
                // sn. Rows that share all three therefore share one cooldown.
                var giftMessageKey = string.Format("GigtMessageTip_{0}_{1}_{2}_{3}",PlayerModel.Instance.ID, confSell.type, confSell.subtype, confSell.subtype2);
                var nowTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // PlayerPrefs.GetInt gives 0 for a key never stored, so the first check measures
                // against the whole current timestamp.
                var savedTime = UnityEngine.PlayerPrefs.GetInt(giftMessageKey);
                var diffTime = nowTime - savedTime;
                // Passing false for checkDiffTime bypasses the cooldown. Otherwise the gap must
                // exceed pushTime. With pushTime 3600 and a saved time of 1000, a time of 4000
                // (gap 3000) is skipped, while 4700 (gap 3700) queues a tip and saves 4700.
                if (!checkDiffTime || diffTime > confSell.pushTime)
                {
                    // The stamp is saved before the type is matched. It is written for every code,
                    // including those handled by the fallback branch at the end.
                    UnityEngine.PlayerPrefs.SetInt(giftMessageKey, Singleton<PlayerInfoModel>.Instance.CurrentTimestamp);
                    // Each code is compared in turn, in listed rather than numeric order. No code
                    // appears twice in the chain, so at most one branch runs. Every branch passes
                    // the same false and null, so only the queue type differs.
                    if (confSell.type == 1)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotGiftPop, false, null);
                    }
                    else if (confSell.type == 5)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotLogin, false, null);
                    }
                    else if (confSell.type == 103)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MergeBuild, false, null);
                    }
                    else if (confSell.type == 201)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotEquipDrawCoupon, false, null);
                    }
                    else if (confSell.type == 301)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroCriticalContract, false, null);
                    }
                    else if (confSell.type == 302)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroUpdateContract, false, null);
                    }
                    else if (confSell.type == 303)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroSkillContract, false, null);
                    }
                    else if (confSell.type == 304)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroStrengthContract, false, null);
                    }
                    else if (confSell.type == 305)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroGrowthContract, false, null);
                    }
                    else if (confSell.type == 306)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroBreakoutContract, false, null);
                    }
                    else if (confSell.type == 401)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotMoneyGift, false, null);
                    }
                    else if (confSell.type == 501)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotCrystalGift, false, null);
                    }
                    else if (confSell.type == 601)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPromoteItemGift, false, null);
                    }
                    else if (confSell.type == 603)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPromoteRuneItemGift, false, null);
                    }
                    else if (confSell.type == 1001)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotItemGift, false, null);
                    }
                    else if (confSell.type == 307)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotHeroMarry, false, null);
                    }
                    else if (confSell.type == 602)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPromoteEquipItemGift, false, null);
                    }
                    else if (confSell.type == 604)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.OfferRewardPopUp, false, null);
                    }
                    else if (confSell.type == 701)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPetAdmission, false, null);
                    }
                    else if (confSell.type == 308)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotLoveLetter, false, null);
                    }
                    else if (confSell.type == 702)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPromoteSkillGift, false, null);
                    }
                    else if (confSell.type == 801)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.ArenaShow, false, null);
                    }
                    else if (confSell.type == 1801)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HerosSelShowFoePopUp, false, null);
                    }
                    else if (confSell.type == 901)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotBraveFoot, false, null);
                    }
                    else if (confSell.type == 1301)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotRegularMonthVipMonth, false, null);
                    }
                    else if (confSell.type == 1302)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotRegularMonthVipSemiAnnual, false, null);
                    }
                    else if (confSell.type == 1201)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPetSkeletonHoldHimback, false, null);
                    }
                    else if (confSell.type == 1202)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPetSkeletonMonkeyKing, false, null);
                    }
                    else if (confSell.type == 1204)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotPetSkeletonChestMadness, false, null);
                    }
                    else if (confSell.type == 1401)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotClimbTowerCombatGiftPack, false, null);
                    }
                    else if (confSell.type == 1402)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotClimbTowerRebateGiftPack, false, null);
                    }
                    else if (confSell.type == 1403)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotClimbTowerInfiniteEnergyGiftPack, false, null);
                    }
                    else if (confSell.type == 1404)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HotClimbTowerStepFragmentGiftPack, false, null);
                    }
                    else if (confSell.type == 1601)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.NewHeroGiftPack, false, null);
                    }
                    else if (confSell.type == 1701)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.GrowthFundPack, false, null);
                    }
                    else if (confSell.type == 309)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.NewPetSkillGiftPack, false, null);
                    }
                    else if (confSell.type == 310)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.NewPromoteGiftPack, false, null);
                    }
                    else if (confSell.type == 311)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.LimitSkinGiftPop, false, null);
                    }
                    else if (confSell.type == 1901)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.BatMasterGiftPop, false, null);
                    }
                    else if (confSell.type == 703)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.PetSkinGiftPack, false, null);
                    }
                    else if (confSell.type == 1205)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.ActivityPetPigMonkeyPack, false, null);
                    }
                    else if (confSell.type == 1209)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HeroTowerReadyPack, false, null);
                    }
                    else if (confSell.type == 312)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.HeroSkinGiftPack, false, null);
                    }
                    else if (confSell.type == 1101)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.AncientMoreCardPack, false, null);
                    }
                    else if (confSell.type == 2104)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MysteryBookTypeMusic, false, null);
                    }
                    else if (confSell.type == 2102)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MysteryBookTypePiggyBank, false, null);
                    }
                    else if (confSell.type == 2103)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MysteryBookTypeChestAward, false, null);
                    }
                    else if (confSell.type == 2101)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.MysteryBookTypeGift, false, null);
                    }
                    else if (confSell.type == 1210)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.UnlockSwordDemandPopUp, false, null);
                    }
                    else if (confSell.type == 2201)
                    {
                        Singleton<MessageQueueManager>.Instance.AddMessage(MessageQueueType.InvadeShowPackage, false, null);
                    }
                    else
                    {
                        // Any type not listed above reaches here. The call passes the type and sn,
                        // in that order, with a null instance, to CheckAddMessageTip on
                        // Hot_Project.HotGiftModel through wxb.hotMgr.appdomain.Invoke, after this
                        // method has already saved the cooldown stamp.
                        wxb.hotMgr.appdomain.Invoke("Hot_Project.HotGiftModel", "CheckAddMessageTip", null, new object[] { confSell.type, confSell.sn });
                    }
                }
            }
        }
    }
}
