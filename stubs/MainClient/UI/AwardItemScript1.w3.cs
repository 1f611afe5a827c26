// Stand-in for the main client's award cell: the set form with scale and effect style.
public partial class AwardItemScript1 {
    public void SetData(int type, int itemId, long count, int extra, float scale, int style) { SetItemData(type, itemId, count, scale, style); }
}
