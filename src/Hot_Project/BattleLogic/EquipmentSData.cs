/*
 * Works out the battle stats that one equipped artifact grants. init reads the artifact config,
 * derives base attack, defence and hp for the given level, then walks the skill slots unlocked by
 * rank and folds each slot's skill into public bonus fields that other code reads afterwards.
 * TalentPropInfo is a separate holder of talent state values for one skill.
 */
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class EquipmentSData
    {
        public ConfArtifacts confArtifacts;
        public HotConfArtifactSkill confArtifactSkill;

        private int atkEquipment;
        private int defenceEquipment;
        private int hpEquipment;

        public int specialSkillAddLevel;
        public int skillDamageValue;
        public int attackDamageValue;
        public int magicRecoverValue;
        public int critValue;
        public int treatmentValue;
        public int critDamageValue;
        public int skillPer;
        public int skillResisit;
        public int skillTalent;
        public ConfImpact skillConfImpact;
        public int additionalSkill;

        /// <summary>
        /// The level is passed to the base-stat helpers as level - 1. Slots are visited from rank
        /// down to 1; additive values are summed, while skillPer, skillResisit, skillTalent and
        /// additionalSkill are overwritten, so the lowest slot with a non-zero value wins. Example:
        /// rank 3 with skillPer 5 in slot 3 and 8 in slot 1 ends with 8. Totals are not cleared
        /// first, so a second init on the same object adds to them.
        /// </summary>
        public void init(int sn, int level,int rank)
        {
            this.rank = rank;
            confArtifacts = ConfArtifacts.Get(sn);
            atkEquipment = BattleLogicUtils.getArtifactBaseAtk(confArtifacts,level - 1);
            defenceEquipment = BattleLogicUtils.getArtifactBaseDef(confArtifacts, level - 1);
            hpEquipment = BattleLogicUtils.getArtifactBaseHp(confArtifacts, level - 1);

            for (int i = rank; i > 0; i--)
            {
                int skillId = getSkillId(confArtifacts, i);
                if (skillId <= 0)
                    continue;

                // confArtifactSkill ends up holding the last skill read, which is the one from the
                // lowest slot with a positive skill id.
                confArtifactSkill = HotConfArtifactSkill.Get(skillId);
                if (confArtifactSkill.specialSkillAddLevel > 0)
                    specialSkillAddLevel += confArtifactSkill.specialSkillAddLevel;
                // elementalDamage values 1 to 5 map to indexes 0 to 4 of the five-slot
                // elementalDamage array.
                if (confArtifactSkill.elementalDamage > 0)
                    elementalDamage[confArtifactSkill.elementalDamage - 1] += confArtifactSkill.elementalDamageValue;
                if (confArtifactSkill.skillDamageValue != 0)
                    skillDamageValue += confArtifactSkill.skillDamageValue;

                if (confArtifactSkill.attackDameageValue != 0)
                    attackDamageValue += confArtifactSkill.attackDameageValue;

                if (confArtifactSkill.magicRecoveryValue != 0)
                    magicRecoverValue += confArtifactSkill.magicRecoveryValue;

                if (confArtifactSkill.critValue != 0)
                    critValue += confArtifactSkill.critValue;

                if (confArtifactSkill.treatmentValue != 0)
                    treatmentValue += confArtifactSkill.treatmentValue;

                if (confArtifactSkill.critDamage != 0)
                    critDamageValue += confArtifactSkill.critDamage;

                if (confArtifactSkill.skillPer != 0)
                    skillPer = confArtifactSkill.skillPer;
                if (confArtifactSkill.skillResist != 0)
                    skillResisit = confArtifactSkill.skillResist;
                if (confArtifactSkill.skillTalent != 0)
                {
                    skillTalent = confArtifactSkill.skillTalent;

                    // skillConfImpact is the config of the first impact of the talent skill.
                    ConfSkill skills = ConfSkill.Get(skillTalent);
                    skillConfImpact = ConfImpact.Get(BattleLogicUtils.getFirstImpact(skills));
                }

                if (confArtifactSkill.additionalSkill != 0)
                {
                    additionalSkill = confArtifactSkill.additionalSkill;
                }
            }
        }
        public int[] elementalDamage = new int[5];

        /// <summary>
        /// Ranks 1 to 4 map to skill1 to skill4; any other rank yields 0, which init skips.
        /// </summary>
        private static int getSkillId(ConfArtifacts confArtifacts, int rank)
        {
            switch (rank)
            {
                case 1:
                    return confArtifacts.skill1;
                case 2:
                    return confArtifacts.skill2;
                case 3:
                    return confArtifacts.skill3;
                case 4:
                    return confArtifacts.skill4;
                default:
                    return 0;
            }

        }

        public int getAtkEquipment()
        {
            return atkEquipment;
        }

        public int getDefEquipment()
        {
            return defenceEquipment;
        }

        public int getHpEquipment()
        {
            return hpEquipment;
        }
        public int rank;
    }

    /// <summary>
    /// Talent state values for one skill and level, keyed by TalentStateType.
    /// </summary>
    public class TalentPropInfo
    {
        public int skillId;
        public int skillLevel;
        public System.Collections.Generic.Dictionary<TalentStateType, int> props;
    }
}
