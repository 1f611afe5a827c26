/*
 * Handles the daftness buff: damage that a buffed unit deals to itself, and a round reset for
 * monsters. The two hurt methods share one rule: data1 percent of the unit's own Atk, adjusted by
 * getDamageModifyValue with the unit as both source and target, then capped at data2. A hit that
 * kills the unit calls Impact446 with the same buff, and its result is queued to play alongside.
 * ExecuteFriendGetHurt applies this to every matching living hero, ExecuteEnemyGetHurt to a single
 * target, and each returns an animation object that replays the recorded hits.
 */
using System.Collections;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact445_DaftnessBuff: ImpactFuncInterface
	{
		private static Impact445_DaftnessBuff instance;
		/// <summary>
		/// Returns null when no hero is alive; otherwise returns a result even when no hero
		/// matches, with an empty hit list.
		/// </summary>
		public object ExecuteFriendGetHurt (BattleLogicModel model,int battleGridItemType)
		{
			List<BattleLogic.AbstractBattleUnit> battleHeroList=model.getAliveHerosHuman();
			if(battleHeroList==null||battleHeroList.Count==0)
			{
				return null;
			}
			Impact445FriendGetHurtAnimParam impact445FriendGetHurtAnimParam=new Impact445FriendGetHurtAnimParam();
			for(int battleHeroIndex=0;battleHeroIndex<battleHeroList.Count;battleHeroIndex++)
			{
				BattleLogic.AbstractBattleUnit battleUnit=battleHeroList[battleHeroIndex];
				if(battleUnit==null||battleUnit.Hp==0||battleUnit.isDead())
				{
					continue;
				}
				// Only heroes whose relation equals the given grid item type are hit.
				if(battleUnit.getRelation()!=battleGridItemType)
				{
					continue;
				}
				BattleLogic.BattleBuff battleBuff=battleUnit.getBuffWithType((int)ImpactType.Impact445_DaftnessBuff,0,false);
				if(battleBuff==null)
				{
					continue;
				}
				ConfImpact battleBuffConf=battleBuff.getConf();
				if(battleBuffConf==null)
				{
					continue;
				}
				// E.g. Atk 500 with data1 40 gives 200; with data2 = 150 the cap brings it to 150.
				int maxDamage=battleBuffConf.data2;
				int actualDamage=(int)(battleBuffConf.data1*battleUnit.Atk/100.0f);//实际伤害
				actualDamage=BattleLogicUtils.getDamageModifyValue(battleUnit,actualDamage,battleUnit,false,true,false);
				// Only an upper bound is applied, so a modified value below zero passes through
				// unchanged.
				if(actualDamage>=maxDamage)
				{
					actualDamage=maxDamage;
				}
				HurtParam friendHurtParam=new HurtParam();
				friendHurtParam.damage=actualDamage;
				friendHurtParam.realDamage=0;
				friendHurtParam.playAnimDamage=0;
				friendHurtParam.isSpecialSkill=true;
				battleUnit.Hurt(friendHurtParam);
				if(battleUnit.Hp<=0||battleUnit.isDead())//死亡后的回调从这里进
				{
					object killAddPowerObject=Impact446_DaftnessKillAddPower.getInstance().Execute(battleBuff,model);
					if(killAddPowerObject!=null)
					{
						impact445FriendGetHurtAnimParam.sameTimeShow.Add(killAddPowerObject);
					}
				}
				HurtDataAnimParam friendHurtDataAnimParam=new HurtDataAnimParam{damage=friendHurtParam.playAnimDamage,playDamage=friendHurtParam.realDamage,confImpact=battleBuffConf,BattleUnitHurtAnimParam=battleUnit.MBattleUnitHurtAnimParam,hurtTarget=BattleLogic.BattleUnitSnapshot.Allocate(battleUnit)};
				if(impact445FriendGetHurtAnimParam.hurtDataAnimList==null)
				{
					impact445FriendGetHurtAnimParam.hurtDataAnimList=new List<HurtDataAnimParam>();
				}
				impact445FriendGetHurtAnimParam.hurtDataAnimList.Add(friendHurtDataAnimParam);
			}
			return impact445FriendGetHurtAnimParam;
		}
		/// <summary>
		/// Same damage rule as ExecuteFriendGetHurt applied to one target, with no relation filter.
		/// </summary>
		public object ExecuteEnemyGetHurt (BattleLogic.AbstractBattleUnit target,BattleLogicModel model)
		{
			if(target==null)
			{
				return null;
			}
			if(target.Hp==0||target.isDead())
			{
				return null;
			}
			BattleLogic.BattleBuff battleBuff=target.getBuffWithType((int)ImpactType.Impact445_DaftnessBuff,0,false);
			if(battleBuff==null)
			{
				return null;
			}
			ConfImpact battleBuffConf=battleBuff.getConf();
			if(battleBuffConf==null)
			{
				return null;
			}
			int maxDamage=battleBuffConf.data2;
			Impact445EnemyGetHurtAnimParam impact445EnemyGetHurtAnimParam=new Impact445EnemyGetHurtAnimParam();
			int actualDamage=(int)(battleBuffConf.data1*target.Atk/100.0f);//实际伤害
			actualDamage=BattleLogicUtils.getDamageModifyValue(target,actualDamage,target,false,true,false);
			if(actualDamage>=maxDamage)
			{
				actualDamage=maxDamage;
			}
			HurtParam hurtParam=new HurtParam();
			hurtParam.damage=actualDamage;
			hurtParam.realDamage=0;
			hurtParam.playAnimDamage=0;
			hurtParam.isSpecialSkill=true;
			target.Hurt(hurtParam);
			if(target.Hp<=0||target.isDead())//死亡后的回调从这里进
			{
				object killAddPowerObject=Impact446_DaftnessKillAddPower.getInstance().Execute(battleBuff,model);
				if(killAddPowerObject!=null)
				{
					impact445EnemyGetHurtAnimParam.sameTimeShow.Add(killAddPowerObject);
				}
			}
			HurtDataAnimParam hurtDataAnimParam=new HurtDataAnimParam
			{
				damage=hurtParam.playAnimDamage,playDamage=hurtParam.realDamage,confImpact=battleBuffConf,BattleUnitHurtAnimParam=target.MBattleUnitHurtAnimParam,hurtTarget=BattleLogic.BattleUnitSnapshot.Allocate(target)
			};
			impact445EnemyGetHurtAnimParam.hurtDataAnim=hurtDataAnimParam;
			return impact445EnemyGetHurtAnimParam;
		}
		/// <summary>
		/// Applies only to monsters: non-monster units return null, and a living monster has its
		/// remaining rounds set to 1.
		/// </summary>
		public object ExecuteResetRound (BattleLogic.AbstractBattleUnit target)
		{
			if(target.isDead()||target.Hp<=0||target.isDead())
			{
				return null;
			}
			BattleLogic.BattleMonster battleMonster=target as BattleLogic.BattleMonster;
			if(battleMonster==null)
			{
				return null;
			}
			battleMonster.SetRemainRound(1);
			return new Impact445ResetRoundAnimParam(){Target=BattleLogic.BattleUnitSnapshot.Allocate(battleMonster)};
		}
		public static Impact445_DaftnessBuff getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact445_DaftnessBuff();
			}
			return instance;
		}
	}
	
	
	public class Impact445FriendGetHurtAnimParam: AnimParamBase
	{
		public AnimParam4SameTimeShow sameTimeShow=new AnimParam4SameTimeShow();
		public List<HurtDataAnimParam> hurtDataAnimList=new List<HurtDataAnimParam>();
		/// <summary>
		/// Entries whose hurt animation data or view unit is missing are skipped; the Impact446
		/// results start after all hits are shown and run beside them.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			for(int hurtDataAnimIndex=0;hurtDataAnimIndex<hurtDataAnimList.Count;hurtDataAnimIndex++)
			{
				HurtDataAnimParam hurtDataAnimParam=hurtDataAnimList[hurtDataAnimIndex];
				if(hurtDataAnimParam!=null)
				{
					if(hurtDataAnimParam.BattleUnitHurtAnimParam!=null)
					{
						BattleHuman battleHuman=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
						ConfImpact hurtDataConfImpact=hurtDataAnimParam.confImpact;
						if(battleHuman!=null)
						{
							battleHuman.SyncWithLogic(hurtDataAnimParam.hurtTarget);
							if(hurtDataAnimParam.BattleUnitHurtAnimParam!=null)
							{
								HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam,hurtDataConfImpact));
							}
							battleHuman?.GetUI().skillHurt(hurtDataConfImpact,hurtDataConfImpact.hitNum,hurtDataConfImpact.hitTime,hurtDataConfImpact.delayTime,hurtDataAnimParam.damage,hurtDataAnimParam.playDamage,null,null,hurtDataConfImpact.buffIcon,"");
							battleHuman?.GetUI().RefreshHp(0,false);
							battleHuman?.HurtMovie(null,null,null,null);
						}
					}
				}
			}
			if(sameTimeShow!=null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
			}
			// Yields one frame before finishing, unlike the other hurt replays, which end
			// immediately.
			yield return null;
		}
		
	}
}
