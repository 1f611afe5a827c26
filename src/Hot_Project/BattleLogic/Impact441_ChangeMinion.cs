/*
 * Swaps a target's minions of one conf for minions of another. Every minion whose conf id equals
 * the buff's data1 is killed without death effects and removed. One minion of conf data2 is then
 * added per removed minion, with the same father and Inherit value. The removal death animations
 * and the add animations go into one Impact293AnimParam, and the removed ids are merged into the
 * target's AddMinionAnimParam. Nothing changes when the target is dead, has no buff of this type,
 * cannot summon, or has no minion list.
 */
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact441_ChangeMinion : ImpactFuncInterface
	{
		public static object Execute(AbstractBattleUnit target,BattleLogicModel model)
		{
			if(target==null||model==null)
			{
				return null;
			}
			if(target.isDead()||target.Hp==0)
			{
				return null;
			}
			List<BattleBuff> battleBuffList=target.getBuffWithType((int)ImpactType.Impact441_ChangeMinion);
			if(battleBuffList==null||battleBuffList.Count==0)
			{
				return null;
			}
			if(!target.isCanSummonMinion())
			{
				return null;
			}
			// Only the first buff of this type is used.
			ConfImpact battleBuffConfImpact=battleBuffList[0].getConf();
			List<BattleMinion> beforeMinionList=target.getMinionList();
			if(beforeMinionList==null)
			{
				return null;
			}
			List<int> beforeMinionIndexList=new List<int>();
			List<int> inheritList=new List<int>();
			List<AbstractBattleUnit> minionFatherList=new List<AbstractBattleUnit>();
			List<int> removeMinionIds=new List<int>();
			int beforeMinionListCount=beforeMinionList.Count;
			Impact293AnimParam impact293AnimParam=new Impact293AnimParam();
			impact293AnimParam.ConfImpact=battleBuffConfImpact;
			// Walks from the end so that removing by index leaves the indices still to be visited
			// unchanged.
			for(int beforeMinionIndex=beforeMinionListCount-1;beforeMinionIndex>=0;beforeMinionIndex--)
			{
				BattleMinion beforeMinion=beforeMinionList[beforeMinionIndex];
				if(beforeMinion.getConfId()==battleBuffConfImpact.data1)
				{
					beforeMinion.Hp=0;
					beforeMinion.MinionDeadNoEffect();
					target.removeMinion(beforeMinionIndex);
					beforeMinionIndexList.Add(beforeMinionIndex);
					// The father and Inherit lists are filled in the same order, so index i of
					// each describes the same removed minion when replacements are created.
					minionFatherList.Add(beforeMinion.father);
					removeMinionIds.Add(beforeMinion.id);
					inheritList.Add(beforeMinion.Inherit);
					
					if(beforeMinion.MBattleUnitDeadAnimParam!=null)
					{
						if(impact293AnimParam.ClearMinionListAnimParam==null)
						{
							impact293AnimParam.ClearMinionListAnimParam=new AnimParam4SameTimeShow();
						}
						impact293AnimParam.ClearMinionListAnimParam.Add(beforeMinion.MBattleUnitDeadAnimParam);
					}
				}
			}
			List<int> afterMinionIndexList=new List<int>();
			for(int changeMinionIndex=0;changeMinionIndex<beforeMinionIndexList.Count;changeMinionIndex++)
			{
				BattleMinion battleMinion=new BattleMinion(HotConfMinion.Get(battleBuffConfImpact.data2),minionFatherList[changeMinionIndex],target,model,inheritList[changeMinionIndex]);
				target.AddMinion(battleMinion);
				afterMinionIndexList.Add(changeMinionIndex);
				if(impact293AnimParam.AddMinionAnimParamList==null)
				{
					impact293AnimParam.AddMinionAnimParamList=new List<BattleUnitAddMinionAnimParam>();
				}
				// Removed ids are added without duplicates to whichever AddMinionAnimParam the
				// target holds after AddMinion.
				if(target.AddMinionAnimParam!=null)
				{
					for(int i=0;i<removeMinionIds.Count;i++)
					{
						if(!target.AddMinionAnimParam.RemoveMinionIds.Contains(removeMinionIds[i]))
						{
							target.AddMinionAnimParam.RemoveMinionIds.Add(removeMinionIds[i]);
						}
					}
				}
				impact293AnimParam.AddMinionAnimParamList.Add(target.AddMinionAnimParam);
			}
			impact293AnimParam.t=BattleLogic.BattleUnitSnapshot.Allocate(target);
			// With no matching minion this still returns a result, holding only the snapshot.
			return impact293AnimParam;
		}
	}
}
