/*
 * Builds the championship task tooltip. SetMonoSkin caches the named children and loads the
 * TaskTipItem prefab that serves as the row template. SetData fills the info text, activity image
 * and title from the ChampionshipModel singleton, clears Content and adds one TaskTipItem row per
 * taskDic entry. It then defers positioning Rect_Obj through UnityUtil.SetFrameOut, so Rect_Cal's
 * height reflects the new rows. Refresh only redoes the positioning, forcing a layout rebuild
 * first.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class ChampionTaskTip
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public UnityEngine.UI.Image Image_Activity;
        public Transform Content;
        /// <summary>
        /// This is the prefab template, not a scene instance; each row is instantiated from it
        /// under Content.
        /// </summary>
        private GameObject Rect_Item;
        public RectTransform Rect_Obj;
        public VerticalLayoutGroup Rect_verticalLayoutGroup;
        public TextMeshProUGUI Text_Info;
        public TextMeshProUGUI Text_Title;
        public RectTransform Rect_Cal;

        private void Awake()
        {
            Rect_Item = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_ChampionShip/TaskTipItem"));
        }

        public ChampionTaskTip()
        {
        }

        public ChampionTaskTip(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public ChampionTaskTip(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.Image_Activity = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Activity");
            this.Content = monoSkin.GetComponentInMonoSkin<Transform>("Content");
            this.Rect_Obj = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_Obj");
            this.Rect_verticalLayoutGroup = monoSkin.GetComponentInMonoSkin<VerticalLayoutGroup>("Rect_verticalLayoutGroup");
            this.Text_Info = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Info");
            this.Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            this.Rect_Cal = monoSkin.GetComponentInMonoSkin<RectTransform>("Rect_Cal");
            this.Rect_Item = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_ChampionShip/TaskTipItem"));
        }

        public static ChampionTaskTip GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is ChampionTaskTip)
            {
                return monoSkin.bindData as ChampionTaskTip;
            }
            return new ChampionTaskTip(monoSkin);
        }

        /// <summary>
        /// Only position.x is used, and y is derived from the content height. The deferred callback
        /// checks its three references first, so it does nothing if any of them is null or
        /// destroyed by the time it runs.
        /// </summary>
        public void SetData(Vector2 position)
        {

            UpdateView();
            this.Text_Title.text = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.UIOperation_tips;

            UnityUtil.SetFrameOut(3, () =>
             {
                 if (Rect_Cal != null && Rect_Obj != null && Rect_verticalLayoutGroup != null)
                 {
                     // For example, a Rect_Cal height of 400 gives y = 400 + 80 - 326 = 154; every
                     // extra unit of height raises the panel by one unit.
                     float y = Rect_Cal.sizeDelta.y + 80 - 326;
                     Rect_Obj.anchoredPosition = new Vector3(position.x, y, 0);
                     Rect_verticalLayoutGroup.childForceExpandHeight = true;
                     Rect_verticalLayoutGroup.CalculateLayoutInputVertical();
                 }
             });
        }

        /// <summary>
        /// Refresh does not rebuild the rows, so it assumes SetData has already filled Content.
        /// </summary>
        public void Refresh(Vector2 position)
        {
            setPos(position);

        }

        private void setPos(Vector2 position)
        {
            // Rebuilding both layouts immediately updates Rect_Cal.sizeDelta before the deferred
            // callback reads it.
            LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_Cal);
            LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_verticalLayoutGroup.GetComponent<RectTransform>());
            Rect_verticalLayoutGroup.CalculateLayoutInputVertical();

            UnityUtil.SetFrameOut(3, () =>
            {
                    float y = Rect_Cal.sizeDelta.y + 80 - 326;
                    Rect_Obj.anchoredPosition = new Vector3(position.x, y, 0);
            });
        }

        private void UpdateView()
        {
            // When the championship config is null, nothing changes and the old rows stay.
            ConfChampionship confChampionship = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ConfChampionShip;
            if (confChampionship != null)
            {
             
                Text_Info.text =LanguageManager.Instance.GetLanguageText("championship_text_024",HotSingleton<ChampionshipModel>.Instance.score);
                Image_Activity.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ActImage;
                // Clearing first stops rows from piling up across calls. The keys are copied to a
                // list, and each task is read by key in the dictionary's enumeration order.
                UnityUtil.ClearChildrenImmediate(Content);
                List<int> keyList = new List<int>(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.taskDic.Keys);
                for (int i = 0; i < keyList.Count; i++)
                {

                    ConfChampionshipTask confChampionshipTask = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.taskDic[keyList[i]];
                    CreateAwardItem(Content.gameObject, confChampionshipTask, confChampionship);
                }
            }
        }

        /// <summary>
        /// Instantiates a row from the template under content, wraps it through GetByComponent and
        /// fills it.
        /// </summary>
        private void CreateAwardItem(GameObject content,  ConfChampionshipTask confChampionTask, ConfChampionship confChampionShip)
        {
            GameObject gameObject = UGUIHelper.AddChild(content, Rect_Item);
            TaskTipItem taskRewardItem = TaskTipItem.GetByComponent(gameObject);
            taskRewardItem.SetData(confChampionTask,confChampionShip);
        }

    }
}
