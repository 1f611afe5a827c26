/*
 * Shows the balance bonus rows in a scrolling list, along with small reward icons that can be
 * clicked. RewardUIItem clones a prefab under a parent and picks an icon from one of four config
 * tables using a numeric type and an id. When clicked, it opens a resource tip, an item tip, a
 * hero info window or a troop info window for that same id. Window_BalanceLittleBoxRewardScript
 * feeds the whole ConfBalanceBonus array to a LoopListView2 in reverse order. On open it scrolls
 * to the row given by the last value in the raid balance model's taken-box list, and both the
 * close and OK buttons hide the window.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SuperScrollView;
using UnityEngine;
using Array = System.Array;

namespace Hot_Project
{
    /// <summary>
    /// Init must run before FillData, because FillData and the click handler both use Go and
    /// Image_Icon, which Init sets.
    /// </summary>
    public class RewardUIItem : UIWindow
    {
        /// <summary>
        /// Chooses the config table: 1 is game resource, 2 is item, 3 is hero and 4 is troop. Any
        /// other value sets no icon and opens nothing on click.
        /// </summary>
        private int Type;
        /// <summary>
        /// The id that is looked up in the table chosen by Type.
        /// </summary>
        private int AmountType;

        private UnityEngine.UI.Image Image_Icon;
        private  GameButton  GameButton_Bg;
        private GameObject  Go;

        public void Init(GameObject parent,GameObject prefab)
        {
            // The icon and the button are both found on the child named "item", so clicking the
            // icon fires OnClickButtonBg.
            Go = UGUIHelper.AddChild(parent, prefab);
            Go.SetActive(true);
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("item", Go);
            GameButton_Bg = FindChildComponent<GameButton>("item", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
        }

        /// <summary>
        /// Keeps the type and id so that a later click opens details for the same entry.
        /// </summary>
        public void FillData(int type, int amountType)
        {
            Type = type;
            AmountType = amountType;
            if (Type == 1)
            {
                ConfGameResource confGameResource=ConfGameResource.Get(AmountType);
                if (confGameResource != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite=AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Backpack,confGameResource.resIcon);
                    // Records the icon kind in m_needUnload next to the sprite just fetched.
                    m_needUnload.AddUnloadSprite(IconType.Backpack);
                    return;
                }
                // Only the resource branch hides the cell when the id is not found. The item, hero
                // and troop branches leave the cell's active state as it was.
                Go.SetActive(false);
            }
            else if (Type == 2)
            {
                ConfItem confItem = ConfItem.Get(AmountType);
                if (confItem != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite=AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item,confItem.icon);
                    m_needUnload.AddUnloadSprite(IconType.Item);
                    return;
                }
            }
            else if (Type == 3)
            {
                ConfHero confHero = ConfHero.Get(AmountType);
                if (confHero != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite=AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Portrait,confHero.icon);
                    m_needUnload.AddUnloadSprite(IconType.Portrait);
                    return;
                }
            }
            else if (Type == 4)
            {
                ConfTroops confTroops = ConfTroops.Get(AmountType);
                if (confTroops != null)
                {
                    Go.SetActive(true);
                    Image_Icon.sprite=AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Troop,confTroops.card);
                    m_needUnload.AddUnloadSprite(IconType.Troop);
                    return;
                }
            }
        }
        
        /// <summary>
        /// Branches on the same Type as FillData. The position offsets are added to the cell's
        /// world position; for example, a resource tip is placed 0.2 to the right of and 0.9 above
        /// the cell.
        /// </summary>
        private void OnClickButtonBg(object obj)
        {
            if (Type == 1)
            {
               ConfGameResource confGameResource= ConfGameResource.Get(AmountType);
               ConfUiHelp confUiHelp = ConfUiHelp.Get(confGameResource.tipsId);
               
               TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confUiHelp.title),
                   LanguageManager.Instance.GetLanguageText(confUiHelp.content),
                   new Vector2(Go.transform.position.x+0.2f, Go.transform.position.y+0.9f), 0.5f);
            }
            else if (Type == 2)
            {
                ItemData itemData = new ItemData();
                // Builds a throwaway item of count 1 from the id, only to pass it to the tip.
                itemData.InitDataBySn(AmountType, 1);
                TipManager.Instance.ShowItemTip(itemData,
                    new Vector2(Go.transform.position.x, Go.transform.position.y-0.1f));
            }
            else if (Type == 3)
            {
                HeroData heroData = new HeroData();
                // Builds a throwaway hero from the id and opens the hero window with BalanceReward
                // as its opening type.
                heroData.InitDataBySn(AmountType, 1, 1, 0, 1);
                
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                {
                    HeroData = heroData,
                    OpenHeroInfoType = OpenHeroInfoType.BalanceReward
                });
            }
            else if (Type == 4)
            {
                TroopData troopData = new TroopData();
                troopData.InitDataByListID(AmountType, 1);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
                {
                    TroopData = troopData,
                    OpenTroopInfoType = OpenTroopInfoType.BalanceReward
                });
            }
        }
    }

    public class Window_BalanceLittleBoxRewardScript : UIWindow
    {
        private GameButton GameButton_Close;

        private GameButton GameButton_Ok;
        
        private LoopListView2 rewardScrollView;

        /// <summary>
        /// Each cell handed out by OnGetItemByIndex is added here, and this code never removes any.
        /// </summary>
        private List<BalanceLittleBoxRewardItemScript> listItems = new List<BalanceLittleBoxRewardItemScript>();
        
        /// <summary>
        /// The bonus config rows, read again in both OnInit and OnData.
        /// </summary>
        private List<ConfBalanceBonus> confBalanceBonus;

        private int medalLevel;
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitUIWidget();
            InitUIWidgetEvent();
            // The array must be read before InitListView so that the list starts with the right
            // row count.
            confBalanceBonus = ConfBalanceBonus.array;
            rewardScrollView.InitListView(confBalanceBonus.Count, OnGetItemByIndex);
        }

        protected override void OnData()
        {
            base.OnData();
            confBalanceBonus = ConfBalanceBonus.array;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The default of 1 scrolls to config row 0.
            int indexKey=1;
            // The last taken key is used only when the list holds two or more values; with one
            // value or none, the default stays.
            if (HotSingleton<RaidsBalanceModel>.Instance._BalanceTakeBoxs != null && HotSingleton<RaidsBalanceModel>.Instance._BalanceTakeBoxs.Count>1)
            {
                int len = HotSingleton<RaidsBalanceModel>.Instance._BalanceTakeBoxs.Count;
                indexKey = HotSingleton<RaidsBalanceModel>.Instance._BalanceTakeBoxs[len - 1];
            }
            rewardScrollView.SetListItemCount(confBalanceBonus.Count, true);
            // With 10 rows and a last key of 3, this scrolls to list index 7, which
            // OnGetItemByIndex maps to row 10-7-1=2.
            rewardScrollView.MovePanelToItemIndex(confBalanceBonus.Count-indexKey,0f);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void InitUIWidget()
        {
            GameButton_Close = FindChildComponent<GameButton>("content/Rect_Top/gameButton_Close");
            rewardScrollView = FindChildComponent<LoopListView2>("content/ScrollView");
            GameButton_Ok = FindChildComponent<GameButton>("content/gameButton_ok");
        }

        private void InitUIWidgetEvent()
        {
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Ok.onEnableClick.AddListener(closeUI);
        }

        /// <summary>
        /// Called by LoopListView2 for each visible index; returning null for an index outside the
        /// range ends the list at that index.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView,int index)
        {
            if (index < 0 || index >= confBalanceBonus.Count)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("BalanceLittleBoxRewardItem");
            // Reverses the order: list index 0 shows the last config row. With 10 rows, index 0
            // shows row 9 and index 9 shows row 0.
            ConfBalanceBonus confItem = confBalanceBonus[confBalanceBonus.Count -index-1];
            if (confItem == null)
            {
                return null;
            }

            BalanceLittleBoxRewardItemScript boxRewardItem = BalanceLittleBoxRewardItemScript.GetByComponent(item.gameObject);
            if (!item.IsInitHandlerCalled)
            {
                item.IsInitHandlerCalled = true;
            }
            listItems.Add(boxRewardItem);
            // Passes the list index, not the config position.
            boxRewardItem.SetItemData(confItem,index);
            return item;
        }

        private void closeUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_BalanceLittleBoxReward);
        }
    }
}
