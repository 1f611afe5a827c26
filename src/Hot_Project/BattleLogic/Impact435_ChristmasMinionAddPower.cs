
/*
 * When a specific minion is added, changes the owning unit's power once per round according to a
 * resist buff of this type, and returns a power-refresh animation parameter.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact435_ChristmasMinionAddPower : ImpactFuncInterface
	{
		private static Impact435_ChristmasMinionAddPower instance;

		/// <summary>
		/// 添加随从之后判断是否要增加或者减少雷点
		/// </summary>
		/// <param name="addMinion">添加的随从</param>
		/// <param name="mine">主体</param>
		/// <param name="model"></param>
		/// <returns></returns>
		public object TriggerAddMinion(BattleMinion addMinion, AbstractBattleUnit mine, BattleLogicModel model)
		{
			if (addMinion == null || mine == null || model == null)
			{
				return null;
			}

			if (mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}

			// The trigger round is stored on the unit, so a second matching minion in the same
			// round does nothing.
			if (model.roundTimes == mine.GetBuffTriggerRound(ImpactType.Impact435_AddMinionTriggerAddPower))
			{
				return null;
			}

			BattleBuff buff = model.GetResistBuff(ImpactType.Impact435_AddMinionTriggerAddPower, mine);
			if (buff == null)
			{
				return null;
			}

			// data1 must equal the added minion's config id.
			if (buff.conf.data1 != addMinion.getConfId())
			{
				return null;
			}

			// The round is marked before the amount is computed, so even a zero change uses up
			// this round.
			mine.SetBuffTriggerRound(ImpactType.Impact435_AddMinionTriggerAddPower, model.roundTimes);
			Utils.TryGetValue(buff.getConf().rate, buff.getLevel() - 1, out int cofRahe);
			Utils.TryGetValue(buff.getConf().num, buff.getLevel() - 1, out int cofNum);
			// This uses integer arithmetic: max power 200, rate 10 and num 5 give 20 + 5 = 25.
			int v = mine.getMaxPower() * cofRahe / 100 + cofNum;

			int adjustV = BattleLogicUtils.getAddPower(mine, v, model);
			mine.AddPower(adjustV);

			// A negative adjusted change sets isNeedReducePower.
			return new AnimParam4PowerRefresh
			{
				target = BattleUnitSnapshot.Allocate(mine),
				powerAdd = adjustV,
				isNeedReducePower = adjustV < 0
			};
		}

		public static Impact435_ChristmasMinionAddPower getInstance()
		{
			if (instance == null)
			{
				instance = new Impact435_ChristmasMinionAddPower();
			}

			return instance;
		}
	}
}
