/*
 * Forwards server switch and A/B test queries to the ApplicationModel singleton and turns
 * individual switch strings into boolean feature flags. Most flags are true only when their key's
 * value is exactly "0", so a missing, empty or other value reads as off. GiftChainSwitch inverts
 * that, and HeroEvolutionEffectSwitch tests for "1". HotGiftModel.CheckAddMessageTip reads several
 * of these flags to decide whether to queue a gift tip. Apart from isAdAbTestSeeAd, the class
 * keeps no state of its own, so every read reflects whatever SetSwitch last stored in
 * ApplicationModel.
 */
using System.Collections.Generic;
using System;
using msg;
namespace Hot_Project
{
    public class HotApplicationModel : HotSingleton<HotApplicationModel>
    {
        public void SetSwitch (List<DGameSwitch> list)
        {
            Singleton<ApplicationModel>.Instance.SetSwitch (list);
        }

        public string GetSwitch (string key)
        {
            return Singleton<ApplicationModel>.Instance.GetSwitch (key);
        }

        public bool IsSwitchDataBack ()
        {
            return Singleton<ApplicationModel>.Instance.IsSwitchDataBack ();
        }

        public List<string> GetAbTestParam (string key)
        {
            return Singleton<ApplicationModel>.Instance.GetAbTestParam (key);
        }

        /// <summary>
        /// Parses the first entry of the "questLevel" A/B parameter list. For example, ["3", "x"]
        /// gives 3. A null or empty list gives 0. A non-numeric first entry makes Convert.ToInt32
        /// throw a FormatException, while a null first entry yields 0.
        /// </summary>
        public int GetQuestLevel ()
        {
            int questLevel = 0;
            var param = Singleton<ApplicationModel>.Instance.GetAbTestParam ("questLevel");
            if (param != null && param.Count > 0)
                questLevel = Convert.ToInt32 (param [0]);
            return questLevel;
        }

        public bool TournamentSwitch {
            get {
                // The "newNoAd" lookup's result is discarded, so only the switch comparison
                // decides the value.
                Singleton<ApplicationModel>.Instance.GetAbTestParam ("newNoAd");
                // This goes straight to the singleton rather than through the wrappers above, with
                // the same effect.
                return Singleton<ApplicationModel>.Instance.GetSwitch ("raid_contest_function_close") == "0";
            }
        }

        public bool HeroEvolutionSwitch {
            get {
				GetAbTestParam ("newNoAd");
                return GetSwitch ("hero_evolve_close") == "0";
            }
        }

        public bool HeroEvolutionEffectSwitch {
            get {
				GetAbTestParam ("newNoAd");
                // True when the effect key is "1" or when HeroEvolutionSwitch is false. If
                // "hero_evolve_close" is anything but "0", this reports true whatever its own key
                // holds.
                return GetSwitch ("hero_evolve_head_effect_close") == "1" || !HeroEvolutionSwitch;
            }
        }

        public bool HeroFrameEffectSwitch {
            get {
				GetAbTestParam ("newNoAd");
                return GetSwitch ("hero_evolve_hero_head_effect_close") == "0";
            }
        }

        public bool WorldBossSwitch {
            get {
				GetAbTestParam ("newNoAd");
                return GetSwitch ("world_boss_close") == "0";
            }
        }

		public bool IsSevenDayGiftOpen{
			get{ 
				//服务器开关,0表开启，1表关闭(可能为空，如果为空则关闭开关)
				return GetSwitch ("sign_in_gift_special_control") == "0";
			}
		}
		// 礼包连
		public bool GiftChainSwitch{
			get{ 
				// Inverted test: any value other than "0", including null or an empty string,
				// makes this true.
				return GetSwitch ("gift_chain_open") != "0";
			}
		}
		// 天平开关
		public bool BalanceSwitch { 
			get {
				return GetSwitch ("race_balance_function_close") == "0";
			}
		}
		// 战报开关
		public bool BattleFeedBackSwitch {
			get {
				return GetSwitch ("battle_report_close") == "0";
			}
		}
		// 小联赛开关
		public bool ChampionLittleBoxSwitch {
			get {
				return GetSwitch ("championship_activity_score_box_close") == "0";
			}
		}
		// 世界排行开关
		public bool ChampionGlobalRankSwitch {
			get {
				return GetSwitch ("championship_activity_global_rank_close") == "0";
			}
		}
		//公会GVE
		public bool AllianceGveSwitch {
			get {
				return GetSwitch ("gve_activity_close") == "0";
			}
		}
		//限时高级战令
		public bool  NewBattlePassSwitch {
			get {
				return GetSwitch ("new_battle_pass_close") == "0";
			}
		}
		//战令二期
		public bool BattlePassTwoSwitch {
			get {
				return GetSwitch ("activity_battlepass_two_function_close") == "0";
			}
		}
		//是否显示增量更新按钮
		public bool CheckVmsUpdateSwitch {
			get {
				return GetSwitch ("vms_check_update_function_close") == "0";
			}
		}
		//公会每日礼物(实际名称)
		public bool AllianceCalendarGift {
			get {
				return GetSwitch ("alliance_calendarGift_close") == "0";
			}
		}
		//战力滚动礼包
		public bool RollingGift {
			get {
				return GetSwitch ("rollinggift_close") == "0";
			}
		}
		//周末滚动礼包转换
		public bool RollingTileGift {
			get {
				return GetSwitch ("rollingtilegift_close") == "0";
			}
		}
		//周年庆礼包
		public bool BirthdayGift {
		get {
				// Same "0" test as the rest even though the key ends in "_open".
				// CheckAddMessageTip skips its birthday tip when this property is true.
				return GetSwitch ("birthdaygift_open") == "0";
			}
		}
		//周年黑五召唤
		public bool BlackBirthdaySummon {
			get {
				return GetSwitch ("friday_summon_close") == "0";
			}
		}
		//时空使者召唤
		public bool HarvestSummon {
			get {
				return GetSwitch ("harvest_summon_close") == "0";
			}
		}
		//回归挽留
		public bool RegressionGift {
			get {
				// Also tested against "0". CheckAddMessageTip returns early from the regression
				// case when this is true.
				return GetSwitch ("regression_gift_open") == "0";
			}
		}
		//预告回归挽留
		public bool ValhallaRegressionSummon {
			get {
				return GetSwitch ("valhalla_regression_summon_close") == "0";
			}
		}
		//英雄兑换商店
		public bool HeroExchange{
			get{
				return GetSwitch ("hero_exchange_close") == "0";
			}
		}
		//荒野召唤
		public bool WildernessSummon{
			get{
				return GetSwitch ("wilderness_summon_close") == "0";
			}
		}
		//公会滚动宝箱
		public bool AllianceRollingGift{
			get{
				return GetSwitch ("alliance_rolling_gift_close") == "0";
			}
		}
		public bool AnniversarySummon {
			get {
				return GetSwitch ("anniversary_summon_close") == "0";
			}
		}
        public bool SummonGems {
            get {
                return GetSwitch ("summon_gems_close") == "0";
            }
        }
        /// <summary>
        /// Plain mutable flag that starts true. No switch backs it.
        /// </summary>
        public bool isAdAbTestSeeAd = true;
    }
}
