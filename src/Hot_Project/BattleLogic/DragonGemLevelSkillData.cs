/*
 * Tracks a mana counter and a combo counter for one gem-level skill, and separately runs a
 * configured skill against the battle model. Each method that changes a counter returns an
 * animation parameter object holding the new current and max values, except DelCombo, which
 * returns null when nothing changes. AddCombo receives a running combo total and adds only the
 * increase since its last call, so ClearComboCache must run before a new running total starts from
 * zero. DragonGemSkillData builds a fresh skill from its config on each Trigger and keeps that
 * skill's effect parameter for the caller.
 */
namespace Hot_Project.BattleLogic {
    public class DragonGemLevelSkillData {
        public int SkillId { get; private set; }
        int currentMana;
        int maxMana;
        int lastComboCount;
        int currentComboCount;
        int currentCombo;
        int maxCombo;

        /// <summary>
        /// Mana starts full and combo starts at zero; lastComboCount keeps its default of 0, so the
        /// first AddCombo counts its whole argument.
        /// </summary>
        public DragonGemLevelSkillData(int skillId, int manaMax, int comboMax) {
            SkillId = skillId;
            currentMana = manaMax;
            maxMana = manaMax;
            currentCombo = 0;
            maxCombo = comboMax;
        }

        public bool IsManaZero() {
            return currentMana <= 0;
        }

        /// <summary>
        /// Decrements and then clamps at zero, so once empty every further call keeps returning 0
        /// instead of going negative.
        /// </summary>
        public object ReduceMana() {
            currentMana--;
            if (IsManaZero()) {
                currentMana = 0;
            }

            return new AnimParam4DragonGemQuestUpdateMana() {
                currentMana = currentMana,
                maxMana = maxMana
            };
        }

        public object ResetMana() {
            currentMana = maxMana;
            return new AnimParam4DragonGemQuestUpdateMana() {
                currentMana = currentMana,
                maxMana = maxMana
            };
        }

        public bool IsComboMax() {
            return currentCombo >= maxCombo;
        }

        /// <summary>
        /// comboNum is a running total, and only its difference from the previous call is added.
        /// Example: AddCombo(3) then AddCombo(5) adds 3 and then 2, giving currentCombo 5.
        /// </summary>
        public object AddCombo(int comboNum) {
            currentComboCount = comboNum;
            currentCombo += (currentComboCount - lastComboCount);
            lastComboCount = comboNum;

            return new AnimParam4DragonGemQuestUpdateCombo() {
                currentCombo = currentCombo,
                maxCombo = maxCombo
            };
        }

        /// <summary>
        /// Removes exactly one maxCombo's worth and keeps the remainder: with max 3, a combo of 7
        /// becomes 4; below 3 it returns null and leaves the combo as it is.
        /// </summary>
        public object DelCombo() {
            if (currentCombo < maxCombo) {
                return null;
            }
            currentCombo -= maxCombo;
            return new AnimParam4DragonGemQuestUpdateCombo() {
                currentCombo = currentCombo,
                maxCombo = maxCombo
            };
        }

        /// <summary>
        /// Counts how many whole maxCombo amounts fit, e.g. 7 with max 3 gives 2. The zero test is
        /// needed because with maxCombo 0 the first test passes and the division would fail.
        /// </summary>
        public int GetSpawnGemCount() {
            if (currentCombo < maxCombo) {
                return 0;
            }

            if (maxCombo == 0) {
                return 0;
            }

            return currentCombo / maxCombo;
        }

        public object ClearCombo() {
            currentCombo = 0;
            return new AnimParam4DragonGemQuestUpdateCombo() {
                currentCombo = currentCombo,
                maxCombo = maxCombo
            };
        }

        /// <summary>
        /// Resets only the AddCombo baseline, not currentCombo, so the next running total is added
        /// in full.
        /// </summary>
        public void ClearComboCache() {
            currentComboCount = 0;
            lastComboCount = 0;
        }

    }

    public class DragonGemSkillData {
        public int skillId;
        public int level = 1;

        public BattleAlllianceSkillDoEffectAnimParam doEffectParam;

        /// <summary>
        /// doEffectParam is cleared first so that a missing config leaves null rather than the
        /// previous trigger's result.
        /// </summary>
        public void Trigger(BattleLogicModel model) {
            doEffectParam = null;
            var confSkill = ConfSkill.Get(skillId);
            if (confSkill != null) {
                var skill = new AllianceBattleSkill(model, confSkill, null, level, 0);
                skill.setTarget(null, model.getEnemies(), model.getAllHeros(), false);
                skill.doEffect(null);
                doEffectParam = skill.doEffectParam;
            }
            else {
                HotLog.Error("技能skill表不存在sn:" + skillId);
            }
        }
    }
}
