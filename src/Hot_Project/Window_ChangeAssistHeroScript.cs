/*
 * Lets the player choose a hero for an assist seat and confirm it with a request to the infinite
 * tower model. OnInit looks up the widgets once and wires the buttons. OnOpen reads a Param, shows
 * either an attribute bonus or a skill text plus an optional hero limit, previews the seated hero,
 * and loads and sorts every non-trainer hero into a looping scroll list. Clicking a list entry
 * updates the preview and redraws the list in place. The static SelectHeroDatas is filled on open
 * and cleared on close.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Hot_Project
{
    public class Window_ChangeAssistHeroScript : UIWindow
    {
        /// <summary>
        /// Upper bound on how many list item objects SetHeroList creates up front; with fewer
        /// heroes only that many are made.
        /// </summary>
        int loopNumber = 20;
        /// <summary>
        /// Working hero list; every sort method replaces it, and the list callbacks index into it
        /// by position.
        /// </summary>
        List<HeroData> heroDatas = new List<HeroData>();

        #region Variable
        GameButton gameButton_SortSelect;
        GameButton gameButton_SortBg;
        GameObject gameObject_Sort;
        GameButton gameButton_SortByPower;
        GameButton gameButton_SortByElement;
        GameButton gameButton_SortByName;
        GameButton gameButton_SortByClass;
        GameButton gameButton_SortByPowerOr;
        GameButton gameButton_SortByElementOr;
        GameButton gameButton_SortByNameOr;
        GameButton gameButton_SortByClassOr;
        GameObject Rect_Attribute = null;
        GameObject Rect_Impact = null;
        GameObject Rect_Empty = null;
        GameObject Rect_Limit = null;
        GameButton GameButton_Add = null;
        GameButton GameButton_OK = null;
        GameButton GameButton_Close = null;
        ScrollViewLoop scrollViewLoop_HeroLoopList;
        UTweenPosition UTweenTroopPosition_Bottom;
        TextMeshProUGUI Text_Attack = null;
        TextMeshProUGUI Text_Defence = null;
        TextMeshProUGUI Text_Hp = null;
        TextMeshProUGUI Text_Attribute = null;
        TextMeshProUGUI Text_Impact = null;
        TextMeshProUGUI Text_Limit = null;

        /// <summary>
        /// Makes OnAddBtnClick play the slide-in tween only once per open; OnOpen sets it back to
        /// false.
        /// </summary>
        bool bottomPanelActive = false;
        InfiniteTowerAssistSeatItemData m_SeatItemData;
        ConfAssistAttribute m_ConfAssistAttribute;
        /// <summary>
        /// Chosen in OnOpen from the config: Attribute when assistAttribute is positive, else Skill
        /// when assistSkill is positive, else Undefined.
        /// </summary>
        AssistType m_Type = AssistType.Undefined;
        /// <summary>
        /// Taken from the config's skillType with its matching skillCondition value; both are
        /// passed to every list item and to SortByInfiniteTower.
        /// </summary>
        AssistLimitType m_LimitType;
        int m_LimitValue;
        /// <summary>
        /// The hero currently previewed and the one OK submits; null means the seat is shown empty
        /// and OK is disabled.
        /// </summary>
        HeroData m_HeroData;
        GameObject heroItemGo;
        /// <summary>
        /// Kept for the life of this window object, so reopening it reapplies the last sort chosen.
        /// </summary>
        HeroListSortType heroListSortType;

        /// <summary>
        /// Data expected in the window's Data on open; any other type skips all seat setup and only
        /// the list is sorted and filled.
        /// </summary>
        public class Param
        {
            public ConfAssistAttribute confAssistAttribute;
            public InfiniteTowerAssistSeatItemData seatItemData;
        }

        /// <summary>
        /// Decides which detail panel is shown and whether UpdateHeroItem writes the attack,
        /// defence and hp bonus texts.
        /// </summary>
        enum AssistType
        {
            Undefined = 0,  // 未定义
            Attribute,      // 属性
            Skill,          // 技能
        }
        /// <summary>
        /// Public and static, so it is shared across instances; OnOpen adds the seated hero's ID
        /// and OnClose empties it.
        /// </summary>
        public static List<int> SelectHeroDatas = new List<int>();
        #endregion

        #region Override
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            GameButton_OK = FindChildComponent<GameButton>("Rect_AssistInfo/Image_Bg/GameButton_OK");
            GameButton_Close = FindChildComponent<GameButton>("Rect_AssistInfo/Image_Bg/Rect_Top/GameButton_Close");
            gameObject_Sort = FindChild("gameObject_Sort");
            gameButton_SortBg = FindChildComponent<GameButton>("gameButton_SortBg");
            gameButton_SortSelect = FindChildComponent<GameButton>("Rect_HeroBottom/Image_Bg/Rect_SortList/gameButton_SortSelect");
            gameButton_SortByPower = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
            gameButton_SortByElement = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
            gameButton_SortByName = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
            gameButton_SortByPowerOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
            gameButton_SortByElementOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
            gameButton_SortByNameOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");
            gameButton_SortByClassOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");
            gameButton_SortByClass = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");

            // Animation is turned off on all eight sort buttons in the dropdown.
            gameButton_SortByPower.IsPlayAnim = false;
            gameButton_SortByElement.IsPlayAnim = false;
            gameButton_SortByName.IsPlayAnim = false;
            gameButton_SortByPowerOr.IsPlayAnim = false;
            gameButton_SortByElementOr.IsPlayAnim = false;
            gameButton_SortByNameOr.IsPlayAnim = false;
            gameButton_SortByClass.IsPlayAnim = false;
            gameButton_SortByClassOr.IsPlayAnim = false;

            gameButton_SortSelect.onEnableClick.AddListener(sortList);
            gameButton_SortBg.onEnableClick.AddListener(closeSort);
            gameButton_SortByPower.onEnableClick.AddListener(sortByPower);
            gameButton_SortByElement.onEnableClick.AddListener(sortByElement);
            gameButton_SortByName.onEnableClick.AddListener(sortByName);
            // Each sort has a plain button and an "Or" button bound to the same handler;
            // setBottonState decides which of the pair is visible.
            gameButton_SortByPowerOr.onEnableClick.AddListener(sortByPower);
            gameButton_SortByElementOr.onEnableClick.AddListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.AddListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.AddListener(sortByClass);
            gameButton_SortByClass.onEnableClick.AddListener(sortByClass);

            Rect_Attribute = FindChild("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Attribute");
            Rect_Impact = FindChild("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Impact");
            heroItemGo = FindChild("Rect_AssistInfo/Image_Bg/Image_Bg/HeroItem");
            Rect_Empty = FindChild("Rect_AssistInfo/Image_Bg/Image_Bg/Rect_Empty");
            Rect_Limit = FindChild("Rect_AssistInfo/Image_Bg/Image_Bg/Image");
            GameButton_Add = FindChildComponent<GameButton>("Rect_AssistInfo/Image_Bg/Image_Bg/Rect_Empty");
            Text_Attack = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Attribute/Image_Attack/Text_Attack");
            Text_Defence = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Attribute/Image_Defence/Text_Defence");
            Text_Hp = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Attribute/Image_Hp/Text_Hp");
            Text_Attribute = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Attribute/Text_Attribute");
            Text_Impact = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Rect_Details/Rect_Impact/Text_Impact");
            Text_Limit = FindChildComponent<TextMeshProUGUI>("Rect_AssistInfo/Image_Bg/Image_Bg/Image/Text_Limit");

            GameObject Rect_HeroBottom = FindChild("Rect_HeroBottom");
            scrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("Image_Bg/scrollViewLoop_HeroLoopList", Rect_HeroBottom);
            UTweenTroopPosition_Bottom = FindChildComponent<UTweenPosition>("Image_Bg", Rect_HeroBottom);

            GameButton_OK.onEnableClick.AddListener(OnOKBtnClick);
            GameButton_Close.onEnableClick.AddListener(OnCloseBtnClick);
            GameButton_Add.onEnableClick.AddListener(OnAddBtnClick);

            //Guide
            Singleton<GuideManager>.Instance.Remove(1270003);
            Singleton<GuideManager>.Instance.Add(1270003, GameButton_Add.transform.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Remove(1270004);
            Singleton<GuideManager>.Instance.Add(1270004, UTweenTroopPosition_Bottom.transform.GetComponent<RectTransform>());
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // Closes the bottom panel for every open: the guard flag is cleared and the tween is
            // rewound to its start.
            bottomPanelActive = false;
            UTweenTroopPosition_Bottom.ResetToBeginning();

            heroDatas = new List<HeroData>(GetHeroDataListNoTrainer());
            if (Data is Param param)
            {
                m_SeatItemData = param.seatItemData;
                m_ConfAssistAttribute = param.confAssistAttribute;

                // The hero already in the seat is added to the shared selection list before the
                // config is checked.
                if (m_SeatItemData.heroData != null)
                {
                    SelectHeroDatas.Add(m_SeatItemData.heroData.ID);
                }
                // A missing or invalid config logs an error and returns early, which also skips
                // the hero preview and the sort and list fill below.
                if (m_ConfAssistAttribute == null)
                {
                    HotLogUtil.LogError(string.Format("config assist is null in assist {0}", m_SeatItemData.assistID));
                    return;
                }
                if (m_ConfAssistAttribute.assistAttribute > 0)
                {
                    m_Type = AssistType.Attribute;
                    Rect_Attribute.SetActive(true);
                    Rect_Impact.SetActive(false);
                    // The localized description is a format string and receives the bonus value as
                    // its argument.
                    Text_Attribute.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfAssistAttribute.assistDesc), m_ConfAssistAttribute.assistAttribute);
                }
                else if (m_ConfAssistAttribute.assistSkill > 0)
                {
                    m_Type = AssistType.Skill;
                    Rect_Attribute.SetActive(false);
                    Rect_Impact.SetActive(true);
                    ConfSkill skill = ConfSkill.Get(m_ConfAssistAttribute.assistSkill);
                    if (skill == null)
                    {
                        // With no skill config found, the effect text is hidden and is not
                        // re-enabled here on a later open.
                        Text_Impact.gameObject.SetActive(false);
                    }
                    else
                    {
                        Text_Impact.text = LanguageManager.Instance.GetLanguageText(skill.des);
                    }
                }
                else
                {
                    m_Type = AssistType.Undefined;
                    HotLogUtil.LogError(string.Format("config assist {0} is invaild!", m_ConfAssistAttribute.sn));
                    return;
                }

                // The limit row appears only for a limit type other than None, and its text is the
                // localized skillDesc with skillCondition put in.
                m_LimitType = (AssistLimitType)m_ConfAssistAttribute.skillType;
                if (m_LimitType != AssistLimitType.None)
                {
                    Rect_Limit.gameObject.SetActive(true);

                    m_LimitValue = m_ConfAssistAttribute.skillCondition;
                    Text_Limit.text = string.Format(LanguageManager.Instance.GetLanguageText(m_ConfAssistAttribute.skillDesc), m_LimitValue);
                }
                else
                {
                    Rect_Limit.gameObject.SetActive(false);
                }


                // Shows the seated hero, or the empty state when the seat has no hero.
                UpdateHeroItem(m_SeatItemData.heroData);
            }

            // Reapplies the stored sort; any value other than Element, Name or Class, the default
            // included, falls back to power.
            if (heroListSortType == HeroListSortType.Element)
            {
                sortByElement();
            }
            else if (heroListSortType == HeroListSortType.Name)
            {
                sortByName();
            }
            else if (heroListSortType == HeroListSortType.Class)
            {
                sortByClass();
            }
            else
            {
                sortByPower();
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Empties the static list that OnOpen filled so IDs do not carry into the next open.
            SelectHeroDatas.Clear();

            // Stops any DOTween tweens whose target is the bottom panel component.
            UTweenTroopPosition_Bottom.DOKill();
        }
        #endregion

        /// <summary>
        /// Updates the preview slot and the OK button to match heroData, and for attribute assists
        /// shows the bonus the hero would give.
        /// </summary>
        void UpdateHeroItem(HeroData heroData)
        {
            m_HeroData = heroData;

            // Empty seat: shows the add placeholder, disables OK and, for attribute assists, puts
            // white "()" placeholders in the stat texts.
            if (heroData == null)
            {
                Rect_Empty.SetActive(true);
                heroItemGo.SetActive(false);
                GameButton_OK.SetButtonEnable(false);

                if (m_Type == AssistType.Attribute)
                {
                    Text_Attack.color = Color.white;
                    Text_Defence.color = Color.white;
                    Text_Hp.color = Color.white;
                    Text_Attack.text = "()";
                    Text_Defence.text = "()";
                    Text_Hp.text = "()";
                }
                return;
            }

            Rect_Empty.SetActive(false);
            heroItemGo.SetActive(true);
            GameButton_OK.SetButtonEnable(true);

            if (m_Type == AssistType.Attribute)
            {
                // assistAttribute is a percentage: with 20 the rate is 0.2, so a hero with 1234
                // attack shows "(246)", since 246.8 is truncated by the int cast.
                float assistRate = m_ConfAssistAttribute.assistAttribute * 0.01f;
                Text_Attack.color = Color.green;
                Text_Defence.color = Color.green;
                Text_Hp.color = Color.green;
                Text_Attack.text = string.Format("({0})", (int)(heroData.Attack * assistRate));
                Text_Defence.text = string.Format("({0})", (int)(heroData.Defence * assistRate));
                Text_Hp.text = string.Format("({0})", (int)(heroData.Hp * assistRate));
            }

            RaidsHeroItemInfoScript raidsHeroItemInfoScript = RaidsHeroItemInfoScript.GetByComponent(heroItemGo);
            // OnAddBtnClick is passed in too, so the preview item can also open the bottom panel.
            raidsHeroItemInfoScript.IniUI(heroData, OpenHeroInfoType.AssistList, OpenHeroInfoFrom.Undefined,OnAddBtnClick);
        }

        /// <summary>
        /// Sets up the looping scroll view for the current heroDatas and stores the sort type
        /// through CommonUtil; it also closes the sort dropdown.
        /// </summary>
        void SetHeroList(bool isResetList = true)
        {
            CommonUtil.SetHeroListSortType(heroListSortType);
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
            scrollViewLoop_HeroLoopList.LoopState = true;
            scrollViewLoop_HeroLoopList.GroupSize = 5;
            scrollViewLoop_HeroLoopList.MaxCount = heroDatas.Count;
            scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            scrollViewLoop_HeroLoopList.ChildSize = new Vector2(205, 500);

            // Creates only the missing items up to min(loopNumber, count), reusing existing
            // children; for example 35 heroes give 20 items and 8 heroes give 8.
            int iniNumber = loopNumber > heroDatas.Count ? heroDatas.Count : loopNumber;
            for (int i = 0; i < iniNumber; i++)
            {
                if (i >= scrollViewLoop_HeroLoopList.content.childCount)
                {
                    HeroItem_New heroItem = HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject);
                    heroItem.gameObject.SetActive(true);
                }
            }
            scrollViewLoop_HeroLoopList.OnUpdateItem = this.UpdateAllHeroItemInfo;
            // A reset starts at index 0; otherwise the start is UpIndex times GroupSize, so
            // UpIndex 3 with GroupSize 5 gives 15.
            scrollViewLoop_HeroLoopList.InitScrollView(isResetList ? 0 : scrollViewLoop_HeroLoopList.UpIndex * scrollViewLoop_HeroLoopList.GroupSize, true, isResetList);
        }

        /// <summary>
        /// Fills one pooled item for the given list index; an index past the end of heroDatas hides
        /// the item and passes null to it.
        /// </summary>
        void UpdateAllHeroItemInfo(int index, GameObject item)
        {
            item.name = (index + 1).ToString();
            HeroData heroData = null;
            if (heroDatas.Count > index)
            {
                heroData = heroDatas[index];
                item.SetActive(true);
            }
            else
            {
                heroData = null;
                item.SetActive(false);
            }
            HeroItem_New heroItem = HeroItem_New.GetByComponent(item);
            // The limit type and value are passed so each item can be shown against the seat's
            // limit, and OnClickListHero is its click callback.
            heroItem.IniUI(heroData, OpenHeroInfoType.AssistList, true, int.MaxValue, OnClickListHero, 0, HeroUseType.NONE, null, 0, 0, m_LimitType, m_LimitValue);
        }

        /// <summary>
        /// Redraws without resetting, so the list stays at its position while the preview changes.
        /// </summary>
        void OnClickListHero(HeroData heroData)
        {
            UpdateHeroItem(heroData);
            SetHeroList(false);
        }

        #region Sort
        /// <summary>
        /// Opens the sort dropdown and its background catcher after choosing which buttons to show.
        /// </summary>
        void sortList()
        {
            setBottonState();
            gameObject_Sort.SetActive(true);
            gameButton_SortBg.gameObject.SetActive(true);
        }
        /// <summary>
        /// Hides all eight buttons, then shows the "Or" button for the current sort and the plain
        /// buttons for the other three; for example Name shows NameOr, Element, Power and Class. If
        /// no type matches, all stay hidden.
        /// </summary>
        void setBottonState()
        {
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
                return;
            }
            if (heroListSortType == HeroListSortType.Element)
            {
                gameButton_SortByElementOr.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByName.gameObject.SetActive(true);
                gameButton_SortByClass.gameObject.SetActive(true);
                return;
            }
            if (heroListSortType == HeroListSortType.Name)
            {
                gameButton_SortByNameOr.gameObject.SetActive(true);
                gameButton_SortByElement.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByClass.gameObject.SetActive(true);
                return;
            }
            if (heroListSortType == HeroListSortType.Class)
            {
                gameButton_SortByClassOr.gameObject.SetActive(true);
                gameButton_SortByElement.gameObject.SetActive(true);
                gameButton_SortByPower.gameObject.SetActive(true);
                gameButton_SortByName.gameObject.SetActive(true);
                return;
            }
        }
        void closeSort()
        {
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
        }
        /// <summary>
        /// Each sort runs the base sort, then the two tower reorderings on its result, stores the
        /// type and rebuilds the list from the top.
        /// </summary>
        void sortByElement()
        {

            heroDatas = EditTeamSortHeroUtil.sortByElement(heroDatas);
            // The tower helpers read the heroDatas field, so each result must be assigned back
            // before the next step runs.
            heroDatas = SortByBabylonTower();
            heroDatas = SortByInfiniteTower();

            heroListSortType = HeroListSortType.Element;
            SetHeroList();
            closeSort();
        }
        void sortByName()
        {
            heroDatas = EditTeamSortHeroUtil.sortByName(heroDatas);
            heroDatas = SortByBabylonTower();
            heroDatas = SortByInfiniteTower();
            heroListSortType = HeroListSortType.Name;
            SetHeroList();
            closeSort();
        }
        void sortByClass()
        {
            heroDatas = EditTeamSortHeroUtil.sortByClass(heroDatas);
            heroDatas = SortByBabylonTower();
            heroDatas = SortByInfiniteTower();
            heroListSortType = HeroListSortType.Class;
            SetHeroList();
            closeSort();
        }
        void sortByPower()
        {
            heroDatas = EditTeamSortHeroUtil.sortByPower(heroDatas);
            heroDatas = SortByBabylonTower();
            heroDatas = SortByInfiniteTower();
            heroListSortType = HeroListSortType.Power;
            SetHeroList();
            closeSort();
        }

        /// <summary>
        /// Passes heroDatas and the fixed arguments 1801 and 0 to the shared Babylon tower ordering
        /// helper.
        /// </summary>
        List<HeroData> SortByBabylonTower()
        {
            return EditTeamSortHeroUtil.SortByBabylonTower(heroDatas, 1801, 0);
        }

        /// <summary>
        /// Reorders by the seat's limit type and value, so the ordering depends on the config
        /// loaded in OnOpen.
        /// </summary>
        List<HeroData> SortByInfiniteTower()
        {
            return HotEditTeamSortHeroUtil.SortByInfiniteTower(heroDatas, m_LimitType, m_LimitValue);
        }

        #endregion

        #region Operate

        /// <summary>
        /// Slides the bottom hero list in once per open and, while the guide's IsAccwiz is set,
        /// moves the guide to its next step.
        /// </summary>
        void OnAddBtnClick()
        {
            if (bottomPanelActive)
                return;

            bottomPanelActive = true;
            UTweenTroopPosition_Bottom.PlayForward();
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        void OnOKBtnClick()
        {
            // The assist request is sent only when a hero is previewed; the window hides in either
            // case.
            if (m_HeroData != null)
                HotSingleton<InfiniteTowerModel>.Instance.RequestSetAssist(m_SeatItemData, m_HeroData.ID);
            this.Hide();
        }

        void OnCloseBtnClick()
        {
            this.Hide();
        }
        #endregion
        #region GetData
        /// <summary>
        /// Builds a new list of every hero except null entries, entries without ConfHero and
        /// trainer cards, keeping the model's order.
        /// </summary>
        private List<HeroData> GetHeroDataListNoTrainer()
        {
            var datas = HeroModel.Instance.GetAllValues();
            List<HeroData> heroListNoTrainer = new List<HeroData>();
            for (int i = 0; i < datas.Length; i++)
            {
                var data = datas[i];
                if (data != null && data.ConfHero != null && !HeroModel.Instance.IsTrainerCard(data))
                {
                    heroListNoTrainer.Add(data);
                }
            }
            return heroListNoTrainer;
        }
        #endregion
    }
}
