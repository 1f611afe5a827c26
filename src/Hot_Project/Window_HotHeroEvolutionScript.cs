/*
 * Drives the evolution screen for one hero: the player picks material heroes or a special item,
 * sees the next grade's costs and stat gains, and sends the request. OnInit finds the UI, OnData
 * takes the target hero from the window data, builds and sorts the candidate list and wires the
 * buttons, and OnOpen draws the header and costs. Clicks on list items move heroes into
 * _dicConsumeInfo under key 1 (main cards), key 3 (assistant cards) or key 2 (special item), copy
 * the selection state into HeroModel flags, and redraw the counters and the Evolution button.
 * OnEvolutionClick then sends through HeroModel.CSHeroGrowUp, or through a token confirmation
 * window when Food is short. HeroModel.OnUpdate drives refreshUI, which drops heroes that become
 * locked and rebuilds the view, and OnClose removes every subscription and resets the shared
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hot_Project;
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;
using Spine;
using Spine.Unity;
using System.Timers;
using TMPro;
using msg;
using Utils;
using Animator = UnityEngine.Animator;
using Color = UnityEngine.Color;
using Component = UnityEngine.Component;
using Random = UnityEngine.Random;
using Animation = UnityEngine.Animation;

namespace Hot_Project
{
    /// <summary>
    /// Full-screen window whose working state is the selection dictionary _dicConsumeInfo plus the
    /// HeroModel flags it keeps in step with it. Almost every method reads param.HeroData and its
    /// ConfHeroEvolveNext, so param must be set in OnData before anything else runs.
    /// </summary>
    public class Window_HotHeroEvolutionScript : UIWindow
    {
        #region property

        /// <summary>
        /// UI references filled by path lookups in initData during OnInit; none of them is assigned
        /// anywhere else, so every method that touches them depends on OnInit having run first.
        /// </summary>
        private Slider Slider_SliderFood;
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;
        private GameButton GameButton_Close;
        private GameButton GameButton_Tip;
        private Transform Rect_Hero;
        private Text Text_Selected;
        private Image Image_CostTok;
        private TextMeshProUGUI Text_CostNums;
        private Image Image_CostDust;
        private TextMeshProUGUI Text_CostDustNums;

        private Slider Slider_SliderDust;
        private TextMeshProUGUI Text_DustNums;
        private Image Image_DustNumsIcon;

        private Slider Slider_SliderSoul;
        private TextMeshProUGUI Text_SoulNums;
        private Image Image_SoulNumsIcon;

        private GameObject GameObject_MS;

        private TextMeshProUGUI Text_Attack;
        private TextMeshProUGUI Text_Defence;
        private TextMeshProUGUI Text_Hp;
        private TextMeshProUGUI Text_AddAt;
        private TextMeshProUGUI Text_AddDef;
        private TextMeshProUGUI Text_AddHp;
        private TextMeshProUGUI Text_MS;
        private GameButton GameButton_Evolution;
        private Image ImageHeroLevelBg;
        private TextMeshProUGUI Text_HeroEvolutionLevel;
        private TextMeshProUGUI Text_HeroEvolutionLevelDesc;

        private GameButton GameButton_Use;
        private GameButton GameButton_Revoke;
        private Image Image_OwnSoulIcon;
        private TextMeshProUGUI Text_OwnSoulNums;
        private TextMeshProUGUI Text_OwnSoulTitle;
        private TextMeshProUGUI Text_OwnSoulDesc;

        private GameObject Rect_Main;
        private RaidsHeroItemInfoScript _mainHeroCard;
        private TextMeshProUGUI Text_MainCardNum;
        private GameObject Rect_Assistant;
        private RaidsHeroItemInfoScript _assistantHeroCard;
        private TextMeshProUGUI Text_AssistantCardNum;
        private GameObject Rect_Soul;
        private TextMeshProUGUI Text_SoulConsumeNum;
        private Image Image_OwnCostSoul;

        private GameButton gameButton_SortSelect;
        private ScrollViewLoop scrollViewLoop_HeroLoopList;
        private GameObject gameObject_Sort;
        private GameButton gameButton_SortByPower;
        private GameButton gameButton_SortByElement;
        private GameButton gameButton_SortByName;
        private GameButton gameButton_SortByClass;
        private GameButton gameButton_SortBg;
        private GameButton gameButton_SortByPowerOr;
        private GameButton gameButton_SortByElementOr;
        private GameButton gameButton_SortByNameOr;
        private GameButton gameButton_SortByClassOr;

        private GameButton gameButton_Token;
        private GameButton gameButton_Dust;
        private GameButton gameButton_Soul;
        /// <summary>
        /// Candidate heroes shown in the scroll list: every hero except the target and trainer
        /// cards. setData rebuilds it and the sort methods reorder it so heroes passing the
        /// usability filter come first. The scroll view reads it by index in UpdateHeroItemInfo,
        /// and initHeroList sets MaxCount from its count.
        /// </summary>
        private List<HeroData> heroDatasNoMy;

        /// <summary>
        /// Window data cast in OnData; param.HeroData is the hero being evolved. Its
        /// ConfHeroEvolveNext supplies every cost and requirement used here: mainHeroNum,
        /// otherHeroNum, resourceCost, costItem, specialItem and their counts.
        /// </summary>
        private Window_HeroEvolutionScript.Param param;
        /// <summary>
        /// Copy of the player's Food taken in setData. The slider and sendHeroUpgrade use this
        /// copy, which changes only when setData runs again, while OnEvolutionClick reads
        /// PlayerModel.Instance.Food directly.
        /// </summary>
        private long haveTok;
        private int maxAddLevel;
        /// <summary>
        /// Current selection. Key 1 holds main cards and key 3 holds assistant cards, both as type
        /// 1 entries whose itemId is a hero ID; key 2 holds one type 2 entry whose itemId is the
        /// special item. A key appears only on its first add. Keys 1 and 2 are never both present
        /// after any step here, since OnUseClick removes key 1 and ClickHeroItem removes key 2
        /// before it adds a main card.
        /// </summary>
        private Dictionary<int, List<msg.DHeroGrowUpItem>> _dicConsumeInfo = new Dictionary<int, List<DHeroGrowUpItem>>();
        /// <summary>
        /// Maps a hero ID to the list item UpdateHeroItemInfo last bound to that hero;
        /// RefreshSelectState and OnUseClick use it to toggle highlights. Entries are overwritten
        /// on each bind and never removed, and heroes not yet scrolled into view have no entry.
        /// </summary>
        private Dictionary<int, HeroItem_New> _dicHeroItem = new Dictionary<int, HeroItem_New>();
        /// <summary>
        /// Level and exp applied to the target in heroUpgrade when
        /// GuideOfflineManager.IsUseLocalData() is true; OnOpen resets levelUpNum to 0.
        /// </summary>
        private int levelUpNum;
        private int lerpExp;
        private int canEatNums = 10;
        ConfHeroUpLevel confHeroUpLevel;
        /// <summary>
        /// Confirmation switches for sendHeroUpgrade. Each one is cleared the moment it is checked,
        /// so when the user confirms and the Yes callback calls sendHeroUpgrade again, that prompt
        /// is skipped and the next check runs.
        /// </summary>
        private bool ishavethree = false;
        private bool checkHaveThree = false;
        private bool checkInAllianceWarDefTeam = false;
        private bool checkInMineWarTeam = false;

        /// <summary>
        /// Counter colours: green when the owned or selected amount meets the requirement, red when
        /// it falls short, white for stats with no gain.
        /// </summary>
        private Color32 green = new Color32(173, 255, 49, 255);
        private Color32 red = new Color32(246, 83, 86, 255);
        private Color32 white = new Color32(255, 255, 255, 255);

        List<int> listHeroConf = new List<int>();
        /// <summary>
        /// Active sort order. setData loads it from CommonUtil, each sort method except sortGuide
        /// overwrites it, initHeroList saves it back, and setBottonState uses it to choose which
        /// sort buttons appear.
        /// </summary>
        private HeroListSortType heroListSortType;

        private bool isFirst = true;
        /// <summary>
        /// True only while initUI is running setHeroInfo and setProperty.
        /// </summary>
        private bool isFirstOpen;

        /// <summary>
        /// Owned count of ConfHeroEvolveNext.costItem, read in setProperty. OnEvolutionClick
        /// compares this stored value with costItemNum; it does not take a fresh count.
        /// </summary>
        private int _costDustNum = 0;
        /// <summary>
        /// Percentage gains of the next grade, shown beside attack, defence and HP and in the MS
        /// row. At grade 0 they are the next config's buff values. Above grade 0 they are the
        /// difference from the current config: a next buff1 of 15 and a current buff1 of 10 give
        /// +5%.
        /// </summary>
        private int buff1;
        private int buff2;
        private int buff3;
        private int buff4;
        #endregion
        #region OnInit
        /// <summary>
        /// Finds all UI references, then sets the Food icon on the header and on the cost line;
        /// initData must come first because these assignments use the images it finds.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            initData();
            Image_Tok.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon,"icon_resource_food");
            Image_CostTok.sprite =
                AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Icon, "icon_resource_food");
            m_needUnload.AddUnloadSprite(IconType.Icon);
            m_needUnload.AddUnloadSprite(IconType.Icon);
        }
        #endregion
        #region Property
        /// <summary>
        /// Tells the UIWindow base that this window covers the whole screen.
        /// </summary>
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region OnData
        /// <summary>
        /// Runs before OnOpen. Stores the window data, records the target hero in
        /// HeroModel.m_RemainOldHeroData, empties the shared ReturnHeroDatas list, and builds the
        /// candidate list and binds the scroll view through setData. It then adds every button
        /// listener and the HeroModel.OnUpdate handler, and OnClose removes each one, so the two
        /// methods must stay paired.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            param = (Window_HeroEvolutionScript.Param)this.Data;
            HeroModel.Instance.m_RemainOldHeroData = param.HeroData;
            // ReturnHeroDatas is a static list on Window_HeroEvolutionScript read by
            // sendHeroUpgrade, heroUpgrade, cSExchangeFunc and refreshUI; clearing it here starts
            // this window with no upgrade materials.
            Window_HeroEvolutionScript.ReturnHeroDatas.Clear();
            heroDatasNoMy = new List<HeroData>();
            setData();

            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Tip.onEnableClick.AddListener(ShowTip);
            gameButton_Token.onEnableClick.AddListener(OnTokenTipClick);
            gameButton_Dust.onEnableClick.AddListener(OnDustTipClick);
            gameButton_Soul.onEnableClick.AddListener(OnSoulTipClick);
            gameButton_SortSelect.onEnableClick.AddListener(sortList);
            gameButton_SortBg.onEnableClick.AddListener(closeSort);
            // Each plain sort button and its Or twin call the same sort method. setBottonState
            // shows only one button of each pair, so whichever is visible re-sorts by that key.
            gameButton_SortByPower.onEnableClick.AddListener(sortByPower);
            gameButton_SortByElement.onEnableClick.AddListener(sortByElement);
            gameButton_SortByName.onEnableClick.AddListener(sortByName);
            gameButton_SortByClass.onEnableClick.AddListener(sortByClass);
            gameButton_SortByPowerOr.onEnableClick.AddListener(sortByPower);
            gameButton_SortByElementOr.onEnableClick.AddListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.AddListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.AddListener(sortByClass);

            GameButton_Evolution.onEnableClick.AddListener(OnEvolutionClick);
            GameButton_Use.onEnableClick.AddListener(OnUseClick);
            GameButton_Revoke.onEnableClick.AddListener(OnRevokeClick);
            // refreshUI runs on every HeroModel update while the window is open; heroUpgrade
            // removes it early and OnClose removes it again.
            HeroModel.Instance.OnUpdate += refreshUI;
        }
        #endregion

        #region OnOpen
        /// <summary>
        /// Resets levelUpNum, draws the header and costs, and hides window 1202, which closeUI
        /// shows again. Until OnClose removes the handler, initUI re-runs whenever the
        /// ApplicationCMD_REFRESH_TOKEN notification fires.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            levelUpNum = 0;
            this.initUI();
            WindowManager.HideWindow(1202);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", initUI);
        }
        #endregion

        #region [名称]OnClose 重写
        /// <summary>
        /// Returns the window to its starting state. It clears the selection and HeroModel's
        /// selected IDs and resets the four HeroModel flags this window sets. It restores card
        /// mode, with the Main panel and Use button shown and the Soul panel and Revoke hidden, and
        /// removes every handler added in OnData and OnOpen. Finally it removes GuideManager
        /// entries 320003 to 320006 and frees loaded resources through OnCloseClearRes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", initUI);
            HeroModel.Instance.ClearHeroIDs();
            _dicConsumeInfo.Clear();
            HeroModel.Instance.IsAllDataFull = false;
            HeroModel.Instance.IsMainCardEnough = false;
            HeroModel.Instance.IsAssistantCardEnough = false;
            HeroModel.Instance.IsItemUseEnough = false;
            Rect_Soul.gameObject.SetActive(false);
            Rect_Main.gameObject.SetActive(true);
            GameButton_Use.gameObject.SetActive(true);
            GameButton_Revoke.gameObject.SetActive(false);
            GameButton_Close.onEnableClick.RemoveListener(closeUI);
            GameButton_Tip.onEnableClick.RemoveListener(ShowTip);
            gameButton_Token.onEnableClick.RemoveListener(OnTokenTipClick);
            gameButton_Dust.onEnableClick.RemoveListener(OnDustTipClick);
            gameButton_Soul.onEnableClick.RemoveListener(OnSoulTipClick);
            gameButton_SortSelect.onEnableClick.RemoveListener(sortList);
            gameButton_SortBg.onEnableClick.RemoveListener(closeSort);
            gameButton_SortByPower.onEnableClick.RemoveListener(sortByPower);
            gameButton_SortByElement.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByName.onEnableClick.RemoveListener(sortByName);
            gameButton_SortByClass.onEnableClick.RemoveListener(sortByClass);
            gameButton_SortByPowerOr.onEnableClick.RemoveListener(sortByPower);
            gameButton_SortByElementOr.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.RemoveListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.RemoveListener(sortByClass);

            GameButton_Evolution.onEnableClick.RemoveListener(OnEvolutionClick);
            GameButton_Use.onEnableClick.RemoveListener(OnUseClick);
            GameButton_Revoke.onEnableClick.RemoveListener(OnRevokeClick);
            HeroModel.Instance.OnUpdate -= refreshUI;
            Singleton<GuideManager>.Instance.Remove(320003);
            Singleton<GuideManager>.Instance.Remove(320004);
            Singleton<GuideManager>.Instance.Remove(320005);
            Singleton<GuideManager>.Instance.Remove(320006);
            base.OnCloseClearRes();
        }
        #endregion
        /// <summary>
        /// Back navigation closes through closeUI, so window 1202 comes back just as with the close
        /// button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            this.closeUI();
        }

        /// <summary>
        /// Builds the evolution rules tip from two evolve configs fetched for grade + 1, which
        /// differ only in the first argument (4 and 5). Each config's specialItemNum is inserted
        /// into the localized rules text. The tip is placed at y 446 when the language setting is
        /// "Chinese" and at y -50 otherwise.
        /// </summary>
        private void ShowTip()
        {
            
            var confHeroEvolve = HeroModel.Instance.GetHeroEvolveInfo(4, param.HeroData.ConfHero.relation, param.HeroData.Dhero.grade+1);
            var confHeroEvolveNext = HeroModel.Instance.GetHeroEvolveInfo(5, param.HeroData.ConfHero.relation, param.HeroData.Dhero.grade + 1);
            string content = string.Format(
                LanguageManager.Instance.GetLanguageText("hero_evolve_rules_txt"),
                confHeroEvolve.specialItemNum,confHeroEvolveNext.specialItemNum);
            if (PlayerModel.Instance.LanguageSetting.Equals("Chinese"))
                TipManager.Instance.ShowBigCommonTip(string.Empty, content, new Vector2(-213, 446));
            else
                TipManager.Instance.ShowBigCommonTip(string.Empty, content, new Vector2(-213, -50));
        }

        /// <summary>
        /// Hides this window and brings back window 1202, which OnOpen hid.
        /// </summary>
        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.WINDOW_ID_Window_HeroEvolutionScript);
            WindowManager.ShowWindow(1202, null);
        }

        /// <summary>
        /// Shows a Food tip containing the player's Max_Food as a formatted number, placed 0.4 to
        /// the right of and 0.8 below the Food button's world position.
        /// </summary>
        private void OnTokenTipClick()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Food", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Food)), new Vector2(gameButton_Token.transform.position.x + 0.4f, gameButton_Token.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// Shows the item tip for the next grade's cost item at the dust button's position.
        /// </summary>
        private void OnDustTipClick()
        {
            var dustItemData = ItemModel.Instance.GetDataByKey(param.HeroData.ConfHeroEvolveNext.costItem);
            TipManager.Instance.ShowItemTip(dustItemData,
               new Vector2(gameButton_Dust.transform.position.x , gameButton_Dust.transform.position.y),
               param.HeroData.ConfHeroEvolveNext.costItem);
        }

        /// <summary>
        /// Shows the item tip for the next grade's special item, 0.3 below the soul button.
        /// </summary>
        private void OnSoulTipClick()
        {
            var soulItemData = ItemModel.Instance.GetDataByKey(param.HeroData.ConfHeroEvolveNext.specialItem);
            TipManager.Instance.ShowItemTip(soulItemData,
                new Vector2(gameButton_Soul.transform.position.x , gameButton_Soul.transform.position.y-0.3f),
                param.HeroData.ConfHeroEvolveNext.specialItem);
        }
        /// <summary>
        /// Resolves every UI reference by its path in the window's hierarchy. The paths must match
        /// the prefab, so any rename there has to be repeated here.
        /// </summary>
        private void initData()
        {
            Slider_SliderFood = FindChildComponent<Slider>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Slider_SliderFood");
            Image_Tok = FindChildComponent<Image>("Image_Bgbb/Rect_Top/Rect_Tok/Image_Tok");
            Text_TokNum = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Text_TokNum");

            Slider_SliderDust = FindChildComponent<Slider>("Image_Bgbb/Rect_Top/Rect_Dust/Image_DustBg/Slider_SliderDust");
            Text_DustNums = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_Top/Rect_Dust/Image_DustBg/Text_DustNum");
            Image_DustNumsIcon = FindChildComponent<Image>("Image_Bgbb/Rect_Top/Rect_Dust/Image_DustBg/Image_Dust");

            Slider_SliderSoul = FindChildComponent<Slider>("Image_Bgbb/Rect_Top/Rect_Soul/Image_SoulBg/Slider_SliderSoul");
            Text_SoulNums = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_Top/Rect_Soul/Image_SoulBg/Text_SoulNum");
            Image_SoulNumsIcon = FindChildComponent<Image>("Image_Bgbb/Rect_Top/Rect_Soul/Image_SoulBg/Image_Soul");

            gameButton_Token = FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/Rect_Tok");
            gameButton_Dust = FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/Rect_Dust");
            gameButton_Soul = FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/Rect_Soul");

            GameButton_Close = FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/GameButton_Close");
            GameButton_Tip = FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/GameButton_Tip");
            Rect_Hero = FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Hero").transform;
            Text_Selected = FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Text_Selected");
            Image_CostTok = FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Image_CostTok");
            Text_CostNums = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Text_CostTokNum");
            Image_CostDust = FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Image_Dust");
            Text_CostDustNums = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Text_Dust");

            GameButton_Evolution = FindChildComponent<GameButton>("Image_Bgbb/Rect_HeroInfo/GameButton_Evolution");
            
            Text_Attack = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Attack");
            Text_Hp = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Hp");
            Text_Defence = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Defence");

            Text_AddAt = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Attack/Text_AddAtk");
            Text_AddHp = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Hp/Text_AddHp");
            Text_AddDef = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_Defence/Text_AddDef");
            Text_MS = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Text_MS");

            GameObject_MS = FindChild("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Attribute/Image_MS");
            GameButton_Use = FindChildComponent<GameButton>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/GameButton_Use");
            GameButton_Revoke = FindChildComponent<GameButton>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/GameButton_Revoke");
            Image_OwnSoulIcon = FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/Image_OwnSoulBg/Image_OwnSoulIcon");
            Text_OwnSoulNums = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/Image_OwnSoulBg/Text_Num");
            Text_OwnSoulTitle = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/Image_OwnSoulBg/Text_Title");
            Text_OwnSoulDesc = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_WoodDown/Image_OwnSoulBg/Text_Desc");

            Rect_Main = FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Main");
            // The main and assistant slots wrap their HeroItem skins in RaidsHeroItemInfoScript,
            // and setProperty fills both with the target hero's card.
            _mainHeroCard = new RaidsHeroItemInfoScript(FindChildComponent<MonoSkin>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Main/HeroItem"));
            Text_MainCardNum = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Main/Text_Main_Num");
            Rect_Assistant = FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Assistant");
            _assistantHeroCard = new RaidsHeroItemInfoScript(FindChildComponent<MonoSkin>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Assistant/HeroItem")); ;
            Text_AssistantCardNum = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Assistant/Text_Assistant");
            Rect_Soul = FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Soul");
            Text_SoulConsumeNum = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Soul/Text_Soul");
            Image_OwnCostSoul = FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Rect_Consume/Rect_Soul/Image_Soul");

            ImageHeroLevelBg = FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_HeroLevel");
            Text_HeroEvolutionLevel = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_HeroLevel/Text_HeroLevel");
            Text_HeroEvolutionLevelDesc = FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_HeroEvolutionLevelDesc");

            gameButton_SortSelect = FindChildComponent<GameButton>("Image_Bgbb/Rect_SortList/gameButton_SortSelect");
            // The scroll list, the sort panel, its buttons and the sort backdrop are looked up
            // from the top level, so their paths have no Image_Bgbb prefix.
            scrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("scrollViewLoop_HeroLoopList");
            gameObject_Sort = FindChild("gameObject_Sort");
            gameButton_SortByPower = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
            gameButton_SortByElement = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
            gameButton_SortByName = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
            gameButton_SortByClass = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");
            gameButton_SortByPowerOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
            gameButton_SortByElementOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
            gameButton_SortByNameOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");
            gameButton_SortByClassOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");
            // Sets IsPlayAnim to false on all eight sort buttons; no other button here gets this
            // setting.
            gameButton_SortByPower.IsPlayAnim = false;
            gameButton_SortByElement.IsPlayAnim = false;
            gameButton_SortByName.IsPlayAnim = false;
            gameButton_SortByClass.IsPlayAnim = false;
            gameButton_SortByPowerOr.IsPlayAnim = false;
            gameButton_SortByElementOr.IsPlayAnim = false;
            gameButton_SortByNameOr.IsPlayAnim = false;
            gameButton_SortByClassOr.IsPlayAnim = false;
            gameButton_SortBg = FindChildComponent<GameButton>("gameButton_SortBg");
        }

        #region setData
        /// <summary>
        /// Rebuilds the candidate list and re-sorts it. Every branch ends in a sort method that
        /// calls initHeroList, so the scroll view is rebound each time. It also resets ishavethree
        /// and the static Window_HeroEvolutionScript.IsMax, and refreshes haveTok from the player's
        /// Food.
        /// </summary>
        private void setData()
        {
            this.ishavethree = false;
            Window_HeroEvolutionScript.IsMax = false;
            this.haveTok = PlayerModel.Instance.Food;
            this.heroDatasNoMy.Clear();
            HeroData[] dataArr = HeroModel.Instance.GetAllValues();
            // Skips the target itself (matched by ID) and trainer cards. Every other hero stays in
            // the list, including locked heroes and heroes in teams; the sort filter only moves
            // them back.
            for (int i = 0; i < dataArr.Length; i++)
            {
                if (dataArr[i].ID == param.HeroData.ID)
                    continue;
                if (HeroModel.Instance.IsTrainerCard(dataArr[i]))
                    continue;
                heroDatasNoMy.Add(dataArr[i]);
            }
            heroDatasNoMy.Remove(param.HeroData);//去除自身
            //排序判断
            heroListSortType = CommonUtil.GetHeroListSortType();
            // During a guide, the guide order overrides the saved preference. heroListSortType
            // keeps the loaded value, so initHeroList saves the same value back.
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                sortGuide();
                return;
            }
            // Any saved type other than Element, Name or Class, Power included, falls through to
            // sortByPower.
            if (heroListSortType == HeroListSortType.Element)
            {
                sortByElement();
                return;
            }
            if (heroListSortType == HeroListSortType.Name)
            {
                sortByName();
                return;
            }
            if (heroListSortType == HeroListSortType.Class)
            {
                sortByClass();
                return;
            }
            sortByPower();
        }
        #endregion

        #region initUI
        /// <summary>
        /// Draws the header card and all cost and stat texts. It also handles
        /// ApplicationCMD_REFRESH_TOKEN and so runs again each time that notification fires.
        /// </summary>
        private  void initUI()
        {
            isFirstOpen = true;
            setHeroInfo();
            setProperty();
            isFirstOpen = false;
        }

        /// <summary>
        /// Saves the sort type, hides the sort panel and backdrop, configures the looping scroll
        /// view for heroDatasNoMy, and binds UpdateHeroItemInfo as its item callback.
        /// </summary>
        private void initHeroList()
        {
            CommonUtil.SetHeroListSortType(heroListSortType);
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
            scrollViewLoop_HeroLoopList.LoopState = true;
            scrollViewLoop_HeroLoopList.GroupSize = 5;
            scrollViewLoop_HeroLoopList.MaxCount = heroDatasNoMy.Count;
            scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            scrollViewLoop_HeroLoopList.ChildSize = new UnityEngine.Vector2(215f, 500f);
            // Pre-creates item objects up to min(20, candidate count), only for indexes beyond the
            // current child count. With 12 candidates and 5 existing children it adds 7; with 30
            // candidates and 5 children it adds 15, stopping at 20. Existing children are never
            // removed, so a later, shorter list keeps the extra objects.
            int count = Mathf.Min(2 * 10, heroDatasNoMy.Count);//缓存最大数量
            for (int i = 0; i < count; i++)
            {
                if (i >= scrollViewLoop_HeroLoopList.content.childCount)
                {
                    HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject).gameObject.SetActive(true);
                }
            }
            scrollViewLoop_HeroLoopList.OnUpdateItem = UpdateHeroItemInfo;
            scrollViewLoop_HeroLoopList.InitScrollView(0);
        }

        /// <summary>
        /// Scroll view callback that binds a recycled item to heroDatasNoMy[index]. An index past
        /// the end hides the item and still calls IniUI with null. A hero that fails IsCanUseData
        /// is drawn with HeroUseType.HERO_EVOLUTION_UNUSE and a usable one without it. Both cases
        /// record the item in _dicHeroItem so that highlight changes can find it later.
        /// </summary>
        private void UpdateHeroItemInfo(int index, GameObject item)
        {
           
                HeroData heroData;
                if (index < heroDatasNoMy.Count)
                {
                    heroData = heroDatasNoMy[index];
                    item.SetActive(true);
                }
                else
                {
                    heroData = null;
                    item.SetActive(false);
                }
                if (heroData != null)
                {
                    if (!IsCanUseData(heroData))
                    {
                        HeroItem_New.GetByComponent(item).IniUI(heroData, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, true, int.MaxValue, ClickHeroItem, 0, HeroUseType.HERO_EVOLUTION_UNUSE);
                        if (!_dicHeroItem.ContainsKey(heroData.ID))
                        {
                            _dicHeroItem[heroData.ID] = HeroItem_New.GetByComponent(item);
                        }
                        else
                        {
                            _dicHeroItem[heroData.ID] = HeroItem_New.GetByComponent(item);
                        }
                    }
                    else
                    {
                        if (!_dicHeroItem.ContainsKey(heroData.ID))
                        {
                            _dicHeroItem[heroData.ID] = HeroItem_New.GetByComponent(item);
                        }
                        else
                        {
                            _dicHeroItem[heroData.ID] = HeroItem_New.GetByComponent(item);
                        }
                        HeroItem_New.GetByComponent(item).IniUI(heroData, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, true, int.MaxValue, ClickHeroItem, 0);
                    }
                }
                else
                {
                    HeroItem_New.GetByComponent(item).IniUI(heroData, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, true, int.MaxValue, ClickHeroItem, 0);
                }
            
               
        }
        
        /// <summary>
        /// Decides where a clicked hero goes. A same-name card (same ConfHero.sn as the target)
        /// fills main slots first and assistant slots after; an assistant-eligible card only ever
        /// goes to assistant slots. Clicking a hero already selected in either list removes it.
        /// With mainHeroNum 1 and otherHeroNum 2, clicking same-name A gives main [A], then
        /// clicking same-name B gives assistants [B], and clicking B again empties the assistants.
        /// RefreshView runs after every click, even when nothing changed.
        /// </summary>
        private void ClickHeroItem(HeroData heroData)
        {
            if (IsSameNameCard(heroData))
            {//主卡张数判断
                // While the special item is in use, main slots are closed. A same-name card is
                // toggled as an assistant while an assistant slot is free or while it is already
                // an assistant.
                if (_dicConsumeInfo.ContainsKey(2))
                {
                    if (!AssistantCardDataEnough(heroData) || AssistantCardDataContain(heroData))
                    {
                        if (AssistantCardDataContain(heroData))
                        {
                            RefreshAssistantCardData(heroData);
                        }
                        else if (!AssistantCardDataContain(heroData) && !AssistantCardDataEnough(heroData))
                        {
                            RefreshAssistantCardData(heroData);
                        }
                        else if (AssistantCardDataEnough(heroData) && !AssistantCardDataContain(heroData))
                        {
                            RefreshSelectState(heroData, false);
                        }
                    }
                    else
                    {
                        // The assistants are full and this card is not among them, so the special
                        // item is dropped to let the card act as a main card. Key 2 is removed
                        // before OnRevokeClick runs, so that method skips its own removal branch
                        // and IsItemUseEnough is cleared here instead; OnRevokeClick still
                        // restores card mode.
                        _dicConsumeInfo.Remove(2);
                        OnRevokeClick();
                        HeroModel.Instance.IsItemUseEnough = false;
                        if (MainCardDataContain(heroData) || AssistantCardDataContain(heroData))
                        {
                            if (MainCardDataContain(heroData))
                            {
                                RefreshMainCardData(heroData);
                            }
                            else
                            {
                                RefreshAssistantCardData(heroData);
                            }

                        }
                        else if (!MainCardDataEnough(heroData))
                        {
                            RefreshMainCardData(heroData);
                        }
                        else if (!AssistantCardDataEnough(heroData))
                        {
                            RefreshAssistantCardData(heroData);
                        }
                    }
                }
                else
                {
                    if (MainCardDataContain(heroData) || AssistantCardDataContain(heroData))
                    {
                        if (MainCardDataContain(heroData))
                        {
                            RefreshMainCardData(heroData);
                        }
                        else
                        {
                            RefreshAssistantCardData(heroData);
                        }
                    }
                    else if (!MainCardDataEnough(heroData))
                    {
                        RefreshMainCardData(heroData);
                    }
                    else if (!AssistantCardDataEnough(heroData))
                    {
                        RefreshAssistantCardData(heroData);
                    }
                }
            }
            else if (IsAssistantCard(heroData))
            {
                // Not a same-name card: it is toggled off if already an assistant and added if a
                // slot is free; otherwise only its highlight is cleared.
                if (AssistantCardDataContain(heroData))
                {
                    RefreshAssistantCardData(heroData);
                }
                else if (!AssistantCardDataContain(heroData) && !AssistantCardDataEnough(heroData))
                {
                    RefreshAssistantCardData(heroData);
                }
                else if (AssistantCardDataEnough(heroData) && !AssistantCardDataContain(heroData))
                {
                    RefreshSelectState(heroData, false);
                }
            }
            RefreshView();
        }

        /// <summary>
        /// True once key 1 holds at least mainHeroNum entries; false while key 1 is absent, even
        /// when mainHeroNum is 0.
        /// </summary>
        private bool MainCardDataEnough(HeroData heroData)
        {
            if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >=
                param.HeroData.ConfHeroEvolveNext.mainHeroNum)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// True when the hero's ID is among the main-card entries.
        /// </summary>
        private bool MainCardDataContain(HeroData heroData)
        {
            if(_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count > 0 && 
               FindDHeroGroupUpItemsIndex(_dicConsumeInfo[1], heroData.ID)!=-1)
            {
                   return true;
            }

            return false;
        }

        /// <summary>
        /// Toggles the hero in the main-card list: it removes the hero if present, otherwise adds a
        /// type 1 entry, creating the key 1 list on the first add. Every path also passes the ID to
        /// HeroModel.RefreshHeroIDInfo, recomputes the flags through SetDataState and sets the
        /// item's highlight. Capacity is not checked here; ClickHeroItem checks MainCardDataEnough
        /// before calling.
        /// </summary>
        private void RefreshMainCardData(HeroData heroData)
        {
            if (_dicConsumeInfo.ContainsKey(1))
            {
                if (_dicConsumeInfo[1].Count > 0)
                {
                    int targetIndex;
                    if ((targetIndex = FindDHeroGroupUpItemsIndex(_dicConsumeInfo[1], heroData.ID))!=-1
                        ) 
                    {
                        _dicConsumeInfo[1].RemoveAt(targetIndex);
                        RefreshSelectState(heroData, false);
                        HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);

                        SetDataState();
                    }
                    else
                    {
                        DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                        // Main and assistant entries both use type 1. The dictionary key tells
                        // them apart here, and the type is what goes into the request lists.
                        dHeroGrowUpItem.type = 1;
                        dHeroGrowUpItem.itemId = heroData.ID;
                        _dicConsumeInfo[1].Add(dHeroGrowUpItem);
                        SetDataState();
                        HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                        RefreshSelectState(heroData, true);
                    }
                }
                else
                {
                    DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                    dHeroGrowUpItem.type = 1;
                    dHeroGrowUpItem.itemId = heroData.ID;
                    _dicConsumeInfo[1].Add(dHeroGrowUpItem);
                    SetDataState();
                    HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                    RefreshSelectState(heroData, true);
                }
            }
            else
            {
                DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                dHeroGrowUpItem.type = 1;
                dHeroGrowUpItem.itemId = heroData.ID;
                _dicConsumeInfo.Add(1, new List<DHeroGrowUpItem>() { dHeroGrowUpItem });
                HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                SetDataState();
                RefreshSelectState(heroData, true);
            }
        }
        /// <summary>
        /// True once key 3 holds at least otherHeroNum entries. It is always true when the next
        /// grade needs no assistants (otherHeroNum 0 or less), so ClickHeroItem never adds
        /// assistant cards for such grades.
        /// </summary>
        private bool AssistantCardDataEnough(HeroData heroData)
        {
            if (param.HeroData.ConfHeroEvolveNext.otherHeroNum > 0)
            {
                if (_dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >=
                param.HeroData.ConfHeroEvolveNext.otherHeroNum)
                {

                    return true;

                }
            }
            else if (param.HeroData.ConfHeroEvolveNext.otherHeroNum <= 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// True when the hero's ID is among the assistant-card entries.
        /// </summary>
        private bool AssistantCardDataContain(HeroData heroData)
        {
            if (_dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count > 0 && FindDHeroGroupUpItemsIndex(_dicConsumeInfo[3], heroData.ID) != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same toggle as RefreshMainCardData, applied to key 3; callers check capacity through
        /// AssistantCardDataEnough.
        /// </summary>
        private void RefreshAssistantCardData(HeroData heroData)
        {
            if (_dicConsumeInfo.ContainsKey(3))
            {
                if (_dicConsumeInfo[3].Count > 0)
                {
                    int targetIndex;
                    if ((targetIndex = FindDHeroGroupUpItemsIndex(_dicConsumeInfo[3], heroData.ID)) !=-1)
                    {
                        _dicConsumeInfo[3].RemoveAt(targetIndex);
                        HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                        SetDataState();
                        RefreshSelectState(heroData, false);
                    }
                    else
                    {
                        DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                        dHeroGrowUpItem.type = 1;
                        dHeroGrowUpItem.itemId = heroData.ID;
                        _dicConsumeInfo[3].Add(dHeroGrowUpItem);
                        HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                        RefreshSelectState(heroData, true);

                        SetDataState();
                    }
                }
                else
                {
                    DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                    dHeroGrowUpItem.type = 1;
                    dHeroGrowUpItem.itemId = heroData.ID;
                    _dicConsumeInfo[3].Add(dHeroGrowUpItem);
                    HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                    RefreshSelectState(heroData, true);
                    SetDataState();
                }
            }
            else
            {
                DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                dHeroGrowUpItem.type = 1;
                dHeroGrowUpItem.itemId = heroData.ID;
                _dicConsumeInfo.Add(3, new List<DHeroGrowUpItem>() { dHeroGrowUpItem });
                HeroModel.Instance.RefreshHeroIDInfo(heroData.ID);
                RefreshSelectState(heroData, true);
                SetDataState();
            }
        }

        /// <summary>
        /// Copies the selection state into HeroModel flags. When no assistants are needed,
        /// IsAllDataFull is set when the main slots are full or the special item is in use; since
        /// &amp;&amp; binds tighter than ||, key 2 alone is enough. Otherwise IsAssistantCardEnough
        /// and IsMainCardEnough are set from their counts and SetAllNeedState decides
        /// IsAllDataFull. In the no-assistant case those two flags keep their previous values.
        /// </summary>
        private void SetDataState()
        {
            if (param.HeroData.ConfHeroEvolveNext.otherHeroNum <= 0)
            {
                if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >=
                    param.HeroData.ConfHeroEvolveNext.mainHeroNum || _dicConsumeInfo.ContainsKey(2))
                {
                    HeroModel.Instance.IsAllDataFull = true;
                }
                else
                {
                    HeroModel.Instance.IsAllDataFull = false;
                }
            }
            else if(param.HeroData.ConfHeroEvolveNext.otherHeroNum > 0)
            {
                if (_dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >=
                param.HeroData.ConfHeroEvolveNext.otherHeroNum)
                {
                    
                    HeroModel.Instance.IsAssistantCardEnough = true;
                }
                else
                {
                    HeroModel.Instance.IsAssistantCardEnough = false;
                }

                if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >=
                    param.HeroData.ConfHeroEvolveNext.mainHeroNum)
                {
                    HeroModel.Instance.IsMainCardEnough = true;
                }
                else
                {
                    HeroModel.Instance.IsMainCardEnough = false;
                }

                SetAllNeedState();
            }
        }

        /// <summary>
        /// IsAllDataFull is true when both card lists meet their counts, or when the special item
        /// is in use and the assistants are full. With mainHeroNum 1 and otherHeroNum 2, the
        /// special item plus two assistants is a complete selection with no main card.
        /// </summary>
        private void SetAllNeedState()
        {
            if (_dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >=
                    param.HeroData.ConfHeroEvolveNext.otherHeroNum && _dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >=
param.HeroData.ConfHeroEvolveNext.mainHeroNum

                    || _dicConsumeInfo.ContainsKey(2) &&
                    _dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >=
                    param.HeroData.ConfHeroEvolveNext.otherHeroNum

                    )
            {
                HeroModel.Instance.IsAllDataFull = true;
            }
            else
            {
                HeroModel.Instance.IsAllDataFull = false;
            }
        }

        /// <summary>
        /// Highlights or clears the hero's list item. A hero never bound to an item has no entry,
        /// and the call does nothing.
        /// </summary>
        private void RefreshSelectState(HeroData heroData, bool state)
        {
            if (_dicHeroItem.ContainsKey(heroData.ID))
            {
                _dicHeroItem[heroData.ID].ShowEffect(state);
            }
        }

        //排序
        private void sortList()
        {
            // Chooses which sort buttons to show before opening the panel and its backdrop.
            setBottonState();
            gameObject_Sort.SetActive(true);
            gameButton_SortBg.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called by the backdrop button; initHeroList also hides both after each sort.
        /// </summary>
        private void closeSort()
        {
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// True when EditTeamNewModel reports the hero in any team or RaidsModel gives a tournament
        /// team ID above 0. That ID is appended to the team list, which is created if the model
        /// returned null. For example, a null list and tournament team 3 give [3], which counts as
        /// in a team.
        /// </summary>
        private bool IsInTeam(HeroData heroData)
        {
            List<int> heroInTeamList = Singleton<EditTeamNewModel>.Instance.GetHeroInTeamList(heroData.ID, true);
            int heroInTourneyTeam = HotSingleton<RaidsModel>.Instance.GetToutnamentTeamID(heroData.ID);
            if (heroInTourneyTeam > 0)
            {
                if (heroInTeamList == null)
                {
                    heroInTeamList = new List<int>();
                }
                heroInTeamList.Add(heroInTourneyTeam);
            }
            if (heroInTeamList != null && heroInTeamList.Count > 0)//在编队
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only for heroes whose ConfHero.exp equals 1. Those heroes are left out of
        /// the usable group and fail IsCanUseData.
        /// </summary>
        private bool IsNotExpCard(HeroData heroData)
        {
            if (heroData.ConfHero.exp != 1)
            {
                return true;
            }
            return false;
        }

        private bool IsLocked(HeroData heroData)
        {
            return heroData.IsLock;
        }

        /// <summary>
        /// Passes true as the second argument; the check in sendHeroUpgrade passes false.
        /// </summary>
        private bool IsInAllianceWarDefTeam(HeroData heroData)
        {
            return Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID, true);
        }


        /// <summary>
        /// Splits the candidates into a usable group and the rest, sorts both in guide order, and
        /// puts the usable group first. A hero is usable when it is not locked, not an exp card,
        /// and not in any team or tournament team. It must also fail both IsInAllianceWarDefTeam
        /// and IsInifiniteTowerAssist, and be either same-name or assistant-eligible. The saved
        /// sort type is left unchanged.
        /// </summary>
        private void sortGuide()
        {
            
            List<HeroData> heroList = ListUtil.FindAll<HeroData>(heroDatasNoMy, item =>
            {

                if (IsInAllianceWarDefTeam(item))
                    return false;
                if (IsLocked(item))
                {
                    return false;
                }
                if (!IsNotExpCard(item))
                {
                    return false;
                }
                if (IsInTeam(item))//在编队
                {
                    return false;
                }

                if (!IsAssistantCard(item) && !IsSameNameCard(item))
                {
                    return false;
                }
                if (IsInifiniteTowerAssist(item))//无限塔中的助战
                {
                    return false;
                }
                return true;
            });
            heroList = EditTeamSortHeroUtil.sortByGuide(heroList);

            // The remaining heroes are sorted by the same rule and appended after the usable
            // group.
            List<HeroData> otherList = ListUtil.Except<HeroData>(heroDatasNoMy, heroList);
            otherList = EditTeamSortHeroUtil.sortByGuide(otherList);
            heroList.AddRange(otherList);
            heroDatasNoMy = heroList;
            initHeroList();
        }

        /// <summary>
        /// Uses the same usable filter as sortGuide, with sortByPowerWithoutGuide ordering each
        /// group. A hero that fails only the lock or team checks still passes IsCanUseData, so it
        /// is drawn as usable but placed in the second group.
        /// </summary>
        private void sortByPower()
        {
            
            List<HeroData> heroList = ListUtil.FindAll<HeroData>(heroDatasNoMy, item =>
             {
                 if (IsInAllianceWarDefTeam(item))
                     return false;
                 if (IsLocked(item))
                 {
                     return false;
                 }
                 if (!IsNotExpCard(item))
                 {
                     return false;
                 }
                 if (IsInTeam(item))//在编队
                 {
                     return false;
                 }
                 if (!IsAssistantCard(item) && !IsSameNameCard(item))
                 {
                     return false;
                 }
                 if (IsInifiniteTowerAssist(item))//无限塔中的助战
                 {
                     return false;
                 }
                 return true;
             });
            heroList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(heroList);

            List<HeroData> otherList = ListUtil.Except<HeroData>(heroDatasNoMy, heroList);
            otherList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(otherList);
            heroList.AddRange(otherList);
            heroDatasNoMy = heroList;
            heroListSortType = HeroListSortType.Power;
            initHeroList();
        }

        /// <summary>
        /// Same split as sortByPower, with each group ordered by element; records Element as the
        /// sort type.
        /// </summary>
        private void sortByElement()
        {
            
            List<HeroData> heroList = ListUtil.FindAll<HeroData>(heroDatasNoMy, item =>
            {
                if (IsInAllianceWarDefTeam(item))
                    return false;
                if (IsLocked(item))
                {
                    return false;
                }
                if (!IsNotExpCard(item))
                {
                    return false;
                }
                if (IsInTeam(item))//在编队
                {
                    return false;
                }
                if (!IsAssistantCard(item) && !IsSameNameCard(item))
                {
                    return false;
                }
                if (IsInifiniteTowerAssist(item))//无限塔中的助战
                {
                    return false;
                }
                return true;
            });
            heroList = EditTeamSortHeroUtil.sortByElement(heroList);

            List<HeroData> otherList = ListUtil.Except<HeroData>(heroDatasNoMy, heroList);
            otherList = EditTeamSortHeroUtil.sortByElement(otherList);
            heroList.AddRange(otherList);
            heroDatasNoMy = heroList;
            heroListSortType = HeroListSortType.Element;
            initHeroList();
        }

        /// <summary>
        /// Same split, with each group ordered by name; records Name as the sort type.
        /// </summary>
        private void sortByName()
        {
            
            List<HeroData> heroList = ListUtil.FindAll<HeroData>(heroDatasNoMy, item =>
            {
                if (IsInAllianceWarDefTeam(item))
                    return false;
                if (IsLocked(item))
                {
                    return false;
                }
                if (!IsNotExpCard(item))
                {
                    return false;
                }
                if (IsInTeam(item))//在编队
                {
                    return false;
                }
                if (!IsAssistantCard(item) && !IsSameNameCard(item))
                {
                    return false;
                }
                if (IsInifiniteTowerAssist(item))//无限塔中的助战
                {
                    return false;
                }
                return true;
            });
            heroList = EditTeamSortHeroUtil.sortByName(heroList);

            List<HeroData> otherList = ListUtil.Except<HeroData>(heroDatasNoMy, heroList);
            otherList = EditTeamSortHeroUtil.sortByName(otherList);
            heroList.AddRange(otherList);
            heroDatasNoMy = heroList;
            heroListSortType = HeroListSortType.Name;
            initHeroList();
        }

        /// <summary>
        /// Uses three groups: usable heroes, then other heroes with a non-zero heroClass, then
        /// other heroes with heroClass 0. Each group is sorted in place by SortHeroDataListByClass
        /// before they are joined in that order.
        /// </summary>
        private void sortByClass()
        {
            //首先排序掉不可用的
            List<HeroData> heroList = ListUtil.FindAll<HeroData>(heroDatasNoMy, item =>
            {
                if (IsInAllianceWarDefTeam(item))
                    return false;
                if (IsLocked(item))
                {
                    return false;
                }
                if (!IsNotExpCard(item))
                {
                    return false;
                }
                if (IsInTeam(item))//在编队
                {
                    return false;
                }
                if (!IsAssistantCard(item) && !IsSameNameCard(item))
                {
                    return false;
                }
                if (IsInifiniteTowerAssist(item))//无限塔中的助战
                {
                    return false;
                }
                return true;
            });
            SortHeroDataListByClass(heroList);
            //排序新英雄
            List<HeroData> otherList = ListUtil.Except<HeroData>(heroDatasNoMy, heroList);
            // Heroes with heroClass 0 are split out of the remainder so they land at the very end.
            List<HeroData> newList = ListUtil.FindAll<HeroData>(otherList, item =>
            {
                return item.ConfHero.heroClass == 0;
            });
            SortHeroDataListByClass(newList);
            otherList = ListUtil.Except<HeroData>(otherList, newList);
            SortHeroDataListByClass(otherList);
            //组合顺序
            heroList.AddRange(otherList);
            heroList.AddRange(newList);

            heroDatasNoMy = heroList;
            heroListSortType = HeroListSortType.Class;
            initHeroList();
        }

        /// <summary>
        /// Sorts in place by HeroData.TeamSort ascending, then heroClass ascending, then FightNum
        /// descending. For two heroes with equal TeamSort and class and FightNum 500 and 300,
        /// b.FightNum.CompareTo(a.FightNum) is negative, so the 500 hero comes first.
        /// </summary>
        private void SortHeroDataListByClass(List<HeroData> heroDatas)
        {
            heroDatas.Sort(delegate (HeroData a, HeroData b)
            {
                int order = HeroData.TeamSort(a).CompareTo(HeroData.TeamSort(b));
                if (order != 0)
                {
                    return order;
                }
                order = a.ConfHero.heroClass.CompareTo(b.ConfHero.heroClass);
                if (order != 0)
                {
                    return order;
                }
                order =  b.FightNum.CompareTo(a.FightNum);
                if (order != 0)
                {
                    return order;
                }
                return 0;
            });
        }
        //设置头顶部信息
        #region setHeroInfo
        private void setHeroInfo()
        {
            // The previous header card is removed before a new one is made, because initUI runs
            // again on every token refresh and would otherwise add another card each time. The
            // header card gets null as its click callback.
            UnityUtil.ClearChildren(Rect_Hero.transform);

            var _heroItem = HeroItem_New.GetHeroItem(Rect_Hero.gameObject.gameObject).gameObject;
            _heroItem.SetActive(true);
           
            HeroItem_New.GetByComponent(_heroItem).IniUI(param.HeroData, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, false, int.MaxValue, null);
        }
        #endregion

        /// <summary>
        /// Fills the header level texts, Food bar, cost lines, stat preview and special item icons
        /// from the next-grade config, then redraws the selection. When ConfHeroEvolveNext is null,
        /// only the level texts and the Food bar change. The bar uses haveTok, so it does not
        /// change until setData runs again.
        /// </summary>
        private void setProperty()
        {
            listHeroConf.Clear();

            // For example, grade 2 shows 2, and the description is formatted with 3, the grade
            // being evolved to.
            Text_HeroEvolutionLevel.text = param.HeroData.Dhero.grade.ToString();
            Text_HeroEvolutionLevelDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("hero_evolve_panel_desc_001"),param.HeroData.Dhero.grade+1);
            
            Text_TokNum.text = PlayerModel.Instance.GetTokText("Food");
            // Fill is haveTok divided by Max_Food; 500 Food of 1000 gives 0.5.
            Slider_SliderFood.value = (float)this.haveTok / PlayerModel.Instance.Max_Food;
            if (param.HeroData.ConfHeroEvolveNext != null)
            {
               

                
                // The assistant slot is shown only when the next grade needs assistant cards.
                if (param.HeroData.ConfHeroEvolveNext.otherHeroNum > 0)
                {
                    Rect_Assistant.SetActive(true);
                }
                else
                {
                    Rect_Assistant.SetActive(false);
                }
                // Both slots show the target hero's own card, the main one with
                // HERO_EVOLUTION_UNUSE and the assistant one with HERO_EVOLUTION_PUSH.
                _mainHeroCard.IniUI(param.HeroData, OpenHeroInfoType.HERO_EVOLUTION_UNUSE,
                    OpenHeroInfoFrom.UI_Hot_Hero_Evolution, null);
                _assistantHeroCard.IniUI(param.HeroData, OpenHeroInfoType.HERO_EVOLUTION_PUSH,
                    OpenHeroInfoFrom.UI_Hot_Hero_Evolution, null);
                // At grade 0 the background comes from the next grade's config; from grade 1 on it
                // comes from the current one.
                if (param.HeroData.Dhero.grade == 0)
                {
                    ImageHeroLevelBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Evolve, param.HeroData.ConfHeroEvolveNext.evolveBgImage);
                }
                else
                {
                    ImageHeroLevelBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Evolve, param.HeroData.ConfHeroEvolve.evolveBgImage);
                }

                // The Food cost turns red when the amount held for the config's resType is below
                // resourceCost.
                var confGameResource = ConfGameResource.Get(param.HeroData.ConfHeroEvolveNext.resourceType);
                Text_CostNums.text = $"x{param.HeroData.ConfHeroEvolveNext.resourceCost}";
                int haveNums = PlayerModel.Instance.GetTokForString(confGameResource.resType);
                Text_CostNums.color = haveNums < param.HeroData.ConfHeroEvolveNext.resourceCost ? red : green;
                // OnEvolutionClick reuses this stored count. The dust counter, the cost line and
                // both icons all come from this item.
                _costDustNum = ItemModel.Instance.GetNumByID(param.HeroData.ConfHeroEvolveNext.costItem);
                ItemData itemData = new ItemData();
                itemData.InitDataBySn(param.HeroData.ConfHeroEvolveNext.costItem, _costDustNum);
                Image_CostDust.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SuccinctItem, itemData.ConfItem.icon);
                Text_CostDustNums.text = $"x{param.HeroData.ConfHeroEvolveNext.costItemNum}";
                Text_CostDustNums.color = _costDustNum < param.HeroData.ConfHeroEvolveNext.costItemNum ? red : green;
                Text_DustNums.text = $"{_costDustNum}";
                Image_DustNumsIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SuccinctItem, itemData.ConfItem.icon);


                int nextAtk;

                int nextDef;


                int nextHp;


                // Gets attack, defence and HP for grade + 1. Each is shown only when its buff is
                // positive; otherwise the current value stays.
                param.HeroData.PreviewEvolveProperty(param.HeroData.Dhero.grade + 1, out nextAtk, out nextDef, out nextHp);
                if (param.HeroData.Dhero.grade > 0)
                {
                    buff1 = param.HeroData.ConfHeroEvolveNext.buff1 - param.HeroData.ConfHeroEvolve.buff1;
                    buff2 = param.HeroData.ConfHeroEvolveNext.buff2 - param.HeroData.ConfHeroEvolve.buff2;
                    buff3 = param.HeroData.ConfHeroEvolveNext.buff3 - param.HeroData.ConfHeroEvolve.buff3;
                    buff4 = param.HeroData.ConfHeroEvolveNext.buff4 - param.HeroData.ConfHeroEvolve.buff4;
                }
                else
                {
                    buff1 = param.HeroData.ConfHeroEvolveNext.buff1;
                    buff2 = param.HeroData.ConfHeroEvolveNext.buff2;
                    buff3 = param.HeroData.ConfHeroEvolveNext.buff3;
                    buff4 = param.HeroData.ConfHeroEvolveNext.buff4;

                }

                Text_Attack.text = buff1 > 0 ? nextAtk.ToString() : $"{param.HeroData.Attack}";
                // Attack turns green when grade is at least 0 or buff1 is positive, defence when
                // grade is at least 1 or buff2 is positive, and HP when the next config's buff3 is
                // at least 2. All gain percentages use the rich-text colour 45E34E.
                Text_Attack.color = param.HeroData.Dhero.grade >= 0 || buff1  > 0 ? green : white;

                if (buff1 > 0)
                {
                    Text_AddAt.text = $"<color=#45E34E>(+{buff1}%)</color>";
                }
                else
                {
                    Text_AddAt.text = string.Empty;
                }


                Text_Defence.text = buff2 > 0 ? nextDef.ToString() : $"{param.HeroData.Defence}";
                Text_Defence.color = param.HeroData.Dhero.grade >= 1 || buff2 > 0 ? green : white;
                if (buff2 > 0)
                {
                    Text_AddDef.text = $"<color=#45E34E>(+{buff2}%)</color>";
                }
                else
                {
                    Text_AddDef.text = string.Empty;
                }


                Text_Hp.text = buff3 > 0 ? nextHp.ToString() : $"{param.HeroData.Hp}";
                Text_Hp.color = param.HeroData.ConfHeroEvolveNext.buff3 >= 2 ? green : white;
                if (buff3 > 0)
                {
                    Text_AddHp.text = $"<color=#45E34E>(+{buff3}%)</color>";
                }
                else
                {
                    Text_AddHp.text = string.Empty;
                }

                // Puts the cost area back in card mode; the Use and Revoke buttons are not changed
                // here.
                Rect_Soul.SetActive(false);
                Rect_Main.SetActive(true);
                // The MS row appears only when buff4 is positive.
                if (buff4 > 0)
                {
                    GameObject_MS.SetActive(true);

                    Text_MS.text = $"<color=#45E34E>+{buff4}%</color>";
                }
                else
                {
                    GameObject_MS.SetActive(false);
                    Text_MS.text = string.Empty;
                }

                // The same special item icon is set on the top bar, the owned box and the consume
                // slot.
                var nums = ItemModel.Instance.GetNumByID(param.HeroData.ConfHeroEvolveNext.specialItem);

                ItemData itemData2 = new ItemData();
                itemData2.InitDataBySn(param.HeroData.ConfHeroEvolveNext.specialItem, nums);
                Text_SoulNums.text = $"{nums}";
                Image_SoulNumsIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SuccinctItem, itemData2.ConfItem.icon);
                Image_OwnSoulIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SuccinctItem, itemData2.ConfItem.icon);
                Image_OwnCostSoul.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SuccinctItem, itemData2.ConfItem.icon);

                RefreshView();

            }
        }

        /// <summary>
        /// Redraws in this order: counters, the special item box (which also sets whether Use is
        /// enabled), then the Evolution button.
        /// </summary>
        private void RefreshView()
        {
            RefreshConsumeInfo();
            RefreshSpecialItemInfo();
            RefreshButtonState();
        }

        /// <summary>
        /// Shows each list's count against its requirement, then a combined total in Text_Selected.
        /// With both card lists, main 1 and assistants 1 against requirements of 1 and 2 show
        /// "2/3". With the special item only the assistants are counted against the full total, so
        /// two assistants show "2/3". A lone list shows its own count over that total.
        /// </summary>
        private void RefreshConsumeInfo()
        {
            if (_dicConsumeInfo.ContainsKey(1))
            {
                    Text_MainCardNum.text =
                        $"({_dicConsumeInfo[1].Count}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum })";
                    Text_MainCardNum.color = _dicConsumeInfo[1].Count >= param.HeroData.ConfHeroEvolveNext.mainHeroNum
                        ? green
                        : red;
            }
            else
            {
                    Text_MainCardNum.text = $"(0/{param.HeroData.ConfHeroEvolveNext.mainHeroNum })";
                    Text_MainCardNum.color =  red;
            }

            if (_dicConsumeInfo.ContainsKey(3))
            {
                Text_AssistantCardNum.text = $"({_dicConsumeInfo[3].Count}/{param.HeroData.ConfHeroEvolveNext.otherHeroNum})";
                Text_AssistantCardNum.color = _dicConsumeInfo[3].Count >= param.HeroData.ConfHeroEvolveNext.otherHeroNum ? green : red;
            }
            else
            {
                Text_AssistantCardNum.text = $"(0/{param.HeroData.ConfHeroEvolveNext.otherHeroNum})";
                Text_AssistantCardNum.color = red;
            }

            if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo.ContainsKey(3))
            {
                Text_Selected.text = $"{_dicConsumeInfo[1].Count + _dicConsumeInfo[3].Count}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum + param.HeroData.ConfHeroEvolveNext.otherHeroNum }";
                return;
            }
            if (_dicConsumeInfo.ContainsKey(2) && _dicConsumeInfo.ContainsKey(3))
            {
                Text_Selected.text =
                    $"{_dicConsumeInfo[3].Count}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum + param.HeroData.ConfHeroEvolveNext.otherHeroNum}";
                return;
            }
            if (_dicConsumeInfo.ContainsKey(3))
            {
                Text_Selected.text =
                    $"{_dicConsumeInfo[3].Count}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum + param.HeroData.ConfHeroEvolveNext.otherHeroNum}";
            }
            else if (_dicConsumeInfo.ContainsKey(1))
            {
                Text_Selected.text =
                    $"{_dicConsumeInfo[1].Count}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum + param.HeroData.ConfHeroEvolveNext.otherHeroNum}";
            }
            else
            {
                Text_Selected.text =
                    $"{0}/{param.HeroData.ConfHeroEvolveNext.mainHeroNum + param.HeroData.ConfHeroEvolveNext.otherHeroNum}";
            }
        }

        /// <summary>
        /// Enables Evolution when both card lists are full, or when the special item is in use and
        /// the assistants are full. For grades without assistants, full main slots or the special
        /// item alone is enough. When mainHeroNum is 0 or less, neither branch runs and the button
        /// keeps its last state.
        /// </summary>
        private void RefreshButtonState()
        {
            if (param.HeroData.ConfHeroEvolveNext.mainHeroNum > 0 && param.HeroData.ConfHeroEvolveNext.otherHeroNum > 0)
            {
                if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >= param.HeroData.ConfHeroEvolveNext.mainHeroNum &&
                    _dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >= param.HeroData.ConfHeroEvolveNext.otherHeroNum)
                {
                    GameButton_Evolution.SetButtonEnable(true);
                }
                else if (_dicConsumeInfo.ContainsKey(2) &&
                         _dicConsumeInfo.ContainsKey(3) && _dicConsumeInfo[3].Count >= param.HeroData.ConfHeroEvolveNext.otherHeroNum)
                {
                    GameButton_Evolution.SetButtonEnable(true);
                }
                else
                {
                    GameButton_Evolution.SetButtonEnable(false);
                }


            }
            else if (param.HeroData.ConfHeroEvolveNext.mainHeroNum > 0 && param.HeroData.ConfHeroEvolveNext.otherHeroNum <= 0)
            {
                if (_dicConsumeInfo.ContainsKey(1) && _dicConsumeInfo[1].Count >=
                    param.HeroData.ConfHeroEvolveNext.mainHeroNum)
                {
                    GameButton_Evolution.SetButtonEnable(true);
                }
                else if (_dicConsumeInfo.ContainsKey(2))
                {
                    GameButton_Evolution.SetButtonEnable(true);
                }
                else
                {
                    GameButton_Evolution.SetButtonEnable(false);
                }
            }
        }


        /// <summary>
        /// Shows how many special items the player owns against what one evolution needs. While the
        /// item is selected, the needed amount is subtracted from the shown count: 5 owned and 3
        /// needed shows (2/3) in red. Use is enabled only while the shown count covers the need.
        /// </summary>
        private void RefreshSpecialItemInfo()
        {
            var haveNums = ItemModel.Instance.GetNumByID(param.HeroData.ConfHeroEvolveNext.specialItem);
            ItemData itemData = new ItemData();
            itemData.InitDataBySn(param.HeroData.ConfHeroEvolveNext.specialItem, haveNums);
            if (_dicConsumeInfo.ContainsKey(2))
            {
                haveNums = haveNums - param.HeroData.ConfHeroEvolveNext.specialItemNum;
            }
            Text_OwnSoulNums.text = $"({haveNums}/{param.HeroData.ConfHeroEvolveNext.specialItemNum})";
            GameButton_Use.SetButtonEnable(haveNums >= param.HeroData.ConfHeroEvolveNext.specialItemNum);
            Text_OwnSoulNums.color = haveNums >= param.HeroData.ConfHeroEvolveNext.specialItemNum ? green : red;
            Text_OwnSoulTitle.text = LanguageManager.Instance.GetLanguageText(itemData.ConfItem.name);
            Text_OwnSoulDesc.text = LanguageManager.Instance.GetLanguageText("hero_evolve_panel_spirit_desc");
        }

        // 使用
        private void OnUseClick()
        {
            // Switches to special item mode: Revoke replaces Use, the soul slot replaces the main
            // slot, the key 2 entry is added once, and all main cards are released.
            // Un-highlighting and RefreshHeroIDInfo happen only for cards with an entry in
            // _dicHeroItem, but key 1 is removed in full. Assistant cards stay selected.
            GameButton_Use.gameObject.SetActive(false);
            GameButton_Revoke.gameObject.SetActive(true);
            Rect_Soul.SetActive(true);
            Rect_Main.SetActive(false);
            Text_SoulConsumeNum.text = "x" + param.HeroData.ConfHeroEvolveNext.specialItemNum;
           
            if (!_dicConsumeInfo.ContainsKey(2))
            {
                DHeroGrowUpItem dHeroGrowUpItem = new DHeroGrowUpItem();
                dHeroGrowUpItem.type = 2;
                dHeroGrowUpItem.itemId = param.HeroData.ConfHeroEvolveNext.specialItem;
                _dicConsumeInfo.Add(2, new List<DHeroGrowUpItem>(){dHeroGrowUpItem});
                HeroModel.Instance.IsItemUseEnough = true;
            }
            if (_dicConsumeInfo.ContainsKey(1))
            {
                var mainCardCount = _dicConsumeInfo[1].Count;
                for (int i = 0; i < mainCardCount; i++)
                {
                    if (_dicHeroItem.ContainsKey(_dicConsumeInfo[1][i].itemId))
                    {
                        _dicHeroItem[_dicConsumeInfo[1][i].itemId].ShowEffect(false);
                        HeroModel.Instance.RefreshHeroIDInfo(_dicConsumeInfo[1][i].itemId);
                    }
                }
                _dicConsumeInfo.Remove(1);
            }
            // Redraws first, then SetDataState updates the HeroModel flags for the new selection.
            RefreshView();
            SetDataState();
        }

        // 取消
        private void OnRevokeClick()
        {
            // Returns to card mode and drops the special item. Main cards released by OnUseClick
            // are not restored, so the player has to pick them again.
            GameButton_Revoke.gameObject.SetActive(false);
            GameButton_Use.gameObject.SetActive(true);
            Rect_Soul.SetActive(false);
            Rect_Main.SetActive(true);
            Text_SoulConsumeNum.text = string.Empty;
            if (_dicConsumeInfo.ContainsKey(2))
            {
                HeroModel.Instance.IsItemUseEnough = false;
                _dicConsumeInfo.Remove(2);
            }

            RefreshView();
            SetDataState();

        }

        /// <summary>
        /// Checks the cost item using the count stored by setProperty, then checks the live Food
        /// amount against resourceCost. A missing cost item opens the prompt from ShowLackOfDust
        /// and missing Food opens the token confirmation. The request is sent directly only when
        /// both are enough.
        /// </summary>
        private void OnEvolutionClick()
        {
            if (_costDustNum >= param.HeroData.ConfHeroEvolveNext.costItemNum)
            {
                if (PlayerModel.Instance.Food >= param.HeroData.ConfHeroEvolveNext.resourceCost)
                {
                    if (param.HeroData.ConfHeroEvolveNext.otherHeroNum > 0)
                    {
                        SendEvolution();
                    }
                    else
                    {
                        SendEvolution();
                    }
                }
                else
                {
                    ShowLackOfFood();
                }

            }
            else
            {
                ShowLackOfDust();
            }
        }

        /// <summary>
        /// Opens the token confirmation for missing Food. With resourceCost 1000 and 600 Food, both
        /// NeedTokenNum and LackTokenNum are 400, and NeedGemNum is GetLackTokForGem's result for
        /// that shortfall.
        /// </summary>
        private void ShowLackOfFood()
        {
            HeroModel.Instance.m_RemainOldHeroData = param.HeroData;
            var haveToken = PlayerModel.Instance.Food;
            // Builds the message list [target hero ID, type, itemId, type, itemId, ...] from the
            // same selection that SendEvolution uses. When the special item is chosen it goes in
            // place of the main cards. Every entry from key 1 is added.
            int needToken = PlayerModel.Instance.GetLackTokForGem((param.HeroData.ConfHeroEvolveNext.resourceCost - haveToken),PlayerModel.Instance.TableFood);
            var confGameResource = ConfGameResource.Get(param.HeroData.ConfHeroEvolveNext.resourceType);
            var tokenParam = new Window_TwiceTokenConfirmForConstrustScript.Param
            {
                Callback = (List<DItemUse> useitems) =>
                {
                    // The callback reads _dicConsumeInfo when the confirmation completes, not when
                    // this method opens it, so the selection as it stands at that moment is what
                    // gets sent.
                    List<long> list = new List<long>();
                    list.Add(this.param.HeroData.ID);
                    if (_dicConsumeInfo.ContainsKey(2))//如果使用了 特殊材料 就代入特殊材料
                    {
                        if (_dicConsumeInfo.ContainsKey(3))
                        {
                            list.Add((int)_dicConsumeInfo[2][0].type);
                            list.Add(_dicConsumeInfo[2][0].itemId);
                            for (int i = 0; i < _dicConsumeInfo[3].Count; i++)
                            {
                                list.Add((int)_dicConsumeInfo[3][i].type);
                                list.Add(_dicConsumeInfo[3][i].itemId);
                            }
                        }
                        else
                        {
                            list.Add((int)_dicConsumeInfo[2][0].type);
                            list.Add(_dicConsumeInfo[2][0].itemId);
                        }
                    }
                    else
                    {
                        if (_dicConsumeInfo.ContainsKey(3))
                        {
                            for (int i = 0; i < _dicConsumeInfo[1].Count; i++)
                            {
                                list.Add((int)_dicConsumeInfo[1][i].type);
                                list.Add(_dicConsumeInfo[1][i].itemId);
                            }
                            for (int i = 0; i < _dicConsumeInfo[3].Count; i++)
                            {
                                list.Add((int)_dicConsumeInfo[3][i].type);
                                list.Add(_dicConsumeInfo[3][i].itemId);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _dicConsumeInfo[1].Count; i++)
                            {
                                list.Add((int)_dicConsumeInfo[1][i].type);
                                list.Add(_dicConsumeInfo[1][i].itemId);
                            }
                        }
                    }
                    
                    // Sends exchange type 21 with the ID list and the items chosen in the
                    // confirmation window.
                    Singleton<HomeModel>.Instance.CSExchangeFunc(21, list, useitems);
                },
                ConfGameResourceSn = confGameResource.sn,
                NeedTokenNum = (param.HeroData.ConfHeroEvolveNext.resourceCost - (int)haveToken),
                LackTokenNum = param.HeroData.ConfHeroEvolveNext.resourceCost - haveToken,
                NeedGemNum = needToken
            };
            WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru,tokenParam);
        }

        /// <summary>
        /// Tells the player the cost item is short; OK jumps to the backpack window with argument
        /// 1037.
        /// </summary>
        private void ShowLackOfDust()
        {
            var tempParam = new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
            {
                Singleton<JumpManager>.Instance.Jump(eJumpType.WindowID_BackPack,1037, false);
            },
                  
                TitleID = LanguageManager.Instance.GetLanguageText("resource_artifact_not_enough"),
                InfoID = LanguageManager.Instance.GetLanguageText("resource_hero_evolve_not_enough"),
                OpenType = OpenTwiceNotarizeType.HERO_EVOLVE_NEEDTOKEN,
                OKID = "UI_Window_HeroLevelUpResult_04",
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, tempParam);
        }

        /// <summary>
        /// Sends the selection through CSHeroGrowUp: the special item entry if key 2 exists,
        /// otherwise the main cards. The assistants go with it, or an empty list when key 3 is
        /// absent. It records the target in m_RemainOldHeroData before sending, as OnData and
        /// ShowLackOfFood also do.
        /// </summary>
        private void SendEvolution()
        {
            HeroModel.Instance.m_RemainOldHeroData = param.HeroData;
            if (_dicConsumeInfo.ContainsKey(2))
            {
                if (_dicConsumeInfo.ContainsKey(3))
                {
                    HeroModel.Instance.CSHeroGrowUp(param.HeroData.ID, _dicConsumeInfo[2], _dicConsumeInfo[3]);
                }
                else
                {
                    List<DHeroGrowUpItem> tempList = new List<DHeroGrowUpItem>();
                    HeroModel.Instance.CSHeroGrowUp(param.HeroData.ID, _dicConsumeInfo[2], tempList);
                }
            }
            else
            {
                if (_dicConsumeInfo.ContainsKey(3))
                {
                    HeroModel.Instance.CSHeroGrowUp(param.HeroData.ID, _dicConsumeInfo[1], _dicConsumeInfo[3]);
                }
                else
                {
                    List<DHeroGrowUpItem> tempList = new List<DHeroGrowUpItem>();
                    HeroModel.Instance.CSHeroGrowUp(param.HeroData.ID, _dicConsumeInfo[1], tempList);
                }
            }
        }


        /// <summary>
        /// Runs only when ReturnHeroDatas has entries, and can stop at up to three confirmations
        /// before the Food check. Each confirmation's Yes calls this method again, and because that
        /// confirmation's flag is already cleared, the next pass goes on to the following check.
        /// The local variables named param hide the field, which is why this method writes the
        /// field as this.param.
        /// </summary>
        private void sendHeroUpgrade()
        {
            if (Window_HeroEvolutionScript.ReturnHeroDatas.Count > 0)
            {
                // The first prompt needs both checkHaveThree and ishavethree; setData resets
                // ishavethree to false.
                if (this.checkHaveThree)
                {
                    this.checkHaveThree = false;
                    if (ishavethree)
                    {
                        Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param();
                        param.YesAc = () => { this.sendHeroUpgrade(); };
                        param.TitleID = LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001");
                        param.InfoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_desc_001");
                        param.YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002");
                        param.NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001");
                        WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                        return;
                    }
                }

                if (this.checkInAllianceWarDefTeam)
                {
                    this.checkInAllianceWarDefTeam = false;
                    for (int i = 0; i < Window_HeroEvolutionScript.ReturnHeroDatas.Count; i++)
                    {
                        // Checks each material hero with false as the second argument, unlike
                        // IsInAllianceWarDefTeam above, which passes true.
                        if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(Window_HeroEvolutionScript
                            .ReturnHeroDatas[i].ID, false))
                        {
                            Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param();
                            param.YesAc = () => { this.sendHeroUpgrade(); };
                            param.TitleID =
                                LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001");
                            param.InfoID = LanguageManager.Instance.GetLanguageText("alliance_war_chosen_war_hero_txt");
                            param.YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002");
                            param.NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001");
                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                            return;
                        }
                    }
                }

                if (this.checkInMineWarTeam)
                {
                    this.checkInMineWarTeam = false;
                    for (int i = 0; i < Window_HeroEvolutionScript.ReturnHeroDatas.Count; i++)
                    {
                        if (Singleton<EditTeamNewModel>.Instance.IsHeroInMineWarTeam(
                            Window_HeroEvolutionScript.ReturnHeroDatas[i].ID))
                        {
                            Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param();
                            param.YesAc = () => { this.sendHeroUpgrade(); };
                            param.TitleID =
                                LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001");
                            param.InfoID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_hero_in_use");
                            param.YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002");
                            param.NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001");
                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                            return;
                        }
                    }
                }

                // Food needed is cardFood times the number of material heroes. With cardFood 50,
                // three heroes and 100 held, the shortfall is 50, shown in the token confirmation
                // with cSExchangeFunc as the callback.
                if (this.haveTok < this.param.HeroData.ConfHeroUpLevel.cardFood *
                    Window_HeroEvolutionScript.ReturnHeroDatas.Count)
                {
                    int needTok =
                        PlayerModel.Instance.GetLackTokForGem(
                            (this.param.HeroData.ConfHeroUpLevel.cardFood *
                             Window_HeroEvolutionScript.ReturnHeroDatas.Count - this.haveTok), PlayerModel.Instance.TableFood);
                    var param = new Window_TwiceTokenConfirmForConstrustScript.Param
                    {
                        Callback = this.cSExchangeFunc,
                        ConfGameResourceSn = 2,
                        NeedGemNum = needTok,
                        LackTokenNum = (this.param.HeroData.ConfHeroUpLevel.cardFood *
                                        Window_HeroEvolutionScript.ReturnHeroDatas.Count - (int)this.haveTok),
                        NeedTokenNum = this.param.HeroData.ConfHeroUpLevel.cardFood *
                                       Window_HeroEvolutionScript.ReturnHeroDatas.Count
                    };
                    WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru,param);
                    return;
                }

                this.heroUpgrade();
            }
        }

        /// <summary>
        /// Sends CSHeroUpgrade with the target and all material IDs. When local guide data is in
        /// use, it instead adds levelUpNum to the target's Dhero level, sets its exp to lerpExp and
        /// calls SCHeroUpgradeSuccessful, with no network send. Either way refreshUI is
        /// unsubscribed, so later HeroModel updates no longer redraw this window.
        /// </summary>
        private void heroUpgrade()
        {
            msg.CSHeroUpgrade msg = new msg.CSHeroUpgrade();
            msg.targetId = this.param.HeroData.ID;
            for (int i = 0; i < Window_HeroEvolutionScript.ReturnHeroDatas.Count; i++)
                msg.useIds.Add(Window_HeroEvolutionScript.ReturnHeroDatas[i].ID);
            if (GuideOfflineManager.IsUseLocalData())
            {
                var tempSelf = param.HeroData.Dhero;
                tempSelf.level += levelUpNum;
                tempSelf.exp = lerpExp;
                SCHeroHandler.SCHeroUpgradeSuccessful(tempSelf);
            }
            else
            {
                Functions.Net.Send(msg, true);
            }
            HeroModel.Instance.OnUpdate -= refreshUI;
        }

        /// <summary>
        /// Exchange callback: builds [target ID, material IDs...] and sends it as exchange type 9
        /// with the items chosen in the confirmation. tempList and jsonlist are the same list.
        /// </summary>
        private void cSExchangeFunc(List<DItemUse> list)
        {
            List<long> tempList = new List<long>();
            tempList.Add(this.param.HeroData.ID);
            List<long> jsonlist = tempList;
            for (int i = 0; i < Window_HeroEvolutionScript.ReturnHeroDatas.Count; i++)
                jsonlist.Add(Window_HeroEvolutionScript.ReturnHeroDatas[i].ID);
            Singleton<HomeModel>.Instance.CSExchangeFunc(9, jsonlist, list);
        }

        /// <summary>
        /// Handles a HeroModel update for one hero. If the hero is locked and selected, it is
        /// removed from HeroModel's selected IDs and from every selection list, and the flags and
        /// counters are redrawn. The candidate list is then rebuilt and re-sorted, the hero is
        /// dropped from ReturnHeroDatas, and the costs are redrawn. Any visible item showing this
        /// hero is rebound with its new usability state.
        /// </summary>
        private void refreshUI(HeroData data)
        {
            if (data.IsLock)
            {
                if (HeroModel.Instance.IsSelectHero(data.ID))
                {
                    HeroModel.Instance.RemoveHeroIDs(data.ID);
                    var tempEnumerator = _dicConsumeInfo.GetEnumerator();
                    while (tempEnumerator.MoveNext())
                    {
                        var tempItem = tempEnumerator.Current;
                        for (int i = 0; i < tempItem.Value.Count; i++)
                        {
                            if (tempItem.Value[i].itemId == data.ID)
                            {
                                tempItem.Value.RemoveAt(i);
                            }
                        }
                    }
                    SetDataState();
                    RefreshView();
                }
               
            }
            // setData also re-reads Food into haveTok and rebinds the scroll view.
            this.setData();
            
            for (int i = 0; i < Window_HeroEvolutionScript.ReturnHeroDatas.Count; i++)
            {
                if (Window_HeroEvolutionScript.ReturnHeroDatas[i].ID == data.ID)
                    Window_HeroEvolutionScript.ReturnHeroDatas.RemoveAt(i);
            }

            setProperty();
            // Scans the live children rather than _dicHeroItem, so only items that currently hold
            // this hero are rebound.
            for (int i = 0; i < scrollViewLoop_HeroLoopList.content.childCount; i++)
            {
                var _item = HeroItem_New.GetByComponent(scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject);
                if (_item.ID == data.ID)
                {
                    if (!IsCanUseData(data))
                    {
                        _item.IniUI(data, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, true, int.MaxValue, ClickHeroItem, 0,
                            HeroUseType.HERO_EVOLUTION_UNUSE);
                    }
                    else
                    {
                        _item.IniUI(data, OpenHeroInfoType.HERO_EVOLUTION_UNUSE, true, int.MaxValue, ClickHeroItem, 0);
                    }
                }
            }
        }

        //附材料里
        private bool IsCanUseData(HeroData data)
        {
            // Usable means not an exp card and either same-name or assistant-eligible. Lock, team
            // and tower status are not checked here; only the sort filter checks them.
            if ( IsNotExpCard(data) && IsSameNameCard(data) || IsNotExpCard(data) && IsAssistantCard(data))
            {
                return true;
            }
            return false;
        }

        //主卡
        private bool IsSameNameCard(HeroData data)
        {
            // With no target hero every card counts as same-name; otherwise ConfHero.sn must
            // match.
            if (param.HeroData==null)
            {
                return true;
            }
            if (data.ConfHero.sn == param.HeroData.ConfHero.sn)
            {
                return true;
            }
            return false;
        }
        //助战
        private bool IsAssistantCard(HeroData data)
        {
            // With no target or no next-grade config, every card counts as eligible. Otherwise the
            // next grade must need assistants, and the card must share the target's relation and
            // star.
            if (param.HeroData == null || param.HeroData.ConfHeroEvolveNext==null)
            {
                return true;
            }
            if (param.HeroData.ConfHeroEvolveNext.otherHeroNum>0 && data.ConfHero.relation == param.HeroData.ConfHero.relation
                                                                 && data.ConfHero.star == param.HeroData.ConfHero.star)
            {
                return true;
            }
            return false;
        }

        private bool IsInifiniteTowerAssist(HeroData data)
        {
            return HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(data.ID);
        }
        //设置排序按钮
        private void setBottonState()
        {
            // Hides all eight buttons, then shows the Or button of the current type and the plain
            // buttons of the other three; an unknown type leaves all of them hidden.
            gameButton_SortByPower.gameObject.SetActive(false);
            gameButton_SortByElement.gameObject.SetActive(false);
            gameButton_SortByName.gameObject.SetActive(false);
            gameButton_SortByClass.gameObject.SetActive(false);
            gameButton_SortByPowerOr.gameObject.SetActive(false);
            gameButton_SortByElementOr.gameObject.SetActive(false);
            gameButton_SortByNameOr.gameObject.SetActive(false);
            gameButton_SortByClassOr.gameObject.SetActive(false);
            if (heroListSortType == HeroListSortType.Power)
            {
                gameButton_SortByPowerOr.gameObject.SetActive(true);
                gameButton_SortByElement.gameObject.SetActive(true);
                gameButton_SortByName.gameObject.SetActive(true);
                gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if(heroListSortType == HeroListSortType.Element)
            {
                gameButton_SortByElementOr.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByName.gameObject.SetActive(true);
                gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.Name)
            {
                gameButton_SortByNameOr.gameObject.SetActive(true);
                gameButton_SortByElement.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.Class)
            {
                gameButton_SortByClassOr.gameObject.SetActive(true);
                gameButton_SortByElement.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByName.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Linear search for the first entry whose itemId equals targetValue. Returns its index, or
        /// -1 when there is none; every caller tests for -1.
        /// </summary>
        private int FindDHeroGroupUpItemsIndex(List<DHeroGrowUpItem> dHeroGrowUpItems,int targetValue)
        {
            var targetIndex = -1;
            for (int i = 0; i < dHeroGrowUpItems.Count; i++)
            {
                if (dHeroGrowUpItems[i].itemId==targetValue)
                {
                    targetIndex = i;
                    break;
                }
            }
            return targetIndex;
        }

        private void onHandleFoodTips()
        {

        }
    }
    #endregion
}
