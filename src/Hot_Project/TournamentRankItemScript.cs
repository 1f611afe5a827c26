/*
 * Binds to a MonoSkin's name and score texts and writes one ranking entry into them. SetUIData
 * must run before Inite can fill the texts. It can be reached from the MonoSkin constructor, from
 * the GameObject constructor when the object carries a MonoSkin, or by calling it directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SuperScrollView;
using HotMsg;
using TMPro;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TournamentRankItemScript
    {
        public TMPro.TextMeshProUGUI _textName;
        public TMPro.TextMeshProUGUI _textScore;

        public MonoSkin monoSkin;

        public TournamentRankItemScript()
        {
        }

        public TournamentRankItemScript(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetUIData(skin);
            }
        }

        public TournamentRankItemScript(MonoSkin monoSkin)
        {
            SetUIData(monoSkin);
        }

        public void SetUIData(MonoSkin monoSkin)
        {
            this.monoSkin = monoSkin;
            // The skin keeps a back-reference to this wrapper through bindData.
            this.monoSkin.bindData = this;

            _textName = monoSkin.GetComponent("Text_Name", typeof(TMPro.TextMeshProUGUI)) as TMPro.TextMeshProUGUI;
            _textScore = monoSkin.GetComponent("Text_Score", typeof(TMPro.TextMeshProUGUI)) as TMPro.TextMeshProUGUI;

        }
        public void Inite(DHumanRankingInfo data)
        {
            // Prefixes the name with its rank and a dot, e.g. ranking 3 and name "Kite" gives
            // "3.Kite".
            _textName.text = string.Format("{0}.{1}", data.ranking, data.name);
            _textScore.text = data.score.ToString();
        }
    }
}
