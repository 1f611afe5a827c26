/*
 * Runs a reversal-resist effect for each living hero and enemy that holds a resist buff of this
 * type, and collects one animation result per effect. When the buff's data2 is 1, the impact whose
 * id is data1 is looked up and Impact506 clears a random debuff from one randomly chosen living
 * friend. Any other data2 grants data1 percent of max power through getAddPower. The list is
 * empty, not null, when no unit acts.
 */
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact442ReversalResist : ImpactFuncInterface
	{
		public static List<System.Object> Execute(BattleLogicModel model)
		{
			if(model==null)
			{
				return null;
			}
			List<System.Object> result=new List<System.Object>();
				
			List<AbstractBattleUnit> abstractBattleUnits=model.getAliveHerosHuman();
			// Heroes come first, so effects are produced and their random rolls drawn in
			// hero-then-enemy order.
			abstractBattleUnits.AddRange(model.getAliveEnemiesHuman());
			for(int i=0;i<abstractBattleUnits.Count;i++)
			{
				AbstractBattleUnit target=abstractBattleUnits[i];
				BattleBuff battleBuff=target.GetResistBuff((int)ImpactType.Impact442_ReversalResist);
				if(battleBuff==null)
				{
					continue;
				}
				ConfImpact confImpact=battleBuff.getConf();
				if(confImpact==null)
				{
					continue;
				}
				if(confImpact.data2==1)
				{
					ConfImpact realExecuteImpact=ConfImpact.Get(confImpact.data1);
					if(realExecuteImpact!=null)
					{
						List<AbstractBattleUnit> friendAbstractBattleUnitList=model.getAliveFriend(target);
						if(friendAbstractBattleUnitList!=null&&friendAbstractBattleUnitList.Count>0)
						{
							// The index comes from the battle's seeded RANDOM_HIT stream, in the
							// range 0 to Count - 1.
							int randomFriendIndex=model.rand.nextInt(model,friendAbstractBattleUnitList.Count,BattleRandomType.RANDOM_HIT);
							AbstractBattleUnit randomFriend=friendAbstractBattleUnitList[randomFriendIndex];
							object clearRandomDebuffObject=Impact506_ClearRandomDebuff.getInstance().Execute(randomFriend,realExecuteImpact,model);
							if(clearRandomDebuffObject!=null)
							{
								result.Add(clearRandomDebuffObject);
							}
						}
					}
				}
				else
				{
					// Integer division, e.g. max 1000 and data1 25 give 250 before getAddPower
					// adjusts it.
					int powerAdd=target.getMaxPower()*battleBuff.getConf().data1/100;
			
					powerAdd=BattleLogicUtils.getAddPower(target,powerAdd,model);
					target.AddPower(powerAdd);
					AnimParam4PowerRefresh animParam4PowerRefresh=new AnimParam4PowerRefresh();
					animParam4PowerRefresh.target=BattleLogic.BattleUnitSnapshot.Allocate(target);
					animParam4PowerRefresh.powerAdd=powerAdd;
					animParam4PowerRefresh.isNeedReducePower=powerAdd<0;
					result.Add(animParam4PowerRefresh);
				}
			}
			return result;
		}
	}
}
