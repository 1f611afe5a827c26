/*
 * Deals impact damage to a living target and packages the hit for replay on the view. The damage
 * is the flat data1 by default. When hasMinionDead is true it is instead data2 percent of the
 * source's attack against that target. Impact443AnimParam syncs the view unit and shows the hit
 * using the conf's buffIcon2.
 */
using System.Collections;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact443KillMinion : ImpactFuncInterface
	{
		
		public static object ExecuteRealDamage(BattleLogicModel model,AbstractBattleUnit mine,ConfImpact confImpact,AbstractBattleUnit target,bool hasMinionDead)
		{
			if(model==null||confImpact==null||target==null)
			{
				return null;
			}
			if(target.isDead()||target.Hp<=0)
			{
				return null;
			}
			HurtParam hurtParam=new HurtParam();
			hurtParam.damage=confImpact.data1;
			hurtParam.realDamage=0;
			hurtParam.playAnimDamage=0;
			hurtParam.isSpecialSkill=true;
			// E.g. attack 2000 with data2 30 gives 600; the flat data1 value is then replaced, not
			// added.
			if(hasMinionDead)
			{
				int mAtk=BattleLogicUtils.getAtk(mine,true,true,target);
				hurtParam.damage=(int)(mAtk*confImpact.data2/100.0f);
			}
			target.Hurt(hurtParam);
			return new Impact443AnimParam{hurtDataAnim=new HurtDataAnimParam{
				damage=hurtParam.playAnimDamage,
				playDamage=hurtParam.realDamage,
				confImpact=confImpact,
				BattleUnitHurtAnimParam=target.MBattleUnitHurtAnimParam,
				hurtTarget=BattleUnitSnapshot.Allocate(target)}
			};
		}
	}
	
	public class Impact443AnimParam: AnimParamBase
	{
		public HurtDataAnimParam hurtDataAnim;
		/// <summary>
		/// Does nothing when the hit data or the view unit is missing.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (hurtDataAnim != null)
			{
				BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnim.hurtTarget);
				ConfImpact confImpact=hurtDataAnim.confImpact;
				if (target != null)
				{
					target.SyncWithLogic(hurtDataAnim.hurtTarget);
					if (hurtDataAnim.BattleUnitHurtAnimParam != null)
					{
						HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam,confImpact));
					}
					target.GetUI().skillHurt(confImpact,confImpact.hitNum,confImpact.hitTime,confImpact.delayTime,hurtDataAnim.damage,hurtDataAnim.playDamage,null,null,confImpact.buffIcon2,"");
					target.GetUI().RefreshHp(0,false);
					target.HurtMovie(null);
				}
			}
			yield break;
		}
	}
}
