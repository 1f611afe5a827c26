/*
 * Runs the full-screen break level-up window. The player picks other heroes to consume, and the
 * window previews the resulting exp, break levels, skill chance, stats, food cost and material
 * cost, then sends the upgrade request. OnData resolves the break-level config for the target hero
 * and builds the candidate list. setData and the sort methods reorder that list, and initHeroList
 * rebinds the recycled scroll view to it. setProperty recomputes every preview value from the
 * heroes held in the shared Window_HeroBreakLevelUp.ReturnHeroDatas list. Confirmation dialogs
 * re-enter sendHeroUpgrade until each check has been passed once, and HeroModel.OnUpdate drives
 * refreshUI.
 */
namespace Hot_Project
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using TMPro;
    using DG.Tweening;
    using LitJson;
    using msg;

    /// <summary>
    /// Lifecycle order matters: OnInit looks up components, OnData loads config and binds
    /// listeners, and OnOpen draws the first preview. Most state lives in fields here or in static
    /// members of Window_HeroBreakLevelUp, which the item boxes and hero items share with this
    /// script.
    /// </summary>
    public class Window_HotHeroBreakLevelUpScript : UIWindow
    {
        // 战力
        private TextMeshProUGUI Text_Attack;
        // 防御
        private TextMeshProUGUI Text_Defence;
        // 生命
        private TextMeshProUGUI Text_Hp;
        // 英雄等级
        private TextMeshProUGUI Text_HeroLevel;
        // 经验条文本
        private Text Text_SliderExp;
        // 经验条
        private Slider Slider_SliderExp;
        // 添加等级文本
        private Text Text_AddLevel;
        // 添加经验文本
        private Text Text_AddExp;
        // 添加攻击力文本
        private Text Text_AddAtt;
        // 添加防御文本
        private Text Text_AddDef;
        // 添加生命文本
        private Text Text_AddHp;
        // 突破技能等级
        private Image Image_HeroBreakPassiveSkill;
        // 突破技能等级
        private TextMeshProUGUI Text_BreakPassiveSkillLevel;
        // 添加突破技能等级
        private Text Text_AddBreakPassiveSkillLevel;
        // 链接
        private Image Image_SpecialSkill;
        /// <summary>
        /// Background behind the special-skill icon; setProperty tints it with the troop frame
        /// colour of the target hero's relation.
        /// </summary>
        private Image Image_SkillBg;
        // 名称
        private Text Text_SpecialSkillName;
        // 等级综合
        private Text Text_SpecialSkillLevel;
        // 增加
        private Text Text_SpecialSkillInfo;
        /// <summary>
        /// Food icon shown beside the player's current food amount; OnInit assigns its sprite.
        /// </summary>
        private Image Image_Tok;
        // 粮草数目
        private TextMeshProUGUI Text_TokNum;     
        /// <summary>
        /// Parent under which setHeroInfo creates or reuses the single hero card for the target
        /// hero.
        /// </summary>
        private Transform Rect_Hero;        
        /// <summary>
        /// Shows the selection count as "selected/canEatNums".
        /// </summary>
        private Text Text_Selected;      
        /// <summary>
        /// Food icon beside the food cost of the current selection.
        /// </summary>
        private Image Image_CostTok;        
        /// <summary>
        /// Cost text, "X" followed by breakcardFood times the number of selected heroes.
        /// </summary>
        private TextMeshProUGUI Text_CostNums;
        //滑动拉伸
        private Slider Slider_SliderFood;
        // 退出按钮
        private GameButton GameButton_Close;
        // 排序按钮
        private GameButton gameButton_SortSelect;   
        // 选择按钮       
        private GameButton GameButton_LevelUp;
        // 英雄列表
        private ScrollViewLoop scrollViewLoop_HeroLoopList;
        // 排序面板
        private GameObject gameObject_Sort;
        // 总战力排序
        private GameButton gameButton_SortByPower;
        // 定位排序
        private GameButton gameButton_SortByElement;
        // 名称排序
        private GameButton gameButton_SortByName;
        // 单位排序
        private GameButton gameButton_SortByClass;
        // 总战力排序
        private GameButton gameButton_SortByPowerOr;
        // 定位排序
        private GameButton gameButton_SortByElementOr;
        // 名称排序
        private GameButton gameButton_SortByNameOr;
        // 单位排序
        private GameButton gameButton_SortByClassOr;
        // 排序开关底
        private GameButton gameButton_SortBg;
        // 吃卡英雄列表
        private List<HeroData> heroDatasNoMy;
        // 入参
        private Window_HeroBreakLevelUp.Param param;
        // 当前持有的数量
        private long haveTok;
        // 绿色
        private Color32 green;
        // 白色
        private Color32 white;
        // 英雄可以突破的最大次数
        private int maxAddLevel;
        // 英雄等级框动画
        private UTweenScale ut;
        // 升级变化
        private int levelUpNum;
        // 经验条进度
        private int lerpExp;
        /// <summary>
        /// Used only as the denominator of Text_Selected; the count shown against it comes from
        /// ReturnHeroDatas.
        /// </summary>
        private int canEatNums = 10;
        /// <summary>
        /// True until initHeroList first runs. That first run scrolls to a fixed offset; later runs
        /// keep the current page.
        /// </summary>
        private bool isFirst = true;
        //所需信息
        private System.Collections.Generic.List<int> listHeroConf = new System.Collections.Generic.List<int>(); 
        // 配置表
        private ConfHeroBreakLevel confHeroBreakLevel;
        /// <summary>
        /// Set by initItemBox and refreshItemBox; levelUpButtonState enables the button only while
        /// this is true.
        /// </summary>
        private bool isItemEnough;
        /// <summary>
        /// Holds the item box created last in initItemBox; the full set is kept in
        /// Window_HeroBreakLevelUp.ItemBoxs.
        /// </summary>
        private ItemBoxScript ItemBoxScript;
        // 物品底
        private Transform Rect_ItemBox;
        // 英雄可以突破的最大次数
        private int heroMaxBreakCount;
        // 英雄可以突破的最大等级
        private int heroMaxBreakLevel;
        /// <summary>
        /// True when any selected hero has 3 or more stars; set in setProperty and read by
        /// sendHeroUpgrade.
        /// </summary>
        private bool ishavethree = false;
        /// <summary>
        /// This flag and the two below each gate one confirmation step of sendHeroUpgrade.
        /// OnClickHeroUpgrade sets all three; each is cleared once its step has been passed.
        /// </summary>
        private bool checkHaveThree;
        private bool checkInAllianceWarDefTeam;
        private bool checkInMineWarTeam;
        /// <summary>
        /// Current sort order. setData overwrites it from CommonUtil, and initHeroList writes it
        /// back after every sort.
        /// </summary>
        private HeroListSortType heroListSortType = HeroListSortType.Power;

        /// <summary>
        /// Animates the exp bar across predicted level-ups; setProperty calls it only after the
        /// first preview of an opening.
        /// </summary>
        private SliderProgressScript sliderProgressScript;
        /// <summary>
        /// True only while initUI runs setProperty, so the first preview writes the exp bar
        /// directly instead of animating it.
        /// </summary>
        private bool isFirstOpen;

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Component lookups must come first, because the sprite assignments below dereference
            // Image_Tok and Image_CostTok, which are found there.
            this.initData();
            // These two colours are reused by setProperty and levelUpButtonState to mark changed
            // values green and reset them to white.
            this.green = new Color32(173, 255, 49, 255);
            this.white = new Color32(255, 255, 255, 255);
            Image_Tok.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SHARE, "icon_resource_food");
            Image_CostTok.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.SHARE, "icon_resource_food");
            // Registers the SHARE sprite set with m_needUnload; setProperty registers the SKILL
            // set the same way.
            m_needUnload.AddUnloadSprite(IconType.SHARE);
            m_needUnload.AddUnloadSprite(IconType.SHARE);
        }

        /// <summary>
        /// Reports this window as full screen to the UIWindow base.
        /// </summary>
        protected override bool IsFullScreen { get { return true; } }
        /// <summary>
        /// 界面事件绑定
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            // Data must be a Window_HeroBreakLevelUp.Param; any other type throws
            // InvalidCastException here.
            this.param = (Window_HeroBreakLevelUp.Param)this.Data;
            // Starts each opening with an empty shared selection. Every count, cost and preview in
            // setProperty is derived from this list.
            Window_HeroBreakLevelUp.ReturnHeroDatas.Clear();
            this.heroDatasNoMy = new List<HeroData>();
            // 英雄可以突破的最大次数
            heroMaxBreakCount = int.Parse(ConfConstants.Get("HERO_BREK_MAX").value);
            // 英雄可以突破的最大等级
            heroMaxBreakLevel = int.Parse(ConfConstants.Get("HERO_BREK_LEVEL_MAX").value);
            // Key of the config row for the next break level, built as star*10000 + rank*1000 +
            // HeroLevel + level. Example: star 5, rank 3, HeroLevel 60, breakHeroLevel 2 and a cap
            // of 10 give 50000+3000+60+3 = 53063. At the cap, the cap itself replaces
            // breakHeroLevel + 1, so the lookup never goes past the last row.
            int sn = 0;
            if (this.param.HeroData.Dhero.breakHeroLevel >= heroMaxBreakLevel)
            {
                sn = this.param.HeroData.ConfHero.star * 10000 + this.param.HeroData.Dhero.rank * 1000 + this.param.HeroData.HeroLevel + heroMaxBreakLevel;
            }
            else {
                sn = this.param.HeroData.ConfHero.star * 10000 + this.param.HeroData.Dhero.rank * 1000 + this.param.HeroData.HeroLevel + this.param.HeroData.Dhero.breakHeroLevel + 1 ;
            }
            // This row supplies breakupgradeExp, breakcardFood and the material lists used for
            // costs and exp thresholds throughout the window.
            confHeroBreakLevel = ConfHeroBreakLevel.Get(sn);
            // Builds and sorts the candidate list before any listener is attached, so no click can
            // arrive against an empty list.
            this.setData();
            // Each AddListener here is paired with a RemoveListener in OnClose. The "Or" buttons
            // call the same sort methods as their plain counterparts.
            this.GameButton_Close.onEnableClick.AddListener(this.closeUI);
            this.gameButton_SortSelect.onEnableClick.AddListener(this.sortList);
            this.gameButton_SortBg.onEnableClick.AddListener(this.closeSort);
            this.gameButton_SortByPower.onEnableClick.AddListener(this.sortByPower);
            this.gameButton_SortByElement.onEnableClick.AddListener(this.sortByElement);
            this.gameButton_SortByName.onEnableClick.AddListener(this.sortByName);
            this.gameButton_SortByClass.onEnableClick.AddListener(this.sortByClass);
            this.gameButton_SortByPowerOr.onEnableClick.AddListener(this.sortByPower);
            this.gameButton_SortByElementOr.onEnableClick.AddListener(this.sortByElement);
            this.gameButton_SortByNameOr.onEnableClick.AddListener(this.sortByName);
            this.gameButton_SortByClassOr.onEnableClick.AddListener(this.sortByClass);
            this.GameButton_LevelUp.onEnableClick.AddListener(this.OnClickHeroUpgrade);
            this.GameButton_Food.onEnableClick.AddListener(onHandleFoodTips);
            // refreshUI then reruns on every hero update until OnClose or heroUpgrade unsubscribes
            // it.
            HeroModel.Instance.OnUpdate += this.refreshUI;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Resets the comparison base, so the first preview with any level gain turns the level
            // text green.
            this.levelUpNum = 0;
            this.initUI();
            // This window and the ordinary level-up window swap places: OnOpen hides the level-up
            // window and closeUI shows it again.
            WindowManager.HideWindow(WindowID.WindowID_HeroLevelUpWindow);
        }

        /// <summary>
        /// 释放界面
        /// </summary>
        protected override void OnClose()
        {
            // Unhooks the handlers bound in OnData, stops any running exp-bar animation and then
            // clears resources through the base class.
            base.OnClose();
            GameButton_Food.onEnableClick.RemoveListener(onHandleFoodTips);
            this.GameButton_Close.onEnableClick.RemoveListener(this.closeUI);
            this.gameButton_SortSelect.onEnableClick.RemoveListener(this.sortList);
            this.gameButton_SortBg.onEnableClick.RemoveListener(this.closeSort);
            this.gameButton_SortByPower.onEnableClick.RemoveListener(this.sortByPower);
                this.gameButton_SortByElement.onEnableClick.RemoveListener(this.sortByElement);
            this.gameButton_SortByName.onEnableClick.RemoveListener(this.sortByName);
            this.gameButton_SortByPowerOr.onEnableClick.RemoveListener(this.sortByPower);
            this.gameButton_SortByElementOr.onEnableClick.RemoveListener(this.sortByElement);
            this.gameButton_SortByNameOr.onEnableClick.RemoveListener(this.sortByName);
            this.GameButton_LevelUp.onEnableClick.RemoveListener(this.OnClickHeroUpgrade);
            // Without this unsubscription, hero updates would keep calling refreshUI on a closed
            // window.
            HeroModel.Instance.OnUpdate -= this.refreshUI;
            // Stops an exp-bar animation that may still be running from the last preview.
            sliderProgressScript.StopAnim();
            base.OnCloseClearRes();
        }

        public override void OnBack()
        {
            // The back action behaves like the close button and hands control back to the level-up
            // window.
            base.OnBack();
            this.closeUI();
        }

        #region 初始化
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void closeUI()
        {
            // Hides this window first, then reopens the level-up window that OnOpen hid.
            WindowManager.HideWindow(WindowID.WindowID_HeroBreakLevelUp);
            WindowManager.ShowWindow(WindowID.WindowID_HeroLevelUpWindow);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void initData()
        {
            // All paths are relative to the window root, so renaming a node in the prefab breaks
            // the matching lookup.
            this.Slider_SliderFood = this.FindChildComponent<Slider>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Slider_SliderFood");

            this.Image_Tok = this.FindChildComponent<Image>("Image_Bgbb/Rect_Top/Rect_Tok/Image_Tok");
            this.Text_TokNum = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Text_TokNum");
            this.GameButton_Close = this.FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/gameButton_Close");          
            this.Rect_Hero = this.FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Hero").transform;            
            this.Image_CostTok = this.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Rect_Tok/Image_CostTok");
            this.Text_CostNums = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Rect_Tok/Image_CostTok/Text_CostNums");
            this.Text_Selected = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Text_Selected");
            this.GameButton_LevelUp = this.FindChildComponent<GameButton>("Image_Bgbb/Rect_HeroInfo/GameButton_LevelUp");
            this.Text_Attack = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Attack");
            sliderProgressScript = FindChildComponent<SliderProgressScript>("Image_Bgbb/Rect_HeroInfo/Image_Bg");
            this.Text_Defence = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Defence");
            this.Text_Hp = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Hp");
            this.Text_HeroLevel = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_HeroLevel/Text_HeroLevel");
            this.Text_SliderExp = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_SliderExp");
            this.Slider_SliderExp = this.FindChildComponent<Slider>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Slider_SliderExp");
            this.Text_AddLevel = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddLevel");
            this.Text_AddExp = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddExp");
            this.Text_AddAtt = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddAtt");
            this.Text_AddDef = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddDef");
            this.Text_AddHp = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddHp");

            this.Image_HeroBreakPassiveSkill = this.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Image_BreakPassiveSkill");
            this.Text_BreakPassiveSkillLevel = this.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Image_BreakPassiveSkill/Image_LevelBg/Text_PassiveSkillLevel");
            this.Text_AddBreakPassiveSkillLevel = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddPassiveSkill");

            this.Image_SpecialSkill = this.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SpecialSkill");
            this.Image_SkillBg = this.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SkillBg");
            this.Text_SpecialSkillName = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Text_SpecialSkillName");
            this.Text_SpecialSkillLevel = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SpecialSkillBg/Text_SpecialSkillLevel1");
            this.Text_SpecialSkillInfo = this.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Text_SpecialSkillInfo");
            this.gameButton_SortSelect = this.FindChildComponent<GameButton>("Image_Bgbb/Rect_SortList/gameButton_SortSelect");
            this.scrollViewLoop_HeroLoopList = this.FindChildComponent<ScrollViewLoop>("scrollViewLoop_HeroLoopList");
            this.Rect_ItemBox = this.FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Tok/Item/Rect_ItemBox").transform;
            this.gameObject_Sort = this.FindChild("gameObject_Sort");
            this.gameButton_SortByPower = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
            this.gameButton_SortByElement = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
            this.gameButton_SortByName = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
            this.gameButton_SortByClass = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");
            this.gameButton_SortByPowerOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
            this.gameButton_SortByElementOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
            this.gameButton_SortByNameOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");           
            this.gameButton_SortByClassOr = this.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");

            // Turns off the press animation on all eight sort buttons.
            this.gameButton_SortByPower.IsPlayAnim = false;
            this.gameButton_SortByElement.IsPlayAnim = false;
            this.gameButton_SortByName.IsPlayAnim = false;
            this.gameButton_SortByClass.IsPlayAnim = false;
            this.gameButton_SortByPowerOr.IsPlayAnim = false;
            this.gameButton_SortByElementOr.IsPlayAnim = false;
            this.gameButton_SortByNameOr.IsPlayAnim = false;
            this.gameButton_SortByClassOr.IsPlayAnim = false;
            this.gameButton_SortBg = this.FindChildComponent<GameButton>("gameButton_SortBg");
            // Tween component on the level text; setAddLevelUT resets its scale back to 1.
            this.ut = Text_HeroLevel.GetComponent<UTweenScale>();
            // The whole food display container acts as a button, so tapping it shows the food tip.
            GameButton_Food = FindChild("Image_Bgbb/Rect_Top/Rect_Tok").GetComponent<GameButton>();
            GameButton_Food.IsPlayAnim = false;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        private void setData()
        {
            // Resets the flags that setProperty recomputes from the current selection.
            ishavethree = false;
            Window_HeroBreakLevelUp.IsMax = false;
            // Food is read once here. setProperty and sendHeroUpgrade compare costs against this
            // value until setData runs again from OnData or refreshUI.
            this.haveTok = PlayerModel.Instance.Food;
            this.heroDatasNoMy.Clear();
            // Every hero except the target, matched by ID, becomes a candidate.
            HeroData[] allHeroData = HeroModel.Instance.GetAllValues();
            for (int i = 0; i < allHeroData.Length; i++)
            {
                if (allHeroData[i].ID != this.param.HeroData.ID)
                {
                    this.heroDatasNoMy.Add(allHeroData[i]);
                }
            }
            this.heroDatasNoMy.Remove(this.param.HeroData);
            // Restores the saved sort type. Each sort method rebuilds heroDatasNoMy and finishes
            // with initHeroList, so the scroll view is bound here as well.
            heroListSortType = CommonUtil.GetHeroListSortType();
            if (heroListSortType == HeroListSortType.Element)
            {
                this.sortByElement();
            }
            else if (heroListSortType == HeroListSortType.Name)
            {
                this.sortByName();
            }
            else if (heroListSortType == HeroListSortType.Class)
            {
                this.sortByClass();
            }
            else
            {
                // Power is also the fallback for any sort type not listed above.
                this.sortByPower();
            }
        }

        /// <summary>
        /// 初始化 UI
        /// </summary>
        private void initUI()
        {
            // Stops any animation left from a previous opening before redrawing.
            sliderProgressScript.StopAnim();
            isFirstOpen = true;
            this.setHeroInfo();
            // The level shown is HeroLevel plus break level, for example 60 + 2 = 62.
            this.Text_HeroLevel.text = (this.param.HeroData.HeroLevel + param.HeroData.Dhero.breakHeroLevel).ToString();
            if (this.param.HeroData.Dhero.breakHeroLevel >= heroMaxBreakLevel)
            {
                // At the break cap the bar is shown full, because there is no next threshold to
                // divide by.
                this.Slider_SliderExp.value = 1;
            }
            else {
                // Fraction of the next threshold, for example exp 75 against breakupgradeExp 150
                // gives 0.5.
                this.Slider_SliderExp.value = (float)this.param.HeroData.Dhero.exp / (float)(confHeroBreakLevel.breakupgradeExp);
            }          
            // Removes old boxes so initItemBox does not stack a second set on top of them.
            UnityUtil.ClearChildren(this.Rect_ItemBox);
            this.initItemBox();
            this.setProperty();
            // Previews triggered after this point animate through sliderProgressScript instead of
            // setting the bar directly.
            isFirstOpen = false;
            sliderProgressScript.Init();
        }

        /// <summary>
        /// Creates one item box per entry of upMaterial and records whether any box already shows a
        /// need above what is held.
        /// </summary>
        private void initItemBox()
        {
            isItemEnough = true;
            Window_HeroBreakLevelUp.ItemBoxs.Clear();
            for (int i = 0; i < confHeroBreakLevel.upMaterial.Length; i++)
            {
                this.ItemBoxScript = global::ItemBoxScript.GetItem(this.Rect_ItemBox.gameObject);
                ReqBaseData d = new ReqBaseData(confHeroBreakLevel.upMaterial[i], 0, IconType.MATERIAL);
                this.ItemBoxScript.Init(d, ShowTextType.PACK_NUM_LIMIT);
                this.ItemBoxScript.gameObject.SetActive(true);
                if (d.NeedNum > d.HaveNum)
                {
                    isItemEnough = false;
                }
                // Appended in upMaterial order. refreshItemBox indexes ItemBoxs by that same
                // position, so both loops must walk the same array.
                Window_HeroBreakLevelUp.ReqBaseDatas.Add(d);
                Window_HeroBreakLevelUp.ItemBoxs.Add(this.ItemBoxScript);
            }
        }

        /// <summary>
        /// Recomputes each material need as the per-hero amount times the heroes used, for example
        /// 3 per hero with 4 selected gives 12, and clears isItemEnough if any need exceeds the
        /// count held.
        /// </summary>
        private void refreshItemBox(int useHeroCount)
        {
            isItemEnough = true;
            for (int i = 0; i < confHeroBreakLevel.upMaterial.Length; i++)
            {
                Window_HeroBreakLevelUp.ItemBoxs[i].RefreshData(confHeroBreakLevel.upMaterialNum[i] * useHeroCount, ShowTextType.PACK_NUM_LIMIT);
                var haveNum = this.getHaveNum(confHeroBreakLevel.upMaterial[i], IconType.MATERIAL);
                if (confHeroBreakLevel.upMaterialNum[i] * useHeroCount > haveNum)
                {
                    isItemEnough = false;
                }
            }
        }

        /// <summary>
        /// SHARE counts come from the player resource mapped through ConfGameResource; MATERIAL
        /// counts come from ItemModel, or 0 when the item is absent. Every other type returns 0.
        /// </summary>
        private int getHaveNum(int ListID, IconType type)
        {
            switch (type)
            {
                case IconType.SHARE:
                    return PlayerModel.Instance.GetTokForString(ConfGameResource.Get(ListID).resType);
                case IconType.MATERIAL:
                    if (ItemModel.Instance.ContainsKey(ListID))
                    {
                        return ItemModel.Instance.GetDataByKey(ListID).Num;
                    }
                    else
                    {
                        return 0;
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 重新初始化英雄列表
        /// </summary>
        private void initHeroList()
        {
            //记录当前排序类型
            CommonUtil.SetHeroListSortType(heroListSortType);
            //点选一个英雄之后 重新排序 关闭下拉菜单
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
            // Rows of 5 items with fixed child size and spacing. MaxCount covers every candidate,
            // but only the bound items are instantiated.
            scrollViewLoop_HeroLoopList.LoopState = true;
            scrollViewLoop_HeroLoopList.GroupSize = 5;
            scrollViewLoop_HeroLoopList.MaxCount = this.heroDatasNoMy.Count;
            scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            scrollViewLoop_HeroLoopList.ChildSize = new Vector2(215, 500);
            // 初始化 物体
            var maxi = this.heroDatasNoMy.Count >= 20 ? 20 : this.heroDatasNoMy.Count;
            for (int i = 0; i <maxi; i++)
            {
                // Children that already exist are left as they are; only the missing ones are
                // created from HeroItem_New.
                if (i < scrollViewLoop_HeroLoopList.content.childCount)
                {
                    GameObject heroItemg = scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject;
                }
                else
                {                    
                    GameObject gol = HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject).gameObject;
                    gol.SetActive(true);
                }
            }
            // Binding happens before InitScrollView so that the initial fill goes through
            // UpdateHeroItemInfo.
            scrollViewLoop_HeroLoopList.OnUpdateItem = this.UpdateHeroItemInfo;
            // On the first build the start index is int.MaxValue. Later builds restart at
            // UpIndex*GroupSize, for example row 3 of 5 gives 15, so a re-sort keeps the current
            // page. During the guide the list always starts at 0.
            int nowPageMinIndex = isFirst ? int.MaxValue :scrollViewLoop_HeroLoopList.UpIndex * scrollViewLoop_HeroLoopList.GroupSize;
            nowPageMinIndex = Singleton<GuideManager>.Instance.IsGuide ? 0 : nowPageMinIndex;
            this.scrollViewLoop_HeroLoopList.InitScrollView(nowPageMinIndex);
            if (isFirst)
            {
                if (!Singleton<GuideManager>.Instance.IsGuide)
                {
                    var appearNum = 2f;
                    // Shifts the first view by two item heights, 500 * 2 = 1000.
                    scrollViewLoop_HeroLoopList.ChangePosition(scrollViewLoop_HeroLoopList.ChildSize.y * appearNum);
                }
            }
            isFirst = false;
        }

        /// <summary>
        /// 更新英雄数据
        /// </summary>
        /// <param name="index">位置下标</param>
        /// <param name="item">物体</param>
        private void UpdateHeroItemInfo(int index, GameObject item)
        {
            // Binds the candidate at index to a recycled item. Indexes past the list bind null and
            // hide the item.
            HeroData heroData;
            if (this.heroDatasNoMy.Count > index)
            {
                heroData = this.heroDatasNoMy[index];
                item.SetActive(true);
            }
            else
            {
                heroData = null;
                item.SetActive(false);
            }
            // Candidates use the Hero_Dismantle mode with ClickHeroItem as the tap callback.
            HeroItem_New.GetByComponent(item).IniUI(heroData, OpenHeroInfoType.Hero_Dismantle, true, int.MaxValue, this.ClickHeroItem);
        }

        /// <summary>
        /// 英雄点击回调
        /// </summary>
        /// <param name="heroData"></param>
        private void ClickHeroItem(HeroData heroData)
        {
            // Only the preview is recomputed here; the selection itself is read from
            // Window_HeroBreakLevelUp.ReturnHeroDatas.
            this.setProperty();
        }
        #endregion
        #region 排序

        /// <summary>
        /// 显示排序层
        /// </summary>
        private void sortList()
        {
            // Chooses which button variants to show before the panel appears.
            this.setBottonState();
            this.gameObject_Sort.SetActive(true);
            this.gameButton_SortBg.gameObject.SetActive(true);
        }

        /// <summary>
        /// 关闭排序层
        /// </summary>
        private void closeSort()
        {
            // Hides both the panel and the full-screen background button that closes it.
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// 根据总战力排序
        /// </summary>
        private void sortByPower()
        {
            // Eligible heroes come from GetSortHeroDataList. The rest, those in teams, locked or
            // assisting, are sorted separately and placed first, and the eligible ones follow.
            var sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(sortHeroDataList);
            List<HeroData> andSort = ListUtil.Except<HeroData>(this.heroDatasNoMy, sortHeroDataList);
            andSort = EditTeamSortHeroUtil.sortByPowerWithoutGuide(andSort);
            andSort.AddRange(sortHeroDataList);
            //处理是否可以吃卡的问题 已经在列表中完成
            this.heroDatasNoMy = andSort;
            this.heroListSortType = HeroListSortType.Power;
            this.initHeroList();
        }

        /// <summary>
        /// 根据定位排序
        /// </summary>
        private void sortByElement()
        {
            // Same two-block layout as sortByPower: ineligible heroes first, eligible heroes
            // after, each block sorted by element.
            var sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByElement(sortHeroDataList);
            var andSort = ListUtil.Except<HeroData>(this.heroDatasNoMy, sortHeroDataList);
            andSort = EditTeamSortHeroUtil.sortByElement(andSort);
            andSort.AddRange(sortHeroDataList);
            this.heroDatasNoMy = andSort;
            this.heroListSortType = HeroListSortType.Element;
            this.initHeroList();
        }

        /// <summary>
        /// 根据名字排序
        /// </summary>
        private void sortByName()
        {
            // Same two-block layout, with each block sorted by name.
            var sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByName(sortHeroDataList);
            var andSort = ListUtil.Except<HeroData>(this.heroDatasNoMy, sortHeroDataList);
            andSort = EditTeamSortHeroUtil.sortByName(andSort);
            andSort.AddRange(sortHeroDataList);
            this.heroDatasNoMy = andSort;
            this.heroListSortType = HeroListSortType.Name;
            this.initHeroList();
        }

        /// <summary>
        /// 根据职业排序
        /// </summary>
        private void sortByClass()
        {
            // Ineligible heroes are split further. Those with heroClass other than 0 come first,
            // then class 0, then the eligible heroes, each group sorted by class.
            var sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByClass(sortHeroDataList);
            var exceptSortHeroDataList = ListUtil.Except<HeroData>(this.heroDatasNoMy, sortHeroDataList);

            var hero = ListUtil.FindAll<HeroData>(exceptSortHeroDataList, item => item.ConfHero.heroClass == 0);
            hero = EditTeamSortHeroUtil.sortByClass(hero);

            var tow = ListUtil.Except<HeroData>(exceptSortHeroDataList, hero);
            tow = EditTeamSortHeroUtil.sortByClass(tow);

            tow.AddRange(hero);
            tow.AddRange(sortHeroDataList);
            this.heroDatasNoMy = tow;
            this.heroListSortType = HeroListSortType.Class;
            this.initHeroList();
        }
        #endregion
        #region 选择卡牌 进入吃牌界面列表
        /// <summary>
        /// 设置英雄信息
        /// </summary>
        private void setHeroInfo()
        {
            // Reuses the first child of Rect_Hero when one exists, so reopening does not add a
            // second card.
            GameObject item;
            if(Rect_Hero.childCount > 0)
            {
                item = Rect_Hero.GetChild(0).gameObject;
            }
            else
            {
                item = HeroItem_New.GetHeroItem(Rect_Hero.gameObject).gameObject;
            }

            item.SetActive(true);
            // Unlike the list items, the card is built with false and without a click callback.
            HeroItem_New.GetByComponent(item).IniUI(this.param.HeroData, OpenHeroInfoType.Hero_Dismantle, false);
        }
        #endregion
        #region 滚动条动画

        //设置可以突破的最大值
        private void setCanAddLevel()
        {
            // Remaining break levels, for example a cap of 10 and a current level of 7 give 3. A
            // value of 0 means the hero is already at the cap.
            maxAddLevel = (heroMaxBreakLevel) - param.HeroData.Dhero.breakHeroLevel;
        }

        #endregion
        #region 更新界面
        /// <summary>
        /// 设置属性
        /// </summary>
        private void setProperty()
        {
            // Recomputes the whole preview from the current selection. listHeroConf collects each
            // exp threshold the prediction crosses and is passed to the bar animation.
            listHeroConf.Clear();

            this.setCanAddLevel();
            this.Text_TokNum.text = PlayerModel.Instance.GetTokText("Food");

            // Fill of the food bar is the held food over the food cap, for example 3000 of 10000
            // gives 0.3.
            Slider_SliderFood.value = (float)haveTok / (float)(PlayerModel.Instance.Max_Food);
            ConfSkill confSkill = ConfSkill.Get(this.param.HeroData.ConfHero.specialSkill);
            CommonUtil.SetHeroSkillIcon(this.Image_SpecialSkill, confSkill.icon);
            m_needUnload.AddUnloadSprite(IconType.SKILL);
            this.Text_SpecialSkillName.text = LanguageManager.Instance.GetLanguageText(confSkill.name);
            this.Text_SpecialSkillLevel.text = this.param.HeroData.Dhero.skillLevel.ToString();
            Color color;
            ColorUtility.TryParseHtmlString(ConfRelation.Get(this.param.HeroData.ConfHero.relation).troopFrameColor, out color);
            this.Image_SkillBg.color = color;
            // For example, 3 heroes selected shows "3/10".
            this.Text_Selected.text = string.Format("{0}/{1}", Window_HeroBreakLevelUp.ReturnHeroDatas.Count, canEatNums);
            // For example, a breakcardFood of 500 with 3 heroes shows "X1500".
            this.Text_CostNums.text = $"X{confHeroBreakLevel.breakcardFood*Window_HeroBreakLevelUp.ReturnHeroDatas.Count}";
            // Cost above the held food uses a third colour, no selection resets to white, and an
            // affordable selection turns green.
            if (confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count > this.haveTok)
            {
                this.Text_CostNums.color = new Color32(208, 112, 109, 255);
            }
            else if (Window_HeroBreakLevelUp.ReturnHeroDatas.Count == 0)
            {
                this.Text_CostNums.color = this.white;
            }
            else if (this.haveTok >= confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count)
            {
                this.Text_CostNums.color = this.green;
            }
            // Must run before levelUpButtonState, which reads the isItemEnough value this call
            // sets.
            this.refreshItemBox(Window_HeroBreakLevelUp.ReturnHeroDatas.Count);
            // 预计增加的等级
            int addLevel = 0;
            // 预计增加的技能等级
            int addSkillLevel = 0;
            //增加的经验
            int questNumber = 0;
            //剩余经验
            lerpExp = 0;
            //是否有3星
            int buShu = 0;
            // 同时满足可以吃到的可以加 技能的升级
            int addSkillLeveNum = 0;
            // 判定单次返回经验
            var  rerurnExp=0;
            // Each selected hero contributes exp and a skill-chance amount. The exp counted is
            // only the part that would overflow the threshold from the target's current exp, and
            // each hero is measured against that same current exp on its own.
            for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
            {
                if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.star >= 3)
                {
                    buShu++;
                }

                // Set on every pass, so after the loop it is true if any hero seen had 3 or more
                // stars.
                ishavethree = buShu != 0;
                   // 每次进入一个英雄判定此次返回经验
                if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.exp == 1)
                {
                    if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.relation == 6)
                    {
                        // Key made by joining star and relation as digits, for example star 3 with
                        // relation 6 gives "36", which is parsed to 36.
                        ConfHeroUpLevel v = ConfHeroUpLevel.Get(int.Parse(string.Format("{0}{1}",
                            Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.star,
                            Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.relation)));
                        rerurnExp = v.supplyExp;
                        // Overflow rule used by every branch. With supplyExp 120, current exp 50
                        // and upgradeExp 150, 170 exceeds 150, so 120 - 100 = 20 is counted;
                        // anything that does not overflow counts 0.
                        if (rerurnExp + param.HeroData.Dhero.exp > v.upgradeExp)
                        {
                            rerurnExp -=v.upgradeExp- param.HeroData.Dhero.exp;
                        }
                        else
                        {
                            rerurnExp = 0;
                        }
                            
                        questNumber += rerurnExp;
                    }
                    else
                    {
                        ConfHeroUpLevel confHeroUpLevel = ConfHeroUpLevel.Get( Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.star);
                        if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.relation == param.HeroData.ConfHero.relation)
                        {
                            // Same-relation bonus as a percentage, for example supplyExp 100 with
                            // colorAdd 20 gives 100 + (int)(100*0.2) = 120.
                            rerurnExp = confHeroUpLevel.supplyExp + (int) ((float) confHeroUpLevel.supplyExp * (confHeroUpLevel.colorAdd/ 100.0f));
                            if (rerurnExp + param.HeroData.Dhero.exp > confHeroUpLevel.upgradeExp)
                            {
                                rerurnExp -=confHeroUpLevel.upgradeExp- param.HeroData.Dhero.exp;
                            }
                            else
                            {
                                rerurnExp = 0;
                            }
                            questNumber += rerurnExp;

                        }
                        else
                        {
                            rerurnExp = confHeroUpLevel.supplyExp;
                            if (rerurnExp + param.HeroData.Dhero.exp > confHeroUpLevel.upgradeExp)
                            {
                                rerurnExp -=confHeroUpLevel.upgradeExp- param.HeroData.Dhero.exp;
                            }
                            else
                            {
                                rerurnExp = 0;
                            }
                            questNumber += rerurnExp;
                        }
                    }
                }
                else
                {
                    // A consumed hero that has already broken uses the break config at its own
                    // current break level, with no +1, and the break supply and threshold values.
                    if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].Dhero.breakCount > 0 && Window_HeroBreakLevelUp.ReturnHeroDatas[i].Dhero.breakHeroLevel > 0)
                    {
                        ConfHeroBreakLevel confHeroBreakLevel = ConfHeroBreakLevel.Get(Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.star * 10000 + Window_HeroBreakLevelUp.ReturnHeroDatas[i].Dhero.rank * 1000 + Window_HeroBreakLevelUp.ReturnHeroDatas[i].HeroLevel + Window_HeroBreakLevelUp.ReturnHeroDatas[i].Dhero.breakHeroLevel);
                        if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.relation == param.HeroData.ConfHero.relation)
                        {
                            rerurnExp = confHeroBreakLevel.breaksupplyExp + (int) ((float) confHeroBreakLevel.breaksupplyExp * (confHeroBreakLevel.breakcolorAdd/100.0f));
                            
                            if (rerurnExp + param.HeroData.Dhero.exp > confHeroBreakLevel.breakupgradeExp)
                            {
                                rerurnExp -=confHeroBreakLevel.breakupgradeExp- param.HeroData.Dhero.exp;
                            }
                            else
                            {
                                rerurnExp = 0;
                            }
                            
                            questNumber += rerurnExp;
                            
                        }
                        else
                        {
                            rerurnExp = confHeroBreakLevel.breaksupplyExp;
                            if (rerurnExp + param.HeroData.Dhero.exp > confHeroBreakLevel.breakupgradeExp)
                            {
                                rerurnExp -=confHeroBreakLevel.breakupgradeExp- param.HeroData.Dhero.exp;
                            }
                            else
                            {
                                rerurnExp = 0;
                            }
                            questNumber += rerurnExp;
                        }
                    }
                    else if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.relation == param.HeroData.ConfHero.relation)
                    {
                        // Heroes that have not broken use their own ConfHeroUpLevel row.
                        ConfHeroUpLevel heroData = Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHeroUpLevel;
                        rerurnExp = heroData.supplyExp + (int) ((float)heroData.supplyExp * (heroData.colorAdd / 100.0f));
                        // This break leaves the whole loop, so the remaining selected heroes add
                        // neither exp nor skill chance.
                        if (heroData.upgradeExp <= param.HeroData.Dhero.exp)
                            break;
                           
                        if (rerurnExp + param.HeroData.Dhero.exp > heroData.upgradeExp)
                        {
                            rerurnExp -=heroData.upgradeExp- param.HeroData.Dhero.exp;
                        }
                        else
                        {
                            rerurnExp = 0;
                        }
                        
                        questNumber += rerurnExp;

                    }
                    else
                    {
                        ConfHeroUpLevel heroData = Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHeroUpLevel;
                        rerurnExp = heroData.supplyExp;
                        if (rerurnExp + param.HeroData.Dhero.exp > heroData.upgradeExp)
                        {
                            rerurnExp -=heroData.upgradeExp- param.HeroData.Dhero.exp;
                        }
                        else
                        {
                            rerurnExp = 0;
                        }
                        questNumber += rerurnExp;
                    }
                }
                // Skill chance adds 25 for a hero with the same config sn as the target, and
                // otherwise adds its star count.
                if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.sn == param.HeroData.ConfHero.sn)
                {
                    addSkillLeveNum += 25;
                }
                else
                {
                    addSkillLeveNum += Window_HeroBreakLevelUp.ReturnHeroDatas[i].ConfHero.star;
                }

                // Rewritten on each pass, so the text ends with the full total.
                Text_AddExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", questNumber);
            }
            lerpExp = questNumber;

            // When the target sits at its highest title rank and that rank's level cap, the chance
            // is multiplied by 5, for example 8 becomes 40.
            if (this.param.HeroData.ConfHero.maxTitle == this.param.HeroData.Dhero.rank && this.param.HeroData.HeroLevel == this.param.HeroData.ConfHero.titleLv[this.param.HeroData.ConfHero.maxTitle - 1])
            {
                addSkillLeveNum = addSkillLeveNum * 5;
            }
            // Clamped so the chance never exceeds 100.
            if (addSkillLeveNum >= 100)
            {
                addSkillLeveNum = 100;
            }

            // A skill already at skillMaxLv shows a fixed text in place of the chance.
            if (this.param.HeroData.Dhero.skillLevel >= this.param.HeroData.ConfHero.skillMaxLv)
            {
                this.Text_SpecialSkillInfo.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_06");
            }
            else
            {
                this.Text_SpecialSkillInfo.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_07", addSkillLeveNum);
            }

            // Runs after refreshItemBox and the ishavethree update, so it sees the current
            // selection.
            this.levelUpButtonState();
            // With no break levels left and the skill not maxed, only current stats are shown. All
            // "add" texts are hidden, and the method returns before any level prediction.
            if (maxAddLevel == 0 && this.param.HeroData.ConfHero.skillMaxLv > this.param.HeroData.Dhero.skillLevel)
            {
                this.Text_Attack.text = this.param.HeroData.Attack.ToString();
                this.Text_Defence.text = this.param.HeroData.Defence.ToString();
                this.Text_Hp.text = this.param.HeroData.Hp.ToString();
                this.Text_BreakPassiveSkillLevel.text = this.param.HeroData.Dhero.passiveSkillLv.ToString();
                this.Text_AddLevel.gameObject.SetActive(false);
                this.Text_AddExp.gameObject.SetActive(false);
                this.Text_AddAtt.gameObject.SetActive(false);
                this.Text_AddDef.gameObject.SetActive(false);
                this.Text_AddHp.gameObject.SetActive(false);
                this.Text_AddBreakPassiveSkillLevel.gameObject.SetActive(false);
                this.Text_HeroLevel.text = (param.HeroData.HeroLevel + param.HeroData.Dhero.breakHeroLevel).ToString();
                this.Text_SliderExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                return;
            }

            // Not enough exp for even one level: no level text, and the bar target becomes current
            // exp plus the gained exp.
            if (this.param.HeroData.Dhero.exp + questNumber < confHeroBreakLevel.breakupgradeExp)
            {
                Text_AddLevel.gameObject.SetActive(false);
                lerpExp = questNumber + this.param.HeroData.Dhero.exp;
            }
            else
            {
                
                this.Text_AddLevel.gameObject.SetActive(true);
                addLevel = 1;
                addSkillLevel = 1;
                // The first level is paid from the current exp. For example, current exp 50 with a
                // threshold of 150 takes 100 from the gained exp.
                lerpExp -= (confHeroBreakLevel.breakupgradeExp - this.param.HeroData.Dhero.exp);
                listHeroConf.Add(confHeroBreakLevel.breakupgradeExp);
                // Further levels are each paid from what remains. Example: breakHeroLevel 2, cap
                // 5, lerpExp 300. The row for level 4 needs 200, so 100 remains and addLevel
                // becomes 2; the row for level 5 needs 250 and is not added; at j=3 newStar is 6
                // and the loop stops.
                for (int j = 1; j <= maxAddLevel; j++)
                {
                    int newStar = param.HeroData.Dhero.breakHeroLevel + 1 + j;
                    if (newStar > heroMaxBreakLevel)
                    {
                        break;
                    }
                    ConfHeroBreakLevel newHeroLevel = ConfHeroBreakLevel.Get((this.param.HeroData.ConfHero.star * 10000 + this.param.HeroData.Dhero.rank * 1000 + param.HeroData.HeroLevel) +newStar);
                    if (this.lerpExp >= newHeroLevel.breakupgradeExp)
                    {
                        listHeroConf.Add(newHeroLevel.breakupgradeExp);
                        this.lerpExp -= (newHeroLevel.breakupgradeExp);
                        addLevel++;
                        addSkillLevel++;
                    }
                }
            }
            this.Text_HeroLevel.color = this.white;
            // Green only when the predicted gain rose since the last preview, for example from 1
            // to 2; a drop back to 1 keeps white.
            if (addLevel >= 1 && addLevel > this.levelUpNum)
            {
                this.Text_AddLevel.gameObject.SetActive(true);
                this.Text_HeroLevel.color = this.green;
            }
            this.levelUpNum = addLevel;
            this.Text_AddLevel.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", addLevel);
            // 英雄突破的升级等级最大等级  与专属技能的大同
            if (addSkillLevel + param.HeroData.Dhero.passiveSkillLv>= param.HeroData.ConfHero.passiveSkillMaxLv)
            {
                this.Text_AddBreakPassiveSkillLevel.text =
                    LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12",
                        (param.HeroData.ConfHero.passiveSkillMaxLv - param.HeroData.Dhero.passiveSkillLv));
            }
            else
            {
                this.Text_AddBreakPassiveSkillLevel.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", addSkillLevel);
            }
            int heroBreakLevel = this.param.HeroData.Dhero.breakHeroLevel + addLevel;
            //再次重视突破等级大于最大等级

            int sn = 0;
            // Same key formula as in OnData, now using the predicted break level. It selects the
            // threshold for the level after the prediction, or the last row at the cap.
            if (heroBreakLevel >= heroMaxBreakLevel)
            {
                sn = this.param.HeroData.ConfHero.star * 10000 + this.param.HeroData.Dhero.rank * 1000 + this.param.HeroData.HeroLevel + heroMaxBreakLevel;
            }
            else
            {
                sn = this.param.HeroData.ConfHero.star * 10000 + this.param.HeroData.Dhero.rank * 1000 + this.param.HeroData.HeroLevel + heroBreakLevel + 1;
            }
            ConfHeroBreakLevel confHeroBreakLevel02 = ConfHeroBreakLevel.Get(sn);
            // Shared flag that the bar animation also receives; it is true when the prediction
            // reaches the cap.
            Window_HeroBreakLevelUp.IsMax = heroBreakLevel >= heroMaxBreakLevel;
            // The first preview of an opening writes the bar and text directly; later previews
            // animate from current exp through each threshold in listHeroConf.
            if (!isFirstOpen)
            {
                sliderProgressScript.PlayNewAnim(addLevel, this.param.HeroData.Dhero.exp, confHeroBreakLevel.breakupgradeExp, lerpExp, confHeroBreakLevel02.breakupgradeExp,(param.HeroData.Dhero.level + param.HeroData.Dhero.breakHeroLevel), listHeroConf, Window_HeroBreakLevelUp.IsMax);

            }
            else
            {
                if (Window_HeroBreakLevelUp.IsMax)
                {
                    Text_SliderExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                    this.Slider_SliderExp.value = 1;
                }
                else
                {
                    Text_SliderExp.text = string.Format($"{lerpExp}/{confHeroBreakLevel02.breakupgradeExp}");
                    this.Slider_SliderExp.value = (lerpExp) / ((float)confHeroBreakLevel02.breakupgradeExp);
                }
            }
            // Delta texts appear only with a selection; stat colours turn green only when at least
            // one level is predicted.
            if (Window_HeroBreakLevelUp.ReturnHeroDatas.Count > 0)
            {
                this.Text_AddExp.gameObject.SetActive(true);
                if (addLevel > 0)
                {
                    this.Text_Attack.color = this.green;
                    this.Text_Defence.color = this.green;
                    this.Text_Hp.color = this.green;
                    this.Text_BreakPassiveSkillLevel.color = this.green;
                    this.Text_AddAtt.gameObject.SetActive(true);
                    this.Text_AddDef.gameObject.SetActive(true);
                    this.Text_AddHp.gameObject.SetActive(true);
                    this.Text_AddBreakPassiveSkillLevel.gameObject.SetActive(true);
                }
            }
            else
            {
                this.Text_Attack.color = this.white;
                this.Text_Defence.color = this.white;
                this.Text_Hp.color = this.white;
                this.Text_BreakPassiveSkillLevel.color = this.white;
                this.Text_AddExp.gameObject.SetActive(false);
                this.Text_AddAtt.gameObject.SetActive(false);
                this.Text_AddDef.gameObject.SetActive(false);
                this.Text_AddHp.gameObject.SetActive(false);
                this.Text_AddBreakPassiveSkillLevel.gameObject.SetActive(false);
            }
 

            // Base stats recomputed with the predicted break level, then adjusted through
            // InitTalentPro by ref.
            int baseAtk = BattleLogic.BattleLogicUtils.getBaseAtk(param.HeroData.ConfHero, param.HeroData.Dhero.rank, param.HeroData.HeroLevel, param.HeroData.Dhero.breakCount,  addLevel + param.HeroData.Dhero.breakHeroLevel);
            int baseDef = BattleLogic.BattleLogicUtils.getBaseDef(param.HeroData.ConfHero, param.HeroData.Dhero.rank, param.HeroData.HeroLevel, param.HeroData.Dhero.breakCount,  addLevel + param.HeroData.Dhero.breakHeroLevel);
            int baseHp = BattleLogic.BattleLogicUtils.getBaseHp(param.HeroData.ConfHero, param.HeroData.Dhero.rank, param.HeroData.HeroLevel, param.HeroData.Dhero.breakCount,  addLevel + param.HeroData.Dhero.breakHeroLevel);
            
            param.HeroData.InitTalentPro(param.HeroData.Dhero.grade, param.HeroData.Dhero.talents, ref baseAtk, ref baseDef, ref baseHp);
            this.Text_Attack.text = baseAtk.ToString();
            this.Text_Defence.text = baseDef.ToString();
            this.Text_Hp.text = baseHp.ToString();
            this.Text_BreakPassiveSkillLevel.text = (this.param.HeroData.Dhero.passiveSkillLv + addLevel).ToString();
            // Deltas are measured against the hero's current Attack, Defence and Hp.
            this.Text_AddAtt.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", baseAtk - this.param.HeroData.Attack);
            this.Text_AddDef.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", baseDef - this.param.HeroData.Defence);
            this.Text_AddHp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", baseHp - this.param.HeroData.Hp);
        }

        /// <summary>
        /// Unsubscribes itself from the tween's finish event, stops the tween and puts the level
        /// text back at scale 1.
        /// </summary>
        private void setAddLevelUT()
        {
            this.ut.onFinished -= this.setAddLevelUT;
            this.ut.enabled = false;
            this.Text_HeroLevel.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        #endregion
        #region 突破
        /// <summary>
        /// 升级按钮的状态
        /// </summary>
        private void levelUpButtonState()
        {
            // The button needs at least one hero selected and enough materials, and is disabled
            // anyway once the hero is fully capped.
            if (Window_HeroBreakLevelUp.ReturnHeroDatas.Count > 0 && isItemEnough)
            {
                // Fully capped means all four hold at once: break level at the cap, HeroLevel at
                // the cap for its rank, rank at maxTitle, and skill at skillMaxLv.
                if (param.HeroData.Dhero.breakHeroLevel >= heroMaxBreakLevel 
                    && param.HeroData.HeroLevel >= param.HeroData.ConfHero.titleLv[param.HeroData.Dhero.rank - 1]
                    && param.HeroData.Dhero.rank == param.HeroData.ConfHero.maxTitle
                    && param.HeroData.Dhero.skillLevel >= param.HeroData.ConfHero.skillMaxLv)
                {
                    this.GameButton_LevelUp.SetButtonEnable(false);
                    Text_HeroLevel.color = white;
                }
                else
                {
                    this.GameButton_LevelUp.SetButtonEnable(true);
                }
            }
            else
            {
                this.GameButton_LevelUp.SetButtonEnable(false);
                Text_HeroLevel.color = white;
            }
        }

        /// <summary>
        /// 提升英雄的点击回调 //吃卡进行提示
        /// </summary>
        private void OnClickHeroUpgrade()
        {
            // Arms all three confirmation steps, so each click runs the full check sequence again.
            checkHaveThree = true;
            checkInAllianceWarDefTeam = true;
            checkInMineWarTeam = true;
            this.sendHeroUpgrade();
        }

        /// <summary>
        /// 发送提升英雄的消息
        /// </summary>
        private void sendHeroUpgrade()
        {
            // With nothing selected, the call does nothing.
            if (Window_HeroBreakLevelUp.ReturnHeroDatas.Count > 0)
            {

                // Each step clears its flag before showing its dialog. The dialog's YesAc calls
                // this method again, which then skips the steps already passed and moves on to the
                // next one.
                if (checkHaveThree)
                {
                    checkHaveThree = false;
                    if (ishavethree)
                    {                        
                        Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param
                        {
                            YesAc = this.sendHeroUpgrade,
                            TitleID = LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001"),
                            InfoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_desc_001"),
                            YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                            NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001"),
                        };

                        WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                        return;
                    }
                }

                // The first selected hero found in the alliance war defence team triggers the
                // dialog; the remaining heroes are not checked again after confirming.
                if (checkInAllianceWarDefTeam)
                {
                    checkInAllianceWarDefTeam = false;
                    for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
                    {
                        if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(Window_HeroBreakLevelUp.ReturnHeroDatas[i].ID, false))
                        {                            
                            Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param
                            {
                                YesAc = this.sendHeroUpgrade,
                                TitleID = LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001"),
                                InfoID = LanguageManager.Instance.GetLanguageText("alliance_war_chosen_war_hero_txt"),
                                YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                                NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001"),
                            };

                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                            return;
                        }
                    }
                }

                // Same pattern for heroes used in a mine war team.
                if (checkInMineWarTeam)
                {
                    checkInMineWarTeam = false;
                    for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
                    {
                        if (Singleton<EditTeamNewModel>.Instance.IsHeroInMineWarTeam(Window_HeroBreakLevelUp.ReturnHeroDatas[i].ID))
                        {                          
                            Window_RedTwiceNotarizeScript.Param param = new Window_RedTwiceNotarizeScript.Param
                            {
                                YesAc = this.sendHeroUpgrade,
                                TitleID = LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001"),
                                InfoID = LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_hero_in_use"),
                                YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                                NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001"),
                            };

                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, param);
                            return;
                        }
                    }
                }

                // Missing food opens the token confirm window instead of sending. The window's
                // callback goes through cSExchangeFunc rather than heroUpgrade.
                if (haveTok < confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count)
                {
                    // Gem price of the missing amount, for example a cost of 1500 with 1000 held
                    // asks for 500 food.
                    var lackTokForGem = PlayerModel.Instance.GetLackTokForGem((confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count) - this.haveTok, PlayerModel.Instance.TableFood);
                    WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param()
                    {
                        Callback = (useitems =>
                        {
                            this.cSExchangeFunc(useitems);
                        }),
                        ConfGameResourceSn = 2,
                        NeedGemNum = lackTokForGem,
                        LackTokenNum = (confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count) - (int)this.haveTok,
                        NeedTokenNum = confHeroBreakLevel.breakcardFood * Window_HeroBreakLevelUp.ReturnHeroDatas.Count
                    });
                    return;
                }
                else
                {
                    this.heroUpgrade();
                }
            }

        }

        /// <summary>
        /// 英雄升级
        /// </summary>
        private void heroUpgrade()
        {
            // Request carries the target ID plus the ID of every selected hero, in selection
            // order.
            CSHeroBreakUpgrade gCSHeroBreakUpgrade = new CSHeroBreakUpgrade();
            gCSHeroBreakUpgrade.targetId = this.param.HeroData.ID;
            for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
            {
                gCSHeroBreakUpgrade.useIds.Add(Window_HeroBreakLevelUp.ReturnHeroDatas[i].ID);
            }
            Functions.Net.Send(gCSHeroBreakUpgrade, true);
            // The window stops refreshing after sending, so the hero updates that follow do not
            // run refreshUI here.
            HeroModel.Instance.OnUpdate -= this.refreshUI;
        }

        /// <summary>
        /// 扣取粮草
        /// </summary>
        private void cSExchangeFunc(List<DItemUse> list)
        {
            // Target ID first, then each consumed hero's ID, passed with the items chosen in the
            // token window.
            List<long> listHeroId = (new List<long>() { this.param.HeroData.ID }) ;
            for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
            {
                listHeroId.Add(Window_HeroBreakLevelUp.ReturnHeroDatas[i].ID);
            }
            Singleton<HomeModel>.Instance.CSExchangeFunc((int)ExchangeFuncType.BARRACKS_HERO_BREAK, listHeroId, list);
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        /// <param name="data"></param>
        private void refreshUI(HeroData data)
        {
            // Rebuilds and re-sorts the candidate list, removes the updated hero from the
            // selection, recomputes the preview, then rebinds any visible item showing that hero.
            this.setData();
            for (int i = 0; i < Window_HeroBreakLevelUp.ReturnHeroDatas.Count; i++)
            {
                if (Window_HeroBreakLevelUp.ReturnHeroDatas[i].ID == data.ID)
                {
                    Window_HeroBreakLevelUp.ReturnHeroDatas.RemoveAt(i);
                }
            }
            this.setProperty();
            // Walks only the instantiated children, so items for the hero outside the visible set
            // are refreshed when they are next bound.
            for (int i = 0; i < this.scrollViewLoop_HeroLoopList.content.childCount; i++)
            {
                HeroItem_New heroItem = HeroItem_New.GetByComponent(this.scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject);
                if (heroItem.ID == data.ID)
                {
                    heroItem.IniUI(data, OpenHeroInfoType.Hero_Dismantle, true, int.MaxValue, this.ClickHeroItem);
                }
            }
        }
        #endregion
        #region 排序
        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void setBottonState()
        {
            // Hides all eight buttons, then shows the "Or" variant of the current sort and the
            // plain buttons of the other three.
            this.gameButton_SortByPower.gameObject.SetActive(false);
            this.gameButton_SortByElement.gameObject.SetActive(false);
            this.gameButton_SortByName.gameObject.SetActive(false);
            this.gameButton_SortByClass.gameObject.SetActive(false);

            this.gameButton_SortByPowerOr.gameObject.SetActive(false);
            this.gameButton_SortByElementOr.gameObject.SetActive(false);
            this.gameButton_SortByNameOr.gameObject.SetActive(false);
            this.gameButton_SortByClassOr.gameObject.SetActive(false);
            if (heroListSortType == HeroListSortType.Power)
            {
                this.gameButton_SortByPowerOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.Element)
            {
                this.gameButton_SortByElementOr.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.Name)
            {
                this.gameButton_SortByNameOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (heroListSortType == HeroListSortType.Class)
            {
                this.gameButton_SortByClassOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
            }
        }
        #endregion
        /// <summary>
        /// 点击加号
        /// </summary>
        private GameButton GameButton_Food;

        /// <summary>
        /// Shows the food tip with the food cap, placed slightly right of and below the button.
        /// </summary>
        private void onHandleFoodTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Food", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Food)), new Vector2(GameButton_Food.transform.position.x + 0.4f, GameButton_Food.transform.position.y - 0.8f), 0.5f);
        }
        /// <summary>
        /// 英雄是否在编队里头
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        private bool IsInTeam(HeroData heroData)
        {
            // A hero counts as in a team if the team lookup returns any entries or the tournament
            // lookup returns an ID above 0. A null list is treated as empty.
            var teamNoList = Singleton<EditTeamNewModel>.Instance.GetHeroInTeamList(heroData.ID, true); 
            var teamID = HotSingleton<RaidsModel>.Instance.GetToutnamentTeamID(heroData.ID);
            if (teamID > 0)
            {
                if (teamNoList == null)
                    teamNoList = new List<int>();
                teamNoList.Add(teamID);
            }
            if (teamNoList != null && teamNoList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 英雄是否被锁住了
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        private bool IsLocked(HeroData heroData)
        {
            return heroData.IsLock;
        }

        /// <summary>
        /// 英雄是否在联盟战防守编队中
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        private bool IsInAllianceWarDefTeam(HeroData heroData)
        {
            // Passes true here, while sendHeroUpgrade passes false for the same check.
            return Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID, true);
        }

        /// <summary>
        /// 英雄是否是无限塔保底保底防守
        /// </summary>
        /// <param name="heroData"></param>
        /// <returns></returns>
        private bool IsInifiniteTowerAssist(HeroData data)
        {
            return HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(data.ID);
        }

        /// <summary>
        /// 获取经过第一级排序得出的英雄列表 这个地方过滤掉不能吃的判定
        /// </summary>
        /// <returns></returns>
        private List<HeroData> GetSortHeroDataList()
        {
            // Collects heroes that are not null, not locked, in no team and not assisting. The
            // sort methods place these after the rest.
            List<HeroData> sortHeroDataList = new List<HeroData>();
            for (int i = 0; i < this.heroDatasNoMy.Count; i++)
            {
                HeroData heroData = this.heroDatasNoMy[i];
                // 开启判定吃东西在队伍中的判定
                if (heroData == null ||  IsInAllianceWarDefTeam(heroData) || IsLocked(heroData) || IsInTeam(heroData) || IsInifiniteTowerAssist(heroData))
                {
                    continue;
                }
                sortHeroDataList.Add(heroData);
            }
            return sortHeroDataList;
        }
    }
}
