// Stand-in for the main client's tower blessing tip entry; the hot assembly fills it.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using wxb;

public partial class BabylonTipBlessItemScript : MonoBehaviour {
    public TextMeshProUGUI desc;
    public Image blessImage;

    public void SetItemData(int itemIndex, int skillId) {
        hotMgr.TryFix(typeof(BabylonTipBlessItemScript), nameof(SetItemData), this, itemIndex, skillId);
    }
}
