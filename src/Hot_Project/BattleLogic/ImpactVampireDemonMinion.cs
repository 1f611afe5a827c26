/*
 * Lets a vampire demon minion drain a fixed amount of HP from a living target a limited number of
 * times. It first checks that the minion is alive, is a demon of type VampireDemonMinion and has a
 * config. It then counts the use and deals config.data1 true damage with the config's icon through
 * ImpactRealHurt. Finally it heals the minion by the same amount without a movie and queues a
 * minion HP refresh after the hit.
 */
namespace Hot_Project.BattleLogic
{

	public class ImpactVampireDemonMinion : ImpactFuncInterface
	{
		private static ImpactVampireDemonMinion instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model)
		{
			if (model == null)
			{
				return null;
			}
			if (target == null || target.Hp <= 0 || target.isDead())
			{
				return null;
			}
			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}
			if (!mine.isMinion())
			{
				return null;
			}
			BattleMinion battleMinion = mine as BattleMinion;
			if (battleMinion == null)
			{
				return null;
			}
			if (!battleMinion.IsDemon)
			{
				return null;
			}
			if (battleMinion.MinionSpecialType != BattleMinionSpecialType.VampireDemonMinion)
			{
				return null;
			}
			HotConfMinion config = battleMinion.config;
			if (config == null)
			{
				return null;
			}
			int countNum = battleMinion.getCountNum();
			// data2 caps the uses: with data2 3, counts 0, 1 and 2 trigger, and the fourth call
			// returns null.
			if (countNum >= config.data2)
			{
				return null;
			}
			ImpactVampireDemonMinionAnimParam impactVampireDemonMinionAnimParam = new ImpactVampireDemonMinionAnimParam
			{
				SameTimeShow = new AnimParam4SameTimeShow()
			};
			// The count rises before the damage is dealt, so the use is spent even if the hurt
			// result is null.
			battleMinion.setCountNum(++countNum);
			int value = config.data1;
			ConfImpact confImpact = ConfImpact.Get(11);
			object hurtParam = ImpactRealHurt.getInstance().Execute(target, confImpact, value, true, HurtSource.HurtSkill, config.icon);
			// The heal is data1 itself, not the damage that Hurt actually dealt.
			battleMinion.recoverNoMovie(value, RecoverType.RecoverSkill);
			if (hurtParam != null)
			{
				impactVampireDemonMinionAnimParam.SameTimeShow.Add(hurtParam);
			}
			// The refresh is added after the hit, so the minion's HP bar update plays in the same
			// group.
			impactVampireDemonMinionAnimParam.SameTimeShow.Add(new AnimParam4MinionRefreshHp
			{
				target = BattleMinionSnapshot.Allocate(battleMinion)
			});
			return impactVampireDemonMinionAnimParam;
		}
		
		public static ImpactVampireDemonMinion getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactVampireDemonMinion();
			}
			return instance;
		}
	}
}
