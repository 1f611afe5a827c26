/*
 * Holds up to three skill ids and a mana meter that starts empty and fills by one per call until
 * it reaches MaxMana. AddAndCheckTrigger reports whether the meter is full and records each
 * one-point step in questLevelSkillCurPower; ClearMana empties the meter and sets clearedPower.
 */
namespace Hot_Project.BattleLogic {
    public class GemLevelSkillData {
        public bool clearedPower;
        public AnimParamSpecialGemCurPower questLevelSkillCurPower;
        public int SkillId { get; private set; }
        public int SkillId2 { get; private set; }
        public int SkillId3 { get; private set; }
        public int CurrentMana { get; private set; }
        public int MaxMana { get; private set; }

        public GemLevelSkillData(int skillId, int skillId2, int skillId3, int manaMax) {
            SkillId = skillId;
            SkillId2 = skillId2;
            SkillId3 = skillId3;

            CurrentMana = 0;
            MaxMana = manaMax;
        }

        /// <summary>
        /// Once full, it returns true without adding mana or replacing questLevelSkillCurPower.
        /// Example: MaxMana 3 gives false, false, true, then true with no change; MaxMana 0 gives
        /// true on the first call.
        /// </summary>
        public bool AddAndCheckTrigger() {
            if (IsManaMax()) {
                return true;
            }

            questLevelSkillCurPower = new AnimParamSpecialGemCurPower();
            CurrentMana++;
            questLevelSkillCurPower.addPower = 1;
            questLevelSkillCurPower.maxPower = MaxMana;
            return IsManaMax();
        }

        // 法力满
        public bool IsManaMax() {
            return CurrentMana >= MaxMana;
        }

        /// <summary>
        /// clearedPower is only ever set here; no code in this class sets it back to false.
        /// </summary>
        public void ClearMana() {
            clearedPower = true;
            CurrentMana = 0;
        }

    }

}
