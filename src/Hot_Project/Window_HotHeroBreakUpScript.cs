/*
 * Runs a full-screen window where the player picks heroes to break up and sees what the selection
 * yields and costs in food and iron before sending the request. Opening the window builds one
 * reward item per class item, loads and sorts every hero into a looping scroll view, and resets
 * costs to zero. Each hero click adds or removes that hero's loot and cost, looked up from the
 * research building level and the hero's star, and colours the totals by what the player can
 * afford. Disenchanting walks through team checks, a level confirmation and resource top-ups
 * before sending CSResolveHero with the static selection list. Model updates and notifications
 * keep the list, balances and selection in step while the window is open.
 */
using msg;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Hot_Project;

namespace Hot_Project
{
    public class Window_HotHeroBreakUpScript : UIWindow
    {
        /// <summary>
        /// Format strings for the cost labels, each with one {0} slot for the amount; CostWhite is
        /// used when a total is zero, and ChangeCostFoodNum and ChangeCostIronNum pick CostGreen or
        /// CostRed by whether the player's balance covers the total.
        /// </summary>
        public const string CostWhite = "<color=#A1CAEC>X</color> {0}";
        public const string CostGreen = "<color=#A1CAEC>X</color> <color=#ADFF31>{0}</color>";
        public const string CostRed = "<color=#A1CAEC>X</color> <color=#F65356>{0}</color>";
        private TextMeshProUGUI Text_Food;
        private Slider Slider_Food;
        private GameButton GameButton_Food;
        private TextMeshProUGUI Text_Iron;
        private Slider Slider_Iron;
        private GameButton GameButton_Iron;
        private TextMeshProUGUI Text_CostFood;
        private TextMeshProUGUI Text_CostIron;
        private GameButton GameButton_Close;
        private GameButton GameButton_Disenchant;
        private GameObject itemParentGo;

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

        /// <summary>
        /// Reward items keyed by item sn, kept across openings so SetItemInfo reuses the same
        /// HeroBreakUpItem objects instead of creating new ones each time.
        /// </summary>
        private Dictionary<int, HeroBreakUpItem> itemDict = new Dictionary<int, HeroBreakUpItem>();

        /// <summary>
        /// Current sort order; each sort method sets it, and initHeroList saves it through
        /// CommonUtil so the next opening restores it in SetHeroInfo.
        /// </summary>
        private HeroListSortType heroListSortType;

        private List<HeroData> heroDataList; //heroDict的value缓存
        /// <summary>
        /// IDs of the selected heroes, static and public so other code can read it; it is cleared
        /// on close and in RefreshShow, and every cost and button state in this window is derived
        /// from it.
        /// </summary>
        public static List<int> SelectHeroDatas = new List<int>();
        /// <summary>
        /// Running totals of the food and iron the current selection needs, changed only by
        /// ChangeCostFoodNum and ChangeCostIronNum and reset to zero by SetCostTok.
        /// </summary>
        private int costFood;
        private int costIron;
        /// <summary>
        /// True only during the setup calls in OnOpen, so initHeroList scrolls to the top on
        /// opening but keeps the scroll position when the list is re-sorted later.
        /// </summary>
        private bool openView = false;

        //当该界面打开之前决定在界面中分解英雄（存在防守方英雄）将其标记为true,分解发协议结果为英雄不可分解时，将该字段设置为true
        private bool checkInAllianceWarDefTeam = false;
        /// <summary>
        /// Same role as the flag above, for the mine war defence check; both are set by
        /// ClickDisenchant and each is cleared by its own check in SendDisenchant.
        /// </summary>
        private bool checkInMineWarTeam = false;

        /// <summary>
        /// Looks up every child widget once by its path in the window hierarchy; a renamed node in
        /// the prefab would leave the matching field null.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            GameButton_Food = FindChildComponent<GameButton>("Rect_Top/Rect_Title/Rect_Food");
            GameButton_Food.IsPlayAnim = false;
            Slider_Food = FindChildComponent<Slider>("Rect_Top/Rect_Title/Rect_Food/Image_TokBg/Slider_Food");
            Text_Food = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/Rect_Food/Image_TokBg/Text_TokNum");
            Text_CostFood = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Info/CostBg/Image_Food/Text");
            Text_CostIron = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Info/CostBg/Image_Iron/Text");
            GameButton_Iron = FindChildComponent<GameButton>("Rect_Top/Rect_Title/Rect_Iron");
            GameButton_Iron.IsPlayAnim = false;
            Slider_Iron = FindChildComponent<Slider>("Rect_Top/Rect_Title/Rect_Iron/Image_TokBg/Slider_Iron");
            Text_Iron = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/Rect_Iron/Image_TokBg/Text_TokNum");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/Rect_Title/gameButton_Close");
            GameButton_Disenchant = FindChildComponent<GameButton>("Rect_Top/Rect_Info/GameButton");
            itemParentGo = FindChild("Rect_Top/Rect_Info/ItemBg/Group");


