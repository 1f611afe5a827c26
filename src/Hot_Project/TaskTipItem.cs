/*
 * Fills one task row of the championship tooltip. SetMonoSkin caches the named children and binds
 * the wrapper to the skin, and GetByComponent reuses that binding. SetData stores the task and
 * championship configs and then calls UpdateView to render them.
 */
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TaskTipItem
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public UnityEngine.UI.Image Image_Task;
        public UnityEngine.UI.Image Image_Activity;
        public TextMeshProUGUI Text_Des;
        public TextMeshProUGUI Text_Score;

        private ConfChampionshipTask ConfChampionTask;
        private ConfChampionship ConfChampionShip;
        private int TaskSn;


        public TaskTipItem()
        {
        }

        public TaskTipItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public TaskTipItem(MonoSkin monoSkin)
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
            this.Image_Task = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_Task");
            this.Text_Des = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Des");
            this.Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
        }

        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin, or creates and binds a new
        /// one.
        /// </summary>
        public static TaskTipItem GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is TaskTipItem)
            {
                return monoSkin.bindData as TaskTipItem;
            }
            return new TaskTipItem(monoSkin);
        }

        public void  SetData(ConfChampionshipTask ConfChampionTask,ConfChampionship confChampionShip)
        {
            this.ConfChampionTask = ConfChampionTask;
            this.ConfChampionShip = confChampionShip;
            UpdateView();
        }

        /// <summary>
        /// The two configs are handled independently: a null task leaves the icon and texts
        /// unchanged, and a null championship leaves the activity image unchanged.
        /// </summary>
        private void UpdateView()
        {
            if (ConfChampionTask != null)
            {
                // If the type icon is missing, Image_Task keeps its previous sprite and an error
                // is logged.
                if (ReplaceAssetManager.LoadSprite(IconType.IconChampionship, ConfChampionTask.typeIcon) != null)
                {
                    Image_Task.sprite = ReplaceAssetManager.LoadSprite(IconType.IconChampionship, ConfChampionTask.typeIcon);
                }
                else
                {
                    LogUtil.LogError("锦标赛活动图片没在Item图集里  名称==" + ConfChampionTask.typeIcon);
                }
                
                // typeDes is a language key that takes require as its argument; the score is shown
                // as a plain integer.
                Text_Des.text = LanguageManager.Instance.GetLanguageText(ConfChampionTask.typeDes, ConfChampionTask.require);
                Text_Score.text = ConfChampionTask.score.ToString();
            }
            if (ConfChampionShip != null)
            {
                // The image comes from the model's current championship data, not from the passed
                // config; the config only decides whether it is set.
                Image_Activity.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ActImage;

            }
        }
    }
}
