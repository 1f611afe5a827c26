/*
 * Grants power to a living target that holds a buff of this type, found through the model's
 * GetResistBuff. The amount is data1 percent of max power plus the flat data2: max 800, data1 10,
 * data2 20 give 100. It is passed through getAddPower before it is applied.
 */
namespace Hot_Project.BattleLogic
{
	public class Impact440_DotAddPower: ImpactFuncInterface
	{
		private static Impact440_DotAddPower instance;
		public object Execute (AbstractBattleUnit target, BattleLogicModel model)
		{
			if(target==null||model==null)
			{
				return null;
			}
			if(target.isDead()||target.Hp<=0)
			{
				return null;
			}
			BattleBuff battleBuff=model.GetResistBuff(ImpactType.Impact440_DotAddPower,target);
			if(battleBuff==null)
			{
				return null;
			}
			ConfImpact confImpact=battleBuff.getConf();
			int powerAdd=target.getMaxPower()*confImpact.data1/100+confImpact.data2;
			
			powerAdd=BattleLogicUtils.getAddPower(target,powerAdd,model);
			// Applied before the check below, so a zero or negative result still reaches AddPower
			// but produces no animation.
			target.AddPower(powerAdd);
			if(powerAdd<=0)
			{
				return null;
			}
			AnimParam4PowerRefresh animParam4PowerRefresh=new AnimParam4PowerRefresh();
			animParam4PowerRefresh.target=BattleLogic.BattleUnitSnapshot.Allocate(target);
			animParam4PowerRefresh.powerAdd=powerAdd;
			animParam4PowerRefresh.isNeedReducePower=false;
			return animParam4PowerRefresh;
		}
		public static Impact440_DotAddPower getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact440_DotAddPower();
			}
			return instance;
		}
		
	}
}
