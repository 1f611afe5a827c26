/*
 * Binds a set of text inputs found under Info/, plus a nested item panel, and copies values
 * between them and a BattleInitInfo in both directions. GetBattleBaseInfo parses the texts into
 * the info, and SetBattleBaseInfo writes the info back as text. Item data goes through
 * DiyItemDataBattlePanel in both directions.
 */
using System.Globalization;
using HotMsg;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class DiyBaseDataBattlePanel
    {
        private GameObject _gameObject;
        private TMP_InputField seed_Input;
        private TMP_InputField levelId_Input;
        private TMP_InputField skillRate_Input;
        private TMP_InputField allianceSkill_Input;
        private TMP_InputField s2skill_Input;
        private TMP_InputField difficultGrade_Input;
        private TMP_InputField guideLevelId_Input; //guideLevelId
        private DiyItemDataBattlePanel _diyItemDataBattlePanel;

        /// <summary>
        /// Every input is looked up once by child path when the panel is built, so the paths must
        /// match the object's hierarchy.
        /// </summary>
        public DiyBaseDataBattlePanel(GameObject gameObject)
        {
            _gameObject = gameObject;
            seed_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/Seed/InputField");
            levelId_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/LevelId/InputField");
            skillRate_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/SkillRate/InputField");
            allianceSkill_Input =
                GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/AllianceSkill/InputField");
            s2skill_Input = GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/S2SkillId/InputField");
            difficultGrade_Input =
                GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/DifficultGrade/InputField");
            guideLevelId_Input =
                GameObjectUtil.FindChildComponent<TMP_InputField>(_gameObject, "Info/GuideLevelId/InputField");
            _diyItemDataBattlePanel =
                new DiyItemDataBattlePanel(GameObjectUtil.FindChild(_gameObject, "DiyItemDataBattlePanel"));
        }

        /// <summary>
        /// Every input goes through int.Parse or double.Parse, so an empty or non-numeric field
        /// throws and leaves the info partly filled, with the fields before it already set.
        /// </summary>
        public void GetBattleBaseInfo(BattleLogic.BattleInitInfo battleInitInfo)
        {
            battleInitInfo.seed = int.Parse(seed_Input.text);
            battleInitInfo.levelID = int.Parse(levelId_Input.text);
            _diyItemDataBattlePanel.GetBattleBaseInfo(battleInitInfo);
            battleInitInfo.enemySkillRate = double.Parse(skillRate_Input.text);
            battleInitInfo.allianceSkillId = int.Parse(allianceSkill_Input.text);
            battleInitInfo.s2SkillId = int.Parse(s2skill_Input.text);

            // These fields do not come from inputs: the zhufu lists are always null,
            // isLocalGuideBattle is always false and isCanSpecialElement is always true.
            battleInitInfo.zhufuSkillIds = null;
            battleInitInfo.zhufuSkillLevels = null;
            battleInitInfo.difficultGrade = int.Parse(difficultGrade_Input.text);

            battleInitInfo.isLocalGuideBattle = false;
            battleInitInfo.guideLevelId = int.Parse(guideLevelId_Input.text);
            battleInitInfo.isCanSpecialElement = true;
        }

        /// <summary>
        /// Writes back only the fields that have an input; the fixed fields set by
        /// GetBattleBaseInfo are not shown.
        /// </summary>
        public void SetBattleBaseInfo(BattleLogic.BattleInitInfo battleInitInfo)
        {
            seed_Input.text = battleInitInfo.seed.ToString();
            levelId_Input.text = battleInitInfo.levelID.ToString();
            // The rate is written with the invariant culture, so its decimal separator is always
            // '.'.
            skillRate_Input.text = battleInitInfo.enemySkillRate.ToString(CultureInfo.InvariantCulture);
            allianceSkill_Input.text = battleInitInfo.allianceSkillId.ToString();
            s2skill_Input.text = battleInitInfo.s2SkillId.ToString();
            difficultGrade_Input.text = battleInitInfo.difficultGrade.ToString();
            guideLevelId_Input.text = battleInitInfo.guideLevelId.ToString();
            _diyItemDataBattlePanel.SetBattleBaseInfo(battleInitInfo);
        }
    }
}
