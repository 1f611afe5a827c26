/*
 * Runs the hero level-up screen. It lists the player's other heroes as possible feed and previews
 * what the current selection would give the target hero: exp, levels, stats and skill-up chance.
 * It then sends the upgrade. OnData reads the target from the window data, builds and sorts the
 * candidate list and wires every button. OnOpen draws the target through initUI. Each selection
 * change reruns setProperty, which reads the shared static list
 * Window_HeroLevelUpScript.ReturnHeroDatas. The level-up button goes through sendHeroUpgrade's
 * chain of confirmations before heroUpgrade sends the request or applies it locally.
 */
using System;
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Holds state for one target hero at a time. Widgets are looked up once in initData, and the
    /// preview work goes through setProperty, which ClickHeroItem, initUI and refreshUI all call.
    /// </summary>
    public class Window_HotHeroLevelUpScript : UIWindow
    {
        private Image Image_Tok;
        private TextMeshProUGUI Text_TokNum;
        private GameButton GameButton_Close;
        private Transform Rect_Hero;
        private Text Text_Selected;
        private Image Image_CostTok;
        private Text Text_CostNums;
        private Slider Slider_SliderFood;
        private GameButton GameButton_LevelUp;
        private TextMeshProUGUI Text_Attack;
        private TextMeshProUGUI Text_Defence;
        private TextMeshProUGUI Text_Hp;
        private TextMeshProUGUI Text_HeroLevel;
        private Text Text_SliderExp;
        private Slider Slider_SliderExp;
        private Text Text_AddLevel;
        private Text Text_AddExp;
        private Text Text_AddAtt;
        private Text Text_AddDef;
        private Text Text_AddHp;
        private Image Image_SpecialSkill;
        private Image Image_SkillBg;
        private TextMeshProUGUI Text_SpecialSkillName;
        private Text Text_SpecialSkillLevel;
        private TextMeshProUGUI Text_SpecialSkillInfo;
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
        private GameButton GameButton_Food;
        private GameButton GameButton_UseItem;
        /// <summary>
        /// Only the denominator of the "selected/limit" label written by setProperty; nothing shown
        /// here stops ReturnHeroDatas from growing past it.
        /// </summary>
        private int canEatNums = 10;
        /// <summary>
        /// Candidate feed heroes: every hero except the target. The sort methods replace this list
        /// with a reordered one, and the scroll view's OnUpdateItem callback reads it by index.
        /// </summary>
        private List<HeroData> heroDatasNoMy;
        /// <summary>
        /// Cast from Data in OnData. Its HeroData is the hero being levelled and nearly every
        /// method reads it, so OnData must run before OnOpen's initUI.
        /// </summary>
        private Window_HeroLevelUpScript.Param param;
        /// <summary>
        /// Food amount copied from PlayerModel in setData. It is compared with cardFood times the
        /// selection count for the cost colour and for the shortfall check in sendHeroUpgrade.
        /// </summary>
        private long haveTok;
        private Color32 green;
        private Color32 white;
        /// <summary>
        /// Levels left before the cap of the hero's current rank, set by setCanAddLevel. Zero means
        /// no further levels at this rank, which triggers setProperty's early exit.
        /// </summary>
        private int maxAddLevel;
        private UTweenScale ut;
        /// <summary>
        /// True until the first initHeroList finishes. It decides whether the list opens at its
        /// default position or resumes from the previous scroll group.
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Levels gained by the previous preview. setProperty turns the level text green only when
        /// a new preview gains more than this, and heroUpgrade adds it to the level when local data
        /// is used.
        /// </summary>
        private int levelUpNum;
        /// <summary>
        /// After setProperty, the exp left inside the projected level, or the total exp if no level
        /// is gained. heroUpgrade writes it as the new exp when local data is used.
        /// </summary>
        private int lerpExp;
        /// <summary>
        /// Level-up table row for the projected level. An upgradeExp of zero there marks the
        /// preview as maxed through the static IsMax.
        /// </summary>
        private ConfHeroUpLevel confHeroUpLevel;
        /// <summary>
        /// Set by setProperty when any selected hero has three or more stars. It makes
        /// sendHeroUpgrade ask for confirmation first.
        /// </summary>
        private bool ishavethree = false;
        /// <summary>
        /// OnClickHeroUpgrade arms the three check flags, and each is cleared just before its check
        /// runs. A confirmation's Yes re-enters sendHeroUpgrade, which then skips the checks
        /// already passed.
        /// </summary>
        private bool checkHaveThree = false;
        private bool checkInAllianceWarDefTeam = false;
        private bool checkInMineWarTeam = false;
        /// <summary>
        /// Upgrade exp of each level the preview passes through, in order; handed to the exp bar
        /// animation.
        /// </summary>
        private List<int> listHeroConf = new List<int>();
        private HeroListSortType heroListSortType;
        private SliderProgressScript sliderProgressScript;
        /// <summary>
        /// True only while initUI runs setProperty, so the first draw writes the exp text directly
        /// instead of starting the bar animation.
        /// </summary>
        private bool isFirstOpen;

        /// <summary>
        /// initData must run first, because the sprite assignments below dereference Image_Tok and
        /// Image_CostTok, which it looks up.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            this.initData();
            // Light green marks stat gains, a level gain and an affordable cost; white resets
            // those labels.
            this.green = new Color32(173, byte.MaxValue, 49, byte.MaxValue);
            this.white = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
            this.Image_Tok.sprite =
                AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BADGE, "icon_resource_food", null);
            this.Image_CostTok.sprite =
                AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BADGE, "icon_resource_food", null);
            // Registers the badge sprite type for release with the window's resources.
            this.m_needUnload.AddUnloadSprite(IconType.BADGE);
            this.m_needUnload.AddUnloadSprite(IconType.BADGE);
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        protected override void OnData()
        {
            base.OnData();
            // The window data must be a Window_HeroLevelUpScript.Param; every later step reads its
            // HeroData.
            this.param = (Window_HeroLevelUpScript.Param) this.Data;
            // Empties the shared selection so feed chosen in an earlier session does not carry
            // over; setData and setProperty then start from a count of zero.
            Window_HeroLevelUpScript.ReturnHeroDatas.Clear();
            this.heroDatasNoMy = new List<HeroData>();
            this.setData();
            // Each listener added here is removed again in OnClose, together with the HeroModel
            // handler.
            this.GameButton_Close.onEnableClick.AddListener(this.closeUI);
            this.gameButton_SortSelect.onEnableClick.AddListener(this.sortList);
            this.gameButton_SortBg.onEnableClick.AddListener(this.closeSort);
            this.gameButton_SortByPower.onEnableClick.AddListener(this.sortByPower);
            this.gameButton_SortByElement.onEnableClick.AddListener(this.sortByElement);
            this.gameButton_SortByName.onEnableClick.AddListener(this.sortByName);
            this.gameButton_SortByClass.onEnableClick.AddListener(this.sortByClass);
            // The Or buttons call the same sort methods as the plain ones; setBottonState decides
            // which variant of each is visible.
            this.gameButton_SortByPowerOr.onEnableClick.AddListener(this.sortByPower);
            this.gameButton_SortByElementOr.onEnableClick.AddListener(this.sortByElement);
            this.gameButton_SortByNameOr.onEnableClick.AddListener(this.sortByName);
            this.gameButton_SortByClassOr.onEnableClick.AddListener(this.sortByClass);
            this.GameButton_LevelUp.onEnableClick.AddListener(this.OnClickHeroUpgrade);
            this.GameButton_Food.onEnableClick.AddListener(this.onHandleFoodTips);
            this.GameButton_UseItem.onEnableClick.AddListener(this.onHandleUseItem);
            // From here until OnClose or the first upgrade, every HeroModel update reruns
            // refreshUI.
            HeroModel.Instance.OnUpdate += this.refreshUI;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Resets the previous gain so the first preview compares against zero levels.
            this.levelUpNum = 0;
            this.initUI();
            // Points guide step 320006 at the level-up button. OnClose removes it along with three
            // other steps.
            Singleton<GuideManager>.Instance.Add(320006, GameButton_LevelUp.GetComponent<RectTransform>());
            // Hides window 1202; closeUI shows it again when this window closes.
            WindowManager.HideWindow(1202);
        }


        /// <summary>
        /// Undoes what OnData registered, removes guide steps 320003 to 320006 and stops any
        /// running exp bar animation before the window's resources are cleared.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            this.GameButton_Food.onEnableClick.RemoveListener(this.onHandleFoodTips);
            this.GameButton_UseItem.onEnableClick.RemoveListener(this.onHandleUseItem);
            this.GameButton_Close.onEnableClick.RemoveListener(this.closeUI);
            this.gameButton_SortSelect.onEnableClick.RemoveListener(this.sortList);
            this.gameButton_SortBg.onEnableClick.RemoveListener(this.closeSort);
            this.gameButton_SortByPower.onEnableClick.RemoveListener(this.sortByPower);
            this.gameButton_SortByElement.onEnableClick.RemoveListener(this.sortByElement);
            this.gameButton_SortByName.onEnableClick.RemoveListener(this.sortByName);
            this.gameButton_SortByClass.onEnableClick.RemoveListener(this.sortByClass);
            this.gameButton_SortByPowerOr.onEnableClick.RemoveListener(this.sortByPower);
            this.gameButton_SortByElementOr.onEnableClick.RemoveListener(this.sortByElement);
            this.gameButton_SortByNameOr.onEnableClick.RemoveListener(this.sortByName);
            this.gameButton_SortByClassOr.onEnableClick.RemoveListener(this.sortByClass);
            this.GameButton_LevelUp.onEnableClick.RemoveListener(this.OnClickHeroUpgrade);
            HeroModel.Instance.OnUpdate -= this.refreshUI;
            Singleton<GuideManager>.Instance.Remove(320003);
            Singleton<GuideManager>.Instance.Remove(320004);
            Singleton<GuideManager>.Instance.Remove(320005);
            Singleton<GuideManager>.Instance.Remove(320006);
            this.sliderProgressScript.StopAnim();
            base.OnCloseClearRes();
        }

        public override void OnBack()
        {
            base.OnBack();
            // The back action takes the same path as the close button.
            closeUI();
        }

        /// <summary>
        /// Hides this window and shows window 1202 again, the one OnOpen hid.
        /// </summary>
        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.WindowID_HeroLevelUpWindow);
            WindowManager.ShowWindow(1202, null, null, -1, AlignType.Screen);
        }

        /// <summary>
        /// Finds every widget by its path in the prefab hierarchy, once per window instance. The
        /// paths must match the hierarchy exactly, because later code uses the results without
        /// checks.
        /// </summary>
        private void initData()
        {
            this.Slider_SliderFood =
                base.FindChildComponent<Slider>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Slider_SliderFood", null);
            this.Image_Tok = base.FindChildComponent<Image>("Image_Bgbb/Rect_Top/Rect_Tok/Image_Tok", null);
            this.Text_TokNum =
                base.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_Top/Rect_Tok/Image_TokBg/Text_TokNum", null);
            this.GameButton_Close = base.FindChildComponent<GameButton>("Image_Bgbb/Rect_Top/gameButton_Close", null);
            this.Rect_Hero = base.FindChild("Image_Bgbb/Rect_HeroInfo/Rect_Hero", null).transform;
            this.Text_Selected = base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Text_Selected", null);
            this.Image_CostTok =
                base.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Rect_Tok/Image_CostTok", null);
            this.Text_CostNums =
                base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Rect_Tok/Text_CostNums", null);
            this.GameButton_LevelUp =
                base.FindChildComponent<GameButton>("Image_Bgbb/Rect_HeroInfo/GameButton_LevelUp", null);
            this.Text_Attack =
                base.FindChildComponent<TextMeshProUGUI>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Attack", null);
            // The exp bar animator sits on the shared background Image_Bg, not on Slider_SliderExp
            // itself.
            this.sliderProgressScript =
                base.FindChildComponent<SliderProgressScript>("Image_Bgbb/Rect_HeroInfo/Image_Bg", null);
            this.Text_Defence =
                base.FindChildComponent<TextMeshProUGUI>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Defence", null);
            this.Text_Hp =
                base.FindChildComponent<TextMeshProUGUI>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_Bg/Text_Hp", null);
            this.Text_HeroLevel =
                base.FindChildComponent<TextMeshProUGUI>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Image_HeroLevel/Text_HeroLevel", null);
            this.Text_SliderExp =
                base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_SliderExp", null);
            this.Slider_SliderExp =
                base.FindChildComponent<Slider>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Slider_SliderExp", null);
            this.Text_AddLevel =
                base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddLevel", null);
            this.Text_AddExp = base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddExp", null);
            this.Text_AddAtt = base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddAtt", null);
            this.Text_AddDef = base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddDef", null);
            this.Text_AddHp = base.FindChildComponent<Text>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Text_AddHp", null);
            this.Image_SpecialSkill =
                base.FindChildComponent<Image>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SpecialSkill", null);
            this.Image_SkillBg =
                base.FindChildComponent<Image>("Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SkillBg",
                    null);
            this.Text_SpecialSkillName =
                base.FindChildComponent<TextMeshProUGUI>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Text_SpecialSkillName", null);
            this.Text_SpecialSkillLevel =
                base.FindChildComponent<Text>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Image_SpecialSkillBg/Text_SpecialSkillLevel1",
                    null);
            this.Text_SpecialSkillInfo =
                base.FindChildComponent<TextMeshProUGUI>(
                    "Image_Bgbb/Rect_HeroInfo/Image_Bg/Rect_SpecialInfo/Text_SpecialSkillInfo", null);
            this.gameButton_SortSelect =
                base.FindChildComponent<GameButton>("Image_Bgbb/Rect_SortList/gameButton_SortSelect", null);
            this.scrollViewLoop_HeroLoopList =
                base.FindChildComponent<ScrollViewLoop>("scrollViewLoop_HeroLoopList", null);
            this.gameObject_Sort = base.FindChild("gameObject_Sort", null);
            this.gameButton_SortByPower =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower", null);
            this.gameButton_SortByElement =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement", null);
            this.gameButton_SortByName =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName", null);
            this.gameButton_SortByClass =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass", null);
            this.gameButton_SortByPowerOr =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr", null);
            this.gameButton_SortByElementOr =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr", null);
            this.gameButton_SortByNameOr =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr", null);
            this.gameButton_SortByClassOr =
                base.FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr", null);
            // Turns off the click animation on all eight sort buttons, since they only open or
            // refine the sort popup.
            this.gameButton_SortByPower.IsPlayAnim = false;
            this.gameButton_SortByElement.IsPlayAnim = false;
            this.gameButton_SortByName.IsPlayAnim = false;
            this.gameButton_SortByClass.IsPlayAnim = false;
            this.gameButton_SortByPowerOr.IsPlayAnim = false;
            this.gameButton_SortByElementOr.IsPlayAnim = false;
            this.gameButton_SortByNameOr.IsPlayAnim = false;
            this.gameButton_SortByClassOr.IsPlayAnim = false;
            this.gameButton_SortBg = base.FindChildComponent<GameButton>("gameButton_SortBg", null);
            // Tween on the level label; setAddLevelUT switches it off and resets the label's
            // scale.
            this.ut = this.Text_HeroLevel.GetComponent<UTweenScale>();
            // The food and item buttons are the GameButtons on the Rect_Tok and Rect_LevelItem
            // containers, so tapping anywhere on those areas triggers them.
            this.GameButton_Food = base.FindChild("Image_Bgbb/Rect_Top/Rect_Tok", null).GetComponent<GameButton>();
            this.GameButton_Food.IsPlayAnim = false;
            this.GameButton_UseItem =
                base.FindChild("Image_Bgbb/Rect_Top/Rect_LevelItem", null).GetComponent<GameButton>();
        }

        /// <summary>
        /// Rebuilds heroDatasNoMy from HeroModel minus the target, matched by ID. It refreshes the
        /// food snapshot, clears IsMax and ishavethree, then sorts. During a guide it uses the
        /// guide order, otherwise the saved sort type. Every sort method ends in initHeroList, so
        /// this also rebuilds the scroll view.
        /// </summary>
        private void setData()
        {
            this.ishavethree = false;
            Window_HeroLevelUpScript.IsMax = false;
            this.haveTok = PlayerModel.Instance.Food;
            this.heroDatasNoMy.Clear();
            HeroData[] allHeroes = HeroModel.Instance.GetAllValues();
            for (int i = 0; i < allHeroes.Length; i++)
            {
                if (allHeroes[i].ID != this.param.HeroData.ID)
                {
                    this.heroDatasNoMy.Add(allHeroes[i]);
                }
            }

            this.heroDatasNoMy.Remove(this.param.HeroData);
            // Power is the fallback for any saved type other than Element, Name or Class.
            this.heroListSortType = CommonUtil.GetHeroListSortType();
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                this.sortGuide();
            }
            else if (this.heroListSortType == HeroListSortType.Element)
            {
                this.sortByElement();
            }
            else if (this.heroListSortType == HeroListSortType.Name)
            {
                this.sortByName();
            }
            else if (this.heroListSortType == HeroListSortType.Class)
            {
                this.sortByClass();
            }
            else
            {
                this.sortByPower();
            }
        }

        /// <summary>
        /// Draws the target hero's current state before any feed is chosen: its card, level, exp
        /// bar and the preview for the current selection.
        /// </summary>
        private void initUI()
        {
            this.sliderProgressScript.StopAnim();
            isFirstOpen = true;
            this.setHeroInfo();
            this.Text_HeroLevel.text = this.param.HeroData.HeroLevel.ToString();
            // Bar fill is exp divided by upgradeExp. For example, 300 of 500 gives 0.6. A zero
            // upgradeExp shows a full bar instead of dividing by zero.
            if (this.param.HeroData.ConfHeroUpLevel.upgradeExp > 0)
            {
                this.Slider_SliderExp.value = this.param.HeroData.Dhero.exp /
                                              (float) this.param.HeroData.ConfHeroUpLevel.upgradeExp;
            }
            else
            {
                this.Slider_SliderExp.value = 1;
            }

            // isFirstOpen is true only around this call, so setProperty sets the exp text without
            // animating. The slider script is initialised afterwards.
            this.setProperty();
            isFirstOpen = false;
            sliderProgressScript.Init();
            // The item level-up button is hidden during a guide or when HeroLevelUpByItemSwitch is
            // off.
            if (Singleton<GuideManager>.Instance.IsGuide || !Singleton<ApplicationModel>.Instance.HeroLevelUpByItemSwitch)
            {
                GameButton_UseItem.gameObject.SetActive(false);
            }
            else
            {
                GameButton_UseItem.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Saves the current sort type, closes the sort popup and reconfigures the looping scroll
        /// view for heroDatasNoMy. Every sort method calls this after reordering.
        /// </summary>
        private void initHeroList()
        {
            CommonUtil.SetHeroListSortType(this.heroListSortType);
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
            this.scrollViewLoop_HeroLoopList.LoopState = true;
            // Five items per group, each 215 by 500, with 2.3 spacing; MaxCount follows the
            // current list length.
            this.scrollViewLoop_HeroLoopList.GroupSize = 5;
            this.scrollViewLoop_HeroLoopList.MaxCount = this.heroDatasNoMy.Count;
            this.scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            this.scrollViewLoop_HeroLoopList.ChildSize = new Vector2(215f, 500f);
            // Creates pooled items only up to the smaller of 20 and the list size, and only beyond
            // the children already present, so rebuilds reuse them. For example, 7 heroes and 3
            // existing children create 4 more.
            int itemCount = (20 > this.heroDatasNoMy.Count) ? this.heroDatasNoMy.Count : 20;
            for (int i = 0; i < itemCount; i++)
            {
                if (i >= this.scrollViewLoop_HeroLoopList.content.childCount)
                {
                    HeroItem_New.GetHeroItem(this.scrollViewLoop_HeroLoopList.content.gameObject).gameObject
                        .SetActive(true);
                }
            }

            // Binds a pooled item to a list index. Indexes past the end hide the item and pass
            // null data. Each bound item gets ClickHeroItem as its callback.
            this.scrollViewLoop_HeroLoopList.OnUpdateItem = delegate(int index, GameObject item)
            {
                HeroData currentHeroData;
                if (this.heroDatasNoMy.Count > index)
                {
                    currentHeroData = this.heroDatasNoMy[index];
                    item.SetActive(true);
                }
                else
                {
                    currentHeroData = null;
                    item.SetActive(false);
                }

                HeroItem_New.GetByComponent(item).IniUI(currentHeroData, OpenHeroInfoType.FROM_BARRACKS_LEVEL_UP, true,
                    int.MaxValue, this.ClickHeroItem, 0, HeroUseType.NONE, null, 0, 0, AssistLimitType.None, 0);
            };
            // The first build passes int.MaxValue. Later builds restart at the first index of the
            // group that was showing, UpIndex times GroupSize; for example, UpIndex 3 gives 15. A
            // guide always starts at 0.
            int startIndex = this.isFirst
                ? int.MaxValue
                : (this.scrollViewLoop_HeroLoopList.UpIndex * this.scrollViewLoop_HeroLoopList.GroupSize);
            this.scrollViewLoop_HeroLoopList.InitScrollView(
                Singleton<GuideManager>.Instance.IsGuide ? 0 : startIndex, true, false);
            if (this.isFirst && !Singleton<GuideManager>.Instance.IsGuide)
            {
                // On the first non-guide build, moves the view by two item heights: 2 × 500 =
                // 1000.
                this.scrollViewLoop_HeroLoopList.ChangePosition(this.scrollViewLoop_HeroLoopList.ChildSize.y * 2f);
            }

            this.isFirst = false;
        }

        /// <summary>
        /// Ignores which hero was clicked and recomputes the whole preview from ReturnHeroDatas.
        /// During a guide, a click also advances the guide one step.
        /// </summary>
        private void ClickHeroItem(HeroData heroData)
        {
            this.setProperty();
            if (Singleton<GuideManager>.Instance.IsGuide)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        private void sortList()
        {
            // Sets which sort buttons are visible before the popup and its background catcher
            // appear; tapping the background calls closeSort.
            this.setBottonState();
            this.gameObject_Sort.SetActive(true);
            this.gameButton_SortBg.gameObject.SetActive(true);
        }

        private void closeSort()
        {
            this.gameObject_Sort.SetActive(false);
            this.gameButton_SortBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// A hero counts as in a team if EditTeamNewModel lists any team for it, or if it has a
        /// positive tournament team ID. A null team list with no tournament team gives false.
        /// </summary>
        private bool IsInTeam(HeroData heroData)
        {
            List<int> teamIds = Singleton<EditTeamNewModel>.Instance.GetHeroInTeamList(heroData.ID, true);
            int toutnamentTeamID = HotSingleton<RaidsModel>.Instance.GetToutnamentTeamID(heroData.ID);
            if (toutnamentTeamID > 0)
            {
                if (teamIds == null)
                {
                    teamIds = new List<int>();
                }

                teamIds.Add(toutnamentTeamID);
            }

            return teamIds != null && teamIds.Count > 0;
        }

        private bool IsLocked(HeroData heroData)
        {
            return heroData.IsLock;
        }

        private bool IsInAllianceWarDefTeam(HeroData heroData)
        {
            return Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(heroData.ID, true);
        }

        private bool IsInifiniteTowerAssist(HeroData data)
        {
            return HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(data.ID);
        }

        /// <summary>
        /// The guide order replaces the saved sort; heroListSortType is left as it was and saved
        /// again by initHeroList.
        /// </summary>
        private void sortGuide()
        {
            this.heroDatasNoMy = EditTeamSortHeroUtil.sortByGuide(this.heroDatasNoMy);
            this.initHeroList();
        }

        /// <summary>
        /// Sorts the heroes from GetSortHeroDataList and the rest of heroDatasNoMy separately with
        /// the same rule, then appends the available ones after the rest. The Element and Name
        /// sorts follow the same pattern. It records the type and rebuilds the list.
        /// </summary>
        private void sortByPower()
        {
            List<HeroData> sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(sortHeroDataList);
            // Works on a new list for the heroes not returned by GetSortHeroDataList, so the two
            // groups never mix in one sort.
            List<HeroData> otherHeroes = ListUtil.Except(this.heroDatasNoMy, sortHeroDataList);
            otherHeroes = EditTeamSortHeroUtil.sortByPowerWithoutGuide(otherHeroes);
            otherHeroes.AddRange(sortHeroDataList);
            this.heroDatasNoMy = otherHeroes;
            this.heroListSortType = HeroListSortType.Power;
            this.initHeroList();
        }

        /// <summary>
        /// Same grouping as sortByPower, ordered with EditTeamSortHeroUtil.sortByElement.
        /// </summary>
        private void sortByElement()
        {
            List<HeroData> sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByElement(sortHeroDataList);
            List<HeroData> otherHeroes = ListUtil.Except(this.heroDatasNoMy, sortHeroDataList);
            otherHeroes = EditTeamSortHeroUtil.sortByElement(otherHeroes);
            otherHeroes.AddRange(sortHeroDataList);
            this.heroDatasNoMy = otherHeroes;
            this.heroListSortType = HeroListSortType.Element;
            this.initHeroList();
        }

        /// <summary>
        /// Same grouping as sortByPower, ordered with EditTeamSortHeroUtil.sortByName.
        /// </summary>
        private void sortByName()
        {
            List<HeroData> sortHeroDataList = this.GetSortHeroDataList();
            sortHeroDataList = EditTeamSortHeroUtil.sortByName(sortHeroDataList);
            List<HeroData> otherHeroes = ListUtil.Except(this.heroDatasNoMy, sortHeroDataList);
            otherHeroes = EditTeamSortHeroUtil.sortByName(otherHeroes);
            otherHeroes.AddRange(sortHeroDataList);
            this.heroDatasNoMy = otherHeroes;
            this.heroListSortType = HeroListSortType.Name;
            this.initHeroList();
        }

        /// <summary>
        /// Builds three blocks: remaining heroes with a class, then remaining heroes whose
        /// heroClass is 0, then the available heroes. Each block is sorted by
        /// SortHeroDataListByClass.
        /// </summary>
        private void sortByClass()
        {
            List<HeroData> sortHeroDataList = this.GetSortHeroDataList();
            this.SortHeroDataListByClass(sortHeroDataList);
            List<HeroData> otherHeroes = ListUtil.Except(this.heroDatasNoMy, sortHeroDataList);
            List<HeroData> noClassHeroes = ListUtil.FindAll<HeroData>(otherHeroes, (HeroData item) => item.ConfHero.heroClass == 0);
            this.SortHeroDataListByClass(noClassHeroes);
            List<HeroData> classHeroes = ListUtil.Except(otherHeroes, noClassHeroes);
            this.SortHeroDataListByClass(classHeroes);
            classHeroes.AddRange(noClassHeroes);
            classHeroes.AddRange(sortHeroDataList);
            this.heroDatasNoMy = classHeroes;
            this.heroListSortType = HeroListSortType.Class;
            this.initHeroList();
        }

        /// <summary>
        /// Sorts in place by TeamSort ascending, then heroClass ascending, then FightNum
        /// descending. For example, two heroes with equal TeamSort and class 2 put 5000 power
        /// before 3000.
        /// </summary>
        private void SortHeroDataListByClass(List<HeroData> heroDatas)
        {
            heroDatas.Sort(delegate(HeroData first, HeroData second)
            {
                int result = HeroData.TeamSort(first).CompareTo(HeroData.TeamSort(second));
                if (result != 0)
                {
                    return result;
                }

                result = first.ConfHero.heroClass.CompareTo(second.ConfHero.heroClass);
                if (result != 0)
                {
                    return result;
                }

                return second.FightNum.CompareTo(first.FightNum);
            });
        }

        /// <summary>
        /// Returns, in current order, the non-null candidates that pass all four checks: not on the
        /// alliance war defence team, not locked, in no team or tournament team, and not an
        /// infinite tower assist. The result is a new list; heroDatasNoMy is unchanged.
        /// </summary>
        private List<HeroData> GetSortHeroDataList()
        {
            List<HeroData> result = new List<HeroData>();
            for (int i = 0; i < this.heroDatasNoMy.Count; i++)
            {
                HeroData heroData = this.heroDatasNoMy[i];
                if (heroData != null && !this.IsInAllianceWarDefTeam(heroData) && !this.IsLocked(heroData) &&
                    !this.IsInTeam(heroData) && !this.IsInifiniteTowerAssist(heroData))
                {
                    result.Add(heroData);
                }
            }

            return result;
        }

        /// <summary>
        /// Reuses the first child of Rect_Hero as the target's card, or creates one when empty, so
        /// reopening does not stack cards. No click callback is given.
        /// </summary>
        private void setHeroInfo()
        {
            GameObject heroItemObject;
            if (this.Rect_Hero.childCount > 0)
            {
                heroItemObject = this.Rect_Hero.GetChild(0).gameObject;
            }
            else
            {
                heroItemObject = HeroItem_New.GetHeroItem(this.Rect_Hero.gameObject).gameObject;
            }

            heroItemObject.SetActive(true);
            HeroItem_New.GetByComponent(heroItemObject).IniUI(this.param.HeroData, OpenHeroInfoType.FROM_BARRACKS_LEVEL_UP,
                false, int.MaxValue, null, 0, HeroUseType.NONE, null, 0, 0, AssistLimitType.None, 0);
        }

        /// <summary>
        /// titleLv holds the level cap per rank, indexed by rank − 1. For example, titleLv [20, 40,
        /// 60] with rank 2 and level 35 gives 5. rank must lie between 1 and the array length.
        /// </summary>
        private void setCanAddLevel()
        {
            int[] titleLv = this.param.HeroData.ConfHero.titleLv;
            this.maxAddLevel = titleLv[this.param.HeroData.Dhero.rank - 1] - this.param.HeroData.Dhero.level;
        }

        /// <summary>
        /// Rebuilds the whole preview from ReturnHeroDatas: food cost, exp gained, skill-up chance,
        /// projected level, exp bar and projected stats. It keeps no running totals, so it is safe
        /// to call after any selection change. It sets levelUpNum, lerpExp, listHeroConf,
        /// confHeroUpLevel, ishavethree and the static IsMax, which heroUpgrade and the button rely
        /// on.
        /// </summary>
        private void setProperty()
        {
            this.listHeroConf.Clear();
            this.setCanAddLevel();
            this.Text_TokNum.text = PlayerModel.Instance.GetTokText("Food");
            // The label reads the live food text, while the bar uses the haveTok snapshot against
            // Max_Food.
            this.Slider_SliderFood.value = this.haveTok / (float) PlayerModel.Instance.Max_Food;
            ConfSkill conf = ConfSkill.Get(this.param.HeroData.ConfHero.specialSkill);
            CommonUtil.SetHeroSkillIcon(this.Image_SpecialSkill, conf.icon);
            this.m_needUnload.AddUnloadSprite(IconType.HERO_SPECIAL_SKILL);
            this.Text_SpecialSkillName.text = LanguageManager.Instance.GetLanguageText(conf.name);
            this.Text_SpecialSkillLevel.text = this.param.HeroData.Dhero.skillLevel.ToString();
            Color color;
            // The skill background is tinted with the HTML colour in the relation's
            // troopFrameColor; the parse result is not checked.
            ColorUtility.TryParseHtmlString(ConfRelation.Get(this.param.HeroData.ConfHero.relation).troopFrameColor,
                out color);
            this.Image_SkillBg.color = color;
            // Cost is cardFood of the target's current level row times the number selected. For
            // example, 100 × 3 = 300.
            this.Text_Selected.text = string.Format("{0}/{1}", Window_HeroLevelUpScript.ReturnHeroDatas.Count,
                this.canEatNums);
            this.Text_CostNums.text =
                (this.param.HeroData.ConfHeroUpLevel.cardFood * Window_HeroLevelUpScript.ReturnHeroDatas.Count)
                .ToString();
            // Red when the cost exceeds the food snapshot, white with nothing selected, green
            // otherwise. For example, a cost of 300 against 250 food is red.
            if (this.param.HeroData.ConfHeroUpLevel.cardFood * Window_HeroLevelUpScript.ReturnHeroDatas.Count >
                this.haveTok)
            {
                this.Text_CostNums.color = new Color32(208, 112, 109, byte.MaxValue);
            }
            else if (Window_HeroLevelUpScript.ReturnHeroDatas.Count == 0)
            {
                this.Text_CostNums.color = this.white;
            }
            else if (this.haveTok >=
                     this.param.HeroData.ConfHeroUpLevel.cardFood * Window_HeroLevelUpScript.ReturnHeroDatas.Count)
            {
                this.Text_CostNums.color = this.green;
            }

            int addLevel = 0;
            int addExp = 0;
            // Reset so a selection that no longer reaches a level does not keep the previous
            // remainder.
            this.lerpExp = 0;
            int highStarCount = 0;
            int skillUpRate = 0;
            for (int i = 0; i < Window_HeroLevelUpScript.ReturnHeroDatas.Count; i++)
            {
                if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star >= 3)
                {
                    highStarCount++;
                }

                // Once any selected hero with three or more stars has been counted, this stays
                // true for the rest of the loop.
                this.ishavethree = (highStarCount != 0);
                // Heroes whose ConfHero.exp is 1 take their exp from rows keyed by star, not from
                // their own level row.
                if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.exp == 1)
                {
                    if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation == 6)
                    {
                        // Relation 6 uses a key made by writing star and relation side by side, so
                        // star 3 gives 36. It never gets the relation bonus.
                        ConfHeroUpLevel confHeroUpLevel = ConfHeroUpLevel.Get(
                            int.Parse(string.Format("{0}{1}", Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star,
                                Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation)));
                        addExp += confHeroUpLevel.supplyExp;
                    }
                    else
                    {
                        // Other such heroes use the row keyed by star alone. A relation matching
                        // the target adds colorAdd percent, truncated; supplyExp 1000 with
                        // colorAdd 20 gives 1200.
                        ConfHeroUpLevel confHeroUpLevel2 =
                            ConfHeroUpLevel.Get(Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star);
                        if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation ==
                            this.param.HeroData.ConfHero.relation)
                        {
                            addExp += confHeroUpLevel2.supplyExp +
                                    (int) ((float) confHeroUpLevel2.supplyExp * (confHeroUpLevel2.colorAdd / 100f));
                        }
                        else
                        {
                            addExp += confHeroUpLevel2.supplyExp;
                        }
                    }
                }
                else if (Window_HeroLevelUpScript.ReturnHeroDatas[i].Dhero.breakCount > 0 &&
                         Window_HeroLevelUpScript.ReturnHeroDatas[i].Dhero.breakHeroLevel > 0)
                {
                    // Heroes with breakCount and breakHeroLevel above zero use ConfHeroBreakLevel
                    // keyed by star × 10000 + rank × 1000 + HeroLevel + breakHeroLevel. For
                    // example, 4, 2, 30 and 5 give 42035. A matching relation adds breakcolorAdd
                    // percent.
                    ConfHeroBreakLevel confHeroBreakLevel = ConfHeroBreakLevel.Get(
                        Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star * 10000 +
                        Window_HeroLevelUpScript.ReturnHeroDatas[i].Dhero.rank * 1000 +
                        Window_HeroLevelUpScript.ReturnHeroDatas[i].HeroLevel +
                        Window_HeroLevelUpScript.ReturnHeroDatas[i].Dhero.breakHeroLevel);
                    if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation ==
                        this.param.HeroData.ConfHero.relation)
                    {
                        addExp += confHeroBreakLevel.breaksupplyExp + (int) ((float) confHeroBreakLevel.breaksupplyExp *
                            (confHeroBreakLevel.breakcolorAdd / 100f));
                    }
                    else
                    {
                        addExp += confHeroBreakLevel.breaksupplyExp;
                    }
                }
                else if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation ==
                         this.param.HeroData.ConfHero.relation)
                {
                    // Any other hero supplies its own current level row's supplyExp, plus colorAdd
                    // percent when its relation matches the target's.
                    addExp += (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHeroUpLevel.supplyExp) + (int) (
                        (float) (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHeroUpLevel.supplyExp) *
                        (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHeroUpLevel.colorAdd / 100f));
                }
                else
                {
                    addExp += Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHeroUpLevel.supplyExp;
                }

                // Skill chance: the same hero sn adds 25, the same relation adds 2 per star,
                // anything else adds 1 per star. For example, two same-relation 3-star heroes give
                // 12.
                if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.sn == this.param.HeroData.ConfHero.sn)
                {
                    skillUpRate += 25;
                }
                else if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.relation ==
                         this.param.HeroData.ConfHero.relation)
                {
                    skillUpRate += Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star * 2;
                }
                else
                {
                    skillUpRate += Window_HeroLevelUpScript.ReturnHeroDatas[i].ConfHero.star;
                }

                // Rewritten on each pass, so after the loop it shows the full sum. With nothing
                // selected it keeps its old text, but the label is hidden further down.
                this.Text_AddExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", addExp);
            }

            this.lerpExp = addExp;
            // At the top rank with the level at that rank's cap, the chance is multiplied by 5,
            // then capped at 100. For example, 12 becomes 60 and 25 becomes 125, then 100.
            if (this.param.HeroData.ConfHero.maxTitle == this.param.HeroData.Dhero.rank && this.param.HeroData.HeroLevel ==
                this.param.HeroData.ConfHero.titleLv[this.param.HeroData.ConfHero.maxTitle - 1])
            {
                skillUpRate *= 5;
            }

            if (skillUpRate >= 100)
            {
                skillUpRate = 100;
            }

            // A maxed skill shows a fixed text instead of a percentage.
            if (this.param.HeroData.Dhero.skillLevel >= this.param.HeroData.ConfHero.skillMaxLv)
            {
                this.Text_SpecialSkillInfo.text =
                    LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_06");
            }
            else
            {
                this.Text_SpecialSkillInfo.text =
                    LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_07", skillUpRate);
            }

            // Runs before the early exit below, so the button state is updated even when no level
            // can be gained.
            this.levelUpButtonState();
            // No levels are left at this rank but the skill can still rise. It shows current
            // stats, hides every gain label, puts UI_Window_HeroLevelUp_13 on the exp bar and
            // stops, skipping the level projection and IsMax.
            if (this.maxAddLevel == 0 && this.param.HeroData.ConfHero.skillMaxLv > this.param.HeroData.Dhero.skillLevel)
            {
                this.Text_Attack.text = this.param.HeroData.Attack.ToString();
                this.Text_Defence.text = this.param.HeroData.Defence.ToString();
                this.Text_Hp.text = this.param.HeroData.Hp.ToString();
                this.Text_AddLevel.gameObject.SetActive(false);
                this.Text_AddExp.gameObject.SetActive(false);
                this.Text_AddAtt.gameObject.SetActive(false);
                this.Text_AddDef.gameObject.SetActive(false);
                this.Text_AddHp.gameObject.SetActive(false);
                this.Text_HeroLevel.text = this.param.HeroData.HeroLevel.ToString();
                this.Text_SliderExp.text =
                    LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                return;
            }

            // Not enough to reach the next level, so lerpExp becomes current exp plus the gain.
            // For example, 100 + 200 = 300 of 500.
            if (this.param.HeroData.Dhero.exp + addExp < this.param.HeroData.ConfHeroUpLevel.upgradeExp)
            {
                this.Text_AddLevel.gameObject.SetActive(false);
                this.lerpExp = addExp + this.param.HeroData.Dhero.exp;
            }
            else
            {
                // Otherwise the first level is taken: the gain minus what the current level still
                // needed. For example, exp 300 of 500 with a gain of 1200 leaves 1000.
                this.Text_AddLevel.gameObject.SetActive(true);
                addLevel = 1;
                this.lerpExp -= (this.param.HeroData.ConfHeroUpLevel.upgradeExp - this.param.HeroData.Dhero.exp);
                this.listHeroConf.Add(this.param.HeroData.ConfHeroUpLevel.upgradeExp);
                // For j from 1 to maxAddLevel, it looks up the row keyed by star, rank, 0 and the
                // two-digit level. Its upgradeExp is deducted when the remainder covers it: 1000
                // against 600 leaves 400 and adds a level.
                for (int j = 1; j <= this.maxAddLevel; j++)
                {
                    int level = this.param.HeroData.Dhero.level + j;
                    string levelKey;
                    // Levels below 10 get a leading zero so the key always has two level digits.
                    // For example, star 4, rank 2, level 7 gives 42007, and level 12 gives 42012.
                    if (level >= 10)
                    {
                        levelKey = string.Format("{0}{1}{2}{3}", this.param.HeroData.ConfHero.star,
                            this.param.HeroData.Dhero.rank, 0, level);
                    }
                    else
                    {
                        string levelText = string.Format("{0}{1}", 0, level);
                        levelKey = string.Format("{0}{1}{2}{3}", this.param.HeroData.ConfHero.star,
                            this.param.HeroData.Dhero.rank, 0, levelText);
                    }

                    ConfHeroUpLevel confHeroUpLevel = ConfHeroUpLevel.Get(int.Parse(levelKey));
                    if (this.lerpExp >= confHeroUpLevel.upgradeExp)
                    {
                        // A zero upgradeExp ends the walk, so no later rows are read.
                        if (confHeroUpLevel.upgradeExp == 0)
                        {
                            break;
                        }

                        this.listHeroConf.Add(confHeroUpLevel.upgradeExp);
                        this.lerpExp -= confHeroUpLevel.upgradeExp;
                        addLevel++;
                    }
                }
            }

            // The level text turns green only when this preview gains more levels than the
            // previous one.
            this.Text_HeroLevel.color = this.white;
            if (addLevel >= 1 && addLevel > this.levelUpNum)
            {
                this.Text_AddLevel.gameObject.SetActive(true);
                this.Text_HeroLevel.color = this.green;
            }

            // Stored for the next comparison and for heroUpgrade's local path.
            this.levelUpNum = addLevel;
            this.Text_AddLevel.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12", addLevel);

            // The projected level's row uses the same key scheme. A zero upgradeExp there sets the
            // static IsMax read by other windows and by the bar animation.
            int targetLevel = this.param.HeroData.Dhero.level + addLevel;
            string targetLevelKey;
            if (targetLevel >= 10)
            {
                targetLevelKey = string.Format("{0}{1}{2}{3}", this.param.HeroData.ConfHero.star,
                    this.param.HeroData.Dhero.rank, 0, targetLevel);
            }
            else
            {
                string paddedLevel = string.Format("{0}{1}", 0, targetLevel);
                targetLevelKey = string.Format("{0}{1}{2}{3}", this.param.HeroData.ConfHero.star,
                    this.param.HeroData.Dhero.rank, 0, paddedLevel);
            }

            this.confHeroUpLevel = ConfHeroUpLevel.Get(int.Parse(targetLevelKey));
            Window_HeroLevelUpScript.IsMax = (this.confHeroUpLevel.upgradeExp == 0);
            // After the first draw, the bar animates from the current exp through each threshold
            // in listHeroConf to lerpExp. On the first draw the text is set directly instead.
            if (!isFirstOpen)
            {
                this.sliderProgressScript.PlayNewAnim(addLevel, this.param.HeroData.Dhero.exp,
                    this.param.HeroData.ConfHeroUpLevel.upgradeExp, this.lerpExp, this.confHeroUpLevel.upgradeExp,
                    this.param.HeroData.Dhero.level, this.listHeroConf, Window_HeroLevelUpScript.IsMax);
            }
            else if (Window_HeroLevelUpScript.IsMax)
            {
                this.Text_SliderExp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_13");
                // At max, a full bar and the fixed text replace the "exp/needed" numbers.
                this.Slider_SliderExp.value = 1f;
            }
            else
            {
                this.Text_SliderExp.text = string.Format("{0}/{1}", this.lerpExp, this.confHeroUpLevel.upgradeExp);
            }

            // Gain labels show only with a selection, and stat gains only when at least one level
            // is gained.
            if (Window_HeroLevelUpScript.ReturnHeroDatas.Count > 0)
            {
                this.Text_AddExp.gameObject.SetActive(true);
                if (addLevel > 0)
                {
                    this.Text_Attack.color = this.green;
                    this.Text_Defence.color = this.green;
                    this.Text_Hp.color = this.green;
                    this.Text_AddAtt.gameObject.SetActive(true);
                    this.Text_AddDef.gameObject.SetActive(true);
                    this.Text_AddHp.gameObject.SetActive(true);
                }
            }
            else
            {
                this.Text_Attack.color = this.white;
                this.Text_Defence.color = this.white;
                this.Text_Hp.color = this.white;
                this.Text_AddExp.gameObject.SetActive(false);
                this.Text_AddAtt.gameObject.SetActive(false);
                this.Text_AddDef.gameObject.SetActive(false);
                this.Text_AddHp.gameObject.SetActive(false);
            }

            // Projected stats are the base values at current level plus addLevel, keeping rank and
            // break data.
            int baseAtk = BattleLogic.BattleLogicUtils.getBaseAtk(this.param.HeroData.ConfHero, this.param.HeroData.Dhero.rank,
                addLevel + this.param.HeroData.HeroLevel, this.param.HeroData.Dhero.breakCount,
                this.param.HeroData.Dhero.breakHeroLevel);
            int baseDef = BattleLogic.BattleLogicUtils.getBaseDef(this.param.HeroData.ConfHero, this.param.HeroData.Dhero.rank,
                addLevel + this.param.HeroData.HeroLevel, this.param.HeroData.Dhero.breakCount,
                this.param.HeroData.Dhero.breakHeroLevel);
            int baseHp = BattleLogic.BattleLogicUtils.getBaseHp(this.param.HeroData.ConfHero, this.param.HeroData.Dhero.rank,
                addLevel + this.param.HeroData.HeroLevel, this.param.HeroData.Dhero.breakCount,
                this.param.HeroData.Dhero.breakHeroLevel);
            // Adjusts the three projected values in place using grade and talents. The shown gains
            // are these minus the hero's current Attack, Defence and Hp.
            this.param.HeroData.InitTalentPro(this.param.HeroData.Dhero.grade, this.param.HeroData.Dhero.talents,
                ref baseAtk, ref baseDef, ref baseHp);
            this.Text_Attack.text = baseAtk.ToString();
            this.Text_Defence.text = baseDef.ToString();
            this.Text_Hp.text = baseHp.ToString();
            this.Text_AddAtt.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12",
                baseAtk - this.param.HeroData.Attack);
            this.Text_AddDef.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12",
                baseDef - this.param.HeroData.Defence);
            this.Text_AddHp.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_12",
                baseHp - this.param.HeroData.Hp);
        }

        /// <summary>
        /// Detaches itself from onFinished, stops the tween and sets the level label's scale back
        /// to 1.
        /// </summary>
        private void setAddLevelUT()
        {
            this.ut.onFinished -= this.setAddLevelUT;
            this.ut.enabled = false;
            this.Text_HeroLevel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Enabled only with at least one hero selected, and unless the hero is fully capped: level
        /// at the rank cap, rank at maxTitle and skill at skillMaxLv. A hero at its level cap can
        /// still be fed while its skill can rise.
        /// </summary>
        private void levelUpButtonState()
        {
            if (Window_HeroLevelUpScript.ReturnHeroDatas.Count > 0)
            {
                if (this.param.HeroData.HeroLevel >=
                    this.param.HeroData.ConfHero.titleLv[this.param.HeroData.Dhero.rank - 1] &&
                    this.param.HeroData.Dhero.rank == this.param.HeroData.ConfHero.maxTitle &&
                    this.param.HeroData.Dhero.skillLevel >= this.param.HeroData.ConfHero.skillMaxLv)
                {
                    this.GameButton_LevelUp.SetButtonEnable(false);
                    this.Text_HeroLevel.color = this.white;
                }
                else
                {
                    this.GameButton_LevelUp.SetButtonEnable(true);
                }
            }
            else
            {
                this.GameButton_LevelUp.SetButtonEnable(false);
                this.Text_HeroLevel.color = this.white;
            }
        }

        private void OnClickHeroUpgrade()
        {
            // Arms all three checks so each click starts the confirmation chain from the
            // beginning.
            this.checkHaveThree = true;
            this.checkInAllianceWarDefTeam = true;
            this.checkInMineWarTeam = true;
            this.sendHeroUpgrade();
        }

        /// <summary>
        /// Runs the checks in order: high-star feed, alliance war defence team, mine war team, then
        /// food. Each warning opens a confirmation whose Yes calls this method again. The flag is
        /// cleared before the dialog, so the repeat goes on to the next check. With an empty
        /// selection nothing happens.
        /// </summary>
        private void sendHeroUpgrade()
        {
            if (Window_HeroLevelUpScript.ReturnHeroDatas.Count > 0)
            {
                if (this.checkHaveThree)
                {
                    this.checkHaveThree = false;
                    if (this.ishavethree)
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                        {
                            YesAc = new Action(this.sendHeroUpgrade),
                            TitleID = LanguageManager.Instance.GetLanguageText("barracks_level_up_panel_title_001"),
                            InfoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_desc_001"),
                            YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                            NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                        }, null, -1, AlignType.Screen);
                        return;
                    }
                }

                if (this.checkInAllianceWarDefTeam)
                {
                    this.checkInAllianceWarDefTeam = false;
                    // One prompt covers the whole selection; the loop stops at the first hero
                    // found in the defence team.
                    for (int i = 0; i < Window_HeroLevelUpScript.ReturnHeroDatas.Count; i++)
                    {
                        if (Singleton<EditTeamNewModel>.Instance.IsInAllianceWarDefTeam(
                            Window_HeroLevelUpScript.ReturnHeroDatas[i].ID, false))
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                            {
                                YesAc = new Action(this.sendHeroUpgrade),
                                TitleID = LanguageManager.Instance.GetLanguageText(
                                    "barracks_level_up_panel_title_001"),
                                InfoID = LanguageManager.Instance.GetLanguageText(
                                    "alliance_war_chosen_war_hero_txt"),
                                YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                                NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                            }, null, -1, AlignType.Screen);
                            return;
                        }
                    }
                }

                if (this.checkInMineWarTeam)
                {
                    this.checkInMineWarTeam = false;
                    for (int j = 0; j < Window_HeroLevelUpScript.ReturnHeroDatas.Count; j++)
                    {
                        if (Singleton<EditTeamNewModel>.Instance.IsHeroInMineWarTeam(
                            Window_HeroLevelUpScript.ReturnHeroDatas[j].ID))
                        {
                            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
                            {
                                YesAc = new Action(this.sendHeroUpgrade),
                                TitleID = LanguageManager.Instance.GetLanguageText(
                                    "barracks_level_up_panel_title_001"),
                                InfoID =
                                    LanguageManager.Instance.GetLanguageText("UI_Windows_Minewar_hero_in_use"),
                                YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                                NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001")
                            }, null, -1, AlignType.Screen);
                            return;
                        }
                    }
                }

                // The shortfall is cost minus the food snapshot; for example, 300 − 250 = 50. The
                // gem price comes from GetLackTokForGem. Accepting runs cSExchangeFunc with the
                // chosen items instead of heroUpgrade.
                if (this.haveTok < this.param.HeroData.ConfHeroUpLevel.cardFood *
                    Window_HeroLevelUpScript.ReturnHeroDatas.Count)
                {
                    int lackTokForGem =
                        PlayerModel.Instance.GetLackTokForGem(
                            this.param.HeroData.ConfHeroUpLevel.cardFood *
                            Window_HeroLevelUpScript.ReturnHeroDatas.Count - this.haveTok,
                            PlayerModel.Instance.TableFood);
                    WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                    {
                        Callback = delegate(List<DItemUse> useitems)
                        {
                            this.cSExchangeFunc(useitems);
                        },
                        ConfGameResourceSn = 2,
                        NeedGemNum = lackTokForGem,
                        LackTokenNum = this.param.HeroData.ConfHeroUpLevel.cardFood *
                                       Window_HeroLevelUpScript.ReturnHeroDatas.Count - (int)this.haveTok,
                        NeedTokenNum = this.param.HeroData.ConfHeroUpLevel.cardFood *
                                       Window_HeroLevelUpScript.ReturnHeroDatas.Count
                    }, null, -1, AlignType.Screen);
                    return;
                }

                this.heroUpgrade();
            }
        }

        /// <summary>
        /// Sets the static IsNormalHeroLevelUp flag and builds a request with the target ID and the
        /// feed IDs.
        /// </summary>
        private void heroUpgrade()
        {
            Window_HeroLevelUpScript.IsNormalHeroLevelUp = true;
            CSHeroUpgrade cshero = new CSHeroUpgrade();
            cshero.targetId = this.param.HeroData.ID;
            for (int i = 0; i < Window_HeroLevelUpScript.ReturnHeroDatas.Count; i++)
            {
                cshero.useIds.Add(Window_HeroLevelUpScript.ReturnHeroDatas[i].ID);
            }

            // With local guide data, it applies the preview directly to the target's DHero instead
            // of sending: level plus levelUpNum and exp set to lerpExp, then the success handler
            // runs.
            if (GuideOfflineManager.IsUseLocalData())
            {
                DHero dHero = this.param.HeroData.Dhero;
                dHero.level += this.levelUpNum;
                dHero.exp = this.lerpExp;
                SCHeroHandler.SCHeroUpgradeSuccessful(dHero);
            }
            else
            {
                Functions.Net.Send(cshero, true);
            }

            // Either way, this window stops listening to HeroModel updates. OnClose removes the
            // handler again, which a C# event accepts without effect.
            HeroModel.Instance.OnUpdate -= this.refreshUI;
        }

        /// <summary>
        /// Passes the target ID first and the feed IDs after it, as longs, with the chosen items,
        /// to HomeModel.CSExchangeFunc with the constant 9.
        /// </summary>
        private void cSExchangeFunc(List<DItemUse> list)
        {
            List<long> heroIds = new List<long>
            {
                (long) this.param.HeroData.ID
            };
            for (int i = 0; i < Window_HeroLevelUpScript.ReturnHeroDatas.Count; i++)
            {
                heroIds.Add((long) Window_HeroLevelUpScript.ReturnHeroDatas[i].ID);
            }

            Singleton<HomeModel>.Instance.CSExchangeFunc(9, heroIds, list);
        }

        /// <summary>
        /// On any hero update, it rebuilds and resorts the candidate list and drops the updated
        /// hero from the selection. It then recomputes the preview and redraws any pooled list item
        /// whose ID matches.
        /// </summary>
        private void refreshUI(HeroData data)
        {
            this.setData();
            for (int i = 0; i < Window_HeroLevelUpScript.ReturnHeroDatas.Count; i++)
            {
                if (Window_HeroLevelUpScript.ReturnHeroDatas[i].ID == data.ID)
                {
                    Window_HeroLevelUpScript.ReturnHeroDatas.RemoveAt(i);
                }
            }

            this.setProperty();
            // Only the pooled children are checked, so an updated hero that is not currently bound
            // to an item is redrawn when it scrolls into view.
            for (int j = 0; j < this.scrollViewLoop_HeroLoopList.content.childCount; j++)
            {
                HeroItem_New heroItem =
                    HeroItem_New.GetByComponent(this.scrollViewLoop_HeroLoopList.content.GetChild(j).gameObject);
                if (heroItem.ID == data.ID)
                {
                    heroItem.IniUI(data, OpenHeroInfoType.FROM_BARRACKS_LEVEL_UP, true, int.MaxValue,
                        this.ClickHeroItem, 0, HeroUseType.NONE, null, 0, 0, AssistLimitType.None, 0);
                }
            }
        }

        /// <summary>
        /// Hides all eight sort buttons, then, for the active type, shows its Or button and the
        /// plain buttons of the other three. There is no case for any other type, which would leave
        /// all eight hidden.
        /// </summary>
        private void setBottonState()
        {
            this.gameButton_SortByPower.gameObject.SetActive(false);
            this.gameButton_SortByElement.gameObject.SetActive(false);
            this.gameButton_SortByName.gameObject.SetActive(false);
            this.gameButton_SortByClass.gameObject.SetActive(false);
            this.gameButton_SortByPowerOr.gameObject.SetActive(false);
            this.gameButton_SortByElementOr.gameObject.SetActive(false);
            this.gameButton_SortByNameOr.gameObject.SetActive(false);
            this.gameButton_SortByClassOr.gameObject.SetActive(false);
            if (this.heroListSortType == HeroListSortType.Power)
            {
                this.gameButton_SortByPowerOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (this.heroListSortType == HeroListSortType.Element)
            {
                this.gameButton_SortByElementOr.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (this.heroListSortType == HeroListSortType.Name)
            {
                this.gameButton_SortByNameOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByClass.gameObject.SetActive(true);
            }
            else if (this.heroListSortType == HeroListSortType.Class)
            {
                this.gameButton_SortByClassOr.gameObject.SetActive(true);
                this.gameButton_SortByElement.gameObject.SetActive(true);
                this.gameButton_SortByPower.gameObject.SetActive(true);
                this.gameButton_SortByName.gameObject.SetActive(true);
            }
        }

        //物品升级
        private void onHandleUseItem()
        {
            // Does nothing while HeroLevelUpByItemSwitch is off, even though the button is already
            // hidden in that case by initUI.
            if (Singleton<ApplicationModel>.Instance.HeroLevelUpByItemSwitch)
            {
                // A hero at its current rank's level cap gets the promote_item_des2 error tip
                // instead of the item window.
                if (param.HeroData.HeroLevel >= param.HeroData.ConfHero.titleLv[param.HeroData.Dhero.rank - 1])
                {
                    TipManager.Instance.ShowErrorTip("promote_item_des2");
                }
                else
                {
                    WindowManager.ShowWindow(7311, new Window_LevelUpUseItem.Param()
                    {
                        HeroData = param.HeroData
                    }, null, -1, AlignType.Screen);
                }
            }
        }

        //粮草的提示
        private void onHandleFoodTips()
        {
            // Shows the food tip with the maximum food as a formatted number, placed 0.4 right of
            // and 0.8 below the food button's world position.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food", null),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Food",
                    NumHelper.ToNumberString((int) PlayerModel.Instance.Max_Food)),
                new Vector2(GameButton_Food.transform.position.x + 0.4f,
                    GameButton_Food.transform.position.y - 0.8f));
        }
    }
}
