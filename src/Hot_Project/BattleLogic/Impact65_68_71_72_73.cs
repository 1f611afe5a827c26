/*
 * Casts a unit's talent skill with id 1001 and replays it. Impact70.Execute wraps the whole
 * attempt in a start/end talent log pair. It builds a BattleSkill from the talent's id and level,
 * sets its targets by side, and applies it to the given unit. The result is packed with snapshots
 * of both units into an Impact70AnimParam. That param's ExecuteAnim syncs both on-screen units to
 * their snapshots and then waits for the skill's own effect animation.
 */
using System.Collections.Generic;
using System.Collections;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// casts the talent skill
    /// </summary>
    public class Impact70 : ImpactFuncInterface
    {
        private static Impact70 instance;
        #region Override of ImpactFuncInterface

        public object Execute (int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            // Every return path below calls endTalentLog, so each start has a matching end.
            startTalentLog(model,mine,1001);
            // Only elementPCount = -1 with isProtect false goes on. For example, elementPCount = 0
            // returns null. The non-short-circuit | evaluates both operands.
            if (elementPCount > -1 | isProtect)
            {
                endTalentLog(model,mine,1001);
                return null;
            }
            if (mine.getTalentsSkillId() != 1001)
            {
                endTalentLog(model,mine,1001);
                return null;
            }
            // The skill is built with the unit's talent level, not its regular skill level.
            BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(mine.getTalentsSkillId()), mine, mine.getTalentsSkillLv(), false, 0, 0);
            if (mine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            // Unlike Impact553's cast, the skill is given t as an explicit target.
            battleSkill.DoEffect(t);
            
            endTalentLog(model,mine,1001);
            // The field t is inherited from BaseBattleImpactAnimParam.
            // BattleSkillDoEffectAnimParam may be null if the skill produced no effect param.
            return new Impact70AnimParam{
                ShowSkill=true, 
                t = BattleUnitSnapshot.Allocate(t), 
                Mine = BattleUnitSnapshot.Allocate(mine),
                BattleSkillDoEffectAnimParam=battleSkill.doEffectParam,
            };

        }

        public static Impact70 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact70();
            }
            return instance;
        }


        #endregion
    }

    public class Impact70AnimParam:BaseBattleImpactAnimParam{
        public bool ShowSkill;
        public BattleUnitSnapshot Mine;
        public BattleSkillDoEffectAnimParam BattleSkillDoEffectAnimParam;
        public override IEnumerator ExecuteAnim ()
        {
            // Stops without animating if either snapshot has no matching on-screen unit.
            BattleHuman assHuman=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            BattleHuman mineHuman=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (assHuman == null || mineHuman == null)
            {
                yield break;
            }

            assHuman.SyncWithLogic(t);
            mineHuman.SyncWithLogic(Mine);
            if (BattleSkillDoEffectAnimParam != null)
            {
                // yield return makes the caller's coroutine wait for the skill animation, unlike
                // the Impact549-560 params, which start their group separately and return at once.
                yield return BattleSkillDoEffectAnimParam.ExecuteAnim();
            }
        }
    }
}
