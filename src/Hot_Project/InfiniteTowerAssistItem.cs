/*
 * View wrapper for one tower floor row on the assist screen. It binds itself to a MonoSkin and
 * caches child UI nodes by name. SetData then fills the title, floor number, floor frame sprite
 * and five seat items from an InfiniteTowerAssistData. Sprites loaded here are recorded in
 * needUnload and released when the skin's destroy event fires. GetByComponent reuses a wrapper
 * already bound to the skin or creates one, and SetGudieObj registers a seat's RectTransform with
 * the guide manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

namespace Hot_Project
{
    public class InfiniteTowerAssistItem
    {
        // 脚本需要
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// OnDestory sets this to null, and SetData recreates it if the item is filled again
        /// afterwards.
        /// </summary>
        private RecordUnloadAssetsTable needUnload = new RecordUnloadAssetsTable();
        // 存储所有节点
        public TextMeshProUGUI Text_Title;
        public Image Image_Floor;
        public TextMeshProUGUI Text_Floor;
        public GameObject Rect_AssistSeat;          // List

        /// <summary>
        /// Each SetData call that gets past the null checks appends five entries, and this list is
        /// never cleared here, so index 0 always refers to the first seat that was added.
        /// </summary>
        private List<InfiniteTowerAssistSeatItem> seatItemList = new List<InfiniteTowerAssistSeatItem>();
        public int Floor;

        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestory;
        }

        public InfiniteTowerAssistItem() { }

        public InfiniteTowerAssistItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public InfiniteTowerAssistItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this wrapper in bindData is what lets GetByComponent return the same
            // instance for this GameObject later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            Image_Floor = monoSkin.GetComponentInMonoSkin<Image>("Image_Floor");
            Text_Floor = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Floor");
            Rect_AssistSeat = monoSkin.GetGameObject("Rect_AssistSeat");
            AfterSetMonoSkin();
        }

        public void SetData(InfiniteTowerAssistData data)
        {
            if (needUnload == null)
            {
                needUnload = new RecordUnloadAssetsTable();
            }
            // A null data object or a null attribute config returns early and leaves the view and
            // Floor unchanged.
            if (data == null)
                return;

            ConfAssistAttribute confAssistAttribute = data.confAssistAttribute;
            if (confAssistAttribute == null)
            {
                return;
            }
            this.Floor = data.floor;
            // The localized title text acts as a format string, and assistAttribute fills its {0}
            // placeholder.
            this.Text_Title.text = string.Format(LanguageManager.Instance.GetLanguageText(confAssistAttribute.assistTitle),confAssistAttribute.assistAttribute);
            this.Text_Floor.text = data.floor.ToString();

            // A floor the player has reached gets frame 007; otherwise it gets frame 006. Example:
            // with curFloor 12, floor 10 gets 007 and floor 13 gets 006.
            if (HotSingleton<InfiniteTowerModel>.Instance.curFloor >= data.floor)
            {
                Image_Floor.sprite = ReplaceAssetManager.LoadSprite(IconType.TowerFloorLock, "Ui_Infinite_frame_007");
            }
            else
            {
                Image_Floor.sprite = ReplaceAssetManager.LoadSprite(IconType.TowerFloorLock, "Ui_Infinite_frame_006");
            }
            ReplaceAssetManager.AddUnloadSprite(needUnload, IconType.TowerFloorLock);

            // This loop expects Rect_AssistSeat to have at least five children and the data to
            // have at least five hero entries; child i is paired with data entry i.
            for (int i = 0; i < 5; i++)
            {
                InfiniteTowerAssistSeatItem seatItem = InfiniteTowerAssistSeatItem.GetByComponent(this.Rect_AssistSeat.transform.GetChild(i).gameObject);

                seatItem.Init(data.floor, data.confAssistAttribute, data.infiniteTowerAssistHeroItemDatas[i]);
                this.seatItemList.Add(seatItem);
            }
        }

        private void OnDestory()
        {
            ReplaceAssetManager.UnloadAll(needUnload);
            needUnload = null;
        }

        public void SetGudieObj(int guideId,int index = 0)
        {
            // An empty list returns early, but index itself is not range-checked.
            if (this.seatItemList == null || this.seatItemList.Count <= 0)
                return;

            InfiniteTowerAssistSeatItem seatItem = this.seatItemList[index];
            if (seatItem == null)
                return;
            Singleton<GuideManager>.Instance.Add(guideId, seatItem.transform.GetComponent<RectTransform>());
        }

        public static implicit operator bool(InfiniteTowerAssistItem value)
        {
            // The result is true only when the wrapper exists and its MonoSkin still passes
            // Unity's object truth test, which is false after the skin is destroyed.
            return value != null && value.monoSkin;
        }

        public static InfiniteTowerAssistItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is InfiniteTowerAssistItem)
            {
                return (monoSkin.bindData as InfiniteTowerAssistItem);
            }
            // When no matching wrapper is bound, the skin is wrapped in a new instance, which
            // binds itself to the skin.
            return new InfiniteTowerAssistItem(monoSkin);
        }

    }
}
