/*
 * Shows a hero's detail card in a window: name and title, stats, level and experience bar, rank
 * pips, trait icons, background effects, and the buttons for levelling, ascending, talent,
 * evolution, break-through and inheritance. The window lifecycle drives it. OnInit finds children
 * by path and wires listeners, OnData reads the parameter and builds a max-level copy of the hero,
 * OnOpen registers guide targets and renders through initUI and SetButtonState, and OnClose undoes
 * subscriptions and resources. Every renderer reads the shared HeroData field, which the max-level
 * toggle swaps between the current and max copies before re-rendering. The open context
 * (OpenHeroInfoType) decides which buttons, summon panels and skill pages appear, and a magnify
 * mode fades the panel while it scales the hero art.
 */
using msg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using System.Text;
using Spine.Unity;

namespace Hot_Project
{
    /// <summary>
    /// The base UIWindow calls the lifecycle overrides. OnInit runs once to cache and wire
    /// controls, then each opening runs OnData and then OnOpen, and closing runs OnClose. OnData
    /// must run before OnOpen because initUI and SetButtonState read param, HeroData and the
    /// break-through limits that OnData fills in.
    /// </summary>
    public class Window_HotHeroInfoScript : UIWindow
    {
        /// <summary>
        /// Found under Image_Mask in OnInit, so initData must have run first. initUI feeds it the
        /// hero's ConfHero, the magnify tweens toggle its mask and freeze state, and OnClose
        /// disposes it.
        /// </summary>
        private HeroDisplayHandle heroDisplayHandle;
        /// <summary>
        /// Skill page view under the property panel. ShowSpecialSkillInfo initialises it with one
        /// page or two, and OnClose resets its scroll position so the next opening starts at the
        /// top.
        /// </summary>
        private SpecialSkillInfo specialSkillInfo;

        private GameButton GameButton_BlackBg;
        private GameButton GameButton_Retreat;
        private GameButton GameButton_Magnify;
        private GameButton GameButton_Assist;
        private GameButton GameButton_Lock;
        private GameButton GameButton_UnLock;
        /// <summary>
        /// Switches the displayed hero between the real data and MaxHeroData through ResetHeroData.
        /// initUI shows it only when the window was opened from TowerMapInfoList, and OnOpen turns
        /// it off on every opening.
        /// </summary>
        private Toggle Toggle_ShowMaxLevelData;
        private GameButton GameButton_Close;
        private GameButton GameButton_Inheritance;
        private TextMeshProUGUI Text_FightNum;
        private TextMeshProUGUI Text_TeamCost;

        /// <summary>
        /// Black backdrop that is only visible in magnified view. blackMaskImg below is its
        /// counterpart and is hidden while magnified, then shown again on retreat.
        /// </summary>
        private Image Image_Black;
        private Image blackMaskImg;
        private GameObject Image_Mask;
        /// <summary>
        /// Parent for the relation background particle effect. initUI clears its children and
        /// destroys BgEffect before loadEffect instantiates a new one, so re-rendering never stacks
        /// effects.
        /// </summary>
        private GameObject Rect_Effect;
        /// <summary>
        /// Parent for the evolution card effect that loadEffectEvolution loads asynchronously.
        /// initUI clears its children before each render.
        /// </summary>
        private GameObject Rect_EvolutionEffect;
        /// <summary>
        /// Container whose children are star icons. initUI hides them all and then shows the first
        /// ConfHero.star of them, so the number of children must be at least the highest star
        /// value.
        /// </summary>
        private GameObject Images_Stars;
        private Image Image_Attack;
        private Image Image_Defence;
        private Image Image_Hp;
        private TextMeshProUGUI Text_Attack;
        private TextMeshProUGUI Text_Defence;
        private TextMeshProUGUI Text_Hp;
        private TextMeshProUGUI Text_Level;
        public GameObject Text_Max;
        public GameObject Text_lvText;
        private TextMeshProUGUI Text_SliderExp;
        /// <summary>
        /// Hint shown at the level cap when the skill can still be raised. SetButtonState shows it
        /// only on the SpecialSkill tab and outside the three summon info views.
        /// </summary>
        public GameObject MaxLevelTipObj;
        private GameObject SummonInfoObj;
        private GameObject SummonMonthInfoObj;
        private GameObject SummonYearInfoObj;
        private TextMeshProUGUI SummonYearInfoObj_NoteText;
        private GameObject SummonBgImage;
        /// <summary>
        /// Fill image of the experience bar. Its fillAmount is exp divided by the required
        /// experience, and it is set to 0 whenever the required value is not positive or the break
        /// level is maxed.
        /// </summary>
        private Image Slider_SliderExp;
        /// <summary>
        /// Background of the rank part of the bar. UpdateRankPos resizes it to 223 wide with break
        /// pips or 195 wide without, a difference of exactly one 28-unit pip slot.
        /// </summary>
        private Image Slider_RankBg;
        /// <summary>
        /// Holds the rank pips as children named Image_BlackN, Image_YellowN, Image_BreakBgN and
        /// Image_BreakN. UpdateRankPos finds them by those names, so the names must match the
        /// numbering it builds.
        /// </summary>
        private GameObject Image_RankBg;
        /// <summary>
        /// Rect_SetActive1 holds the top buttons (magnify, lock, assist, toggle) and
        /// Rect_SetActive2 holds the main info panel. The alpha tweens on both fade them out on
        /// magnify and back in on retreat.
        /// </summary>
        private GameObject Rect_SetActive1;
        private GameObject Rect_SetActive2;
        private GameObject Rect_ExpCard;
        private UTweenAlpha UTweenAlpha_SetActive1;
        private UTweenAlpha UTweenAlpha_SetActive2;
        private UTweenScale UTweenScale_Mask;
        private UTweenAlpha UTweenAlpha_Texts;
        /// <summary>
        /// Name and title texts for the normal card, one pair per relation value 1 to 6.
        /// setNameAndTitle hides all of them and shows only the pair that matches
        /// ConfHero.relation.
        /// </summary>
        private TextMeshProUGUI Text_RedName;
        private TextMeshProUGUI Text_RedTitle;
        private TextMeshProUGUI Text_GreenName;
        private TextMeshProUGUI Text_GreenTitle;
        private TextMeshProUGUI Text_BlueName;
        private TextMeshProUGUI Text_BlueTitle;
        private TextMeshProUGUI Text_PurpleName;
        private TextMeshProUGUI Text_PurpleTitle;
        private TextMeshProUGUI Text_GoldName;
        private TextMeshProUGUI Text_GlodTitle;
        private TextMeshProUGUI Text_SilverName;
        private TextMeshProUGUI Text_SilverTitle;

        /// <summary>
        /// The same name and title set inside Rect_Magnify, used by the enlarged view.
        /// setNameAndTitle fills both sets together so switching views needs no redraw.
        /// </summary>
        private UTweenAlpha UTweenAlpha_Texts_Big;
        private TextMeshProUGUI Text_RedName_Big;
        private TextMeshProUGUI Text_RedTitle_Big;
        private TextMeshProUGUI Text_GreenName_Big;
        private TextMeshProUGUI Text_GreenTitle_Big;
        private TextMeshProUGUI Text_BlueName_Big;
        private TextMeshProUGUI Text_BlueTitle_Big;
        private TextMeshProUGUI Text_PurpleName_Big;
        private TextMeshProUGUI Text_PurpleTitle_Big;
        private TextMeshProUGUI Text_GoldName_Big;
        private TextMeshProUGUI Text_GlodTitle_Big;
        private TextMeshProUGUI Text_SilverName_Big;
        private TextMeshProUGUI Text_SilverTitle_Big;

        private Image Image_HeroClass;
        private Image Image_HeroFamily;
        private Image Image_HeroRealm;
        private Image Image_HeroResist;
        private TextMeshProUGUI Text_HeroResist;
        private Image Image_TeamCost;
        private Image Image_Power;
        private TextMeshProUGUI Text_TalentLevel;

        /// <summary>
        /// Container for the break passive icon and the resist icons. initUI clears it and fills it
        /// with clones of Image_HeroBreakPassiveSkill and Image_HeroResist; those templates live
        /// directly under Rect_SetActive2, so the clearing leaves them in place.
        /// </summary>
        private Transform tranResistParent;
        private HangoverScript hangoverScript;
        private GameObject Rect_PropertyValue;
        /// <summary>
        /// Image on the magnify mask node, shared with hangoverScript. It is enabled only while
        /// magnified.
        /// </summary>
        private Image Image_Effect;
        private GameObject Rect_GameButtons;
        private Image Image_HeroType;
        private Image Image_PropertyValueBg;
        private Image Image_HeroTypeBg;

        //level rank
        private GameButton GameButton_PowerBg;
        private GameButton GameButton_TeamCost;
        private GameButton GameButton_HeroClass;
        private GameButton GameButton_HeroFamily;
        private GameButton GameButton_HeroRealm;
        private GameButton GameButton_HeroResist;
        private Image Image_HeroEvolutionBg;
        private TextMeshProUGUI Text_HeroEvolutionLevel;
        private GameButton GameButton_EvolutionTip;
        private GameButton GameButton_Level;
        private GameButton GameButton_Rank;
        private GameButton GameButton_TalentLevel;
        private GameButton GameButton_Hp;
        private GameButton GameButton_Defence;
        private GameButton GameButton_Attack;
        private GameButton GameButton_Stars;
        private GameObject mTitleGameObject;

        private GameObject BgEffect;
        /// <summary>
        /// UIMask on Rect_Effect that clips the background effect. It is disabled while the effect
        /// loads or while magnified, and re-enabled with RefreshRange afterwards. OnClose calls
        /// ClearRange.
        /// </summary>
        private UIMask BgEffectMask;
        private GameButton GameButton_LevelUp;
        private GameButton GameButton_Ascend;
        private GameButton GameButton_OK;
        private GameButton GameButton_Talent;
        private GameButton GameButton_Evolution;
        private TextMeshProUGUI Text_EvolutionButtondesc;
        private GameButton GameButton_BreakThrough;
        private GameButton GameButton_OK_All;
        private GameButton GameButton_BalanceTip;
        /// <summary>
        /// Which tab the skill area shows. OnOpen and ResetHeroData pick Talent only when
        /// isShowTalentGroup holds and TalentModel reports the talent tab open for this hero and
        /// context. SetButtonState shows MaxLevelTipObj only on SpecialSkill.
        /// </summary>
        public enum SkillType
        {
            SpecialSkill = 0,
            Talent = 1,
        } // 技能标签页

        private SkillType skillType;
        /// <summary>
        /// True only for the listed placement contexts when the hero has a class, rank is at least
        /// 2 and the talent switch is on. SetButtonActive reads it to decide whether the Talent
        /// button appears, so it must be set before SetButtonState runs.
        /// </summary>
        private bool isShowTalentGroup = false;

        /// <summary>
        /// Window parameter cast from Data in OnData. It supplies the hero, the open context, the
        /// OK and OK_All callbacks and CurteamID. Several methods read param.HeroData directly
        /// rather than the swappable HeroData field.
        /// </summary>
        private Window_HeroInfoScript.Param param;
        /// <summary>
        /// The hero every renderer reads. It starts as CurrentHeroData, ResetHeroData points it at
        /// MaxHeroData or back, and refreshUI replaces it with the instance from a HeroModel
        /// update.
        /// </summary>
        private HeroData HeroData;
        private HeroData CurrentHeroData;
        /// <summary>
        /// Built in OnData from the same config sn using the hero's final title level and maxTitle.
        /// It lets the toggle preview the capped stats without touching the real hero.
        /// </summary>
        private HeroData MaxHeroData;
        private OpenHeroInfoType openHeroInfoType;
        private Image Image_Balance;
        private TextMeshProUGUI Text_BalanceTitle;
        private Image Image_HeroBreakPassiveSkill;
        /// <summary>
        /// Break-through limits parsed from constants in OnData. int.Parse throws if a constant is
        /// missing a numeric value, so the window cannot open without both entries.
        /// </summary>
        private int heroMaxBreakCount;
        private int heroMaxBreakLevel;
        /// <summary>
        /// SetButtonState writes this and SetHeroBreakThroughGuide reads it, so OnOpen and
        /// ResetHeroData must call them in that order.
        /// </summary>
        private bool isSetHeroBreakGuide = false; //是否记录突破引导
        /// <summary>
        /// Resist skill config looked up in initUI. The click lambdas on the resist icons read this
        /// field when clicked, not when they were created.
        /// </summary>
        private ConfSkill confSkill;
        /// <summary>
        /// m_needUnload is created before base.OnInit so that any base code and later icon loads
        /// have a table to record into. initData then caches every control, and only after that can
        /// the display handle be found under Image_Mask. Listeners are added here once for the
        /// window's lifetime.
        /// </summary>
        protected override void OnInit()
        {
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            base.OnInit();
            Effect = new ScaleBackEffect();
            initData();
            heroDisplayHandle = FindChildComponent<HeroDisplayHandle>("Image_Body", Image_Mask.gameObject);
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Inheritance.onEnableClick.AddListener(OnClickInheritance);
            // The Lock button is shown when the hero is already locked, so clicking it sends an
            // unlock request. The UnLock button does the opposite. Either way the visible pair
            // flips only when the HeroModel update reaches refreshUI.
            GameButton_Lock.onEnableClick.AddListener(onHandleUnLock);
            GameButton_UnLock.onEnableClick.AddListener(onHandleLock);
            GameButton_Level.onEnableClick.AddListener(onHandleLevelTip);
            GameButton_Rank.onEnableClick.AddListener(onHandleRankTip);
            GameButton_TalentLevel.onEnableClick.AddListener(onHandleTalentLevelTip);
            GameButton_Magnify.onEnableClick.AddListener(onHandleMagnify);
            GameButton_Assist.onEnableClick.AddListener(onHandleAssist);
            GameButton_Retreat.onEnableClick.AddListener(onHandleRetreat);
            GameButton_PowerBg.onEnableClick.AddListener(onHandlePowerTip);
            GameButton_TeamCost.onEnableClick.AddListener(onHandleTeamCostTip);
            GameButton_HeroClass.onEnableClick.AddListener(onHandleHeroClassTip);
            GameButton_Hp.onEnableClick.AddListener(onHandleHp);
            GameButton_Defence.onEnableClick.AddListener(onHandleDenfence);
            GameButton_Attack.onEnableClick.AddListener(onHandleAttack);
            GameButton_Stars.onEnableClick.AddListener(onHandleStars);
            GameButton_HeroFamily.onEnableClick.AddListener(onHandleHeroFamilyTip);
            GameButton_HeroRealm.onEnableClick.AddListener(onHandleHeroRealmTip);
            GameButton_EvolutionTip.onEnableClick.AddListener(onHandleHeroEvolutionTip);
            GameButton_LevelUp.onEnableClick.AddListener(levelUp);
            GameButton_Ascend.onEnableClick.AddListener(heroAscende);
            GameButton_Talent.onEnableClick.AddListener(heroTalent);
            GameButton_OK.onEnableClick.AddListener(closeUI);
            GameButton_OK_All.onEnableClick.AddListener(closeUIAll);
            GameButton_Evolution.onEnableClick.AddListener(OnEvolutionClick);
            // onEnableClick opens the break-through window. onUnEnableClick fires when the button
            // is disabled by SetButtonState, and shows an error tip.
            GameButton_BreakThrough.onEnableClick.AddListener(OneEnBreakThroughClick);
            GameButton_BreakThrough.onUnEnableClick.AddListener(OnUnBreakThroughClick);
            GameButton_BalanceTip.onEnableClick.AddListener(onHandleBalanceTip);
            // The toggle's new state goes straight to ResetHeroData: on means max-level data, off
            // means current data.
            Toggle_ShowMaxLevelData.onValueChanged.AddListener(delegate (bool isOn)
            {
                OnShowMaxLevelDataChange(isOn);
            });
        }

