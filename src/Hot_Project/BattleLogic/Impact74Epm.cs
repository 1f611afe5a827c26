/*
 * Resolves an equipment talent of type TALENTS_Resist_74 that can let t resist an incoming impact.
 * Execute checks the elementPCount and isProtect gate and delegates to LogicFun. LogicFun rolls on
 * the first talentRate entry only when the incoming impact's buffGroup2 bits are all covered by
 * the equipment impact's data1 mask. LogicFun writes a detail log with code 23 only for a
 * successful roll, and this file writes no code-22 entry. On success, Execute returns an
 * Impact74EpmAnimParam holding a snapshot of t, which the view uses to show the equipment talent
 * effect on t.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact74Epm : ImpactFuncInterface
    {
        private static Impact74Epm instance;

        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            ConfImpact equipmentImpact = t.getEquipmentSkillTalentImpact();
            // A unit with no equipment talent, or with one of another type, cannot resist through
            // this path.
            if (equipmentImpact == null || equipmentImpact.type != (int)ImpactType.TALENTS_Resist_74)
            {
                return false;
            }
            int talentId = t.getEquipmentSkillTalentId();
            bool isHit = false;
            if (confImpact.buffGroup2 != 0 && (confImpact.buffGroup2 & equipmentImpact.data1) == confImpact.buffGroup2)
            {
                if (equipmentImpact.talentRate.Length != 0)
                {
                    int confId = t.getConfId();
                    int Position = t.getPosition();
                    bool isMonster = t.isMonster();
                    isHit = BattleLogicUtils.isSuccess(model, equipmentImpact.talentRate[0]
                        , model.rand, BattleRandomType.EQUIPMENT_HIT, confId, Position, isMonster, talentId);
                    // Failed rolls leave no detail log entry.
                    if (isHit && model.pushLog)
                    {
                        model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                        {
                            confId, Position, isMonster ? 1 : 2, talentId
                        }));
                    }
                }
            }

            return isHit;
        }

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, out bool IsSuccess)
        {
            IsSuccess = false;
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }

            // IsSuccess is assigned only after the gate, so a blocked call reports false.
            IsSuccess = LogicFun(t, confImpact, model);

            if (IsSuccess)
            {
                return new Impact74EpmAnimParam()
                {
                    t = BattleUnitSnapshot.Allocate(t)
                };
            }
            return null;
        }

        public static Impact74Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact74Epm();
            }
            return instance;
        }
    }

    public class Impact74EpmAnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            // A null snapshot makes the coroutine end at once.
            if (t != null)
            {
                BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }
                target.SyncWithLogic(t);
                ConfImpact EquipmentConfImpact = target.GetEquipmentSkillTalentImpact();
                // The delay is read from the synced view unit's equipment impact. A value of 1000
                // waits one second.
                if (EquipmentConfImpact.delayEffect2 > 0)
                {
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
}
