/*
 * Plays a heal result through one of four exclusive branches: cure turned to damage, heal
 * backlash, impact-350 cure, or an ordinary heal. The two damage branches sync the hurt unit, fire
 * the hurt animation and damage numbers with their own impact config, then play the hit motion;
 * the cure branches sync or set HP and refresh the bar. Each branch ends by awaiting the base
 * recursion, and a missing unit ends the whole coroutine early. The troop-talent heal popup
 * follows only the cure branches, and a special minion's death effects start last.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    public class BattleUnitRecoverAnimParam : AnimParam4Recursion
    {
		public BattleUnitPos target;
		/// <summary>
		/// When set, the ordinary heal branch uses this snapshot's full state instead of target
		/// plus hp.
		/// </summary>
		public BattleUnitSnapshot buffTarget;
        public int RealRecover;
		/// <summary>
		/// HP applied directly in the ordinary branch when no buffTarget is given.
		/// </summary>
		public int hp;
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public Impact47AnimParam MImpact47AnimParam;
		public bool IsSuccessResetByImpact450;
		public bool IsCureToDamage;
		public ConfImpact confImpact292;//IsCureToDamage 为true 所用的参数,damage 用的是 attack 的表现
		public bool isTreatBacklash; //治疗反噬
		public bool isImpact350Cure;

		public ConfImpact confTroopTalentSkill7;//855 技能的buff表ˇ，target为多例，的目标它治疗回血飘字
		public int troopTalnetSkill7RecoverHp;//855 技能的回血值
		public ConfImpact confImpact352; //治疗反噬的时候用的
		public int realDamage; //真实数值， 治疗反噬用的
		public int animDamage; //表现数值， 治疗反噬用的
		public BattleUnitSnapshot hurtTarget; //受伤的目标， 主要是马利奥拿 硬币给自己加血受伤
		public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;

		public BattleUnitSnapshot impact350CureTarget;
		public SpecialDemonMinionDeadAnimParam specialDemonMinionDeadAnimParam;//法力泉被消灭，触发他的禁区治疗，这个里面包含了法力泉的技能释放表现以及加值。


        public override System.Collections.IEnumerator ExecuteAnim()
        {
			if (IsCureToDamage) //怨气贯穿 
			{
				// A missing hurt unit ends the coroutine, so the talent popup and the
				// special-minion effects below are skipped as well.
				BattleHuman hurtHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (hurtTarget);
                if (hurtHuman == null)
                {
					yield break;
                }


                if (MImpact47AnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MImpact47AnimParam.ExecuteAnim());
                } 
				if(sameTimeShow != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
				}
				// The sync comes before the hurt animation and the HP-bar refresh, so both run on
				// the updated unit.
				hurtHuman.SyncWithLogic (hurtTarget);


				// Started as a separate coroutine, so the damage numbers and hit motion below
				// appear at once rather than after the hurt animation.
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(BattleUnitHurtAnimParam,confImpact292));


				if (BattleUnitHurtAnimParam != null && hurtHuman != null) { //显示伤害数值
					hurtHuman.GetUI().skillHurt(confImpact292, confImpact292.hitNum, confImpact292.hitTime, confImpact292.delayTime, animDamage, realDamage,null, null, confImpact292.buffIcon,"");

				}
				//显示伤害

				if (hurtHuman != null) {
					hurtHuman.GetUI().RefreshHp(0);
				}

				if (hurtHuman != null) {
					hurtHuman.HurtMovie(null,null,null);
					
				}
				// Awaiting the base recursion is the last step of this branch; the talent popup
				// below is then skipped because IsCureToDamage is true.
				yield return base.ExecuteAnim ();
			}
			else if(isTreatBacklash) //治疗反噬的  , 显示受伤
			{
				// Follows the same flow as the branch above, but the hurt animation and damage
				// numbers use confImpact352.
				BattleHuman hurtHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (hurtTarget);
				if (hurtHuman == null) {
					yield break;
				}

				if (MImpact47AnimParam != null) {
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (MImpact47AnimParam.ExecuteAnim ());
				} 
				if (sameTimeShow != null) {
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
				}
				hurtHuman.SyncWithLogic (hurtTarget);



				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(BattleUnitHurtAnimParam,confImpact352));




				if (BattleUnitHurtAnimParam != null && hurtHuman != null) { //显示伤害数值
					hurtHuman.GetUI().skillHurt(confImpact352, confImpact352.hitNum, confImpact352.hitTime, confImpact352.delayTime, animDamage, realDamage,null, null, confImpact352.buffIcon,"");

				}
				//显示伤害

				if (hurtHuman != null) {
					hurtHuman.GetUI().RefreshHp(0);
				}

				if (hurtHuman != null) {
					hurtHuman.HurtMovie(null,null,null);

				}
				yield return base.ExecuteAnim ();
			}
			else if (isImpact350Cure) 
			{
				BattleHuman cureHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (impact350CureTarget);
                if (cureHuman == null)
                {
					yield break;
                }
                // Syncs and redraws HP before any effects start, unlike the damage branches, which
                // start their effects first.
                cureHuman.SyncWithLogic(impact350CureTarget);

				cureHuman.GetUI().RefreshHp (0);

				if (MImpact47AnimParam != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MImpact47AnimParam.ExecuteAnim());
				} 
				if(sameTimeShow != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
				}
				yield return base.ExecuteAnim ();
			}
			else
			{
				BattleHuman battleHuman = null;
				// A buff snapshot takes priority: it selects the unit and supplies its whole
				// state; otherwise the unit at target only gets hp.
				bool hasBuff = buffTarget != null;
				if (hasBuff)
				{
					battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(buffTarget);
				}
				else
				{
					battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(target);
				}

                if (battleHuman == null)
                {
                    yield break;
                }
				if (hasBuff)
				{
					battleHuman.SyncWithLogic(buffTarget);
				}
				if (!hasBuff)
				{
					battleHuman.SetCurHp (hp);	
				}
				
				
                battleHuman.GetUI().RefreshHp(0);
                if (MImpact47AnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(MImpact47AnimParam.ExecuteAnim());
                } 
				if(sameTimeShow != null)
				{
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
				}
                yield return base.ExecuteAnim();
			}

			// Runs only after the two cure branches. The popup unit is always looked up by target,
			// not by buffTarget.
			if (IsCureToDamage == false && isTreatBacklash == false) {
				BattleHuman targetForTroopTalnetSkill7 = HotSingleton<BattleManager>.Instance.GetBattleHuman (target);

				if (confTroopTalentSkill7 != null && targetForTroopTalnetSkill7  != null) {//855技能，target为多例，它的目标，回血，

					// Only the first cut time is used; an empty array leaves it at 0.
					float cutTime = 0;
					if (confTroopTalentSkill7.cutTime.Length > 0) {
						cutTime = confTroopTalentSkill7.cutTime [0];
					}
					int showRecoverHp = troopTalnetSkill7RecoverHp; //技能计算用Recorder*-1代表治疗， 表现层需要正数
					targetForTroopTalnetSkill7.GetUI().skillRecover (showRecoverHp, confTroopTalentSkill7.delayTime, null, confTroopTalentSkill7.buffIcon, cutTime,"huixue_fnt",false);

					// delayEffect2 is in milliseconds: 500 waits 0.5 s before the hit effect and
					// the white flash, and 0 or less plays them at once.
					if (confTroopTalentSkill7.delayEffect2 > 0) {
						yield return new UnityEngine.WaitForSeconds(confTroopTalentSkill7.delayEffect2/1000.0f);
						MatchEffectManager.showSKillEffectNew(targetForTroopTalnetSkill7, confTroopTalentSkill7.hitEffect[0], confTroopTalentSkill7.delayEffect2, null,null);
						ShowWhiteColor (confTroopTalentSkill7, targetForTroopTalnetSkill7);
					} else {
						MatchEffectManager.showSKillEffectNew(targetForTroopTalnetSkill7, confTroopTalentSkill7.hitEffect[0], confTroopTalentSkill7.delayEffect2, null,null);
						ShowWhiteColor (confTroopTalentSkill7, targetForTroopTalnetSkill7);
					}

				}
			}

			// Runs after whichever branch completed, but not after an early exit, and is not
			// awaited.
			if (specialDemonMinionDeadAnimParam != null) {
				
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(specialDemonMinionDeadAnimParam.sameTimeShow.ExecuteAnim());
			}
        }
    }
}
