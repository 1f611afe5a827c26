/*
 * Grants power to a living unit that holds a spell-resist buff of this type. The amount is a
 * percentage of the unit's max power from the buff's data1, using integer division: max 1000 and
 * data1 15 give 150. getAddPower may then adjust it before it is applied, and the returned
 * AnimParam4PowerRefresh tells the view whether to animate a gain or a loss.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact437_SpellResistAddPower: ImpactFuncInterface
	{
		private static Impact437_SpellResistAddPower instance;
		public object Execute (AbstractBattleUnit mine, BattleLogicModel model)
		{
			if(mine==null||model==null)
			{
				return null;
			}
			if(mine.Hp<=0||mine.isDead())
			{
				return null;
			}
			BattleBuff battleBuff=mine.GetResistBuff((int)ImpactType.Impact437_SpellResistAddPower);
			if(battleBuff==null)
			{
				return null;
			}
			
			int powerAdd=mine.getMaxPower()*battleBuff.getConf().data1/100;
			
			powerAdd=BattleLogicUtils.getAddPower(mine,powerAdd,model);
			
			mine.AddPower(powerAdd);
			AnimParam4PowerRefresh animParam4PowerRefresh=new AnimParam4PowerRefresh();
			animParam4PowerRefresh.target=BattleLogic.BattleUnitSnapshot.Allocate(mine);
			animParam4PowerRefresh.powerAdd=powerAdd;
			// The adjusted value can be negative, and then the view plays a power reduction.
			animParam4PowerRefresh.isNeedReducePower=powerAdd<0;
			return animParam4PowerRefresh;
		}
		public static Impact437_SpellResistAddPower getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact437_SpellResistAddPower();
			}
			return instance;
		}
		
	}
}
