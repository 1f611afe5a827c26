/*
 * Builds one reward tile for a game resource. It has two fill paths: by id through
 * ConfGameResource, or directly from a sprite and a name key. Clicking looks the config up again
 * from TokenId and shows a common tip with the translated title and content of its help entry.
 * Both fill paths format the count with NumHelper.ToNumberString before putting it into the same
 * template.
 */
using Hot_Project;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TokenUIItem : UIItem
    {
        private int TokenId;
        private int Num;
        UnityEngine.UI.Image Image_Icon;

        TMPro.TextMeshProUGUI Text_Num;

        TMPro.TextMeshProUGUI Text_Name;

        GameButton GameButton_Bg;

        public void Init(GameObject parent, GameObject prefab)
        {
            base.Init(parent, prefab);
            Image_Icon = FindChildComponent<UnityEngine.UI.Image>("Image_Icon", Go);
            Text_Num = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Num", Go);
            Text_Name = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Name", Go);
            GameButton_Bg = FindChildComponent<GameButton>("GameButton_Bg", Go);
            GameButton_Bg.AddListener(OnClickButtonBg);
        }


        public void FillData(int tokenId, int num, bool showEffect = true)
        {

            if (showEffect)
            {
                base.FillData();
            }
            TokenId = tokenId;
            Num = num;
            // An unknown id hides the tile in the else branch below.
            ConfGameResource token = ConfGameResource.Get(TokenId);
            if (token != null)
            {
                Go.SetActive(true);
                Image_Icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.TokenIcon, token.resIcon);
                m_needUnload.AddUnloadSprite(IconType.TokenIcon);
                // The count is formatted by NumHelper.ToNumberString before it goes into the
                // template.
                Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
                Text_Name.text = LanguageManager.Instance.GetLanguageText(token.name);
            }
            else
            {
                Go.SetActive(false);
            }
        }


        private void OnClickButtonBg(object obj)
        {
            // A tile without a token config, as one filled from a sprite, does nothing.
            ConfGameResource token = ConfGameResource.Get(TokenId);
            if (token == null)
            {
                return;
            }
            // tipsId selects the help entry. Its title and content keys are translated, and the
            // tip is placed 0.2 right and 0.9 up from the tile, with 0.5f and false passed as they
            // are.
            ConfUiHelp uiTips = ConfUiHelp.Get(token.tipsId);
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(uiTips.title), LanguageManager.Instance.GetLanguageText(uiTips.content),
              new UnityEngine.Vector2(Go.transform.position.x + 0.2f, Go.transform.position.y + 0.9f), 0.5f, false);
        }

        /// <summary>
        /// This overload does not set TokenId or Num and does not run the base fade, but it still
        /// records TokenIcon for unloading.
        /// </summary>
        public void FillData(Sprite sprite, int num, String name)
        {
            Go.SetActive(true);
            Image_Icon.sprite = sprite;
            m_needUnload.AddUnloadSprite(IconType.TokenIcon);
            Text_Num.text = LanguageManager.Instance.GetLanguageText("raids_rank_panel_desc_007", NumHelper.ToNumberString(num));
            // name is treated as a language key, not as display text.
            Text_Name.text = LanguageManager.Instance.GetLanguageText(name);
        }


    }

}
