/*
 * Resolves an equipment talent of type TALENTS_Manashield_71 that can make t immune to an incoming
 * impact. Execute first writes a detail log with code 22 for any unit carrying this equipment
 * talent, even one that later fails the elementPCount and isProtect gate. It then calls LogicFun,
 * which rolls only when the incoming impact's buffGroup2 bits are all covered by the equipment
 * impact's data1 mask. Code 23 is logged once the roll has been made. An Impact71EpmAnimParam
 * comes back only when immunity succeeds, and the view uses it to show the equipment talent effect
 * on t.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact71Epm : ImpactFuncInterface
    {
        private static Impact71Epm instance;

        /// <summary>
        /// LogicFun returns false when the unit has no equipment talent impact of this type, when
        /// buffGroup2 is 0 or not fully masked, or when talentRate is empty.
        /// </summary>
        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            ConfImpact equipmentImpact = t.getEquipmentSkillTalentImpact();
            if (equipmentImpact == null || equipmentImpact.type != (int)ImpactType.TALENTS_Manashield_71)
            {
                return false;
            }
            int talentId = t.getEquipmentSkillTalentId();
            bool isHit = false;
            if (confImpact.buffGroup2 != 0 && (confImpact.buffGroup2 & equipmentImpact.data1) == confImpact.buffGroup2 && equipmentImpact.talentRate.Length != 0)
            {
                // Equipment talents always read the first rate entry; no level index is used.
                isHit = BattleLogicUtils.isSuccess(model, equipmentImpact.talentRate[0]
                    , model.rand, BattleRandomType.EQUIPMENT_HIT, t.getConfId(), t.getPosition(), t.isMonster(), talentId);
            }

            return isHit;
        }

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, out bool IsImmuneSuccess)
        {
            IsImmuneSuccess = false;
            ConfImpact equipmentImpact = t.getEquipmentSkillTalentImpact();
            // The code-22 entry carries the unit's config id, its position, 1 for a monster or 2
            // otherwise, and the equipment talent id.
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Manashield_71)
            {
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(22, new int[]
                    {
                        t.getConfId(), t.getPosition(), t.isMonster() ? 1 : 2, t.getEquipmentSkillTalentId()
                    }));
                }
            }
            else
            {
                return null;
            }
            // Returning here after the code-22 log means a blocked call leaves a 22 entry with no
            // matching 23.
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            IsImmuneSuccess = LogicFun(t, confImpact, model);
            // The code-23 entry is written whether the roll succeeded or failed.
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Manashield_71 && model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                {
                    t.getConfId(), t.getPosition(), t.isMonster() ? 1 : 2, t.getEquipmentSkillTalentId()
                }));
            }
            if (IsImmuneSuccess)
            {
                return new Impact71EpmAnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t)
                };
            }
            return null;
        }
        
        public static Impact71Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact71Epm();
            }
            return instance;
        }
    }

    public class Impact71EpmAnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            // The impact is read again from the synced view unit rather than being carried in the
            // parameter object.
            ConfImpact EquipmentConfImpact = target.GetEquipmentSkillTalentImpact();
            if (EquipmentConfImpact.delayEffect2 > 0)
            {
                // A delayEffect2 of 500 waits 0.5 seconds before showing the same effect that the
                // else branch shows immediately.
                yield return new WaitForSeconds(EquipmentConfImpact.delayEffect2 / 1000f);
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }
            else
            {
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }
        }
    }
}
