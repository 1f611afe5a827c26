/*
 * Builds and caches the battle lineup for a team, along with the items it carries. BattleTeamModel
 * fills its hero list in one of two ways: from a server DBattleTeam passed to Init, or, when the
 * list is empty, from EditTeamNewModel's hero and troop lists on the first HeroList call. Clear
 * empties both caches, so the next HeroList call rebuilds the list. Each BattleSHero pairs a
 * DBattleHero with its hero and troop config rows. When an equipment sn is present it also holds
 * an EquipmentSData, which sums the bonuses of the equipment skills its rank unlocks.
 */
using msg;
using System;
using System.Collections.Generic;

namespace Hot_Project
{
    // 客户端拥有的英雄自带数据
    public class BattleTeamModel : HotSingleton<BattleTeamModel>
    {
        // 编队
        private List<BattleSHero> _heroList = new List<BattleSHero>();
        /// <summary>
        /// Items come only from Init's server team; the lazy path in HeroList never fills this
        /// list.
        /// </summary>
        private List<DItemInfo> _itemList = new List<DItemInfo>();

        /// <summary>
        /// Returns the cached lineup and builds it from the edited team only when the cache is
        /// empty. Once Init or an earlier call has filled the list, any teamId gets the same list
        /// back until Clear runs.
        /// </summary>
        public List<BattleSHero> HeroList(int teamId)
        {
            if (_heroList.Count <= 0)
            {
                // The hero and troop lists are read with the same index, so the troop list must be
                // at least as long as the hero list. Null hero slots are skipped but still use up
                // their index.
                List<HeroData> heroList = EditTeamNewModel.Instance.GetTeamHeroList(teamId);
                List<TroopData> teamTroopList = EditTeamNewModel.Instance.GetTeamTroopList(teamId);
                for (int i = 0; i < heroList.Count; i++)
                {
                    HeroData heroData = heroList[i];
                    if (null != heroData)
                    {
                        BattleSHero sHero = new BattleSHero();
                        sHero.Init(heroData, teamTroopList[i]);

                        // Position is twice the slot index: slots 0, 1 and 2 become positions 0, 2
                        // and 4, and a skipped null slot leaves a gap in the sequence.
                        sHero.Dhero.position = i + i;
                        _heroList.Add(sHero);
                    }
                }
            }

            return _heroList;
        }

        public List<DItemInfo> ItemList(int teamId)
        {
            return _itemList;
        }

        /// <summary>
        /// Replaces both caches with the server's team. Each DBattleHero is wrapped in a
        /// BattleSHero in server order, and the item entries are added as they are. A team of more
        /// than five heroes is only logged; nothing is trimmed.
        /// </summary>
        public void Init(DBattleTeam battleTeam)
        {
            _heroList.Clear();
            _itemList.Clear();
            for (int i = 0; i < battleTeam.battleHero.Count; i++)
            {
                BattleSHero sHero = new BattleSHero();
                sHero.Init(battleTeam.battleHero[i]);
                _heroList.Add(sHero);
            }

            for (int i = 0; i < battleTeam.battleItem.Count; i++)
            {
                _itemList.Add(battleTeam.battleItem[i]);
            }

            if (_heroList.Count > 5)
            {
                LogUtil.LogError(string.Format("编队英雄数量异常：{0}", _heroList.Count));
            }
        }

        /// <summary>
        /// Empties both caches so the next HeroList call rebuilds the lineup from the edited team.
        /// </summary>
        public void Clear()
        {
            _heroList.Clear();
            _itemList.Clear();
        }
    }

    /// <summary>
    /// Battle view of one hero: the DBattleHero record, the hero and troop config rows looked up
    /// for it, and optional equipment data. Which Init overload runs decides where each of these
    /// comes from.
    /// </summary>
    public class BattleSHero
    {
        /// <summary>
        /// 当前武将静态配置表数据
        /// </summary>
        public ConfHero ConfHeroData;

        /// <summary>
        /// 当前部队静态配置表数据
        /// </summary>
        public ConfTroops ConfTroopData;

        /// <summary>
        /// 战斗用武将数据
        /// </summary>
        public DBattleHero Dhero;

        /// <summary>
        /// After any Init this refers to the hero's own talent list object rather than a copy, so
        /// changes to one show in the other.
        /// </summary>
        public List<int> TalentsList = new List<int>();

        /// <summary>
        /// Stays null when the hero carries no equipment; IsHaveEquipment tests exactly this.
        /// </summary>
        public EquipmentSData equipmentSData;

        /// <summary>
        /// Used for heroes sent by the server. A soldierSn of 0 is replaced by the hero config's
        /// relation at soldier level 1. These writes go into the passed DBattleHero itself, so the
        /// caller's object keeps the defaults too.
        /// </summary>
        public void Init(DBattleHero data)
        {
            ConfHeroData = ConfHero.Get(data.sn);
            if (data.soldierSn == 0)
            {
                data.soldierSn = ConfHeroData.relation;
                data.soldierLevel = 1;
            }
            ConfTroopData = ConfTroops.Get(data.soldierSn);

            Dhero = data;
            TalentsList = Dhero.talentsList;
            // Equipment data is built only for a positive sn, and the record's level and rank are
            // forwarded to it.
            if (data.equipmentSn > 0)
            {
                equipmentSData = new EquipmentSData();
                equipmentSData.Init(data.equipmentSn, data.equipmentLevel, data.equipmentRank);
            }
        }

