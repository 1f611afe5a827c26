/*
 * Base class of the impact handlers, giving them talent-skill start and end logging and a shared
 * resistance test.
 */
namespace Hot_Project.BattleLogic
{

	public class ImpactFuncInterface
	{
		public void startTalentLog(BattleLogicModel model, AbstractBattleUnit u, int talentSkillId)
		{
			// Logs only when the unit has a talent skill and it equals talentSkillId; a unit whose
			// talent id is 0 never logs, even when talentSkillId is 0.
			if (u.getTalentsSkillId() == 0 || u.getTalentsSkillId() != talentSkillId)
			{
				return;
			}
			if (model.pushLog)
			{
				// The payload order is conf id, position, side flag (1 for a monster, 2
				// otherwise), talent skill id and level; the end log uses the same layout.
				model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.TALENT_SKILL_START, new int[]
				{
					u.getConfId(),
					u.getPosition(),
					u.isMonster() ? 1 : 2,
					u.getTalentsSkillId(),
					u.getTalentsSkillLv()
				}));
			}
		}
		
		public void endTalentLog(BattleLogicModel model, AbstractBattleUnit u, int talentSkillId)
		{
			if (u.getTalentsSkillId() == 0 || u.getTalentsSkillId() != talentSkillId)
			{
				return;
			}
			if (model.pushLog)
			{
				model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.TALENT_SKILL_END, new int[]
				{
					u.getConfId(),
					u.getPosition(),
					u.isMonster() ? 1 : 2,
					u.getTalentsSkillId(),
					u.getTalentsSkillLv()
				}));
			}
		}
		
		public static bool IsResisted(int elementPCount, bool isProtect, int elementReflectBuff)
		{
			// A value above -1 in either element count means that effect applies, and -1 means
			// none. For example, (-1, false, -1) is not resisted while (0, false, -1) is.
			return elementPCount > -1 || isProtect || elementReflectBuff > -1;
		}
	}
}
