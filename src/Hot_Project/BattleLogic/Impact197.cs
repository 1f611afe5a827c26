/*
 * Keeps a growing mark on one target for each caster in model.map197, and raises a rate by the
 * mark's size. Execute adds a layer each time the caster hits a target at the same position as
 * before, and resets to a new target when the position differs. getHurterMarkPercent adds data1
 * for each layer, but only when the unit asked about is the stored target object.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact197Class
	{
		public AbstractBattleUnit target;

		/// <summary>
		/// The number of marks built up on target; Execute sets it to at least 1.
		/// </summary>
		public int layer;

		public ConfImpact confImpact;

		public Impact197Class(AbstractBattleUnit target, int layer, ConfImpact confImpact)
		{
			this.target = target;
			this.layer = layer;
			this.confImpact = confImpact;
		}

		public Impact197Class()
		{
		}
	}

	public class Impact197 : ImpactFuncInterface
	{
		private static Impact197 instance;

		public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact, int level, ConfSkill confSkill, BattleLogicModel model)
		{
			Impact197Class impact197Class;
			// One entry per caster; a new entry starts at layer 0 and is raised to 1 below.
			if (model.map197.TryGetValue(mine, out impact197Class))
			{
				AbstractBattleUnit target = impact197Class.target;
				// The target is compared by position, not by reference: hitting a different unit
				// in the same slot keeps stacking.
				if (t.getPosition() != target.getPosition())
				{
					// Switching target resets the count and takes the new impact's data1 for later
					// rate bonuses.
					impact197Class.layer = 0;
					impact197Class.target = t;
					impact197Class.confImpact = confImpact;
				}
			}
			else
			{
				impact197Class = new Impact197Class(t, 0, confImpact);
				model.map197.Add(mine, impact197Class);
			}
			impact197Class.layer++;
			return null;
		}

		/// <summary>
		/// Worked example: currate 10, data1 5, 3 layers gives 25. A caster with no entry, or a
		/// different target unit, gets currate unchanged.
		/// </summary>
		public int getHurterMarkPercent(AbstractBattleUnit mine, AbstractBattleUnit t, int currate, ConfImpact impact, BattleLogicModel model)
		{
			Impact197Class impact197Class;
			if (model.map197.TryGetValue(mine, out impact197Class) && impact197Class != null && impact197Class.target == t)
			{
				int layer = impact197Class.layer;
				return currate + impact197Class.confImpact.data1 * layer;
			}
			return currate;
		}

		public static Impact197 getInstance()
		{
			if (Impact197.instance == null)
			{
				Impact197.instance = new Impact197();
			}
			return Impact197.instance;
		}
	}
}
