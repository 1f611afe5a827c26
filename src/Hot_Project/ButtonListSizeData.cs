/*
 * Holds a scale and a vertical gap and applies them to a RectTransform: all three axes get the
 * same scale, and only the y spacing of an attached GridLayoutGroup changes, keeping its x.
 */
namespace Hot_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ButtonListSizeData
    {
        public float scale;

        public float spaceY;

        public ButtonListSizeData(float scale, float spaceY)
        {
            this.scale = scale;
            this.spaceY = spaceY;
        }

        public void Apply(RectTransform rectTran)
        {
            rectTran.localScale = Vector3.one * scale;

            GridLayoutGroup group = rectTran.GetComponent<GridLayoutGroup>();
            if (group != null)
            {
                group.spacing = new Vector2(group.spacing.x, spaceY);
            }
        }
    }
}
