/*
 * Resolves the class talent with skill id 1003, in which mine may cast its talent skill. Execute
 * wraps its work in startTalentLog and endTalentLog for talent 1003 and rolls against the talent
 * rate for mine's talent level. On a successful roll it builds the talent BattleSkill at that
 * level, aims it from mine's side, and applies it. It then returns an Impact72AnimParam that holds
 * the skill's effect animation and a snapshot of mine. On any other outcome it returns null, and
 * nothing is replayed.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    //铁壁铜墙
    public class Impact72 : ImpactFuncInterface
    {
        private static Impact72 instance;

        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            startTalentLog(model, mine, 1003);
            if (elementPCount > -1 || isProtect)
            {
                endTalentLog(model, mine, 1003);
                return null;
            }
            if (mine.getTalentsSkillId() != 1003)
            {
                endTalentLog(model, mine, 1003);
                return null;
            }

            ConfSkill confSkill = ConfSkill.Get(mine.getTalentsSkillId());
            ConfImpact talentConfImpact = ConfImpact.Get(confSkill.impactFriend[0]);

            bool rs = false;
            if (talentConfImpact.talentRate.Length != 0)
            {
                // With talent level 2, the rate is talentRate[1]. An empty talentRate leaves rs
                // false, so the skill is never cast.
                rs= BattleLogicUtils.isSuccess(model, talentConfImpact.talentRate[mine.getTalentsSkillLv() - 1], 
                    model.rand, BattleRandomType.TALENT_HIT, mine.getConfId(), mine.getPosition(), mine.isMonster(), mine.getTalentsSkillId(), mine.getTalentsSkillLv());
            }

            Impact72AnimParam anim = null;
            if (rs == true)
            {
                // The skill level follows the unit's talent level, so the skill's strength scales
                // with it.
                BattleSkill talentBattleSkill = new BattleSkill(model, confSkill, mine, mine.getTalentsSkillLv(), false);
                if (mine.isMonster())
                {
                    talentBattleSkill.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
                }
                else
                {
                    talentBattleSkill.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
                }
                // DoEffect receives null here instead of t.
                talentBattleSkill.DoEffect(null);

                anim = new Impact72AnimParam
                {
                    ShowSkillSuccess = true,
                    EffectAnim = talentBattleSkill.doEffectParam,
                    Mine = BattleUnitSnapshot.Allocate(mine)
                };
            }
            // endTalentLog runs on the success path as well, so each start entry has a matching
            // end entry.
            endTalentLog(model, mine, 1003);
            return anim;
        }

        public static Impact72 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact72();
            }
            return instance;
        }
    }

    public class Impact72AnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// ShowSkillSuccess is set to true only on the success path. When it is false, the
        /// coroutine does nothing.
        /// </summary>
        public bool ShowSkillSuccess;
        public BattleUnitSnapshot Mine;
        public BattleSkillDoEffectAnimParam EffectAnim;

        public override IEnumerator ExecuteAnim()
        {
            if (ShowSkillSuccess)
            {
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
                if (battleHuman ==null)
                {
                    yield break;
                }
                battleHuman.SyncWithLogic(Mine);
                if (EffectAnim != null)
                {
                    // The nested effect animation plays only after mine has been synced to its
                    // snapshot.
                    yield return EffectAnim.ExecuteAnim();
                }
            }
        }
    }

}
