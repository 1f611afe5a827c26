// Stand-in for the main client's gift model; the hot assembly replaces its shown-gift lists and tips.
using System.Collections.Generic;
using wxb;

public partial class GiftModel : Singleton<GiftModel> {
    public Dictionary<int, List<int>> giftShowInfosPlusDic = new Dictionary<int, List<int>>();
    public List<int> giftShowList = new List<int>();

    public List<int> GetShowGiftList(int giftType) {
        return hotMgr.Fix<List<int>>(typeof(GiftModel), nameof(GetShowGiftList), this, giftType) ?? new List<int>();
    }

    public List<int> GetShowGiftListBysubtype(int giftType, int subtype) {
        return hotMgr.Fix<List<int>>(typeof(GiftModel), nameof(GetShowGiftListBysubtype), this, giftType, subtype) ?? new List<int>();
    }

    public void CheckAddMessageTip(msg.DGiftInfo gift, bool checkDiffTime) {
        hotMgr.TryFix(typeof(GiftModel), nameof(CheckAddMessageTip), this, gift, checkDiffTime);
    }
}
