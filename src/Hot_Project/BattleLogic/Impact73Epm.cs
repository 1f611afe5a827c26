/*
 * Resolves an equipment talent of type TALENTS_Protect_73, in which mine casts its equipment
 * talent skill at t. Execute returns null only when mine is null. In every other case it returns
 * an Impact73EpmAnimParam that holds snapshots of t and mine. The skill's effect animation is
 * filled in only when the gate passes and the equipment impact type matches. Detail logs with code
 * 22 and code 23 surround the attempt whenever mine carries this talent and logging is on.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    //飞天遁地装备
    public class Impact73Epm : ImpactFuncInterface
    {
        private static Impact73Epm instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // This check comes first because every following step reads from mine.
            if (mine == null)
            {
                return null;
            }
            ConfImpact equipmentImpact = mine.getEquipmentSkillTalentImpact();
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Protect_73 && model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(22, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, mine.getEquipmentSkillTalentId()
                }));
            }

            // The parameter object is created before the gate, so a blocked call still returns
            // one, with a null effect animation.
            Impact73EpmAnimParam anim = new Impact73EpmAnimParam();
            if (!(elementPCount > -1 || isProtect) && equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Protect_73)
            {
                ConfSkill confSkill = ConfSkill.Get(mine.getEquipmentSkillTalentId());
                // The equipment skill is always built at level 1, with no chance roll.
                BattleSkill equipmentBattleSkill = new BattleSkill(model, confSkill, mine, 1, false);
                if (mine.isMonster())
                {
                    equipmentBattleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
                }
                else
                {
                    equipmentBattleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
                }
                equipmentBattleSkill.DoEffect(t);
                anim.BattleSkillDoEffectAnimParam = equipmentBattleSkill.doEffectParam;
            }
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Protect_73 && model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, mine.getEquipmentSkillTalentId()
                }));
            }
            // Both snapshots are taken on every non-null path, after any skill effect.
            anim.t = BattleUnitSnapshot.Allocate(t);
            anim.Mine = BattleUnitSnapshot.Allocate(mine);
            return anim;
        }

        public static Impact73Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact73Epm();
            }
            return instance;
        }
    }

    public class Impact73EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        public BattleSkillDoEffectAnimParam BattleSkillDoEffectAnimParam;

        /// <summary>
        /// With no effect animation set, the coroutine only syncs mine to its snapshot.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(Mine);
            if (this.BattleSkillDoEffectAnimParam != null)
            {
                yield return this.BattleSkillDoEffectAnimParam.ExecuteAnim();
            }
        }
    }

}