        public bool IsHaveEquipment()
        {
            return equipmentSData != null;
        }

        /// <summary>
        /// Builds a fresh DBattleHero from a locally owned hero and an explicitly chosen troop.
        /// Position starts at 0 and is overwritten by HeroList. This overload creates no
        /// EquipmentSData.
        /// </summary>
        public void Init(HeroData data, TroopData troopData)
        {
            ConfTroopData = troopData.ConfTroops;
            ConfHeroData = data.ConfHero;
            TalentsList = data.Dhero.talents;
            Dhero = new DBattleHero()
            {
                id = data.ID,
                sn = data.ConfHero.sn,
                skillLevel = data.Dhero.skillLevel,
                rank = data.Dhero.rank,
                level = data.Dhero.level,
                grade = data.Dhero.grade,
                position = 0,
                soldierSn = ConfTroopData.sn,
                soldierLevel = troopData.Level,
                talentsList = data.Dhero.talents,
                breakCount = data.Dhero.breakCount,
                breakHeroLevel = data.Dhero.breakHeroLevel,
                breakTask = data.Dhero.breakTask,
                comBreakTasks = data.Dhero.comBreakTasks,
                passiveSkillLv = data.Dhero.passiveSkillLv
            };
        }

        /// <summary>
        /// Like the two-argument overload, but the troop is the hero's carried troop and equipment
        /// comes from the carried artifact when its Sn is positive. Break and passive-skill fields
        /// are not copied here.
        /// </summary>
        public void Init(HeroData data)
        {
            Dhero = new DBattleHero();
            Dhero.id = data.ID;
            Dhero.sn = data.ConfHero.sn;
            Dhero.skillLevel = data.Dhero.skillLevel;
            Dhero.rank = data.Dhero.rank;
            Dhero.level = data.Dhero.level;
            Dhero.grade = data.Dhero.grade;
            Dhero.position = 0;
            ConfHeroData = data.ConfHero;
            ConfTroopData = data.carryTroop.ConfTroops;
            Dhero.soldierSn = ConfTroopData.sn;
            Dhero.soldierLevel = data.carryTroop.Level;
            Dhero.talentsList = data.Dhero.talents;
            TalentsList = data.Dhero.talents;
            if (data.carryArtifact.Sn > 0)
            {
                equipmentSData = new EquipmentSData();
                equipmentSData.Init(data.carryArtifact.Sn, data.carryArtifact.Level, data.carryArtifact.Rank);
            }
        }

        /// <summary>
        /// 部队buff配表数据
        /// </summary>
        /// <returns></returns>
        public ConfBuffUp GetTroopBuffUp()
        {
            // The buff row id packs the troop's buff group and the soldier level: buffUpID 12 at
            // soldier level 3 gives 12*100+3 = 1203, leaving room for levels 0 to 99 per group.
            return ConfBuffUp.Get(ConfTroopData.buffUpID * 100 + Dhero.soldierLevel);
        }
        /// <summary>
        /// 部队进化配表数据
        /// </summary>
        /// <returns></returns>
        public ConfTroopsEvolve GetTroopEvolve()
        {
            // Grade 0 yields null. Otherwise the row id is evolveUpID*100+grade, so 7 at grade 2
            // gives 702.
            if (Dhero.soldierGrade > 0)
            {
                return ConfTroopsEvolve.Get(ConfTroopData.evolveUpID * 100 + Dhero.soldierGrade);
            }
            return null;
        }

        public int getRank()
        {
            return Dhero.rank;
        }

        public int getLevel()
        {
            return Dhero.level;
        }

        public int getGrade()
        {
            return Dhero.grade;
        }

        public int getTroopLevel()
        {
            return Dhero.soldierLevel;
        }
    }


    /// <summary>
    /// Modifiers from one piece of equipment, computed in Init from its config row and rank.
    /// </summary>
    public class EquipmentSData
    {
        public ConfArtifacts ConfArtifacts;
        public HotConfArtifactSkill ConfArtifactSkill;

