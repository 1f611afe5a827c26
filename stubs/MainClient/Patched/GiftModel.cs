// Stand-in for the main client's gift model: the gifts on sale by sell sn, their drops and opening
// times; the hot assembly replaces its shown-gift lists and tips.
using System.Collections.Generic;
using wxb;

public partial class GiftModel : Singleton<GiftModel> {
    public enum GiftShowType {
        BossScreenPop = 2201,
    }

    public Dictionary<int, msg.DGiftInfo> giftDict = new Dictionary<int, msg.DGiftInfo>();
    public Dictionary<int, List<int>> giftShowInfosPlusDic = new Dictionary<int, List<int>>();
    public List<int> giftShowList = new List<int>();
    public Dictionary<int, msg.DDropInfo> giftDropDict = new Dictionary<int, msg.DDropInfo>();
    public Dictionary<int, long> willOpenGiftTime = new Dictionary<int, long>();
    public List<msg.DGiftInfo> leftGiftList = new List<msg.DGiftInfo>();
    public List<msg.DGiftInfo> rightGiftList = new List<msg.DGiftInfo>();
    public int MainUILeftGiftCount;
    public bool alreadyFirstPay;

    public List<int> GetShowGiftList(int giftType) {
        return hotMgr.Fix<List<int>>(typeof(GiftModel), nameof(GetShowGiftList), this, giftType) ?? new List<int>();
    }

    public List<int> GetShowGiftListBysubtype(int giftType, int subtype) {
        return hotMgr.Fix<List<int>>(typeof(GiftModel), nameof(GetShowGiftListBysubtype), this, giftType, subtype) ?? new List<int>();
    }

    public void CheckAddMessageTip(msg.DGiftInfo gift, bool checkDiffTime) {
        hotMgr.TryFix(typeof(GiftModel), nameof(CheckAddMessageTip), this, gift, checkDiffTime);
    }

    public msg.DGiftInfo GetGift(int sn) {
        giftDict.TryGetValue(sn, out var gift);
        return gift;
    }

    public msg.DGiftInfo GetGift(GiftType giftType) {
        return GetGiftByTypeValue((int)giftType);
    }

    public msg.DGiftInfo GetGift(msg.GiftType giftType) {
        return GetGiftByTypeValue((int)giftType);
    }

    public msg.DDropInfo GetGiftDrop(int sn) {
        giftDropDict.TryGetValue(sn, out var drop);
        return drop;
    }

    /// <summary>The gifts on sale whose sell config has the given type (and subtype, where given).</summary>
    public List<msg.DGiftInfo> GetGiftInfoList(int giftType, int subType = -1) {
        var list = new List<msg.DGiftInfo>();
        foreach (var gift in giftDict) {
            var conf = ConfSell.Get(gift.Key);
            if (conf != null && conf.type == giftType && (subType == -1 || conf.subtype == subType))
                list.Add(gift.Value);
        }
        return list;
    }

    public List<msg.DGiftInfo> GetGiftInfoList(GiftType giftType) {
        return GetGiftInfoList((int)giftType);
    }

    public List<msg.DGiftInfo> GetGiftInfoList(msg.GiftType giftType) {
        return GetGiftInfoList((int)giftType);
    }

    public msg.DGiftInfo GetGiftByTypeValue(int giftType) {
        var list = GetGiftInfoList(giftType);
        return list.Count > 0 ? list[0] : null;
    }

    public List<msg.DGiftInfo> GetLeftGift() {
        return new List<msg.DGiftInfo>(leftGiftList);
    }

    public List<msg.DGiftInfo> GetRightGift() {
        return new List<msg.DGiftInfo>(rightGiftList);
    }

    public long GetWillOpenGiftTime(int sn) {
        willOpenGiftTime.TryGetValue(sn, out long time);
        return time;
    }

    public List<int> GetWillOpenSnList() {
        return new List<int>(willOpenGiftTime.Keys);
    }
}
