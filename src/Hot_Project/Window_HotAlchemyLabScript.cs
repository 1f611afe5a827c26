  /*
   * Runs the alchemy lab crafting window, which shows a scrolling list of craft formulas under a
   * header entry and a top bar with food and gem counts. OnInit looks up the child widgets, OnData
   * reads the building, its formulas and its smelter state from the models, and OnOpen builds the
   * list, draws the counters and subscribes to button clicks and notifications. List entries
   * report crafting clicks and long presses back through callbacks, and those flags decide whether
   * later notifications refresh the list. OnClose removes every listener and notification handler
   * that OnOpen added.
   */
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;
  using SuperScrollView;
  using TMPro;
  using msg;

  namespace Hot_Project
  {
      /// <summary>
      /// Every subscription in OnOpen needs a matching Remove in OnClose; if one is missing, its
      /// handler is registered again on each reopen and fires once per registration.
      /// </summary>
      public class Window_HotAlchemyLabScript: UIWindow
      {
          // components
          private LoopListView2 loopListView2;
          private GameButton _buttonCancel;
          private TextMeshProUGUI _text_Title;
          //展示材料
          private GameButton _buttonRecruit;
          private Image _imageRecruitIcon;
          private TextMeshProUGUI _text_RecruitNums;
          private Slider _sliderRecruit;
          //消耗
          private GameButton _buttonFood;
          private Image _imageFoodIcon;
          private TextMeshProUGUI _text_FoodNums;
          private Slider _sliderFood;
          /// <summary>
          /// Cast from Data in OnData; it supplies the building id, building level and whether the
          /// list should jump to a finished item.
          /// </summary>
          private Window_AlchemyLabScript.Param _param;
          /// <summary>
          /// Set only when the building is found in OnData; otherwise it keeps its previous value,
          /// which is 0 on first use.
          /// </summary>
          private int _buildingClass;

          private AlchemyLabCraftItemScript _alchemyLabtemScript;
          private AlchemyLabCraftFirstItemScript _alchemyLabFirstItemScript;
          /// <summary>
          /// Ordered formula list; list index i (i &gt;= 1) shows element i - 1, because index 0 is
          /// the header entry.
          /// </summary>
          private List<ConfCraftFormula> _confCraftFormulas;
          /// <summary>
          /// Fetched once per OnData and handed unchanged to every formula entry, so entries share
          /// one smelter state snapshot.
          /// </summary>
          private SCBuildingSmelter _scBuildingCraft;

          private bool _isRefreshToken;
          private ConfBuilding buildingData;

          private bool m_IsRefreshToken;
          /// <summary>
          /// Set by the long-press callback of a formula entry; while it is true,
          /// RefreshAllShownItem skips refreshing.
          /// </summary>
          private bool m_IsLongPress;

          /// <summary>
          /// Set by the crafting-click callback of a formula entry; while it is true, the building
          /// timer notification leaves the list alone.
          /// </summary>
          private bool m_IsCraftingClick = false;

          /// <summary>
          /// Layout reference whose height CalculateListHeight copies onto the scroll view.
          /// </summary>
          private GameObject mListReferenceObj;

          protected override void OnInit()
          {
              base.OnInit();
          
              _buttonCancel = FindChildComponent<GameButton>("Rect_UI/Rect_UITop/GameButton_Close");
              loopListView2 = FindChildComponent<LoopListView2>("ScrollView");
              _text_Title = FindChildComponent<TextMeshProUGUI>("Rect_UI/Rect_UITop/Text_Title");
              //展示材料
              _buttonRecruit = FindChildComponent<GameButton>("Rect_Top/Rect_Recruit");
              _imageRecruitIcon = FindChildComponent<Image>("Rect_Top/Rect_Recruit/Image_RecruitIcon");
              _text_RecruitNums = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Recruit/Text_RecruitNums");
              _sliderRecruit = FindChildComponent<Slider>("Rect_Top/Rect_Recruit/Slider_Recruit");
              //消耗
              _buttonFood = FindChildComponent<GameButton>("Rect_Top/Rect_Food");
              _imageFoodIcon = FindChildComponent<Image>("Rect_Top/Rect_Food/Image_FoodIcon");
              _text_FoodNums = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Food/Text_FoodNum");
              _sliderFood = FindChildComponent<Slider>("Rect_Top/Rect_Food/Slider_Food");

              mListReferenceObj = FindChild("Rect_UI/list_Reference");
          }

          protected override void OnData()
          {
              base.OnData();
              _param = (Window_AlchemyLabScript.Param) Data;

              // The building can be missing; the title then stays as it was and the formula lookup
              // below uses the previous class.
              var building = HomeModel.Instance.GetBuildingByBId(_param.BuildingID);
              if (building != null)
              {
                  _buildingClass = building.buildingClass;
                  _text_Title.text = building.name;
              }

              // Formulas depend on both building level and class, so _buildingClass has to be set
              // before this call.
              var listsConfs = AlchemyLabModel.Instance.GetConfCraftFormulas(_param.BuildingLevel, _buildingClass);
              _confCraftFormulas = listsConfs;
              _scBuildingCraft = AlchemyLabModel.Instance.GetBuildingAlchemyLab(_param.BuildingID);
          }

          protected override void OnOpen()
          {
              base.OnOpen();
              // With no formula list the scroll view is never built or refreshed, but the top bar
              // is still drawn below.
              if (_confCraftFormulas != null)
              {
                  ShowScrollView();
              }

              UpdateView();

              _buttonCancel.onEnableClick.AddListener(OnCloseClick);
              _buttonFood.onEnableClick.AddListener(OnFoodClick);
              _buttonRecruit.onEnableClick.AddListener(OnRecruitClick);

              NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_RESET_TOKEN_REFRESH",OnResetTokenRefresh);
              NotificationManager.Instance.Add("ApplicationCMD_CraftScrollRefresh", OnScrollRefresh);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_RESEARCH_COMPLETE", OnCraftResearchComplete);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_ADD_ITEM", OnCraftAddItem);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_DRAW_RESEARCH", OnCraftDrawResearchItem);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_DRAW_ITEM", OnCraftDrawItem);
              NotificationManager.Instance.Add("ApplicationCMD_TRAIN_BUILDING_TIMER", OnTrainBuildingTimer);
              NotificationManager.Instance.Add("ApplicationCMD_CRAFT_CANCEL_BUILD", OnCraftCancelBuild);
              NotificationManager.Instance.Add("ApplicationCMD_REFRESH_CRAFT_TOKEN", OnRefreshCraftToken);
              NotificationManager.Instance.Add("ApplicationCMD_AlchemyCombineShards", OnCombineShards);
              NotificationManager.Instance.Add("ApplicationCMD_AlchemyLabDecreaseBuild",OnCraftDecreaseItem);
              NotificationManager.Instance.Add("ApplicationCMD_AlchemyLabRefreshBuildTime",OnCraftRefreshBuildTimeItem);
              NotificationManager.Instance.Add("ApplicationCMD_SCItemChange", OnCombineShards);//打开界面之后合碎片完成合成，刷新界面

          }

          void CalculateListHeight()
          {
              // The scroll view keeps its width and takes the reference rect's current height, and
              // only when the aspect-ratio info does not report an enlarged width.
              if (!LayerManager.Instance.UIAspectRatioInfo.IsEnlargeWidth)
              {
                  RectTransform listReferenceRect = mListReferenceObj.GetComponent<RectTransform>();
                  RectTransform ListRect = loopListView2.GetComponent<RectTransform>();
                  ListRect.sizeDelta = new Vector2(ListRect.sizeDelta.x, listReferenceRect.rect.height);
              }
          }

          protected override void OnLaterOpen()
          {
              base.OnLaterOpen();
              // Height is adjusted here in OnLaterOpen rather than in OnInit or OnOpen.
              CalculateListHeight();
          }

          void RefreshAllShownItem()
          {
              // Skipping refresh during a long press keeps the pressed entry from being rebuilt
              // under the finger; the refresh is dropped, not queued.
              if(m_IsLongPress)
                  return;
              m_IsRefreshToken = true;
              loopListView2.RefreshAllShownItem();
          }

          private void OnCraftAddItem(object value)
          {
              RefreshAllShownItem();
          }

          private void OnCraftResearchComplete(object value)
          {
              RefreshAllShownItem();
          }

          private void OnCombineShards(object value)
          {
              // Calls the list directly, so shard updates refresh the entries even during a long
              // press.
              this.loopListView2.RefreshAllShownItem();
          }


          private void UpdateView()
          {
              InitUI();
              InitTokenUI();
          }

          private void OnCraftDrawResearchItem(object value)
          {
              RefreshAllShownItem();
          }

          private void OnCraftDrawItem(object value)
          {
              RefreshAllShownItem();
          }

          private void OnCraftRefreshBuildTimeItem(object value)
          {
              RefreshAllShownItem();
          }
          
          private void OnCraftDecreaseItem(object value)
          {
              RefreshAllShownItem();
          }

          private void OnTrainBuildingTimer(object value)
          {
              // A refresh is skipped while an entry reports an active crafting click, so a timer
              // tick does not redraw entries in the middle of that interaction.
              if (!m_IsCraftingClick)
              {
                  RefreshAllShownItem();
              }
          }

          private void OnCraftCancelBuild(object value)
          {
          }

          private void OnRefreshCraftToken(object value)
          {
              // Payloads that are not CraftData are ignored and the counters keep their values.
              if (value is CraftData)
              {
                  CraftData bud = value as CraftData;
                  int usedTokenNum = bud.GetRemainTokenNum("Food");
                  // The slider shows remaining food as a fraction of Max_Food, e.g. 2500 remaining
                  // of 10000 gives 0.25; the gem count only updates its text.
                  _sliderFood.value = (float)usedTokenNum / (float)PlayerModel.Instance.Max_Food;
                  _text_FoodNums.text = NumHelper.ToNumberString(usedTokenNum);

                  int usedRecruitNum = bud.GetRemainTokenNum("Gem");
                  _text_RecruitNums.text = NumHelper.ToNumberString(usedRecruitNum);
              }
          }

          void InitUI()
          {
              _imageFoodIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Image, "icon_resource_food");
              _imageRecruitIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Image, "icon_resource_gem");
          }

          void InitTokenUI()
          {
              // Example: Food 3000 and Max_Food 12000 put the slider at 0.25; both are cast to
              // float so the division is not integer division.
              _sliderFood.value = (float)PlayerModel.Instance.Food / (float)PlayerModel.Instance.Max_Food;
              _text_FoodNums.text = PlayerModel.Instance.GetTokText("Food");

              _text_RecruitNums.text = PlayerModel.Instance.GetTokText("Gem");
          }


          private void ShowScrollView()
          {
              // On a reopen the list already exists, so only its count is reset and visible
              // entries are redrawn; InitListView runs just the first time and installs
              // OnGetItemByIndex as the item factory.
              if (loopListView2.isListViewInited)
              {
                  // One extra slot for the header entry at index 0, e.g. 5 formulas give 6 list
                  // items.
                  loopListView2.SetListItemCount(_confCraftFormulas.Count + 1);
                  loopListView2.RefreshAllShownItem();
                  if (_param.NeedJump)
                  {
                      Jump();
                  }
              }
              else
              {
                  loopListView2.InitListView(_confCraftFormulas.Count + 1, OnGetItemByIndex);
                  if (_param.NeedJump)
                  {
                      Jump();
                  }
              }
          }

          void Jump()
          {
              var data = AlchemyLabModel.Instance.GetBuildingAlchemyLab(_param.BuildingID);
              List<int> listFinish = new List<int>();
              // A research counts as finished when it has an id and no time left; its id joins the
              // finished smelter serials as jump candidates.
              if (data.researchId > 0 && data.researchLeftTime == 0)
              {
                  listFinish.Add(data.researchId);
              }

              listFinish.AddRange(data.itemSmlterSn);
              if (listFinish.Count > 0)
              {
                  // Sorting in descending order makes listFinish[0] the largest serial, e.g.
                  // research 1003 plus smelter serials {1001, 1005} gives {1005, 1003, 1001} and
                  // the target 1005.
                  listFinish.Sort((a, b) => -a.CompareTo(b));
                  // If the target serial is not among the loaded formulas, no scroll happens.
                  int index = _confCraftFormulas.FindIndex((elem => elem.sn == listFinish[0]));
                  if (index != -1)
                  {
                      // Adds 1 for the header slot: a formula at position 2 is list item 3.
                      loopListView2.MovePanelToItemIndex(index + 1, 30f);
                  }
              }
          }

          //滚动列表
          LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
          {
              // Stays null for an index past the formula list, so the list view receives no entry
              // for that slot.
              LoopListViewItem2 item = null;

              if (index == 0)
              {
                  item = listView.NewListViewItem("AlchemyLabFirstItem");
                  // The header entry's script is cached; formula entries are configured without
                  // being stored.
                  _alchemyLabFirstItemScript = item.transform.GetComponent<AlchemyLabCraftFirstItemScript>();
                  item.transform.GetComponent<AlchemyLabCraftFirstItemScript>().IniteData();
              }
              else if (_confCraftFormulas.Count > index - 1)
              {
                  item = listView.NewListViewItem("AlchemyLabCraftItem");
                  bool IsLock = false;

                  int craftMaxLevel = CraftModel.Instance.GetCraftMaxLevel(_buildingClass);
                  // The last formula (index == Count) is marked locked only when the building
                  // level plus 2 is below the craft max level, e.g. level 3 with max 10 locks it
                  // (5 < 10), while level 8 with max 10 locks nothing (10 is not < 10).
                  if (_param.BuildingLevel + 2 < craftMaxLevel)
                  {
                      IsLock = index == _confCraftFormulas.Count;
                  }

                  // Both callbacks write the window's flags, which is how entries switch off
                  // timer-driven and notification-driven refreshes.
                  item.transform.GetComponent<AlchemyLabCraftItemScript>()
                       .IniteData(_confCraftFormulas[index - 1], _scBuildingCraft, _param.BuildingLevel, IsLock,
                          (bool isCraftingClick)=>
                          {
                              m_IsCraftingClick = isCraftingClick;
                          },(bool isLongPress)=>
                          {
                              m_IsLongPress = isLongPress;
                          });
                  item.gameObject.SetActive(true);
              }

              return item;
          }
    
        void UpdateChapterMissionItem(int index, GameObject item)
          {
              // Uses the same index mapping and lock rule as OnGetItemByIndex, but works on an
              // existing GameObject and hides slots past the formula list instead of returning
              // null.
              if (index == 0)
              {
                  item.transform.GetComponent<AlchemyLabCraftFirstItemScript>().IniteData();
                  item.SetActive(true);
              }
              else if (_confCraftFormulas.Count > index - 1)
              {
                  var code = item.transform.GetComponent<BuildCraftItemScript>();
                  bool IsLock = false;

                  int craftMaxLevel = CraftModel.Instance.GetCraftMaxLevel(_buildingClass);
                  if (_param.BuildingLevel + 2 < craftMaxLevel)
                  {
                      IsLock = index == _confCraftFormulas.Count;
                  }
                  item.transform.GetComponent<AlchemyLabCraftItemScript>().IniteData(_confCraftFormulas[index - 1],
                      _scBuildingCraft, _param.BuildingLevel, IsLock,
                      (bool isCraftingClick)=>
                      {
                          m_IsCraftingClick = isCraftingClick;
                      },(bool isLongPress)=>
                      {
                          m_IsLongPress = isLongPress;
                      });

                  item.SetActive(true);
              }
              else
              {
                  item.SetActive(false);
              }
          }

          private void OnResetTokenRefresh()
          {
              _isRefreshToken = true;
              // Redraws the top counters from the player model, discarding any values shown by
              // OnRefreshCraftToken.
              InitTokenUI();
          }
    
        private void OnRefreshToken()
          {
              InitTokenUI();
              if (_isRefreshToken)
              {
                  _isRefreshToken = false;
              }
          }

          private void OnScrollRefresh()
          {
              // Rebuilds the list view through ResetListView instead of redrawing only the visible
              // entries as RefreshAllShownItem does.
              loopListView2.ResetListView(true);
          }

          private void OnCloseClick()
          {
              WindowManager.HideWindow(5400);
          }

          private void OnFoodClick()
          {
              // The tip is placed 0.7 units below the food button, and its content text is filled
              // with Max_Food formatted by NumHelper.
              TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Food", NumHelper.ToNumberString((int) PlayerModel.Instance.Max_Food)),
                  new Vector2(_buttonFood.transform.position.x, _buttonFood.transform.position.y - 0.7f), 0.5f, false);
          }

          private void OnRecruitClick()
          {
              // Same placement as the food tip, under the gem button, with content text that takes
              // no arguments.
              TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                  new Vector2(_buttonRecruit.transform.position.x, _buttonRecruit.transform.position.y - 0.7f), 0.5f, false);
          }

          protected override void OnClose()
          {
              base.OnClose();
              // The removals mirror OnOpen one for one, including both events that route to
              // OnCombineShards.
              _buttonCancel.onEnableClick.RemoveListener(OnCloseClick);
              _buttonFood.onEnableClick.RemoveListener(OnFoodClick);
              _buttonRecruit.onEnableClick.RemoveListener(OnRecruitClick);

              NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", OnRefreshToken);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_RESET_TOKEN_REFRESH",OnResetTokenRefresh);
              NotificationManager.Instance.Remove("ApplicationCMD_CraftScrollRefresh", OnScrollRefresh);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_RESEARCH_COMPLETE", OnCraftResearchComplete);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_ADD_ITEM", OnCraftAddItem);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_DRAW_RESEARCH", OnCraftDrawResearchItem);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_DRAW_ITEM", OnCraftDrawItem);
              NotificationManager.Instance.Remove("ApplicationCMD_TRAIN_BUILDING_TIMER", OnTrainBuildingTimer);
              NotificationManager.Instance.Remove("ApplicationCMD_CRAFT_CANCEL_BUILD", OnCraftCancelBuild);
              NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_CRAFT_TOKEN", OnRefreshCraftToken);
              NotificationManager.Instance.Remove("ApplicationCMD_AlchemyCombineShards", OnCombineShards);
              NotificationManager.Instance.Remove("ApplicationCMD_AlchemyLabDecreaseBuild",OnCraftDecreaseItem);
              NotificationManager.Instance.Remove("ApplicationCMD_AlchemyLabRefreshBuildTime",OnCraftRefreshBuildTimeItem);
              NotificationManager.Instance.Remove("ApplicationCMD_SCItemChange", OnCombineShards);//打开界面之后合碎片完成合成，刷新界面
          }
      }
  }
