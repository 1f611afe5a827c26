/*
 * Drives one selectable entry in a blessing-choice list. SetItemData reads the blessing's current
 * and maximum counts from the BabylonTowerNewModel singleton. It then fills the name, icon and
 * count text, and either enables the entry or grays it out depending on whether the count has
 * reached its cap. SetMonoSkin binds the UI references by name and hooks OnDestroy to the skin's
 * destroy event. Icon atlases are recorded in _needUnload so that OnDisable and OnDestroy can
 * release them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonNewChooseBlessItemScript
    {
        #pragma warning disable 0649
		public Image bgImg;
		public Image smallBgImg;
		public TMPro.TextMeshProUGUI mNameText;
		public GameButton mSelectBtn;
		public UnityEngine.UI.Image blessImage;
		public Toggle toggle;
		public TMPro.TextMeshProUGUI mCountText;
		#pragma warning restore 0649
        /// <summary>
        /// Records which icon atlas this entry loaded so ReplaceAssetManager.UnloadAll can release
        /// it. OnDestroy sets it to null, and SetSkillImg recreates it if the entry is filled
        /// again.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        /// <summary>
        /// Cached by SetItemData and compared by canSelected. Before the first SetItemData both are
        /// 0, so canSelected returns false.
        /// </summary>
        private int curBlessCount;
        private int maxBlessCount;

        public void SetItemData(int blessId)
        {
            // Drops click handlers left on the select button by earlier calls, so repeated fills
            // do not stack them.
            mSelectBtn.onEnableClick.RemoveAllListeners();
            // Both counts must be set before SetSkillImg, because it writes them into the count
            // text.
            curBlessCount = HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkillCount(blessId);
            maxBlessCount = HotSingleton<BabylonTowerNewModel>.Instance.GetTowerBuffMax(blessId);

            SetSkillImg(blessId);
     
            // At the cap (for example 3 of 3) the entry is disabled and grayed; below it (2 of 3)
            // it is enabled. Each branch sets every state explicitly because the same entry can be
            // refilled with another blessing.
            if (curBlessCount >= maxBlessCount) 
            {
                mSelectBtn.SetButtonEnable(false);
                toggle.interactable = false;

                ShaderManager.SetEffect(bgImg.transform, ShaderType.GRAY);
                ShaderManager.SetEffect(smallBgImg.transform, ShaderType.GRAY);
            }
            else
            {
                mSelectBtn.SetButtonEnable(true);
                toggle.interactable = true;
                
                ShaderManager.SetEffect(bgImg.transform, ShaderType.NORMAL);
                ShaderManager.SetEffect(smallBgImg.transform, ShaderType.NORMAL);
            }

        }

        public void SetSkillImg(int skillId)
        {
            // Needed after OnDestroy has nulled the table.
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }
            var confskill = ConfSkill.Get(skillId);
            if (confskill != null)
            {
                Sprite tempSp = null;
                // Returns the display name and also outputs the blessing's sprite, which may be
                // null.
                mNameText.text = HotSingleton<BabylonTowerNewModel>.Instance.GetSelectSkillBuffTip(skillId, HotSingleton<BabylonTowerNewModel>.Instance.GetZhufuSkillCountForTip(skillId),out tempSp);
                if (tempSp != null)
                {
                    blessImage.sprite = tempSp;

                    // The same atlas type is recorded whether the sprite came from the model or
                    // from the fallback.
                    _needUnload.AddUnloadSprite(IconType.Ui_Random_Challenge);
                }

                else
                {
                    blessImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Ui_Random_Challenge, "Buff_common");
                    _needUnload.AddUnloadSprite(IconType.Ui_Random_Challenge);
                }
                



                // Localized "have" text built from the counts cached in SetItemData, for example 2
                // and 3.
                mCountText.text = LanguageManager.Instance.GetLanguageText("choose_blessing_panel_have_num", curBlessCount, maxBlessCount);
            }
            else
            {
                // With no skill config, the name, icon and count text keep their previous
                // contents.
                LogUtil.LogError("技能表不存在sn:" + skillId);
            }
        }

        public bool canSelected()
        {
            return curBlessCount < maxBlessCount;
        }

        public void SetItemSelected()
        {
            toggle.isOn = true;
        }

        public bool isToggleSelected()
        {
            return toggle.isOn;
        }


        public void SetGudieObj()
        {
            if (mSelectBtn != null)
                Singleton<GuideManager>.Instance.Add(1170001, mSelectBtn.transform.GetComponent<RectTransform>(), null);
        }

        /// <summary>
        /// Runs through monoSkin.OnDestoryEvent. After unloading it nulls the table, and
        /// SetSkillImg rebuilds it if needed.
        /// </summary>
        void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        /// <summary>
        /// Releases the recorded atlases but keeps the table, so a later fill can record into it
        /// again.
        /// </summary>
        void OnDisable()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public BabylonNewChooseBlessItemScript() { }
        /// <summary>
        /// If the object has no MonoSkin, nothing is bound and every UI field stays null.
        /// </summary>
        public BabylonNewChooseBlessItemScript(GameObject go) 
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null) { SetMonoSkin(temp); }
        }
        public BabylonNewChooseBlessItemScript(MonoSkin monoSkin) 
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Setting bindData lets GetByComponent find this wrapper again instead of creating another
        /// one.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            bgImg = monoSkin.GetComponentInMonoSkin<Image>("bgImg");
            smallBgImg = monoSkin.GetComponentInMonoSkin<Image>("smallBgImg");
            mNameText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("mNameText");
            mSelectBtn = monoSkin.GetComponentInMonoSkin<GameButton>("mSelectBtn");
            blessImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("blessImage");
            toggle = monoSkin.GetComponentInMonoSkin<Toggle>("toggle");
            mCountText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("mCountText");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// True only when the wrapper exists and its monoSkin reference also tests true.
        /// </summary>
        public static implicit operator bool(BabylonNewChooseBlessItemScript value) { return value != null && value.monoSkin; }
        /// <summary>
        /// Returns the wrapper already bound to the object's MonoSkin; otherwise it builds and
        /// binds a new one.
        /// </summary>
        public static BabylonNewChooseBlessItemScript GetByComponent(GameObject go)
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null && temp.bindData is BabylonNewChooseBlessItemScript) 
            {
                return temp.bindData as BabylonNewChooseBlessItemScript;
            }
            return new BabylonNewChooseBlessItemScript(temp);
        }
    }
}
