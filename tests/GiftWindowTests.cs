using System;
using System.Collections.Generic;
using Hot_Project;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;

// Gift windows: opened from the message queue with the gift on sale, and closed by their own
// close button.
[Collection("Start")]
public class GiftWindowTests {
    public GiftWindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

    static GameObject Root(int id) { return ((UIView)WindowManager.GetWindow(id)).ViewRoot; }

    // The growth gift message opens the VIP gift window on the gift on sale: its stock left and price.
    [Fact]
    public void GrowthGiftMessageOpensTheVipGiftOnTheGiftOnSale() {
        var texts = LanguageManager.Instance.Texts;
        texts["sell_panel_in_stock_txt_001"] = "{0} left";
        try {
            ConfSell.Add(new ConfSell { sn = 9501, type = (int)GiftType.GROWTH_GIFT_1, limitNum = 5, discountDesc = "{0}%", itemDesc = new[] { "{0}" }, itemImage = new[] { "d" } });
            GiftModel.Instance.giftDict[9501] = new msg.DGiftInfo { sn = 9501, buyedAmount = 1, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            ShopModel.Instance.gemsItems[9501] = new ShopGemsItem { sn = 9501, uiPrice = "$4.99" };
            HotMessageQueueManager.MessageTip(200);

            Assert.True(WindowManager.IsOpen(2525));
            Assert.Equal("4 left", Root(2525).transform.Find("StockText").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("$4.99", Root(2525).transform.Find("GameButton_Confirm/Text").GetComponent<TextMeshProUGUI>().text);
        } finally {
            texts.Remove("sell_panel_in_stock_txt_001");
            GiftModel.Instance.giftDict.Remove(9501);
            ShopModel.Instance.gemsItems.Remove(9501);
            WindowManager.HideWindow(2525);
        }
    }

    // Calendar gift, S5 challenge gift and new tower gift.
    [Theory]
    [InlineData(2516)]
    [InlineData(6602)]
    [InlineData(4119)]
    public void GiftWindowClosesItselfOnItsCloseButton(int id) {
        ActivityModel.Instance.todayCalendarGiftDic[(int)ActivityType.CalendarGift] = null;
        ActivityModel.Instance.calendarGiftDic[(int)ActivityType.CalendarGift] = new List<msg.DDailyGrid>();
        ConfSell.Add(new ConfSell { sn = 9601, type = (int)GiftType.SUMMON5_CHALLENGE, limitNum = 5, discountDesc = "{0}%", itemDesc = new[] { "{0}" }, itemImage = new[] { "d" } });
        GiftModel.Instance.giftDict[9601] = new msg.DGiftInfo { sn = 9601, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
        ShopModel.Instance.gemsItems[9601] = new ShopGemsItem { sn = 9601, uiPrice = "$4.99" };
        try {
            WindowManager.ShowWindow(id);
            Assert.True(WindowManager.IsOpen(id));

            Root(id).transform.Find("GameButton_Close").GetComponent<GameButton>().Click();
            Assert.False(WindowManager.IsOpen(id));
        } finally {
            WindowManager.HideWindow(id);
            ActivityModel.Instance.todayCalendarGiftDic.Remove((int)ActivityType.CalendarGift);
            ActivityModel.Instance.calendarGiftDic.Remove((int)ActivityType.CalendarGift);
            GiftModel.Instance.giftDict.Remove(9601);
            ShopModel.Instance.gemsItems.Remove(9601);
        }
    }
}
