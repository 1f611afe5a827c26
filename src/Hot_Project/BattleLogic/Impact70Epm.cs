/*
 * Runs a unit's equipment talent skill when that unit's equipment talent impact has type
 * TALENTS_Wound_70, and returns an object that replays the result in the view. Impact70Epm.Execute
 * is the logic side: it checks the gates, builds a level-1 BattleSkill from the equipment talent
 * skill id, aims it, applies it to t, and snapshots both units afterwards.
 * Impact70EpmAnimParam.ExecuteAnim runs later as a coroutine on the view side. It syncs the two
 * on-screen units to those snapshots and then plays the skill's own effect animation.
 */
using System.Collections;

namespace Hot_Project.BattleLogic{
    public class Impact70Epm : ImpactFuncInterface
    {
        private static Impact70Epm instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // Only an elementPCount of -1 or lower with isProtect unset lets the effect run; every
            // other combination returns null with no state change.
            if (elementPCount > -1 || isProtect)
            {
                return null;
            }
            ConfImpact equipmentImpact = mine.getEquipmentSkillTalentImpact();
            if (equipmentImpact == null || equipmentImpact.type != (int)ImpactType.TALENTS_Wound_70)
            {
                return null;
            }
            int skillId = mine.getEquipmentSkillTalentId();

            // The skill is always built at level 1, whatever the unit's own level is.
            BattleSkill battleSkill1 = new BattleSkill(model, ConfSkill.Get(skillId), mine, 1, false, 0, 0);
            // The heroes list and the enemies list swap positions depending on whether mine is a
            // monster, so each argument slot gets a different list for a monster caster than for a
            // hero caster.
            if (mine.isMonster())
            {
                battleSkill1.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill1.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            battleSkill1.DoEffect(t);
            if (model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, skillId
                }));
            }
            // Both snapshots are taken after DoEffect, so the view syncs to the state after the
            // skill has been applied.
            return new Impact70EpmAnimParam()
            {
                DoEffectAnim = battleSkill1.doEffectParam,
                t = BattleUnitSnapshot.Allocate(t),
                Mine = BattleUnitSnapshot.Allocate(mine)
            };
        }

        public static Impact70Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact70Epm();
            }
            return instance;
        }
    }

    public class Impact70EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        public BattleSkillDoEffectAnimParam DoEffectAnim;

        public override IEnumerator ExecuteAnim()
        {
            if (Mine != null && t!= null && DoEffectAnim !=null)
            {
                // If either unit has no on-screen counterpart, the coroutine ends without syncing
                // or playing anything.
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                BattleHuman battleHuman2 = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
                if ( battleHuman == null || battleHuman2 == null)
                {
                    yield break;
                }
                battleHuman.SyncWithLogic(t);
                battleHuman2.SyncWithLogic(Mine);
                if (DoEffectAnim != null)
                {
                    yield return DoEffectAnim.ExecuteAnim();
                }
            }
        }
    }
}
