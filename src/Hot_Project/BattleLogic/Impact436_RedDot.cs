/*
 * Handles the red-dot damage impact in two modes and computes its extra damage for battle logic
 * and for display. Execute deals the flat damage of a buff conf whose data6 is 0, while Execute2
 * looks on the target for a buff of this type whose conf data6 is 1 and picks its damage from the
 * attacker's relation. Both call target.Hurt and resets nothing except the buff's round in
 * Execute2. Each returns an Impact436AnimParam that replays the hit later on the view side, or
 * null when nothing happened. GetExtraDotDamage and GetExtraDotDamageDesc share one counting rule
 * but read opposite sides from different sources.
 */
using System.Collections;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
	public class Impact436_RedDot: ImpactFuncInterface
	{
		private static Impact436_RedDot instance;
		public object Execute (AbstractBattleUnit target, ConfImpact config)
		{
			// Returns null for missing input, a dead target, or a conf with data6 other than 0,
			// which is the mode Execute2 handles.
			if(target==null||config==null)
			{
				return null;
			}
			if(target.Hp<=0||target.isDead())
			{
				return null;
			}
			if(config.data6!=0)
			{
				return null;
			}
			List<BattleBuff> battleBuffList=target.getBuffWithType((int)ImpactType.Impact436_RedDot);
			// The buff list only gates the hit; the damage comes from the passed config, not from
			// any buff's conf.
			if(battleBuffList!=null&&battleBuffList.Count>0)
			{
				int realDamage=config.data2;
				HurtParam hurtParam=new HurtParam();
				hurtParam.damage=realDamage;
				// Both outputs are zeroed so the animation gets what Hurt writes back, or 0 if it
				// writes nothing.
				hurtParam.realDamage=0;
				hurtParam.playAnimDamage=0;
				hurtParam.isSpecialSkill=true;
				target.Hurt(hurtParam);
				Impact436AnimParam impact436AnimParam=new Impact436AnimParam();
				// The snapshot is taken after Hurt, so the view syncs to the post-damage state.
				impact436AnimParam.hurtDataAnimParam=new HurtDataAnimParam{damage=hurtParam.playAnimDamage,playDamage=hurtParam.realDamage,confImpact=config,BattleUnitHurtAnimParam=target.MBattleUnitHurtAnimParam,hurtTarget=BattleLogic.BattleUnitSnapshot.Allocate(target)};
				impact436AnimParam.ConfImpact=config;
				return impact436AnimParam;
			}
			return null;
		}
		/// <summary>
		/// Triggered by an attacker (mine) on a target that carries the buff; both must be alive.
		/// </summary>
		public object Execute2 (AbstractBattleUnit target, AbstractBattleUnit mine)
		{
			if(target==null||target.Hp<=0||target.isDead())
			{
				return null;
			}
			if(mine==null||mine.Hp<=0||mine.isDead())
			{
				return null;
			}
			List<BattleBuff> battleBuffList=target.getBuffWithType((int)ImpactType.Impact436_RedDot);
			if(battleBuffList==null||battleBuffList.Count<=0)
			{
				return null;
			}
			BattleBuff redConditionBuff=null;
			// Only the first buff whose conf has data6 == 1 is used; other buffs of this type are
			// ignored.
			for(int battleBuffListIndex=0;battleBuffListIndex<battleBuffList.Count;battleBuffListIndex++)
			{
				BattleBuff battleBuff=battleBuffList[battleBuffListIndex];
				if(battleBuff!=null)
				{
					ConfImpact battleBuffConf=battleBuff.getConf();
					if(battleBuffConf!=null&&battleBuffConf.data6==1)
					{
						redConditionBuff=battleBuff;
						break;
					}
				}
			}
			if(redConditionBuff==null)
			{
				return null;
			}
			ConfImpact redConditionConf=redConditionBuff.getConf();
			if(redConditionConf==null||redConditionConf.data6!=1)
			{
				return null;
			}
			// Damage is data4 when the attacker's relation equals data3, else data2; e.g. data3 =
			// 2, data4 = 300, data2 = 100 gives 300 for relation 2 and 100 for any other.
			int damage=(mine.getRelation()==redConditionConf.data3)?redConditionConf.data4:redConditionConf.data2;
			HurtParam hurtParam=new HurtParam();
			hurtParam.damage=damage;
			hurtParam.realDamage=0;
			hurtParam.playAnimDamage=0;
			hurtParam.isSpecialSkill=true;
			target.Hurt(hurtParam);
			// Resets the triggering buff's round count after the hit lands.
			redConditionBuff.resetRound();
			Impact436AnimParam impact436AnimParam=new Impact436AnimParam();
			impact436AnimParam.SameTimeShow=new AnimParam4SameTimeShow();
			impact436AnimParam.hurtDataAnimParam=new HurtDataAnimParam{damage=hurtParam.playAnimDamage,playDamage=hurtParam.realDamage,confImpact=redConditionConf,BattleUnitHurtAnimParam=target.MBattleUnitHurtAnimParam,hurtTarget=BattleLogic.BattleUnitSnapshot.Allocate(target)};
			impact436AnimParam.ConfImpact=redConditionConf;
			// Buff-state refresh for the target, played alongside the hurt display through
			// SameTimeShow.
			AnimParam4Buffs animParam4Buffs=new AnimParam4Buffs();
			animParam4Buffs.Allocate(target);
			impact436AnimParam.SameTimeShow.Add(animParam4Buffs);
			return impact436AnimParam;
		}
		/// <summary>
		/// Sums data1 once for each unit on the target's opposing side whose relation equals data3.
		/// For example, with data1 = 50 and two heroes matching data3, a monster target gets 100.
		/// Dead units are not filtered here.
		/// </summary>
		public int GetExtraDotDamage (BattleLogicModel model, AbstractBattleUnit target, ConfImpact config)
		{
			if(target==null||config==null||model==null)
			{
				return 0;
			}
			int result=0;
			if(target.isMonster())
			{
				List<BattleHero> battleHeroList=model.getAllHeros();
				for(int i=0;i<battleHeroList.Count;i++)
				{
					if(config.data3==battleHeroList[i].getRelation())
					{
						result+=config.data1;
					}
				}
			}
			else
			{
				List<BattleMonster> battleMonsterList=model.getEnemies();
				for(int i=0;i<battleMonsterList.Count;i++)
				{
					if(config.data3==battleMonsterList[i].getRelation())
					{
						result+=config.data1;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Same sum as GetExtraDotDamage, but it decides the side from the view unit's IsEnemy and
		/// reads the model through the render bridge, returning 0 when no model is available.
		/// </summary>
		public int GetExtraDotDamageDesc (BattleHuman target, ConfImpact config)
		{
			if(target==null||config==null)
			{
				return 0;
			}
			BattleLogicModel battleLogicModel=HotSingleton<BattleRenderBridge>.Instance.GetBattleLogicModel();
			if(battleLogicModel==null)
			{
				return 0;
			}
			int result=0;
			if(target.IsEnemy)
			{
				List<BattleHero> battleHeroList=battleLogicModel.getAllHeros();
				for(int i=0;i<battleHeroList.Count;i++)
				{
					if(config.data3==battleHeroList[i].getRelation())
					{
						result+=config.data1;
					}
				}
			}
			else
			{
				List<BattleMonster> battleMonsterList=battleLogicModel.getEnemies();
				for(int i=0;i<battleMonsterList.Count;i++)
				{
					if(config.data3==battleMonsterList[i].getRelation())
					{
						result+=config.data1;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Created on first call and reused afterwards.
		/// </summary>
		public static Impact436_RedDot getInstance ()
		{
			if(instance==null)
			{
				instance = new Impact436_RedDot();
			}
			return instance;
		}
		public class Impact436AnimParam: AnimParamBase
		{
			public HurtDataAnimParam hurtDataAnimParam;
			public ConfImpact ConfImpact;
			public AnimParam4SameTimeShow SameTimeShow;
			public override IEnumerator ExecuteAnim()
			{
				// A missing view unit ends the coroutine early, so SameTimeShow is skipped as
				// well.
				if(hurtDataAnimParam!=null&&hurtDataAnimParam.BattleUnitHurtAnimParam!=null)
				{
					BattleHuman battleHuman=HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
					if(battleHuman==null)
					{
						yield break;
					}
					battleHuman.SyncWithLogic(hurtDataAnimParam.hurtTarget);
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam,ConfImpact));
					battleHuman?.GetUI().skillHurt(ConfImpact,ConfImpact.hitNum,ConfImpact.hitTime,ConfImpact.delayTime,hurtDataAnimParam.damage,hurtDataAnimParam.playDamage,null,null,ConfImpact.buffIcon,"");
					battleHuman?.GetUI().RefreshHp(0,false);
					battleHuman?.HurtMovie(null,null,null,null);
				}
				// Started as its own coroutine so it runs at the same time as the hurt display
				// rather than after it.
				if(SameTimeShow!=null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
				}
				yield break;
			}
		}
		
	}
}
