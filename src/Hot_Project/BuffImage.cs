/*
 * Wraps a buff icon widget with a sprite and two text fields. LoadSprite remembers the last path
 * and skips reloading when the same path already has a sprite. SetNumText shows a remaining count
 * only for StealHealth buffs. Reset clears the sprite, path and count and deactivates the object,
 * so the next LoadSprite always loads again.
 */
using UnityEngine;
using Hot_Project.BattleLogic;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// 绑定脚本,在预制体上，状态图片
    /// </summary>
    public class BuffImage
    {
        public UnityEngine.UI.Image Image_BuffImage;
        public TMPro.TextMeshProUGUI Text_RoundText;
        public TMPro.TextMeshProUGUI Text_NumTxt;
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Path of the sprite last loaded; null after Reset.
        /// </summary>
        private string _buffIconPath;

        public BuffImage()
        {
        }

        public BuffImage(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public BuffImage(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Image_BuffImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("Image_BuffImage");
            Text_RoundText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_RoundText");
            Text_NumTxt = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_NumTxt");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(BuffImage value)
        {
            return value != null && value.monoSkin != null;
        }

        public static BuffImage GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is BuffImage)
            {
                return skin.bindData as BuffImage;
            }
            // Unlike the other wrappers, the fallback goes through the GameObject constructor, so
            // an object without MonoSkin yields an unbound wrapper whose implicit bool is false.
            return new BuffImage(go);
        }

        public void SetRoundText(int round)
        {
        }

        public void LoadSprite(string path)
        {
            // The sprite check means that if the sprite was cleared elsewhere, the same path is
            // loaded again.
            if(!string.IsNullOrEmpty(_buffIconPath) && _buffIconPath.Equals(path) && Image_BuffImage.sprite != null)
            {
                return;
            }

            _buffIconPath = path;
            Image_BuffImage.sprite = ReplaceAssetManager.LoadSprite(IconType.BUFF, _buffIconPath);
        }

        /// <summary>
        /// 设置状态层数文本
        /// </summary>
        public void SetNumText(BattleBuff battleBuff)
        {
            if(battleBuff == null)
            {
                return;
            }

            // Any other buff type clears the text, so a reused widget does not keep an earlier
            // count.
            if (battleBuff.getType() == (int)BuffEnum.StealHealth)
            {
                Text_NumTxt.text = battleBuff.GetLeftCountNum().ToString();
            }
            else
            {
                Text_NumTxt.text = string.Empty;
            }

        }

        /// <summary>
        /// Clearing the path as well as the sprite makes the next LoadSprite load even for the same
        /// path.
        /// </summary>
        public void Reset()
        {
            Image_BuffImage.sprite = null;
            _buffIconPath = null;
            Text_NumTxt.text = string.Empty;

            UGUIHelper.SetGameActive(gameObject, false);
        }
    }
}