        /// <summary>
        /// Runs on every opening before OnOpen. It subscribes to hero updates, unpacks the
        /// parameter and prepares the max-level copy and the break limits.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // OnClose removes this subscription. Without that, closed windows would keep receiving
            // hero updates.
            HeroModel.Instance.OnUpdate += refreshUI;
            // This is a direct cast, so any Data that is not a Window_HeroInfoScript.Param throws
            // InvalidCastException.
            param = (Window_HeroInfoScript.Param)Data;
            HeroData = param.HeroData;
            CurrentHeroData = HeroData;
            MaxHeroData = new HeroData();
            // InitDataBySn receives the last entry of titleLv, maxTitle, 0 and skillMaxLv. For
            // example, titleLv {30, 40, 50} with maxTitle 3 passes 50 and 3. An empty titleLv
            // array would throw here.
            MaxHeroData.InitDataBySn(HeroData.ConfHero.sn, HeroData.ConfHero.titleLv[HeroData.ConfHero.titleLv.Length - 1], HeroData.ConfHero.maxTitle, 0, HeroData.ConfHero.skillMaxLv);
            openHeroInfoType = param.OpenHeroInfoType;
            heroMaxBreakCount = int.Parse(ConfConstants.Get("HERO_BREK_MAX").value);
            heroMaxBreakLevel = int.Parse(ConfConstants.Get("HERO_BREK_LEVEL_MAX").value);
        }

        /// <summary>
        /// Registers guide targets first so that an active guide can point at the buttons, then
        /// renders. The steps after initUI must keep their order: talent flag, tab, skill pages,
        /// buttons, break guide.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            Singleton<GuideManager>.Instance.Add(270010, GameButton_OK.GetComponent<RectTransform>());
            //等级提升采集点（320002）：指向【等级提升】按钮
            Singleton<GuideManager>.Instance.Add(320002, GameButton_LevelUp.GetComponent<RectTransform>());
            //晋升采集点（360002）：指向【晋升】按钮
            Singleton<GuideManager>.Instance.Add(360002, GameButton_Ascend.GetComponent<RectTransform>());
            //职业转换（2000052）：指向【职业转换】按钮
            Singleton<GuideManager>.Instance.Add(2000052, GameButton_Talent.GetComponent<RectTransform>());
            // This guide target is the one OneEnBreakThroughClick checks before advancing the
            // guide, and SetHeroBreakThroughGuide can trigger it.
            Singleton<GuideManager>.Instance.Add(1220001, GameButton_BreakThrough.GetComponent<RectTransform>());
            // initUI needs param and HeroData from OnData and the controls from initData.
            initUI();
            isShowTalentGroup =
                //英雄祭坛 上阵卡牌列表/队伍修改列表 英雄祭坛裂隙准备=》
                (openHeroInfoType == OpenHeroInfoType.HeroDepot || openHeroInfoType == OpenHeroInfoType.QuestHeroList || openHeroInfoType == OpenHeroInfoType.HeroDepotPresent
                || openHeroInfoType == OpenHeroInfoType.HeroDepotLvUp || openHeroInfoType == OpenHeroInfoType.SummonHeroList || openHeroInfoType == OpenHeroInfoType.SummonerWarPut
                || openHeroInfoType == OpenHeroInfoType.ArmonPut || openHeroInfoType == OpenHeroInfoType.UnionMatchPut
                || openHeroInfoType == OpenHeroInfoType.BabylonTowerPut || openHeroInfoType == OpenHeroInfoType.RaidGodPut)
                && HeroData.ConfClass != null && HeroData.Dhero.rank >= 2 && TalentModel.Instance.TalentSwitch;

