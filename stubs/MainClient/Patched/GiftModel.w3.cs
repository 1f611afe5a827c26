// Stand-in for the main client's gift model: lookups by the protocol's gift type.
using System.Collections.Generic;

public partial class GiftModel {
    public msg.DGiftInfo GetGift(msg.GiftType giftType) { return GetGiftByTypeValue((int)giftType); }
    public List<msg.DGiftInfo> GetGiftInfoList(msg.GiftType giftType) { return GetGiftInfoList((int)giftType); }
}
