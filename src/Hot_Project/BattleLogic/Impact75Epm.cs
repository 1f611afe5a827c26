/*
 * Revives the dead unit mine through an equipment talent of type TALENTS_Revive_75. Execute
 * requires the gate to pass, Hp at 0 or below, isCanRevive to allow it, and a matching equipment
 * impact. It then rolls on the first talentRate entry and logs code 23 only on a hit. On success
 * it recovers mine, clears both dead flags, calls deadGhost, and returns an Impact75EpmAnimParam.
 * That object carries the snapshot and the equipment impact itself, so the view can wait out the
 * configured delay and then show the equipment talent effect.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    //永不消逝，战魂不灭装备
    public class Impact75Epm : ImpactFuncInterface
    {
        private static Impact75Epm instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit mine, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            // These checks run before the equipment lookup, so a living unit is rejected without
            // reading its equipment.
            if (elementPCount > -1 || isProtect || mine.Hp > 0 || !BattleLogicUtils.isCanRevive(mine))
            {
                return null;
            }
            ConfImpact equipmentImpact = mine.getEquipmentSkillTalentImpact();
            if (equipmentImpact == null || equipmentImpact.type != (int)ImpactType.TALENTS_Revive_75)
            {
                return null;
            }

            if (equipmentImpact.talentRate.Length != 0)
            {
                int confId = mine.getConfId();
                int Position = mine.getPosition();
                bool isMonster = mine.isMonster();
                int talentId = mine.getEquipmentSkillTalentId();
                // Equipment revives always use the first rate entry, with no level index.
                isSuccess = BattleLogicUtils.isSuccess(model, equipmentImpact.talentRate[0], model.rand
                    , BattleRandomType.EQUIPMENT_HIT, confId, Position, isMonster, talentId);
                if (isSuccess && model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                    {
                        confId, Position, isMonster ? 1 : 2, talentId
                    }));
                }
            }
            // The order is recover, clear the two dead flags, then deadGhost. This mirrors the
            // class-talent revive.
            if (isSuccess)
            {
                mine.recoverNoMovie(1, RecoverType.RecoverSkill);
                mine.setDead(false);
                mine.SetDeadLogic(false);
                mine.deadGhost();
            }

            if (isSuccess)
            {
                return new Impact75EpmAnimParam()
                {
                    Mine = BattleUnitSnapshot.Allocate(mine),
                    ConfImpact=equipmentImpact
                };
            }
            return null;
        }

        public static Impact75Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact75Epm();
            }
            return instance;
        }
    }

    public class Impact75EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        /// <summary>
        /// The equipment impact is carried here so that the view can read delayEffect2 without
        /// looking the impact up again.
        /// </summary>
        public ConfImpact ConfImpact;
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (mine == null)
            {
                yield break;
            }
            mine.SyncWithLogic(Mine);
            mine.DeadGhost();
            // A null impact or a delay of 0 or less shows the effect immediately. A delay of 300
            // waits 0.3 seconds first.
            if (this.ConfImpact != null && this.ConfImpact.delayEffect2 > 0)
            {
                yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
            }
            MatchEffectManager.showSKillEffectNew2(mine, mine.GetEquipmentSkillTalentEffect());
        }
    }
}