            // The tab choice feeds SetButtonState, which shows MaxLevelTipObj only on the
            // SpecialSkill tab.
            skillType = isShowTalentGroup && TalentModel.Instance.IsOpenTalentTab(HeroData.ID, openHeroInfoType) ? SkillType.Talent : SkillType.SpecialSkill;
            ShowSpecialSkillInfo(HeroData, openHeroInfoType);
            SetButtonState(HeroData);
            SetHeroBreakThroughGuide();
            // If the toggle was left on from an earlier opening, switching it off raises
            // onValueChanged, and ResetHeroData(false) re-renders with the current data. If it is
            // already off, nothing fires.
            Toggle_ShowMaxLevelData.isOn = false;
        }

        /// <summary>
        /// The page count follows the same condition as isShowTalentGroup, recomputed from the
        /// given hero. When it holds, the view gets two pages (skill plus talent); otherwise it
        /// gets one.
        /// </summary>
        public void ShowSpecialSkillInfo(HeroData heroData, OpenHeroInfoType openHeroInfoType)
        {
            bool isHaveMultiplePage = (openHeroInfoType == OpenHeroInfoType.HeroDepot || openHeroInfoType == OpenHeroInfoType.QuestHeroList || openHeroInfoType == OpenHeroInfoType.HeroDepotPresent
                || openHeroInfoType == OpenHeroInfoType.HeroDepotLvUp || openHeroInfoType == OpenHeroInfoType.SummonHeroList || openHeroInfoType == OpenHeroInfoType.SummonerWarPut
                || openHeroInfoType == OpenHeroInfoType.ArmonPut || openHeroInfoType == OpenHeroInfoType.UnionMatchPut
                || openHeroInfoType == OpenHeroInfoType.BabylonTowerPut || openHeroInfoType == OpenHeroInfoType.RaidGodPut)
                && heroData.ConfClass != null && heroData.Dhero.rank >= 2 && TalentModel.Instance.TalentSwitch;
            int initPageCount = 1;
            if (isHaveMultiplePage)
            {
                initPageCount = 2;
            }
            specialSkillInfo.InitSpecialSkillInfo(initPageCount, heroData, openHeroInfoType);
        }
        /// <summary>
        /// Clean-up in reverse of opening: guide targets registered in OnOpen are removed, the
        /// update handler is detached, and the display handle is disposed. A close-summon-check
        /// notification is broadcast before base resource clearing and the effect mask range reset.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            specialSkillInfo.ResetScrollRectPos();
            Singleton<GuideManager>.Instance.Remove(270010);
            Singleton<GuideManager>.Instance.Remove(320002);
            Singleton<GuideManager>.Instance.Remove(360002);
            Singleton<GuideManager>.Instance.Remove(1220001);
            HeroModel.Instance.OnUpdate -= refreshUI;
            heroDisplayHandle.Dispose();
            NotificationManager.Instance.Notify("ApplicationCMD_CLOSE_SUMMON_CHECK");
            base.OnCloseClearRes();
            BgEffectMask.ClearRange();
        }
        /// <summary>
        /// Re-renders the window for either MaxHeroData or CurrentHeroData. It repeats OnOpen's
        /// rendering steps but skips guide registration and the toggle reset, so it can be called
        /// from the toggle handler without recursion.
        /// </summary>
        private void ResetHeroData(bool isMax)
        {

            if (isMax)
            {
                HeroData = MaxHeroData;
            }
            else
            {
                HeroData = CurrentHeroData;
            }
            initUI();
            isShowTalentGroup =
                //英雄祭坛 上阵卡牌列表/队伍修改列表 英雄祭坛裂隙准备=》
                (openHeroInfoType == OpenHeroInfoType.HeroDepot || openHeroInfoType == OpenHeroInfoType.QuestHeroList || openHeroInfoType == OpenHeroInfoType.HeroDepotPresent
                || openHeroInfoType == OpenHeroInfoType.HeroDepotLvUp || openHeroInfoType == OpenHeroInfoType.SummonHeroList || openHeroInfoType == OpenHeroInfoType.SummonerWarPut
                || openHeroInfoType == OpenHeroInfoType.ArmonPut || openHeroInfoType == OpenHeroInfoType.UnionMatchPut
                || openHeroInfoType == OpenHeroInfoType.BabylonTowerPut || openHeroInfoType == OpenHeroInfoType.RaidGodPut)

                && HeroData.ConfClass != null && HeroData.Dhero.rank >= 2 && TalentModel.Instance.TalentSwitch;

            skillType = isShowTalentGroup && TalentModel.Instance.IsOpenTalentTab(HeroData.ID, openHeroInfoType) ? SkillType.Talent : SkillType.SpecialSkill;
            ShowSpecialSkillInfo(HeroData, openHeroInfoType);
            SetButtonState(HeroData);
            SetHeroBreakThroughGuide();
        }
        /// <summary>
        /// Runs the caller's OK callback first, then hides the hero info window. When that window
        /// is not open and the context is HeroDepot, it is shown with the extra argument 1 before
        /// being hidden.
        /// </summary>
        private void closeUI()
        {
            if (param.OK != null)
            {
                EventHelper.Instance.Do(param.OK);
            }

            if (!WindowManager.GetWindow(WindowID.WindowID_HeroInfo).IsOpen &&
                openHeroInfoType == OpenHeroInfoType.HeroDepot)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, null, null, 1);
            }

            WindowManager.HideWindow(WindowID.WindowID_HeroInfo);
        }
        /// <summary>
        /// Opens the inheritance view for the displayed hero with a HeroDepot context and hides the
        /// info window.
        /// </summary>
        private void OnClickInheritance()
        {
            WindowManager.ShowWindow(WindowID.WINDOW_ID_Window_HotHeroInheritanceShow, new Window_HeroInheritanceShow.Param() { HeroData = HeroData, OpenHeroInfoType = OpenHeroInfoType.HeroDepot });
            WindowManager.HideWindow(WindowID.WindowID_HeroInfo);
        }

        /// <summary>
        /// The evolution window gets HeroDepotPresent as its context, not this window's own
        /// context.
        /// </summary>
        private void OnEvolutionClick()
        {
            WindowManager.ShowWindow(WindowID.WINDOW_ID_Window_HeroEvolutionScript, new Window_HeroEvolutionScript.Param() { HeroData = HeroData, OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });
        }
        /// <summary>
        /// Advances the guide only when the current guide step is the break-through target
        /// registered in OnOpen, so an unrelated active guide is not skipped.
        /// </summary>
        private void OneEnBreakThroughClick()
        {
            if (Singleton<GuideManager>.Instance.Id == 1220001)
            {
                Singleton<GuideManager>.Instance.Next();
            }

            WindowManager.ShowWindow(WindowID.WINDOW_ID_Window_HeroBreakThrough, new Window_HeroBreakThrough.Param() { HeroData = HeroData });
        }

        private void OnUnBreakThroughClick()
        {
            TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("hero_break_not_open"));
        }
        /// <summary>
        /// Same shape as closeUI but runs the OK_All callback. SetButtonActive shows this button
        /// only when that callback exists in a BabylonTowerPut context.
        /// </summary>
        private void closeUIAll()
        {
            if (param.OK_All != null)
            {
                EventHelper.Instance.Do(param.OK_All);
            }
            WindowManager.HideWindow(WindowID.WindowID_HeroInfo);
        }
        /// <summary>
        /// Every control is found by its hierarchy path, so renaming or moving a node in the prefab
        /// breaks the matching lookup. Some lookups search under an earlier result, so their order
        /// matters.
        /// </summary>
        private void initData()
        {
            GameButton_BlackBg = FindChildComponent<GameButton>("GameButton_BlackBg");
            GameButton_Retreat = FindChildComponent<GameButton>("Rect_Magnify/GameButton_Retreat");
            GameButton_Magnify = FindChildComponent<GameButton>("Rect_SetActive1/GameButton_Magnify");
            GameButton_Lock = FindChildComponent<GameButton>("Rect_SetActive1/GameButton_Lock");
            GameButton_UnLock = FindChildComponent<GameButton>("Rect_SetActive1/GameButton_UnLock");
            GameButton_Assist = FindChildComponent<GameButton>("Rect_SetActive1/GameButton_Assist");
            Toggle_ShowMaxLevelData = FindChildComponent<Toggle>("Rect_SetActive1/Toggle_ShowMaxLevelData");
            Rect_PropertyValue = FindChild("Rect_SetActive2/Rect_PropertyValue");
            GameButton_Close = FindChildComponent<GameButton>("Rect_SetActive2/GameButton_Close");
            GameButton_Inheritance = FindChildComponent<GameButton>("Rect_SetActive2/GameButton_Inheritance");
            GameButton_PowerBg = FindChildComponent<GameButton>("Rect_SetActive2/Rect_Power");
            // Searched under GameButton_PowerBg's object, so that button must be looked up first.
            // The same applies to Text_TeamCost under GameButton_TeamCost.
            Text_FightNum = FindChildComponent<TextMeshProUGUI>("Text_FightNum", GameButton_PowerBg.gameObject);
            GameButton_TeamCost = FindChildComponent<GameButton>("Rect_SetActive2/Image_TeamCost");
            GameButton_HeroClass = FindChildComponent<GameButton>("Rect_SetActive2/Rect_Icon/Image_HeroClass");
            GameButton_HeroFamily = FindChildComponent<GameButton>("Rect_SetActive2/Rect_Icon/Image_HeroFamily");
            GameButton_HeroRealm = FindChildComponent<GameButton>("Rect_SetActive2/Rect_Icon/Image_HeroRealm");
            GameButton_HeroResist = FindChildComponent<GameButton>("Rect_SetActive2/Image_HeroResist");
            GameButton_EvolutionTip = FindChildComponent<GameButton>("Rect_SetActive2/Image_HeroEvolution");
            // The evolution tip button and its background image are components on the same node.
            Image_HeroEvolutionBg = FindChildComponent<Image>("Rect_SetActive2/Image_HeroEvolution");
            Text_HeroEvolutionLevel = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Image_HeroEvolution/Text_EvolutionLevel");

            tranResistParent = FindChildComponent<Transform>("Rect_SetActive2/Rect_HeroResist");
            Text_TeamCost = FindChildComponent<TextMeshProUGUI>("Text_TeamCost", GameButton_TeamCost.gameObject);
            Rect_ExpCard = FindChild("Rect_SetActive2/Image_NameBg/Rect_ExpCard");

            Image_Mask = FindChild("Rect_Magnify/Image_Mask");

            // These lookups use Image_Mask as their root, so it must be assigned above.
            // BgEffectMask is the UIMask on Rect_Effect itself.
            Rect_Effect = FindChild("Rect_Effect", Image_Mask.gameObject);
            Rect_EvolutionEffect = FindChild("Rect_EvolutionEffect", Image_Mask.gameObject);
            BgEffectMask = FindChildComponent<UIMask>("Rect_Effect", Image_Mask.gameObject);
            Image_Black = FindChildComponent<Image>("Rect_Magnify/Image_Black");
            blackMaskImg = FindChildComponent<Image>("Rect_SetActive2/Image_BlackMask");
            Images_Stars = FindChild("Rect_SetActive2/Rect_Stars");
            Image_Attack = FindChildComponent<Image>("Rect_SetActive2/Rect_PropertyValue/Image_Attack");
            Image_Defence = FindChildComponent<Image>("Rect_SetActive2/Rect_PropertyValue/Image_Defence");
            Image_Hp = FindChildComponent<Image>("Rect_SetActive2/Rect_PropertyValue/Image_Hp");
            Image_TeamCost = FindChildComponent<Image>("Rect_SetActive2/Image_TeamCost");
            Image_Power = FindChildComponent<Image>("Rect_SetActive2/Rect_Power/Image");
            // The stat buttons are the GameButton components on the stat image nodes, so these
            // lines must follow the image lookups.
            GameButton_Attack = Image_Attack.GetComponent<GameButton>();
            GameButton_Defence = Image_Defence.GetComponent<GameButton>();
            GameButton_Hp = Image_Hp.GetComponent<GameButton>();
            GameButton_Stars = FindChildComponent<GameButton>("Rect_SetActive2/GameButton_Stars");
            Text_Attack = FindChildComponent<TextMeshProUGUI>("Text_Attack", Image_Attack.gameObject);
            Text_Defence = FindChildComponent<TextMeshProUGUI>("Text_Defence", Image_Defence.gameObject);
            Text_Hp = FindChildComponent<TextMeshProUGUI>("Text_Hp", Image_Hp.gameObject);
            GameButton_Level = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Image_Level");
            GameButton_Rank = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_Rank");
            GameButton_TalentLevel = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Image_TalentLevel");
            Text_Level = FindChildComponent<TextMeshProUGUI>("Text_Level", GameButton_Level.gameObject);
            // Text_Max and the level label text live under the level button. SetButtonState and
            // SetMaxAAndLvPos toggle and move them.
            Text_Max = FindChild("Text_Max", GameButton_Level.gameObject);
            Text_lvText = FindChild("Text", GameButton_Level.gameObject);
            Text_SliderExp = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_PropertyValue/Text_SliderExp");
            Slider_SliderExp = FindChildComponent<Image>("Rect_SetActive2/Rect_PropertyValue/slider_bg/Slider_Img");
            Slider_RankBg = FindChildComponent<Image>("Rect_SetActive2/Rect_PropertyValue/slider_bg/Image");
            Image_RankBg = FindChild("Rect_SetActive2/Rect_PropertyValue/Rect_Rank/Image_RankBg");
            Rect_GameButtons = FindChild("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons");
            Image_PropertyValueBg = FindChildComponent<Image>("Rect_SetActive2/Image_PropertyValueBg");
            Image_HeroType = FindChildComponent<Image>("Rect_SetActive2/Rect_Text/Image_HeroType");
            Image_HeroTypeBg = FindChildComponent<Image>("Rect_SetActive2/Rect_Text/Image_HeroTypeBg");
            Rect_SetActive1 = FindChild("Rect_SetActive1");
            Rect_SetActive2 = FindChild("Rect_SetActive2");
            mTitleGameObject = FindChild("Rect_SetActive2/Rect_Text");
            Text_RedName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_RedName");
            Text_RedTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_RedTitle");
            Text_GreenName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_GreenName");
            Text_GreenTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_GreenTitle");
            Text_BlueName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_BlueName");
            Text_BlueTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_BlueTitle");
            Text_PurpleName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_PurpleName");
            Text_PurpleTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_PurpleTitle");
            Text_GoldName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_GoldName");
            Text_GlodTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_SilverTitle");
            Text_SilverName = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_SilverName");
            Text_SilverTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_Text/Text_GlodTitle");

            // The enlarged name and title texts are under Rect_Magnify rather than
            // Rect_SetActive2, so they stay visible when the info panel fades out.
            Text_RedName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_RedName");
            Text_RedTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_RedTitle");
            Text_GreenName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_GreenName");
            Text_GreenTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_GreenTitle");
            Text_BlueName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_BlueName");
            Text_BlueTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_BlueTitle");
            Text_PurpleName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_PurpleName");
            Text_PurpleTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_PurpleTitle");
            Text_GoldName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_GoldName");
            Text_GlodTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_GlodTitle");
            Text_SilverName_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_SilverName");
            Text_SilverTitle_Big = FindChildComponent<TextMeshProUGUI>("Rect_Magnify/Rect_Text/Text_SilverTitle");


            Image_HeroClass = FindChildComponent<Image>("Rect_SetActive2/Rect_Icon/Image_HeroClass");
            Image_HeroFamily = FindChildComponent<Image>("Rect_SetActive2/Rect_Icon/Image_HeroFamily");
            Image_HeroRealm = FindChildComponent<Image>("Rect_SetActive2/Rect_Icon/Image_HeroRealm");
            Image_HeroResist = FindChildComponent<Image>("Rect_SetActive2/Image_HeroResist");
            Text_HeroResist = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Image_HeroResist/Text_HeroResist");
            Text_TalentLevel = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_PropertyValue/Image_TalentLevel/Text");

            UTweenAlpha_Texts = FindChildComponent<UTweenAlpha>("Rect_SetActive2/Rect_Text");
            UTweenAlpha_Texts_Big = FindChildComponent<UTweenAlpha>("Rect_Magnify/Rect_Text");
            // The hangover script and Image_Effect share the magnify mask image node.
            hangoverScript = FindChildComponent<HangoverScript>("Rect_Magnify/Image_Mask/Image");
            Image_Effect = FindChildComponent<Image>("Rect_Magnify/Image_Mask/Image");

            SummonYearInfoObj_NoteText = FindChildComponent<TextMeshProUGUI>("SummonYearInfoObj/NoteText");
            SummonInfoObj = FindChild("SummonInfoObj");
            SummonMonthInfoObj = FindChild("SummonMonthInfoObj");
            SummonYearInfoObj = FindChild("SummonYearInfoObj");
            SummonBgImage = FindChild("SummonBgImage");
            MaxLevelTipObj = FindChild("Rect_SetActive2/MaxLevelTipObj");

            // The fade and scale tweens are components on the group nodes found above, so those
            // nodes must be assigned first.
            UTweenAlpha_SetActive1 = Rect_SetActive1.GetComponent<UTweenAlpha>();
            UTweenAlpha_SetActive2 = Rect_SetActive2.GetComponent<UTweenAlpha>();
            UTweenScale_Mask = Image_Mask.GetComponent<UTweenScale>();

            specialSkillInfo = FindChildComponent<SpecialSkillInfo>("Rect_SetActive2/Rect_PropertyValue/special_skill_pageview");
            Text_EvolutionButtondesc = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_Evolution/Text_Des");
            GameButton_LevelUp = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_LevelUp");
            GameButton_Ascend = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_Ascend");
            GameButton_OK = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons2/GameButton_OK");
            GameButton_Talent = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_Talent");
            GameButton_Evolution = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_Evolution");
            GameButton_BreakThrough = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons/GameButton_BreakThrough");
            GameButton_OK_All = FindChildComponent<GameButton>("Rect_SetActive2/Rect_PropertyValue/Rect_GameButtons2/GameButton_OK_All");
            // The balance tip button, its image and its description text all come from the same
            // icon node.
            GameButton_BalanceTip = FindChildComponent<GameButton>("Rect_SetActive2/Image_BalanceIcon");
            Image_Balance = FindChildComponent<Image>("Rect_SetActive2/Image_BalanceIcon");
            Text_BalanceTitle = FindChildComponent<TextMeshProUGUI>("Rect_SetActive2/Image_BalanceIcon/Text_Desc");
            Image_HeroBreakPassiveSkill = FindChildComponent<Image>("Rect_SetActive2/Image_HeroBreakPassiveSkill");

        }
        /// <summary>
        /// Rebuilds the whole card for the current HeroData. It runs from OnOpen and again from
        /// ResetHeroData, so it first removes everything the previous run created (effect objects,
        /// resist icons) before recreating them.
        /// </summary>
        private void initUI()
        {
            // DestroyImmediate removes the previous effect at once, so the new one in loadEffect
            // does not coexist with it for a frame.
            if (BgEffect != null)
                GameObject.DestroyImmediate(BgEffect);
            UnityUtil.ClearChildrenImmediate(Rect_Effect.transform);
            UnityUtil.ClearChildrenImmediate(Rect_EvolutionEffect.transform);

            // OnData copies param.OpenHeroInfoType into openHeroInfoType, so both spellings test
            // the same value. These placement contexts hide lock, magnify, assist and the max
            // toggle.
            if (param.OpenHeroInfoType == OpenHeroInfoType.SummonHeroList || openHeroInfoType == OpenHeroInfoType.SummonerWarPut || openHeroInfoType == OpenHeroInfoType.ArmonPut
                || openHeroInfoType == OpenHeroInfoType.UnionMatchPut || openHeroInfoType == OpenHeroInfoType.BabylonTowerPut || param.OpenHeroInfoType == OpenHeroInfoType.RaidGodPut
                || param.OpenHeroInfoType == OpenHeroInfoType.RaidChallengePut)
            {
                GameButton_Lock.gameObject.SetActive(false);
                GameButton_UnLock.gameObject.SetActive(false);
                GameButton_Magnify.gameObject.SetActive(false);
                GameButton_Assist.gameObject.SetActive(false);
                Toggle_ShowMaxLevelData.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Magnify.gameObject.SetActive(true);
                // Assist appears only when the infinite tower model reports this hero in its
                // assist list.
                GameButton_Assist.gameObject.SetActive(HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(HeroData.ID));
                Toggle_ShowMaxLevelData.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.TowerMapInfoList);
                bool isLock = false;
                // Lock state comes from HeroModel by ID rather than from the displayed data. If
                // the model has no entry, isLock stays false and the UnLock button is shown.
                HeroData heroDataLock = HeroModel.Instance.GetDataByKey(HeroData.ID);
                if (heroDataLock != null)
                {
                    isLock = heroDataLock.IsLock;
                }

                GameButton_Lock.gameObject.SetActive(isLock);
                GameButton_UnLock.gameObject.SetActive(!isLock);
            }

            // anchoredPosition3D returns a copy, so each branch changes y and then assigns the
            // vector back to the RectTransform.
            var titlePos = mTitleGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D;
            // The three summon info contexts hide the top buttons and show the summon panel. The
            // month and year variants move the title to y -147 and show their own sub panel, while
            // the plain summon list and all other contexts use y -127.
            if (param.OpenHeroInfoType == OpenHeroInfoType.SummonInfoHeroList)
            {
                titlePos.y = -127;
                mTitleGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = titlePos;
                GameButton_Magnify.gameObject.SetActive(false);
                GameButton_Lock.gameObject.SetActive(false);
                GameButton_UnLock.gameObject.SetActive(false);
                GameButton_Assist.gameObject.SetActive(false);
                Toggle_ShowMaxLevelData.gameObject.SetActive(false);
                SummonInfoObj.SetActive(true);
                SummonMonthInfoObj.SetActive(false);
                SummonYearInfoObj.SetActive(false);
            }
            else if (param.OpenHeroInfoType == OpenHeroInfoType.SummonerWarInfoList)
            {
                titlePos.y = -147;
                mTitleGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = titlePos;
                GameButton_Magnify.gameObject.SetActive(false);
                GameButton_Lock.gameObject.SetActive(false);
                GameButton_UnLock.gameObject.SetActive(false);
                GameButton_Assist.gameObject.SetActive(false);
                Toggle_ShowMaxLevelData.gameObject.SetActive(false);
                SummonInfoObj.SetActive(true);
                SummonMonthInfoObj.SetActive(true);
                SummonYearInfoObj.SetActive(false);
            }
            else if (param.OpenHeroInfoType == OpenHeroInfoType.SummonerWarYearInfoList)
            {
                titlePos.y = -147;
                mTitleGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = titlePos;
                GameButton_Magnify.gameObject.SetActive(false);
                GameButton_Lock.gameObject.SetActive(false);
                GameButton_UnLock.gameObject.SetActive(false);
                GameButton_Assist.gameObject.SetActive(false);
                Toggle_ShowMaxLevelData.gameObject.SetActive(false);
                SummonInfoObj.SetActive(true);
                SummonMonthInfoObj.SetActive(false);
                SummonYearInfoObj.SetActive(true);
                // The note text comes from the year hero config for the summon model's current sn.
                // The ?. and ?? operators keep a missing entry from throwing.
                var yearData = ConfYearHero.Get(Singleton<global::SummonModel>.Instance.YearMonthSn);
                this.SummonYearInfoObj_NoteText.text = LanguageManager.Instance.GetLanguageText(yearData?.topDesc ?? "");
            }
            else
            {
                titlePos.y = -127;
                mTitleGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = titlePos;
                SummonInfoObj.SetActive(false);
                SummonMonthInfoObj.SetActive(false);
                SummonYearInfoObj.SetActive(false);
            }

            // ConfHero.exp == 1 marks an experience card. SetButtonState uses the same flag to
            // exclude such cards from evolution and break-through.
            Rect_ExpCard.SetActive(HeroData.ConfHero.exp == 1);
            heroDisplayHandle.SetData(HeroData.ConfHero);
            // loadEffect picks the effect from param.HeroData's relation. The max-level copy comes
            // from the same config sn, so it has the same relation.
            loadEffect();
            // The badge is visible only with the evolution switch on and grade above 0. Its text
            // and sprite are set only when ConfHeroEvolve exists.
            Image_HeroEvolutionBg.gameObject.SetActive(Singleton<ApplicationModel>.Instance.HeroEvolutionSwitch && HeroData.Dhero.grade > 0);
            if (HeroData.ConfHeroEvolve != null)
            {
                Text_HeroEvolutionLevel.text = string.Format("{0}", HeroData.Dhero.grade);
                Image_HeroEvolutionBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.iconHeroEvolution, HeroData.ConfHeroEvolve.evolveBgImage, null);
            }

            // The shown level adds the break level to the base level, for example 60 + 5 displays
            // 65.
            Text_Level.text = (this.HeroData.HeroLevel + this.HeroData.Dhero.breakHeroLevel).ToString();
            UpdateRankPos();
            setNameAndTitle();
            Text_FightNum.text = HeroData.FightNum.ToString();
            Text_TeamCost.text = HeroData.TeamCost.ToString();
            Text_Attack.text = HeroData.Attack.ToString();
            Text_Defence.text = HeroData.Defence.ToString();
            Text_Hp.text = HeroData.Hp.ToString();
            // The break path applies when breakCount is between 1 and heroMaxBreakCount.
            // Experience then counts toward the next break level instead of the normal level.
            if (HeroData.Dhero.breakCount > 0 && HeroData.Dhero.breakCount <= heroMaxBreakCount)
            {
                // At or above the maximum break level the bar shows the max text with an empty
                // fill.
                if (HeroData.Dhero.breakHeroLevel >= heroMaxBreakLevel)
                {
                    Text_SliderExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                    Slider_SliderExp.fillAmount = 0;
                }
                else
                {
                    // The break level row key is star * 10000 + rank * 1000 + level + break level
                    // + 1. For example, star 5, rank 6, level 60 and break level 2 give 50000 +
                    // 6000 + 60 + 2 + 1 = 56063, the next break level. The table must hold that
                    // row.
                    var confBreak = ConfHeroBreakLevel.Get(HeroData.ConfHero.star * 10000 + HeroData.Dhero.rank * 1000 + HeroData.HeroLevel + HeroData.Dhero.breakHeroLevel + 1);
                    Text_SliderExp.text = string.Format("{0}/{1}", HeroData.Dhero.exp, confBreak.breakupgradeExp);
                    // A positive required value is checked before dividing, so a zero or negative
                    // entry gives an empty bar instead of a division by zero.
                    if (confBreak.breakupgradeExp > 0)
                    {
                        Slider_SliderExp.fillAmount = (float)HeroData.Dhero.exp / (float)confBreak.breakupgradeExp;
                    }
                    else
                    {
                        Slider_SliderExp.fillAmount = 0;
                    }
                }

            }
            else
            {
                // titleLv is indexed by rank - 1, so rank must be at least 1. At the cap for the
                // current rank the text switches to the max label, but the fill still shows exp
                // over upgradeExp.
                if (HeroData.HeroLevel >= HeroData.ConfHero.titleLv[HeroData.Dhero.rank - 1])
                {
                    Text_SliderExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13"); ;
                    if (HeroData.ConfHeroUpLevel.upgradeExp > 0)
                    {
                        Slider_SliderExp.fillAmount = (float)HeroData.Dhero.exp / (float)HeroData.ConfHeroUpLevel.upgradeExp;
                    }
                    else
                    {
                        Slider_SliderExp.fillAmount = 0;
                    }

                }
                else
                {
                    // Below the cap the text shows current over required experience, for example
                    // 120/300 with the fill at 0.4.
                    Text_SliderExp.text = string.Format("{0}/{1}", HeroData.Dhero.exp, HeroData.ConfHeroUpLevel.upgradeExp);
                    if (HeroData.ConfHeroUpLevel.upgradeExp > 0)
                    {
                        Slider_SliderExp.fillAmount = (float)HeroData.Dhero.exp / (float)HeroData.ConfHeroUpLevel.upgradeExp;
                    }
                    else
                    {
                        Slider_SliderExp.fillAmount = 0;
                    }
                }
            }


            // All stars are hidden first because a re-render can show fewer stars than the
            // previous one.
            for (int i = 0; i < Images_Stars.transform.childCount; i++)
            {
                Images_Stars.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < HeroData.ConfHero.star; i++)
            {
                Images_Stars.transform.GetChild(i).gameObject.SetActive(true);
            }

            // Trainer cards show no hero type icon. Other heroes get the relation's card icon, and
            // its sprite category is recorded so it is unloaded with the window.
            if (HeroModel.Instance.IsTrainerCard(this.HeroData))
            {
                Image_HeroType.gameObject.SetActive(false);
            }
            else
            {
                Image_HeroType.gameObject.SetActive(true);
                Image_HeroType.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.effect_headicon_dynic, ConfRelation.Get(HeroData.ConfHero.relation).heroCardRelation, null);
                m_needUnload.AddUnloadSprite(IconType.effect_headicon_dynic);
            }


            setColor();
            hangoverScript.InitData(HeroData.ConfHero.relation);
            // The talent level badge appears only when the hero has talents and the switch is on.
            // SetRankPos receives the same condition so the rank row shifts to make room.
            GameButton_TalentLevel.gameObject.SetActive(HeroData.Dhero.talents.Count > 0 && TalentModel.Instance.TalentSwitch);
            SetRankPos(HeroData.Dhero.talents.Count > 0 && TalentModel.Instance.TalentSwitch);
            Text_TalentLevel.text = HeroData.Dhero.talents.Count.ToString();
            // Visibility needs both a class and the talent switch, but the class sprite is
            // assigned whenever a class exists.
            Image_HeroClass.gameObject.SetActive(HeroData.ConfClass != null && TalentModel.Instance.TalentSwitch);
            if (HeroData.ConfClass != null)
            {
                Image_HeroClass.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Conf, HeroData.ConfClass.icon, null);
                m_needUnload.AddUnloadSprite(IconType.Conf);
            }

            // Family and realm icons appear only for a positive config value. The family icon also
            // requires FamilySwitch.
            if (HeroData.ConfHero.family > 0 && Singleton<ApplicationModel>.Instance.FamilySwitch)
            {
                Image_HeroFamily.gameObject.SetActive(true);
                ConfFamily confFamily = ConfFamily.Get(HeroData.ConfHero.family);
                Image_HeroFamily.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Conf, confFamily.icon, null);
                m_needUnload.AddUnloadSprite(IconType.Conf);
            }
            else
            {
                Image_HeroFamily.gameObject.SetActive(false);
            }

            if (HeroData.ConfHero.realm > 0)
            {
                Image_HeroRealm.gameObject.SetActive(true);
                ConfRealm confRealm = ConfRealm.Get(HeroData.ConfHero.realm);
                Image_HeroRealm.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Conf, confRealm.icon, null);
                m_needUnload.AddUnloadSprite(IconType.Conf);
            }
            else
            {
                Image_HeroRealm.gameObject.SetActive(false);
            }

            // Removes the icons cloned by the previous render. The two templates are not children
            // of this container, so they survive.
            UnityUtil.ClearChildren(tranResistParent);

            // The break passive icon appears for heroes with at least one break. Stars 5 and above
            // need HeroBreakThroughSwitch and stars 3 to 4 need HeroBreakThrough34Switch; both
            // branches build the same icon. The template stays hidden and only its clone is shown.
            if (Singleton<ApplicationModel>.Instance.HeroBreakThroughSwitch && this.HeroData.Dhero.breakCount > 0 && this.HeroData.ConfHero.star >= 5)
            {
                //突破奖励属性
                Image_HeroBreakPassiveSkill.gameObject.SetActive(false);
                // A clone of the template is created under the resist container. Its label shows
                // passiveSkillLv, and clicking it opens the passive skill tip.
                var passiveSkillImage = UnityUtil.CreateObject<Image>(Image_HeroBreakPassiveSkill.gameObject, tranResistParent, true);
                passiveSkillImage.gameObject.SetActive(true);
                CommonUtil.SetHeroBreakThroughIcon(passiveSkillImage, "icon_breakthrough_1");
                m_needUnload.AddUnloadSprite(IconType.icon_break);
                passiveSkillImage.GetComponentInChildren<TextMeshProUGUI>().text = string.Format("{0}", HeroData.Dhero.passiveSkillLv);
                passiveSkillImage.GetComponent<GameButton>().onEnableClick.AddListener(onHandleBreakPassiveSkillTip);

            }
            else if (Singleton<ApplicationModel>.Instance.HeroBreakThrough34Switch && this.HeroData.Dhero.breakCount > 0 && this.HeroData.ConfHero.star < 5 && this.HeroData.ConfHero.star >= 3)
            {
                //突破奖励属性
                Image_HeroBreakPassiveSkill.gameObject.SetActive(false);
                var passiveSkillImage = UnityUtil.CreateObject<Image>(Image_HeroBreakPassiveSkill.gameObject, tranResistParent, true);
                passiveSkillImage.gameObject.SetActive(true);
                CommonUtil.SetHeroBreakThroughIcon(passiveSkillImage, "icon_breakthrough_1");
                m_needUnload.AddUnloadSprite(IconType.icon_break);
                passiveSkillImage.GetComponentInChildren<TextMeshProUGUI>().text = string.Format("{0}", HeroData.Dhero.passiveSkillLv);
                passiveSkillImage.GetComponent<GameButton>().onEnableClick.AddListener(onHandleBreakPassiveSkillTip);

            }
            else
            {
                Image_HeroBreakPassiveSkill.gameObject.SetActive(false);
            }

            // The template is hidden and one clone is made per entry in the resist skill's
            // impactFriend list. With exactly one impact, the label and tip title use the skill's
            // own description and name. With several, each uses its impact's text.
            if (this.HeroData.ConfHero.resist > 0)
            {
                Image_HeroResist.gameObject.SetActive(false);
                confSkill = ConfSkill.Get(this.HeroData.ConfHero.resist);
                if (confSkill != null)
                {
                    for (int i = 0; i < confSkill.impactFriend.Length; i++)
                    {
                        ConfImpact confImpact = ConfImpact.Get(confSkill.impactFriend[i]);

                        //skip tack_move_back
                        if (confImpact.type == 518)
                            continue;

                        var image = UnityUtil.CreateObject<Image>(Image_HeroResist.gameObject, tranResistParent, true);
                        image.gameObject.SetActive(true);
                        image.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Skill, confImpact.buffIcon, null);
                        m_needUnload.AddUnloadSprite(IconType.Skill);
                        image.GetComponentInChildren<TextMeshProUGUI>().text =
                            LanguageManager.Instance.GetLanguageText(confSkill.impactFriend.Length == 1 ? confSkill.des : confImpact.buffTip);
                        // confImpact is declared inside the loop, so each lambda captures its own
                        // impact. confSkill is the field, read when the icon is clicked.
                        image.GetComponent<GameButton>().onEnableClick.AddListener(() =>
                            {
                                if (HeroData.ConfHero != null)
                                {
                                    TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText(confSkill.impactFriend.Length == 1 ? confSkill.name: confImpact.note)
                                    , HotSingleton<BabylonTowerNewModel>.Instance.GetImpactDesc(confImpact), new Vector2(-154f, 160f));
                                }
                            });
                    }
                }
                else
                {
                    Image_HeroResist.gameObject.SetActive(false);
                }
            }
            else
            {
                Image_HeroResist.gameObject.SetActive(false);
            }

            // The balance tip button appears only for the two team IDs listed here.
            if (param.CurteamID == 1201 ||
                param.CurteamID == 1301)
            {
                GameButton_BalanceTip.gameObject.SetActive(true);
            }
            else
            {
                GameButton_BalanceTip.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置当前最高品阶位置
        /// </summary>
        private void UpdateRankPos()
        {
            // All pips are hidden first because the number of slots and which ones are lit depend
            // on maxTitle, rank and breakCount.
            for (int j = 0; j < Image_RankBg.transform.childCount; j++)
            {
                Image_RankBg.transform.GetChild(j).gameObject.SetActive(false);
            }

            // Pips are laid out right to left from x 34 in steps of 28. For example, maxTitle 6
            // places them at 34, 6, -22, -50, -78 and -106, and two breaks continue at -134 and
            // -162.
            Vector3 tempPos = new Vector3(34, -2, 0);
            // Once a hero has broken through it is already at max rank, so every rank slot shows
            // both its dark and lit images. The break pips are appended after them.
            if (HeroData.Dhero.breakCount > 0)
            {
                //有突破广度部分特殊处理
                for (int j = 0; j < HeroData.ConfHero.maxTitle; j++)
                {
                    Transform tran_blackBg = Image_RankBg.transform.Find(string.Format("Image_Black{0}", j + 1));
                    Transform tran_yellowBg = Image_RankBg.transform.Find(string.Format("Image_Yellow{0}", j + 1));

                    tran_blackBg.gameObject.SetActive(true);
                    tran_yellowBg.gameObject.SetActive(true);

                    if (j == 0)
                    {
                        tran_blackBg.transform.localPosition = tempPos;
                        tran_yellowBg.transform.localPosition = tempPos;
                    }
                    else
                    {
                        tempPos.x -= 28;
                        tran_blackBg.transform.localPosition = tempPos;
                        tran_yellowBg.transform.localPosition = tempPos;
                    }
                }

                // The count comes from param.HeroData, and break pips use their own Image_BreakBgN
                // and Image_BreakN names.
                for (int j = 0; j < param.HeroData.Dhero.breakCount; j++)
                {
                    Transform tran_blackBg = Image_RankBg.transform.Find(string.Format("Image_BreakBg{0}", j + 1));
                    Transform tran_yellowBg = Image_RankBg.transform.Find(string.Format("Image_Break{0}", j + 1));

                    tran_blackBg.gameObject.SetActive(true);
                    tran_yellowBg.gameObject.SetActive(true);

                    tempPos.x -= 28;
                    tran_blackBg.transform.localPosition = tempPos;
                    tran_yellowBg.transform.localPosition = tempPos;

                }

                // With break pips, the rank background widens by one slot (195 to 223) and moves
                // left (353.5 to 339). The exp bar shrinks from 730 to 700, and the stat icons
                // shift 26 units left.
                Slider_RankBg.rectTransform.sizeDelta = new Vector2(223, 30);
                Slider_RankBg.transform.localPosition = new Vector3(339, 0, 0);

                Slider_SliderExp.rectTransform.sizeDelta = new Vector2(700, 30);
                Slider_SliderExp.transform.localPosition = new Vector3(-106.49f, 0, 0);
                //攻防血位置调整
                Image_Attack.transform.localPosition = new Vector3(-293, 49, 0);
                Image_Defence.transform.localPosition = new Vector3(-83, 49, 0);
                Image_Hp.transform.localPosition = new Vector3(122, 49, 0);
            }
            else
            {
                // Without breaks, every slot up to maxTitle gets its dark image, and the first
                // rank slots also get their lit image.
                for (int i = 0; i < HeroData.ConfHero.maxTitle; i++)
                {
                    if (i == 0)
                    {
                        Image_RankBg.transform.Find(string.Format("Image_Black{0}", 1)).transform.localPosition = tempPos;
                        Image_RankBg.transform.Find(string.Format("Image_Yellow{0}", 1)).transform.localPosition = tempPos;
                    }
                    else
                    {
                        tempPos.x -= 28;
                        Image_RankBg.transform.Find(string.Format("Image_Black{0}", i + 1)).transform.localPosition = tempPos;
                        Image_RankBg.transform.Find(string.Format("Image_Yellow{0}", i + 1)).transform.localPosition = tempPos;
                    }

                    Image_RankBg.transform.Find(string.Format("Image_Black{0}", i + 1)).gameObject.SetActive(true);
                }

                for (int i = 0; i < HeroData.Dhero.rank; i++)
                {
                    Image_RankBg.transform.Find(string.Format("Image_Yellow{0}", i + 1)).gameObject.SetActive(true);
                }

                Slider_RankBg.rectTransform.sizeDelta = new Vector2(195, 30);
                Slider_RankBg.transform.localPosition = new Vector3(353.5f, 0, 0);

                Slider_SliderExp.rectTransform.sizeDelta = new Vector2(730, 30);
                Slider_SliderExp.transform.localPosition = new Vector3(-91.5f, 0, 0);
                //攻防血位置调整
                Image_Attack.transform.localPosition = new Vector3(-267, 49, 0);
                Image_Defence.transform.localPosition = new Vector3(-57, 49, 0);
                Image_Hp.transform.localPosition = new Vector3(148, 49, 0);
            }
        }

        /// <summary>
        /// The mask is disabled while the effect is created and re-enabled after 0.1 seconds. The
        /// prefab is chosen by the hero's relation and recorded for unloading, then instantiated
        /// under Rect_Effect. It is scaled to 330 by 350 by 350 and its renderers are raised 32
        /// sorting orders.
        /// </summary>
        private void loadEffect()
        {
            BgEffectMask.enabled = false;
            var assetObj = AssetItemManager_ParticleForUI.Instance.GetAssetItem(HeroModel.Instance.GetEffectName(param.HeroData.ConfHero.relation)) as GameObject;
            m_needUnload.AddUnloadAssetItem(assetObj);
            BgEffect = GameObject.Instantiate(assetObj, Rect_Effect.transform, false) as GameObject;
            BgEffect.transform.localPosition = new Vector3(0, 0, 0);
            BgEffect.transform.localScale = new Vector3(330f, 350, 350);
            setParticleSystemSortingLayerByActor(32, BgEffect);
            SetTimeout(() =>
            {
                BgEffectMask.enabled = true;
                BgEffectMask.RefreshRange();
            }, 0.1f); //最开始没及时刷新蒙版
        }

        /// <summary>
        /// 设置等级、品阶位置
        /// </summary>
        /// <param name="isShowTanletLv"></param>
        public void SetRankPos(bool isShowTanletLv)
        {
            // With the talent badge shown the rank row sits at x 0; otherwise it moves to x 62 to
            // fill the gap. y is kept.
            if (isShowTanletLv)
            {
                Image_RankBg.transform.localPosition = new Vector2(0f, Image_RankBg.transform.localPosition.y);
            }
            else
            {
                Image_RankBg.transform.localPosition = new Vector2(62f, Image_RankBg.transform.localPosition.y);
            }
        }

        /// <summary>
        /// Called from SetButtonState when evolution applies. The effect loads asynchronously, so
        /// it appears later under Rect_EvolutionEffect, which is moved 192 units down. Nothing is
        /// created when the load returns no asset.
        /// </summary>
        private void loadEffectEvolution()
        {
            if (param.HeroData.Dhero.grade > 0 && param.HeroData.ConfHeroEvolve != null && Singleton<ApplicationModel>.Instance.HeroEvolutionSwitch &&
                 Singleton<ApplicationModel>.Instance.HeroFrameEffectSwitch && !String.IsNullOrEmpty(param.HeroData.ConfHeroEvolve.heroCardEffect))
            {
                AssetItemManager_ParticleForUI.Instance.LoadOneAssetItemAsync(param.HeroData.ConfHeroEvolve.heroCardEffect, delegate (LoadAssetItem assetItem)
                {
                    if (assetItem != null)
                    {
                        if (assetItem.Obj != null)
                        {
                            m_needUnload.AddUnloadAssetItem(assetItem.Obj);
                            var heroEvolutionEffect = GameObject.Instantiate(assetItem.Obj, Rect_EvolutionEffect.transform, false) as GameObject;
                            Rect_EvolutionEffect.GetComponent<RectTransform>().anchoredPosition = Vector3.down * 192f;
                            heroEvolutionEffect.transform.localPosition = new Vector3(0, 0, 0);
                            heroEvolutionEffect.transform.localScale = new Vector3(1, 1, 1);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Adds Order to the sortingOrder of every Renderer under the object, including inactive
        /// ones. For example, a renderer at order 5 ends at 37 with Order 32, drawing above the UI
        /// around it.
        /// </summary>
        private void setParticleSystemSortingLayerByActor(int Order, GameObject game)
        {
            var particleSystems = game.GetComponentsInChildren<Renderer>(true);
            foreach (var particle in particleSystems)
            {
                particle.sortingOrder += Order;
            }
        }

        /// <summary>
        /// Colours the property and type backgrounds with the relation's card colour and the team
        /// cost and power icons with its team cost colour. Nothing is changed when the relation has
        /// no config entry.
        /// </summary>
        private void setColor()
        {
            ConfRelation confRelation = ConfRelation.Get(HeroData.ConfHero.relation);
            if (confRelation != null)
            {
                Color color;
                ColorUtility.TryParseHtmlString(confRelation.cardBgColor, out color);

                Image_PropertyValueBg.color = color;
                Image_HeroTypeBg.color = color;
                Image_HeroTypeBg.gameObject.SetActive(!(HeroModel.Instance.IsTrainerCard(this.HeroData)));

                ColorUtility.TryParseHtmlString(confRelation.cardTextLight, out color);
                ColorUtility.TryParseHtmlString(confRelation.heroCardTeamCostBgColor, out color);

                Image_TeamCost.color = color;
                Image_Power.color = color;
            }
        }

        /// <summary>
        /// Acts only if the hero is placed in the infinite tower. The confirmation dialog shows its
        /// floor and a one-based slot, so index 0 displays as 1. The jump action closes this window
        /// and the dialog, enters the quest screen and opens the tower info for the hero.
        /// </summary>
        private void onHandleAssist()
        {
            if (param.HeroData == null)
            {
                return;
            }
            if (!HotSingleton<InfiniteTowerModel>.Instance.TryGetHeroDataFloorAndIndex(param.HeroData.ID, out int floor, out int index))
            {
                return;
            }

            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerTwiceNotarize, new Window_InfiniteTowerTwiceNotarize.Param()
            {
                CancelAc = () =>
                {
                    closeUI();
                    WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerTwiceNotarize);
                    Singleton<JumpManager>.Instance.EnterQuestScreen(false, 0, 0, false);
                    WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerInfo, new Window_InfiniteTowerInfoScript.Param() { HeroData = param.HeroData, OpenInfiniteTowerInfoType = OpenInfiniteTowerInfoType.HeroList });
                },
                NotarizeAc = () => { WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerTwiceNotarize); },
                TitleID = LanguageManager.Instance.GetLanguageText("infiniteTower_heroNotice_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("infiniteTower_heroNotice_text", floor, index + 1),
                CancelID = "infiniteTower_heroNotice_jump",
                NotarizeID = "infiniteTower_heroNotice_close",
            });
        }
        /// <summary>
        /// Both handlers only send the request. The buttons swap when HeroModel raises OnUpdate and
        /// refreshUI reads the new IsLock.
        /// </summary>
        private void onHandleLock()
        {
            Functions.Net.Send(new CSHeroLock() { targetId = HeroData.ID, locked = true }, true);
        }

        private void onHandleUnLock()
        {
            Functions.Net.Send(new CSHeroLock() { targetId = HeroData.ID, locked = false }, true);
        }

        /// <summary>
        /// Enters magnified view. The info panel and stat controls are hidden, and the power and
        /// team cost buttons are disabled until the reverse scale finishes. Both groups fade out,
        /// the mask scales from 1.2 to 1.1, and the small texts fade out while the big texts fade
        /// in. Each tween's finish handler removes itself, so repeated use does not pile up
        /// handlers.
        /// </summary>
        private void onHandleMagnify()
        {
            BgEffectMask.enabled = false;
            BgEffectMask.ClearRange();
            Rect_SetActive2.SetActive(false);
            GameButton_PowerBg.enabled = false;
            GameButton_TeamCost.enabled = false;
            Rect_PropertyValue.SetActive(false);
            Image_PropertyValueBg.gameObject.SetActive(false);
            Images_Stars.gameObject.SetActive(false);
            Rect_GameButtons.SetActive(false);
            Image_Effect.enabled = true;
            heroDisplayHandle.SetMaskEnable(false);
            GameButton_Retreat.gameObject.SetActive(true);
            Image_Black.gameObject.SetActive(true);
            blackMaskImg.gameObject.SetActive(false);
            UTweenAlpha_SetActive1.onFinished += onFinishedUTweenAlpha1;
            UTweenAlpha_SetActive1.from = 1;
            UTweenAlpha_SetActive1.to = 0;
            UTweenAlpha_SetActive1.enabled = true;
            UTweenAlpha_SetActive1.Play();

            UTweenAlpha_SetActive2.onFinished += onFinishedUTweenAlpha2;
            UTweenAlpha_SetActive2.from = 1;
            UTweenAlpha_SetActive2.to = 0;
            UTweenAlpha_SetActive2.enabled = true;
            UTweenAlpha_SetActive2.Play();
            onStartScale();
            UTweenAlpha_Texts.onFinished += onFinishedUtweenAlphalText;
            UTweenAlpha_Texts.from = 1;
            UTweenAlpha_Texts.to = 0;
            UTweenAlpha_Texts.enabled = true;
            UTweenAlpha_Texts.Play();

            UTweenAlpha_Texts_Big.onFinished += onFinishedUtweenAlphalTextBig;
            UTweenAlpha_Texts_Big.from = 0;
            UTweenAlpha_Texts_Big.to = 1;
            UTweenAlpha_Texts_Big.enabled = true;
            UTweenAlpha_Texts_Big.Play();
        }

        /// <summary>
        /// Called from the toggle listener. On means show the max-level copy, off means show the
        /// real hero.
        /// </summary>
        private void OnShowMaxLevelDataChange(bool isShow)
        {
            ResetHeroData(isShow);
        }

        /// <summary>
        /// The finish handlers detach themselves and disable their tween. The next magnify or
        /// retreat subscribes again before playing.
        /// </summary>
        private void onFinishedUtweenAlphalText()
        {
            UTweenAlpha_Texts.onFinished -= onFinishedUtweenAlphalText;
            UTweenAlpha_Texts.enabled = false;
        }

        private void onFinishedUtweenAlphalTextBig()
        {
            UTweenAlpha_Texts_Big.onFinished -= onFinishedUtweenAlphalTextBig;
            UTweenAlpha_Texts_Big.enabled = false;
        }

        private void onFinishedUTweenAlpha1()
        {
            UTweenAlpha_SetActive1.enabled = false;
            UTweenAlpha_SetActive1.onFinished -= onFinishedUTweenAlpha1;
        }

        private void onFinishedUTweenAlpha2()
        {
            UTweenAlpha_SetActive2.enabled = false;
            UTweenAlpha_SetActive2.onFinished -= onFinishedUTweenAlpha2;
        }

        /// <summary>
        /// Shrinks the art from 1.2 to 1.1. On finish, the skeleton is unfrozen and the mask stays
        /// off.
        /// </summary>
        private void onStartScale()
        {
            UTweenScale_Mask.from = new Vector3(1.2f, 1.2f, 1.2f);
            UTweenScale_Mask.to = new Vector3(1.1f, 1.1f, 1.1f);
            UTweenScale_Mask.enabled = true;
            UTweenScale_Mask.Play();
            UTweenScale_Mask.onFinished += onStartScaleFinish;
        }

        private void onStartScaleFinish()
        {
            heroDisplayHandle.SetSkeletonFreeze(false);
            heroDisplayHandle.SetMaskEnable(false);
            UTweenScale_Mask.onFinished -= onStartScaleFinish;
            UTweenScale_Mask.enabled = false;
        }

        /// <summary>
        /// Reverses the scale from 1.1 to 1.2 and restores the info panel, property area, buttons
        /// and stars. The retreat button and black backdrop are hidden.
        /// </summary>
        private void onEndScale()
        {
            UTweenScale_Mask.from = new Vector3(1.1f, 1.1f, 1.1f);
            UTweenScale_Mask.to = new Vector3(1.2f, 1.2f, 1.2f);
            UTweenScale_Mask.onFinished += onEndScaleFinish;
            UTweenScale_Mask.enabled = true;
            UTweenScale_Mask.Play();
            Rect_SetActive1.SetActive(true);
            Rect_SetActive2.SetActive(true);
            heroDisplayHandle.SetMaskEnable(false);
            heroDisplayHandle.SetSkeletonFreeze(false);
            Rect_PropertyValue.SetActive(true);
            Rect_GameButtons.SetActive(true);
            Images_Stars.gameObject.SetActive(true);
            Image_Effect.enabled = false;

            Image_PropertyValueBg.gameObject.SetActive(false);
            GameButton_Retreat.gameObject.SetActive(false);
            Image_Black.gameObject.SetActive(false);
            blackMaskImg.gameObject.SetActive(true);
        }

        /// <summary>
        /// The power and team cost buttons come back only here, so taps during the animation cannot
        /// open their tips.
        /// </summary>
        private void onEndScaleFinish()
        {
            UTweenScale_Mask.onFinished -= onEndScaleFinish;
            UTweenScale_Mask.enabled = false;
            heroDisplayHandle.SetMaskEnable(false);
            GameButton_PowerBg.enabled = true;
            GameButton_TeamCost.enabled = true;
        }

        /// <summary>
        /// Leaves magnified view by running every fade in reverse and starting the reverse scale.
        /// The effect mask is then re-enabled and its range refreshed.
        /// </summary>
        private void onHandleRetreat()
        {
            Rect_SetActive2.SetActive(true);
            UTweenAlpha_SetActive1.onFinished += onFinishedUTweenAlpha1;
            UTweenAlpha_SetActive1.from = 0;
            UTweenAlpha_SetActive1.to = 1;
            UTweenAlpha_SetActive1.enabled = true;
            UTweenAlpha_SetActive1.Play();

            UTweenAlpha_SetActive2.onFinished += onFinishedUTweenAlpha2;
            UTweenAlpha_SetActive2.from = 0;
            UTweenAlpha_SetActive2.to = 1;
            UTweenAlpha_SetActive2.enabled = true;
            UTweenAlpha_SetActive2.Play();

            UTweenAlpha_Texts.onFinished += onFinishedUtweenAlphalText;
            UTweenAlpha_Texts.from = 0;
            UTweenAlpha_Texts.to = 1;
            UTweenAlpha_Texts.enabled = true;
            UTweenAlpha_Texts.Play();

            UTweenAlpha_Texts_Big.onFinished += onFinishedUtweenAlphalTextBig;
            UTweenAlpha_Texts_Big.from = 1;
            UTweenAlpha_Texts_Big.to = 0;
            UTweenAlpha_Texts_Big.enabled = true;
            UTweenAlpha_Texts_Big.Play();
            onEndScale();
            BgEffectMask.enabled = true;
            BgEffectMask.RefreshRange();
        }

        /// <summary>
        /// Takes the updated hero from HeroModel but redraws only the lock buttons. The stats and
        /// other parts keep showing what the last render drew.
        /// </summary>
        private void refreshUI(HeroData data)
        {
            HeroData = data;

            if (GameButton_Lock != null && GameButton_UnLock != null)
            {
                GameButton_Lock.gameObject.SetActive(HeroData.IsLock);
                GameButton_UnLock.gameObject.SetActive(!HeroData.IsLock);
            }
        }
        /// <summary>
        /// Hides all 24 name and title texts, then fills and shows the small and big pair for
        /// relation 1 to 6. Titles use the relation's light text colour. Any other relation value
        /// leaves every name hidden.
        /// </summary>
        private void setNameAndTitle()
        {
            Color color;
            ColorUtility.TryParseHtmlString(ConfRelation.Get(HeroData.ConfHero.relation).cardTextLight, out color);

            Text_RedName.gameObject.SetActive(false);
            Text_RedTitle.gameObject.SetActive(false);
            Text_GreenName.gameObject.SetActive(false);
            Text_GreenTitle.gameObject.SetActive(false);
            Text_BlueName.gameObject.SetActive(false);
            Text_BlueTitle.gameObject.SetActive(false);
            Text_PurpleName.gameObject.SetActive(false);
            Text_PurpleTitle.gameObject.SetActive(false);
            Text_GoldName.gameObject.SetActive(false);
            Text_GlodTitle.gameObject.SetActive(false);
            Text_SilverName.gameObject.SetActive(false);
            Text_SilverTitle.gameObject.SetActive(false);

            Text_RedName_Big.gameObject.SetActive(false);
            Text_RedTitle_Big.gameObject.SetActive(false);
            Text_GreenName_Big.gameObject.SetActive(false);
            Text_GreenTitle_Big.gameObject.SetActive(false);
            Text_BlueName_Big.gameObject.SetActive(false);
            Text_BlueTitle_Big.gameObject.SetActive(false);
            Text_PurpleName_Big.gameObject.SetActive(false);
            Text_PurpleTitle_Big.gameObject.SetActive(false);
            Text_GoldName_Big.gameObject.SetActive(false);
            Text_GlodTitle_Big.gameObject.SetActive(false);
            Text_SilverName_Big.gameObject.SetActive(false);
            Text_SilverTitle_Big.gameObject.SetActive(false);

            if (HeroData.ConfHero.relation == 1)
            {
                Text_RedName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_RedTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_RedName.gameObject.SetActive(true);
                Text_RedTitle.gameObject.SetActive(true);
                Text_RedTitle.color = color;

                Text_RedName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_RedTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_RedName_Big.gameObject.SetActive(true);
                Text_RedTitle_Big.gameObject.SetActive(true);
                Text_RedTitle_Big.color = color;
            }
            else if (HeroData.ConfHero.relation == 2)
            {
                Text_GreenName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_GreenTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_GreenName.gameObject.SetActive(true);
                Text_GreenTitle.gameObject.SetActive(true);
                Text_GreenTitle.color = color;

                Text_GreenName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_GreenTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_GreenName_Big.gameObject.SetActive(true);
                Text_GreenTitle_Big.gameObject.SetActive(true);
                Text_GreenTitle_Big.color = color;
            }
            else if (HeroData.ConfHero.relation == 3)
            {
                Text_BlueName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_BlueTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_BlueName.gameObject.SetActive(true);
                Text_BlueTitle.gameObject.SetActive(true);
                Text_BlueTitle.color = color;

                Text_BlueName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_BlueTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_BlueName_Big.gameObject.SetActive(true);
                Text_BlueTitle_Big.gameObject.SetActive(true);
                Text_BlueTitle_Big.color = color;
            }
            else if (HeroData.ConfHero.relation == 4)
            {
                Text_PurpleName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_PurpleTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_PurpleName.gameObject.SetActive(true);
                Text_PurpleTitle.gameObject.SetActive(true);
                Text_PurpleTitle.color = color;

                Text_PurpleName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_PurpleTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_PurpleName_Big.gameObject.SetActive(true);
                Text_PurpleTitle_Big.gameObject.SetActive(true);
                Text_PurpleTitle_Big.color = color;
            }
            else if (HeroData.ConfHero.relation == 5)
            {
                Text_GoldName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_GlodTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_GoldName.gameObject.SetActive(true);
                Text_GlodTitle.gameObject.SetActive(true);
                Text_GlodTitle.color = color;

                Text_GoldName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_GlodTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_GoldName_Big.gameObject.SetActive(true);
                Text_GlodTitle_Big.gameObject.SetActive(true);
                Text_GlodTitle_Big.color = color;
            }
            else if (HeroData.ConfHero.relation == 6)
            {
                Text_SilverName.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_SilverTitle.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_SilverName.gameObject.SetActive(true);
                Text_SilverTitle.gameObject.SetActive(true);
                Text_SilverTitle.color = color;

                Text_SilverName_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.name);
                Text_SilverTitle_Big.text = LanguageManager.Instance.GetLanguageText(HeroData.ConfHero.heroTitle);
                Text_SilverName_Big.gameObject.SetActive(true);
                Text_SilverTitle_Big.gameObject.SetActive(true);
                Text_SilverTitle_Big.color = color;
            }
        }

        /// <summary>
        /// Returning false keeps the window from being closed automatically.
        /// </summary>
        public override bool IsAutoClose
        {
            get { return false; }
        }

        /// <summary>
        /// When the retreat button is active the window is magnified, so back leaves magnify mode.
        /// Otherwise back runs closeUI and its OK callback.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            if (GameButton_Retreat.gameObject.activeInHierarchy)
            {
                onHandleRetreat();
            }
            else
            {
                closeUI();
            }
        }

        /// <summary>
        /// Level, rank and talent tips are anchored at the button's world position, offset 1.15 up
        /// and 0.5 right for level or 0.51 left for rank and talent.
        /// </summary>
        private void  onHandleLevelTip()
        {
            var imageRect = GameButton_Level.transform.position;
            string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Level");
            string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Level");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(imageRect.x + 0.5f, imageRect.y + 1.15f));

        }

        private void onHandleRankTip()
        {
            var imageRect = GameButton_Rank.transform.position;
            string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Ascension");
            string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Ascension");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(imageRect.x - 0.51f, imageRect.y + 1.15f));

        }

        private void onHandleTalentLevelTip()
        {
            var imageRect = GameButton_TalentLevel.transform.position;
            string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_class_level");
            string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_class_level");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(imageRect.x - 0.51f, imageRect.y + 1.15f));

        }

        private void onHandleTeamCostTip()
        {
            var imageRect = GameButton_TeamCost.transform.position;
            string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_TeamCost");
            string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_TeamCost");
            TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(-204f, 524f));

        }
        /// <summary>
        /// Combines the class description, a generic class note and, below rank 2, a talent note.
        /// Rank 2 is the same threshold OnOpen uses for the talent group.
        /// </summary>
        private void onHandleHeroClassTip()
        {
            if (HeroData.ConfClass != null)
            {

                string strDes = string.Empty;
                if (HeroData.ConfClass != null)
                {
                    strDes = LanguageManager.Instance.GetLanguageText(HeroData.ConfClass.description);
                }

                strDes = strDes + "\r\n\r\n" + LanguageManager.Instance.GetLanguageText("ui_tips_content_class");

                if (HeroData.Dhero.rank < 2)
                {
                    strDes = strDes + "\r\n\r\n" + LanguageManager.Instance.GetLanguageText("ui_tips_content_talent");
                }

                string title = LanguageManager.Instance.GetLanguageText(HeroData.ConfClass.name);
                string content = strDes;
                TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(-154f, 375));
            }
        }
        /// <summary>
        /// Families 14 and 15 skip the generic family description. Family 13 moves the tip down.
        /// </summary>
        private void onHandleHeroFamilyTip()
        {
            if (HeroData.ConfHero != null)
            {
                var conf = ConfFamily.Get(HeroData.ConfHero.family);
                var strDes = new StringBuilder();
                if (HeroData.ConfHero.family != 14 && HeroData.ConfHero.family != 15)
                {
                    strDes.AppendLine(LanguageManager.Instance.GetLanguageText("family_tip_description"));
                    strDes.AppendLine("");
                }
                strDes.AppendLine(LanguageManager.Instance.GetLanguageText(conf.bonusDes2));

                // Family 10 fills its first bonus with rates. The mana speed type picks one of
                // four constant names, so it must be 0 to 3, and the string index is clamped to
                // the list. For example, star 5 gives 2, and star 2 clamps to 0. The rate array
                // needs at least five entries because indices 1 to 4 are used.
                if (HeroData.ConfHero.family == 10)
                {
                    string[] fashTypeNames = new string[]
                    {
                        //快魔
                        "DRAGONSLAYER_GEM_SKILL_VFAST_RATE",
                        //偏快魔
                        "DRAGONSLAYER_GEM_SKILL_FAST_RATE",
                        //中魔
                        "DRAGONSLAYER_GEM_SKILL_AVG_RATE",
                        //慢魔
                        "DRAGONSLAYER_GEM_SKILL_SLOW_RATE",
                        };

                    var splitStr = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
                    var demonType = ConfigExtend.ManaSpeed(HeroData.ConfHero);
                    var skillRate = ConfigExtend.GetIntegerArr(ConfConstants.Get(fashTypeNames[demonType]));
                    var index = Mathf.Clamp(HeroData.ConfHero.star - 3, 0, splitStr.Count - 1);

                    if (!string.IsNullOrEmpty(conf.bonus1))
                    {
                        strDes.AppendLine("");
                        strDes.Append("· ");
                        strDes.AppendFormat(LanguageManager.Instance.GetLanguageText(conf.bonus1),
                            skillRate[1], skillRate[2], skillRate[3], skillRate[4], splitStr[index]);
                    }
                    if (!string.IsNullOrEmpty(conf.bonus2))
                    {
                        strDes.AppendLine("");
                        strDes.Append("· ");
                        strDes.Append(LanguageManager.Instance.GetLanguageText(conf.bonus2));
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(conf.bonus1))
                    {
                        strDes.AppendLine("");
                        strDes.Append("· ");
                        strDes.Append(LanguageManager.Instance.GetLanguageText(conf.bonus1));
                    }
                    if (!string.IsNullOrEmpty(conf.bonus2))
                    {
                        strDes.AppendLine("");
                        strDes.Append("· ");
                        strDes.Append(LanguageManager.Instance.GetLanguageText(conf.bonus2));
                    }
                }
                Vector2 tipPos = new Vector2(-154f, 375);
                if (this.HeroData.ConfHero.family == 13)
                {
                    // 霸者之路是文字是多行，需要位置修正
                    tipPos.y = -200;
                }
                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(conf.name)
                    , strDes.ToString(), tipPos);
            }
        }
        /// <summary>
        /// Realm tip: the generic realm description followed by the realm's bonus line when it has
        /// one.
        /// </summary>
        private void onHandleHeroRealmTip()
        {
            if (HeroData.ConfHero != null)
            {
                string strDes = string.Empty;
                var conf = ConfRealm.Get(HeroData.ConfHero.realm);
                strDes = LanguageManager.Instance.GetLanguageText("realm_tip_description") + "\r\n";
                if (!string.IsNullOrEmpty(conf.bonus))
                {
                    strDes += "\r\n· ";
                    strDes += LanguageManager.Instance.GetLanguageText(conf.bonus);
                }
                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(conf.name)
                    , strDes, new Vector2(-154f, 375));
            }
        }

        //突破被动技能
        private void onHandleBreakPassiveSkillTip()
        {
            // Shows the first impact of the hero's passive skill. Missing skill or impact
            // configuration is logged instead of shown.
            if (HeroData.ConfHero != null)
            {
                var confskill = ConfSkill.Get(HeroData.ConfHero.passiveSkill);
                if (confskill != null && confskill.impactFriend.Length > 0)
                {
                    ConfImpact confImpact = ConfImpact.Get(confskill.impactFriend[0]);
                    if (confImpact != null)
                    {
                        TipManager.Instance.ShowBigCommonTip(LanguageManager.Instance.GetLanguageText(confskill.name),
                            LanguageManager.Instance.GetLanguageText(confImpact.impactDes), new Vector2(-154f, 280));
                    }
                    else
                    {
                        LogUtil.LogError($"英雄突破被动技能impact配置为空，impact sn is {confskill.impactFriend[0]}");
                    }

                }
                else
                {
                    LogUtil.LogError($"英雄突破被动技能配置为空或impactFriend数组为空，skillId is {HeroData.ConfHero.passiveSkill}");
                }
            }
        }
        private void onHandleHeroEvolutionTip()
        {
            if (HeroData.ConfHero != null)
            {
                string title = LanguageManager.Instance.GetLanguageText("UI_Artifact_Panel_Evolution_txt");
                string content = LanguageManager.Instance.GetLanguageText("UI_hero_Panel_Evolution_desc");

                TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(-229f, 63f));
            }
        }
        private void onHandleBalanceTip()
        {
            if (HeroData.ConfHero != null)
            {
                string title = LanguageManager.Instance.GetLanguageText("raids_balance_match_popup");
                string content = LanguageManager.Instance.GetLanguageText("raids_balance_match_popup_explain");

                TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(176, 193));
            }
        }
        private void onHandlePowerTip()
        {
            var title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Power");
            var content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Power");
            TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(204f, 570));
        }

        /// <summary>
        /// Stat tips sit 0.8 world units above their icon.
        /// </summary>
        private void onHandleHp()
        {
            var rect = Image_Hp.transform.position;
            var title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Health");
            var content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Health");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(rect.x, rect.y + 0.8f));

        }

        private void onHandleAttack()
        {
            var rect = Image_Attack.transform.position;
            var title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Attack");
            var content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Attack");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(rect.x, rect.y + 0.8f));

        }

        private void onHandleDenfence()
        {
            var rect = Image_Defence.transform.position;
            var title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Defense");
            var content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Defense");
            TipManager.Instance.ShowCommonTip(title, content, new Vector2(rect.x, rect.y + 0.8f));

        }

        private void onHandleStars()
        {
            var title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Rarity");
            var content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Rarity");
            TipManager.Instance.ShowBigCommonTip(title, content, new Vector2(10f, 219f));
        }
        /// <summary>
        /// Heroes with breaks open the break level-up window and return, so the guide step is not
        /// advanced on that path. Others open the normal level-up window and advance an active
        /// guide.
        /// </summary>
        private void levelUp()
        {

            if (param.HeroData.Dhero.breakCount > 0)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroBreakLevelUp,
                    new Window_HeroBreakLevelUp.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.HeroDepotLvUp });
                return;
            }
            else
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroLevelUpWindow,
                    new Window_HeroLevelUpScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.HeroDepotPresent });
            }

            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        /// <summary>
        /// Opens the ascension window and advances an active guide step, matching the 360002 guide
        /// target registered in OnOpen.
        /// </summary>
        private void heroAscende()
        {
            WindowManager.ShowWindow(WindowID.WINDOW_ID_WINDOW_HEROASCENDED, new Window_HeroAscendedScript.Param() { HeroData = this.HeroData });
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }
        /// <summary>
        /// TalentLockTip returning true stops here. Otherwise a chapter mission guide is advanced,
        /// the view is reported, and the talent window opens through WindowMemoryManager with the
        /// hero info window ID.
        /// </summary>
        private void heroTalent()
        {
            if (Singleton<TalentModel>.Instance.TalentLockTip())
            {
                return;
            }

            if (Singleton<GuideManager>.Instance.IsChapterMissionGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
            ChapterMissionModel.Instance.CSViewHeroTalent();
            WindowMemoryManager.ShowWindow(WindowID.WindowID_HeroInfo, null, WindowID.WINDOW_ID_Window_Talent, new Window_Talent.Param(){heroData = HeroData});
        }

        /// <summary>
        /// The level label moves to y -78 when the Max text is shown and to -49 otherwise, keeping
        /// Text_Level's x.
        /// </summary>
        public void SetMaxAAndLvPos(bool showMax)
        {
            if (showMax)
            {
                Text_lvText.transform.localPosition = new Vector2(Text_Level.transform.localPosition.x, -78f);
            }
            else
            {
                Text_lvText.transform.localPosition = new Vector2(Text_Level.transform.localPosition.x, -49f);
            }
        }

        /// <summary>
        /// Triggers the break-through guide once per player. It runs only outside another guide, in
        /// HeroDepot, when SetButtonState enabled break-through. The PlayerPrefs key combines the
        /// player ID and guide enum, and setting it to 1 prevents repeats.
        /// </summary>
        private void SetHeroBreakThroughGuide()
        {
            if (!Singleton<GuideManager>.Instance.IsGuide && openHeroInfoType == OpenHeroInfoType.HeroDepot
                && isSetHeroBreakGuide)
            {
                string key = string.Format("HeroBreakThroughGuide_{0}{1}", PlayerModel.Instance.ID, GuideEnum.GUIDE_1220001);
                if (PlayerPrefs.GetInt(key) != 1)
                {
                    //记录引导过
                    PlayerPrefs.SetInt(key, 1);
                    Singleton<GuideManager>.Instance.SetAccwiz(GuideEnum.GUIDE_1220001);
                }
            }
        }

        /// <summary>
        /// Sets button visibility, enablement and layout for the given hero. The order of steps
        /// matters: base visibility, then ascend, inheritance, evolution and break-through, each of
        /// which may hide Ascend and re-run UpdateButtonPosition, then the level-up and Max state.
        /// </summary>
        private void SetButtonState(HeroData heroData)
        {
            SetButtonActive();
            // Ascend is enabled while rank is below maxTitle. It may still be hidden later by the
            // evolution or break-through steps.
            GameButton_Ascend.SetButtonEnable(heroData.Dhero.rank < heroData.ConfHero.maxTitle);
            GameButton_Inheritance.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.HeroDepot &&
                                                        Singleton<ApplicationModel>.Instance.HeroIheritanceOpen &&
                                                        heroData.ConfHero.heroInherited != 0);
            // The evolution rank limit is parsed on every call, so the constant must be numeric.
            int heroEvolutionLimit = int.Parse(ConfConstants.Get("HERO_EVOLVE_UPGRADE_LEVEL_LIMIT").value);
            // Evolution applies to non-experience cards of 4 stars or more, with the switch on, at
            // or above the rank limit. In that case the evolution effect loads and the button is
            // shown only in HeroDepot.
            if (heroData.ConfHero.exp != 1 && heroData.ConfHero.star >= 4 && Singleton<ApplicationModel>.Instance.HeroEvolutionSwitch && heroData.Dhero.rank >= heroEvolutionLimit)
            {
                loadEffectEvolution();
                GameButton_Evolution.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.HeroDepot);

                if (heroData.Dhero.rank >= heroData.ConfHero.maxTitle)
                {
                    GameButton_Ascend.gameObject.SetActive(false);
                }
                UpdateButtonPosition();
                // At exactly the limit rank the hero must also reach that rank's level cap. For
                // example, limit 5 with titleLv[4] = 60 and level 58 shows the hint text and
                // disables the button.
                if (heroData.Dhero.rank == heroEvolutionLimit)
                {
                    if (heroData.HeroLevel >= heroData.ConfHero.titleLv[heroData.Dhero.rank - 1])
                    {
                        Text_EvolutionButtondesc.gameObject.SetActive(false);
                        if (heroData.Dhero.grade < heroData.HeroMaxEvolveLevel)
                        {
                            GameButton_Evolution.SetButtonEnable(openHeroInfoType == OpenHeroInfoType.HeroDepot);
                        }
                        else
                        {
                            //其它地方打开英雄信息界面的时候通道按钮需要置灰
                            GameButton_Evolution.SetButtonEnable(false);
                        }
                    }
                    else
                    {
                        Text_EvolutionButtondesc.gameObject.SetActive(true);
                        GameButton_Evolution.SetButtonEnable(false);
                    }
                }
                else if (heroData.Dhero.rank > heroEvolutionLimit)
                {
                    Text_EvolutionButtondesc.gameObject.SetActive(false);
                    if (heroData.Dhero.grade < heroData.HeroMaxEvolveLevel)
                    {
                        GameButton_Evolution.SetButtonEnable(openHeroInfoType == OpenHeroInfoType.HeroDepot);
                    }
                    else
                    {
                        //其它地方打开英雄信息界面的时候通道按钮需要置灰
                        GameButton_Evolution.SetButtonEnable(false);
                    }
                }
            }
            else
            {
                GameButton_Evolution.gameObject.SetActive(false);
            }

            // The 5-star branch applies at max rank and exactly the level cap with breaks
            // remaining. The button shows only in HeroDepot and replaces Ascend.
            if (Singleton<ApplicationModel>.Instance.HeroBreakThroughSwitch && heroData.ConfHero.exp != 1 && heroData.ConfHero.star == 5
                && heroData.Dhero.rank == heroData.ConfHero.maxTitle && heroData.HeroLevel == heroData.ConfHero.titleLv[heroData.Dhero.rank - 1]
                && heroData.Dhero.breakCount < heroMaxBreakCount)
            {
                GameButton_BreakThrough.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.HeroDepot);
                if (GameButton_Ascend.gameObject.activeSelf)
                {
                    GameButton_Ascend.gameObject.SetActive(false);
                }
                UpdateButtonPosition();

                // The value is positive once the current timestamp has passed the configured open
                // time. Without config it stays 0 and the button is disabled.
                var conf = ConfHeroBreakOpen.Get(heroData.ConfHero.sn);
                long remainTime = 0;
                if (conf!=null)
                {
                    remainTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - TimeHelper.StringDataTimeToTimestamp(conf.openTime);
                }
                
                
                // A break task must also exist for the next break. For example, breakCount 1 with
                // three task IDs checks heroTaskid[1]. Only then is the button enabled and the
                // guide flag set.
                if (remainTime > 0 && param.HeroData.ConfHero.heroTaskid != null && param.HeroData.ConfHero.heroTaskid.Length > 0 && param.HeroData.Dhero.breakCount < param.HeroData.ConfHero.heroTaskid.Length &&
                    ConfBreakThroughTask.Get(param.HeroData.ConfHero.heroTaskid[param.HeroData.Dhero.breakCount]) != null)
                {
                    //英雄突破按钮开关开启，才能设置突破引导
                    GameButton_BreakThrough.SetButtonEnable(true);
                    isSetHeroBreakGuide = true;
                }
                else
                {
                    isSetHeroBreakGuide = false;
                    GameButton_BreakThrough.SetButtonEnable(false);
                }
            }
            else if (Singleton<ApplicationModel>.Instance.HeroBreakThrough34Switch && heroData.ConfHero.exp != 1 && heroData.ConfHero.star < 5 && heroData.ConfHero.star >= 3
                && heroData.Dhero.rank == heroData.ConfHero.maxTitle && heroData.HeroLevel == heroData.ConfHero.titleLv[heroData.Dhero.rank - 1]
                && heroData.Dhero.breakCount < heroMaxBreakCount)
            {
                GameButton_BreakThrough.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.HeroDepot);
                if (GameButton_Ascend.gameObject.activeSelf)
                {
                    GameButton_Ascend.gameObject.SetActive(false);
                }
                UpdateButtonPosition();

                var conf = ConfHeroBreakOpen.Get(heroData.ConfHero.sn);
                long remainTime = 0;
                if (conf != null)
                {
                    remainTime = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp - TimeHelper.StringDataTimeToTimestamp(conf.openTime);
                }

                if (remainTime > 0)
                {
                    GameButton_BreakThrough.SetButtonEnable(true);
                    isSetHeroBreakGuide = true;
                }
                else
                {
                    isSetHeroBreakGuide = false;
                    GameButton_BreakThrough.SetButtonEnable(false);
                }
            }
            else
            {
                // All three branches end with UpdateButtonPosition, so the layout reflects the
                // final set of visible buttons.
                isSetHeroBreakGuide = false;
                GameButton_BreakThrough.gameObject.SetActive(false);
                UpdateButtonPosition();
            }

            // With breaks, levelling continues below the max break level. At the max break level
            // the button stays enabled if the skill can still rise, and the Max text and tip show.
            // Otherwise everything is capped.
            if (heroData.Dhero.breakCount > 0 && heroData.Dhero.breakCount <= heroMaxBreakCount)
            {
                if (heroData.Dhero.breakHeroLevel < heroMaxBreakLevel)
                {
                    Text_Max.SetActive(false);
                    SetMaxAAndLvPos(false);
                    GameButton_LevelUp.SetButtonEnable(true);
                    MaxLevelTipObj.SetActive(false);
                }
                else if (heroData.Dhero.breakHeroLevel == heroMaxBreakLevel && heroData.Dhero.skillLevel < heroData.ConfHero.skillMaxLv)
                {
                    GameButton_LevelUp.SetButtonEnable(true);
                    Text_Max.SetActive(true);
                    SetMaxAAndLvPos(true);
                    bool maxLevelTipObjIsActive = (openHeroInfoType != OpenHeroInfoType.SummonInfoHeroList &&
                                              openHeroInfoType != OpenHeroInfoType.SummonerWarInfoList && openHeroInfoType != OpenHeroInfoType.SummonerWarYearInfoList && skillType == SkillType.SpecialSkill);
                    MaxLevelTipObj.SetActive(maxLevelTipObjIsActive);
                }
                else
                {
                    Text_Max.SetActive(true);
                    SetMaxAAndLvPos(true);
                    GameButton_LevelUp.SetButtonEnable(false);
                    MaxLevelTipObj.SetActive(false);
                }
            }
            else
            {

                // Without breaks, below the rank's level cap the hero can level. At the cap and
                // max rank, the button stays enabled only while the skill can rise. At the cap
                // below max rank the button is disabled so the player ascends first.
                if (heroData.HeroLevel < heroData.ConfHero.titleLv[heroData.Dhero.rank - 1])
                {
                    Text_Max.SetActive(false);
                    SetMaxAAndLvPos(false);
                    GameButton_LevelUp.SetButtonEnable(true);
                    MaxLevelTipObj.SetActive(false);
                }
                else
                {
                    if (heroData.Dhero.rank == heroData.ConfHero.maxTitle)
                    {
                        if (heroData.Dhero.skillLevel >= heroData.ConfHero.skillMaxLv)
                        {
                            Text_Max.SetActive(true);
                            SetMaxAAndLvPos(true);
                            GameButton_LevelUp.SetButtonEnable(false);
                            MaxLevelTipObj.SetActive(false);
                        }
                        else
                        {
                            GameButton_LevelUp.SetButtonEnable(true);
                            Text_Max.SetActive(true);
                            SetMaxAAndLvPos(true);
                            bool maxLevelTipObjIsActive = (openHeroInfoType != OpenHeroInfoType.SummonInfoHeroList &&
                                                      openHeroInfoType != OpenHeroInfoType.SummonerWarInfoList && openHeroInfoType != OpenHeroInfoType.SummonerWarYearInfoList && skillType == SkillType.SpecialSkill);
                            MaxLevelTipObj.SetActive(maxLevelTipObjIsActive);
                        }

                    }
                    else if (heroData.ConfHero.maxTitle > heroData.Dhero.rank)
                    {
                        GameButton_LevelUp.SetButtonEnable(false);
                        Text_Max.SetActive(true);
                        SetMaxAAndLvPos(true);
                        MaxLevelTipObj.SetActive(false);
                    }
                    else
                    {
                        Text_Max.SetActive(false);
                        SetMaxAAndLvPos(false);
                        GameButton_LevelUp.SetButtonEnable(true);
                        MaxLevelTipObj.SetActive(false);
                    }

                }

            }
        }

        /// <summary>
        /// Only HeroDepot shows level-up and ascend, with Talent also shown when the talent group
        /// applies. UpdateButtonPosition runs here before the change, and SetButtonState calls it
        /// again later.
        /// </summary>
        private void SetButtonActive()
        {
            if (openHeroInfoType == OpenHeroInfoType.HeroDepot && isShowTalentGroup)
            {
                UpdateButtonPosition();
                GameButton_LevelUp.gameObject.SetActive(true);
                GameButton_Ascend.gameObject.SetActive(true);
                GameButton_Talent.gameObject.SetActive(true);
            }
            else if (openHeroInfoType == OpenHeroInfoType.HeroDepot && !isShowTalentGroup)
            {
                UpdateButtonPosition();
                GameButton_LevelUp.gameObject.SetActive(true);
                GameButton_Ascend.gameObject.SetActive(true);
                GameButton_Talent.gameObject.SetActive(false);
            }
            else
            {
                GameButton_LevelUp.gameObject.SetActive(false);
                GameButton_Ascend.gameObject.SetActive(false);
                GameButton_Talent.gameObject.SetActive(false);
            }

            // OK closes through closeUI and its callback, and is shown for the listed placement
            // and info contexts.
            GameButton_OK.gameObject.SetActive(
                                             openHeroInfoType == OpenHeroInfoType.QuestHeroList
                                             || openHeroInfoType == OpenHeroInfoType.HeroDepotPresent
                                             || openHeroInfoType == OpenHeroInfoType.SummonHeroList
                                             || openHeroInfoType == OpenHeroInfoType.SummonerWarPut
                                             || openHeroInfoType == OpenHeroInfoType.ArmonPut
                                             || openHeroInfoType == OpenHeroInfoType.UnionMatchPut
                                             || openHeroInfoType == OpenHeroInfoType.BabylonTowerPut
                                             || openHeroInfoType == OpenHeroInfoType.SummonInfoHeroList
                                             || openHeroInfoType == OpenHeroInfoType.SummonerWarInfoList
                                             || openHeroInfoType == OpenHeroInfoType.SummonerWarYearInfoList
                                             || openHeroInfoType == OpenHeroInfoType.RaidGodPut
                                             || openHeroInfoType == OpenHeroInfoType.TowerMapInfoList);

            GameButton_OK_All.gameObject.SetActive(openHeroInfoType == OpenHeroInfoType.BabylonTowerPut && param.OK_All != null);
        }

        /// <summary>
        /// Counts the visible buttons among Talent, LevelUp, Ascend, Evolution and BreakThrough and
        /// lays them out for 2, 3 or 4. Any other count leaves positions and sizes unchanged.
        /// Hidden buttons are moved too, which has no visible effect.
        /// </summary>
        private void UpdateButtonPosition()
        {
            int activeButtonCount = 0;
            activeButtonCount = GameButton_Talent.gameObject.activeSelf ? activeButtonCount + 1 : activeButtonCount;
            activeButtonCount = GameButton_LevelUp.gameObject.activeSelf ? activeButtonCount + 1 : activeButtonCount;
            activeButtonCount = GameButton_Ascend.gameObject.activeSelf ? activeButtonCount + 1 : activeButtonCount;
            activeButtonCount = GameButton_Evolution.gameObject.activeSelf ? activeButtonCount + 1 : activeButtonCount;
            activeButtonCount = GameButton_BreakThrough.gameObject.activeSelf ? activeButtonCount + 1 : activeButtonCount;

            Vector3 position_talent = GameButton_Talent.transform.localPosition;
            Vector3 position_LevelUp = GameButton_LevelUp.transform.localPosition;
            Vector3 position_Ascend = GameButton_Ascend.transform.localPosition;
            Vector3 position_Ecvolution = GameButton_Evolution.transform.localPosition;
            Vector3 positon_BreakThrough = GameButton_BreakThrough.transform.localPosition;
            switch (activeButtonCount)
            {
                // Two buttons: LevelUp at -275 and the other at 275, 350 wide. When Ascend is
                // visible it takes 275; otherwise BreakThrough does.
                case 2:
                    if (GameButton_Ascend.gameObject.activeSelf)
                    {
                        position_LevelUp.x = -275f;
                        position_Ascend.x = 275f;
                        positon_BreakThrough.x = 0f;
                    }
                    else
                    {
                        position_LevelUp.x = -275f;
                        position_Ascend.x = 0f;
                        positon_BreakThrough.x = 275f;
                    }
                    GameButton_LevelUp.transform.localPosition = position_LevelUp;
                    GameButton_Ascend.transform.localPosition = position_Ascend;
                    GameButton_BreakThrough.transform.localPosition = positon_BreakThrough;

                    GameButton_LevelUp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(350, 116);
                    GameButton_Ascend.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(350, 116);
                    GameButton_BreakThrough.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(350, 116);

                    break;
                // Three buttons, 270 wide: Talent at -323, LevelUp at 0, and Ascend at 323 when
                // visible. Otherwise Evolution and BreakThrough both take 323, since at most one
                // of them is expected here.
                case 3:
                    if (GameButton_Ascend.gameObject.activeSelf)
                    {
                        position_talent.x = -323f;
                        position_LevelUp.x = 0f;
                        position_Ascend.x = 323f;
                        position_Ecvolution.x = 0f;
                        positon_BreakThrough.x = 0f;
                    }
                    else
                    {
                        position_talent.x = -323f;
                        position_LevelUp.x = 0f;
                        position_Ascend.x = 0f;
                        position_Ecvolution.x = 323f;
                        positon_BreakThrough.x = 323f;
                    }
                    GameButton_Talent.transform.localPosition = position_talent;
                    GameButton_LevelUp.transform.localPosition = position_LevelUp;
                    GameButton_Ascend.transform.localPosition = position_Ascend;
                    GameButton_Evolution.transform.localPosition = position_Ecvolution;
                    GameButton_BreakThrough.transform.localPosition = positon_BreakThrough;

                    GameButton_Talent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 116);
                    GameButton_LevelUp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 116);
                    GameButton_Ascend.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 116);
                    GameButton_Evolution.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 116);
                    GameButton_BreakThrough.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(270, 116);

                    break;
                // Four buttons, 230 wide, at -410, -137, 136 and 410. The last slot goes to
                // Evolution when Ascend is visible, or to BreakThrough after Evolution moves to
                // 136.
                case 4:
                    if (GameButton_Ascend.gameObject.activeSelf)
                    {
                        position_talent.x = -410f;
                        position_LevelUp.x = -137f;
                        position_Ascend.x = 136f;
                        position_Ecvolution.x = 410f;
                        positon_BreakThrough.x = 0f;
                    }
                    else
                    {
                        position_talent.x = -410f;
                        position_LevelUp.x = -137f;
                        position_Ascend.x = 0f;
                        position_Ecvolution.x = 136f;
                        positon_BreakThrough.x = 410f;
                    }
                    GameButton_Talent.transform.localPosition = position_talent;
                    GameButton_LevelUp.transform.localPosition = position_LevelUp;
                    GameButton_Ascend.transform.localPosition = position_Ascend;
                    GameButton_Evolution.transform.localPosition = position_Ecvolution;
                    GameButton_BreakThrough.transform.localPosition = positon_BreakThrough;

                    GameButton_Talent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 116);
                    GameButton_LevelUp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 116);
                    GameButton_Ascend.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 116);
                    GameButton_Evolution.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 116);
                    GameButton_BreakThrough.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(230, 116);

                    break;
                default:
                    break;
            }
        }
    }
}
