/*
 * Chains fixed damage outward from a dying unit that carries the growth-dot buff. TriggerDead
 * takes the first such buff's conf and builds a fresh Impact439HurtAnimParam in the shared
 * _aniParam field. TriggerDeadHurt hits each living unit near the dead one for data2 and then
 * recurses from any unit that died, so kills can spread. Every hit is recorded in that same
 * object, which is returned. Impact439HurtAnimParam replays the recorded hits in order.
 */
using System.Collections;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact439_DeadHurt: ImpactFuncInterface
	{
		private static Impact439_DeadHurt instance;
		public object TriggerDead (AbstractBattleUnit mine, BattleLogicModel model)
		{
			if(mine==null||model==null)
			{
				return null;
			}
			List<BattleBuff> battleBuffList=mine.getBuffWithType((int)ImpactType.Impact439_GrowthDot);
			if(battleBuffList==null||battleBuffList.Count==0)
			{
				return null;
			}
			// Replaced before recursion starts so hits from an earlier death do not leak into this
			// result.
			_aniParam=new Impact439HurtAnimParam();
			ConfImpact confImpact=battleBuffList[0].getConf();
			TriggerDeadHurt(mine,model,confImpact);
			return _aniParam;
		}
		
		/// <summary>
		/// Recursive: units already dead or at 0 HP are skipped, so a unit killed earlier in the
		/// chain is not hit again or used to restart it.
		/// </summary>
		private void TriggerDeadHurt(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact confImpact)
		{
			List<AbstractBattleUnit> nearbyUnitList=mine.getNearTarget(false);
			if(nearbyUnitList==null)
			{
				return;
			}
			for(int nearbyUnitIndex=0;nearbyUnitIndex<nearbyUnitList.Count;nearbyUnitIndex++)
			{
				AbstractBattleUnit nearbyUnit=nearbyUnitList[nearbyUnitIndex];
				if(nearbyUnit.isDead()||nearbyUnit.Hp<=0)
				{
					continue;
				}
				int realDamage = confImpact.data2;
				HurtParam hurtParam=new HurtParam();
				hurtParam.damage=realDamage;
				hurtParam.realDamage=0;
				hurtParam.playAnimDamage=0;
				hurtParam.isSpecialSkill=true;
				nearbyUnit.Hurt(hurtParam);
				// Runs the death routine on each hit unit right after Hurt, before the death check
				// below.
				nearbyUnit.BattleUnitDead(true);
				// The two locals swap names, but the net mapping matches the other impacts: damage
				// gets playAnimDamage and playDamage gets realDamage.
				int playAnimDamage=hurtParam.realDamage;
				realDamage=hurtParam.playAnimDamage;
				HurtDataAnimParam hurtDataAnimParam=new HurtDataAnimParam
				{
					damage=realDamage,
					playDamage=playAnimDamage,
					BattleUnitHurtAnimParam=nearbyUnit.MBattleUnitHurtAnimParam,
					hurtTarget=BattleLogic.BattleUnitSnapshot.Allocate(nearbyUnit),
					confImpact=confImpact,
					hurtIcon=confImpact.buffIcon,
					
				};
				_aniParam?.hurtAnimParamList.Add(hurtDataAnimParam);
				if(nearbyUnit.isDead()||nearbyUnit.Hp<=0)
				{
					TriggerDeadHurt(nearbyUnit,model,confImpact);
				}
			}
		}
		public static Impact439_DeadHurt getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact439_DeadHurt();
			}
			return instance;
		}
		/// <summary>
		/// Per-instance scratch result shared by the recursive calls on the singleton; TriggerDead
		/// replaces it on each call.
		/// </summary>
		private Impact439HurtAnimParam _aniParam = new Impact439HurtAnimParam();
	}
	
	
	public class Impact439HurtAnimParam: AnimParamBase
	{
		
		/// <summary>
		/// Hits whose view unit cannot be found are skipped while the rest still play; all entries
		/// are shown in the same frame.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if(hurtAnimParamList==null||hurtAnimParamList.Count==0)
			{
				yield break;
			}
			for(int hurtAnimParamIndex=0;hurtAnimParamIndex<hurtAnimParamList.Count;hurtAnimParamIndex++)
			{
				HurtDataAnimParam hurtDataAnimParam=hurtAnimParamList[hurtAnimParamIndex];
				BattleHuman battleHuman=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
				if(battleHuman==null)
				{
					continue;
				}
				battleHuman.SyncWithLogic(hurtDataAnimParam.hurtTarget);
				if(hurtDataAnimParam.BattleUnitHurtAnimParam!=null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam));
				}
				battleHuman.GetUI().buffHurt(hurtDataAnimParam.playDamage,hurtDataAnimParam.damage,null,hurtDataAnimParam.hurtIcon,0,true);
				battleHuman?.GetUI().RefreshHp(0,false);
				battleHuman?.HurtMovie(null,null,null,null);
			}
			yield break;
		}
		
		public List<HurtDataAnimParam> hurtAnimParamList=new List<HurtDataAnimParam>();
	}
}