            gameButton_SortSelect = FindChildComponent<GameButton>("Rect_Top/Rect_Sort/gameButton_SortSelect");
            scrollViewLoop_HeroLoopList = FindChildComponent<ScrollViewLoop>("scrollViewLoop_HeroLoopList");
            gameButton_SortBg = FindChildComponent<GameButton>("gameButton_SortBg");
            gameObject_Sort = FindChild("gameObject_Sort");
            gameButton_SortByPower = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPower");
            gameButton_SortByElement = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElement");
            gameButton_SortByName = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByName");
            gameButton_SortByClass = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClass");
            gameButton_SortByPowerOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByPowerOr");
            gameButton_SortByElementOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByElementOr");
            gameButton_SortByNameOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByNameOr");
            gameButton_SortByClassOr = FindChildComponent<GameButton>("gameObject_Sort/gameButton_SortByClassOr");

            gameButton_SortByPower.IsPlayAnim = false;
            gameButton_SortByElement.IsPlayAnim = false;
            gameButton_SortByName.IsPlayAnim = false;
            gameButton_SortByPowerOr.IsPlayAnim = false;
            gameButton_SortByElementOr.IsPlayAnim = false;
            gameButton_SortByNameOr.IsPlayAnim = false;
        }

        protected override bool IsFullScreen => true;

        /// <summary>
        /// Hooks every button to its handler; OnClose removes exactly the same set, so adding a
        /// button here needs a matching removal there.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            GameButton_Disenchant.onEnableClick.AddListener(ClickDisenchant);
            GameButton_Close.onEnableClick.AddListener(closeUI);
            gameButton_SortSelect.onEnableClick.AddListener(sortList);
            gameButton_SortBg.onEnableClick.AddListener(closeSort);
            gameButton_SortByPower.onEnableClick.AddListener(sortByPowerForBreakUp);
            gameButton_SortByElement.onEnableClick.AddListener(sortByElement);
            gameButton_SortByName.onEnableClick.AddListener(sortByName);
            gameButton_SortByClass.onEnableClick.AddListener(sortByClass);
            gameButton_SortByPowerOr.onEnableClick.AddListener(sortByPowerForBreakUp);
            gameButton_SortByElementOr.onEnableClick.AddListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.AddListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.AddListener(sortByClass);
            GameButton_Food.onEnableClick.AddListener(onHandleFoodTips);
            GameButton_Iron.onEnableClick.AddListener(onHandleIronTips);
        }

        /// <summary>
        /// The setup calls run in this order: reward items first, then the hero list, then costs
        /// reset to zero, balances and cost colours, and finally the button state, which is
        /// disabled while nothing is selected. Subscriptions are added only after the first fill.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            openView = true;
            SetItemInfo();
            SetHeroInfo();
            SetCostTok();
            RefreshTokenUI();
            SetDisenchantBtnState();
            // Reset so that later re-sorts from the menu keep the current scroll position.
            openView = false;
            HeroModel.Instance.OnUpdate += refreshUI;
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", RefreshTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_HeroBreakUpWindowRefresh", RefreshShow);
        }

        /// <summary>
        /// Clearing the static selection here means a reopened window always starts with no heroes
        /// chosen and zero costs.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            SelectHeroDatas.Clear();
            GameButton_Disenchant.onEnableClick.RemoveListener(ClickDisenchant);
            GameButton_Close.onEnableClick.RemoveListener(closeUI);
            gameButton_SortSelect.onEnableClick.RemoveListener(sortList);
            gameButton_SortBg.onEnableClick.RemoveListener(closeSort);
            gameButton_SortByPower.onEnableClick.RemoveListener(sortByPowerForBreakUp);
            gameButton_SortByElement.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByName.onEnableClick.RemoveListener(sortByName);
            gameButton_SortByClass.onEnableClick.RemoveListener(sortByClass);
            gameButton_SortByPowerOr.onEnableClick.RemoveListener(sortByPowerForBreakUp);
            gameButton_SortByElementOr.onEnableClick.RemoveListener(sortByElement);
            gameButton_SortByNameOr.onEnableClick.RemoveListener(sortByName);
            gameButton_SortByClassOr.onEnableClick.RemoveListener(sortByClass);
            GameButton_Food.onEnableClick.RemoveListener(onHandleFoodTips);
            GameButton_Iron.onEnableClick.RemoveListener(onHandleIronTips);
            HeroModel.Instance.OnUpdate -= refreshUI;
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", RefreshTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_HeroBreakUpWindowRefresh", RefreshShow);
        }

        /// <summary>
        /// The back action closes the window the same way the close button does.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            closeUI();
        }

        /// <summary>
        /// Handler for the window refresh notification: drops the whole selection, redraws every
        /// reward item, then rebuilds the list, costs, balances and button the same way OnOpen
        /// does.
        /// </summary>
        private void RefreshShow()
        {
            SelectHeroDatas.Clear();
            foreach (var item in itemDict.Values)
            {
                item.ShowInfo();
            }
            SetHeroInfo();
            SetCostTok();
            RefreshTokenUI();
            SetDisenchantBtnState();
        }
        
        /// <summary>
        /// Updates the food and iron bars and labels from the player's balances, then recolours the
        /// cost totals against them.
        /// </summary>
        private void RefreshTokenUI()
        {
            // Multiplying by 1.0f forces float division so the bar gets a fraction; for example
            // 3000 food out of a 10000 cap gives 0.3.
            Slider_Food.value = PlayerModel.Instance.Food * 1.0f / PlayerModel.Instance.Max_Food;
            Text_Food.text = PlayerModel.Instance.GetTokText(nameof(PlayerModel.Instance.Food));

            Slider_Iron.value = PlayerModel.Instance.Mineral * 1.0f / PlayerModel.Instance.Max_Mineral;
            Text_Iron.text = PlayerModel.Instance.GetTokText(nameof(PlayerModel.Instance.Mineral));

            // 刷新资源
            ChangeCostFoodNum();
            // Passing no argument adds zero, so only the colour of each total is re-evaluated
            // against the new balances.
            ChangeCostIronNum();
        }

        /// <summary>
        /// Both flags are set before every fresh attempt so SendDisenchant runs both defence-team
        /// checks once; the confirmations call SendDisenchant again with a flag already cleared,
        /// which lets the flow move past that check.
        /// </summary>
        private void ClickDisenchant()
        {
            //检查在点击分解之前有没有英雄处于防守状态
            checkInAllianceWarDefTeam = true;
            checkInMineWarTeam = true;
            SendDisenchant();
        }

        /// <summary>
        /// Runs a chain of gates before sending the break-up request; each gate that shows a window
        /// returns, and the window's confirm action resumes the chain. Nothing happens when the
        /// selection is empty or TalentCloseTip returns true.
        /// </summary>
        private void SendDisenchant()
        {
            if (SelectHeroDatas.Count > 0)
            {
                if (TalentModel.Instance.TalentCloseTip())
                {
                    return;
                }

                // The flag is cleared before the scan, so when the player confirms and YesAc calls
                // SendDisenchant again this check is skipped. For example, if both flags were set
                // and a hero is in the alliance war team, the first call stops here, and the
                // confirmed second call goes on to the mine war check.
                if (checkInAllianceWarDefTeam)
                {
                    checkInAllianceWarDefTeam = false;
                    //检查选择的英雄在不在联盟战防守编队
                    for (var x = 0; x < SelectHeroDatas.Count; x++)
                    {
                        var heroId = SelectHeroDatas[x];
                        // The scan stops at the first hero found; one confirmation covers the
                        // whole selection.
                        if (EditTeamNewModel.Instance.IsInAllianceWarDefTeam(heroId, false))
                        {
                            var windowId = WindowID.WindowID_RedTwiceNotarize;
                            var param = new Window_RedTwiceNotarizeScript.Param()
                            {
                                YesAc = SendDisenchant,
                                TitleID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "UI_Window_disenchant_title"), //C_000103(分解确认)
                                InfoID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "alliance_war_chosen_war_hero_talent_txt"), //C_720089（抱歉，你选中的英雄发生了变化。）
                                YesID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "block_player_panel_btn_002"),
                                NoID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "block_player_panel_btn_001"),
                            };
                            WindowManager.ShowWindow(windowId, param);
                            return;
                        }
                    }
                }

                // Works like the alliance war check: cleared first so the confirmed re-entry skips
                // it, and it stops at the first hero in a mine war team.
                if (checkInMineWarTeam)
                {
                    checkInMineWarTeam = false;
                    //检查是否在矿战防守编队
                    for (var i = 0; i < SelectHeroDatas.Count; i++)
                    {
                        var heroId = SelectHeroDatas[i];
                        var isInMineWarTeam = EditTeamNewModel.Instance.IsHeroInMineWarTeam(heroId);
                        if (isInMineWarTeam)
                        {
                            var windowId = WindowID.WindowID_RedTwiceNotarize;
                            var param = new Window_RedTwiceNotarizeScript.Param()
                            {
                                YesAc = SendDisenchant,
                                TitleID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "UI_Window_disenchant_title"), //C_000103(分解确认)
                                InfoID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "UI_Windows_Minewar_hero_in_use"), 
                                YesID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "block_player_panel_btn_002"),
                                NoID =
                                    LanguageManager.Instance.GetLanguageText(
                                        "block_player_panel_btn_001"),
                            };
                            WindowManager.ShowWindow(windowId, param);
                            return;
                        }
                    }
                }


                //是否有英雄升过级
                bool check = false;
                // Any selected hero above level 1 routes the request through a confirmation whose
                // YesAc is SendResolveHeroMsg, which repeats the resource checks below; a hero not
                // found in HeroModel is ignored.
                for (int i = 0; i < SelectHeroDatas.Count; i++)
                {
                    var data = HeroModel.Instance.GetDataByKey(SelectHeroDatas[i]);
                    if (data != null && data.HeroLevel > 1)
                    {
                        check = true;
                    }
                }

                if (check)
                {
                    WindowManager.ShowWindow(
                        WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param()
                        {
                            YesAc = SendResolveHeroMsg,
                            TitleID =
                                LanguageManager.Instance.GetLanguageText("UI_Window_disenchant_title"), //C_000103(分解确认)
                            InfoID =
                                LanguageManager.Instance.GetLanguageText("UI_Window_disenchant_desc_002"),
                            YesID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_002"),
                            NoID = LanguageManager.Instance.GetLanguageText("block_player_panel_btn_001"),
                        });
                    return;
                }

                // The resource checks compare balances with the totals built up by hero clicks.
                // For example, with 500 food against a cost of 800 and 1000 iron against 300, only
                // food is short, so the second branch opens the top-up window with 300 food
                // lacking.
                bool fblm = (PlayerModel.Instance.Food >= costFood);
                bool csblm = (PlayerModel.Instance.Mineral >= costIron);


                // When both are short, only the food shortage is priced in gems and passed to the
                // top-up window, and CSExchangeFuncBuyFood is used as the callback instead of
                // CSExchangeFunc.
                if ((!fblm) && (!csblm))
                {
                    int needgemnumfs =
                        PlayerModel.Instance.GetLackTokForGem(costFood - PlayerModel.Instance.Food, PlayerModel.Instance.TableFood);
                    WindowManager.ShowWindow(
                        WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                        {
                            Callback = CSExchangeFuncBuyFood,
                            ac2 = CloseShopCallback,
                            ConfGameResourceSn = 2,
                            
                            NeedGemNum = needgemnumfs,
                            LackTokenNum = costFood - PlayerModel.Instance.Food, //缺少的食物数量
                            NeedTokenNum = costFood,
                        });
                }
                else if (!fblm)
                {
                    int needgemnumfs =
                        PlayerModel.Instance.GetLackTokForGem(costFood - PlayerModel.Instance.Food, PlayerModel.Instance.TableFood);

                    WindowManager.ShowWindow(
                        WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                        {
                            Callback = CSExchangeFunc,
                            ac2 = CloseShopCallback,
                            ConfGameResourceSn = 2,

                            NeedGemNum = needgemnumfs,
                            LackTokenNum = costFood - PlayerModel.Instance.Food, //缺少的食物数量
                            NeedTokenNum = costFood,
                        });
                }
                else if (!csblm)
                {
                    int needgemnumcs =
                        PlayerModel.Instance.GetLackTokForGem(costIron - PlayerModel.Instance.Mineral, PlayerModel.Instance.TableIron);

                    WindowManager.ShowWindow(
                        WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                        {
                            Callback = CSExchangeFunc,
                            ac2 = CloseShopCallback,
                            ConfGameResourceSn = 3,

                            NeedGemNum = needgemnumcs,
                            LackTokenNum = costIron - PlayerModel.Instance.Mineral, //缺少的矿石数量
                            NeedTokenNum = costIron,
                        });
                }
                else
                {
                    // Only reached when both balances cover the costs; the request carries every
                    // selected hero ID.
                    var req = new CSResolveHero();
                    req.heroId.AddRange(SelectHeroDatas);
                    Functions.Net.Send(req);
                }
            }
        }

        /// <summary>
        /// Confirm action of the level warning. It repeats the three shortage branches of
        /// SendDisenchant, returning after each one so the request is only sent when food and iron
        /// both cover the costs.
        /// </summary>
        public void SendResolveHeroMsg()
        {
            bool fblm = (PlayerModel.Instance.Food >= costFood); //判断资源够不够
            bool csblm = (PlayerModel.Instance.Mineral >= costIron);

            /***********************食物和矿石***************************************/
            if ((!fblm) && (!csblm))
            {
                int needgemnumfs =
                    PlayerModel.Instance.GetLackTokForGem(costFood - PlayerModel.Instance.Food, PlayerModel.Instance.TableFood);

                WindowManager.ShowWindow(
                    WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                    {
                        Callback = CSExchangeFuncBuyFood,
                        ac2 = CloseShopCallback,
                        ConfGameResourceSn = 2,

                        NeedGemNum = needgemnumfs,
                        LackTokenNum = costFood - PlayerModel.Instance.Food, //缺少的食物数量

                        NeedTokenNum = costFood,
                    });
                return;
            }
            else if (!fblm)
            {
                int needgemnumfs =
                    PlayerModel.Instance.GetLackTokForGem(costFood - PlayerModel.Instance.Food, PlayerModel.Instance.TableFood);

                WindowManager.ShowWindow(
                    WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                    {
                        Callback = CSExchangeFunc,
                        ac2 = CloseShopCallback,
                        ConfGameResourceSn = 2,

                        NeedGemNum = needgemnumfs,
                        LackTokenNum = costFood - PlayerModel.Instance.Food, //缺少的食物数量

                        NeedTokenNum = costFood,
                    });
                return;
            }
            else if (!csblm)
            {
                int needgemnumfs =
                    PlayerModel.Instance.GetLackTokForGem(costIron - PlayerModel.Instance.Mineral, PlayerModel.Instance.TableIron);


                WindowManager.ShowWindow(
                    WindowID.UIWindow_TwiceTokenConfirmForConstru, new Window_TwiceTokenConfirmForConstrustScript.Param
                    {
                        Callback = CSExchangeFunc,
                        ac2 = CloseShopCallback,
                        ConfGameResourceSn = 3,

                        NeedGemNum = needgemnumfs,
                        LackTokenNum = costIron - PlayerModel.Instance.Mineral, //缺少的矿石数量

                        NeedTokenNum = costIron,
                    });
                return;
            }

            var req = new CSResolveHero();
            req.heroId.AddRange(SelectHeroDatas);
            Functions.Net.Send(req);
        }

        /// <summary>
        /// Called when the top-up window is closed without buying; it shows this window again,
        /// which runs OnOpen and so starts with a cleared selection if the window had been closed.
        /// </summary>
        private void CloseShopCallback()
        {
            WindowManager.ShowWindow(WindowID.UIWindow_HotHeroBreakUp);
        }

        /// <summary>
        /// Top-up callback used when food and iron are both short. It copies the selected int IDs
        /// into a long list and passes it with the items the player chose to spend, under the
        /// ResolveheroBuyFood exchange type.
        /// </summary>
        private void CSExchangeFuncBuyFood(List<DItemUse> list)
        {
            var heroIds = new List<long>();
            for (int x = 0; x < SelectHeroDatas.Count; x++)
            {
                heroIds.Add(SelectHeroDatas[x]);
            }

            HomeModel.Instance.CSExchangeFunc((int) DExchangeItem.OverExchangeType.ResolveheroBuyFood, heroIds, list);
        }

        /// <summary>
        /// Same as CSExchangeFuncBuyFood but with the Resolvehero exchange type, used when only one
        /// of the two resources is short.
        /// </summary>
        private void CSExchangeFunc(List<DItemUse> list)
        {
            var heroIds = new List<long>();
            for (int x = 0; x < SelectHeroDatas.Count; x++)
            {
                heroIds.Add(SelectHeroDatas[x]);
            }

            HomeModel.Instance.CSExchangeFunc((int) DExchangeItem.OverExchangeType.Resolvehero, heroIds, list);
        }

        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.UIWindow_HotHeroBreakUp);
        }

        /// <summary>
        /// Builds one reward item per distinct item referenced by the ConfClass entries. The local
        /// itemList skips classes that point at an item already handled, and classes whose item has
        /// no ConfItem entry are skipped. ClickHero looks items up by a class's classItemId, so it
        /// finds an entry only where that id equals the item's sn.
        /// </summary>
        private void SetItemInfo()
        {
            var itemList = new List<int>();
            var itemCount = ConfClass.array.Count;
            for (int i = 0; i < itemCount; i++)
            {
                var conf = ConfItem.Get(ConfClass.array[i].classItemId);
                if (conf == null)
                {
                    continue;
                }

                if (itemList.Contains(conf.sn))
                {
                    continue;
                }

                itemList.Add(conf.sn);
                // An item made on an earlier opening is reused and only given fresh data.
                if (!itemDict.TryGetValue(conf.sn, out HeroBreakUpItem item))
                {
                    item = HeroBreakUpItem.GetItem(itemParentGo);
                    itemDict[conf.sn] = item;
                }

                item.SetData(conf);
            }
        }

        /// <summary>
        /// 设置英雄降序信息
        /// </summary>
        private void SetHeroInfo()
        {
            // Takes a fresh snapshot of all heroes, then applies the saved sort type; any type
            // other than Element, Name or Class falls back to the power sort. Every branch ends in
            // initHeroList, which redraws the scroll view.
            heroDataList = HeroModel.Instance.GetAllValues().ToList();
            heroListSortType = CommonUtil.GetHeroListSortType();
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
                sortByPowerForBreakUp();
            }
        }
        
        /// <summary>
        /// 设置花费
        /// </summary>
        private void SetCostTok()
        {
            // Totals go back to zero to match a selection that is empty at this point in both
            // callers.
            costFood = 0;
            costIron = 0;
            Text_CostFood.text = string.Format(CostWhite, costFood);
            Text_CostIron.text = string.Format(CostWhite, costIron);
        }

        /// <summary>
        /// The disenchant button is enabled only while at least one hero is selected.
        /// </summary>
        private void SetDisenchantBtnState()
        {
            GameButton_Disenchant.SetButtonEnable(SelectHeroDatas.Count>0);
        }

        /// <summary>
        /// Saves the sort choice, closes the sort menu, and sets up the looping scroll view over
        /// heroDataList with five heroes per row.
        /// </summary>
        private void initHeroList()
        {
            CommonUtil.SetHeroListSortType(heroListSortType);
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
            scrollViewLoop_HeroLoopList.LoopState = true;
            scrollViewLoop_HeroLoopList.GroupSize = 5;
            scrollViewLoop_HeroLoopList.MaxCount = heroDataList.Count;
            scrollViewLoop_HeroLoopList.Spacing = 2.3f;
            scrollViewLoop_HeroLoopList.ChildSize = new Vector2(215, 500);
            {
                // Creates cell objects under the content until there are as many as the smaller of
                // 20 and the hero count; with 7 heroes only 7 cells are ensured.
                int forEndCount = 20 > heroDataList.Count ? heroDataList.Count : 20;
                for (int i = 0; i < forEndCount; i++)
                {
                    if (i >= scrollViewLoop_HeroLoopList.content.childCount)
                    {
                        var item = HeroItem_New.GetHeroItem(scrollViewLoop_HeroLoopList.content.gameObject);
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        var trans = scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject;
                    }
                }
            }
            scrollViewLoop_HeroLoopList.OnUpdateItem = UpdateHeroItemInfo;
            // When re-sorting, the view restarts at the first index of the row that is at the top:
            // for UpIndex 3 and five per row that is index 15. On opening it starts at 0 and the
            // content is also moved back to the origin.
            var startIndex = openView ? 0 : scrollViewLoop_HeroLoopList.UpIndex * scrollViewLoop_HeroLoopList.GroupSize;
            scrollViewLoop_HeroLoopList.InitScrollView(startIndex);
            if (openView)
            {
                scrollViewLoop_HeroLoopList.content.anchoredPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// Fills a scroll cell for a list index. Indexes past the end of the list hide the cell and
        /// pass null; with 23 heroes the last row holds indexes 20 to 24, and cells 23 and 24 are
        /// hidden.
        /// </summary>
        private void UpdateHeroItemInfo(int index, GameObject item)
        {
            HeroData heroData;
            if (heroDataList.Count > index)
            {
                heroData = heroDataList[index];
                item.SetActive(true);
            }
            else
            {
                heroData = null;
                item.SetActive(false);
            }

            HeroItem_New heroItem = HeroItem_New.GetByComponent(item);
            heroItem.IniUI(heroData, OpenHeroInfoType.BreakUpHero,
                true, int.MaxValue, ClickHero);
        }


        // 点击英雄 刷新界面 其他不变
        private void ClickHero(HeroData heroData)
        {
            //第一阶段就是研究院的等级，第二指的是英雄星级。信物转化需要以上两个的条件，联合判断。
            int.TryParse(string.Format("{0}{1}", TalentModel.Instance.GetCollegeBuildingLevel(),
                heroData.ConfHero.star), out int config);
            //ConfDisenchantLoot表中主键为 1-1 表示研究院1级；英雄信物为1的。影响当前分解和资源。
            ConfDisenchantLoot CDL = ConfDisenchantLoot.Get(config);
            ConfClass CC = ConfClass.Get(heroData.ConfHero.heroClass);
            if (CC != null)
            {
                itemDict.TryGetValue(CC.classItemId, out HeroBreakUpItem item);
                if (item != null && CDL != null)
                {
                    // Membership is read after the click, so a hero now in the selection adds its
                    // loot count, food and iron, and a hero now out of it subtracts them. Without
                    // a ConfClass entry, a matching reward item or a loot row, nothing changes,
                    // but the button state is still refreshed.
                    bool Select = SelectHeroDatas.Contains(heroData.ID);
                    int tmpValue = CDL.disenchantCount;
                    item.ChangeItemNum(Select ? tmpValue : -tmpValue);
                    tmpValue = CDL.requireFoodCount;
                    ChangeCostFoodNum(Select ? tmpValue : -tmpValue);
                    tmpValue = CDL.requireIronCount;
                    ChangeCostIronNum(Select ? tmpValue : -tmpValue);
                }
            }

            SetDisenchantBtnState();
        }

        /// <summary>
        /// Adds a signed change to the food total and redraws its label; a total at or below zero
        /// is clamped to zero and shown with CostWhite. Otherwise the colour depends on the
        /// balance: for example, a total of 300 with 250 food picks CostRed.
        /// </summary>
        private void ChangeCostFoodNum(int food = 0)
        {
            costFood += food;
            var costText = NumHelper.ToNumberString(costFood);
            if (costFood <= 0)
            {
                costFood = 0;
                Text_CostFood.text = string.Format(CostWhite, costText);
                return;
            }

            Text_CostFood.text = string.Format(PlayerModel.Instance.Food >= costFood ? CostGreen : CostRed, costText);
        }

        /// <summary>
        /// Same as ChangeCostFoodNum for iron, checked against the player's Mineral balance.
        /// </summary>
        private void ChangeCostIronNum(int iron = 0)
        {
            costIron += iron;
            var costText = NumHelper.ToNumberString(costIron);
            if (costIron <= 0)
            {
                costIron = 0;
                Text_CostIron.text = string.Format(CostWhite, costText);
                return;
            }

            Text_CostIron.text = string.Format(PlayerModel.Instance.Mineral >= costIron ? CostGreen : CostRed, costText);
        }

        /// <summary>
        /// Opens the sort menu together with the full-screen background button, whose click runs
        /// closeSort, after choosing which sort buttons to show.
        /// </summary>
        private void sortList()
        {
            setBottonState();
            gameObject_Sort.SetActive(true);
            gameButton_SortBg.gameObject.SetActive(true);
        }

        private void closeSort()
        {
            gameObject_Sort.SetActive(false);
            gameButton_SortBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Puts heroes that pass BreakUpSort first, each group in the order from
        /// sortByPowerWithoutGuide, with the other heroes after them.
        /// </summary>
        private void sortByPower()
        {
            var sortList = GetSortHeroDataList();
            sortList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(sortList);
            var tmpList = ListUtil.Except(heroDataList, sortList).ToList();
            tmpList = EditTeamSortHeroUtil.sortByPowerWithoutGuide(tmpList);
            sortList.AddRange(tmpList);
            heroDataList = sortList;
            heroListSortType = HeroListSortType.Power;
            initHeroList();
        }

        /// <summary>
        /// Each sort method follows the same pattern: heroes that can be broken up come first, the
        /// rest are appended after them, and both groups are sorted with the same rule before
        /// initHeroList redraws.
        /// </summary>
        private void sortByElement()
        {
            var sortList = GetSortHeroDataList();
            sortList = EditTeamSortHeroUtil.sortByElement(sortList);
            var tmpList = ListUtil.Except(heroDataList, sortList).ToList();
            tmpList = EditTeamSortHeroUtil.sortByElement(tmpList);
            sortList.AddRange(tmpList);
            heroDataList = sortList;
            heroListSortType = HeroListSortType.Element;
            initHeroList();
        }

        private void sortByName()
        {
            var sortList = GetSortHeroDataList();
            sortList = EditTeamSortHeroUtil.sortByName(sortList);
            var tmpList = ListUtil.Except(heroDataList, sortList).ToList();
            tmpList = EditTeamSortHeroUtil.sortByName(tmpList);
            sortList.AddRange(tmpList);
            heroDataList = sortList;
            heroListSortType = HeroListSortType.Name;
            initHeroList();
        }

        /// <summary>
        /// The heroes that cannot be broken up are split again so that class 0 heroes end up at the
        /// very bottom. The order is: heroes that can be broken up, then the other heroes that
        /// cannot, then class 0 heroes, each group sorted by SortHeroDataListByClass.
        /// </summary>
        private void sortByClass()
        {
            var sortList = GetSortHeroDataList();
            SortHeroDataListByClass(sortList);
            var tmpList = ListUtil.Except(heroDataList, sortList).ToList();
            var tankList = ListUtil.FindAll(tmpList, item => item.ConfHero.heroClass == 0);
            SortHeroDataListByClass(tankList);
            var otherList = ListUtil.Except(tmpList, tankList).ToList();
            SortHeroDataListByClass(otherList);
            sortList.AddRange(otherList);
            sortList.AddRange(tankList);
            heroDataList = sortList;
            heroListSortType = HeroListSortType.Class;
            initHeroList();
        }

        /// <summary>
        /// Returns 1 only when a hero can be offered for break-up: in no team, not locked, in no
        /// alliance war defence team, not found by HeroInToutnamentTeam or HeroInBalanceTeam, class
        /// other than 0, at least 4 stars, rank at most 1, and not in an infinite tower assist. Any
        /// one of these cases gives 0, and checking stops at the first one that matches.
        /// </summary>
        private int BreakUpSort(HeroData heroData)
        {
            int result = 1;
            var teamList = EditTeamNewModel.Instance.GetHeroInTeamList(heroData.ID);
            if (teamList != null && teamList.Count > 0)
            {
                result = 0;
            }
            else if (heroData.IsLock)
            {
                result = 0;
            }
            else if (EditTeamNewModel.Instance.IsInAllianceWarDefTeam(heroData.ID))
            {
                result =0;
            }
            else if (RaidsModel.Instance.HeroInToutnamentTeam(heroData.ID))
            {
                result = 0;
            }
            else if (RaidsBalanceModel.Instance.HeroInBalanceTeam(heroData.ID))
            {
                result = 0;
            }
            else if (heroData.ConfHero.heroClass == 0)
            {
                result = 0;
            }
            else if (heroData.ConfHero.star < 4)
            {
                result = 0;
            }
            else if (heroData.Dhero.rank > 1)
            {
                result = 0;
            }
            else if (InfiniteTowerModel.Instance.HeroInInfiniteTowerAssist(heroData.ID))
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Collects the heroes from heroDataList that pass BreakUpSort, skipping null entries and
        /// keeping their current order. It returns null, not an empty list, when heroDataList is
        /// null or empty.
        /// </summary>
        private List<HeroData> GetSortHeroDataList()
        {
            if (heroDataList == null || heroDataList.Count == 0)
            {
                return null;
            }

            var heroes = new List<HeroData>();
            for (var i = 0; i < heroDataList.Count; i++)
            {
                var item = heroDataList[i];
                if (item == null)
                {
                    continue;
                }

                if (BreakUpSort(item) != 1)
                {
                    continue;
                }

                heroes.Add(item);
            }

            return heroes;
        }

        /// <summary>
        /// Sorts in place by TeamSort ascending, then class ascending, then fight power descending;
        /// b is compared to a on the last key to reverse it.
        /// </summary>
        private void SortHeroDataListByClass(List<HeroData> heroDatas)
        {
            heroDatas.Sort((a, b) =>
            {
                int teamNumCompare = HeroData.TeamSort(a).CompareTo(HeroData.TeamSort(b));
                if (teamNumCompare != 0)
                {
                    return teamNumCompare;
                }

                int classNumCompare = a.ConfHero.heroClass.CompareTo(b.ConfHero.heroClass);
                if (classNumCompare != 0)
                {
                    return classNumCompare;
                }

                return b.FightNum.CompareTo(a.FightNum);
            });
        }

        /// <summary>
        /// 刷新英雄信息
        /// </summary>
        private void refreshUI(HeroData data)
        {
            SetHeroInfo();

            for (int i = 0; i < scrollViewLoop_HeroLoopList.content.childCount; i++)
            {
                var item = HeroItem_New.GetByComponent(scrollViewLoop_HeroLoopList.content.GetChild(i).gameObject);
                if (item.ID == data.ID)
                {
                    if (SelectHeroDatas.Contains(data.ID))
                    {
                        // A selected hero that has just been locked is taken out of the selection
                        // first, so ClickHero then sees it as unselected and subtracts its loot
                        // and costs.
                        if (data.IsLock)
                        {
                            SelectHeroDatas.Remove(data.ID);
                            ClickHero(data);
                        }
                    }
                    item.IniUI(data, OpenHeroInfoType.BreakUpHero, true, int.MaxValue, ClickHero);
                    return;
                }
            }
        }

        /// <summary>
        /// Hides all eight sort buttons, then shows the Or variant of the current sort type and the
        /// plain buttons of the other three. If the type matches none of the four, all stay hidden.
        /// </summary>
        private void setBottonState()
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
            }
            else if (heroListSortType == HeroListSortType.Element)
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
        /// Shows the food tip with the capacity written into the text, placed just right of and
        /// below the food bar.
        /// </summary>
        private void onHandleFoodTips()
        {
             TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Food"),
                 LanguageManager.Instance.GetLanguageText("ui_tips_content_Food", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Food)),
                 new Vector2(GameButton_Food.transform.position.x + 0.4f, GameButton_Food.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// Same as the food tip for iron, placed directly below the iron bar with no sideways
        /// offset.
        /// </summary>
        private void onHandleIronTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Iron"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Iron", NumHelper.ToNumberString((int)PlayerModel.Instance.Max_Mineral)),
                new Vector2(GameButton_Iron.transform.position.x, GameButton_Iron.transform.position.y - 0.8f), 0.5f);
        }

        /// <summary>
        /// The sort used for the Power type in this window: the same split as the other sorts, but
        /// each group is ordered with SortByPowerButFightNumSortByAscending.
        /// </summary>
        private void sortByPowerForBreakUp()
        {
            var sortList = GetSortHeroDataList();
            SortByPowerButFightNumSortByAscending(sortList);
            var tmpList = ListUtil.Except(heroDataList, sortList).ToList();
            SortByPowerButFightNumSortByAscending(tmpList);
            sortList.AddRange(tmpList);
            heroDataList = sortList;
            heroListSortType = HeroListSortType.Power;
            initHeroList();
        }
        
        //按照战力排序
        private void SortByPowerButFightNumSortByAscending(List<HeroData> heroes)
        {
            heroes.Sort((heroItemA, heroItemB) =>
            {
                int isInTeam = GetHeroTeamByHeroID(heroItemA.ID).CompareTo(GetHeroTeamByHeroID(heroItemB.ID));

                if (isInTeam != 0)
                {
                    return isInTeam;
                }

                int powerOrder = heroItemA.FightNum.CompareTo(heroItemB.FightNum);
                if (powerOrder != 0)
                {
                    return powerOrder;
                }

                int relationOrder = heroItemA.ConfHero.relation.CompareTo(heroItemB.ConfHero.relation);
                if (relationOrder != 0)
                {
                    return relationOrder;
                }

                return heroItemA.Name.CompareTo(heroItemB.Name);
            });
        }

        //取出该英雄处于哪个编队队伍
        private int GetHeroTeamByHeroID(int heroId)
        {
            int result = int.MaxValue;
            var teamList = EditTeamNewModel.Instance.GetHeroInTeamList(heroId);
            if (teamList is {Count: > 0})
            {
                result = teamList[0];
            }
            return result;
        }
    }
}
