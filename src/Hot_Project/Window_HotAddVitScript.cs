/*
 * Popup that shows a consumable item for refilling an energy pool and spends one of it when Use is
 * pressed. The opener passes a Param through Data, and its itemId picks the layout. The
 * action-point item shows alliance activity energy against the maximum for the alliance's level;
 * the infinite-energy item shows tower energy against its cap. OnInit binds the widgets and the
 * Use listener, OnData and OnClose add and remove the close listener, and OnOpen reads Data and
 * fills the labels. Use sends a request for one of the item and hides the window right after
 * sending.
 */
using msg;
using System;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 增加体力 || 增加真理之塔能量 弹窗
    /// </summary>
    public class Window_HotAddVitScript : UIWindow
    {
        #region 脚本工具生成的代码

        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Image Image_Icon;
        private Text Text_Info;
        private TextMeshProUGUI Text_Nums;
        private Image Image_TokenIcon;
        private Text Text_TokenNum;
        private GameButton GameButton_Use;

        #endregion

        /// <summary>
        /// Window argument, unboxed from Data each time the window opens.
        /// </summary>
        public struct Param
        {
            public int itemId;//道具id
            public int mineTeamId;//金矿队伍id
        }

        private Param param;
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            // Widgets are bound here, before OnData attaches the close listener to
            // GameButton_Close.
            bindingData();
        }

        protected override void OnData()
        {
            base.OnData();
            // Paired with the RemoveListener in OnClose, so the close listener is attached once
            // per showing.
            GameButton_Close.onEnableClick.AddListener(closeUI);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            initUI();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameButton_Close.onEnableClick.RemoveListener(closeUI);
        }


        private void bindingData()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            Image_Icon = FindChildComponent<Image>("Image_Bg/Image_Icon");
            Text_Info = FindChildComponent<Text>("Image_Bg/Text_Info");
            Text_Nums = FindChildComponent<TextMeshProUGUI>("Image_Bg/Text_Nums");
            Image_TokenIcon = FindChildComponent<Image>("Image_Bg/Rect_Tok/Image_TokenIcon");
            Text_TokenNum = FindChildComponent<Text>("Image_Bg/Rect_Tok/Text_TokenNum");
            GameButton_Use = FindChildComponent<GameButton>("GameButton_Use");
            // Unlike the close listener, this one is added only at init and never removed.
            GameButton_Use.AddListener(OnClickButtonUse);
        }

        private void initUI()
        {
            // Data must hold a boxed Param; the cast throws for anything else.
            param = (Param)Data;

            ConfItem conf = ConfItem.Get(param.itemId);
            // The icon is set from the item config before the switch, so it updates for any id.
            // Title, info and counts are filled only for the two handled ids and keep their
            // previous text otherwise.
            Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, conf.icon);

            switch ((ItemId)param.itemId)
            {
                case ItemId.ACTIONPOINT:
                    {
                        Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_physical");
                        Image_TokenIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.AllianceGveIcon, "icon_token_mobilization");
                        Text_Info.text = LanguageManager.Instance.GetLanguageText("alliance_activities_physical_desc");
                        // Shown as current/max, where max depends on the player's alliance GVE
                        // level.
                        Text_TokenNum.text = string.Format("{0}/{1}", HotSingleton<AllianceGveModel>.Instance.AllianceGveEnergy, HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy(Singleton<AllianceModel>.Instance.MyAllianceInfo.GveLevel));

                        // A missing inventory entry shows "x0" instead of reading Num from null.
                        if (ItemModel.Instance.GetDataByKey((int)ItemId.ACTIONPOINT) != null)
                        {
                            Text_Nums.text = "x" + ItemModel.Instance.GetDataByKey((int)ItemId.ACTIONPOINT).Num.ToString();
                        }
                        else
                        {
                            Text_Nums.text = "x" + 0;
                        }
                    }
                    break;
                case ItemId.InfiniteEnergy:
                    {
                        Text_Title.text = LanguageManager.Instance.GetLanguageText("item_name_4011");
                        Image_TokenIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TokenIcon, "icon_token_infinite_tower");
                        Text_Info.text = LanguageManager.Instance.GetLanguageText("item_desc_4011");
                        int max = HotSingleton<InfiniteTowerModel>.Instance.energy;
                        int cap = HotCommonUtil.GetMaxInfiniteEnergy();
                        // Energy is clamped to the cap so the label never exceeds it: energy 130
                        // with a cap of 100 reads 100/100.
                        Text_TokenNum.text = $"{Math.Min(max, cap)}/{cap}";

                        if (ItemModel.Instance.GetDataByKey((int)ItemId.InfiniteEnergy) != null)
                        {
                            Text_Nums.text = "x" + ItemModel.Instance.GetDataByKey((int)ItemId.InfiniteEnergy).Num.ToString();
                        }
                        else
                        {
                            Text_Nums.text = "x" + 0;
                        }
                    }
                    break;
            }
        }

        private void closeUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_HotAddVit);
        }

        private void OnClickButtonUse(object obj)
        {
            // Asks to use exactly one of the item this window was opened for.
            CSItemUse itemUse = new CSItemUse();
            itemUse.sn = param.itemId;
            itemUse.count = 1;
            Functions.Net.Send(itemUse, true);
            WindowManager.HideWindow(HotWindowType.Window_HotAddVit);
        }
    }
}
