using System;
using System.Collections.Generic;
using Hot_Project;
using TMPro;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// Gift windows: opened from the message queue or by id with the gifts on sale, and closed by their
// own close button.
[Collection("Start")]
public class GiftWindowTests {
    public GiftWindowTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
    }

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

    // The VIP gift opened for a gift whose shop item is not loaded still fills its stock.
    [Fact]
    public void VipGiftWithoutItsShopItemStillShowsTheStock() {
        var texts = LanguageManager.Instance.Texts;
        texts["sell_panel_in_stock_txt_001"] = "{0} left";
        try {
            ConfSell.Add(new ConfSell { sn = 9503, type = (int)GiftType.GROWTH_GIFT_1, limitNum = 5, discountDesc = "{0}%" });
            GiftModel.Instance.giftDict[9503] = new msg.DGiftInfo { sn = 9503, buyedAmount = 2, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            WindowManager.ShowWindow(2525, new Window_VipGift.Param { giftId = 9503 });

            Assert.Equal("3 left", Text(2525, "StockText"));
        } finally {
            texts.Remove("sell_panel_in_stock_txt_001");
            GiftModel.Instance.giftDict.Remove(9503);
            WindowManager.HideWindow(2525);
        }
    }

    // The seven-day gift already bought, its shop item not loaded and vouchers off, opens with no
    // buy button.
    [Fact]
    public void SevenDayGiftAlreadyBoughtOpensWithoutItsBuyButton() {
        var model = SevenDayGiftModel.Instance;
        try {
            ConfSell.Add(new ConfSell { sn = 9504 });
            model.GiftSn = 9504;
            model.HaveBuyed = true;
            WindowManager.ShowWindow(5901);

            Assert.False(Root(5901).transform.Find("Root/Button_Buy").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(5901);
            model.GiftSn = 0;
            model.HaveBuyed = false;
        }
    }

    // The hero gift (Valholl 2) whose last pack is bought while it is open, vouchers on but too few,
    // takes in the gift push and disables its buy button.
    [Fact]
    public void ValhollGiftSoldOutByAPushDisablesItsBuyButton() {
        ApplicationModel.Instance.ShopVoucherSwitch = true;
        try {
            ConfSell.Add(new ConfSell { sn = 9505, type = (int)msg.GiftType.HERO_GIFT, limitNum = 1, discountDesc = "{0}%", itemDesc = new[] { "{0}" } });
            long end = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L;
            GiftModel.Instance.giftDict[9505] = new msg.DGiftInfo { sn = 9505, dispearTime = end };
            ShopModel.Instance.gemsItems[9505] = new ShopGemsItem { sn = 9505, uiPrice = "$9.99", voucherPrice = "99" };
            WindowManager.ShowWindow(2522);
            GiftModel.Instance.giftDict[9505] = new msg.DGiftInfo { sn = 9505, buyedAmount = 1, dispearTime = end };
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");

            Assert.False(Root(2522).transform.Find("GameButton_Confirm").GetComponent<GameButton>().IsButtonEnable);
        } finally {
            ApplicationModel.Instance.ShopVoucherSwitch = false;
            WindowManager.HideWindow(2522);
            GiftModel.Instance.giftDict.Remove(9505);
            ShopModel.Instance.gemsItems.Remove(9505);
        }
    }

    // The climb gift shows the packs on sale that its show list (type 2201) holds, each slot with
    // its pack's price; the host has applied the hot patches, which answer the show list.
    [Fact]
    public void ClimbGiftShowsThePacksOfItsShowList() {
        wxb.hotMgr.ApplyFixes(typeof(hot.hotApp).Assembly);
        try {
            foreach (int sn in new[] { 9701, 9702 }) {
                ConfSell.Add(new ConfSell { sn = sn, type = 2201, limitNum = 3 });
                GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
                GiftModel.Instance.giftShowList.Add(sn);
                ShopModel.Instance.gemsItems[sn] = new ShopGemsItem { sn = sn, uiPrice = "$" + sn };
            }
            WindowManager.ShowWindow(2544);

            Assert.True(WindowManager.IsOpen(2544));
            Assert.Equal("$9701", Root(2544).transform.Find("Items/Item1/GameButton/Text").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("$9702", Root(2544).transform.Find("Items/Item2/GameButton/Text").GetComponent<TextMeshProUGUI>().text);
        } finally {
            WindowManager.HideWindow(2544);
            foreach (int sn in new[] { 9701, 9702 }) {
                GiftModel.Instance.giftDict.Remove(sn);
                ShopModel.Instance.gemsItems.Remove(sn);
            }
            GiftModel.Instance.giftShowList.Clear();
        }
    }

    // The one-step new gift window opened for a gift no longer on sale (its record gone from the
    // gift model) closes itself.
    [Fact]
    public void OneStepNewGiftForAGiftNoLongerOnSaleClosesItself() {
        try {
            WindowManager.ShowWindow(2545, new Window_OneStepNewGift.Param { giftSn = 9502 });
            Assert.False(WindowManager.IsOpen(2545));
        } finally {
            WindowManager.HideWindow(2545);
        }
    }

    // The calendar gift refreshed by the host keeps one cell a calendar position, and today's pack
    // of one item and no diamonds shows that item.
    [Fact]
    public void CalendarGiftRefreshShowsOneCellAPositionAndTodaysItem() {
        var today = new msg.DDailyGrid { sn = 9611, gridNum = { 1, 2 }, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L,
            dropInfo = new msg.DDropInfo { bonus = { new msg.DBonus { type = 2, amountType = 1001, amount = 3 } } } };
        ActivityModel.Instance.todayCalendarGiftDic[(int)ActivityType.CalendarGift] = today;
        ActivityModel.Instance.calendarGiftDic[(int)ActivityType.CalendarGift] = new List<msg.DDailyGrid> { today, new msg.DDailyGrid { sn = 9612, gridNum = { 3 } } };
        ConfSell.Add(new ConfSell { sn = 9611, limitNum = 1, dalyEffectName = "fx_calendar", dalyDecorateImage = new string[0] });
        try {
            WindowManager.ShowWindow(2516);
            NotificationManager.Instance.Notify("ApplicationCMD_RefreshChristmasGift");

            Assert.Equal(3, Root(2516).transform.Find("CalendarPosList").childCount);
            var list2 = Root(2516).transform.Find("RewardBg/AwardList2");
            Assert.True(list2.gameObject.activeSelf);
            Assert.Equal(1001, list2.GetChild(0).GetComponent<AwardItemScript1>().ItemId);
        } finally {
            WindowManager.HideWindow(2516);
            ActivityModel.Instance.todayCalendarGiftDic.Remove((int)ActivityType.CalendarGift);
            ActivityModel.Instance.calendarGiftDic.Remove((int)ActivityType.CalendarGift);
        }
    }

    // Puts gifts on sale of one sell type, each with its shop item unless told not to.
    static void OnSale(int type, bool shopItem, params int[] sns) {
        foreach (int sn in sns) {
            ConfSell.Add(new ConfSell { sn = sn, type = type, limitNum = 2, priority = sn % 10, discountDesc = "{0}%" });
            GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            if (shopItem) ShopModel.Instance.gemsItems[sn] = new ShopGemsItem { sn = sn, sellType = SellType.Normal, uiPrice = "$" + sn, showPrice = "" + sn };
        }
    }

    static void OffSale(params int[] sns) {
        foreach (int sn in sns) {
            GiftModel.Instance.giftDict.Remove(sn);
            ShopModel.Instance.gemsItems.Remove(sn);
        }
    }

    // The sell sn of a recharge order the window sent.
    static long OrderedSn(byte[] body) {
        var input = new Google.Protobuf.CodedInputStream(body);
        input.ReadTag();
        return input.ReadInt64();
    }

    // The general duty gift opens on a pack whose shop item has not come yet, its slot shown.
    [Fact]
    public void GeneralDutyGiftOpensOnAPackWithoutItsShopItem() {
        OnSale(2601, false, 9721);
        GiftModel.Instance.giftShowInfosPlusDic[2601] = new List<int> { 9721 };
        try {
            WindowManager.ShowWindow(2551);
            Assert.True(Root(2551).transform.Find("Root/Items/Item1").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(2551);
            OffSale(9721);
            GiftModel.Instance.giftShowInfosPlusDic.Remove(2601);
        }
    }

    // A general duty gift pack taken off sale while the window is open leaves its slot hidden.
    [Fact]
    public void GeneralDutyGiftHidesTheSlotOfAPackTakenOffSale() {
        OnSale(2601, true, 9722, 9723);
        GiftModel.Instance.giftShowInfosPlusDic[2601] = new List<int> { 9722, 9723 };
        try {
            WindowManager.ShowWindow(2551);
            OffSale(9723);
            GiftModel.Instance.giftShowInfosPlusDic[2601].Remove(9723);
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
            Assert.True(Root(2551).transform.Find("Root/Items/Item1").gameObject.activeSelf);
            Assert.False(Root(2551).transform.Find("Root/Items/Item2").gameObject.activeSelf);
        } finally {
            WindowManager.HideWindow(2551);
            OffSale(9722);
            GiftModel.Instance.giftShowInfosPlusDic.Remove(2601);
        }
    }

    // The hero ultimate training gift opens on a pack whose drop list has not come yet.
    [Fact]
    public void HeroUltimateTrainGiftOpensWithoutItsDropList() {
        OnSale((int)GiftType.HeroUltimateTrainBag, true, 9731);
        try {
            WindowManager.ShowWindow(4112, new Window_HeroUltimateTrainGift.Param { sn = 9731 });
            Assert.Equal("$9731", Text(4112, "Image3/GameButton/Text"));
        } finally {
            WindowManager.HideWindow(4112);
            OffSale(9731);
        }
    }

    // The new tower gift with only its bottom pack on sale opens on that pack's gem price.
    [Fact]
    public void NewTowerGiftWithOnlyItsBottomPackShowsItsPrice() {
        OnSale((int)GiftType.Gift_1209, true, 9741);
        try {
            WindowManager.ShowWindow(4119);
            Assert.Equal("9741", Text(4119, "GameButton_Confirm_Bottom/Text"));
        } finally {
            WindowManager.HideWindow(4119);
            OffSale(9741);
        }
    }

    // The monthly race gift shown again on its kept page orders the pack that page now shows.
    [Fact]
    public void MonthlyRaceGiftShownAgainOrdersThePackOfItsKeptPage() {
        var orders = new List<long>();
        Net.Sender = (id, body, wait) => { if (id == 2501) orders.Add(OrderedSn(body)); };
        // Both in stock: the window first shows the later pack, on the page of its priority 1.
        OnSale((int)GiftType.NEWMONTHLYRACEGIFT, true, 9752, 9751);
        try {
            WindowManager.ShowWindow(1325);
            WindowManager.ShowWindow(1325);
            Click(1325, "GameButton_Confirm");
            Assert.Contains(9752L, orders);
            Assert.DoesNotContain(9751L, orders);
        } finally {
            Net.Sender = null;
            WindowManager.HideWindow(1325);
            OffSale(9751, 9752);
        }
    }

    // The one-year gift cut from three packs to two while open orders nothing from its third slot.
    [Fact]
    public void OneYearGiftCutToTwoPacksOrdersNothingFromItsThirdSlot() {
        var orders = new List<long>();
        Net.Sender = (id, body, wait) => { if (id == 2501) orders.Add(OrderedSn(body)); };
        OnSale((int)GiftType.OneYearGift, true, 9761, 9762, 9763);
        try {
            WindowManager.ShowWindow(2531);
            OffSale(9763);
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
            Click(2531, "Items/Item3/GameButton");
            Click(2531, "Items/Item2/GameButton");
            Assert.Equal(new long[] { 9762 }, orders);
        } finally {
            Net.Sender = null;
            WindowManager.HideWindow(2531);
            OffSale(9761, 9762);
        }
    }

    // The page sign gift whose list holds only the bottom offer opens on that offer and its price.
    [Fact]
    public void PageSignGiftWithOnlyTheBottomOfferOpensOnIt() {
        ConfSell.Add(new ConfSell { sn = 9801, type = 2501, limitNum = 2 });
        GiftModel.Instance.giftDict[9801] = new msg.DGiftInfo { sn = 9801, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
        ShopModel.Instance.gemsItems[9801] = new ShopGemsItem { sn = 9801, sellType = 1, uiPrice = "$1.99" };
        try {
            WindowManager.ShowWindow(2547);
            Assert.True(WindowManager.IsOpen(2547));
            Assert.Equal("$1.99", Text(2547, "Rect_Bg_Bottom/GameButton_BottomBuy/Text"));
        } finally {
            WindowManager.HideWindow(2547);
            GiftModel.Instance.giftDict.Remove(9801);
            ShopModel.Instance.gemsItems.Remove(9801);
        }
    }

    // With vouchers on, the page sign gift opens when its bottom offer has no shop item, and shows
    // no bottom voucher button.
    [Fact]
    public void PageSignGiftOpensWhenItsBottomOfferHasNoShopItem() {
        ConfSell.Add(new ConfSell { sn = 9802, type = 2501, limitNum = 2, priority = 1, itemDesc = new[] { "{0}" } });
        ConfSell.Add(new ConfSell { sn = 9803, type = 2501, limitNum = 2, priority = 2 });
        foreach (int sn in new[] { 9802, 9803 })
            GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
        ApplicationModel.Instance.ShopVoucherSwitch = true;
        try {
            WindowManager.ShowWindow(2547);
            Assert.True(WindowManager.IsOpen(2547));
            Assert.False(Root(2547).transform.Find("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy").gameObject.activeSelf);
        } finally {
            ApplicationModel.Instance.ShopVoucherSwitch = false;
            WindowManager.HideWindow(2547);
            PlayerPrefs.SetInt($"Page_{PlayerModel.Instance.ID}_0", 0);
            GiftModel.Instance.giftDict.Remove(9802);
            GiftModel.Instance.giftDict.Remove(9803);
        }
    }

    // A regression gift update that drops a pack leaves that pack's button ordering nothing.
    [Fact]
    public void RegressionGiftPackGoneAfterAnUpdateIsNotBought() {
        var sent = new List<int>();
        foreach (int sn in new[] { 9811, 9812 }) {
            ConfSell.Add(new ConfSell { sn = sn, type = 5001, limitNum = 2, priority = sn });
            GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            ShopModel.Instance.gemsItems[sn] = new ShopGemsItem { sn = sn, sellType = 1, uiPrice = "$" + sn };
        }
        try {
            WindowManager.ShowWindow(7424);
            GiftModel.Instance.giftDict.Remove(9812);
            NotificationManager.Instance.Notify("ApplicationCMD_MAIN_UI_GIFT_UPDATE");
            Net.Sender = (id, body, wait) => sent.Add(id);
            Click(7424, "Items/Item2/GameButton");

            Assert.Empty(sent);
        } finally {
            Net.Sender = null;
            WindowManager.HideWindow(7424);
            GiftModel.Instance.giftDict.Remove(9811);
            ShopModel.Instance.gemsItems.Remove(9811);
            ShopModel.Instance.gemsItems.Remove(9812);
        }
    }

    // The S2 challenge gift shown again on its remembered page, now another gift's, shows that
    // gift's price.
    [Fact]
    public void S2ChallengeGiftShownAgainShowsThePriceOfItsRememberedPagesGift() {
        var gifts = GiftModel.Instance.giftDict;
        foreach (int sn in new[] { 9821, 9822, 9823 }) {
            ConfSell.Add(new ConfSell { sn = sn, type = (int)msg.GiftType.GIFT_NEW_SPECIAL, name = "s2", limitNum = 2, priority = 2, itemDesc = new[] { "{0}" } });
            ShopModel.Instance.gemsItems[sn] = new ShopGemsItem { sn = sn, uiPrice = "$" + sn };
        }
        Func<int[], Dictionary<int, msg.DGiftInfo>> onSale = sns => {
            var d = new Dictionary<int, msg.DGiftInfo>();
            foreach (int sn in sns) d[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            return d;
        };
        try {
            GiftModel.Instance.giftDict = onSale(new[] { 9821, 9822 });
            WindowManager.ShowWindow(2523);
            GiftModel.Instance.giftDict = onSale(new[] { 9822, 9823 });
            WindowManager.ShowWindow(2523);

            Assert.Equal("$9823", Text(2523, "GameButton_Confirm/Text"));
        } finally {
            WindowManager.HideWindow(2523);
            GiftModel.Instance.giftDict = gifts;
            foreach (int sn in new[] { 9821, 9822, 9823 })
                ShopModel.Instance.gemsItems.Remove(sn);
        }
    }

    // The rolling tile gift lists a chained pack whose bought-out predecessor is on sale but no
    // longer shown.
    [Fact]
    public void RollingTileGiftListsAPackWhosePredecessorIsNotShown() {
        ConfSell.Add(new ConfSell { sn = 9831, type = 3501, limitType = 1, limitNum = 1 });
        ConfSell.Add(new ConfSell { sn = 9832, type = 3501, limitType = 12, limitNum = 1, value3 = "9831", dropId = 9832, onlyLine = 3, onlySize = 1 });
        ConfDrops.Add(new ConfDrops { sn = 9832, gemMax = 5 });
        foreach (int sn in new[] { 9831, 9832 }) {
            GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, buyedAmount = 9832 - sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
            ShopModel.Instance.gemsItems[sn] = new ShopGemsItem { sn = sn, sellType = 1, uiPrice = "$" + sn };
        }
        GiftModel.Instance.giftShowInfosPlusDic[3501] = new List<int> { 9832 };
        ApplicationModel.Instance.ShopVoucherSwitch = true;
        try {
            WindowManager.ShowWindow(7418);
            Assert.Equal(1, Root(7418).transform.Find("Root/Gift/ScrollView/ViewPort/Content").childCount);
        } finally {
            ApplicationModel.Instance.ShopVoucherSwitch = false;
            WindowManager.HideWindow(7418);
            GiftModel.Instance.giftShowInfosPlusDic.Remove(3501);
            foreach (int sn in new[] { 9831, 9832 }) {
                GiftModel.Instance.giftDict.Remove(sn);
                ShopModel.Instance.gemsItems.Remove(sn);
            }
        }
    }

    // The S3, S4 and S5 challenge gifts opened with no gift of their kind close themselves.
    [Theory]
    [InlineData(2538)]
    [InlineData(6601)]
    [InlineData(6602)]
    public void ChallengeGiftWithNoGiftClosesItself(int id) {
        try {
            WindowManager.ShowWindow(id);
            Assert.False(WindowManager.IsOpen(id));
        } finally {
            WindowManager.HideWindow(id);
        }
    }

    // Calendar gift, S5 challenge gift, new tower gift and the two Valholl gifts, with a gift on sale
    // of the type the last three show.
    [Theory]
    [InlineData(2516, GiftType.SUMMON5_CHALLENGE)]
    [InlineData(6602, GiftType.SUMMON5_CHALLENGE)]
    [InlineData(4119, GiftType.SUMMON5_CHALLENGE)]
    [InlineData(2521, GiftType.SUMMON_RANDOM_GIFT)]
    [InlineData(2522, GiftType.SUMMON_GIFT_WEAPON)]
    public void GiftWindowClosesItselfOnItsCloseButton(int id, GiftType type) {
        ActivityModel.Instance.todayCalendarGiftDic[(int)ActivityType.CalendarGift] = null;
        ActivityModel.Instance.calendarGiftDic[(int)ActivityType.CalendarGift] = new List<msg.DDailyGrid>();
        ConfSell.Add(new ConfSell { sn = 9601, type = (int)type, limitNum = 5, discountDesc = "{0}%", itemDesc = new[] { "{0}" }, itemImage = new[] { "d" } });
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

    // Puts a new page sign gift on sale: a top offer (layout 1209) with its shop item and a bottom
    // offer (layout 1205), the bottom one with the given shop item and drop.
    static void NewPageSignGiftOnSale(int top, int bottom, ShopGemsItem bottomItem, msg.DDropInfo bottomDrop) {
        ConfSell.Add(new ConfSell { sn = top, type = 4601, layout = 1209, limitNum = 2, priority = 1 });
        ConfSell.Add(new ConfSell { sn = bottom, type = 4601, layout = 1205, limitNum = 2, priority = 2 });
        foreach (int sn in new[] { top, bottom })
            GiftModel.Instance.giftDict[sn] = new msg.DGiftInfo { sn = sn, dispearTime = (PlayerInfoModel.Instance.CurrentTimestamp + 90) * 1000L };
        ShopModel.Instance.gemsItems[top] = new ShopGemsItem { sn = top, sellType = 1, uiPrice = "$" + top };
        if (bottomItem != null) ShopModel.Instance.gemsItems[bottom] = bottomItem;
        if (bottomDrop != null) GiftModel.Instance.giftDropDict[bottom] = bottomDrop;
    }

    static void NewPageSignGiftOffSale(int top, int bottom) {
        WindowManager.HideWindow(7422);
        PlayerPrefs.SetInt($"Page_{PlayerModel.Instance.ID}_0", 0);
        OffSale(top, bottom);
        GiftModel.Instance.giftDropDict.Remove(bottom);
    }

    // The new page sign gift shows each resource of its bottom offer's drop as that resource with
    // its own amount.
    [Fact]
    public void NewPageSignGiftShowsTheBottomOffersResourcesByTheirKind() {
        NewPageSignGiftOnSale(9851, 9852, new ShopGemsItem { sn = 9852, sellType = 1, uiPrice = "$9852" },
            new msg.DDropInfo { food = 500, iron = 300, farmer = 20, exp = 40 });
        try {
            WindowManager.ShowWindow(7422);
            var items = Root(7422).transform.Find("Rect_Bg_Bottom/Rect_Reward_Buttom/Items");
            var shown = new List<(int, int)>();
            for (int i = 0; i < items.childCount; i++) {
                var item = items.GetChild(i).GetComponent<AwardItemScript1>();
                shown.Add((item.ItemId, item.Count));
            }
            Assert.Equal(new List<(int, int)> { (2, 500), (3, 300), (4, 20), (101, 40) }, shown);
        } finally {
            NewPageSignGiftOffSale(9851, 9852);
        }
    }

    // With vouchers on, the new page sign gift opens when its bottom offer has no shop item: its
    // countdown runs and no bottom voucher button shows.
    [Fact]
    public void NewPageSignGiftOpensWhenItsBottomOfferHasNoShopItem() {
        NewPageSignGiftOnSale(9853, 9854, null, null);
        ApplicationModel.Instance.ShopVoucherSwitch = true;
        try {
            WindowManager.ShowWindow(7422);
            Assert.True(WindowManager.IsOpen(7422));
            Assert.Equal(TimeHelper.ToTimeText4(90), Text(7422, "TextTimeMiddle/Item/Text"));
            Assert.False(Root(7422).transform.Find("Rect_Bg_Bottom/VoucherPayItem/GameButton_VoucherBuy").gameObject.activeSelf);
        } finally {
            ApplicationModel.Instance.ShopVoucherSwitch = false;
            NewPageSignGiftOffSale(9853, 9854);
        }
    }

    // The new page sign gift with only a top offer on sale, so no full page, still opens.
    [Fact]
    public void NewPageSignGiftWithOnlyATopOfferOpens() {
        NewPageSignGiftOnSale(9855, 9856, null, null);
        GiftModel.Instance.giftDict.Remove(9856);
        try {
            WindowManager.ShowWindow(7422);
            Assert.True(WindowManager.IsOpen(7422));
        } finally {
            NewPageSignGiftOffSale(9855, 9856);
        }
    }

    // The seven gear gift whose first tier has no shop item yet fills all seven tiers, that tier
    // on its pay button, with vouchers off and on.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SevenGearGiftFillsItsTiersWhenOneHasNoShopItem(bool vouchers) {
        var sns = new[] { 9861, 9862, 9863, 9864, 9865, 9866, 9867 };
        OnSale(2301, true, sns);
        ShopModel.Instance.gemsItems.Remove(9861);
        ApplicationModel.Instance.ShopVoucherSwitch = vouchers;
        try {
            WindowManager.ShowWindow(2548);
            Assert.True(WindowManager.IsOpen(2548));
            Assert.True(Root(2548).transform.Find("Rect_Content_1/GameButton_Pay").gameObject.activeSelf);
            Assert.False(Root(2548).transform.Find("Rect_Content_1/GameButton_Free").gameObject.activeSelf);
            Assert.Equal("$9867", Text(2548, "Rect_Content_7/GameButton_Pay/Text"));
        } finally {
            ApplicationModel.Instance.ShopVoucherSwitch = false;
            WindowManager.HideWindow(2548);
            OffSale(sns);
        }
    }
}
