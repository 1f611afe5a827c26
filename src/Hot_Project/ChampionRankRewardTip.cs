/*
 * Shows a popup for one championship stage reward. SetData places the popup near a given world
 * position. UpdateView then fills in the current score, the reward's icon and a row of reward
 * items built from its drop list. Items are spawned from a prefab that CreateAwardItem loads on
 * first use, and each drop entry becomes one child configured through ChampionReward.
 */
using System.Collections.Generic;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
	public class ChampionRankRewardTip
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public Transform Rect_Content;
        public TextMeshProUGUI Text_Score;
        public Image Image_Act;
        /// <summary>
        /// Cached in SetMonoSkin and used by setPos to clamp the popup.
        /// </summary>
        private RectTransform rectTransform;
        
        /// <summary>
        /// Prefab for each reward entry; null until the first CreateAwardItem call loads it.
        /// </summary>
        private GameObject Rect_Item;
        private ConfChampionship ConfChampionShip;
        private int activityId;
        private SliderReward SliderReward;

        #region 初始化
        public ChampionRankRewardTip() { }
        public ChampionRankRewardTip(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null)
            {
                SetMonoSkin(_monoSkin);
            }
        }
        public ChampionRankRewardTip(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.rectTransform = this.transform.GetComponent<RectTransform>();
            Rect_Content = monoSkin.GetGameObject("Rect_Content").transform;
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Image_Act = monoSkin.GetComponentInMonoSkin<Image>("Image_Act");
        }
        public static ChampionRankRewardTip GetByComponent(GameObject go)
        {
            MonoSkin _monoSkin = go.GetComponent<MonoSkin>();
            if (_monoSkin != null && _monoSkin.bindData is ChampionRankRewardTip)
            {
                return _monoSkin.bindData as ChampionRankRewardTip;
            }
            return new ChampionRankRewardTip(_monoSkin);
        }
        #endregion

        #region 基础方法
        /// <summary>
        /// Not a MonoBehaviour, so this does not run by itself; CreateAwardItem runs it while
        /// Rect_Item is still null.
        /// </summary>
        void Awake()
        {
            Rect_Item = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_ChampionShip/ChampionReward"));
        }

        private void setPos(Vector2 position)
        {
            // Sets the world position first, then reads it back as an anchored position so the
            // clamp works in the parent's layout space.
            this.rectTransform.position = new Vector3(position.x, position.y, 0);
            // The clamp keeps x within plus or minus half the popup's width, so a width of 400
            // turns x -350 into -200. The final y is raised by 200.
            var x = rectTransform.anchoredPosition.x;
            var y = rectTransform.anchoredPosition.y;
            //限制弹窗位置防止出屏幕外
            if (x < -(rectTransform.sizeDelta.x / 2))
                x = -(rectTransform.sizeDelta.x / 2);
            if (x > (rectTransform.sizeDelta.x / 2))
                x = rectTransform.sizeDelta.x / 2;
                  
            rectTransform.anchoredPosition = new Vector3(x, y + 200, 0);
        }

        public void SetData(SliderReward SliderReward, Vector2 position)
		{
            setPos(position);
            ConfChampionShip = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ConfChampionShip;
            this.SliderReward = SliderReward;
            // A null reward only repositions the popup and leaves the previous score, icon and
            // items in place.
            if(SliderReward != null)
            {
                UpdateView();
            }
		}

        private void UpdateView()
        {
            Text_Score.text = HotSingleton<ChampionshipModel>.Instance.score.ToString();
            Image_Act.sprite = SliderReward.Icon;
            SetAwardItems(Rect_Content.gameObject, SliderReward.DropInfo, 0.6f);
		}

        private void SetAwardItems(GameObject content, List<DBonus> dropInfo, float scale)
        {
            // Old children are cleared first, so each call replaces the whole row; with a null
            // list the content is shown empty.
            UnityUtil.ClearChildren(content.transform);
            if (dropInfo != null)
            {
                foreach (DBonus grow in dropInfo)
                {
                    // Each DBonus maps type to the reward type, amountType to the item id, and
                    // amount to the count.
                    CreateAwardItem(content, grow.type, grow.amountType, grow.amount, scale);
                }
            }
            content.SetActive(true);
        }
        private void CreateAwardItem(GameObject content, int type, int itemId, int itemNum, float scale)
        {
            if (Rect_Item == null)
                Awake();
            // Each entry is an instance of the cached prefab, set up without fade or scale
            // animation. Its frame is hidden and it is scaled by the given factor, which is 0.6
            // when called from UpdateView.
            ChampionReward _championReward = ChampionReward.GetByComponent(UGUIHelper.AddChild(content, Rect_Item));
            _championReward.SetData(type, itemId, itemNum, false, false);
            _championReward.SetItemBg(false);
            _championReward.SetItemScale(scale);
        }
        #endregion
    }
}
