/*
 * Punishes a unit whose power is full when it holds a DAMAGE_POWER_FULL buff. It runs Impact99 to
 * check debuff resistance, drains a share of the unit's power unless resisted, and deals damage
 * scaled from the buff caster's attack. When damage shows it adds an Impact102 reaction.
 * CheckAddPowerBuff only runs this for the side whose round it is. Impact44AnimParam plays the
 * recorded effects one after another. Each effect starts its side animations, plays the power
 * drop, waits 0.16 s, then updates the silence UI and shows the hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project.BattleLogic
{
	public class Impact44: ImpactFuncInterface
	{
		private static Impact44 instance;
		/// <summary>
		/// Always returns an Impact44AnimParam; when power is not full or no matching buff exists
		/// its list is empty and only the snapshot is set.
		/// </summary>
		public  object LogicFun(AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model){
			Impact44AnimParam impact44AnimParam= new Impact44AnimParam();
			impact44AnimParam.Impact44BuffAnimParamList = new List<Impact44AnimParam.Impact44BuffAnimParam>();
			// A max power of 0 never counts as full, so units without power are skipped.
			if(t.getMaxPower()>0&&t.getPower()>=t.getMaxPower())
			{
				List<BattleBuff> buffList = t.getBuffs();
				// Only the first DAMAGE_POWER_FULL buff acts because of the break below.
				for(int i=0;i<buffList.Count;i++)
				{
					BattleBuff battleBuff=buffList[i];
					Impact44AnimParam.Impact44BuffAnimParam impact44BuffAnimParam = new Impact44AnimParam.Impact44BuffAnimParam();
					impact44BuffAnimParam.ConfImpact=battleBuff.getConf();
					if (battleBuff.getType() == (int)ImpactType.DAMAGE_POWER_FULL) {
						bool isDebuffResist=false;
						object impact99Object=Impact99.getInstance().Execute(-1,-1,false,-1,t,confImpact,out isDebuffResist);
						// A resisted debuff skips only the power drain; the damage below still
						// applies.
						if(!isDebuffResist)
						{
							// Drain is data1 percent of max power, e.g. data1 50 of 200 gives 100;
							// the float is truncated for reducePower but kept as is for the
							// animation.
							float reducePower = (battleBuff.getConf().data1 / 100.0f) * (t.getMaxPower());
							t.reducePower((int)reducePower);
							impact44BuffAnimParam.ReducePower=reducePower;
							Impact99AnimParam impact99AnimParam=impact99Object as Impact99AnimParam;
							if(impact99AnimParam!=null)
							{
								impact44BuffAnimParam.sameTimeShow.Add(impact99AnimParam);
							}
						}
						// Caster attack times rate[level - 1] percent plus num[level - 1]; e.g.
						// attack 1000, rate 120, num 50 gives 1250.
						int damage=(int)( BattleLogicUtils.getAtk(battleBuff.getStartHuman(),true,true) * battleBuff.getConf().rate[battleBuff.getLevel()-1] * 0.01f ) + ( battleBuff.getConf().num[battleBuff.getLevel()-1] );
						HurtParam hurtParam=new HurtParam();
						hurtParam.damage=damage;
						hurtParam.realDamage=0;
						hurtParam.playAnimDamage=0;
						hurtParam.isSpecialSkill=true;
						t.Hurt(hurtParam);
						impact44BuffAnimParam.hurtDataAnim=new HurtDataAnimParam(){damage=hurtParam.playAnimDamage,playDamage=hurtParam.realDamage,confImpact=confImpact,BattleUnitHurtAnimParam=t.MBattleUnitHurtAnimParam};
						int realDamage=hurtParam.realDamage;
						damage=hurtParam.playAnimDamage;
						impact44BuffAnimParam.PlayDamage=realDamage;
						impact44BuffAnimParam.Damage=damage;
						// Impact102 is triggered only when the damage shown after Hurt is
						// positive.
						if(damage>0)
						{
							Impact102AnimParam impact102AnimParam=Impact102.getInstance().Execute(-1,-1,false,t,null,1,model) as Impact102AnimParam;
							if(impact102AnimParam!=null)
							{
								impact44BuffAnimParam.sameTimeShow.Add(impact102AnimParam);
							}
						}
						impact44AnimParam.Impact44BuffAnimParamList.Add(impact44BuffAnimParam);
						break;
					}
				}
			}
			// Snapshot taken after all changes so the view syncs to the final state.
			impact44AnimParam.t=BattleLogic.BattleUnitSnapshot.Allocate(t);
			return impact44AnimParam;
		}
		public static object CheckAddPowerBuff (AbstractBattleUnit t, BattleLogicModel model)
		{
			object result=null;
			// Returns null when t is not on the side whose round it is.
			if(!model.roundType)//玩家回合触发效果
			{
				if(!t.isMonster())
				{
					result=getInstance().LogicFun(t,null,1,null,model);
				}
			}
			else//怪物回合充能触发效果
			{
				if(t.isMonster())
				{
					result=getInstance().LogicFun(t,null,1,null,model);
				}
			}
			return result;
		}
		public static Impact44 getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact44();
			}
			return instance;
		}
	}
	public class Impact44AnimParam: BaseBattleImpactAnimParam
	{
		public List<Impact44AnimParam.Impact44BuffAnimParam> Impact44BuffAnimParamList;
		public override IEnumerator ExecuteAnim(){
			BattleHuman target=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
			if(target==null)
			{
				yield break;
			}
			target.SyncWithLogic(t);
			// Entries are awaited one by one, so each finishes before the next starts.
			for(int i=0;i<Impact44BuffAnimParamList.Count;i++)
			{
				Impact44BuffAnimParam impact44BuffAnimParam=Impact44BuffAnimParamList[i];
				yield return impact44BuffAnimParam.ExecuteAnim(target);
			}
		}
		
		public class Impact44BuffAnimParam{
			public float ReducePower;
			public ConfImpact ConfImpact;
			public int PlayDamage;
			public int Damage;
			public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
			public HurtDataAnimParam hurtDataAnim;
			public IEnumerator ExecuteAnim(BattleHuman target)
			{
				if(target==null)
				{
					yield break;
				}
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
				if(ReducePower>0)
				{
					target.reducePowerMovie((int)ReducePower);
				}
				// Short pause between the power drop and the silence-UI update and hit display.
				yield return new WaitForSeconds(0.16f);
				target.RemoveSiliceBuffUINum();
				if (!target.IsSiliceUI)
				{
					target.ShowSilenceUI(false);
				}
				if(hurtDataAnim!=null&&hurtDataAnim.BattleUnitHurtAnimParam!=null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam,ConfImpact));
					target?.GetUI().skillHurt(ConfImpact,ConfImpact.hitNum,ConfImpact.hitTime,ConfImpact.delayTime,hurtDataAnim.damage,hurtDataAnim.playDamage,null,null,ConfImpact.buffIcon,"");
					target?.GetUI().RefreshHp(0,false);
					target?.HurtMovie(null,null,null,null);
				}
			}
		}
		
	}
	
}
