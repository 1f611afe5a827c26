// Stand-in for the main client's tips: the summon tip of up to three titled paragraphs.
using UnityEngine;

public partial class TipManager
{
    public void ShowSummonTip(string title1, string content1, string title2, string content2, string title3, string content3, Vector2 pos = default, float scale = 1f)
    {
        Show(title1, content1);
    }
}
