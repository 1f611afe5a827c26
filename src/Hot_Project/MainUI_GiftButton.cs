/*
 * Runs one gift or offer button on the main screen. It finds the button, its icon image and two
 * text labels under a root GameObject, fills them from a sell config record, and on a click opens
 * the window that matches the button's gift type. The gift type and the two sub-types are fixed in
 * the constructor, but the sell serial number sn only arrives through SetData, so SetData has to
 * run before a click for windows that need sn to get the right one. UpdateText and SetAcitvity
 * rewrite the countdown label, and for tarot recruiting UpdateText also recomputes the red dot
 * from ad readiness and tarot state. SetActive hides the whole button while the guide is running.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Not a MonoBehaviour: it wraps an existing GameObject passed in by the caller and keeps its
    /// own state in plain fields. The giftType chosen at construction decides click routing and
    /// label handling for the whole lifetime of the object.
    /// </summary>
    public class MainUI_GiftButton
    {
        /// <summary>
        /// Root object of the button; SetActive toggles it and every child lookup in the
        /// constructor searches under it.
        /// </summary>
        private GameObject mGameObject;
        /// <summary>
        /// Found under the child named "GameButton"; its two click events are wired in the
        /// constructor to ClickButton and OnClickButton.
        /// </summary>
        private GameButton button;
        /// <summary>
        /// Image on the same "GameButton" child as the button, so the sprite set in SetData or
        /// SetTarotIcon is the button's own graphic.
        /// </summary>
        private Image img;
        /// <summary>
        /// Label under the child "desc", filled from the localized key confSell.mainIconDesc in
        /// SetData. OnClickButton declares local variables with the same name that hide this field,
        /// so clicks never change it.
        /// </summary>
        private TextMeshProUGUI descText;
        /// <summary>
        /// Countdown label under the child "time", written by SetData, SetAcitvity and UpdateText.
        /// </summary>
        private TextMeshProUGUI cdText;
        /// <summary>
        /// Integer form of a GiftType value, fixed in the constructor. ClickButton, OnClickButton
        /// and UpdateText branch on it; SetData branches on confSell.type instead.
        /// </summary>
        private int giftType;
        /// <summary>
        /// Forwarded unchanged, with giftSubType2, to the gift windows whose Param carries
        /// sub-types, such as page sign, rolling, caravan and regression gifts.
        /// </summary>
        private int giftSubType;
        private int giftSubType2;
        /// <summary>
        /// Sell serial number. Only SetData assigns it, so it holds 0 until SetData has run.
        /// ClickButton and OnClickButton pass it to analytics, and many windows receive it as
        /// giftId or giftSn.
        /// </summary>
        private int sn;
        /// <summary>
        /// Looked up only for the TarotRecruit gift type and null for every other type;
        /// UpdateTarotRedDot checks it for null before each use.
        /// </summary>
        private GameObject mRedDot;
        /// <summary>
        /// Taken from the scene object "SDKManager" only for TarotRecruit. UpdateTarotRedDot uses
        /// it to ask whether the tarot ad is ready.
        /// </summary>
        private AdManager mAdManager;

        /// <summary>
        /// Gives callers the underlying GameButton, for example to add more listeners or query its
        /// state.
        /// </summary>
        public GameButton GameButton
        {
            get { return button; }
        }

        /// <summary>
        /// The sub-types default to 0 for gift types whose windows do not read them. The child
        /// lookups run once here, and the fields they fill are reused by every later call.
        /// </summary>
        public MainUI_GiftButton(GameObject gameObject,int giftType,int giftSubType = 0,int giftSubType2 = 0)
        {
            mGameObject = gameObject;
            this.giftType = giftType;
            this.giftSubType = giftSubType;
            this.giftSubType2 = giftSubType2;
            button = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "GameButton");
            img = GameObjectUtil.FindChildComponent<Image>(mGameObject, "GameButton");
            descText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "desc");
            cdText = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "time");
            // Only the tarot recruit button has a red dot and ad checks, so other types skip both
            // lookups and leave mRedDot and mAdManager null.
            if (giftType == (int)GiftType.TarotRecruit)
            {
                mRedDot = GameObjectUtil.FindChild(mGameObject, "RedDotItem");
                mAdManager = GameObject.Find("SDKManager").GetComponent<AdManager>();
            }
            // onEnableClick leads to the full routing in ClickButton; onUnEnableClick leads to
            // OnClickButton, which only reacts for the two battle pass types.
            button.onEnableClick.AddListener(ClickButton);
            button.onUnEnableClick.AddListener(OnClickButton);
        }

       

        /// <summary>
        /// Routes a click to the window for this button's gift type. Each branch ends in return, so
        /// the first matching giftType wins. A type with no branch does nothing after the analytics
        /// call. Some windows get sn as giftId or giftSn, some get giftType as an int, some get a
        /// GiftType enum value, and some get no parameter; each window decides how to read what it
        /// receives.
        /// </summary>
        void ClickButton()
        {
           // Runs before any branching, so every click is recorded, including clicks on types with
           // no matching branch, using whatever sn SetData last stored.
           Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(sn);
            //新手礼包
            if (giftType == (int)GiftType.NewGift)
            {
                Window_NewbieGift.Param wparam = new Window_NewbieGift.Param()
                {
                    giftId=sn,
                };
                WindowManager.ShowWindow(WindowID.Window_NewbieGift, wparam);
                return;
            }

            if(giftType == (int)GiftType.ThreeSilkBag)
            {
                // The switch value is compared as a string. Only the exact value "1" shows the
                // closed notice; any other value, including a missing one, opens the gift window.
                if (Singleton<ApplicationModel>.Instance.GetSwitch("first_pay_gift_special_control") == "1")
                {
                    string title = LanguageManager.Instance.GetLanguageText("Function_close_title");
                    string info = LanguageManager.Instance.GetLanguageText("Function_close_text_tips");
                    Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = title,
                        InfoID = info,
                        OpenType = OpenTwiceNotarizeType.OnlyOk,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
                        }
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.Window_ThreeSilkBagGiftScript);
                }
                return;
            }
            if (giftType == (int)GiftType.FantasticOpening)
            {
                Window_FantasticOpeningScript.Param fparam = new Window_FantasticOpeningScript.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_FantasticOpeningScript, fparam);
                return;
            }
            //钻石
            if (giftType == (int)GiftType.DiamondFirst)
            {
                Window_Diamond1Gift.Param dparam = new Window_Diamond1Gift.Param()
                {
                    giftId=sn,
                };
                WindowManager.ShowWindow(WindowID.Window_Diamond1Gift, dparam);
                return;
            }
            if (giftType == (int)GiftType.DiamondSecond)
            {
                Window_Diamond2Gift.Param dparam = new Window_Diamond2Gift.Param()
                {
                    giftId=sn,
                };
                WindowManager.ShowWindow(WindowID.Window_Diamond2Gift, dparam);
                return;
            }
            if (giftType == (int)GiftType.DiamondThird)
            {
                Window_Diamond3Gift.Param dparam = new Window_Diamond3Gift.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_Diamond3Gift, dparam);
                return;
            }
            if (giftType == (int)GiftType.DiamondFourth)
            {
                Window_Diamond4Gift.Param dparam = new Window_Diamond4Gift.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_Diamond4Gift, dparam);
                return;
            }

            //主角晋升礼包
            if (giftType == (int)GiftType.BossAscendGift)
            {
                WindowManager.ShowWindow(WindowID.Window_BossAscendGift);
                return;
            }

            //以旧换新礼包
            if (giftType == (int)GiftType.OldForNewGift)
            {
                Window_HeroAscendedGift.Param hparam = new Window_HeroAscendedGift.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_HeroAscendedGift, hparam);
                return;
            }

            //突破礼包
            if (giftType == (int)GiftType.BossEvoqueGift)
            {
                WindowManager.ShowWindow(WindowID.Window_BossEvoqueGift);
                return;
            }
            if(giftType == (int)GiftType.HeroCatchup)
            {
                WindowManager.ShowWindow(WindowID.Window_HeroCatchUpGiftScript);
                return;
            }

            //英雄突破
            if (giftType == (int)GiftType.HeroTechup)
            {
                Window_HeroTrainGift.Param param = new Window_HeroTrainGift.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_HeroTrainGift, param);
                return;
            }

            //入门礼包
            if (giftType == (int)GiftType.TouchGift)
            {
                Window_HeroGift.Param param = new Window_HeroGift.Param()
                {
                    giftId = sn,
                };
                WindowManager.ShowWindow(WindowID.Window_HeroGift, param);
                return;
            }

            //月卡
            if (giftType == (int)GiftType.Month)
            {
                WindowManager.ShowWindow(WindowID.Window_MonthGiftScript);
                return;
            }

            //特权月卡
            if (giftType == (int)GiftType.SpecialMonth)
            {
                // This branch and several others pass the GiftType enum value itself rather than
                // its int cast, while RecruitGift and the GiftBag branches below pass the int
                // giftType.
                WindowManager.ShowWindow(WindowID.Window_SpecalMonthScript, GiftType.SpecialMonth);
                return;
            }
            if (giftType == (int)GiftType.Certain_Hero_growth_pack)
            {
                // This type opens the window whose ID is named Card_NewPiggyBank, while the
                // Card_NewPiggyBank gift type further down opens Window_NewPiggyBank; the two IDs
                // are different.
                WindowManager.ShowWindow(WindowID.Card_NewPiggyBank,GiftType.Certain_Hero_growth_pack);
                return;
            }

            //招募免费嗨包
            if (giftType == (int)GiftType.TarotRecruit)
            {
                // Tarot recruiting opens no window here; it hands control to
                // ActivityModel.OpenTarot.
                Singleton<ActivityModel>.Instance.OpenTarot();
                return;
            }
            // 等级礼包
            if (giftType == (int)GiftType.LevelGift)
            {
                WindowManager.ShowWindow(WindowID.Window_LevelGiftScript);
                return;
            }
            if (giftType == (int)GiftType.RecruitGift)
            {
                WindowManager.ShowWindow(WindowID.Window_RecruitGiftScript,giftType);
                return;
            }
            if (giftType == (int)GiftType.HeroUpGiftBag)
            {
                WindowManager.ShowWindow(WindowID.Window_HeroUpGiftBagScript,giftType);
                return;
            }
            if (giftType == (int)GiftType.CardUpGiftBag)
            {
                WindowManager.ShowWindow(WindowID.Window_CardUpGiftBagScript,giftType);
                return;
            }
            if (giftType == (int)GiftType.CardSSRUpGiftBag)
            {
                WindowManager.ShowWindow(WindowID.Window_CardSSRUpGiftBagScript,giftType);
                return;
            }
            if (giftType == (int)GiftType.HeroChangeGiftBag)
            {
                WindowManager.ShowWindow(WindowID.Window_HeroChangeGiftScript,giftType);
                return;
            }
            if (giftType == (int)GiftType.CardEvoque)
            {
                WindowManager.ShowWindow(WindowID.Window_CardEvoqueGiftBagScript,GiftType.CardEvoque);
                return;
            }
            if (giftType == (int)GiftType.AllianceBannerGift)
            {
                WindowManager.ShowWindow(WindowID.Window_AllianceBannerGiftScript);
                return;
            }
            if (giftType == (int)GiftType.TalentGift)
            {
                WindowManager.ShowWindow(WindowID.Window_TalentGift);
                return;
            }
            if(giftType == (int)GiftType.NewComerProduct)
            {
                WindowManager.ShowWindow(WindowID.Window_NewComerProductScript);
                return;
            }
            if(giftType == (int)GiftType.NewTrainGift)
            {
                WindowManager.ShowWindow(WindowID.Window_NewTrainGiftScript);
                return;
            }
            if (giftType == (int)GiftType.CardUpGradeGift)
            {
                WindowManager.ShowWindow(WindowID.Window_CardUpGradeGiftScript);
                return;
            }
            if (giftType == (int)GiftType.NewDrawCardExtraGift)
            {
                WindowManager.ShowWindow(WindowID.Window_NewDrawCardExtraGift);
                return;
            }
            if(giftType == (int)GiftType.NewDrawCardGift)
            {
                WindowManager.ShowWindow(WindowID.NewGradeTarotScript);
                return;
            }
            if (giftType == (int)GiftType.CardAscendGift)
            {
                WindowManager.ShowWindow(WindowID.Window_CardAscendGiftScript);
                return;
            }
            if (giftType == (int)GiftType.CardEvoqueGift)
            {
                WindowManager.ShowWindow(WindowID.Window_CardEvoqueGiftScript);
                return;
            }
            if(giftType == (int)GiftType.ArmorGift)
            {
                WindowManager.ShowWindow(WindowID.Window_ArmorBagScript);
                return;
            }
            if(giftType == (int)GiftType.ArmorMazeGift)
            {
                WindowManager.ShowWindow(WindowID.BlackCardWindow);
                return;
            }
            if (giftType == (int)GiftType.Card_NewPiggyBank)
            {
                WindowManager.ShowWindow(WindowID.Window_NewPiggyBank, GiftType.Card_NewPiggyBank);
                
                return;
            }
            if (giftType == (int)GiftType.Cyl10UpGift)
            {
                WindowManager.ShowWindow(WindowID.Window_Cyl10GiftScript,GiftType.Cyl10UpGift);
                return;
            }
            if (giftType == (int)GiftType.ConstellationAstral)
            {
                WindowManager.ShowWindow(WindowID.Window_ConstellationAstralGift);
                return;
            }

            if (giftType == (int)GiftType.ConstellationResonance)
            {
                WindowManager.ShowWindow(WindowID.Window_ConstellationResonanceGift);
                return;
            }

            if (giftType == (int)GiftType.ConstellationGift)
            {
                WindowManager.ShowWindow(WindowID.Window_ConstellationGiftGift);
                return;
            }

            if (giftType == (int)GiftType.ConstellationGiftS)
            {
                WindowManager.ShowWindow(WindowID.Window_ConstellationGiftSGift);
                return;
            }

            if (giftType == (int)GiftType.BpTwo)
            {
                // When no battle pass data is loaded, leftTime stays 0 and noStoreExp stays false.
                // The rewards tab then opens and no notice follows.
                long leftTime = 0;
                bool noStoreExp = false;
                if (HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData != null)
                {
                    noStoreExp = HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StoreExp <= 0;
                    // Both values are millisecond timestamps. For example, EndTime 10,000 and now
                    // 4,000 give leftTime 6,000, which selects the challenges tab; a zero or
                    // negative result selects the rewards tab.
                    leftTime = HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.EndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
                }
                Window_BattlePassTwoScript.MenuType menuType = leftTime > 0 ? Window_BattlePassTwoScript.MenuType.MT_Challengs : Window_BattlePassTwoScript.MenuType.MT_Rewards;
                WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwo, new Window_BattlePassTwoScript.Param { MenuType = menuType, IsMovePanel = true });
                // The notice is requested after the pass window, only when the pass has ended and
                // no stored experience is left. OK only dismisses it, because no OK callback is
                // set.
                if (leftTime <= 0 && noStoreExp)
                {
                    string title = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_15");
                    string info = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_16");
                    Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = title,
                        InfoID = info,
                        OpenType = OpenTwiceNotarizeType.OnlyOk,
                        OKID = "UI_Window_HeroLevelUpResult_04"
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                return;
            }

            if (giftType == (int)GiftType.BpHelp)
            {
                long leftTime = 0;
                bool noStoreExp = false;
                if (Singleton<BattlePassModel>.Instance.BattlePassData != null)
                {
                    noStoreExp = Singleton<BattlePassModel>.Instance.BattlePassData.StoreExp <= 0;
                    leftTime = Singleton<BattlePassModel>.Instance.BattlePassData.EndTime - Singleton<PlayerInfoModel>.Instance.CurrentTimestampMiSecond;
                }
                // Same rule as the second battle pass above: time left opens the Main tab,
                // otherwise the Store tab.
                Window_BattlePassScript.MenuType menuType = leftTime > 0 ? Window_BattlePassScript.MenuType.Main : Window_BattlePassScript.MenuType.Store;
                WindowManager.ShowWindow(WindowID.Window_BattlePassScript, new Window_BattlePassScript.Param { MenuType = menuType, IsMovePanel = true });
                // Uses the first battle pass's own closed-title and description keys, but the same
                // one-button layout and OK label as the BpTwo notice.
                if (leftTime <= 0 && noStoreExp)
                {
                    string title = LanguageManager.Instance.GetLanguageText("ui_battlepass_closed_title");
                    string info = LanguageManager.Instance.GetLanguageText("ui_battlepass_closed_desc");
                    Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = title,
                        InfoID = info,
                        OpenType = OpenTwiceNotarizeType.OnlyOk,
                        OKID = "UI_Window_HeroLevelUpResult_04"
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                return;
            }

            if (giftType == (int)GiftType.MilitaryExp)
            {
                WindowManager.ShowWindow(WindowID.Window_MilitaryExpGift,new Window_MilitaryExpGift.Param {giftId = sn});
                return;
            }

            if (giftType == (int)GiftType.GrowthFund)
            {
                WindowManager.ShowWindow(WindowID.Window_GrowthFund);
                return;
            }
            if (giftType == (int)GiftType.BpLite)
            {
                WindowManager.ShowWindow(WindowID.Window_BpLiteGift);
                return;
            }
            if (giftType == (int)GiftType.SpWarBpGift)
            {
                WindowManager.ShowWindow(WindowID.Window_SpWarBpGift);
                return;
            }
            if (giftType == (int)GiftType.NewMembershipSystem)
            {
                // This type reuses the Diamond2 gift window with sn as giftId, the same window and
                // parameter as DiamondSecond.
                WindowManager.ShowWindow(WindowID.Window_Diamond2Gift,new Window_Diamond2Gift.Param {giftId = sn});
                return;
            }
            if (giftType == (int)GiftType.InviteNewFriendGift)
            {
                WindowManager.ShowWindow(WindowID.Window_InviteNewFriendGiftScript);
                return;
            }
            if (giftType == (int)GiftType.HeroUltimateTrain)
            {
                WindowManager.ShowWindow(WindowID.Window_HeroUltimateTrainGift,new Window_HeroUltimateTrainGift.Param{sn = sn});
                return;
            }
            if (giftType == (int)GiftType.VipGift)
            {
                WindowManager.ShowWindow(WindowID.Window_VipGift,new Window_VipGift.Param{giftId = sn});
                return;
            }
            
            if (giftType == (int)GiftType.Card_DJ)
            {
                WindowManager.ShowWindow(WindowID.Window_AlipsPlan);
                return;
            }
            if (giftType == (int)GiftType.Card_HMD)
            {
                WindowManager.ShowWindow(WindowID.Window_HmdGift);
                return;
            }

            if (giftType == (int)GiftType.MythologyGift)
            {
                WindowManager.ShowWindow(WindowID.Window_MythologyGift,new Window_MythologyGift.Param{giftId = sn});
                return;
            }
            if(giftType == (int)GiftType.SmallGiftMonth)
            {
                WindowManager.ShowWindow(WindowID.Window_SmallGiftMonthScript);
                return;
            }
            
            if(giftType == (int)GiftType.GrowthPage)
            {
                WindowManager.ShowWindow(WindowID.GrowthPage_Window);
                return;
            }

            if(giftType == (int)GiftType.UpPageGift)
            {
                WindowManager.ShowWindow(WindowID.Window_PayUpGiftScript);
                return;
            }
            if (giftType == (int)GiftType.FundGift)
            {
                WindowManager.ShowWindow(WindowID.Window_FundGift1, GiftType.FundGift);
                return;
            }

            if(giftType == (int)GiftType.ProGiftBag)
            {
                // Subtype is read from the sell config row of the current sn: 2 opens the second
                // layout, and any other value opens the first.
                if(ConfSell.Get(sn).subtype == 2)
                {
                    WindowManager.ShowWindow(WindowID.Window_ProGiftBagScript2);
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.Window_ProGiftBagScript1);
                }
                return;
            }
            if (giftType == (int)GiftType.ActivityGiftPack1)
            {
                WindowManager.ShowWindow(WindowID.ActivityGiftPack1Window);
                return;
            }

            if (giftType == (int)GiftType.OneStepNewGift)
            {
                WindowManager.ShowWindow(HotWindowType.Window_OneStepNewGift, new Window_OneStepNewGift.Param{giftSn = sn});
                return;
            }

            if ((giftType == (int)GiftType.PatchGift))
            {
                WindowManager.ShowWindow(WindowID.Window_PatchGift);
                return;
            }

            if ((giftType == (int)GiftType.PageSignGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_PageSignGift,new Window_PageSignGift.Param() { giftSn = sn, giftSubType = giftSubType,giftSubType2 = giftSubType2});
                return;
            }

            if ((giftType == (int)GiftType.SevenGearDownGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_SevenGearGift, new Window_SevenGearGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }
            
            if (giftType == (int)GiftType.BpTwoExpGift)
            {
                WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoOverExpGiftScript, new Window_BattlePassTwoOverExpGiftScript.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }

            if ((giftType == (int)GiftType.AllianceCalendarGift))
            {
                // The window opens only when this flag is true; otherwise the click does nothing
                // after analytics.
                if (HotSingleton<HotApplicationModel>.Instance.AllianceCalendarGift)
                {
                    WindowManager.ShowWindow(HotWindowType.Window_AllianceCalendarGift);
                }
                
                return;
            }

            if ((giftType == (int)GiftType.CaravanGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_GeneraldutyUniteGift, new Window_GeneraldutyUniteGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }
            if ((giftType == (int)GiftType.RollingGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_RollingGift,new Window_RollingGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }

            if ((giftType == (int)GiftType.RollingTileGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_RollingTileGift, new Window_RollingTileGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }
            if ((giftType == (int)GiftType.UnlockMonopolyMapGift))
            {
                WindowManager.ShowWindow(WindowID.Window_UnlockMonopolyGift);
                return;
            }

            if ((giftType == (int)GiftType.NewPageSignGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_NewPageSignGift, new Window_NewPageSignGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }

            if ((giftType == (int)GiftType.RegressionGift))
            {
                // The logic is the opposite of the alliance calendar branch: a false flag opens
                // the regression window, and a true flag shows the closed notice, whose OK also
                // broadcasts the gift update. This window gets the sub-types but not sn.
                if (!HotSingleton<HotApplicationModel>.Instance.RegressionGift)
                {
                    WindowManager.ShowWindow(HotWindowType.Window_RegressionGift, new Window_RegressionGift.Param() { giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                }
                else
                {
                    string title = LanguageManager.Instance.GetLanguageText("Function_close_title");
                    string info = LanguageManager.Instance.GetLanguageText("Function_close_text_tips");
                    Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param
                    {
                        TitleID = title,
                        InfoID = info,
                        OpenType = OpenTwiceNotarizeType.OnlyOk,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                        OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
                        }
                    };
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                }
                return;
            }

            if ((giftType == (int)GiftType.WarPassRollGift))
            {
                WindowManager.ShowWindow(HotWindowType.Window_AllianceRollingGift, new Window_AllianceRollingGift.Param() { giftSn = sn, giftSubType = giftSubType, giftSubType2 = giftSubType2 });
                return;
            }
        }
        

        /// <summary>
        /// Handles onUnEnableClick. It only reacts for BpTwo and BpHelp, showing either a countdown
        /// to the pass start or the level needed to unlock it; other types stop after the analytics
        /// call.
        /// </summary>
        void OnClickButton()
        {
            Singleton<DataCollectionManager>.Instance.SpecialSellShowCollection(sn);
            if(giftType == (int)GiftType.BpTwo)
            {
                String titleText = LanguageManager.Instance.GetLanguageText("battlepasstwo_des_13");
                // Unlock level for the second battle pass feature. Below this level the message
                // shows the required level instead of a countdown.
                int canOpenLevel = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_FEATURE_OPEN_LEVEL;
                String descText = string.Empty;
                if (PlayerModel.Instance.Level >= canOpenLevel)
                {
                    // Used as the countdown only when no pass data is loaded; otherwise the time
                    // until the start replaces it.
                    int seconds = HotSingleton<BattlePassTwoModel>.Instance.BATTLEPASSTWO_ICON_APPEAR_BEFORE_SECS;
                    if (HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData != null)
                    {
                        // StartTime is in milliseconds and is scaled and truncated to whole
                        // seconds before CurrentTimestamp, which is in seconds, is subtracted. For
                        // example, StartTime 5,000,000 ms gives 5,000 s, and with the current
                        // timestamp at 4,400 the countdown shows 600 seconds.
                        seconds = (int)(HotSingleton<BattlePassTwoModel>.Instance.BattlePassTwoData.StartTime * 0.001) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    }
                    // The localized template gets the formatted countdown as its single argument.
                    descText = String.Format(LanguageManager.Instance.GetLanguageText("battlepasstwo_des_17"), TimeHelper.ToTimeText4(seconds));
                }
                else
                {
                    // When the player is below the unlock level, the template gets the level
                    // number instead of a time.
                    descText = String.Format(LanguageManager.Instance.GetLanguageText("battlepasstwo_des_18"), canOpenLevel);
                }
                Window_BattlePassTwoOpenScript.Param openParam = new Window_BattlePassTwoOpenScript.Param
                {
                    TitleText = titleText,
                    DescText = descText
                };
                WindowManager.ShowWindow(HotWindowType.Window_BattlePassTwoOpen, openParam);
            }
            else if (giftType == (int)GiftType.BpHelp)
            {
                var titleText = LanguageManager.Instance.GetLanguageText("ui_battlepass_countdown_title");
                // Same flow as the BpTwo branch, but it reads the first battle pass model's open
                // level, start time and keys, and opens its own open window.
                var canOpenLevel = Singleton<BattlePassModel>.Instance.BATTLEPASS_FEATURE_OPEN_LEVEL;
                var descText = string.Empty;
                if (PlayerModel.Instance.Level >= canOpenLevel)
                {
                    var seconds = Singleton<BattlePassModel>.Instance.BATTLEPASS_ICON_APPEAR_BEFORE_SECS;
                    if (Singleton<BattlePassModel>.Instance.BattlePassData != null)
                    {
                        // Same conversion as above: milliseconds to truncated seconds, minus the
                        // current time in seconds.
                        seconds = (int) (Singleton<BattlePassModel>.Instance.BattlePassData.StartTime * 0.001) -
                                  Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                    }

                    descText = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_countdown_desc"),
                        TimeHelper.ToTimeText4(seconds));
                }
                else
                {
                    descText = string.Format(LanguageManager.Instance.GetLanguageText("ui_battlepass_lock_msg"),
                        canOpenLevel);
                }

                var openParam = new Window_BattlePassOpenScript.Param
                {
                    TitleText = titleText,
                    DescText = descText
                };
                WindowManager.ShowWindow(WindowID.Window_BattlePassOpenScript, openParam);
            }
        }

        /// <summary>
        /// Visibility is the AND of the request and "no guide running". For example,
        /// SetActive(true) during the guide still hides the button, and it only shows once a later
        /// call is made after the guide ends.
        /// </summary>
        public void SetActive(bool isActive)
        {
            mGameObject.SetActive(isActive && !Singleton<GuideManager>.Instance.IsGuide);
        }

        /// <summary>
        /// Fills the icon, size, description and countdown from one sell config row. Only
        /// confSell.sn, type, the icon fields and mainIconDesc are read; giftInfo is not used here.
        /// </summary>
        public void SetData(msg.DGiftInfo giftInfo,ConfSell confSell,int remainTime)
        {
            // Stored before any early return, so battle pass buttons still get a valid sn for
            // clicks and analytics.
            sn = confSell.sn;

            // The three battle pass types keep whatever icon and labels they already have; only sn
            // is updated.
            if (confSell.type == (int)GiftType.BpHelp ||
                confSell.type == (int)GiftType.BpLite ||
                confSell.type == (int)GiftType.BpTwo)
            {
                return;
            }

            // This type stops after the button-atlas sprite: no chat-window fallback, no size, no
            // description and no countdown are applied.
            if (confSell.type == (int)GiftType.FantasticOpening)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.BtnIcon, confSell.mainIcon);
                return;
            }
            
            // Default load for every remaining type. If the button atlas has no such sprite, the
            // chat-window atlas is tried next.
            img.sprite = ReplaceAssetManager.LoadSprite(IconType.BtnIcon, confSell.mainIcon);
            if (img.sprite == null)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.ChatWindow, confSell.mainIcon);
            }
            
            // These type-specific loads replace whatever the default and fallback loads produced,
            // so their icons come from the big-activity, light or pay atlases instead.
            if (confSell.type == (int)GiftType.Card_DJ)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.BigActivity, confSell.mainIcon);
            }
            else if (confSell.type == (int)GiftType.Card_HMD)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.BigActivity, confSell.mainIcon);
            }
            
            else if (confSell.type == (int)GiftType.RecruitGift)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.LightIcon, confSell.mainIcon);
            }
            else if (confSell.type == (int)GiftType.LevelGift ||
                confSell.type == (int)GiftType.ConstellationAstral ||
                confSell.type == (int)GiftType.ConstellationResonance ||
                confSell.type == (int)GiftType.ConstellationGift)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.PayIcon, confSell.mainIcon);
            }
            else if (confSell.type == (int)GiftType.CardUpGradeGift ||
                confSell.type == (int)GiftType.NewDrawCardExtraGift ||
                confSell.type == (int)GiftType.Card_NewPiggyBank ||
                confSell.type == (int)GiftType.SpWarBpGift)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.BigActivity, confSell.mainIcon);
            }
            else if(confSell.type == (int)GiftType.CardEvoqueGift ||
                    confSell.type == (int)GiftType.NewMembershipSystem ||
                    confSell.type == (int)GiftType.Cyl10UpGift)
            {
                img.sprite = ReplaceAssetManager.LoadSprite(IconType.BigActivity, confSell.mainIcon);
            }
            else if (ReplaceAssetManager.LoadSprite(IconType.BtnIcon, confSell.mainIcon) != null)
            {
                // Every other type whose icon is in the button atlas has its sprite set again
                // through SetSprite; a chat-window fallback loaded above is kept.
                img.SetSprite(IconType.BtnIcon, confSell.mainIcon);
            }
            
            // A size is applied only when both sizes are positive; otherwise the image keeps its
            // current RectTransform size.
            if (confSell.mainIconSizeX > 0 && confSell.mainIconSizeY > 0)
            {
                img.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(confSell.mainIconSizeX, confSell.mainIconSizeY);
            }
            
            // The config holds a language key, not display text, so the label always goes through
            // LanguageManager.
            descText.text = LanguageManager.Instance.GetLanguageText(confSell.mainIconDesc);

            // If every load returned null, the aspect check is skipped.
            if (img.sprite != null)
            {
                // Sprites whose width and height differ by more than one pixel keep their
                // proportions. For example, 128×120 differs by 8 and turns preserveAspect on,
                // while 100×100.5 does not. Nothing here ever sets it back to false.
                if (Math.Abs(img.sprite.rect.width - img.sprite.rect.height) > 1)
                {
                    img.preserveAspect = true;
                }
            }
            
            // A ThreeSilkBag row with no time left shows a localized label instead of a timer.
            // This check uses confSell.type, while UpdateText makes the same choice from the
            // constructor's giftType.
            if(confSell.type == (int)GiftType.ThreeSilkBag && remainTime == 0)
            {
                cdText.text = LanguageManager.Instance.GetLanguageText("reward_box_btn_001");
            }
            else
            {
                cdText.text = TimeHelper.ToTimeText4(remainTime);
            }

            
        }

        /// <summary>
        /// Replaces the icon with a sprite from the function-icon atlas, with no fallback, no size
        /// change and no aspect check.
        /// </summary>
        public void SetTarotIcon(string mainIcon)
        {
            img.sprite = ReplaceAssetManager.LoadSprite(IconType.FunctionIcon, mainIcon);
        }

        /// <summary>
        /// Writes only the countdown text, with no per-type handling and no red dot refresh.
        /// </summary>
        public void SetAcitvity(int remainTime)
        {
            cdText.text = TimeHelper.ToTimeText4(remainTime);
        }

        /// <summary>
        /// Per-tick countdown refresh. A ThreeSilkBag at 0 shows the same localized label as
        /// SetData; otherwise the timer is written, and tarot recruit buttons also recompute their
        /// red dot on every call.
        /// </summary>
        public void UpdateText(int remainTime)
        {
            if (giftType == (int)GiftType.ThreeSilkBag && remainTime == 0)
            {
                cdText.text = LanguageManager.Instance.GetLanguageText("reward_box_btn_001");
            }
            else
            {
                if (giftType == (int)GiftType.TarotRecruit)
                {
                    cdText.text = TimeHelper.ToTimeText4(remainTime);
                    UpdateTarotRedDot();
                }
                else
                {
                    cdText.text = TimeHelper.ToTimeText4(remainTime);
                }
            }
        }

        /// <summary>
        /// The dot shows when the tarot ad is ready and an ad flop is still allowed, or when a flop
        /// is available at all; &amp;&amp; binds tighter than ||. Without an ad manager the dot is
        /// hidden even if a flop is available, and on non-tarot buttons nothing happens.
        /// </summary>
        public void UpdateTarotRedDot()
        {
            if (giftType == (int)GiftType.TarotRecruit)
            {
                if (mAdManager != null)
                {
                    // For example, with the ad not ready and TarotCanFlop true, the left side is
                    // false and the right side is true, so the dot is shown.
                    if (mAdManager.IsReady(Singleton<ApplicationModel>.Instance.GetMopubId(AdType.Tarot)) && Singleton<ActivityModel>.Instance.TarotCanAd() || Singleton<ActivityModel>.Instance.TarotCanFlop())
                    {
                        if (mRedDot != null)
                        {
                            mRedDot.SetActive(true);
                        }
                    }
                    else
                    {
                        if (mRedDot != null)
                        {
                            mRedDot.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (mRedDot != null)
                    {
                        mRedDot.SetActive(false);
                    }
                }
            }
        }




    }
}
