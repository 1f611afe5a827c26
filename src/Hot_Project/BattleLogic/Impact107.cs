/*
 * Rolls whether a unit's UNHURT_HP_1 buff triggers against a hit. It reports success and the
 * buff's data1 through lastHurt. A success also stores an Impact107AnimParam on the unit's
 * PassiveSkillSnapshot; a failure sets that field to null. ExecuteAnim shows the localized
 * littleHurt text on the unit.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;

    public class Impact107 : ImpactFuncInterface
    {
        private static Impact107 instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, bool isSpecialSkill,
            out int lastHurt, out bool isSuccess)
        {
            // -1 and false are what callers get when there is no buff, the buff is limited to
            // special skills, or the roll misses.
            lastHurt = -1;
            isSuccess = false;
            BattleBuff buffWithType = mine.getBuffWithType((int)ImpactType.UNHURT_HP_1, 0);
            bool isSu = false;
            if (buffWithType != null)
            {
                // A data2 of 1 limits the buff to special-skill hits; other hits skip the roll
                // entirely.
                if (buffWithType.getConf().data2 == 1 && !isSpecialSkill)
                {
                    isSu = false;
                }
                else
                {
                    // The rate is indexed by level minus one, so level 1 uses rate[0]. The level
                    // must be at least 1 and within the rate array.
                    isSu = BattleLogicUtils.isSuccess(model, buffWithType.getConf().rate[buffWithType.getLevel() - 1],
                        model.rand, BattleRandomType.UNHURT_BUFF_HIT, mine.getConfId(), mine.getPosition(), mine.isMonster(),
                        buffWithType.getConf().sn);
                    if (isSu)
                    {
                        isSuccess = true;
                        lastHurt = buffWithType.getConf().data1;
                    }
                }
            }

            if (isSu)
            {
                Impact107AnimParam animParam = new Impact107AnimParam
                {
                    t = BattleUnitSnapshot.Allocate(mine)
                };
                // The snapshot field is overwritten on every call, so it always reflects the
                // latest roll.
                mine.PassiveSkillSnapshot.Impact107AnimParam = animParam;
                return animParam;
            }

            mine.PassiveSkillSnapshot.Impact107AnimParam = null;

            return null;
        }

        public static Impact107 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact107();
            }

            return instance;
        }
    }

    public class Impact107AnimParam : BaseBattleImpactAnimParam
    {
        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
            {
                yield break;
            }

            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance
                .GetBattleHuman(t);
            if (battleHuman == null)
            {
                yield break;
            }

            battleHuman.SyncWithLogic(t);
            battleHuman.GetUI().showHurtText(
                LanguageManager.Instance.GetLanguageText("skill_name_littleHurt"),
                DamageUI.missSkin);
        }
    }
}
