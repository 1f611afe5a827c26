/*
 * Shows the player's heroes in a looping scroll list of five per row, lets the player re-sort it,
 * and sends a tap on a hero to a different window depending on the current click mode. OnInit
 * looks up the child components once. OnData reads the parameter, rebuilds and filters heroDatas,
 * sorts it, and registers the button listeners and the HeroModel.OnUpdate handler; OnClose removes
 * them again. Every sort path replaces heroDatas and then calls initHeroList, which rebuilds the
 * scroll view; UpdateHeroItemInfo then fills each cell from heroDatas by index. clickHeroType is
 * shared state: OnOpen picks the bottom bar from it, ClickHero branches on it, and the level-up
 * and cancel buttons change it while tweening the two bars.
 */
using System;
using System.Collections.Generic;
namespace Hot_Project;

public class Window_HotHeroListScript : UIWindow
{
	private GameButton gameButton_Close;
	private GameButton gameButton_SortSelect;
	private TMPro.TextMeshProUGUI text_HeroNums;
	private GameButton gameButton_LevelUp;
	private GameButton gameButton_EditTeam;
	private UnityEngine.Transform transform_HeroListConent;
	private ScrollViewLoop scrollViewLoop_HeroLoopList;
	private UnityEngine.GameObject gameObject_Sort;
	private GameButton gameButton_SortByPower;
	private GameButton gameButton_SortByElement;
	private GameButton gameButton_SortByName;
	private GameButton gameButton_SortByClass;
	private GameButton gameButton_SortByAssist;
	private GameButton gameButton_SortBg;
	private GameButton gameButton_SortByPowerOr;
	private GameButton gameButton_SortByElementOr;
	private GameButton gameButton_SortByNameOr;
	private GameButton gameButton_SortByClassOr;
	private GameButton gameButton_SortByAssistOr;
	private GameButton GameButton_Cancel;
	private TMPro.TextMeshProUGUI Text_CancelDesc;
	private UTweenPosition Rect_Bottom;
	private UTweenPosition Rect_Cancel;
	/// <summary>
	/// Last sort applied. initHeroList saves it through CommonUtil.SetHeroListSortType, and
	/// setBottonState reads it to decide which "Or" button marks the current choice.
	/// </summary>
	private HeroListSortType heroListSortType;
	/// <summary>
	/// Starts from the window parameter. startLevelUp and startCancelUp change it while the window
	/// is open, so ClickHero always acts on the latest mode.
	/// </summary>
	private OnClickHeroType clickHeroType;
	private ItemData itemData;
	/// <summary>
	/// The list the scroll view shows. A cell's index is its position in this list, so any reorder
	/// must be followed by initHeroList.
	/// </summary>
	private List<HeroData> heroDatas = new List<HeroData>();
	/// <summary>
	/// Kept after OnData so that ClickHero can read ItemData and pass the same parameter on to
	/// WindowMemoryManager.
	/// </summary>
	private Window_HeroListScript.Param param;
	/// <summary>
	/// Heights of the sort panel without and with the assist-sort row; sortList picks one based on
	/// IsSortByAssistActive.
	/// </summary>
	private const int gameObject_Sort_Height_Without_SortByAssist = 527;
	private const int gameObject_Sort_Height_With_SortByAssist = 650;
	protected override bool IsFullScreen
	{
		get
		{
			return true;
		}
	}
	/// <summary>
	/// initData runs here, before OnData, because OnData and OnOpen use the fields it fills.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();
		initData();
	}
	protected override void OnData()
	{
		base.OnData();
		// Any other Data, including null, falls back to the ClickHero mode. In that mode
		// FilterHeroListByItem returns at once, so the full hero list is shown.
		if (base.Data is Window_HeroListScript.Param)
		{
			param = (Window_HeroListScript.Param)base.Data;
		}
		else
		{
			param = new Window_HeroListScript.Param
			{
				clickHeroType = OnClickHeroType.ClickHero
			};
		}
		clickHeroType = param.clickHeroType;
		itemData = param.ItemData;
		heroDatas.Clear();
		// Copies HeroModel's values into a new list owned by this window, so the filter and the
		// sorts below reorder this copy and not the model's collection.
		heroDatas = new List<HeroData>(HeroModel.Instance.GetAllValues());
		FilterHeroListByItem();
		// Runs after filtering so that only the remaining heroes are sorted; through initHeroList
		// it also builds the scroll view.
		SortHeroList();
		// The count comes from the filtered list, so in item mode it shows only the matching
		// heroes against MaxHeroBagNum.
		text_HeroNums.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroListScript_05", heroDatas.Count, PlayerModel.Instance.MaxHeroBagNum);
		gameButton_Close.onEnableClick.AddListener(closeUI);
		gameButton_SortSelect.onEnableClick.AddListener(sortList);
		gameButton_SortBg.onEnableClick.AddListener(closeSort);
		gameButton_SortByPower.onEnableClick.AddListener(sortByPower);
		gameButton_SortByElement.onEnableClick.AddListener(sortByElement);
		gameButton_SortByName.onEnableClick.AddListener(sortByName);
		gameButton_SortByClass.onEnableClick.AddListener(sortByClass);
		gameButton_SortByAssist.onEnableClick.AddListener(sortByAssist);
		// Each "Or" button calls the same handler as its plain button, so tapping the current sort
		// applies it again and closes the panel.
		gameButton_SortByPowerOr.onEnableClick.AddListener(sortByPower);
		gameButton_SortByElementOr.onEnableClick.AddListener(sortByElement);
		gameButton_SortByNameOr.onEnableClick.AddListener(sortByName);
		gameButton_EditTeam.onEnableClick.AddListener(showEditTeam);
		gameButton_LevelUp.onEnableClick.AddListener(startLevelUp);
		GameButton_Cancel.onEnableClick.AddListener(startCancelUp);
		gameButton_SortByClassOr.onEnableClick.AddListener(sortByClass);
		gameButton_SortByAssistOr.onEnableClick.AddListener(sortByAssist);
		// Each hero change rebuilds the list through refreshUI. OnClose removes this handler so
		// that a closed window no longer reacts.
		HeroModel.Instance.OnUpdate += refreshUI;
	}
	protected override void OnOpen()
	{
		base.OnOpen();
		// The three selection modes hide the main bottom bar and show the cancel bar at y 83 with
		// a prompt for that mode. The tweens are disabled first so that the positions set directly
		// here stay in place.
		if (clickHeroType == OnClickHeroType.OnlyClickToCheckAttr)
		{
			Rect_Bottom.enabled = false;
			Rect_Cancel.enabled = false;
			Rect_Bottom.gameObject.SetActive(value: false);
			Rect_Cancel.gameObject.SetActive(value: true);
			Rect_Cancel.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, 83f);
			Text_CancelDesc.text = LanguageManager.Instance.GetLanguageText("UI_Window_talentgrid_select_hero");
		}
		else if (clickHeroType == OnClickHeroType.OnClickHeroUseItem)
		{
			Rect_Bottom.enabled = false;
			Rect_Cancel.enabled = false;
			Rect_Bottom.gameObject.SetActive(value: false);
			Rect_Cancel.gameObject.SetActive(value: true);
			Rect_Cancel.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, 83f);
			Text_CancelDesc.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_14");
		}
		else if (clickHeroType == OnClickHeroType.OnClickAscension)
		{
			Rect_Bottom.enabled = false;
			Rect_Cancel.enabled = false;
			Rect_Bottom.gameObject.SetActive(value: false);
			Rect_Cancel.gameObject.SetActive(value: true);
			Rect_Cancel.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, 83f);
			Text_CancelDesc.text = LanguageManager.Instance.GetLanguageText("promote_item_des5");
		}
		else
		{
			Rect_Bottom.enabled = false;
			Rect_Cancel.enabled = false;
			Rect_Cancel.gameObject.SetActive(value: false);
			Rect_Bottom.gameObject.SetActive(value: true);
			Rect_Bottom.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2(0f, 116f);
			// The prompt is set even though the cancel bar is hidden, so the text is ready when
			// startLevelUp tweens that bar in.
			Text_CancelDesc.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUp_14");
		}
	}
	protected override void OnLaterOpen()
	{
		base.OnLaterOpen();
		if (SDKManager.Instance.IsDriftScreen)
		{
			// The helper is added only when missing, so later opens reuse the same component
			// before UpdateDrift.
			var driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
			if (driftScreenBottomHelper == null)
			{
				driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
			}
			driftScreenBottomHelper.UpdateDrift();
		}
	}
	protected override void OnClose()
	{
		base.OnClose();
		// Removes exactly the listeners that OnData added, so the next OnData does not register a
		// second copy.
		gameButton_Close.onEnableClick.RemoveListener(closeUI);
		gameButton_SortSelect.onEnableClick.RemoveListener(sortList);
		gameButton_SortBg.onEnableClick.RemoveListener(closeSort);
		gameButton_SortByPower.onEnableClick.RemoveListener(sortByPower);
		gameButton_SortByElement.onEnableClick.RemoveListener(sortByElement);
		gameButton_SortByName.onEnableClick.RemoveListener(sortByName);
		gameButton_SortByClass.onEnableClick.RemoveListener(sortByClass);
		gameButton_SortByAssist.onEnableClick.RemoveListener(sortByAssist);
		gameButton_SortByPowerOr.onEnableClick.RemoveListener(sortByPower);
		gameButton_SortByElementOr.onEnableClick.RemoveListener(sortByElement);
		gameButton_SortByNameOr.onEnableClick.RemoveListener(sortByName);
		gameButton_SortByClassOr.onEnableClick.RemoveListener(sortByClass);
		gameButton_SortByAssistOr.onEnableClick.RemoveListener(sortByAssist);
		gameButton_EditTeam.onEnableClick.RemoveListener(showEditTeam);
		gameButton_LevelUp.onEnableClick.RemoveListener(startLevelUp);
		GameButton_Cancel.onEnableClick.RemoveListener(startCancelUp);
		HeroModel.Instance.OnUpdate -= refreshUI;
		// After the listeners are gone, clears the red-dot and new-hero state and removes two
		// guide entries, then releases resources.
		clearRedPoint();
		GuideManager.Instance.Remove(320001);
		GuideManager.Instance.Remove(360001);
		OnCloseClearRes();
	}
	/// <summary>
	/// Reads the saved sort type and dispatches to one sort. Guide mode takes priority and does not
	/// change heroListSortType, so initHeroList saves the type read here again. If the saved type
	/// matches none of the branches and no guide is running, no sort method runs and initHeroList
	/// is not called from here.
	/// </summary>
	private void SortHeroList()
	{
		heroListSortType = CommonUtil.GetHeroListSortType();
		if (GuideManager.Instance.IsGuide)
		{
			sortGuide();
		}
		else if (heroListSortType == HeroListSortType.Element)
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
		else if (heroListSortType == HeroListSortType.Power)
		{
			sortByPower();
		}
		else if (heroListSortType == HeroListSortType.AssistSort)
		{
			sortByAssist();
		}
	}
	/// <summary>
	/// Rect_Bottom and Rect_Cancel are found first because the lookups after each of them search
	/// under that object's GameObject.
	/// </summary>
	private void initData()
	{
		gameButton_Close = FindChildComponent<GameButton>("Rect_Top/gameButton_Close");
		gameButton_SortSelect = FindChildComponent<GameButton>("Rect_Top/gameButton_SortSelect");
		Rect_Bottom = FindChildComponent<UTweenPosition>("Rect_UT1/Rect_Bottom");
		text_HeroNums = FindChildComponent<TMPro.TextMeshProUGUI>("text_HeroNums", Rect_Bottom.gameObject);
		gameButton_LevelUp = FindChildComponent<GameButton>("gameButton_LevelUp", Rect_Bottom.gameObject);
		gameButton_EditTeam = FindChildComponent<GameButton>("gameButton_EditTeam", Rect_Bottom.gameObject);
		scrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("scrollViewLoop_HeroLoopList");
		Rect_Cancel = FindChildComponent<UTweenPosition>("Rect_Ut2/Rect_Cancel");
		GameButton_Cancel = FindChildComponent<GameButton>("GameButton_Cancel", Rect_Cancel.gameObject);
		Text_CancelDesc = FindChildComponent<TMPro.TextMeshProUGUI>("Text", Rect_Cancel.gameObject);
		gameObject_Sort = FindChild("gameObject_Sort");
		gameButton_SortByPower = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
		gameButton_SortByElement = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
		gameButton_SortByName = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
		gameButton_SortByPowerOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
		gameButton_SortByElementOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
		gameButton_SortByNameOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");
		gameButton_SortByClass = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");
		gameButton_SortByClassOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");
		gameButton_SortByAssist = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByAssist");
		gameButton_SortByAssistOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByAssistOr");
		gameButton_SortBg = FindChildComponent<GameButton>("gameButton_SortBg");
		// The sort buttons are set not to play their click animation.
		gameButton_SortByPower.IsPlayAnim = false;
		gameButton_SortByElement.IsPlayAnim = false;
		gameButton_SortByName.IsPlayAnim = false;
		gameButton_SortByClass.IsPlayAnim = false;
		gameButton_SortByAssist.IsPlayAnim = false;
		gameButton_SortByPowerOr.IsPlayAnim = false;
		gameButton_SortByElementOr.IsPlayAnim = false;
		gameButton_SortByNameOr.IsPlayAnim = false;
		gameButton_SortByClassOr.IsPlayAnim = false;
		gameButton_SortByAssistOr.IsPlayAnim = false;
	}
	/// <summary>
	/// Shared end step of every sort. It saves the sort type, closes the sort panel, and sets up
	/// the loop view.
	/// </summary>
	private void initHeroList()
	{
		CommonUtil.SetHeroListSortType(heroListSortType);
		gameObject_Sort.SetActive(value: false);
		gameButton_SortBg.gameObject.SetActive(value: false);
		int heroCount = HeroModel.Instance.GetAllKeys().Length;
		scrollViewLoop_HeroLoopList.LoopState = true;
		scrollViewLoop_HeroLoopList.GroupSize = 5;
		// MaxCount is the larger of the total hero count and the bag size. With 12 heroes and a
		// bag of 50 this gives 50 cells; with 60 heroes it gives 60. The count comes from
		// HeroModel, not from heroDatas, so item filtering does not shrink it.
		scrollViewLoop_HeroLoopList.MaxCount = ((heroCount <= PlayerModel.Instance.MaxHeroBagNum) ? PlayerModel.Instance.MaxHeroBagNum : heroCount);
		scrollViewLoop_HeroLoopList.Spacing = 5f;
		scrollViewLoop_HeroLoopList.ChildSize = new UnityEngine.Vector2(215f, 500f);
		// At most 30 cell objects are created. Existing children are reused and only missing ones
		// are added. With MaxCount 50 the loop runs 30 times; with 12 it runs 12 times.
		int itemCount = ((scrollViewLoop_HeroLoopList.MaxCount > 30) ? 30 : scrollViewLoop_HeroLoopList.MaxCount);
		for (int childIndex = 0; childIndex < itemCount; childIndex++)
		{
			if (childIndex >= scrollViewLoop_HeroLoopList.content.childCount)
			{
				HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject).gameObject.SetActive(value: true);
			}
			else
			{
				_ = scrollViewLoop_HeroLoopList.content.GetChild(childIndex).gameObject;
			}
		}
		scrollViewLoop_HeroLoopList.OnUpdateItem = UpdateHeroItemInfo;
		// Sets the fill callback and starts from UpIndex times the row size of 5. For example,
		// UpIndex 3 gives item index 15.
		scrollViewLoop_HeroLoopList.InitScrollView(scrollViewLoop_HeroLoopList.UpIndex * scrollViewLoop_HeroLoopList.GroupSize);
	}
	/// <summary>
	/// Indexes inside heroDatas show that hero. Indexes past it show an empty cell until
	/// MaxHeroBagNum and are hidden from there on. With 3 filtered heroes, a bag of 50 and MaxCount
	/// 60, indexes 3 to 49 are empty cells and 50 to 59 are hidden.
	/// </summary>
	private void UpdateHeroItemInfo(int index, UnityEngine.GameObject item)
	{
		HeroData heroData;
		if (heroDatas.Count > index)
		{
			heroData = heroDatas[index];
			item.SetActive(value: true);
		}
		else
		{
			heroData = null;
			if (index >= PlayerModel.Instance.MaxHeroBagNum)
			{
				item.SetActive(value: false);
				return;
			}
			item.SetActive(value: true);
		}
		var byComponent = HeroItem_New.GetByComponent(item);
		byComponent.IniUI(heroData, OpenHeroInfoType.HeroList, showteam: true, int.MaxValue, ClickHero);
	}
	private void closeUI()
	{
		WindowManager.HideWindow(1202);
	}
	/// <summary>
	/// setBottonState runs first so that only the right buttons are visible when the panel and its
	/// backdrop appear. The panel keeps its width and only its height is replaced.
	/// </summary>
	private void sortList()
	{
		setBottonState();
		gameObject_Sort.SetActive(value: true);
		gameButton_SortBg.gameObject.SetActive(value: true);
		var sortRect = gameObject_Sort.GetComponent<UnityEngine.RectTransform>();
		if (sortRect != null)
		{
			int sortHeight = (IsSortByAssistActive() ? gameObject_Sort_Height_With_SortByAssist : gameObject_Sort_Height_Without_SortByAssist);
			sortRect.sizeDelta = UnityEngine.Vector2.right * sortRect.sizeDelta.x + UnityEngine.Vector2.up * sortHeight;
		}
	}
	/// <summary>
	/// Bound to the backdrop button, so a tap outside the panel closes it without sorting.
	/// </summary>
	private void closeSort()
	{
		gameObject_Sort.SetActive(value: false);
		gameButton_SortBg.gameObject.SetActive(value: false);
	}
	private void sortGuide()
	{
		heroDatas = EditTeamSortHeroUtil.sortByGuide(heroDatas);
		initHeroList();
	}
	private void sortByPower()
	{
		heroDatas = EditTeamSortHeroUtil.sortByPower(heroDatas);
		heroListSortType = HeroListSortType.Power;
		initHeroList();
	}
	private void sortByElement()
	{
		heroDatas = EditTeamSortHeroUtil.sortByElement(heroDatas);
		heroListSortType = HeroListSortType.Element;
		initHeroList();
	}
	private void sortByName()
	{
		heroDatas = EditTeamSortHeroUtil.sortByName(heroDatas);
		heroListSortType = HeroListSortType.Name;
		initHeroList();
	}
	private void sortByClass()
	{
		// Collects the heroes whose heroClass is 0 and passes them to the class sort together with
		// the full list.
		var types = ListUtil.FindAll(heroDatas, (HeroData item) => item.ConfHero.heroClass == 0);
		heroDatas = EditTeamSortHeroUtil.sortByClass(heroDatas, types);
		heroListSortType = HeroListSortType.Class;
		initHeroList();
	}
	/// <summary>
	/// The result lists team members first, then infinite-tower assist heroes, then all other
	/// heroes. Each group is sorted by power, the first with sortByPower and the other two with
	/// sortByPowerWithoutGuide.
	/// </summary>
	private void sortByAssist()
	{
		var teamHeroes = ListUtil.FindAll(heroDatas, (HeroData item) => HeroData.IsInTeam(item));
		// heroDatas now holds only heroes not in a team, so assistHeroes and otherHeroes below are drawn
		// from that remainder.
		heroDatas = ListUtil.Except(heroDatas, teamHeroes);
		teamHeroes = EditTeamSortHeroUtil.sortByPower(teamHeroes);
		var assistHeroes = ListUtil.FindAll(heroDatas, (HeroData item) => HotSingleton<InfiniteTowerModel>.Instance.HeroInInfiniteTowerAssist(item.ID));
		assistHeroes = EditTeamSortHeroUtil.sortByPowerWithoutGuide(assistHeroes);
		var otherHeroes = ListUtil.Except(heroDatas, assistHeroes);
		otherHeroes = EditTeamSortHeroUtil.sortByPowerWithoutGuide(otherHeroes);
		teamHeroes.AddRange(assistHeroes);
		teamHeroes.AddRange(otherHeroes);
		heroDatas = teamHeroes;
		heroListSortType = HeroListSortType.AssistSort;
		initHeroList();
	}
	private void showEditTeam()
	{
		// Opens the team editor through WindowMemoryManager, passing this window's Id and Data
		// along with the last PvE attack team.
		WindowMemoryManager.ShowWindow(Id, Data, WindowID.WindowID_EditTeam, new EditTeamParamMain
		{
			OpenEditTeamType = 1,
			teamId = EditTeamNewModel.Instance.LastPveAttackTeamId,
			isFillItem = true
		});
	}
	/// <summary>
	/// The whole list is rebuilt, filtered and sorted, which also reruns initHeroList. Then the
	/// first cell whose hero ID matches the changed hero is re-initialised with the new data. If no
	/// cell shows that hero, the loop ends without a change.
	/// </summary>
	private void refreshUI(HeroData data)
	{
		heroDatas.Clear();
		heroDatas = new List<HeroData>(HeroModel.Instance.GetAllValues());
		FilterHeroListByItem();
		SortHeroList();
		for (int i = 0; i < scrollViewLoop_HeroLoopList.content.childCount; i++)
		{
			var heroItem_New = HeroItem_New.GetByComponent(scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject);
			if (heroItem_New.ID == data.ID)
			{
				heroItem_New.IniUI(data, OpenHeroInfoType.HeroList, showteam: true, int.MaxValue, ClickHero);
				break;
			}
		}
	}
	/// <summary>
	/// In the default mode a tap opens hero info and, during a guide, advances the guide. The other
	/// modes check the hero first and show an error tip instead of opening a window when a check
	/// fails.
	/// </summary>
	private void ClickHero(HeroData heroData)
	{
		if (clickHeroType == OnClickHeroType.ClickHero)
		{
			var param = new Window_HeroInfoScript.Param
			{
				HeroData = heroData,
				OpenHeroInfoType = OpenHeroInfoType.HeroList
			};
			WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, param);
			if (GuideManager.Instance.IsGuide)
			{
				GuideManager.Instance.Next();
			}
		}
		else if (clickHeroType == OnClickHeroType.OnlyClickToLevelUp)
		{
			// Level-up is refused when the level config has an upgradeExp of 0 or the hero is a
			// trainer card.
			if (heroData.ConfHeroUpLevel.upgradeExp == 0)
			{
				TipManager.Instance.ShowErrorTip("UI_Window_HeroLevelUp_15");
			}
			else if (HeroModel.Instance.IsTrainerCard(heroData))
			{
				TipManager.Instance.ShowErrorTip("UI_Window_talentgrid_select_hero_reason_noclass");
			}
			else
			{
				var levelUpParam = new Window_HeroLevelUpScript.Param
				{
					HeroData = heroData,
					OpenHeroInfoType = OpenHeroInfoType.HeroList
				};
				WindowManager.ShowWindow(WindowID.WindowID_HeroLevelUpWindow, levelUpParam);
			}
		}
		else if (clickHeroType == OnClickHeroType.OnClickHeroUseItem)
		{
			if (heroData.ConfHeroUpLevel.upgradeExp == 0)
			{
				TipManager.Instance.ShowErrorTip("UI_Window_HeroLevelUp_15");
			}
			else if (HeroModel.Instance.IsTrainerCard(heroData))
			{
				TipManager.Instance.ShowErrorTip("UI_Window_talentgrid_select_hero_reason_noclass");
			}
			else
			{
				var levelUpByItemParam = new Window_HeroLevelUpByItem.Param
				{
					IsFromHeroList = true,
					HeroData = heroData,
					ItemData = param.ItemData,
					UseItemId = param.ItemData.ConfItem.sn
				};
				WindowManager.ShowWindow(7312, levelUpByItemParam);
			}
		}
		else if (clickHeroType == OnClickHeroType.OnClickAscension)
		{
			// Ascension is refused once rank reaches the configured maxTitle.
			if (heroData.Dhero.rank >= heroData.ConfHero.maxTitle)
			{
				TipManager.Instance.ShowErrorTip("promote_item_des4");
				return;
			}
			if (HeroModel.Instance.IsTrainerCard(heroData))
			{
				TipManager.Instance.ShowErrorTip("UI_Window_talentgrid_select_hero_reason_noclass");
				return;
			}
			// The literal 0 is interpolated, so the title level gets a leading "0". titleLv is
			// indexed by rank minus one.
			string titleLvText = $"{0}{heroData.ConfHero.titleLv[heroData.Dhero.rank - 1]}";
			// The upgrade key is built by joining the digits as text. For relation 12, star 5,
			// rank 2 and a title level of 3, the string is "12" + "5" + "2" + "03", which parses
			// to 125203.
			int sn = int.Parse($"{heroData.ConfHero.relation}{heroData.ConfHero.star}{heroData.Dhero.rank}{titleLvText}");
			var confHeroUpgrade = ConfHeroUpgrade.Get(sn);
			// The request is refused when no upgrade row exists for that key or when its required
			// level is above the hero's level.
			if (confHeroUpgrade == null || confHeroUpgrade.upgradeLevel > heroData.HeroLevel)
			{
				TipManager.Instance.ShowErrorTip("promote_item_des");
				return;
			}
			var ascendParam = new Window_HeroAscendedByItem.Param
			{
				IsFromHeroList = true,
				HeroData = heroData,
				ItemData = param.ItemData
			};
			WindowManager.ShowWindow(7313, ascendParam);
		}
		else if (clickHeroType == OnClickHeroType.OnlyClickToCheckAttr)
		{
			// Talent view is refused for heroes whose config exp is 1 and for heroes whose rank is
			// below 2.
			if (heroData.ConfHero.exp == 1)
			{
				TipManager.Instance.ShowErrorTip("UI_Window_talentgrid_select_hero_reason_noclass");
				return;
			}
			if (heroData.Dhero.rank < 2)
			{
				TipManager.Instance.ShowErrorTip("UI_Window_talentgrid_select_hero_reason_under2");
				return;
			}
			WindowMemoryManager.ShowWindow(Id, param, 2801, new Window_Talent.Param
			{
				heroData = heroData
			});
		}
	}
	/// <summary>
	/// Switches to level-up mode and plays the bottom bar tween forward. rect_BottomDown then
	/// brings in the cancel bar.
	/// </summary>
	private void startLevelUp()
	{
		clickHeroType = OnClickHeroType.OnlyClickToLevelUp;
		Rect_Bottom.m_reverse = false;
		Rect_Bottom.enabled = true;
		Rect_Bottom.Play();
		Rect_Bottom.onFinished += rect_BottomDown;
	}
	private void rect_BottomDown()
	{
		// Unsubscribes first so that later tweens of the bottom bar do not fire this handler
		// again.
		Rect_Bottom.onFinished -= rect_BottomDown;
		Rect_Cancel.gameObject.SetActive(value: true);
		Rect_Bottom.enabled = false;
		Rect_Cancel.enabled = true;
		Rect_Cancel.m_reverse = false;
		Rect_Cancel.Play();
	}
	/// <summary>
	/// Plays the same bar sequence as startLevelUp but leaves clickHeroType unchanged.
	/// </summary>
	private void ShowRect_Cancel()
	{
		Rect_Bottom.m_reverse = false;
		Rect_Bottom.enabled = true;
		Rect_Bottom.Play();
		Rect_Bottom.onFinished += rect_BottomDown;
	}
	/// <summary>
	/// In the three selection modes that OnOpen opened with the cancel bar, cancel closes the
	/// window. Otherwise the mode goes back to ClickHero, and both tweens run in reverse: the
	/// cancel bar leaves first, then rect_CancelDown brings the bottom bar back.
	/// </summary>
	private void startCancelUp()
	{
		if (clickHeroType == OnClickHeroType.OnlyClickToCheckAttr || clickHeroType == OnClickHeroType.OnClickHeroUseItem || clickHeroType == OnClickHeroType.OnClickAscension)
		{
			closeUI();
			return;
		}
		clickHeroType = OnClickHeroType.ClickHero;
		Rect_Cancel.enabled = true;
		Rect_Cancel.m_reverse = true;
		Rect_Cancel.Play();
		Rect_Cancel.onFinished += rect_CancelDown;
	}
	private void rect_CancelDown()
	{
		Rect_Cancel.onFinished -= rect_CancelDown;
		Rect_Cancel.enabled = false;
		Rect_Bottom.enabled = true;
		Rect_Bottom.m_reverse = true;
		Rect_Bottom.Play();
	}
	/// <summary>
	/// Hides every sort button, then shows the "Or" button for the current sort and the plain
	/// buttons for the others. Assist buttons appear only when IsSortByAssistActive. A type outside
	/// these five leaves every button hidden.
	/// </summary>
	private void setBottonState()
	{
		gameButton_SortByPower.gameObject.SetActive(value: false);
		gameButton_SortByElement.gameObject.SetActive(value: false);
		gameButton_SortByName.gameObject.SetActive(value: false);
		gameButton_SortByClass.gameObject.SetActive(value: false);
		gameButton_SortByAssist.gameObject.SetActive(value: false);
		gameButton_SortByPowerOr.gameObject.SetActive(value: false);
		gameButton_SortByElementOr.gameObject.SetActive(value: false);
		gameButton_SortByNameOr.gameObject.SetActive(value: false);
		gameButton_SortByClassOr.gameObject.SetActive(value: false);
		gameButton_SortByAssistOr.gameObject.SetActive(value: false);
		if (heroListSortType == HeroListSortType.Power)
		{
			gameButton_SortByPowerOr.gameObject.SetActive(value: true);
			gameButton_SortByElement.gameObject.SetActive(value: true);
			gameButton_SortByName.gameObject.SetActive(value: true);
			gameButton_SortByClass.gameObject.SetActive(value: true);
			gameButton_SortByAssist.gameObject.SetActive(IsSortByAssistActive());
		}
		else if (heroListSortType == HeroListSortType.Element)
		{
			gameButton_SortByElementOr.gameObject.SetActive(value: true);
			gameButton_SortByPower.gameObject.SetActive(value: true);
			gameButton_SortByName.gameObject.SetActive(value: true);
			gameButton_SortByClass.gameObject.SetActive(value: true);
			gameButton_SortByAssist.gameObject.SetActive(IsSortByAssistActive());
		}
		else if (heroListSortType == HeroListSortType.Name)
		{
			gameButton_SortByNameOr.gameObject.SetActive(value: true);
			gameButton_SortByElement.gameObject.SetActive(value: true);
			gameButton_SortByPower.gameObject.SetActive(value: true);
			gameButton_SortByClass.gameObject.SetActive(value: true);
			gameButton_SortByAssist.gameObject.SetActive(IsSortByAssistActive());
		}
		else if (heroListSortType == HeroListSortType.Class)
		{
			gameButton_SortByClassOr.gameObject.SetActive(value: true);
			gameButton_SortByName.gameObject.SetActive(value: true);
			gameButton_SortByElement.gameObject.SetActive(value: true);
			gameButton_SortByPower.gameObject.SetActive(value: true);
			gameButton_SortByAssist.gameObject.SetActive(IsSortByAssistActive());
		}
		else if (heroListSortType == HeroListSortType.AssistSort)
		{
			gameButton_SortByAssistOr.gameObject.SetActive(IsSortByAssistActive());
			gameButton_SortByName.gameObject.SetActive(value: true);
			gameButton_SortByElement.gameObject.SetActive(value: true);
			gameButton_SortByPower.gameObject.SetActive(value: true);
			gameButton_SortByClass.gameObject.SetActive(value: true);
		}
	}
	private void clearRedPoint()
	{
		CommonUtil.ClearRedPoint(2);
		HeroModel.Instance.ClearNewState();
		RedDotManager.Instance.SetPoint(301);
	}
	/// <summary>
	/// True only when the infinite tower is open and curFloor is at least 5; floor 4 gives false
	/// and floor 5 gives true.
	/// </summary>
	private bool IsSortByAssistActive()
	{
		if (!HotSingleton<InfiniteTowerModel>.Instance.IsOpen())
		{
			return false;
		}
		if (HotSingleton<InfiniteTowerModel>.Instance.curFloor < 5)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Filters only in item mode, and only when the item config has a non-empty p1. It keeps the
	/// heroes whose ConfHero.relation equals p1[0]; for p1 starting with 7, only heroes with
	/// relation 7 remain. It runs before sorting, and its result replaces heroDatas.
	/// </summary>
	private void FilterHeroListByItem()
	{
		if (clickHeroType != OnClickHeroType.OnClickHeroUseItem || itemData == null)
		{
			return;
		}
		if (itemData.ConfItem == null)
		{
			return;
		}
		if (itemData.ConfItem.p1 == null || itemData.ConfItem.p1.Length == 0)
		{
			return;
		}
		int relation = itemData.ConfItem.p1[0];
		List<HeroData> relationHeroes = new List<HeroData>();
		for (int i = 0; i < heroDatas.Count; i++)
		{
			if (heroDatas[i].ConfHero.relation == relation)
			{
				relationHeroes.Add(heroDatas[i]);
			}
		}
		heroDatas = relationHeroes;
	}
}