        //装备给的额外属性
        private int _atk_equipment;
        private int _defence_equipment;
        private int _hp_equipment;
        public int SpecialSkillAddLevel = 0;//天书技能增加英雄技能等级
        /// <summary>
        /// Five slots indexed by element type minus one: a skill with elementalDamage 1 adds to
        /// slot 0, so that value must lie in 1 to 5.
        /// </summary>
        public List<int> ElementalDamage = new List<int>() { 0, 0, 0, 0, 0 };//天书元素伤害额外增加
        public int SkillDamageValue = 0;//天书技能伤害额外增加
        public int AttackDamageValue = 0;//天书攻击伤害额外增加
        public int MagicRecoverValue = 0;//天书法术恢复额外增加
        public int CritValue = 0;//天书暴击额外增加
        public int TreatmentValue = 0;//天书治疗额外增加
        public int CritDamageValue = 0;//天书暴击伤害额外增加
        public int SkillPer = 0;//释放技能概率 参数对技能几率修正
        public int SkillResisit = 0;//干扰技能释放
        public int SkillTalent = 0;//策动技能 SkillSn 敌对角色模拟护盾/被技能后触发策动技能
        public ConfImpact SkillConfImpact=null;//策动技能ConfImpact
        public string SkillTalentEffect = "";//策动技能使用气泡文本表id
        public int AdditionalSkill = 0;//1：附加天书1的色彩 2：附加天书2的色彩 3：附加天书3的色彩

        public int Rank;

        /// <summary>
        /// Base attack, defence and hp are read with a zero-based level index, so level 1 reads
        /// index 0. Skills are then read by field name from skill{rank} down to skill1. Additive
        /// bonuses accumulate, so Init should run once per object. SkillPer, SkillResisit,
        /// SkillTalent and AdditionalSkill are overwritten, so the lowest-numbered skill with a
        /// nonzero value wins. ConfArtifactSkill ends as the lowest-numbered skill with an id.
        /// </summary>
        public void Init(int sn, int level, int rank)
        {
            Rank = rank;
            ConfArtifacts = ConfArtifacts.Get(sn);
            _atk_equipment = BattleLogic.BattleLogicUtils.getArtifactBaseAtk(ConfArtifacts, level - 1);
            _defence_equipment = BattleLogic.BattleLogicUtils.getArtifactBaseDef(ConfArtifacts, level - 1);
            _hp_equipment = BattleLogic.BattleLogicUtils.getArtifactBaseHp(ConfArtifacts, level - 1);
            // Rank 3 visits skill3, skill2 and skill1; rank 0 visits none, leaving every bonus at
            // its initial value.
            for (int i = rank; i > 0; i--)
            {
                var skillid = ConfigUtil.GetFieldValue<int>(ConfArtifacts, string.Format("skill{0}", i));
                if (skillid > 0)
                {
                    ConfArtifactSkill = HotConfArtifactSkill.Get(skillid);

                    if (ConfArtifactSkill.specialSkillAddLevel > 0)
                    {
                        SpecialSkillAddLevel += ConfArtifactSkill.specialSkillAddLevel;
                    }
                    if (ConfArtifactSkill.elementalDamage > 0)
                    {
                        ElementalDamage[ConfArtifactSkill.elementalDamage - 1] +=
                            ConfArtifactSkill.elementalDamageValue;
                    }
                    if (ConfArtifactSkill.skillDamageValue != 0)
                    {
                        SkillDamageValue += ConfArtifactSkill.skillDamageValue;
                    }
                    if (ConfArtifactSkill.attackDameageValue != 0)
                    {
                        AttackDamageValue += ConfArtifactSkill.attackDameageValue;
                    }
                    if (ConfArtifactSkill.magicRecoveryValue != 0)
                    {
                        MagicRecoverValue += ConfArtifactSkill.magicRecoveryValue;
                    }
                    if (ConfArtifactSkill.critValue != 0)
                    {
                        CritValue += ConfArtifactSkill.critValue;
                    }
                    if (ConfArtifactSkill.treatmentValue != 0)
                    {
                        TreatmentValue += ConfArtifactSkill.treatmentValue;
                    }
                    if (ConfArtifactSkill.critDamage != 0)
                    {
                        CritDamageValue += ConfArtifactSkill.critDamage;
                    }
                    if (ConfArtifactSkill.skillPer != 0)
                    {
                        SkillPer = ConfArtifactSkill.skillPer;
                    }
                    if (ConfArtifactSkill.skillResist != 0)
                    {
                        SkillResisit = ConfArtifactSkill.skillResist;
                    }
                    if (ConfArtifactSkill.skillTalent != 0)
                    {
                        // The talent's impact row is the first impact listed in the talent skill's
                        // config.
                        SkillTalent = ConfArtifactSkill.skillTalent;
                        ConfSkill confskill = ConfSkill.Get(SkillTalent);
                        SkillConfImpact = ConfImpact.Get(BattleLogic.BattleLogicUtils.getFirstImpact(confskill));
                        SkillTalentEffect = ConfArtifactSkill.skillTalentEffect;
                    }
                    if (ConfArtifactSkill.additionalSkill != 0)
                    {
                        AdditionalSkill = ConfArtifactSkill.additionalSkill;
                    }
                }
            }
        }

        public int GetAtkEquipment()
        {
            return _atk_equipment;
        }

        public int GetDefEquipment()
        {
            return _defence_equipment;
        }

        public int GetHpEquipment()
        {
            return _hp_equipment;
        }
    }
}
