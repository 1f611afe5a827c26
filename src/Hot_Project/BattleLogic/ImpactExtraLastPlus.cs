/*
 * Copies a buff from its holder onto one random ally when canTakeEffectThisRound allows. The
 * holder itself is left out of the candidates, and the ally is picked with the model's battle
 * random under SELECT_FRIENDS. The copy goes through ImpactAddBuff with the buff's config, level,
 * starter, remaining round and passed round. The result holds the add-buff animation and a
 * snapshot of the receiving ally.
 */
namespace Hot_Project.BattleLogic
{
	using System;
	using System.Collections.Generic;
	
	public class ImpactExtraLastPlus : ImpactFuncInterface
	{
		private static ImpactExtraLastPlus instance;

		public object Execute(BattleLogicModel model, AbstractBattleUnit target, BattleBuff buff)
		{
			if (!buff.canTakeEffectThisRound(model))
			{
				return null;
			}
			// The candidates are all friends except the holder, so a holder with no other friend
			// returns null.
			List<AbstractBattleUnit> list = new List<AbstractBattleUnit>();
			List<AbstractBattleUnit> friends = target.getFriends();
			if (friends == null || friends.Count <= 0)
			{
				return null;
			}
			for (int i = 0; i < friends.Count; i++)
			{
				if (friends[i] != target)
				{
					list.Add(friends[i]);
				}
			}
			int count = list.Count;
			if (count <= 0)
			{
				return null;
			}
			ImpactExtraLastPlusAnimParam impactExtraLastPlusAnimParam = new ImpactExtraLastPlusAnimParam
			{
				AddBuffListAnimParam = new AnimParam4SameTimeShow()
			};
			// Marks the buff as used this round. This happens before the copy, so the copy
			// receives the same passedRound.
			buff.passedRound = model.roundTimes;
			// The result indexes list directly, so it has to fall in 0..count-1.
			int index = model.rand.nextInt(model, count, BattleRandomType.SELECT_FRIENDS, new object[]
			{
				-1,
				count,
				false
			});
			AbstractBattleUnit newTarget = list[index];
			object addBuff = ImpactAddBuff.getInstance().Execute(-1, -1, false, newTarget, buff.getConf(), buff.getLevel(), buff.startHuman, model, 0, 0, null, null, -1, 
			                                                                  buff.remainRound, buff.passedRound);
			if (addBuff != null)
			{
				impactExtraLastPlusAnimParam.AddBuffListAnimParam.Add(addBuff);
			}
			// The snapshot of the receiving ally is taken after the buff was added, so the view
			// syncs to the new state.
			impactExtraLastPlusAnimParam.t = BattleUnitSnapshot.Allocate(newTarget);
			return impactExtraLastPlusAnimParam;
		}
		
		public static ImpactExtraLastPlus getInstance()
		{
			if (instance == null)
			{
				instance = new ImpactExtraLastPlus();
			}
			return instance;
		}
	}
}
