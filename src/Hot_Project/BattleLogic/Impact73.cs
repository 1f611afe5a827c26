/*
 * Resolves the class talent with skill id 1004, in which mine casts its talent skill at t. There
 * is no chance roll: once the gate passes and mine has talent 1004, Execute always builds the
 * talent BattleSkill at mine's talent level, aims it by mine's side, and applies it to t. The work
 * sits between startTalentLog and endTalentLog. The returned Impact73AnimParam carries the skill's
 * effect animation and a snapshot of mine, which the view replays after syncing mine.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    //飞天遁地
    public class Impact73 : ImpactFuncInterface
    {
        private static Impact73 instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            startTalentLog(model, mine, 1004);
            if (elementPCount > -1 || isProtect)
            {
                endTalentLog(model, mine, 1004);
                return null;
            }
            // Any other talent id, including a unit with no talent, ends here with null.
            if (mine.getTalentsSkillId() != 1004)
            {
                endTalentLog(model, mine, 1004);
                return null;
            }
            Impact73AnimParam anim = new Impact73AnimParam();
            ConfSkill confSkill = ConfSkill.Get(mine.getTalentsSkillId());
            // The skill level follows mine's talent level.
            BattleSkill talentBattleSkill = new BattleSkill(model, confSkill, mine, mine.getTalentsSkillLv(), false);
            if (mine.isMonster())
            {
                talentBattleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
            }
            else
            {
                talentBattleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
            }
            // Unlike the skill call in Impact72, the incoming target t is passed to DoEffect.
            talentBattleSkill.DoEffect(t);
            endTalentLog(model, mine, 1004);
            anim.BattleSkillDoEffectAnimParam = talentBattleSkill.doEffectParam;
            // The snapshot is taken after the skill has been applied.
            anim.Mine = BattleUnitSnapshot.Allocate(mine);
            return anim;
        }

        public static Impact73 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact73();
            }
            return instance;
        }
    }

    public class Impact73AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        public BattleSkillDoEffectAnimParam BattleSkillDoEffectAnimParam;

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
