/*
 * Logic for talent 1010. When the hit is not blocked and mine has this talent, Execute builds a
 * BattleSkill from the talent skill at mine's talent level, sets its targets by side, and applies
 * its effect to t at once. The resulting effect animation is packed with snapshots of t and mine
 * into an Impact79AnimParam. The talent log is closed on every path.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 毁灭（术士）
    /// heroTalent/2/warlock
    /// </summary>
    public class Impact79 : ImpactFuncInterface
    {
        private static Impact79 instance;
        
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level,
            AbstractBattleUnit mine, BattleLogicModel model)
        {
            startTalentLog(model, mine, 1010);

            if (elementPCount > -1 || isProtect)
            {
                endTalentLog(model, mine, 1010);
                return null;
            }

            // 是否有天赋
            if (mine.getTalentsSkillId() != 1010)
            {
                endTalentLog(model, mine, 1010);
                return null;
            }

            var confSkill = ConfSkill.Get(mine.getTalentsSkillId());
            BattleSkill battleSkill = new BattleSkill(model, confSkill, mine, mine.getTalentsSkillLv(), false, 0, 0);
            // The two unit lists are swapped by side. A monster passes the hero list first; a hero
            // passes the enemy list first.
            if (mine.isMonster())
            {
                battleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                battleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }

            // The snapshots below are allocated only after DoEffect has run.
            battleSkill.DoEffect(t);

            endTalentLog(model, mine, 1010);
            return new Impact79AnimParam()
            {
                t = BattleUnitSnapshot.Allocate(t),
                Mine = BattleUnitSnapshot.Allocate(mine),
                skillDoEffect = battleSkill.doEffectParam,
            };
        }
        
        public static Impact79 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact79();
            }

            return instance;
        }
    }
}
