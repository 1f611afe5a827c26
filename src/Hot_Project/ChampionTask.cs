/*
 * Fills one row of the championship task list: a wrapper resolves the row's icon and text children
 * from its MonoSkin, then SetData writes one task's icon, description, score reward and the
 * current activity icon into them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 锦标赛任务列表
    /// </summary>
    public class ChampionTask
    {
        public MonoSkin monoSkin;

        public GameObject gameObject;

        public Transform transform;

        public Image Image_Icon;

        public Image Image_ActivityIcon;

        public TextMeshProUGUI Text_Info;

        public TextMeshProUGUI Text_Num;
        public ChampionTask()
        {
        }

        public ChampionTask(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null)
            {
                SetMonoSkin(component);
            }
        }

        public ChampionTask(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Stores itself as bindData so GetByComponent returns this wrapper for the same row
        /// instead of building another.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
            Image_ActivityIcon = monoSkin.GetComponentInMonoSkin<Image>("Image_ActivityIcon");
            Text_Info = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Info");
            Text_Num = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Num");
        }

        public static ChampionTask GetByComponent(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null && component.bindData is ChampionTask)
            {
                return component.bindData as ChampionTask;
            }
            return new ChampionTask(component);
        }

        /// <summary>
        /// Writes nothing unless both the task config and the model's championship config exist, so
        /// a row with either missing keeps its previous contents.
        /// </summary>
        public void SetData(ConfChampionshipTask confChampionTask)
        {
            ConfChampionship confChamp = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ConfChampionShip;
            if (confChampionTask != null && confChamp != null)
            {

                // When the IT_I_Item lookup finds no sprite, the icon keeps its old sprite and
                // only an error is logged.
                if (ReplaceAssetManager.LoadSprite(IconType.IT_I_Item, confChampionTask.typeIcon) != null)
                {
                    Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.IT_I_ChampionshipTask, confChampionTask.typeIcon);
                }
                else
                {
                    LogUtil.LogError("锦标赛活动图片没在Item图集里  名称==" + confChampionTask.typeIcon);
                }


                // The typeDes language key is formatted with the task's require value.
                Text_Info.text = LanguageManager.Instance.GetLanguageText(confChampionTask.typeDes, confChampionTask.require);

                Text_Num.text = confChampionTask.score.ToString();
                // Every row shows the same activity image, taken from the model rather than from
                // the task.
                Image_ActivityIcon.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ActImage;
            }
        }

    }
}
