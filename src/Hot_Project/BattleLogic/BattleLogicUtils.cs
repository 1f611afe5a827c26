/*
 * Battle arithmetic and targeting helpers, all static. They scan a unit's buff lists into attack,
 * defense, crit, hit, power-gain, cure and damage-rate figures, and they roll outcomes through the
 * model's BattleRandom. They also build target lists for skills from a SelectTargetType. Most
 * figures start from FULL_PERCENT (100), add the rate of each matching buff, taken from its conf
 * arrays at index level minus one, and apply the sum as a percentage. CheckTargetSkillSuccess and
 * CheckTargetImpactSuccess run a fixed chain of immunity, reflect and dodge checks, and leave
 * their animation data in public static fields that the caller reads once the call returns.
 * Several static fields, such as those animation params and selectRelationTargetList, are shared
 * scratch state that the next call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Hot_Project.BattleLogic
{
	public static class BattleLogicUtils
	{
		/// <summary>
		/// Impact type ids indexed by elementType minus one in getElementExtraLastHurt, so element
		/// 1 maps to 53 and element 5 maps to 57; elementType must be 1 to 5 or the lookup throws.
		/// </summary>
		public static System.Collections.Generic.List<int> IMPACT_EXTRA_LASTHURT = new System.Collections.Generic.List<int> { 53, 54, 55, 56, 57 };

		/// <summary>
		/// Counterpart of IMPACT_EXTRA_LASTHURT read by getElementExtraLastHurtPlus with the same
		/// elementType minus one indexing, so element 3 maps to type 83.
		/// </summary>
		public static System.Collections.Generic.List<int> IMPACT_EXTRA_LASTHURT_PLUS = new System.Collections.Generic.List<int> { 81, 82, 83, 84, 85 };

		/// <summary>
		/// Public list of three impact type ids, exposed for callers that compare against it.
		/// </summary>
		public static System.Collections.Generic.List<int> THOUSAND_LASTHURT_LIST = new System.Collections.Generic.List<int> { 436, 439, 458 };

		/// <summary>
		/// Buff types read by getElementCounterNum at index elementType minus one: an attacker of
		/// element 2 is checked against buffs of type 37 on the target.
		/// </summary>
		public static int[] PROTECT_COUNTER_LIST = new int[5] { 36, 37, 38, 39, 40 };

		/// <summary>
		/// Hidden-buff types read by isElementProtectBuff at index elementType minus one, so
		/// element 1 checks type 31 and element 5 checks type 35.
		/// </summary>
		public static int[] PROTECT_LIST = new int[5] { 31, 32, 33, 34, 35 };

		/// <summary>
		/// Base of 100 that most rate sums here start from; a final rate of 100 leaves the base
		/// value unchanged.
		/// </summary>
		private static readonly int FULL_PERCENT = 100;

		/// <summary>
		/// Buff types read by getElementDef at index elementType minus one; element 4 sums the
		/// rates of type-23 buffs.
		/// </summary>
		private static int[] ElementDefIdList = new int[5] { 20, 21, 22, 23, 24 };

		/// <summary>
		/// Minion config sns counted by the RANDOM_SELECT_N case of selectTargets; each matching
		/// minion on the caster's side adds one random pick.
		/// </summary>
		public static System.Collections.Generic.HashSet<int> minion4Random_Select_N = new System.Collections.Generic.HashSet<int>
		{
			5111,
			15111
		};


		/// <summary>
		/// Shared list that the SELECT_RELATION_COUNT_TARGET case clears and refills. When the
		/// impact is not Impact407, that case returns this same instance instead of a new list, so
		/// callers receive whatever the last qualifying call stored and see later calls change it.
		/// </summary>
		public static System.Collections.Generic.List<AbstractBattleUnit> selectRelationTargetList = new System.Collections.Generic.List<AbstractBattleUnit>();

		/// <summary>
		/// Prefix for getMatchInfoKey; humanId 42 yields the prefix followed by "42".
		/// </summary>
		private static readonly string BATTLE_MATCH_KEY = "BATTLE_MATCH_";

        /// <summary>
        /// Orders monsters for acting. The checks run in this order: ready to cast, duel, charmed,
        /// disruption skill, reversal skill, enchant skill, confusion skill. At the first check
        /// where the two differ, the one with the flag set sorts first (-1). If all flags are
        /// equal, the lower getIndex comes first, and equal indices compare as 0.
        /// </summary>
        public static System.Comparison<BattleMonster> ATTACKER_SORTER = (BattleMonster e1, BattleMonster e2) =>
	        {
		        // Ready means full power and none of silence, sleep or dizziness; a full-power but
		        // silenced monster counts as not ready.
		        bool e1Ready = e1.isFullPower() && !e1.Silence && !e1.Sleep && !e1.Dizziness;
		        bool e2Ready = e2.isFullPower() && !e2.Silence && !e2.Sleep && !e2.Dizziness;
		        // Each block only decides when the flags differ; equal flags fall through to the
		        // next criterion.
		        if (e1Ready != e2Ready)
		        {
			        if (e1Ready)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Duel = e1.IsDuel;
		        bool e2Duel = e2.IsDuel;
		        if (e1Duel != e2Duel)
		        {
			        if (e1Duel)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Charmed = e1.IsCharmed;
		        bool e2Charmed = e2.IsCharmed;
		        if (e1Charmed != e2Charmed)
		        {
			        if (e1Charmed)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Disruption = e1.isDisruptionSkill();
		        bool e2Disruption = e2.isDisruptionSkill();
		        if (e1Disruption != e2Disruption)
		        {
			        if (e1Disruption)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Reversal = e1.isReversalSkill();
		        bool e2Reversal = e2.isReversalSkill();
		        if (e1Reversal != e2Reversal)
		        {
			        if (e1Reversal)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Enchant = e1.isEnchantSkill();
		        bool e2Enchant = e2.isEnchantSkill();
		        if (e1Enchant != e2Enchant)
		        {
			        if (e1Enchant)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        bool e1Confusion = e1.isConfusionSkill();
		        bool e2Confusion = e2.isConfusionSkill();
		        if (e1Confusion != e2Confusion)
		        {
			        if (e1Confusion)
			        {
				        return -1;
			        }

			        return 1;
		        }
		        // Final tiebreak on index keeps the order deterministic for monsters that share
		        // every flag.
		        if (e1.getIndex() < e2.getIndex())
		        {
			        return -1;
		        }

		        if (e1.getIndex() == e2.getIndex())
		        {
			        return 0;
		        }

		        return 1;
            };

        /// <summary>
        /// Set by AddPowerWhenDodge and reset to null at its start; the check methods copy it into
        /// their animation list right after calling it.
        /// </summary>
        public static AddPowerWhenDodgeAnimParam MAddPowerWhenDodgeAnimParam = null;
        /// <summary>
        /// Set by DodgeSkillHitCountable when a countable dodge absorbs a hit, and null otherwise
        /// (except for guaranteed-hit impacts, which return before the reset).
        /// </summary>
        public static DodgeSkillHitCountableAnimParam MDodgeSkillHitCountableAnimParam = null;
        /// <summary>
        /// Created fresh by each CheckTargetSkillSuccess call; callers read it after the call to
        /// play the effects gathered during the checks.
        /// </summary>
        public static CheckSkillEffectSuccessAnimParam checkTargetSkillEffectSuccessAnimParam = null;
        /// <summary>
        /// Same role as checkTargetSkillEffectSuccessAnimParam, filled by CheckTargetImpactSuccess.
        /// </summary>
        public static CheckSkillEffectSuccessAnimParam checkTargetImpactEffectSuccessAnimParam = null;

        /// <summary>
        /// Returns true when t holds an unexpired Dodge_Special_Attack_223 buff, which absorbs the
        /// hit and bumps its dodgeCount. The buff is cleared once the count exceeds data1 of the
        /// incoming impact (not of the buff's own conf). With data1 = 2, hits one and two are
        /// absorbed and the buff stays; hit three is still absorbed, but the buff is removed.
        /// </summary>
        public static bool DodgeSkillHitCountable(AbstractBattleUnit t, ConfImpact confImpact)
        {
	        // Guaranteed-hit impacts skip the dodge entirely and return before the static
	        // animation field is reset, so that field keeps its previous value.
	        if (confImpact.type == (int)ImpactType.Impact480_GuaranteedHit) return false;
	        
            // Cleared before the lookup so a caller never reads a snapshot left over from an
            // earlier hit.
            MDodgeSkillHitCountableAnimParam = null;
            var dodgeSkillHitCountable = t.getBuffWithType((int)ImpactType.Dodge_Special_Attack_223, 0);
            if (dodgeSkillHitCountable != null)
            {
                if (!dodgeSkillHitCountable.isExpired())
                {
                    dodgeSkillHitCountable.dodgeCount++;
                    if (dodgeSkillHitCountable.dodgeCount > confImpact.data1)
                    {
                        t.clearBuffWithType((int)ImpactType.Dodge_Special_Attack_223);
                    }

                    // The snapshot of t is taken after the counter update and a possible buff
                    // removal.
                    MDodgeSkillHitCountableAnimParam = new DodgeSkillHitCountableAnimParam
                    {
                        Target = BattleUnitSnapshot.Allocate(t)
                    };
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums the level rates of HURT_REBOUND buffs and returns them as a fraction. A buff counts
        /// when its buffGroup2 is 0, or when talentsPassType lacks at least one of its buffGroup2
        /// bits. Example: buffGroup2 6 with talentsPassType 2 gives 2 &amp; 6 = 2, not 6, so the
        /// buff counts; with talentsPassType 6 it is skipped. Two counted buffs with rates 30 and
        /// 20 give 0.5.
        /// </summary>
        public static float getReboundHurt(AbstractBattleUnit h, int talentsPassType)
		{
			// Negative pass types such as -1 become 0, and 0 & x differs from any non-zero x, so
			// every HURT_REBOUND buff then counts.
			talentsPassType = System.Math.Max(talentsPassType, 0);
			int rate = 0;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.HURT_REBOUND && (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2))
				{
					ConfImpact conf = battleBuff.getConf();
					rate += conf.rate[battleBuff.getLevel() - 1];
				}
			}
			return (float)rate / 100f;
		}

		/// <summary>
		/// Decides whether a skill impact lands on t and records the effects to show. The flow is:
		/// roll successRate, resolve the ranger bonus through the Impact76 variants, derive the
		/// element counter, protect and reflect state, then run the immunity and dodge handlers in
		/// a fixed order, any of which can turn the result false. Some handlers (Impact95, 375, 71,
		/// 74 and the dodge branch) run whatever the current result is, because they can also
		/// change state or add animations. The rest run only while the result is still true, so a
		/// later immunity never fires once an earlier one has failed the hit.
		/// </summary>
		public static bool CheckTargetSkillSuccess(BattleLogicModel Model,BattleSkill battleSkill,AbstractBattleUnit Mine, ConfImpact confImpact, AbstractBattleUnit t,int impactEnemy,int targetEnemy,int position,bool isDodge,bool isEnemy)
        {
            // The static field gets a new instance on every call, and the local alias writes into
            // it; a reference the caller kept from a previous call is not updated.
            BattleLogicUtils.checkTargetSkillEffectSuccessAnimParam = new CheckSkillEffectSuccessAnimParam();
            var checkTargetSkillEffectSuccessAnimParam = BattleLogicUtils.checkTargetSkillEffectSuccessAnimParam;
            // Success when a draw in 0..99 is below successRate, so a rate of 100 or more always
            // succeeds and 0 never does. The caster, skill and position values are handed to
            // nextInt along with the roll type.
            var isSuccess = BattleLogicUtils.isSuccess(Model, confImpact.successRate, Model.rand,
                BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY, Mine.getConfId(), Mine.getPosition(),
                battleSkill.skillSn, impactEnemy, targetEnemy, position, Mine.isMonster());
            // The three ranger-bonus sources are tried in turn: Impact76 first, then Impact76Epm
            // and Impact76Troop only for non-minion casters while the out value is still -1. The
            // first source that produces a value wins.
            var impact76AnimParam = Impact76.getInstance().Execute(-1, false, t, confImpact, battleSkill.level,
                Mine, Model, out var rangerDamageAdd4Impact);
            checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76AnimParam as Impact76AnimParam);
            if (!Mine.isMinion() && rangerDamageAdd4Impact == -1)
            {
                var impact76EpmAnimParam = Impact76Epm.getInstance().Execute(-1, false, t, confImpact, battleSkill.level,
                    Mine, Model, out rangerDamageAdd4Impact);
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76EpmAnimParam as Impact76EpmAnimParam);
            }

            if (!Mine.isMinion() && rangerDamageAdd4Impact == -1)
            {
                var impact76TroopAnimParam = Impact76Troop.getInstance().Execute(-1, false, Mine.getRangerDamageAdd(), Mine,
                    t, confImpact, Model, out rangerDamageAdd4Impact);
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76TroopAnimParam as Impact76TroopAnimParam);
            }

            // A value above -1 means the target holds element-counter buffs against the caster's
            // relation; that value and the protect flag both disable the reflect lookup below.
            var elementCounterNum = BattleLogicUtils.getElementCounterNum(t, Mine.getRelation(),
                rangerDamageAdd4Impact);
            bool isProtectBuff = BattleLogicUtils.isElementProtectBuff(t, Mine.getRelation(), rangerDamageAdd4Impact);
            // Gives -1 for common attacks or when a counter or protect applies, otherwise the rate
            // of the first matching reflect buff; Impact95 receives it to decide whether the skill
            // is reflected.
            var reflectBuffSkill = BattleLogicUtils.getReflectBuffSkill(t, Mine.getRelation(), rangerDamageAdd4Impact,
                elementCounterNum, isProtectBuff, battleSkill.commonAttack);
            BattleLogicUtils.GetSkillThorns(t, Mine.getRelation(), rangerDamageAdd4Impact, elementCounterNum,
                isProtectBuff, battleSkill.commonAttack);
            // A reflected skill fails outright, and the reflect animation is queued with the
            // others.
            var impact95AnimParam = Impact95.getInstance().Execute(reflectBuffSkill, elementCounterNum, isProtectBuff,
                rangerDamageAdd4Impact, t, confImpact, out var isReflectSkill, Model);
            if (isReflectSkill)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact95AnimParam as Impact95AnimParam);
                isSuccess = false;
            }

            // The plain immunity check (Impact99) only runs while the hit is still succeeding, and
            // its isImmune flag directly decides the result.
            if (isSuccess)
            {
                var impact99AnimParam = Impact99.getInstance().Execute(reflectBuffSkill, elementCounterNum,
                    isProtectBuff, rangerDamageAdd4Impact, t, confImpact, out var isImmune);
                isSuccess = !isImmune;
                if (impact99AnimParam is Impact99AnimParam)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact99AnimParam as Impact99AnimParam);
                }
            }
            // Bleeding immunity is checked even after an earlier failure so its animation can
            // still show.
            var impact375AnimParam
                = Impact375_ImmuneBleeding.getInstance().Execute(reflectBuffSkill, elementCounterNum, isProtectBuff, t,
                    confImpact, out var isImmuneBleeding);
            if (isImmuneBleeding)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact375AnimParam as Impact375AnimParam);
                isSuccess = false;
            }

            // Impact71 applies only to special skills; common attacks skip it.
            if (!battleSkill.commonAttack)
            {
                var impact71AnimParam = Impact71.getInstance().Execute(elementCounterNum, isProtectBuff, t, confImpact,
                    battleSkill.level, Mine, Model, out var isImmune4Impact71);
                if (isImmune4Impact71)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact71AnimParam as Impact71AnimParam);
                    isSuccess = false;
                }
            }
            var impact74AnimParam =
                Impact74.getInstance().Execute(elementCounterNum, isProtectBuff, t, confImpact, battleSkill.level, Mine,
                    Model, out var isImmune4Impact74);
            if (isImmune4Impact74)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact74AnimParam as Impact74AnimParam);
                isSuccess = false;
            }

            // A dodge fails the hit whatever the earlier checks decided. The data1 of the target's
            // DODGE_BUFF then picks a reaction: 1 runs Impact49 on the dodger, 2 deals data2
            // damage back to the caster, and 3 sets the dodger's power to data2 percent of its max
            // power.
            if (isDodge)
            {
                isSuccess = false;
                var dodgeBuff = getDodgeBuff(t);
                if (dodgeBuff != null)
                {
                    var dodgeConfImpact = dodgeBuff.getConf();
                    if (dodgeConfImpact != null && dodgeConfImpact.data1 == 1)
                    {
                        var param = Impact49.getInstance().Execute(t, dodgeBuff.getConf(),
                            dodgeBuff.getLevel(), t, true, Model);
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(param as BaseBattleImpactAnimParam);
                    }
                    else if (dodgeConfImpact is { data1: 2, type: (int)ImpactType.DODGE_BUFF })
                    {
                        // The anim damage fields start at 0 and are read back after Mine.Hurt, so
                        // the animation below carries whatever values that call left in the param.
                        var param = new HurtParam
                        {
                            damage = dodgeConfImpact.data2,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = !battleSkill.commonAttack,
                        };
                        Mine.Hurt(param);
                        checkTargetSkillEffectSuccessAnimParam.hurtDataAnim4Impact67 = new HurtDataAnimParam
                        {
                            damage = param.playAnimDamage,
                            playDamage = param.realDamage,
                            confImpact = dodgeConfImpact,
                            hurtTarget = BattleUnitSnapshot.Allocate(Mine),
                            BattleUnitHurtAnimParam = Mine.MBattleUnitHurtAnimParam
                        };
                    }
                    else if (dodgeConfImpact is { data1: 3, type: (int)ImpactType.DODGE_BUFF } && t.getMaxPower() > 0 && dodgeConfImpact.data2 > 0) {
                        // Example: data2 30 and max power 200 give 30 * 200 / 100 = 60 power; the
                        // branch is skipped when either value is not positive.
                        int param = (int) (dodgeConfImpact.data2 * t.getMaxPower() / 100f);
                        var param2 = ImpactSetPower.getInstance().Execute(t, param, Model, dodgeConfImpact);
                        if (param2 != null) 
                            checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(param2);
                    }
                }
                // The dodge animation is queued for every dodge, with or without a DODGE_BUFF.
                var buildAnim4AvoidAndCounterAttack = new AnimParam4Dodge
                {
                    target = BattleUnitPos.Allocate(t)
                };
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(buildAnim4AvoidAndCounterAttack);
                // AddPowerWhenDodge writes its result into the static MAddPowerWhenDodgeAnimParam,
                // which is copied into this call's list right away before another call can
                // overwrite it.
                AddPowerWhenDodge(t, battleSkill.commonAttack, Model);
                if (MAddPowerWhenDodgeAnimParam != null)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(MAddPowerWhenDodgeAnimParam);
                }
            }
            
            // Counting immunity (Impact87) is consulted only while the hit still stands, so a
            // dodge or an earlier immunity does not use up one of its charges.
            if (isSuccess)
            {
                //计数型免疫buff
                var impactAnimParams = Impact87.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, Model, out var isDodgeCountable);
                if (isDodgeCountable)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParams as Impact87AnimParam);
                    isSuccess = false;
                }
            }

            // Power-gain resistance (Impact488) can block the effect; its animation may be null
            // and is then not queued.
            if (isSuccess)
            {
                var impactAnimParam = Impact488_AddPowerResistance.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, Model, out var isImmun);
                if (isImmun)
                {
                    if (impactAnimParam != null)
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }
            
            // Chance-based debuff resistance (Impact452) rolls only if every earlier check passed.
            if (isSuccess)
            {
                var impactAnimParam = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t,
                    Model, confImpact, out var isImmun);
                if (isImmun)
                {
                    if (impactAnimParam != null)
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }
            // Impact101 debuff resistance also receives the reflect and ranger values computed
            // above.
            if (isSuccess)
            {
                var impact101AnimParam = Impact101.GetInstance().Execute(reflectBuffSkill, elementCounterNum, isProtectBuff,
                    rangerDamageAdd4Impact, t, confImpact, battleSkill.level, Mine, Model, out var isTargetDebuffResistance);
                if (isTargetDebuffResistance)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact101AnimParam);
                    isSuccess = false;
                }
            }

            // Second special-skill-only immunity, the Epm variant of Impact71.
            if (!battleSkill.commonAttack && isSuccess)
            {
                var impact71EpmAnimParam = Impact71Epm.getInstance().Execute(elementCounterNum, isProtectBuff, t, confImpact,
                    battleSkill.level, Mine, Model, out var isImmune4Impact71Epm);
                if (isImmune4Impact71Epm)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact71EpmAnimParam);
                    isSuccess = false;
                }
            }
            // Impact74Epm immunity, checked for both common and special attacks while the hit
            // still stands.
            if (isSuccess)
            {
                var impact74EpmAnimParam =
                    Impact74Epm.getInstance().Execute(elementCounterNum, isProtectBuff, t, confImpact, battleSkill.level,
                        Mine, Model, out var isImmune4Impact74Epm);
                if (isImmune4Impact74Epm)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact74EpmAnimParam as Impact74EpmAnimParam);
                    isSuccess = false;
                }
            }

            // A target under ghost-skill logic makes the effect fail quietly; no animation is
            // added for it.
            if (isSuccess && t.getIsGhostSkillLogic())
            {
                isSuccess = false;
            }

            // The positions and impact are stored last, so the parameter describes the final state
            // after all checks, including a dodge.
            checkTargetSkillEffectSuccessAnimParam.Target = BattleUnitPos.Allocate(t);
            checkTargetSkillEffectSuccessAnimParam.MineSnapshot = BattleUnitPos.Allocate(Mine);
            checkTargetSkillEffectSuccessAnimParam.ConfImpact = confImpact;
            checkTargetSkillEffectSuccessAnimParam.IsEnemy = isEnemy;
            return isSuccess;
        }
        
        /// <summary>
        /// Same check chain as CheckTargetSkillSuccess, for an impact given without a BattleSkill.
        /// It takes skillLevel and isCommonAttack directly, rolls successRate without caster or
        /// skill arguments, and writes to checkTargetImpactEffectSuccessAnimParam. A change to the
        /// order or conditions in one method has to be mirrored in the other for skill and impact
        /// effects to behave alike.
        /// </summary>
        public static bool CheckTargetImpactSuccess(BattleLogicModel model,AbstractBattleUnit mine, ConfImpact confImpact, AbstractBattleUnit t,bool isDodge,bool isEnemy, bool isCommonAttack, int skillLevel)
        {
            checkTargetImpactEffectSuccessAnimParam= new CheckSkillEffectSuccessAnimParam();
            var checkTargetSkillEffectSuccessAnimParam = BattleLogicUtils.checkTargetImpactEffectSuccessAnimParam;
            // Success when the draw in 0..99 is below successRate; only the roll type goes to
            // nextInt here.
            var isSuccess = BattleLogicUtils.isSuccess(model, confImpact.successRate, model.rand,
                BattleRandomType.IS_SUCCESS_SKILL_EFFECT_ENEMY);
            // Ranger bonus resolution matches the skill version: the Epm and Troop variants run
            // only for non-minion casters while the value is still -1.
            var impact76AnimParam = Impact76.getInstance().Execute(-1, false, t, confImpact, skillLevel, mine,
                model, out var rangerDamageAdd4Impact);
            checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76AnimParam as Impact76AnimParam);
            if (!mine.isMinion() && rangerDamageAdd4Impact == -1)
            {
                var impact76EpmAnimParam = Impact76Epm.getInstance().Execute(-1, false, t, confImpact, skillLevel, mine,
                    model, out rangerDamageAdd4Impact);
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76EpmAnimParam as Impact76EpmAnimParam);
            }

            if (!mine.isMinion() && rangerDamageAdd4Impact == -1)
            {
                var impact76TroopAnimParam = Impact76Troop.getInstance().Execute(-1, false,
                    mine.getRangerDamageAdd(), mine, t, confImpact, model, out rangerDamageAdd4Impact);
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact76TroopAnimParam as Impact76TroopAnimParam);
            }

            // Counter, protect and reflect are derived in the same order as in the skill version,
            // because each later value depends on the earlier ones.
            var elementCounterNum = BattleLogicUtils.getElementCounterNum(t, mine.getRelation(),
                rangerDamageAdd4Impact);
            var isProtectBuff = BattleLogicUtils.isElementProtectBuff(t, mine.getRelation(), rangerDamageAdd4Impact);
            var reflectBuffSkill = BattleLogicUtils.getReflectBuffSkill(t, mine.getRelation(),
                rangerDamageAdd4Impact, elementCounterNum, isProtectBuff, isCommonAttack);
            BattleLogicUtils.GetSkillThorns(t, mine.getRelation(),
                rangerDamageAdd4Impact, elementCounterNum, isProtectBuff, isCommonAttack);
            // Reflection fails the impact and queues Impact95's animation.
            var impact95AnimParam = Impact95.getInstance().Execute(reflectBuffSkill, elementCounterNum, isProtectBuff,
                rangerDamageAdd4Impact, t, confImpact, out var isReflectSkill, model);
            if (isReflectSkill)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact95AnimParam as Impact95AnimParam);
                isSuccess = false;
            }

            // Impact99 immunity is consulted only while successful, and its flag sets the result
            // directly.
            if (isSuccess)
            {
                var impact99AnimParam = Impact99.getInstance().Execute(reflectBuffSkill, elementCounterNum,
                    isProtectBuff, rangerDamageAdd4Impact, t, confImpact, out var isImmune);
                isSuccess = !isImmune;
                if (impact99AnimParam is Impact99AnimParam)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact99AnimParam as Impact99AnimParam);
                }
            }

            var impact375AnimParam =
                Impact375_ImmuneBleeding.getInstance().Execute(reflectBuffSkill, elementCounterNum,
                    isProtectBuff, t, confImpact, out var isImmuneBleeding);
            if (isImmuneBleeding)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact375AnimParam as Impact375AnimParam);
                isSuccess = false;
            }

            // isCommonAttack stands in for battleSkill.commonAttack in deciding whether Impact71
            // applies.
            if (!isCommonAttack)
            {
                var impact71AnimParam = Impact71.getInstance().Execute(elementCounterNum, isProtectBuff, t,
                    confImpact, skillLevel, mine, model, out var isImmune4Impact71);
                if (isImmune4Impact71)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact71AnimParam as Impact71AnimParam);
                    isSuccess = false;
                }
            }

            var impact74AnimParam = Impact74.getInstance().Execute(elementCounterNum, isProtectBuff, t, confImpact,
                skillLevel, mine, model, out var isImmune4Impact74);
            if (isImmune4Impact74)
            {
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact74AnimParam as Impact74AnimParam);
                isSuccess = false;
            }

            // Dodge handling matches the skill version: data1 of the DODGE_BUFF chooses Impact49
            // (1), damage back to the caster (2) or setting power to data2 percent of max power
            // (3).
            if (isDodge)
            {
                isSuccess = false;
                var dodgeBuff = getDodgeBuff(t);
                if (dodgeBuff != null)
                {
                    var dodgeConfImpact = dodgeBuff.getConf();
                    if (dodgeConfImpact != null && dodgeConfImpact.data1 == 1)
                    {
                        var impactAnimParam = Impact49.getInstance().Execute(t,
                            dodgeBuff.getConf(), dodgeBuff.getLevel(), t, true, model);
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam as BaseBattleImpactAnimParam);
                    }
                    else if (dodgeConfImpact is { data1: 2, type: (int)ImpactType.DODGE_BUFF })
                    {
                        var hurtParam = new HurtParam
                        {
                            damage = dodgeConfImpact.data2,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = !isCommonAttack
                        };
                        mine.Hurt(hurtParam);
                        checkTargetSkillEffectSuccessAnimParam.hurtDataAnim4Impact67 = new HurtDataAnimParam
                        {
                            damage = hurtParam.playAnimDamage,
                            playDamage = hurtParam.realDamage,
                            confImpact = dodgeConfImpact,
                            hurtTarget = BattleUnitSnapshot.Allocate(mine),
                            BattleUnitHurtAnimParam = mine.MBattleUnitHurtAnimParam
                        };
                    }
                    else if (dodgeConfImpact is { data1: 3, type: (int)ImpactType.DODGE_BUFF } && t.getMaxPower() > 0 && dodgeConfImpact.data2 > 0) {
                        // With data2 50 and max power 120 the dodger's power is set to 60.
                        int param = (int) (dodgeConfImpact.data2 * t.getMaxPower() / 100f);
                        var param2 = ImpactSetPower.getInstance().Execute(t, param, model, dodgeConfImpact);
                        if (param2 != null) 
                            checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(param2);
                    }
                }
                var buildAnim4AvoidAndCounterAttack = new AnimParam4Dodge
                {
                    target = BattleUnitPos.Allocate(t)
                };
                checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(buildAnim4AvoidAndCounterAttack);
                // Power gain on dodge is skipped inside AddPowerWhenDodge for common attacks.
                AddPowerWhenDodge(t, isCommonAttack, model);
                if (MAddPowerWhenDodgeAnimParam != null)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(MAddPowerWhenDodgeAnimParam);
                }
            }

            // From here on each resistance check runs only while the impact is still succeeding,
            // in the same order as the skill version.
            if (isSuccess)
            {
                var impactAnimParam = Impact87.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, model, out var isDodgeCountable);
                if (isDodgeCountable)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam as Impact87AnimParam);
                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                var impactAnimParam = Impact488_AddPowerResistance.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, model, out var isImmun);
                if (isImmun)
                {
                    if (impactAnimParam != null)
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }
            if (isSuccess)
            {
                var impactAnimParam = Impact452_ResistDebuffWithPossibility.getInstance().Execute(t,
                    model, confImpact, out var isImmun);
                if (isImmun)
                {
                    if (impactAnimParam != null)
                        checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }
            if (isSuccess)
            {
                var impactAnimParam = Impact101.GetInstance().Execute(reflectBuffSkill, elementCounterNum,
                    isProtectBuff, rangerDamageAdd4Impact, t, confImpact, skillLevel, mine, model,
                    out var isTargetDebuffResistance);
                if (isTargetDebuffResistance)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }

            if (!isCommonAttack && isSuccess)
            {
                var impactAnimParam = Impact71Epm.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, skillLevel, mine, model, out var isImmune4Impact71Epm);
                if (isImmune4Impact71Epm)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impactAnimParam);
                    isSuccess = false;
                }
            }

            if (isSuccess)
            {
                var impact74EpmAnimParam = Impact74Epm.getInstance().Execute(elementCounterNum, isProtectBuff,
                    t, confImpact, skillLevel, mine, model, out var isImmune4Impact74Epm);
                if (isImmune4Impact74Epm)
                {
                    checkTargetSkillEffectSuccessAnimParam.sameTimeShow.Add(impact74EpmAnimParam as Impact74EpmAnimParam);
                    isSuccess = false;
                }
            }

            // Ghost-skill targets fail the impact without an animation entry.
            if (isSuccess && t.getIsGhostSkillLogic())
            {
                isSuccess = false;
            }

            // The final result fields are filled after every check, including the dodge.
            checkTargetSkillEffectSuccessAnimParam.Target = BattleUnitPos.Allocate(t);
            checkTargetSkillEffectSuccessAnimParam.MineSnapshot = BattleUnitPos.Allocate(mine);
            checkTargetSkillEffectSuccessAnimParam.ConfImpact = confImpact;
            checkTargetSkillEffectSuccessAnimParam.IsEnemy = isEnemy;
            return isSuccess;
        }
        /// <summary>
        /// Computes a unit's effective attack from its buffs. baseAdd collects flat bonuses,
        /// totalRate starts at 100 and collects percentages, and positiveRate and negativeRate keep
        /// the signed parts for the Impact463 recomputation. The result is baseAdd + Atk *
        /// totalRate * dotRate / 10000. Example: Atk 1000 with one ATK_BUFF of num 50 and rate 20
        /// gives 50 + 1000 * 120 * 100 / 10000 = 1250. t lets the buffs that compare HP check the
        /// target, and the DOT reduction needs it too.
        /// </summary>
        public static int getAtk(AbstractBattleUnit h, bool isSpiecalSkill, bool inCanClearBuff = true, AbstractBattleUnit t = null)
		{
			int baseAdd = 0;
			int totalRate = FULL_PERCENT;
			int positiveRate = 0;
			int negativeRate = 0;
			BattleBuff critAtkBuff = null;
			BattleBuff hpCompareBuff = null;
			BattleBuff buffCountBuff = null;
			// Counts non-hidden buffs of impactType 1 with a non-zero buffGroup; BUFFS_ADD_ATK
			// later grants data1 percent per counted buff.
			int shownBuffCount = 0;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff buff = buffs[i];
				if (buff.getType() == (int)ImpactType.BUFFS_ADD_ATK)
				{
					buffCountBuff = buff;
				}
				if (buff.getConf().impactType == 1 && buff.getConf().hide != 1 && buff.getConf().buffGroup != 0)
				{
					shownBuffCount++;
				}
				// With inCanClearBuff false, buffs of buffType 1 or 2 are left out of the rate
				// sums, but they were already seen by the two checks above, so they still count
				// toward shownBuffCount.
				if (!inCanClearBuff && (buff.getConf().buffType == 2 || buff.getConf().buffType == 1))
				{
					continue;
				}
				// Stacking growth: rate and num each gain (attackNum + attackedNum) * data1.
				// Example: rate 10, data1 5 and 2 recorded hits give 20 percent.
				if (buff.getType() == (int)ImpactType.ATK_BUFF || buff.getType() == (int)ImpactType.DE_ATK_BUFF)
				{
					ConfImpact conf = buff.getConf();
					baseAdd += conf.num[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data1;
					totalRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data1;
					if (conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data1 >= 0)
					{
						positiveRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data1;
					}
					else
					{
						negativeRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data1;
					}
				}
				else if (buff.getType() == (int)ImpactType.Impact316_InfluencePowerSpeed)
				{
					ConfImpact conf = buff.getConf();
					baseAdd += conf.num[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data2;
					totalRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data2;
					if (conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data2 >= 0)
					{
						positiveRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data2;
					}
					else
					{
						negativeRate += conf.rate[buff.getLevel() - 1] + (buff.getAttackNum() + buff.getAttackedNum()) * buff.getConf().data2;
					}
				}
				else if (!isSpiecalSkill && buff.getType() == (int)ImpactType.SHITAILONG_ATK)
				{
					critAtkBuff = buff;
				}
				else if (!isSpiecalSkill && buff.getType() == (int)ImpactType.COMMON_ATTACK_ADD)
				{
					if (t != null)
					{
						if (buff.getConf().data2 == 1 && t.Hp <= h.Hp)
						{
							hpCompareBuff = buff;
						}
						else if (buff.getConf().data2 == 2 && t.Hp >= h.Hp)
						{
							hpCompareBuff = buff;
						}
					}
					else
					{
						hpCompareBuff = buff;
					}
				}
				else if (buff.getType() == (int)ImpactType.ADD_BUFF_LAYER)
				{
					ConfImpact conf = buff.getConf();
					totalRate += conf.rate[buff.getLevel() - 1] * buff.AddNumber;
					if (conf.rate[buff.getLevel() - 1] * buff.AddNumber >= 0)
					{
						positiveRate += conf.rate[buff.getLevel() - 1] * buff.AddNumber;
					}
					else
					{
						negativeRate += conf.rate[buff.getLevel() - 1] * buff.AddNumber;
					}
				}
				else if (buff.getType() == (int)ImpactType.BUFF_ADD_ATK)
				{
					ConfImpact conf = buff.getConf();
					int stackCount = System.Math.Max(buff.AddNumber - 1, 0);
					totalRate += conf.rate[buff.getLevel() - 1] + stackCount * buff.getConf().data1;
					if (conf.rate[buff.getLevel() - 1] + stackCount * buff.getConf().data1 >= 0)
					{
						positiveRate += conf.rate[buff.getLevel() - 1] + stackCount * buff.getConf().data1;
					}
					else
					{
						negativeRate += conf.rate[buff.getLevel() - 1] + stackCount * buff.getConf().data1;
					}
				}
				else if (buff.getType() == (int)ImpactType.ADD_ATK_TARGET_LESS_HP)
				{
					ConfImpact conf = buff.getConf();
					if (t != null)
					{
						if (t.Hp > h.Hp)
						{
							baseAdd += conf.num[buff.getLevel() - 1];
							totalRate += conf.rate[buff.getLevel() - 1];
							if (conf.rate[buff.getLevel() - 1] >= 0)
							{
								positiveRate += conf.rate[buff.getLevel() - 1];
							}
							else
							{
								negativeRate += conf.rate[buff.getLevel() - 1];
							}
						}
					}
					else if (!isSpiecalSkill)
					{
						baseAdd += conf.num[buff.getLevel() - 1];
						totalRate += conf.rate[buff.getLevel() - 1];
						if (conf.rate[buff.getLevel() - 1] >= 0)
						{
							positiveRate += conf.rate[buff.getLevel() - 1];
						}
						else
						{
							negativeRate += conf.rate[buff.getLevel() - 1];
						}
					}
				}
				else if (buff.getType() == (int)ImpactType.Impact285_ATK_BUFF)
				{
					ConfImpact conf = buff.getConf();
					if (buff.getAttackedNum() > 0)
					{
						int attackedRate = conf.rate[buff.getLevel() - 1] +
						                   buff.getAttackedNum() * buff.getConf().data1;
						if (System.Math.Abs(attackedRate) > System.Math.Abs(buff.getConf().data2))
						{
							attackedRate = buff.getConf().data2;
						}

						totalRate += attackedRate;
						if (attackedRate >= 0)
						{
							positiveRate += attackedRate;
						}
						else
						{
							negativeRate += attackedRate;
						}
					}
					else
					{
						totalRate += conf.rate[buff.getLevel() - 1];
						if (conf.rate[buff.getLevel() - 1] >= 0)
						{
							positiveRate += conf.rate[buff.getLevel() - 1];
						}
						else
						{
							negativeRate += conf.rate[buff.getLevel() - 1];
						}
					}
				}
				else if (buff.getType() == (int)ImpactType.Impact416)
				{
					ConfImpact conf = buff.getConf();
					totalRate += conf.rate[buff.getLevel() - 1];
					if (conf.rate[buff.getLevel() - 1] >= 0)
					{
						positiveRate += conf.rate[buff.getLevel() - 1];
					}
					else
					{
						negativeRate += conf.rate[buff.getLevel() - 1];
					}
				}
			}
			// Impact240 from the resist list scales with the unit's own HP percent: data1 50 at 80
			// percent HP adds 40 percent.
			System.Collections.Generic.List<BattleBuff> resistBuffs = h.getResistBuffs();
			for (int j = 0; j < resistBuffs.Count; j++)
			{
				BattleBuff resistBuff = resistBuffs[j];
				if (resistBuff.getType() == (int)ImpactType.Impact240_AddAtkByPercentHP)
				{
					int hpPercent
						= BattleLogicUtils.GetPropertyByType(h, BattleUnitPropertyType.HpPercent);
					totalRate += (int) (resistBuff.getConf().data1 * hpPercent / 100f);
					if (resistBuff.getConf().data1 * hpPercent >= 0)
					{
						positiveRate += (int) (resistBuff.getConf().data1 * hpPercent / 100f);
					}
					else
					{
						negativeRate += (int) (resistBuff.getConf().data1 * hpPercent / 100f);
					}
				}
			}
			// Example: data1 5 with 4 counted buffs adds 20 percent.
			if (buffCountBuff != null)
			{
				totalRate += buffCountBuff.getConf().data1 * shownBuffCount;
				if (buffCountBuff.getConf().data1 * shownBuffCount >= 0)
				{
					positiveRate += buffCountBuff.getConf().data1 * shownBuffCount;
				}
				else
				{
					negativeRate += buffCountBuff.getConf().data1 * shownBuffCount;
				}
			}
			// The crit-attack buff is added last and capped at 100 + data1 overall. positiveRate
			// grows only by what was actually added, so both totals stay in step. Example: total
			// 150, rate 30, data1 60 give 180, capped to 160, and +10 positive. If the total was
			// already above the cap, it is lowered and positiveRate drops by the difference.
			if (critAtkBuff != null)
			{
				ConfImpact critConf = critAtkBuff.getConf();
				int rateBefore = totalRate;
				totalRate += critConf.rate[critAtkBuff.getLevel() - 1];
				if (totalRate > critConf.data1 + FULL_PERCENT)
				{
					totalRate = critConf.data1 + FULL_PERCENT;
				}

				positiveRate += totalRate - rateBefore;
			}
			// Same capped addition for the HP-comparison buff chosen earlier, applied after the
			// crit-attack cap.
			if (hpCompareBuff != null)
			{
				ConfImpact hpConf = hpCompareBuff.getConf();
				int rateBefore = totalRate;
				totalRate += hpConf.rate[hpCompareBuff.getLevel() - 1];
				if (totalRate > hpConf.data1 + FULL_PERCENT)
				{
					totalRate = hpConf.data1 + FULL_PERCENT;
				}

				positiveRate += totalRate - rateBefore;
			}
			// Each DOT counted by Impact248 on the target lowers the multiplier: 3 DOTs at 10 per
			// DOT leave dotRate at 70.
			int dotRate = FULL_PERCENT;
			if (t != null)
			{
				int dotCount = Impact248_ChkDotTotal.getInstance().Execute(t, h, out var battleBuff248);
				if (dotCount > 0 && battleBuff248 != null &&
				    Utils.TryGetValue(battleBuff248.getConf().rate, battleBuff248.getLevel() - 1, out int perDotRate))
				{
					dotRate -= dotCount * perDotRate;
				}
			}
			// Integer math. Atk 800, totalRate 150, dotRate 100 give 800 * 150 * 100 / 10000 =
			// 1200 before baseAdd.
			int atk = baseAdd + h.Atk * totalRate * dotRate / 10000;
			// With Impact463 the result is rebuilt from the signed parts and totalRate and dotRate
			// are not used. data2 0 boosts the positive part by data1 percent of (100 + positive).
			// Example: Atk 1000, positive 40, data1 50 give 400 + 1400 * 0.5 = 1100 extra attack.
			// data2 1 boosts the negative part instead, with negativeRate first held at -100 or
			// above.
			var battleBuff463 = h.GetResistBuffWithType((int)ImpactType.Impact463_TroppTalentSkill1);
			if (battleBuff463 != null) {
				var conf463 = battleBuff463.getConf();
				if (conf463 != null) {
					int positiveAtk = (int) ( h.Atk * positiveRate / 100f);
					int negativeAtk = (int) ( h.Atk * negativeRate / 100f);
					if (conf463.data2 == 0 && positiveRate != 0) {
						positiveAtk += (int) (h.Atk * (100 + positiveRate) / 100f * conf463.data1 / 100f);
					}
					else if (conf463.data2 == 1 && negativeRate != 0) {
						if (negativeRate <= -100) negativeRate = -100;
						negativeAtk += (int) (h.Atk * (100 + negativeRate) / 100f * conf463.data1 / 100f);
					}
					atk = baseAdd + h.Atk + positiveAtk + negativeAtk;
				}
			}

			// Results of zero or below become 1; the warning is logged only when the base attack
			// itself was positive.
			if (atk <= 0)
			{
				if (h.Atk > 0)
				{
					HotLog.Warn("各种buff加成后,攻击力小于0了,p:{0},p1:{1}", (object) totalRate, dotRate);
				}

				atk = 1;
			}
			return atk;
		}

		/// <summary>
		/// Convenience form that drops the special-skill multiplier output.
		/// </summary>
		public static int getDef(AbstractBattleUnit h, bool isSpecialSkill = false, int talentsPassType = -1, AbstractBattleUnit atacker = null)
		{
			int defBuff = 0;
			return getDef(h, out defBuff, isSpecialSkill, talentsPassType, atacker);
		}

		/// <summary>
		/// Uses the first attacker in the list that holds Impact250 (as a resist buff or a normal
		/// buff) as the DOT source; if none holds it, defense is computed without DOT reduction.
		/// </summary>
		public static int GetDef(AbstractBattleUnit h, bool isSpecialSkill = false, int talentsPassType = -1, System.Collections.Generic.List<BattleHero> atackerList = null)
		{
			int defBuff = 0;
			if (atackerList != null)
			{
				for (int i = 0; i < atackerList.Count; i++)
				{
					BattleHero battleHero = atackerList[i];
					BattleBuff battleBuff = battleHero.GetResistBuff((int)ImpactType.Impact250_ChkDotTotal);
					if (battleBuff == null)
					{
						battleBuff = battleHero.getBuffWithType((int)ImpactType.Impact250_ChkDotTotal, 0, false);
					}
					if (battleBuff != null)
					{
						return getDef(h, out defBuff, isSpecialSkill, talentsPassType, battleHero);
					}
				}
			}
			return getDef(h, out defBuff, isSpecialSkill, talentsPassType, null);
		}

		/// <summary>
		/// Effective defense is floor(constAdd + Def * defRate% * p2% * tempRate% * dotRate% *
		/// attackedRate%), with a floor of 10. Each factor starts at 100 and is fed by different
		/// buff families. p2 returns the special-skill factor to the caller. The call also clears
		/// h's ARMOUR_PIERCING_198 buffs, so a second call no longer includes that bonus.
		/// </summary>
		public static int getDef(AbstractBattleUnit h, out int p2, bool isSpecialSkill = false, int talentsPassType = -1, AbstractBattleUnit attacker = null)
		{
			talentsPassType = System.Math.Max(talentsPassType, 0);
			int constAdd = 0;
			int defRate = FULL_PERCENT;
			int positiveRate = 0;
			int negativeRate = 0;
			p2 = FULL_PERCENT;
			int tempRate = FULL_PERCENT;
			int attackedRate = FULL_PERCENT;
			int attackedPositive = 0;
			int attackedNegative = 0;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();

			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				// These four types share the growth formula of rate plus (attackNum + attackedNum)
				// * data1, subject to the buffGroup2 pass-type filter.
				if (battleBuff.getType() == (int)ImpactType.DEF_BUFF
				    || battleBuff.getType() == (int)ImpactType.TALENTS_Protect_73
				    || battleBuff.getType() == (int)ImpactType.DE_DEFEND_BUFF
				    || battleBuff.getType() == (int)ImpactType.Impact429)
				{
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						ConfImpact conf = battleBuff.getConf();

						constAdd += conf.num[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
						defRate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
						if (conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1 >= 0)
						{
							positiveRate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
						}
						else
						{
							negativeRate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
						}

						// A DEF_BUFF with data6 3 also scales with its remaining count: data5 -5
						// with 3 left adds -15 to defRate.
						if (battleBuff.getType() == (int)ImpactType.DEF_BUFF &&
						    battleBuff.getConf().data6 == 3)
						{
							defRate += battleBuff.getConf().data5 * battleBuff.getLeftCountNum();
							if (battleBuff.getConf().data5 * battleBuff.getLeftCountNum() >= 0)
							{
								positiveRate += battleBuff.getConf().data5 * battleBuff.getLeftCountNum();
							}
							else
							{
								negativeRate += battleBuff.getConf().data5 * battleBuff.getLeftCountNum();
							}
						}


						HotLog.Info("#防御buff# 防御buff起效了,计算后防御值增加{0},比例改为{1}", constAdd, defRate);
					}
				}

				if (battleBuff.getType() == (int)ImpactType.Impact515_BrightMemoryBuff)
				{
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						ConfImpact conf = battleBuff.getConf();
						constAdd += conf.num[battleBuff.getLevel() - 1];
						defRate += conf.rate[battleBuff.getLevel() - 1];
						if (conf.rate[battleBuff.getLevel() - 1] >= 0)
						{
							positiveRate += conf.rate[battleBuff.getLevel() - 1];
						}
						else
						{
							negativeRate += conf.rate[battleBuff.getLevel() - 1];
						}
						HotLog.Info("#防御buff# 防御buff起效了,计算后防御值增加{0},比例改为{1}", constAdd, defRate);
					}
				}

				// Base rate plus data2 per matched board item, held within plus or minus data3.
				// Example: rate -10, data2 -5 and 4 matches give -30, which becomes -25 with data3
				// 25. This type is not filtered by buffGroup2.
				if (battleBuff.getType() == (int)ImpactType.EXTRA_LOW_DEF_BY_MATCH_ITEM_COUNT)
				{
					ConfImpact conf = battleBuff.getConf();
					int baseRate = conf.rate[battleBuff.getLevel() - 1];
					int matchRate = battleBuff.matchItemCount * conf.data2;
					int totalMatchRate = baseRate + matchRate;
					if (totalMatchRate > 0)
					{
						if (totalMatchRate > conf.data3)
						{
							totalMatchRate = conf.data3;
						}
					}
					else if (totalMatchRate < -conf.data3)
					{
						totalMatchRate = -conf.data3;
					}

					defRate += totalMatchRate;
					if (totalMatchRate >= 0)
					{
						positiveRate += totalMatchRate;
					}
					else
					{
						negativeRate += totalMatchRate;
					}
				}

				// Special-skill defense goes into p2, a separate multiplier, and not into defRate,
				// so it compounds with the other factors.
				if (isSpecialSkill)
				{
					if (battleBuff.getType() == (int)ImpactType.SPECIAL_DEFEND_BUFF || battleBuff.getType() == (int)ImpactType.Impact433)
					{
						if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
						{
							ConfImpact conf = battleBuff.getConf();
							constAdd += conf.num[battleBuff.getLevel() - 1];
							p2 += conf.rate[battleBuff.getLevel() - 1];
						}
					}
				}

				// Armour piercing adds data1 to its own multiplier, tempRate; these buffs are
				// removed right after the loop.
				if (battleBuff.getType() == (int)ImpactType.ARMOUR_PIERCING_198)
				{
					ConfImpact conf = battleBuff.getConf();
					tempRate += conf.data1;
				}

				// Impact286 feeds attackedRate, a separate multiplier, with the same magnitude cap
				// against data2 that Impact285 uses for attack.
				if (battleBuff.getType() == (int)ImpactType.Impact286_DEF_BUFF)
				{
					ConfImpact conf = battleBuff.getConf();
					if (battleBuff.getAttackedNum() > 0)
					{
						int attackedValue = conf.rate[battleBuff.getLevel() - 1] +
						                    battleBuff.getAttackedNum() * battleBuff.getConf().data1;
						if (System.Math.Abs(attackedValue) > System.Math.Abs(battleBuff.getConf().data2))
						{
							attackedValue = battleBuff.getConf().data2;
							if (attackedValue >= 0)
							{
								attackedPositive += attackedValue;
							}
							else
							{
								attackedNegative += attackedValue;
							}
						}


						attackedRate += attackedValue;
					}
					else
					{
						attackedRate += conf.rate[battleBuff.getLevel() - 1];
						if (conf.rate[battleBuff.getLevel() - 1] >= 0)
						{
							attackedPositive += conf.rate[battleBuff.getLevel() - 1];
						}
						else
						{
							attackedNegative += conf.rate[battleBuff.getLevel() - 1];
						}
					}
				}
			}
			// Clearing after the scan makes armour piercing apply to this one calculation only.
			h.clearBuffWithType((int)ImpactType.ARMOUR_PIERCING_198);
			// DOTs counted by Impact250 for this attacker lower dotRate; without an attacker it
			// stays 100.
			int dotRate = FULL_PERCENT;
			if (attacker != null)
			{
				int dotCount = Impact250_ChkDotTotal.getInstance().Execute(attacker, h, out var battleBuff250);
				if (dotCount > 0 && battleBuff250 != null &&
				    Utils.TryGetValue(battleBuff250.getConf().rate, battleBuff250.getLevel() - 1, out int perDotRate))
				{
					dotRate -= dotCount * perDotRate;
				}
			}
			// Example: Def 200, constAdd 0, defRate 80 and every other factor 100 give floor(200 *
			// 0.8) = 160.
			int def = (int)System.Math.Floor((double)(constAdd + h.getDef() * (defRate / 100f) * (p2 / 100f) * (tempRate / 100f) * (dotRate / 100f) * (attackedRate / 100f)));
			// With Impact464 the defRate factor is rebuilt as 100 + positive + negative, with one
			// side boosted by data1 percent of (100 + part), and attackedRate is rebuilt the same
			// way. data2 selects the side: 0 the positive part, 1 the negative part held at -100
			// or above.
			var resistBuff = h.GetResistBuff((int)ImpactType.Impact464_TroppTalentSkill2);
			if (resistBuff != null) {
				var resistConf = resistBuff.getConf();
				float positiveValue = positiveRate;
				float negativeValue = negativeRate;
				if (resistConf.data2 == 0 && positiveRate != 0) {
					positiveValue += (100 + positiveValue) * resistConf.data1 / 100f;
				}
				else if (resistConf.data2 == 1 && negativeRate != 0) {
					if (negativeValue <= -100) negativeValue = -100;
					negativeValue += (100 + negativeValue) * resistConf.data1 / 100f;
				}
				float attackedPositiveValue = attackedPositive;
				float attackedNegativeValue = attackedNegative;
				if (resistConf.data2 == 0 && attackedPositive != 0) {
					attackedPositiveValue += (100 + attackedPositiveValue) * resistConf.data1 / 100f;
				}
				else if (resistConf.data2 == 1 && attackedNegative != 0) {
					if (attackedNegativeValue <= -100) attackedNegativeValue = -100;
					attackedNegativeValue += (100 + attackedNegativeValue) * resistConf.data1 / 100f;
				}
				def = (int)System.Math.Floor((double)(constAdd + h.getDef() * ((100 + positiveValue + negativeValue) / 100f) * (p2 / 100f) * (tempRate / 100f) * (dotRate / 100f) * ((100 + attackedPositiveValue + attackedNegativeValue)/100f)));
			}
			// Defense below 10 is raised to 10 after the warning is logged.
			if (def < 10)
			{
				HotLog.Warn("防御力被削减的低于10了,常量:{0},p:{1},p2:{2},p3:{3},p4:{4}", constAdd, defRate, p2, tempRate, dotRate);
				def = 10;
			}
			return def;
		}
		/// <summary>
		/// Averages crit chance across the list with integer division, then succeeds when a draw in
		/// 0..99 is below it. Units with 30 and 45 average to 37.
		/// </summary>
		public static bool isCrit<T>(BattleLogicModel model, System.Collections.Generic.List<T> hList, BattleRandom rand, BattleRandomType type, AbstractBattleUnit target, params object[] args) where T : AbstractBattleUnit
		{
			int crit = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				T t = hList[i];
				crit += getCritNum(t, target);
			}
			crit /= hList.Count;
			return rand.nextInt(model, 100, type, args) < crit;
		}

		/// <summary>
		/// A minion rolls with its godfather's crit chance.
		/// </summary>
		public static bool isCrit(BattleLogicModel model, AbstractBattleUnit b, BattleRandom rand, BattleRandomType type, AbstractBattleUnit target, params object[] args)
		{
			if (b.isMinion())
			{
				b = b.getGodFather();
			}
			int crit = getCritNum(b, target);
			return rand.nextInt(model, 100, type, args) < crit;
		}

		/// <summary>
		/// Crit chance is the unit's base crit plus CRIT_BUFF rates, plus the low-HP bonus when the
		/// unit's HP is at or below the target's, plus data1 of Impact468. A null target counts as
		/// HP 0, so the low-HP bonus then needs the unit's own HP to be 0 or less.
		/// </summary>
		public static int getCritNum(AbstractBattleUnit h, AbstractBattleUnit target)
		{
			int crit = h.getCritAdd();
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.CRIT_BUFF)
				{
					ConfImpact conf = battleBuff.getConf();
					crit += conf.rate[battleBuff.getLevel() - 1];
				}

				if (battleBuff.getType() == (int)ImpactType.ADD_CRIT_RATE_LESS_HP)
				{
					if (h.Hp <= (target?.Hp ?? 0))
					{
						ConfImpact conf = battleBuff.getConf();
						crit += conf.rate[battleBuff.getLevel() - 1];
					}
				}
			}
			var battleBuff468 = h.GetResistBuff((int)ImpactType.Impact468_TroppTalentSkill6);
			if (battleBuff468 != null)
			{
				var impact468 = battleBuff468.getConf();
				if (impact468 != null)
				{
					crit += impact468.data1;
				}
			}
			return crit;
		}

		/// <summary>
		/// Rate of the first CHANGE_MATCH_ATK buff at its level, or 0 when the unit has none.
		/// </summary>
		public static int getMatchFactBuff(AbstractBattleUnit t)
		{
			BattleBuff battleBuff = t.getBuffWithType((int)ImpactType.CHANGE_MATCH_ATK, 0);
			if (battleBuff != null)
			{
				return battleBuff.getConf().rate[battleBuff.getLevel() - 1];
			}

			return 0;
		}

		/// <summary>
		/// True when a hidden buff of the protect type for elementType passes the buffGroup2
		/// pass-type filter. elementType must be 1 to 5 to index PROTECT_LIST; an empty hidden list
		/// returns false before the index is used.
		/// </summary>
		public static bool isElementProtectBuff(AbstractBattleUnit h, int elementType, int talentsPassType)
		{
			System.Collections.Generic.List<BattleBuff> buffsHide = h.getBuffsHide();
			if (buffsHide.Count == 0)
			{
				return false;
			}

			// Clamped after the empty check, so -1 behaves like 0 and lets every matching buff
			// count.
			talentsPassType = System.Math.Max(talentsPassType, 0);
			for (int i = 0; i < buffsHide.Count; i++)
			{
				BattleBuff battleBuff = buffsHide[i];
				if (battleBuff.getType() == PROTECT_LIST[elementType - 1])
				{
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						return true;
					}
				}
			}
			return false;
		}



		/// <summary>
		/// Sums the rates of element-counter buffs for elementType over the unit's full buff list.
		/// It returns the sum when positive, otherwise -1. Callers test this value against -1, so a
		/// negative or zero sum behaves the same as no buff.
		/// </summary>
		public static int getElementCounterNum(AbstractBattleUnit h, int elementType, int talentsPassType)
		{
			System.Collections.Generic.List<BattleBuff> totalBuffs = h.GetTotalBuffs();
			if (totalBuffs.Count == 0)
			{
				return -1;
			}

			talentsPassType = System.Math.Max(talentsPassType, 0);
			int total = 0;
			for (int i = 0; i < totalBuffs.Count; i++)
			{
				BattleBuff battleBuff = totalBuffs[i];
				if (battleBuff.getType() == PROTECT_COUNTER_LIST[elementType - 1])
				{
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						total += battleBuff.getConf().rate[battleBuff.getLevel() - 1];
					}
				}
			}
			if (total > 0)
			{
				return total;
			}

			return -1;
		}

		/// <summary>
		/// Hit starts at 100 and adds HIT_BUFF rates, plus ADD_HIT_TARGET_LESS_HP rates when a
		/// target with more HP is given. Minions return 100 without looking at their buffs.
		/// </summary>
		public static int getHit(AbstractBattleUnit h,AbstractBattleUnit t)
		{
			int hit = 100;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			if (h.isMinion())
			{
				return hit;
			}
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				ConfImpact conf = battleBuff.getConf();
				if (battleBuff.getType() == (int)ImpactType.HIT_BUFF)
				{
					hit += conf.rate[battleBuff.getLevel() - 1];
				}else if (battleBuff.getType() == (int)ImpactType.ADD_HIT_TARGET_LESS_HP && t!=null && t.Hp > h.Hp)
				{
					hit += conf.rate[battleBuff.getLevel() - 1];
				}
			}
			return hit;
		}

		/// <summary>
		/// Compares a draw in 0..amount*100-1 against totalHit. With amount 2 and totalHit 150 the
		/// chance is 150 / 200 = 75 percent.
		/// </summary>
		public static bool isHit(BattleLogicModel model, int totalHit, int amount, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			int range = amount * 100;
			return rand.nextInt(model, range, type, args) < totalHit;
		}

		/// <summary>
		/// Succeeds when a draw in 0..99 is below hitValue, so the value acts as a percentage.
		/// </summary>
		public static bool isHit(BattleLogicModel model, int hitValue, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			return rand.nextInt(model, 100, type, args) < hitValue;
		}

		/// <summary>
		/// Rolls the level rate of the unit's DODGE_SKILL_NORMAL buff; without that buff there is
		/// no dodge. The zeros fill the attacker slots of the roll arguments.
		/// </summary>
		public static bool isDodgedNewNormal(BattleLogicModel model, AbstractBattleUnit h)
		{
			BattleBuff battleBuff = h.getBuffWithType((int)ImpactType.DODGE_SKILL_NORMAL, 0);
			if (battleBuff != null)
			{
				int chance = battleBuff.getConf().rate[battleBuff.getLevel() - 1];
				return isHit(model, chance, model.rand, BattleRandomType.IS_DODGE_SKILL_ENEMY, 0, 0, 0, h.getConfId(),
					h.getPosition(), h.isMonster(), chance);
			}
			return false;
		}

		/// <summary>
		/// Maps positions 1 to 5 onto the near1..near5 arrays; any other position returns null.
		/// </summary>
		public static int[] getArrayNearX(HotConfArray array, int pos)
		{
			if (pos == 1)
			{
				return array.near1;
			}

			if (pos == 2)
			{
				return array.near2;
			}

			if (pos == 3)
			{
				return array.near3;
			}

			if (pos == 4)
			{
				return array.near4;
			}

			if (pos == 5)
			{
				return array.near5;
			}

			return null;
		}

		/// <summary>
		/// Adds only positive per-mille element bonuses, so 300 and 200 give 0.5, and a negative
		/// value is ignored rather than subtracted.
		/// </summary>
		public static float getEquipmentElementDamage<T>(System.Collections.Generic.List<T> hList, int targetRelation) where T : AbstractBattleUnit
		{
			float total = 0f;
			for (int i = 0; i < hList.Count; i++)
			{
				T element = hList[i];
				int elementDamage = element.getElementDamage(targetRelation);
				if (elementDamage > 0)
				{
					total += elementDamage;
				}
			}
			return total / 1000f;
		}

		/// <summary>
		/// Equipment crit damage is per mille and Impact233 buffs are percent; both become one
		/// fraction. Equipment 500 and buff rates 20 give 0.5 + 0.2 = 0.7.
		/// </summary>
		public static float getEquipmenCritDamage<T>(System.Collections.Generic.List<T> hList) where T : AbstractBattleUnit
		{
			int critValue = 0;
			int buffRate = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				T t = hList[i];
				critValue += t.getEquipmentCritDamageValue();
				System.Collections.Generic.List<BattleBuff> list = t.getBuffWithType((int)ImpactType.Impact233_AddCritDamage);
				if (list != null)
				{
					for (int j = 0; j < list.Count; j++)
					{
						BattleBuff battleBuff = list[j];
						buffRate += battleBuff.GetRateByLevel();
					}
				}
			}
			if (buffRate > 0)
			{
				HotLog.Info(string.Format("#暴击# buff233提供的暴击伤害百分比为:{0}%", buffRate));
			}
			HotLog.Info(string.Format("#暴击# buff和神器总提供的暴击伤害百分比为:{0}", (float)critValue / 1000f + buffRate / 100f));
			return (float)critValue / 1000f + buffRate / 100f;
		}

		/// <summary>
		/// Plain sum of each unit's equipment attack damage value.
		/// </summary>
		public static int getEquipmentAttackDamage<T>(System.Collections.Generic.List<T> hList) where T : AbstractBattleUnit
		{
			int total = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				T t = hList[i];
				total += t.getEquipmentAttackDamageValue();
			}
			return total;
		}

		/// <summary>
		/// Returns the level rate of the first REFLECT_RATE_BUFF that passes the pass-type filter,
		/// multiplied by the target's star count; rate 10 at 3 stars gives 30. It returns -1 when
		/// no such buff applies.
		/// </summary>
		public static int getReflectBuffSkillDamage(AbstractBattleUnit t, int talentsPassType, int elementPCount, bool isProtect, int elementReflectBuff)
		{
			
			System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.REFLECT_RATE_BUFF)
				{
					talentsPassType = System.Math.Max(talentsPassType, 0);
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						return battleBuff.getConf().rate[battleBuff.getLevel() - 1] * t.getConfStar();
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Rebound chance is data1 * level, capped at data2; data1 10 at level 3 gives 30, capped
		/// to 25 when data2 is 25. On a successful roll it returns the buff's level rate;
		/// otherwise, or without the buff, it returns 0.
		/// </summary>
		public static int isBeboundNew(BattleLogicModel model, AbstractBattleUnit h)
		{
			BattleBuff battleBuff = h.getBuffWithType((int)ImpactType.HURT_REBOUND_RATE, 0);
			if (battleBuff != null)
			{
				int chance = battleBuff.getConf().data1*battleBuff.getLevel();
				if (chance > battleBuff.getConf().data2)
				{
					chance = battleBuff.getConf().data2;
				}
				if (isHit(model, chance, model.rand, BattleRandomType.RANDOM_BEBOUND, h.getConfId()))
				{
					return battleBuff.getConf().rate[battleBuff.getLevel() - 1];
				}
			}
			return 0;
		}

		/// <summary>
		/// Only the first HURT_ADD_MANA buff decides. Its power is data1 plus data2 per reflected
		/// hit this round, and it is added only when positive and the unit is not full. The method
		/// returns false after that first buff even if no power was added.
		/// </summary>
		public static bool IsHaveBuffReflectGetMana(AbstractBattleUnit h)
		{
			var buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.HURT_ADD_MANA)
				{
					int power = battleBuff.getConf().data1 + h.RoundHitReflectNum * battleBuff.getConf().data2;
					if (power > 0 && !h.isFullPower())
					{
						h.AddPower(power);
						return true;
					}

					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// True when any HURT_SHARE buff passes the buffGroup2 pass-type filter.
		/// </summary>
		public static bool hasShareBuff(AbstractBattleUnit h, int talentsPassType)
		{
			talentsPassType = System.Math.Max(talentsPassType, 0);
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.HURT_SHARE && (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The -1 pass type clamps to 0, so any HURT_SHARE buff counts.
		/// </summary>
		public static bool hasShareBuff(AbstractBattleUnit h)
		{
			return hasShareBuff(h, -1);
		}

		/// <summary>
		/// Collects units with HP other than 0 that hold at least one HURT_SHARE buff; the inner
		/// break adds each unit at most once.
		/// </summary>
		public static System.Collections.Generic.List<T> getHumanHaveShareBuff<T>(System.Collections.Generic.List<T> hs, int talentsPassType) where T : AbstractBattleUnit
		{
			System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
			for (int i = 0; i < hs.Count; i++)
			{
				T t = hs[i];
				if (t.Hp != 0)
				{
					System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
					for (int j = 0; j < buffs.Count; j++)
					{
						BattleBuff battleBuff = buffs[j];
						if (battleBuff.getType() == (int)ImpactType.HURT_SHARE)
						{
							list.Add(t);
							break;
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns nothing when the attacker cannot recover HP. For each NORMAL_ATTACK_RECEIVE buff
		/// it adds rate percent of a single common-hit damage plus num. The damage is computed
		/// once, lazily, with -1 as the "not yet" marker, so the random draw in countCommonHurt
		/// happens only if such a buff exists. Example: damage 400, rate 25, num 10 give 110.
		/// </summary>
		public static int getGridHitAttackReceive(BattleLogicModel model,AbstractBattleUnit mine, AbstractBattleUnit t, float fact, int elementDef, int curComboNum, float pvpExtraDamage,int talent76_groupType, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			if (!mine.isCanRecoverHp())
			{
				return 0;
			}
			int total = 0;
			int commonHurt = -1;
			System.Collections.Generic.List<BattleBuff> buffs = mine.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.NORMAL_ATTACK_RECEIVE)
				{
					if (commonHurt < 0)
					{
						commonHurt = countCommonHurt(model,mine, t, getAtk(mine, false,true,t), getDef(t, false, talent76_groupType,mine), fact, 1, elementDef, curComboNum, pvpExtraDamage, mine.getEquipmentAttackDamageValue(), t.getEquipmentAttackDamageValue(), rand, type, args);
					}
					total += (int) (commonHurt * battleBuff.getConf().rate[battleBuff.getLevel() - 1] / 100f) + battleBuff.getConf().num[battleBuff.getLevel() - 1];
				}
			}
			return total;
		}

		/// <summary>
		/// Power-gain multiplier: 100 plus the unit's powerAdd plus the rates of power buffs.
		/// Sleep, dizziness, limit, daftness, lure and an active martyr buff set the rate to 0 and
		/// stop the scan, so buffs listed after them add nothing. Base 10 with rate 150 gives 15
		/// power, and a negative result becomes 0.
		/// </summary>
		public static int getAddPower(AbstractBattleUnit h, float baseValue,BattleLogicModel model)
		{
			int rate = FULL_PERCENT;
			rate += h.getPowerAdd();
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.POWER_PERCENT || battleBuff.getType() == (int)ImpactType.TALENTS_Delay_79 || battleBuff.getType() == (int)ImpactType.Impact330_DotWithPowerPercent)
				{
					ConfImpact conf = battleBuff.getConf();
					rate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
					continue;
				}
				if (battleBuff.getType() == (int)ImpactType.LIMIT_POWER)
				{
					rate = 0;
					break;
				}


				if (battleBuff.getType() == (int)ImpactType.Impact310_Sleeping ||
				    battleBuff.getType() == (int)ImpactType.Impact311_DeepSleeping)
				{
					rate = 0;
					break;
				}

				if (battleBuff.getType() == (int)ImpactType.Impact351_DizzinessBuff)
				{
					rate = 0;
					break;
				}
				if (battleBuff.getType() == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202)
				{
					ConfImpact conf = battleBuff.getConf();
					// The cell-count part is capped at data3: 6 matches with data2 5 and data3 20
					// add 20, not 30.
					rate += conf.rate[battleBuff.getLevel() - 1] + System.Math.Min(battleBuff.matchItemCount * conf.data2, conf.data3);
					continue;
				}
				if (battleBuff.getType() == (int)ImpactType.Impact445_DaftnessBuff)
				{
					rate = 0;
					break;
				}
				if (battleBuff.getType() == (int)ImpactType.Impact494_LureDebuff)
				{
					rate = 0;
					break;
				}
				if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum !=0)
				{
					rate = 0;
					break;
				}
			}
			// Impact252 adds dotCount * perDotRate percent after the buff scan.
			var dotCount = Impact252_ChkDotTotal.getInstance().Execute(model,h, out var battleBuff252);
			if (dotCount > 0 && battleBuff252!=null) {
				if (Utils.TryGetValue(battleBuff252.getConf().rate, battleBuff252.getLevel() - 1, out int perDotRate)) {
					rate += dotCount * perDotRate;
				}
				HotLog.Info("#能量# dot计数:{0},提供了{1}%的加成",dotCount,dotCount*perDotRate);
			}
			int power = (int)(baseValue * rate / 100f);
			if (power < 0)
			{
				power = 0;
			}

			return power;
		}

		/// <summary>
		/// Sums the rates of element-defense buffs for elementType, read from the godfather's buffs
		/// when h is a minion; elementType must be 1 to 5 to index ElementDefIdList.
		/// </summary>
		public static int getElementDef(AbstractBattleUnit h, int elementType, int talentsPassType)
		{
			talentsPassType = System.Math.Max(talentsPassType, 0);
			int rate = 0;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			if (h.isMinion())
			{
				buffs = h.getGodFather().getBuffs();
			}
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == ElementDefIdList[elementType - 1])
				{
					if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
					{
						ConfImpact conf = battleBuff.getConf();
						rate += conf.rate[battleBuff.getLevel() - 1];
					}
				}
			}
			return rate;
		}

		/// <summary>
		/// Damage of a common hit. r = atk / def, and ratioFactor = 0.83^((r + 4 / (n^2 + n)) /
		/// (5.4 + r / 20)) where n is heroNum. Base = (ratioFactor * r)^1.35 * 100 / 3, and r below
		/// 0.1 is treated as 0.1. Example: atk = def and n = 1 give ratioFactor about 0.90 and base
		/// about 29 before the multipliers. The result then passes through the attacker's
		/// HURT_DAMAGE_CHANGE buffs and the target's damage modifiers.
		/// </summary>
		public static int countCommonHurt(BattleLogicModel model, AbstractBattleUnit h, AbstractBattleUnit t, int atk, int def, float fact, int heroNum, int elementDef, int curComboNum, float pvpExtraDamage, float atkEquipmentSkill, float defEquipmentSkill, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			double ratioFactor = Math.Pow(0.8299999833106995, ((float) atk / (float) def + 4.0 / (Math.Pow((double) heroNum, 2.0) + heroNum)) / (5.4f + (float) atk / (float) def / 20f));
			double baseDamage = 0.0;
			if ((float) atk / (float) def < 0.1f)
			{
				baseDamage = Math.Pow(0.10000000149011612 * ratioFactor, 1.350000023841858) * 100.0 / 3.0;
			}
			else
			{
				baseDamage = Math.Pow(ratioFactor * atk / def, 1.350000023841858) * 100.0 / 3.0;
			}

			// The attacker's equipment value is held at 0 or above and the defender's at 0 or
			// below, so the attacker side can only raise damage and the defender side can only
			// lower it.
			if (atkEquipmentSkill < 0f)
			{
				atkEquipmentSkill = 0f;
			}

			if (defEquipmentSkill > 0f)
			{
				defEquipmentSkill = 0f;
			}

			HotLog.Info("#伤害# 没有计算可知系数时的值{0},克制系数{1},注:克制系数包含暴击伤害", baseDamage, fact);
			// A draw in 0..999 becomes a spread factor from 0.9 to just under 1.1; combo n adds
			// 0.1 * n over a 0.9 base, so combo 1 is neutral.
			int randomValue = rand.nextInt(model, 1000, type, args);
			// Element defense divides the damage: elementDef 40 gives a divisor of 1 + 0.4 * 0.75
			// = 1.3.
			double damage = baseDamage * fact / (1f + elementDef / 100f * 0.75f) * (0.9f + curComboNum * 0.1f) * (1f + atkEquipmentSkill / 1000f + defEquipmentSkill / 1000f) * (0.9f + 0.2f * randomValue / 1000f) * pvpExtraDamage;
			int result = getCommonAtk(h, damage);
			// The target's modifiers are applied without an attacker, so the attacker-side and
			// skill-only parts of getDamageModifyValue do not apply.
			result = getDamageModifyValue(t, result, null, false, false);
			return result;
		}

		/// <summary>
		/// Scales damage by the sum of the HURT_DAMAGE_CHANGE rates. Only when the rate differs
		/// from 100 is the result kept at 1 or above; 10.0 at rate 150 gives 15.
		/// </summary>
		public static int getCommonAtk(AbstractBattleUnit h, double atk)
		{
			int rate = FULL_PERCENT;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.HURT_DAMAGE_CHANGE)
				{
					ConfImpact conf = battleBuff.getConf();
					rate += conf.rate[battleBuff.getLevel() - 1];
				}
			}
			if (rate != FULL_PERCENT)
			{
				double result = atk * rate / 100.0;
				if (result < 1.0)
				{
					result = 1.0;
				}
				return (int) result;
			}
			return (int) atk;
		}

		/// <summary>
		/// Final damage rate for hits on h, starting at 100. It adds h's own modifier buffs, the
		/// resist buffs 384 and 120, and, for skill hits with an attacker, the attacker's
		/// skill-damage buffs and chances to double. The damage is then scaled, and after that come
		/// DOT reduction (466), damage recording (501), monster combo bonus (517), growth counters
		/// (518) and the trigger-DOT factor. A negative result becomes 1 and 0 stays 0.
		/// </summary>
		public static int getDamageModifyValue(AbstractBattleUnit h, int endDamage, AbstractBattleUnit startHuman, bool isDotHurt, bool isSkillHurt, bool isTriggerDot)
		{
			int damageRate = 100;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				// HIGH_DOT_DAMAGE sits outside the else-if chain, so for DOT hits it stacks with
				// whichever branch below also matches.
				if (isDotHurt && battleBuff.getType() == (int)ImpactType.HIGH_DOT_DAMAGE)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.rate[battleBuff.getLevel() - 1];
				}
				if (battleBuff.getType() == (int)ImpactType.DAMAGE_MODIFY)
				{
					ConfImpact conf = battleBuff.getConf();
					// DAMAGE_MODIFY grows with the recorded hits: rate -20 with data1 5 after 2
					// hits adds -10.
					damageRate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.attackNum + battleBuff.attackedNum) * conf.data1;
				}
				else if (battleBuff.getType() == (int)ImpactType.Impact274_DAMAGE_MODIFYAndDeadTriggerSkill)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.rate[battleBuff.getLevel() - 1];
				}
				else if (battleBuff.getType() == (int)ImpactType.Impact310_Sleeping || battleBuff.getType() == (int)ImpactType.Impact311_DeepSleeping)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.data2;
				}
				else if (battleBuff.getType() == (int)ImpactType.Impact312_DamageToPower)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.data1;
				}
				else if (battleBuff.getType() == (int)ImpactType.Impact381_ReboundSkillHurt)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.data1;
				}
				else if (battleBuff.getType() == (int)ImpactType.Impact385_ShieldBlessing)
				{
					ConfImpact conf = battleBuff.getConf();
					damageRate += conf.data1;
				}
				// Duel and color modifiers on the target only apply to skill hits with a known
				// attacker; the duel bonus also needs the buff's source to have the same conf id
				// as the attacker.
				if (isSkillHurt && startHuman != null)
				{
					if (battleBuff.getType() == (int)ImpactType.Impact289_Duel && h.IsDuel && startHuman.getConfId() == battleBuff.startHuman.getConfId())
					{
						ConfImpact conf = battleBuff.getConf();
						damageRate += conf.data1;
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact340_ColorDamage && startHuman.getRelation() == battleBuff.conf.data1)
					{
						ConfImpact conf = battleBuff.getConf();
						damageRate += conf.rate[battleBuff.getLevel() - 1];
					}
				}
			}
			// Resist buff 384 adds its rate only when the attacker's relation equals data1.
			BattleBuff relationBuff = h.GetResistBuff(384);
			if (relationBuff != null && isSkillHurt && startHuman != null)
			{
				ConfImpact conf = relationBuff.getConf();
				if (startHuman.getRelation() == conf.data1)
				{
					damageRate += conf.rate[relationBuff.getLevel() - 1];
				}
			}
			BattleBuff resistBuff120 = h.GetResistBuff(120);
			if (resistBuff120 != null)
			{
				ConfImpact conf = resistBuff120.getConf();
				damageRate += conf.rate[resistBuff120.getLevel() - 1] + (resistBuff120.attackNum + resistBuff120.attackedNum) * conf.data1;
			}
			// Only the last TRIGGER_ONE_DOT buff on the attacker is kept; it scales the damage
			// near the end when isTriggerDot is set.
			BattleBuff dotTriggerBuff = null;
			if (startHuman != null)
			{
				System.Collections.Generic.List<BattleBuff> attackerBuffs = startHuman.getBuffs();
				for (int i = 0; i < attackerBuffs.Count; i++)
				{
					BattleBuff attackerBuff = attackerBuffs[i];
					if (isSkillHurt)
					{
						if (attackerBuff.getType() == (int)ImpactType.ADD_SKILL_HURT || attackerBuff.getType() == (int)ImpactType.Impact336_AddSkillHurtByHit)
						{
							ConfImpact conf = attackerBuff.getConf();
							damageRate += conf.rate[attackerBuff.getLevel() - 1] + (attackerBuff.getAttackNum() + attackerBuff.getAttackedNum()) * attackerBuff.getConf().data1;
						}
						else if (attackerBuff.getType() == (int)ImpactType.TRIGGER_ONE_DOT)
						{
							dotTriggerBuff = attackerBuff;
						}
						else if (attackerBuff.getType() == (int)ImpactType.Impact289_Duel && startHuman.IsDuel)
						{
							ConfImpact conf = attackerBuff.getConf();
							damageRate += conf.rate[attackerBuff.getLevel() - 1];
						}
						else if (attackerBuff.getType() == (int)ImpactType.Impact385_ShieldBlessing)
						{
							ConfImpact conf = attackerBuff.getConf();
							damageRate += conf.rate[attackerBuff.getLevel() - 1];
						}
					}
				}
				// The Impact358 buff and the 358 resist buff roll separately and each doubles the
				// rate, so both succeeding gives four times. Impact490 rolls only when neither
				// doubled. Each success also stores a crit animation on h.
				if (isSkillHurt)
				{
					bool isDoubled = false;
					BattleBuff doubleBuff = startHuman.getBuffWithType((int)ImpactType.Impact358_CriticalDamage, 0, false);
					if (doubleBuff != null)
					{
						ConfImpact conf = doubleBuff.getConf();
						BattleLogicModel model = startHuman.getModel();
						int range = 100;
						int randomValue = model.rand.nextInt(model, range, BattleRandomType.SELECT_FRIENDS, -1, range, false);
						int chance = conf.rate[doubleBuff.level - 1];
						if (randomValue <= chance)
						{
							isDoubled = true;
							damageRate *= 2;
							h.AnimParam4Crit = new AnimParam4Crit { target = BattleUnitPos.Allocate(h) };
						}
					}
					BattleBuff resistDoubleBuff = startHuman.GetResistBuff(358);
					if (resistDoubleBuff != null)
					{
						ConfImpact conf = resistDoubleBuff.getConf();
						BattleLogicModel model = startHuman.getModel();
						int range = 100;
						int randomValue = model.rand.nextInt(model, range, BattleRandomType.SELECT_FRIENDS, -1, range, false);
						int chance = conf.rate[resistDoubleBuff.level - 1];
						if (randomValue <= chance)
						{
							isDoubled = true;
							damageRate *= 2;
							h.AnimParam4Crit = new AnimParam4Crit { target = BattleUnitPos.Allocate(h) };
						}
					}
					BattleBuff criticalBuff = startHuman.getBuffWithType((int)ImpactType.Impact490_CriticalDamageTimes, 0, false);
					if (criticalBuff != null && !isDoubled)
					{
						ConfImpact conf = criticalBuff.getConf();
						BattleLogicModel model = startHuman.getModel();
						int range = 100;
						int randomValue = model.rand.nextInt(model, range, BattleRandomType.SELECT_FRIENDS, -1, range, false);
						int chance = conf.rate[criticalBuff.level - 1];
						if (randomValue <= chance)
						{
							isDoubled = true;
							damageRate *= 2;
							h.AnimParam4Crit = new AnimParam4Crit { target = BattleUnitPos.Allocate(h) };
							// The 490 trigger flag on the attacker is set only while the buff has
							// charges left (leftCountNum above 0).
							if (criticalBuff.leftCountNum > 0)
							{
								startHuman.IsTrigger490CriticalDamage = true;
							}
						}
					}
				}
			}
			if (Loggers.battleLogger.isDebugEnabled())
			{
				Loggers.battleLogger.debug("getDamageModifyValue after modified , damage rate = {0}", damageRate);
			}
			HotLog.Info("#伤害# getDamageModifyValue after modified , damage rate = {0}", damageRate);
			// Example: endDamage 300 at a rate of 140 gives 420.
			int damage = (int) (endDamage * damageRate / 100f);
			// For DOT hits, resist buff 466 cuts the damage by data1 percent. Its animation is set
			// at most once per round, since passedRound records the round in which it fired.
			BattleBuff dotReduceBuff = h.GetResistBuff(466);
			if (dotReduceBuff != null && isDotHurt)
			{
				ConfImpact conf = dotReduceBuff.getConf();
				if (conf != null)
				{
					damage = (int) (damage * (100 - conf.data1) / 100f);
					if (dotReduceBuff.canTakeEffectThisRound(h.getModel()))
					{
						dotReduceBuff.passedRound = h.getModel().roundTimes;
						h.troopTalnetSkill4Anim = new AnimParam4HurtEffect { target = BattleUnitPos.Allocate(h), confImpact = conf };
					}
				}
			}
			// Impact501 can change damage through the ref argument, so it runs after scaling and
			// before the attacker's flat effects.
			if (h.getBuffWithType((int)ImpactType.Impact501_DamageRecordAndFreeBuff, 0, false) != null)
			{
				var recordAnimParam = Impact501_DamageRecordAndFreeBuff.getInstance().ExecuteDamageRecord(h, ref damage);
				if (recordAnimParam != null)
				{
					h.DamageRecordAnimParam = new AnimParam4SameTimeShow();
					h.DamageRecordAnimParam.Add(recordAnimParam);
				}
			}
			// Monster attackers with Impact517 deal data1 percent more on non-skill hits;
			// Impact518 advances two growth counters by 1 for the same kind of hit.
			if (startHuman != null)
			{
				BattleBuff buff517 = startHuman.GetResistBuffWithType((int)ImpactType.Impact517_AddComboDamage);
				if (buff517 != null && !isSkillHurt && startHuman.isMonster())
				{
					damage = (int) (damage * (100 + buff517.getConf().data1) / 100f);
				}
				if (startHuman.GetResistBuffWithType((int)ImpactType.Impact518_GrowthMechanism) != null && !isSkillHurt && startHuman.isMonster())
				{
					Impact518_GrowthMechanism.getInstance().Execute(startHuman, Impact518_GrowthType.MaxCombo, 1);
					Impact518_GrowthMechanism.getInstance().Execute(startHuman, Impact518_GrowthType.AddCombo, 1);
				}
			}
			if (dotTriggerBuff != null && isTriggerDot)
			{
				ConfImpact conf = dotTriggerBuff.getConf();
				damage = (int) (damage * conf.rate[dotTriggerBuff.getLevel() - 1] / 100f);
			}
			// Negative damage becomes 1; zero stays 0.
			if (damage < 0)
			{
				damage = 1;
			}
			return damage;
		}

		/// <summary>
		/// Same as the six-argument form with isTriggerDot false, so a TRIGGER_ONE_DOT buff never
		/// scales the damage here.
		/// </summary>
		public static int getDamageModifyValue(AbstractBattleUnit h, int endDamage, AbstractBattleUnit startHuman, bool isDotHurt, bool isSkillHurt)
		{
			return getDamageModifyValue(h, endDamage, startHuman, isDotHurt, isSkillHurt, false);
		}

		/// <summary>
		/// Base HP = hp + hpUpLv * (level - 1) + hpUpgrade * (rank - 1) + hpUpLv * sum of titleLv
		/// over the first rank - 1 entries + break bonuses. Example: hp 100, hpUpLv 5, level 11,
		/// rank 1, no breaks give 150. titleLv needs at least rank - 1 entries.
		/// </summary>
		public static int getBaseHp(ConfHero confHero, int rank, int level, int breakCount, int breakHeroLevel)
		{
			int titleCount = rank - 1;
			float titleAdd = 0f;
			for (int i = 0; i < titleCount; i++)
			{
				titleAdd += confHero.titleLv[i] * confHero.hpUpLv;
			}
			float breakAdd = confHero.hpBreak * breakCount + confHero.hpUpLvBreak * breakHeroLevel;
			return (int) (confHero.hp + confHero.hpUpLv * (level - 1) + confHero.hpUpgrade * (rank - 1) + titleAdd + breakAdd);
		}

		/// <summary>
		/// Same shape as getBaseHp with the attack fields: atk 50, atkUpLv 2, level 6 and rank 1
		/// give 60.
		/// </summary>
		public static int getBaseAtk(ConfHero confHero, int rank, int level, int breakCount, int breakHeroLevel)
		{
			int titleCount = rank - 1;
			float titleAdd = 0f;
			for (int i = 0; i < titleCount; i++)
			{
				titleAdd += confHero.titleLv[i] * confHero.atkUpLv;
			}
			float breakAdd = confHero.atkBreak * breakCount + confHero.atkUpLvBreak * breakHeroLevel;
			return (int) (confHero.atk + confHero.atkUpLv * (level - 1) + confHero.atkUpgrade * (rank - 1) + titleAdd + breakAdd);
		}

		/// <summary>
		/// Same shape with the defense fields; at level 1 and rank 1 with no breaks it is the bare
		/// defence value.
		/// </summary>
		public static int getBaseDef(ConfHero confHero, int rank, int level, int breakCount, int breakHeroLevel)
		{
			int titleCount = rank - 1;
			float titleAdd = 0f;
			for (int i = 0; i < titleCount; i++)
			{
				titleAdd += confHero.titleLv[i] * confHero.defUpLv;
			}
			float breakAdd = confHero.defBreak * breakCount + confHero.defUpLvBreak * breakHeroLevel;
			return (int) (confHero.defence + confHero.defUpLv * (level - 1) + confHero.defUpgrade * (rank - 1) + titleAdd + breakAdd);
		}

		/// <summary>
		/// Rounds 1 to 4 map to enemyList1 to enemyList4; any other round returns null.
		/// </summary>
		public static int[] getEnemyList(ConfLevelData confLevelData, int round)
		{
			if (round == 1)
			{
				return confLevelData.enemyList1;
			}

			if (round == 2)
			{
				return confLevelData.enemyList2;
			}

			if (round == 3)
			{
				return confLevelData.enemyList3;
			}

			if (round == 4)
			{
				return confLevelData.enemyList4;
			}

			return null;
		}

		/// <summary>
		/// Picks one of the four atkFrist arrays at random and returns a shuffled copy of it.
		/// </summary>
		public static int[] randomRoundRemain(HotConfArray confArray, XRandom random)
		{
			int[][] candidates = new int[][] { confArray.atkFrist, confArray.atkFrist2, confArray.atkFrist3, confArray.atkFrist4 };
			return shuffle(candidates[random.nextInt(candidates.Length)], random);
		}

		/// <summary>
		/// Draws without replacement. Each step picks an index among the remaining prefix and moves
		/// the last remaining value into the freed slot. Example: from [a, b, c], picking 0 yields
		/// a and leaves [c, b]; picking 1 then yields b, and c is last. The input array is copied
		/// first and stays unchanged.
		/// </summary>
		public static int[] shuffle(int[] array, XRandom random)
		{
			int[] source = new int[array.Length];
			Array.Copy(array, 0, source, 0, source.Length);
			int[] result = new int[source.Length];
			int length = source.Length;
			int picked = 0;
			int index = 0;
			int resultIndex = 0;
			do
			{
				int remain = length - picked;
				index = random.nextInt(remain);
				result[resultIndex++] = source[index];
				picked++;
				source[index] = source[remain - 1];
			} while (picked < length);
			return result;
		}

		/// <summary>
		/// Fisher-Yates shuffle in place. From the end down, each slot swaps with a random index
		/// from 0 to itself, drawn through the model's battle random.
		/// </summary>
		public static void Shuffle(System.Collections.Generic.List<AbstractBattleUnit> targetList, BattleLogicModel model)
		{
			int count = targetList.Count;
			while (count > 1)
			{
				count--;
				int swapIndex = model.rand.nextInt(model, count + 1, BattleRandomType.SELECT_TARGET);
				AbstractBattleUnit temp = targetList[count];
				targetList[count] = targetList[swapIndex];
				targetList[swapIndex] = temp;
			}
		}

		/// <summary>
		/// Zero-based counterpart of getArrayNearX: indices 0 to 4 map to pos1 to pos5, and any
		/// other index returns null.
		/// </summary>
		public static int[] getArrayPosX(HotConfArray array, int i)
		{
			if (i == 0)
			{
				return array.pos1;
			}

			if (i == 1)
			{
				return array.pos2;
			}

			if (i == 2)
			{
				return array.pos3;
			}

			if (i == 3)
			{
				return array.pos4;
			}

			if (i == 4)
			{
				return array.pos5;
			}

			return null;
		}

		/// <summary>
		/// Turns posRow into a row counted from the other side: posRow 1 gives 3 and posRow 4 gives
		/// 0.
		/// </summary>
		public static int getArrayPosY(HotConfArray array, int i)
		{
			return 4 - array.posRow[i];
		}

		/// <summary>
		/// At or above data1 percent HP the rate is scaled by data2 percent with integer division.
		/// Example: HP 800 / 1000, data1 50, data2 150 turn percent 200 into 300; below 50 percent
		/// HP it stays 200.
		/// </summary>
		public static int beheadRate(AbstractBattleUnit t, int percent, ConfImpact confImpact)
		{
			float hpRatio = (float) t.Hp / (float) t.getMaxHp();
			float threshold = confImpact.data1 / 100f;
			if (hpRatio >= threshold)
			{
				percent *= confImpact.data2;
				percent /= 100;
			}

			return percent;
		}

		/// <summary>
		/// Adds data1 per dead friend: 3 dead with data1 10 add 30.
		/// </summary>
		public static int addAtkWithDeadfriend(int deadNum, int percent, ConfImpact confImpact)
		{
			percent += confImpact.data1 * deadNum;
			return percent;
		}

		/// <summary>
		/// With data3 1, count is 5 minus the number of distinct relations among all enemies, dead
		/// ones included; 3 distinct relations give 2. Otherwise count is the number of living
		/// enemies whose relation equals data2. The method returns percent + data1 * count.
		/// </summary>
		public static int getSkillRateByEnemyRelation(AbstractBattleUnit mine, int percent, ConfImpact confImpact)
		{
			int count = 0;
			System.Collections.Generic.List<AbstractBattleUnit> enemies = mine.getEnemies();
			if (enemies != null)
			{
				if (confImpact.data3 == 1)
				{
					System.Collections.Generic.List<int> relations = new System.Collections.Generic.List<int>();
					for (int i = 0; i < enemies.Count; i++)
					{
						int relation = enemies[i].getRelation();
						if (!relations.Contains(relation))
						{
							relations.Add(relation);
						}
					}
					count = 5 - relations.Count;
				}
				else
				{
					for (int j = 0; j < enemies.Count; j++)
					{
						if (enemies[j].Hp > 0 && enemies[j].getRelation() == confImpact.data2)
						{
							count++;
						}
					}
				}
			}
			percent += confImpact.data1 * count;
			return percent;
		}

		/// <summary>
		/// Lost HP percent is counted in tens, rounded half up, then multiplied by data1 and capped
		/// at data2. Example: max 1000, HP 650 give 35 percent lost, which rounds to 4 steps; data1
		/// 5 gives 20, and data2 30 leaves 20.
		/// </summary>
		public static int addAtkWithLoseHp(AbstractBattleUnit mine, ConfImpact confImpact)
		{
			int result = confImpact.data2;
			int lostPercent = (mine.getMaxHp() - mine.Hp) * 100 / mine.getMaxHp(); //损失的生命百分比
			int count = lostPercent / 10;                                           //每损失10%的生命记数
			if (lostPercent % 10 >= 5)
			{
				count++;
			}

			count *= confImpact.data1; //此时记数*倍数

			if (count < result)        //此时的计数如果小于上限
			{
				result = count;        //用计数
			}

			return result;
		}

		/// <summary>
		/// Minion count times data1, capped at data2: 3 minions with data1 15 and data2 40 give 40.
		/// </summary>
		public static int addAtkWithMinionCount(AbstractBattleUnit mine, ConfImpact confImpact)
		{
			int result = 0;
			result = mine.getMinionList().Count * confImpact.data1;
			if (result > confImpact.data2)
			{
				result = confImpact.data2;
			}
			return result;
		}
		/// <summary>
		/// Zero or negative counts give 0; otherwise data1 per cleared minion, capped at data2.
		/// </summary>
		public static int addAtkWithClearMinionCount(ConfImpact confImpact, int count)
		{
			int result = 0;
			if (count > 0)
			{
				result = confImpact.data1 * count;
				if (result > confImpact.data2)
				{
					result = confImpact.data2;
				}
			}
			return result;
		}

		/// <summary>
		/// HP percent is truncated to whole tens first, so 87 becomes 80. At or below data1 the
		/// result is 0. Above it, the result is data3 plus data4 for each full data2 step over
		/// data1. Example: 80 against threshold 50 with step 10 is 3 steps; data3 10 and data4 5
		/// give 25.
		/// </summary>
		public static int IncreaseHurtRateByHpPercent(AbstractBattleUnit t, ConfImpact confImpact)
		{
			int result = 0;
			int threshold = confImpact.data1;
			int step = confImpact.data2;
			int hpPercent = GetPropertyByType(t, BattleUnitPropertyType.HpPercent) / 10 * 10;
			if (hpPercent <= threshold)
			{
				return result;
			}

			int stepCount = (hpPercent - threshold) / step;
			if (stepCount < 0)
			{
				stepCount = 0;
			}

			int baseRate = confImpact.data3;
			int stepRate = confImpact.data4;
			result = baseRate + stepCount * stepRate;
			return result;
		}

		/// <summary>
		/// Adds data1 for each buff on t whose buffType or buffType2 is 1, capped at data2.
		/// </summary>
		public static int IncreaseHurtRateByGoodBuffNum(AbstractBattleUnit t, ConfImpact confImpact)
		{
			int total = 0;
			System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getConf().buffType == 1 || battleBuff.getConf().buffType2 == 1)
				{
					total += confImpact.data1;
				}
			}
			if (total > confImpact.data2)
			{
				total = confImpact.data2;
			}
			return total;
		}

		/// <summary>
		/// Adds data1 for each of t's friends whose speed level matches, capped at data2. The speed
		/// level is the index of the friend's max power in GameConstants.powerAddSpeed, or -1 if
		/// absent. With data4 0 a level from 0 to data3 matches, so -1 is excluded; with data4 1
		/// the level must be at least data3.
		/// </summary>
		public static int addSkillRateByEnemySpeed(AbstractBattleUnit t, ConfImpact confImpact)
		{
			int total = 0;
			int addValue = confImpact.data1;
			int maxValue = confImpact.data2;
			int speedLimit = confImpact.data3;
			System.Collections.Generic.List<AbstractBattleUnit> friends = t.getFriends();
			for (int i = 0; i < friends.Count; i++)
			{
				int speedLevel = getPowerSpeedByPowerNum(friends[i].getMaxPower());
				bool matched = false;
				if (confImpact.data4 == 0)
				{
					matched = (speedLevel >= 0 && speedLevel <= speedLimit);
				}
				else if (confImpact.data4 == 1)
				{
					matched = (speedLevel >= speedLimit);
				}
				if (matched)
				{
					total += addValue;
				}
			}
			if (total >= maxValue)
			{
				total = maxValue;
			}
			return total;
		}
		/// <summary>
		/// Demon minion count times data1, capped at data2.
		/// </summary>
		public static int addSkillRateByMinionCount(AbstractBattleUnit t, ConfImpact confImpact)
		{
			int minionCount = t.GetDemonMinionCount();
			return System.Math.Min(confImpact.data1 * minionCount, confImpact.data2);
		}
		/// <summary>
		/// Adds data1 per buff and caps the total at data2; percent 50 with 4 buffs at data1 10
		/// gives 90, or 80 when data2 is 80.
		/// </summary>
		public static int addAtkWithBuffNum(int buffNum, int percent, ConfImpact confImpact)
		{
			percent = percent + confImpact.data1 * buffNum;
			if (percent > confImpact.data2)
			{
				percent = confImpact.data2;
			}

			return percent;
		}

		/// <summary>
		/// If h has any BUFF_ROUND_ONE buff, the given buff's duration is set to 1 round.
		/// </summary>
		public static void refreshBuffRound(BattleBuff buff, AbstractBattleUnit h)
		{
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				if (buffs[i].getType() == (int)ImpactType.BUFF_ROUND_ONE)
				{
					buff.setRound(1);
					break;
				}
			}
		}

		/// <summary>
		/// Skill damage is value + percent-driven damage, times fact and, for targets that are not
		/// enemies, the model's enemySkillRate. The result then goes through the target's modifiers
		/// as a skill hit. With percent 0 only the flat value counts and no random draw is made.
		/// The skill rate is raised to 1.25 when atk / def is below 1.5, otherwise to 1.88 * def /
		/// atk: 200 percent at equal stats gives 2^1.25, about 2.38.
		/// </summary>
		public static int countSkillHurt(BattleLogicModel model,AbstractBattleUnit startHuman, AbstractBattleUnit t, int atk, int def, int value, int percent, float fact, int elementDef, int elementExtraDamage, float pvpExtraDamage, float atkEquipmentSkill, float defEquipmentSkill, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			double skillDamage = 0.0;
			if (percent != 0)
			{
				float skillRate = percent / 100f;
				double rateFactor = 0.0;
				double baseDamage = 0.0;
				// The same curve as countCommonHurt, with a constant 2 in place of 4 / (n^2 + n)
				// and without the division by 3.
				double ratioFactor = Math.Pow(0.8299999833106995, ((float) atk / (float) def + 2f) / (5.4f + (float) atk / (float) def / 20f));
				if ((float) atk / (float) def < 1.5f)
				{
					rateFactor = Math.Pow(skillRate, 1.25);
				}
				else
				{
					rateFactor = Math.Pow(skillRate, 1.88f * def / atk);
				}

				if ((float) atk / (float) def < 0.1f)
				{
					baseDamage = Math.Pow(0.10000000149011612 * ratioFactor, 1.350000023841858) * 100.0 * rateFactor;
				}
				else
				{
					baseDamage = Math.Pow(ratioFactor * atk / def, 1.350000023841858) * 100.0 * rateFactor;
				}

				if (atkEquipmentSkill < 0f)
				{
					atkEquipmentSkill = 0f;
				}

				if (defEquipmentSkill > 0f)
				{
					defEquipmentSkill = 0f;
				}

				// elementExtraDamage 1 multiplies by 1.75; the element-defense divisor and the
				// clamped equipment values match the common-hit formula.
				double damage = baseDamage / (1f + elementDef / 100f * 0.75f) * (1f + elementExtraDamage * 0.75f) * (1f + atkEquipmentSkill / 1000f + defEquipmentSkill / 1000f);
				float randomFactor = 0.9f + 0.2f * rand.nextInt(model,1000, type, args) / 1000f;
				skillDamage = damage * randomFactor * pvpExtraDamage;
			}
			double enemyRate = 1.0;
			if (!t.isEnemy())
			{
				enemyRate = model.enemySkillRate;
			}

			int result = (int)((value + skillDamage) * fact * enemyRate);
			result = BattleLogicUtils.getDamageModifyValue(t, result, startHuman, false,true);
			return result;
		}
		/// <summary>
		/// A single common hit scored with the skill curve: constant 2, no combo factor and no
		/// division by 3. Element defense, equipment, a spread from 0.9 to just under 1.1 and
		/// pvpExtraDamage apply, then the target's modifiers for a non-skill hit with this
		/// attacker.
		/// </summary>
		public static int countCommonSkillHurt(BattleLogicModel model,AbstractBattleUnit startHuman, AbstractBattleUnit t, int atk, int def, float fact, int elementDef, float pvpExtraDamage, float atkEquipmentSkill, float defEquipmentSkill, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			double baseDamage = 0.0;
			double ratioFactor = Math.Pow(0.8299999833106995, ((float) atk / (float) def + 2f) / (5.4f + (float) atk / (float) def / 20f));
			if ((float) atk / (float) def < 0.1f)
			{
				baseDamage = Math.Pow(0.10000000149011612 * ratioFactor, 1.350000023841858) * 100.0;
			}
			else
			{
				baseDamage = Math.Pow(ratioFactor * atk / def, 1.350000023841858) * 100.0;
			}

			if (atkEquipmentSkill < 0f)
			{
				atkEquipmentSkill = 0f;
			}

			if (defEquipmentSkill > 0f)
			{
				defEquipmentSkill = 0f;
			}

			int result = (int)(baseDamage * fact / (1f + elementDef / 100f * 0.75f) * (1f + atkEquipmentSkill / 1000f + defEquipmentSkill / 1000f) * (0.9f + 0.2f * rand.nextInt(model, 1000, type, args) / 1000f) * pvpExtraDamage);
			result = BattleLogicUtils.getDamageModifyValue(t, result, startHuman,false,false);
			return result;
		}
		/// <summary>
		/// Non-generic form of getHumanHaveShareBuff: living units, meaning HP other than 0, that
		/// hold any HURT_SHARE buff, each listed once.
		/// </summary>
		public static System.Collections.Generic.List<AbstractBattleUnit> getHumanHaveShareBuff(System.Collections.Generic.List<AbstractBattleUnit> hs, int talentsPassType)
		{
			System.Collections.Generic.List<AbstractBattleUnit> list = new System.Collections.Generic.List<AbstractBattleUnit>();
			for (int i = 0; i < hs.Count; i++)
			{
				AbstractBattleUnit unit = hs[i];
				if (unit.Hp != 0)
				{
					System.Collections.Generic.List<BattleBuff> buffs = unit.getBuffs();
					for (int j = 0; j < buffs.Count; j++)
					{
						BattleBuff battleBuff = buffs[j];
						if (battleBuff.getType() == (int)ImpactType.HURT_SHARE)
						{
							list.Add(unit);
							break;
						}
					}
				}
			}
			return list;
		}

		public static int getTalentAddPower(System.Collections.Generic.List<int> talentGrids)
		{
			int result = 0;
			return result;
		}

		/// <summary>
		/// Star times ten plus level, with levels below 1 counted as 1: star 3 at level 0 gives 31.
		/// </summary>
		public static int countTroopFight(ConfTroops confTroops, int level)
		{
			if (level <= 0)
			{
				level = 1;
			}

			return confTroops.star * 10 + level;
		}

		/// <summary>
		/// Packs three values in decimal: relation 2, star 5, evolve 3 give 2503. It stays
		/// unambiguous only while star is below 10 and evolveLevel below 100.
		/// </summary>
		public static int getHeroEvoleSn(int relation, int star, int evolveLevel)
		{
			return 1000 * relation + 100 * star + evolveLevel;
		}

		public static string getMatchInfoKey(long humanId)
		{
			return BATTLE_MATCH_KEY + humanId.ToString();
		}

		public static string getMatchInfoKey(string humanId)
		{
			return BATTLE_MATCH_KEY + humanId;
		}

		/// <summary>
		/// Power fraction times data1, for DAMAGE_POWER_PERCENT only: power 50 of 200 with data1 40
		/// gives 10. Units with no max power give 0.
		/// </summary>
		public static int getPowerPercent(AbstractBattleUnit t, ConfImpact impact)
		{
			if (impact.type != (int)ImpactType.DAMAGE_POWER_PERCENT)
			{
				return 0;
			}

			if (t.getMaxPower() <= 0)
			{
				return 0;
			}

			return (int) (t.getPower() / (float) t.getMaxPower() * impact.data1);
		}

		/// <summary>
		/// Missing HP percent, capped at data1: 30 percent HP gives 70, capped to 50 when data1 is
		/// 50. Other impact types give 0.
		/// </summary>
		public static int getHpPercent(AbstractBattleUnit t, ConfImpact impact)
		{
			if (impact.type != (int)ImpactType.HURT_WITH_HP_RATE)
			{
				return 0;
			}
			return System.Math.Min(100 - (int) ((float) t.Hp / (float) t.getMaxHp() * 100f), impact.data1);
		}

		/// <summary>
		/// Gives data2 when the truncated HP percent is below data1, otherwise 0: 29 percent
		/// against data1 30 qualifies.
		/// </summary>
		public static int getHpPercent2(AbstractBattleUnit t, ConfImpact impact)
		{
			if (impact.type != (int)ImpactType.LOW_HP_HIGHT_DAMAGE)
			{
				return 0;
			}

			if ((int) (t.Hp / (float) t.getMaxHp() * 100f) >= impact.data1)
			{
				return 0;
			}

			return impact.data2;
		}

		/// <summary>
		/// Adds data2 for each friendly minion whose conf id equals data1; only MINION_ADD_ATK
		/// impacts count.
		/// </summary>
		public static int getMinionPercent(AbstractBattleUnit t, ConfImpact impact)
		{
			int total = 0;
			if (impact.type == (int)ImpactType.MINION_ADD_ATK)
			{
				System.Collections.Generic.List<BattleMinion> friendMinionList = t.getFriendMinionList();
				for (int i = 0; i < friendMinionList.Count; i++)
				{
					if (friendMinionList[i].getConfId() == impact.data1)
					{
						total += impact.data2;
					}
				}
			}
			return total;
		}

		/// <summary>
		/// Swaps in data2 as the ranger group when four things hold: the impact is RANGER_DAMAGE,
		/// no group is set yet (0 or below), the target has a defense buff according to
		/// Impact76Epm, and a data1 percent roll succeeds. Otherwise the incoming value is
		/// returned.
		/// </summary>
		public static int getRangerDamage(ConfImpact confImpact, int talent76_groupType, AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model)
		{
			if (confImpact.type == (int)ImpactType.RANGER_DAMAGE && talent76_groupType <= 0 && Impact76Epm.getInstance().HasDefBuff(t) && isSuccess(model, confImpact.data1, model.rand, BattleRandomType.RANGER_HIT, mine.getConfId(), mine.getPosition(), mine.isMonster(), confImpact.sn))
			{
				talent76_groupType = confImpact.data2;
			}

			return talent76_groupType;
		}

		private static void randomHitTarget(BattleLogicModel model,ConfImpact confImpact, System.Collections.Generic.List<AbstractBattleUnit> allTargets, int targetType, BattleRandom rand, BattleLogicUtils.RandomHitParams args)
		{
			randomHit(model,confImpact, allTargets, targetType, rand, args);
		}

		/// <summary>
		/// Chained extra hits. Each link rolls data1 out of 100 and, on success, adds a random
		/// target, repeats allowed. The chain stops at the first miss or once data2 extra hits are
		/// collected: with data1 50 and data2 3 there are at most 3. The counter lives in args
		/// because the recursion shares it.
		/// </summary>
		private static void randomHit(BattleLogicModel model,ConfImpact confImpact, System.Collections.Generic.List<AbstractBattleUnit> allTargets, int targetType, BattleRandom rand, BattleLogicUtils.RandomHitParams args)
		{
			if (isHit(model,confImpact.data1, 1, rand, BattleRandomType.RANDOM_HIT, confImpact.sn))
			{
				AbstractBattleUnit hitTarget = allTargets[rand.nextInt(model,allTargets.Count, BattleRandomType.SELECT_TARGET, targetType, allTargets.Count, true)];
				args.targets.Add(hitTarget);
				args.randomHitNum++;
				if (args.randomHitNum < confImpact.data2)
				{
					randomHit(model,confImpact, allTargets, targetType, rand, args);
				}
			}
		}

		/// <summary>
		/// Merges talent grids. Passive-skill talents set skillId (the last one seen wins) and keep
		/// the highest level; the other talents add statValue into the entry for their stat type.
		/// Null or empty input returns an empty prop map.
		/// </summary>
		public static TalentPropInfo getTalentAddition(System.Collections.Generic.List<int> talentGrids)
		{
			TalentPropInfo talentPropInfo = new TalentPropInfo();
			talentPropInfo.props = new System.Collections.Generic.Dictionary<TalentStateType, int>();
			if (talentGrids == null || talentGrids.Count == 0)
			{
				return talentPropInfo;
			}

			for (int i = 0; i < talentGrids.Count; i++)
			{
				// Grids or talents missing from config are skipped without a log entry.
				ConfTalentGrid confTalentGrid = ConfTalentGrid.Get(talentGrids[i]);
				if (confTalentGrid != null)
				{
					ConfTalent confTalent = ConfTalent.Get(confTalentGrid.relatedTalentId);
					if (confTalent != null)
					{
						if (confTalent.passiveSkillId > 0)
						{
							talentPropInfo.skillId = confTalent.passiveSkillId;
							talentPropInfo.skillLevel = System.Math.Max(talentPropInfo.skillLevel, confTalent.passiveSkillLevel);
						}
						else
						{
							TalentStateType key = (TalentStateType)confTalent.statType;
							int value = 0;
							talentPropInfo.props.TryGetValue(key, out value);
							value += confTalent.statValue;
							talentPropInfo.props[key] = value;
						}
					}
				}
			}
			return talentPropInfo;
		}

		/// <summary>
		/// Returns data1 only when the impact's type is the element-specific one in
		/// IMPACT_EXTRA_LASTHURT; elementType must be 1 to 5.
		/// </summary>
		public static int getElementExtraLastHurt(ConfImpact impact, int elementType)
		{
			if (IMPACT_EXTRA_LASTHURT[elementType - 1] == impact.type)
			{
				return impact.data1;
			}

			return 0;
		}

		public static int getElementExtraLastHurtPlus(ConfImpact impact, int elementType)
		{
			if (IMPACT_EXTRA_LASTHURT_PLUS[elementType - 1] == impact.type)
			{
				return impact.data1;
			}

			return 0;
		}

		/// <summary>
		/// Resets the round count of the first DE_ATK_BUFF only.
		/// </summary>
		public static void resetBuffRound_65(AbstractBattleUnit h)
		{
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.DE_ATK_BUFF)
				{
					battleBuff.resetRound();
					break;
				}
			}
		}

		/// <summary>
		/// Same roll as isDodgedNewNormal, but with the attacker's conf id, position and skill sn
		/// passed as roll arguments.
		/// </summary>
		public static bool isDodgedNew(BattleLogicModel model,AbstractBattleUnit h,AbstractBattleUnit mine, int skillSn)
		{
			BattleBuff battleBuff = h.getBuffWithType((int)ImpactType.DODGE_SKILL_NORMAL, 0);
			if (battleBuff != null)
			{
				int chance = battleBuff.getConf().rate[battleBuff.getLevel() - 1];
				return isHit(model, chance, model.rand, BattleRandomType.IS_DODGE_SKILL_ENEMY, mine.getConfId(), mine.getPosition(), skillSn, h.getConfId(), h.getPosition(), h.isMonster(), chance);
			}
			return false;
		}

		/// <summary>
		/// Checks a normal DODGE_SKILL_DAMAGE buff first; only without one does it fall back to a
		/// resist buff of the same type. Either way a single roll at the buff's level rate decides.
		/// </summary>
		public static bool isDodgedNewNew(BattleLogicModel model, AbstractBattleUnit h, AbstractBattleUnit mine, int skillSn)
		{
			var battleBuff = h.getBuffWithType((int)ImpactType.DODGE_SKILL_DAMAGE, 0);
			if (battleBuff != null)
			{
				var chance = battleBuff.getConf().rate[battleBuff.getLevel() - 1];
				return isHit(model, chance, model.rand, BattleRandomType.IS_DODGE_SKILL_ENEMY, mine.getConfId(), mine.getPosition(), skillSn, h.getConfId(), h.getPosition(), h.isMonster(), chance);
			}

			var battleBuff161 = h.GetResistBuff((int)ImpactType.DODGE_SKILL_DAMAGE);
			if (battleBuff161 != null) {
				var chance = battleBuff161.getConf().rate[battleBuff161.getLevel() - 1];
				return isHit(model, chance, model.rand, BattleRandomType.IS_DODGE_SKILL_ENEMY, mine.getConfId(), mine.getPosition(), skillSn, h.getConfId(), h.getPosition(), h.isMonster(), chance);
			}
			return false;
		}

		/// <summary>
		/// Rolls the level rate of the DODGE_BUFF that getDodgeBuff returns; the check methods
		/// reuse that buff's data1 to choose the dodge reaction.
		/// </summary>
		public static bool isDodged(BattleLogicModel model,AbstractBattleUnit h, AbstractBattleUnit mine, int skillSn)
		{
			BattleBuff battleBuff = getDodgeBuff(h);
			if (battleBuff != null)
			{
				int chance = battleBuff.getConf().rate[battleBuff.getLevel() - 1];
				return isHit(model, chance, model.rand, BattleRandomType.IS_DODGE_SKILL_ENEMY, mine.getConfId(), mine.getPosition(), skillSn, h.getConfId(), h.getPosition(), h.isMonster(), chance);
			}
			return false;
		}

		public static BattleBuff getDodgeBuff(AbstractBattleUnit h)
		{
			return h.getBuffWithType((int)ImpactType.DODGE_BUFF, 0);
		}

		/// <summary>
		/// First REVIVE_BUFF in the buff list, or null.
		/// </summary>
		public static BattleBuff hasReviveBuff(AbstractBattleUnit h)
		{
			BattleBuff result = null;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.REVIVE_BUFF)
				{
					result = battleBuff;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Resets the first DE_DEFEND_BUFF's rounds, but not for units that cannot recover HP.
		/// </summary>
		public static void resetBuffRound89(AbstractBattleUnit h)
		{
			if (!h.isCanRecoverHp())
			{
				return;
			}

			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.DE_DEFEND_BUFF)
				{
					battleBuff.resetRound();
					break;
				}
			}
		}

		/// <summary>
		/// For a grouped impact, the first buff on h with the same buffGroup decides. The new
		/// impact is refused when its buffGroupOrder is lower than that buff's order plus
		/// buffGroupOrderExtra. Example: existing order 2 with extra 1 refuses order 2 and accepts
		/// order 3. Ungrouped impacts, and groups h does not hold, are accepted.
		/// </summary>
		public static bool isCanAddBuff(AbstractBattleUnit h, ConfImpact confImpact)
		{
			if (confImpact.buffGroup != 0)
			{
				System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
				for (int i = 0; i < buffs.Count; i++)
				{
					BattleBuff battleBuff = buffs[i];
					if (battleBuff.getConf().buffGroup == confImpact.buffGroup)
					{
						if (confImpact.buffGroupOrder < battleBuff.getConf().buffGroupOrder + battleBuff.buffGroupOrderExtra)
						{
							return false;
						}

						return true;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Reflect rate against a skill of elementType. It returns -1 for common attacks, when a
		/// counter value (above -1) exists, or when protected; otherwise it gives the level rate of
		/// the first reflect buff whose data1 equals the element and passes the pass-type filter.
		/// </summary>
		public static int getReflectBuffSkill(AbstractBattleUnit t, int elementType, int talentsPassType, int elementPCount, bool isProtect, bool commonAttack)
		{
			if (commonAttack)
			{
				return -1;
			}

			if (elementPCount > -1 | isProtect)
			{
				return -1;
			}

			System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.REFLECT_BUFF_SKILL || battleBuff.getType() == (int)ImpactType.REFLECT_BUFF_SKILL_NEW)
				{
					if (elementType == battleBuff.getConf().data1)
					{
						talentsPassType = System.Math.Max(talentsPassType, 0);
						if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
						{
							return battleBuff.getConf().rate[battleBuff.getLevel() - 1];
                        }
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// True when a REFLECT_BUFF_SKILL_NEW buff with data1 equal to elementType is present;
		/// unlike getReflectBuffSkill, no filter or counter check applies.
		/// </summary>
		public static bool getReflectBuffSkill_New(AbstractBattleUnit t, int elementType)
		{
			System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.REFLECT_BUFF_SKILL_NEW && elementType == battleBuff.getConf().data1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// First friend impact of type ADD_POWER_KILL; sns missing from the impact table are logged
		/// and skipped.
		/// </summary>
		public static ConfImpact getImpact92(ConfSkill skill)
		{
			if (skill.impactFriend == null)
			{
				return null;
			}

			for (int i = 0; i < skill.impactFriend.Length; i++)
			{
				ConfImpact confImpact = ConfImpact.Get(skill.impactFriend[i]);
				if (confImpact == null)
				{
					HotLog.Error("impact表中没有{0}", skill.impactFriend[i]);
				}
				else if (confImpact.type == (int)ImpactType.ADD_POWER_KILL)
				{
					return confImpact;
				}
			}

			return null;
		}

		/// <summary>
		/// Same search over the enemy impacts, for ADD_BUFF_KILL.
		/// </summary>
		public static ConfImpact getImpact171(ConfSkill skill)
		{
			if (skill.impactEnemy == null)
			{
				return null;
			}

			for (int i = 0; i < skill.impactEnemy.Length; i++)
			{
				ConfImpact confImpact = ConfImpact.Get(skill.impactEnemy[i]);
				if (confImpact == null)
				{
					HotLog.Error("impact表没有配置sn:{0}", skill.impactEnemy[i]);
				}
				else if (confImpact.type == (int)ImpactType.ADD_BUFF_KILL)
				{
					return confImpact;
				}
			}

			return null;
		}

		/// <summary>
		/// Extension form: first enemy impact of the given type, compared through a ushort cast of
		/// the enum.
		/// </summary>
		public static ConfImpact GetEnemyImpact(this ConfSkill skill, ImpactType impactType)
		{
			for (int i = 0; i < skill.impactEnemy.Length; i++)
			{
				ConfImpact confImpact = ConfImpact.Get(skill.impactEnemy[i]);
				if (confImpact == null)
				{
					HotLog.Error("impact表没有配置sn:{0}", skill.impactEnemy[i]);
				}
				else if (confImpact.type == (ushort)impactType)
				{
					return confImpact;
				}
			}

			return null;
		}

		/// <summary>
		/// beheadRate, then a flat data4 added when the target's relation equals data3. Example:
		/// percent 100 at full HP with data1 50 and data2 120 becomes 120, plus data4.
		/// </summary>
		public static int beheadRate_extra(AbstractBattleUnit t, int percent, ConfImpact confImpact)
		{
			float hpRatio = (float) t.Hp / (float) t.getMaxHp();
			float threshold = confImpact.data1 / 100f;
			if (hpRatio >= threshold)
			{
				percent *= confImpact.data2;
				percent /= 100;
			}

			if (t.getRelation() == confImpact.data3)
			{
				percent += confImpact.data4;
			}

			return percent;
		}

		/// <summary>
		/// Artifact stats scale with the full level (not level - 1), truncating the fractional
		/// per-level gain: atk 100, atkUpLv 2.5, level 3 give 107.
		/// </summary>
		public static int getArtifactBaseAtk(ConfArtifacts confArtifacts, int level)
		{
			int result = confArtifacts.atk + (int) (level * confArtifacts.atkUpLv);
			return result;
		}

		public static int getArtifactBaseDef(ConfArtifacts confArtifacts, int level)
		{
			int result = confArtifacts.defence + (int) (level * confArtifacts.defUpLv);
			return result;
		}

		public static int getArtifactBaseHp(ConfArtifacts confArtifacts, int level)
		{
			int result = confArtifacts.hp + (int) (level * confArtifacts.hpUpLv);
			return result;
		}

		/// <summary>
		/// Non-generic copy of the element-damage sum: positive per-mille values only, divided by
		/// 1000.
		/// </summary>
		public static float getEquipmentElementDamage(System.Collections.Generic.List<AbstractBattleUnit> hList, int targetRelation)
		{
			float total = 0f;
			for (int i = 0; i < hList.Count; i++)
			{
				AbstractBattleUnit unit = hList[i];
				int elementDamage = unit.getElementDamage(targetRelation);
				if (elementDamage > 0)
				{
					total += elementDamage;
				}
			}
			return total / 1000f;
		}

		public static int getEquipmentAttackDamage(System.Collections.Generic.List<AbstractBattleUnit> hList)
		{
			int total = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				AbstractBattleUnit unit = hList[i];
				total += unit.getEquipmentAttackDamageValue();
			}
			return total;
		}

		/// <summary>
		/// Equipment-only crit damage in per mille; unlike the generic form, Impact233 buff rates
		/// are not included.
		/// </summary>
		public static float getEquipmenCritDamage(System.Collections.Generic.List<AbstractBattleUnit> hList)
		{
			int total = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				AbstractBattleUnit unit = hList[i];
				total += unit.getEquipmentCritDamageValue();
			}
			return total / 1000f;
		}

		/// <summary>
		/// First friend impact if the friend list has any, else the first enemy impact.
		/// </summary>
		public static int getFirstImpact(ConfSkill confSkill)
		{
			if (confSkill.impactFriend.Length != 0)
			{
				return confSkill.impactFriend[0];
			}

			return confSkill.impactEnemy[0];
		}

		/// <summary>
		/// Any REVIVE_NO_EFFECT buff blocks revival.
		/// </summary>
		public static bool isCanRevive(AbstractBattleUnit h)
		{
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.REVIVE_NO_EFFECT)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// data1 per dead unit on the other side: 2 dead with data1 15 add 30.
		/// </summary>
		public static int addAtkWithDeadEnemy(bool isEnemy, BattleLogicModel battleModel, int percent, ConfImpact confImpact)
		{
			int deadEnemies = BattleLogicUtils.getDeadEnemies(isEnemy, battleModel);
			percent += confImpact.data1 * deadEnemies;
			return percent;
		}

		/// <summary>
		/// For a non-enemy caller it counts enemies with HP at or below 0; for an enemy caller it
		/// counts such heroes, skipping null slots.
		/// </summary>
		public static int getDeadEnemies(bool isEnemy, BattleLogicModel model)
		{
			int count = 0;
			if (!isEnemy)
			{
				System.Collections.Generic.List<BattleMonster> enemies = model.getEnemies();
				for (int i = 0; i < enemies.Count; i++)
				{
					if (enemies[i].Hp <= 0)
					{
						count++;
					}
				}
			}
			else
			{
				System.Collections.Generic.List<BattleHero> allHeros = model.getAllHeros();
				for (int j = 0; j < allHeros.Count; j++)
				{
					BattleHero battleHero = allHeros[j];
					if (battleHero != null && battleHero.Hp <= 0)
					{
						count++;
					}
				}
			}
			return count;
		}

		public static bool getImpact168(int[] impactEnemy)
		{
			for (int i = 0; i < impactEnemy.Length; i++)
			{
				ConfImpact confImpact = ConfImpact.Get(impactEnemy[i]);
				if (confImpact == null)
				{
					HotLog.Error("impact表中没有{0}", impactEnemy[i]);
				}
				else if (confImpact.type == (int)ImpactType.CLEAR_DEBUFF_DAMAGE)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// For every living unit on t's side, each buff with buffAdd 7 gains one stack up to data2
		/// and one attackedNum. attackedNum still grows once the stack cap is reached.
		/// </summary>
		public static void addBuffNumOnAllFriend(BattleLogicModel model, AbstractBattleUnit t)
		{
			System.Collections.Generic.List<AbstractBattleUnit> list = null;
			if (t.isMonster())
			{
				list = model.getAliveEnemiesHuman();
			}
			else
			{
				list = model.getAliveHerosHuman();
			}
			for (int i = 0; i < list.Count; i++)
			{
				System.Collections.Generic.List<BattleBuff> buffs = list[i].getBuffs();
				for (int j = 0; j < buffs.Count; j++)
				{
					BattleBuff battleBuff = buffs[j];
					if (battleBuff.getConf().buffAdd == 7)
					{
						if (battleBuff.AddNumber < battleBuff.getConf().data2)
						{
							battleBuff.AddNumber++;
						}

						battleBuff.addAttackedNum();
					}
				}
			}
		}

		/// <summary>
		/// Adds bonus percentage points to currate from several sources in a fixed order.
		/// ADD_DAMAGE_BY_BUFF on the target gives data1 per buff beyond one. 258 on the caster does
		/// the same, capped at data2. 270 gives data1 per cleared debuff, capped at data2. Then
		/// come the gem bonus (257), the match-item bonus on the target and the special-skill bonus
		/// (263). Last, the 398 buff and 398 resist buff each add their rate and lift the result to
		/// at least 10.
		/// </summary>
		public static int AddDamageByBuff(int currate, AbstractBattleUnit target, ConfImpact confImpact,
			AbstractBattleUnit mine, bool IsSpecialSkill, int clearDebuffCount)
		{
			var buffWithType = target.getBuffWithType((int)ImpactType.ADD_DAMAGE_BY_BUFF, 0);
			if (buffWithType != null)
			{
				// The buff count minus one: a target holding 4 buffs with data1 5 adds 15.
				var count = target.getBuffs().Count - 1;
				currate += buffWithType.getConf().data1 * count;
			}

			buffWithType = mine.getBuffWithType((int)ImpactType.Impact258_ADD_DAMAGE_BY_MineBUFF, 0);
			if (buffWithType != null)
			{
				var count = mine.getBuffs().Count - 1;
				HotLog.Info("#伤害# 伤害加成258,此时施法者身上的buff数量:{0}",count);
				
				var addRate = buffWithType.getConf().data1 * count;
				if (addRate > buffWithType.getConf().data2)
				{
					addRate = buffWithType.getConf().data2;
				}
				HotLog.Info("#伤害# 258对伤害加成的百分比;{0}%",addRate);
				currate += addRate;
			}

			if (clearDebuffCount > 0) 
			{
				var buffList = mine.GetAllBuffWithType(ImpactType.Impact270_ADD_DAMAGE_By_ClearDebuffCount);
				if (buffList != null && buffList.Count > 0)
				{
					buffWithType = buffList[0];
					if (buffWithType != null)
					{
						HotLog.Info("#伤害# 伤害加成270,技能清理的buff数量:{0}",clearDebuffCount);
				
						var addRate = buffWithType.getConf().data1 * clearDebuffCount;
						if (addRate > buffWithType.getConf().data2)
						{
							addRate = buffWithType.getConf().data2;
						}
						HotLog.Info("#伤害# 270对伤害加成的百分比;{0}%",addRate);
						currate += addRate;
					}
				}
			}

			var impact257Rate = Impact257_EXTRA_DAMAGE_BY_GEM_COUNT.getInstance().GetAddRate(mine);
			currate += impact257Rate;


			buffWithType = target.getBuffWithType((int)ImpactType.EXTRA_DAMAGE_BY_MATCH_ITEM_COUNT, 0);
			if (buffWithType != null)
			{
				var baseRate = buffWithType.getConf().rate[buffWithType.getLevel() - 1];

				var matchRate = buffWithType.getConf().data2 * buffWithType.matchItemCount;
				// Held between 0 and data3: rate 10 plus data2 5 times 4 matches gives 30, cut to
				// 25 when data3 is 25.
				var addRate = Clamp(baseRate + matchRate, 0, buffWithType.getConf().data3);
				HotLog.Info($"#T# 180 造成的伤害加成为{addRate},加buff时符合颜色的棋子为{buffWithType.matchItemCount}");
				currate += addRate;
			}

			if (IsSpecialSkill)
			{
				var impact263Rate = Impact263_DamageAdd.getInstance().GetAddRate(mine);
				currate += impact263Rate;
			}

			buffWithType = mine.getBuffWithType((int)ImpactType.Impact398_ChangeSkillRate, 0);
			if (buffWithType != null)
			{
				currate += buffWithType.getConf().rate[buffWithType.getLevel() - 1];
				if (currate < 10)
				{
					currate = 10;
				}
			}
			
			buffWithType = mine.GetResistBuff(398);
			if (buffWithType != null)
			{
				currate += buffWithType.getConf().rate[buffWithType.getLevel() - 1];
				if (currate < 10)
				{
					currate = 10;
				}
			}

			return currate;
		}

		/// <summary>
		/// Adds data2 of the caster's Impact419 when the impact is Impact423 and that buff's data1
		/// is 1.
		/// </summary>
		public static int AddSpecialGemDamageRate(int currate, AbstractBattleUnit target, ConfImpact confImpact, AbstractBattleUnit mine)
		{
			if (mine != null && confImpact != null && confImpact.type == (int)ImpactType.Impact423)
			{
				var tempBuff = mine.GetResistBuffWithType((int)ImpactType.Impact419);
				if (tempBuff != null)
				{
					var tempConf = tempBuff.getConf();
					if (tempConf != null && tempConf.data1 == 1)
					{
						currate += tempConf.data2;
					}
				}
			}
			return currate;
		}
		
		
		/// <summary>
		/// Scales damage by a rate starting at 100 when the target holds Impact420. Impact423 hits
		/// add data1 if the buff's data6 is 1; other hits add the buff's level rate after a bounds
		/// check. Damage 200 with +50 becomes 300.
		/// </summary>
		public static int AddSpecialGemDamageValue(int damage, AbstractBattleUnit target, ConfImpact confImpact, AbstractBattleUnit mine)
		{
			var newCurRate = 100;
			if (target.getBuffWithType((int)ImpactType.Impact420) != null)
			{
				var targetBuff = target.getBuffWithType((int)ImpactType.Impact420, 0);
				if (confImpact != null && confImpact.type == (int)ImpactType.Impact423)
				{
					if (targetBuff.getConf() != null)
					{
						ConfImpact confImpact1 = targetBuff.getConf();
						if (confImpact1.data6 == 1)
						{
							newCurRate += confImpact1.data1;
						}
					}
				}
				else
				{
					if (targetBuff.getConf() != null)
					{
						ConfImpact confImpact1 = targetBuff.getConf();
						if (confImpact1.rate != null && targetBuff.getLevel() >= 1 && confImpact1.rate.Length >
						    targetBuff.getLevel() - 1)
						{
							newCurRate += confImpact1.rate[targetBuff.getLevel() - 1];
						}
					}
				}
			}

			damage = (int)(damage * newCurRate/ 100f);
			return damage;
		}

		/// <summary>
		/// Level rate of the caster's Impact508 for each friend, living or dead, in martyr state.
		/// The dead list is appended onto the list getFriends returned.
		/// </summary>
		public static int AddSkillRateByMartyrCount(AbstractBattleUnit mine)
		{
			var buff = mine.GetResistBuffWithType((int)ImpactType.Impact508_AddSkillRateByMartyrCount);
			if (buff == null)
				return 0;
			var conf = buff.getConf();
			if (conf == null)
				return 0;
			var friends = mine.getFriends();
			var dead = mine.getAllDeadFriends();
			if (friends == null || dead == null) 
				return 0;
			friends.AddRange(dead);
			var result = 0;
			for (int i = 0; i < friends.Count; i++) {
				if (friends[i].IsMartyrState()) {
					result += conf.rate[buff.getLevel()-1];
				}
			}
			return result;
		}

		/// <summary>
		/// A reversed range (min above max) returns min; otherwise v is limited to [min, max].
		/// </summary>
		private static int Clamp(int v, int min, int max)
		{
			if (min > max)
			{
				return min;
			}
			if (v < min)
			{
				return min;
			}
			if (v > max)
			{
				return max;
			}
			return v;
		}

		/// <summary>
		/// Sets the enhanced attack on every board cell of the given type and returns the changed
		/// cells.
		/// </summary>
		public static System.Collections.Generic.List<BattleGridItem> enhanceMatchItemByType(BattleLogicModel model, int type, int atk, int enhanceType)
		{
			HotLog.Info("#棋子# 改变颜色为{0}棋子的攻击力,加成比例为{1}%", type, atk);
			System.Collections.Generic.List<BattleGridItem> list = new System.Collections.Generic.List<BattleGridItem>();
			System.Collections.Generic.List<BattleGridItem> cellArr = model.getGridsModel().cellArr;
			for (int i = 0; i < cellArr.Count; i++)
			{
				BattleGridItem battleGridItem = cellArr[i];
				if (battleGridItem.type == type)
				{
					battleGridItem.setEnhanceAtk(atk, enhanceType);
					list.Add(battleGridItem);
				}
			}
			return list;
		}

		/// <summary>
		/// A buff counts as a hurt buff when its type is in GameConstants.DotBuffType.
		/// </summary>
		public static bool isHurtBuff(BattleBuff buff)
		{
			return isHurtBuff(buff.getType());
		}

		private static bool isHurtBuff(int type)
		{
			return GameConstants.DotBuffType.Contains(type);
		}

		/// <summary>
		/// For BUFF_ADD_ATK and TAUNT_BUFF it is the buff's attackedNum, otherwise 0.
		/// </summary>
		public static int getImpact177DamageLevel(BattleBuff buff)
		{
			if (buff.getType() != (int)ImpactType.BUFF_ADD_ATK && buff.getType() != (int)ImpactType.TAUNT_BUFF)
			{
				return 0;
			}

			return buff.getAttackedNum();
		}

		/// <summary>
		/// DOT-like damage from the attacker's attack in per mille. SKILL_HURT_LAYER_ADD adds layer
		/// * data1 per mille and has no flat part; other types add |num| as a flat part. Example:
		/// rate 200, layers 3, data1 50, Atk 1000 give 200 + 150 = 350. The total then goes through
		/// the target's non-skill modifiers.
		/// </summary>
		public static int getDamageDotLike(AbstractBattleUnit targetHuman, AbstractBattleUnit startHuman, ConfImpact conf,
			int level, int layer)
		{
			int damage = 0;
			int rate = conf.rate[level - 1];
			int layerRate = 0;
			if (conf.type == (int)ImpactType.SKILL_HURT_LAYER_ADD)
			{
				layerRate = layer * conf.data1;
			}
			else
			{
				damage += System.Math.Abs(conf.num[level - 1]);
			}

			// Nothing is derived from attack when rate plus layer rate is not positive.
			if (rate + layerRate > 0)
			{
				int rateDamage = (int) (rate * startHuman.Atk / 1000f);
				int layerDamage = (int) (layerRate * startHuman.Atk / 1000f);
				damage += rateDamage + layerDamage;
			}

			damage = BattleLogicUtils.getDamageModifyValue(targetHuman, damage, startHuman, false, false);
			return damage;
		}
		
		
		/// <summary>
		/// Difficulty is held at or below the number of levels in the configured rate array.
		/// </summary>
		public static BattleBuff getWorldBossHeroDifficultBuff(int difficult)
		{
			var impact = ConfImpact.Get(GameConstants.MYTH_TITAN_DIFFICULT_HERO_IMPACT_SN);
			if (difficult > impact.rate.Length)
			{
				difficult = impact.rate.Length;
			}
			return new BattleBuff(impact, difficult);
		}
		/// <summary>
		/// The buff level is use count plus one, held at or below the rate array length: use count
		/// 0 gives level 1.
		/// </summary>
		public static BattleBuff getWorldBossHeroUseCountBuff_Atk(int useCount)
		{
			var impact = ConfImpact.Get(GameConstants.MYTH_TITAN_USE_HERO_IMPACT_SN_ATK);
			var imLevel = useCount + 1;
			if (imLevel > impact.rate.Length)
			{
				imLevel = impact.rate.Length;
			}
			return new BattleBuff(impact, imLevel);
		}
		/// <summary>
		/// Same use-count level mapping as the attack variant, for its own configured impact.
		/// </summary>
		public static BattleBuff getWorldBossHeroUseCountBuff_Manna(int useCount)
		{
			var impact = ConfImpact.Get(GameConstants.MYTH_TITAN_USE_HERO_IMPACT_SN_MANARCOVER);
			var imLevel = useCount + 1;
			if (imLevel > impact.rate.Length)
			{
				imLevel = impact.rate.Length;
			}
			return new BattleBuff(impact, imLevel);
		}

		/// <summary>
		/// Counts board cells of the given type.
		/// </summary>
		public static int getMatchItemCountByType(BattleLogicModel model,int type)
		{
			int count = 0;
			for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
			{
				if (model.getGridsModel().cellArr[i].type == type)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// 此技能忽略小怪护盾
		/// </summary>
		/// <param name="conf"></param>
		/// <returns></returns>
		public static bool IgnoreMinionShield(ConfImpact conf)
		{
			return conf.type == (int)ImpactType.Ignore_Minion_Shield_216; //免疫小怪护盾;
		}

		/// <summary>
		/// 英雄是否有催眠buff
		/// </summary>
		/// <param name="mine"></param>
		/// <returns></returns>
		public static bool IsHypnotist(AbstractBattleUnit mine)
		{
			// True only for a resist Impact313 buff with data1 equal to 1.
			BattleBuff battleBuff = mine.GetResistBuff((int)ImpactType.Impact313_EmptyBuff);
			return battleBuff != null && battleBuff.getConf().data1 == 1;
		}

		/// <summary>
		/// 某些Buff需要强制刷新 技能逻辑帮助结构
		/// </summary>
		/// <param name="model"></param>
		public static void SetForceRefreshBuff(BattleLogicModel model)
		{
			// Sets the model flag once any living hero holds a resist Impact313 with data1 1; once
			// set it stays, and later calls return at once.
			if (model.isForceRefreshBuffs) // 已经强制刷新了
				return;
			var aliveHerosHuman = model.getAliveHerosHuman();
			for (int i = 0; i < aliveHerosHuman.Count; i++)
			{
				var battleBuff = aliveHerosHuman[i].GetResistBuff((int)ImpactType.Impact313_EmptyBuff);
				if (battleBuff != null && battleBuff.getConf().data1 == 1)
				{
					model.isForceRefreshBuffs = true;
					break;
				}
			}
		}

		/// <summary>
		/// Clears the shared animation param first. Non-common attacks on a unit with
		/// Add_Power_When_Dodge_229 add data1 power at most once per round, with passedRound
		/// marking the round used.
		/// </summary>
		public static void AddPowerWhenDodge(AbstractBattleUnit t, bool isCommonAttack, BattleLogicModel logicModel)
        {
            MAddPowerWhenDodgeAnimParam = null;
            if (isCommonAttack) 
                return;
            var buff = t.getBuffWithType((int)ImpactType.Add_Power_When_Dodge_229, 0);
            if (buff != null && buff.canTakeEffectThisRound(logicModel))
            {
                t.AddPower(buff.getConf().data1);
                buff.passedRound = logicModel.roundTimes;
                MAddPowerWhenDodgeAnimParam = new AddPowerWhenDodgeAnimParam { Target = BattleUnitSnapshot.Allocate(t), MBattleUnitAddPowerAnimParam = t.MBattleUnitAddPowerAnimParam };
            }
        }
        /// <summary>
        /// Index of powerNum in GameConstants.powerAddSpeed, or -1 when the list is missing, empty
        /// or lacks the value.
        /// </summary>
        public static int getPowerSpeedByPowerNum(int powerNum)
        {
            var result = -1;
            if (GameConstants.powerAddSpeed == null || GameConstants.powerAddSpeed.Count == 0)
                return result;//没找到
            for (var i = 0; i < GameConstants.powerAddSpeed.Count; i++)
            {
                if (GameConstants.powerAddSpeed[i] == powerNum)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// In-place exchange sort: for each position i, later elements that compare smaller are
        /// swapped in, so position i ends with the minimum of the rest. It makes O(n^2)
        /// comparisons, equal keys may be reordered, and a null list does nothing.
        /// </summary>
        public static void Sort<T>(System.Collections.Generic.List<T> list, System.Func<T, T, int> sortFunc)
        {
            var len = list?.Count ?? 0;
            for (var i = 0; i < len; i++)
            {
                for (var j = i; j < len; j++)
                {
                    if (sortFunc.Invoke(list[i], list[j]) > 0)
                    {
                        var temp = list[i];
                        list[i] = list[j];
                        list[j] = temp;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a skill's target list from allTargets. Many cases follow one pattern: use the
        /// given target if any, otherwise draw a random index, then add neighbours, extra random
        /// hits or filtered units. Random draws go through rand.nextInt with the SELECT_TARGET
        /// type, the target type and the list size as arguments. Cases that draw repeatedly allow
        /// duplicates, and unknown types log an error and return an empty list.
        /// </summary>
        public static System.Collections.Generic.List<AbstractBattleUnit> selectTargets(BattleLogicModel model,
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, AbstractBattleUnit target,
            SelectTargetType targetType, BattleRandom rand, ConfImpact confImpact, ConfSkill confSkill = null,
            AbstractBattleUnit mine = null, bool isHaveTaunt = false, int skillLevel = 0)
        {
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            // Copy of the type passed as an argument to each nextInt call in the switch.
            var targetType4SelectTargetParam = targetType;
            switch (targetType)
            {
                // Given target, or a random pick; target == null goes to nextInt as its last
                // argument.
                case SelectTargetType.SELECT_TARGET_ONE:
                case SelectTargetType.SELECT_ENEMY_ONENew:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }

                    result.Add(selected);
                    break;
                }
                // The chosen unit comes first, followed by the units getNearTarget(false) returns.
                case SelectTargetType.SELECT_ENEMY_NEAR_ONE:
                case SelectTargetType.SELECT_ENEMY_NEAR_HALF:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = selected.getNearTarget(false);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                // The chosen unit first, then every other unit in list order.
                case SelectTargetType.SELECT_ENEMY_ALL_Half:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    if (allTargets != null)
                    {
                        for (int j = 0; j < allTargets.Count; j++)
                        {
                            AbstractBattleUnit unit = allTargets[j];
                            if (unit != selected)
                            {
                                result.Add(unit);
                            }
                        }
                    }
                    break;
                }
                case SelectTargetType.SELECT_ENEMY_ALL:
                    if (allTargets != null)
                    {
                        result.AddRange(allTargets);
                    }
                    break;
                // Random pick among all units tied for highest HP, then the taunt target when
                // taunt is active and it is not already listed.
                case SelectTargetType.SELECT_HP_HIGH:
                    {
                        var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Hp);
                        var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, maxByType.Count, true);
                        var selected = maxByType[random];
                        result.Add(selected);
                        AddTauntTarget(isHaveTaunt, target, result);
                        break;
                    }
                // With no target, the lowest HP wins and ties keep the earliest unit; a given
                // target replaces the search.
                case SelectTargetType.SELECT_HP_LOW:
                {
                        if (target == null)
                        {
                            AbstractBattleUnit lowest = null;
                            for (int k = 0; k < allTargets.Count; k++)
                            {
                                AbstractBattleUnit unit = allTargets[k];
                                if (lowest != null)
                                {
                                    if (unit.Hp < lowest.Hp)
                                    {
                                        lowest = unit;
                                    }
                                }
                                else
                                {
                                    lowest = unit;
                                }
                            }
                            result.Add(lowest);
                            break;
                        }
                        result.Add(target);
                        break;
                }
                // With no target, the highest power wins, ties keeping the earliest unit; a given
                // target replaces the search.
                case SelectTargetType.SELECT_POW_HIGH:
                    if (target == null)
                    {
                        AbstractBattleUnit highest = null;
                        for (int k = 0; k < allTargets.Count; k++)
                        {
                            AbstractBattleUnit unit = allTargets[k];
                            if (highest != null)
                            {
                                if (unit.getPower() > highest.getPower())
                                {
                                    highest = unit;
                                }
                            }
                            else
                            {
                                highest = unit;
                            }
                        }
                        result.Add(highest);
                        break;
                    }
                    result.Add(target);
                    break;

                // Lowest-power counterpart, with the same tie and target rules.
                case SelectTargetType.SELECT_POW_LOW:
                    if (target == null)
                    {
                        AbstractBattleUnit lowest = null;
                        for (int k = 0; k < allTargets.Count; k++)
                        {
                            AbstractBattleUnit unit = allTargets[k];
                            if (lowest != null)
                            {
                                if (unit.getPower() < lowest.getPower())
                                {
                                    lowest = unit;
                                }
                            }
                            else
                            {
                                lowest = unit;
                            }
                        }
                        result.Add(lowest);
                        break;
                    }
                    result.Add(target);
                    break;
                // Color cases filter by relation value: red 1, green 2, blue 3, purple 4, gold 5.
                case SelectTargetType.SELECT_RED:
                    checkTypeItem(allTargets, 1, result);
                    break;
                case SelectTargetType.SELECT_GREEN:
                    checkTypeItem(allTargets, 2, result);
                    break;
                case SelectTargetType.SELECT_BLUE:
                    checkTypeItem(allTargets, 3, result);
                    break;
                case SelectTargetType.SELECT_PURPLE:
                    checkTypeItem(allTargets, 4, result);
                    break;
                case SelectTargetType.SELECT_GOLD:
                    checkTypeItem(allTargets, 5, result);
                    break;
                // The primary unit plus the chained random hits from randomHit; the extra hits can
                // repeat the primary unit.
                case SelectTargetType.RANDOM_HIT:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    
                    var randomHitParams = new RandomHitParams();
                    randomHitTarget(model, confImpact, allTargets, (short)targetType, rand, randomHitParams);
                    for (int k = 0; k < randomHitParams.targets.Count; k++)
                    {
                        AbstractBattleUnit extra = randomHitParams.targets[k];
                        result.Add(extra);
                    }
                    break;
                }
                // Primary unit plus the units with good buffs, or one random other unit when none
                // has them; see randomHitBuffTarget.
                case SelectTargetType.RANDOM_HIT_ADDBUFF:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    
                    var randomHitParams = randomHitBuffTarget(model, selected, confImpact, allTargets,
                        (short)targetType);
                    for (int k = 0; k < randomHitParams.Count; k++)
                    {
                        AbstractBattleUnit extra = randomHitParams[k];
                        result.Add(extra);
                    }
                    break;
                }
                // Primary unit plus randomly ordered others from randomHitMinionTarget.
                case SelectTargetType.RANDOM_HIT_HAVE_MINION:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    
                    var randomHitParams = randomHitMinionTarget(model, selected, confImpact, allTargets,
                        (short)targetType);
                    for (int k = 0; k < randomHitParams.Count; k++)
                    {
                        AbstractBattleUnit extra = randomHitParams[k];
                        result.Add(extra);
                    }
                    break;
                }
                // First and last units; a single unit is listed twice.
                case SelectTargetType.TWO_SIDE_HIT:
                {
                    var getTwoSides = twoSideTarget(allTargets);
                    if (getTwoSides != null)
                    {
                        result.AddRange(getTwoSides);
                    }
                    break;
                }
                // Adds the chosen unit only if it is a weakened monster; otherwise the list stays
                // empty.
                case SelectTargetType.STUNED_HIT:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    if (selected.isMonster() && ((BattleMonster) selected).isWeaked())
                    {
                        result.Add(selected);
                    }
                    break;
                }
                // One random unit other than the target, or the only remaining one.
                case SelectTargetType.RANDOM_OTHER_TARGET:
                {
                    var randomOtherTarget = BattleLogicUtils.randomOtherTarget(target, allTargets, rand, model);
                    for (int i = 0; i < randomOtherTarget.Count; i++)
                    {
                        AbstractBattleUnit other = randomOtherTarget[i];
                        result.Add(other);
                    }
                    break;
                }
                // Five random picks with repeats allowed; a given target fills one of the five
                // slots.
                case SelectTargetType.RANDOM_SELECT_FIVE:
                {
                    var count = 5;
                    if (target != null)
                    {
                        result.Add(target);
                        count = 4;
                    }
                    for (int l = 0; l < count; l++)
                    {
                        AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                        result.Add(selected);
                    }
                    break;
                }
                // Four slots, the target filling one when given; these size-based variants pass
                // true instead of target == null to nextInt.
                case SelectTargetType.RANDOM_SELECT_Four:
                {
                    var count = 4;
                    if (target != null)
                    {
                        result.Add(target);
                        count = 3;
                    }

                    for (int l = 0; l < count; l++)
                    {
                        AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true)];
                        result.Add(selected);
                    }

                    break;
                }
                case SelectTargetType.RANDOM_SELECT_Three:
                {
                    var count = 3;
                    if (target != null)
                    {
                        result.Add(target);
                        count = 2;
                    }

                    for (int l = 0; l < count; l++)
                    {
                        AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true)];
                        result.Add(selected);
                    }
                    break;
                }
                case SelectTargetType.RANDOM_SELECT_Two:
                {
                    var count = 2;
                    if (target != null)
                    {
                        result.Add(target);
                        count = 1;
                    }

                    for (int l = 0; l < count; l++)
                    {
                        AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true)];
                        result.Add(selected);
                    }

                    break;
                }
                case SelectTargetType.MAX_ATK_FRIEND:
                    SelectMaxAtkFriend(allTargets, result);
                    break;
                // One random unit, plus the taunt target when taunt is active.
                case SelectTargetType.RANDOM_ALIVE_ENEMY:
                {
                    result.Add(allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true)]);
                    AddTauntTarget(isHaveTaunt, target, result);
                    break;
                }
                // The caster's godfather when the caster is a minion; mine has to be supplied.
                case SelectTargetType.SELECT_MINION_GODFATHER:
                    if (mine.isMinion())
                    {
                        result.Add(mine.getGodFather());
                    }
                    break;
                // Units that have at least one minion in their full minion list.
                case SelectTargetType.SELECT_ENEMIES_HAVE_MINION:
                for (int l = 0; l < allTargets.Count; l++)
                {
                    AbstractBattleUnit unit = allTargets[l];
                    if (unit.getMinionFullList().Count > 0)
                    {
                        result.Add(unit);
                    }
                }
                break;
            // One random pick per minion of the caster's side whose config sn is in
            // minion4Random_Select_N, capped at 10. A given target uses one pick; with no such
            // minions and a target, the count drops to -1 and only the target is returned.
            case SelectTargetType.RANDOM_SELECT_N:
                if (mine != null)
                {
                    int totalCount = 0;
                    var friends = mine.getFriends();

                    if (friends != null)
                    {
                        for (int i = 0; i < friends.Count; i++)
                        {
                            var minions = friends[i].getFriendMinionList();
                            for (int j = 0; j < minions.Count; j++)
                            {
                                var minion = minions[j];
                                if (minion4Random_Select_N.Contains(
                                        minion.config.sn
                                        ))
                                {
                                    totalCount++;
                                }
                            }
                        }
                    }

                    totalCount = System.Math.Min(totalCount, 10);

                    if (target != null)
                    {
                        result.Add(target);
                        totalCount--;
                    }
                    
                    for (int l = 0; l < totalCount; l++)
                    {
                        int index = rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true);
                        AbstractBattleUnit selected = allTargets[index];
                        result.Add(selected);
                    }
                }
                break;
            // Units whose family is 10.
            case SelectTargetType.SELECT_DRAGON_Target:
                for (int l = 0; l < allTargets.Count; l++)
                {
                    AbstractBattleUnit unit = allTargets[l];
                    if (unit.getFamily() == 10)
                    {
                        result.Add(unit);
                    }
                }
                break;
            // Random pick among the units tied for highest base defense, plus the taunt target.
            case SelectTargetType.SELECT_DEF_HIGHEST:
            {
                
                var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Def);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, maxByType.Count, true);
                var selected = maxByType[random];
                result.Add(selected);
                AddTauntTarget(isHaveTaunt, target, result);
                break;
            }
            // Random pick among the units tied for the smallest max power, plus the taunt target.
            case SelectTargetType.SELECT_POWADD_FAST:
            {
                var minByType = GetMinByType(allTargets, BattleUnitPropertyType.PowerMax);
                    var random = rand.nextInt(model, minByType.Count,BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, minByType.Count, true);
                var selected = minByType[random];
                result.Add(selected);
                AddTauntTarget(isHaveTaunt, target, result);
                break;
            }
            // Random pick among the units tied for highest power percent, plus the taunt target.
            case SelectTargetType.SELECT_PowerPercent_HIGHEST:
            {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.PowerPercent);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, maxByType.Count, true);
                var selected = maxByType[random];
                result.Add(selected);
                AddTauntTarget(isHaveTaunt, target, result);
                break;
            }
            // Random pick among the units tied for lowest truncated HP percent, plus the taunt
            // target.
            case SelectTargetType.SELECT_HpPercent_lowest:
            {
                    var minByType = GetMinByType(allTargets, BattleUnitPropertyType.HpPercent);
                    var random = rand.nextInt(model, minByType.Count, BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, minByType.Count, true);
                var selected = minByType[random];
                result.Add(selected);
                AddTauntTarget(isHaveTaunt, target, result);
                break;
            }
            // Random pick among the units tied for highest base attack, plus the taunt target.
            case SelectTargetType.Select_AtkMax:
            {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Atk);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType4SelectTargetParam, maxByType.Count, true);
                var selected = maxByType[random];
                result.Add(selected);
                AddTauntTarget(isHaveTaunt, target, result);
                break;
            }
            // Given target or a random unit, with no taunt handling.
            case SelectTargetType.IgnoreTaunt:
            {
                AbstractBattleUnit selected = null;
                if (target != null)
                {
                    selected = target;
                }
                else
                {
                    selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                }
                result.Add(selected);
                break;
            }
            // The pick count comes from Impact273 for this skill; a given target uses one pick.
            case SelectTargetType.RANDOM_SELECT_N_ByImpact:
                if (mine != null)
                {
                    var imp273 = GetEnemyImpact(confSkill, ImpactType.Impact273_GetRandomTimes);
                    var count = Impact273_GetRandomTimes.getInstance().Execute(model, mine, imp273);
                    if (target != null)
                    {
                        result.Add(target);
                        count--;
                    }

                    for (int l = 0; l < count; l++)
                    {
                        int index = rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true);
                        AbstractBattleUnit selected = allTargets[index];
                        result.Add(selected);
                    }
                }
                break;
            // Primary unit plus random picks counted from the caster's good buffs; see
            // randomHitTargetByMineBuffCount.
            case SelectTargetType.RANDOM_HIT_ByMineAddbuff:
            {
                AbstractBattleUnit selected = null;
                if (target != null)
                {
                    selected = target;
                }
                else
                {
                    selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                }
                result.Add(selected);
                    
                var randomHitParams = randomHitTargetByMineBuffCount(model, mine, selected, confImpact, allTargets,
                    (short)targetType);
                for (int k = 0; k < randomHitParams.Count; k++)
                {
                    AbstractBattleUnit extra = randomHitParams[k];
                    result.Add(extra);
                }
                break;
            }
            
            // Only the primary unit; no extra hits are added here.
            case SelectTargetType.RANDOM_HIT_BySpecifiedEffect:
            {
                AbstractBattleUnit selected = null;
                if (target != null)
                {
                    selected = target;
                }
                else
                {
                    selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                }
                result.Add(selected);
                break;
            }
            
            // Adds the primary unit. If its HP percent is at or above data3, every other unit at
            // or above data3 is added too, plus one random unit from those below it. Example:
            // data3 60 with HP percents 80 (primary), 70, 40, 30 gives the primary, the 70 unit
            // and one of the other two.
            case SelectTargetType.RANDOM_HIT_ByTargetHpValue:
            {
                AbstractBattleUnit selected = null;
                if (target != null)
                {
                    selected = target;
                }
                else
                {
                    selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                }
                result.Add(selected);
                if ( GetPropertyByType(selected, BattleUnitPropertyType.HpPercent) >= confImpact.data3 )
                {
                    var targetList = new System.Collections.Generic.List<AbstractBattleUnit>();
                    for (int k = 0; k < allTargets.Count; k++)
                    {
                        var other = allTargets[k];
                        if (other != selected)
                        {
                            targetList.Add(other);
                        }
                    }

                    for (int i = 0; i < targetList.Count; i++)
                    {
                        var candidate = targetList[i];
                        if (GetPropertyByType(candidate, BattleUnitPropertyType.HpPercent) >= confImpact.data3)
                        {
                            result.Add(candidate);
                        }
                    }

                    // Starts at 1 because index 0 is the primary unit, which was never in
                    // targetList.
                    for (int i = 1; i < result.Count; i++)
                    {
                        targetList.Remove(result[i]);
                    }

                    if (targetList.Count > 0)
                    {
                        var randomIndex = model.getRand().nextInt(
                            model,
                            targetList.Count,
                            BattleRandomType.SELECT_TARGET,
                            targetType4SelectTargetParam,
                            targetList.Count,
                            true);
                        var hitTarget = targetList[randomIndex];
                        result.Add(hitTarget);
                    }
                }
                break;
            }
            
            // Lowest HP, ignoring any given target; ties keep the earliest unit.
            case SelectTargetType.SELECT_HP_LOW_NEW:
                {
                    AbstractBattleUnit lowest = null;
					for (int l = 0; l < allTargets.Count; l++)
					{
						AbstractBattleUnit unit = allTargets[l];
						if (lowest != null)
						{
							if (unit.Hp < lowest.Hp)
							{
								lowest = unit;
							}
						}
						else
						{
							lowest = unit;
						}
					}
					result.Add(lowest);
					break;
				}
            
            
                // Only the neighbours of the chosen unit, without the unit itself.
                case SelectTargetType.SELECT_ENEMY_NEAR_NO_SELECT:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = selected.getNearTarget(false);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                // All units except the first occurrence of the chosen one.
                case SelectTargetType.SELECT_ENEMY_ALL_NO_SELECT:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    if (allTargets != null)
                    {
                        result.AddRange(allTargets);
                    }
                    result.Remove(selected);
                    break;
                }
                // With more than two other friends, two distinct ones are drawn by removing each
                // pick from the pool; with two or fewer, all of them are taken.
                case SelectTargetType.SELECT_FRIEND_RANDOM_TWO:
                {
                    var otherFriends = new System.Collections.Generic.List<AbstractBattleUnit>();
                    if (allTargets != null)
                    {
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            if (allTargets[i] != mine)
                            {
                                otherFriends.Add(allTargets[i]);
                            }
                        }
                    }

                    if (otherFriends.Count > 2)
                    {
                        while (result.Count < 2)
                        {
                            var selected =
                                otherFriends[rand.nextInt(model, otherFriends.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,otherFriends.Count,target==null)];
                            result.Add(selected);
                            otherFriends.Remove(selected);
                        }
                    }
                    else
                    {
                        result.AddRange(otherFriends);
                    }
                    break;
                }
                // The chosen unit plus the other living units of relation 3.
                case SelectTargetType.SELECT_ENEMY_ALL_HALF_BLUE:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    if (allTargets != null)
                    {
                        for (int l = 0; l < allTargets.Count; l++)
                        {
                            AbstractBattleUnit unit = allTargets[l];
                            if (unit != selected && unit.Hp > 0 &&
                                unit.getRelation() == 3)
                            {
                                result.Add(unit);
                            }
                        }
                    }
                    break;
                }
                // Every unit whose relation is not 4.
                case SelectTargetType.SELECT_WITHOUT_PURPLE:
                    if (allTargets != null)
                    {
                        for (int l = 0; l < allTargets.Count; l++)
                        {
                            AbstractBattleUnit unit = allTargets[l];
                            if (unit.getRelation() != 4)
                            {
                                result.Add(unit);
                            }
                        }
                    }
                    break;
                // Given target or a random pick, with no taunt handling.
                case SelectTargetType.SELECT_SINGLE_TARGET: 
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    break;
                }
                // skillLevel random picks, repeats allowed; level 3 gives three picks.
                case SelectTargetType.RANDOM_HIT_ByClearBuffCount:
                {
                    for (int l = 0; l < skillLevel; l++)
                    {
                        int index = model.getRand().nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true);
                        AbstractBattleUnit selected = allTargets[index];
                        result.Add(selected);
                    }
                    break;
                }
                
                // Random pick that ignores a given target, which is still appended when taunt is
                // active.
                case SelectTargetType.SELECT_SINGLE_NOFOCUS_TARGET:
                {
                    AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    result.Add(selected);
                    AddTauntTarget(isHaveTaunt, target, result);
                    break;
                }
                // Hit count comes from the selected unit's enemies with relation data3. At or
                // above data1 of them, the count is that number plus data2, capped at data4, and
                // model.skillRateIndex records how far it exceeds data1. Example: data1 2, data2
                // 1, data4 4 and 3 matching give 4 hits and index 2. Below data1 the count is
                // data1 and the index is 0.
                case SelectTargetType.SELECT_RELATION_COUNT_TARGET:
                {
                    if (confImpact.type != (int)ImpactType.Impact407_HurtByHeroCount)
                    {
                        return BattleLogicUtils.selectRelationTargetList;
                    }
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else if (allTargets.Count > 0)
                    {
                        selected = allTargets[0];
                    }
                    if (selected != null)
                    {
                        // Reset first so a run that does not reach the threshold leaves the index
                        // at 0.
                        model.skillRateIndex = 0;
                        int minCount = confImpact.data1;
                        int extraCount = confImpact.data2;
                        int relation = confImpact.data3;
                        int maxCount = confImpact.data4;
                        int relationCount = 0;
                        System.Collections.Generic.List<AbstractBattleUnit> enemies = selected.getEnemies();
                        for (int l = 0; l < enemies.Count; l++)
                        {
                            if (enemies[l].getRelation() == relation)
                            {
                                relationCount++;
                            }
                        }
                        int targetCount = minCount;
                        if (relationCount >= minCount)
                        {
                            targetCount = relationCount + extraCount;
                            if (targetCount > maxCount)
                            {
                                targetCount = maxCount;
                            }

                            model.skillRateIndex = targetCount - minCount;
                        }
                        BattleLogicUtils.selectRelationTargetList.Clear();
                        for (int l = 0; l < targetCount; l++)
                        {
                            AbstractBattleUnit hitTarget = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                            result.Add(hitTarget);
                            selectRelationTargetList.Add(hitTarget);
                        }
                    }
                    break;
                }
                // Only an odd-sized list has a center: 5 units give index 2; even lists yield
                // nothing.
                case SelectTargetType.SELECT_CENTER_SINGLE_TARGET:
                    if (allTargets != null)
                    {
                        int count = allTargets.Count;
                        if (count > 0 && count % 2 != 0)
                        {
                            int centerIndex = count / 2;
                            AbstractBattleUnit selected = allTargets[centerIndex];
                            result.Add(selected);
                        }
                    }
                    break;
                // For odd lists longer than one, the center is removed; even lists, and
                // single-unit lists, keep every unit.
                case SelectTargetType.SELECT_ALL_TARGET_EXCEPT_CENTER:
                    if (allTargets != null)
                    {
                        int count = allTargets.Count;
                        if (count > 0)
                        {
                            result.AddRange(allTargets);
                            if (count % 2 != 0 && count > 1)
                            {
                                int centerIndex = count / 2;
                                result.RemoveAt(centerIndex);
                            }
                        }
                    }
                    break;
                // Every unit whose relation is not 3.
                case SelectTargetType.SELECT_EXCLUDE_BLUE:
                {
                    checkItemExcludeType(allTargets, 3, result);
                    break;
                }
                // One random pick per board cell of color data3, at least 1 and at most 10; a
                // given target uses one pick. Nothing is chosen while the caster is dead.
                case SelectTargetType.RANDOM_SELECT_X_ACCORDING_COLOR:
                {
                    if (mine != null && !mine.isDead() && mine.Hp > 0)
                    {
                        int count = 0;
                        int color = confImpact.data3;
                        
                        for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                        {
                            if (model.getGridsModel().cellArr[i].type == color)
                            {
                                count++;
                            }
                        }
                        if (count == 0)
                        {
                            count = 1;
                        }
                        count = System.Math.Min(count, 10);
                        if (target != null)
                        {
                            result.Add(target);
                            count--;
                        }

                        for (int l = 0; l < count; l++)
                        {
                            int index = rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true);
                            AbstractBattleUnit selected = allTargets[index];
                            result.Add(selected);
                        }
                    }
                    break;
                }
                // The chosen unit plus the other living units of relation 4.
                case SelectTargetType.SELECT_ENEMY_ALL_HALF_PURPLE:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);
                    if (allTargets != null)
                    {
                        for (int l = 0; l < allTargets.Count; l++)
                        {
                            AbstractBattleUnit unit = allTargets[l];
                            if (unit != selected && unit.Hp > 0 &&
                                unit.getRelation() == 4)
                            {
                                result.Add(unit);
                            }
                        }
                    }
                    break;
                }
                
                // The minion's godfather, as in SELECT_MINION_GODFATHER.
                case SelectTargetType.SELECT_MINION_GODFATHER_IGNORE_TAUNT:
                    if (mine.isMinion())
                    {
                        result.Add(mine.getGodFather());
                    }
                    break;
                
                        
                // While taunted by a relation-3 unit, only that unit is targeted; otherwise all
                // relation-3 units.
                case SelectTargetType.SELECT_BLUE_INTERACT_TAUNT:
                    if (isHaveTaunt && target.getRelation() == 3)
                    {
                        AddTauntTarget(isHaveTaunt, target, result);
                    }
                    else
                    {
                        checkTypeItem(allTargets, 3, result);
                    }
                    break;
                // While taunted by a unit of another relation, only that unit; otherwise all units
                // not of relation 3.
                case SelectTargetType.SELECT_EXCLUDE_BLUE_INTERACT_TAUNT:
                    if (isHaveTaunt && target.getRelation() != 3)
                    {
                        AddTauntTarget(isHaveTaunt, target, result);
                    }
                    else
                    {
                        checkItemExcludeType(allTargets, 3, result);
                    }
                    break;
                // If the chosen unit has demon minions, every other living unit with demon minions
                // is added in shuffled order. When no other unit has them, one random other unit
                // is added instead.
                case SelectTargetType.RANDOM_HIT_ByTargetDemonMinion:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);

                    if (selected.GetDemonMinionCount() > 0)
                    {
                        var tempList = new System.Collections.Generic.List<AbstractBattleUnit>();
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            var tempBUnit = allTargets[i];
                            if (tempBUnit == null || tempBUnit == selected || tempBUnit.Hp == 0 || tempBUnit.isDead() ||
                                tempBUnit.GetDemonMinionCount() <= 0)
                            {
                                continue;
                            }
                            tempList.Add(tempBUnit);
                        }

                        if (tempList.Count > 0)
                        {
                            Shuffle(tempList, model);
                        }
                        else if (selected.GetDemonMinionCount() > 0)
                        {
                            var tempList2 = new System.Collections.Generic.List<AbstractBattleUnit>();
                            for (int j = 0; j < allTargets.Count; j++)
                            {
                                if (allTargets[j] != selected)
                                {
                                    tempList2.Add(allTargets[j]);
                                }
                            }

                            if (tempList2.Count > 0)
                            {
                                AbstractBattleUnit other = tempList2[rand.nextInt(model, tempList2.Count,BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,tempList2.Count,target==null)];
                                tempList.Add(other);
                            }
                        }
                        result.AddRange(tempList);
                    }
                    break;
                }
                // Neighbours of the chosen unit, without the unit itself.
                case SelectTargetType.SELECT_ENEMY_NEAR_NO_SELECT_DISABLE:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = selected.getNearTarget(false);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                // The chosen unit followed by its neighbours.
                case SelectTargetType.SELECT_ENEMY_NEAR_DISABLE:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }

                    result.Add(selected);
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = selected.getNearTarget(false);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                
                // Two picks plus one per friend that is at 0 HP, logically dead or in martyr
                // state; one such friend gives three picks. The dead-friend list is appended onto
                // the list getFriends returned.
                case SelectTargetType.RANDOM_SELECT_N_ByDEAD:
                if (mine != null)
                {
                    int count = 2;
                    System.Collections.Generic.List<AbstractBattleUnit> friends = mine.getFriends();
                    System.Collections.Generic.List<AbstractBattleUnit> deadFriends = mine.getAllDeadFriends();
                    if (friends != null)
                    {
                        if (deadFriends != null)
                        {
                            friends.AddRange(deadFriends);
                        }

                        for (int i = 0; i < friends.Count; i++)
                        {
                            var friend = friends[i];
                            if (friend.Hp <= 0 || friend.isLogicDead() || friend.IsMartyrState())
                            {
                                count++;
                            }
                        }
                    }

                    if (target != null)
                    {
                        result.Add(target);
                        count--;
                    }

                    for (int l = 0; l < count; l++)
                    {
                        int index = rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,true);
                        AbstractBattleUnit selected = allTargets[index];
                        result.Add(selected);
                    }
                }
                break;
                // Random pick ignoring the given target, which is appended when taunt is active.
                case SelectTargetType.SELECT_SINGLE_NOFOCUS_TARGET_NEW:
                {
                    AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    result.Add(selected);
                    AddTauntTarget(isHaveTaunt, target, result);
                    break;
                }
                
                // Like the demon-minion case, but keyed on debuff count: other living units with
                // debuffs in shuffled order, or one random other unit.
                case SelectTargetType.RANDOM_HIT_ByTargetDebuff:
                {
                    AbstractBattleUnit selected = null;
                    if (target != null)
                    {
                        selected = target;
                    }
                    else
                    {
                        selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                    }
                    result.Add(selected);

                    if (selected.getAllDeBuffCount() > 0)
                    {
                        var tempList = new System.Collections.Generic.List<AbstractBattleUnit>();
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            var tempBUnit = allTargets[i];
                            if (tempBUnit == null || tempBUnit == selected || tempBUnit.Hp == 0 || tempBUnit.isDead() ||
                                tempBUnit.getAllDeBuffCount() <= 0)
                            {
                                continue;
                            }
                            tempList.Add(tempBUnit);
                        }

                        if (tempList.Count > 0)
                        {
                            Shuffle(tempList, model);
                        }
                        else if ( selected.getAllDeBuffCount() > 0)
                        {
                            var tempList2 = new System.Collections.Generic.List<AbstractBattleUnit>();
                            for (int j = 0; j < allTargets.Count; j++)
                            {
                                if (allTargets[j] != selected)
                                {
                                    tempList2.Add(allTargets[j]);
                                }
                            }

                            if (tempList2.Count > 0)
                            {
                                AbstractBattleUnit other = tempList2[rand.nextInt(model, tempList2.Count,BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,tempList2.Count,target==null)];
                                tempList.Add(other);
                            }
                        }
                        result.AddRange(tempList);
                    }
                    break;
                }
                
                // One random pick for each living friend whose special-skill attack is lower than
                // the caster's.
                case SelectTargetType.RANDOM_HIT_ByFriendAtk:
                {
                    var friendCount = 0;
                    var allFriend = model.getAliveFriend(mine);
                    for (var i = 0; i < allFriend.Count; i++)
                    {
                        if (getAtk(allFriend[i], true) < getAtk(mine, true))
                        {
                            friendCount++;
                        }
                    }
                    for (int i = 0; i < friendCount; i++)
                    {
                        AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType4SelectTargetParam,allTargets.Count,target==null)];
                        result.Add(selected);
                    }

                    break;
                }

                // Units whose family is 13.
                case SelectTargetType.SELECT_SPECIAL_GEMS_Target:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        AbstractBattleUnit unit = allTargets[i];
                        if (unit.getFamily() == 13)
                        {
                            result.Add(unit);
                        }
                    }
                    break;
                // Unhandled types are logged and produce an empty list.
                default:
                    LogUtil.LogError(string.Format("筛选目标规则类型{0}没有写对应的方法", targetType));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Appends the taunt target when taunt is active and it is not already in the list.
        /// </summary>
        private static void AddTauntTarget(bool isHaveTaunt, AbstractBattleUnit target,
            System.Collections.Generic.List<AbstractBattleUnit> result)
        {
            if (isHaveTaunt && !result.Contains(target))
            {
                result.Add(target);
            }
        }

        /// <summary>
        /// Collects every unit tied at the highest value, so callers can pick randomly among ties;
        /// an empty input gives an empty list.
        /// </summary>
        private static System.Collections.Generic.List<AbstractBattleUnit> GetMaxByType(
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, BattleUnitPropertyType type)
        {
            
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            var max = int.MinValue;
            for (int i = 0; i < allTargets.Count; i++)
            {
                AbstractBattleUnit unit = allTargets[i];
                int val = GetPropertyByType(unit, type);
                if (max < val)
                {
                    max = val;
                    result.Clear();
                    result.Add(unit);
                }
                else if (max == val)
                {
                    result.Add(unit);
                }
            }
            
            return result;
        }
        
        /// <summary>
        /// Reads one unit stat. PowerPercent uses total power over max power times 100 and gives 0
        /// when max power is 0; HpPercent truncates, so 999 / 1000 gives 99. Types not listed give
        /// 0.
        /// </summary>
        public static int GetPropertyByType(AbstractBattleUnit item, BattleUnitPropertyType type)
        {
            var result = 0;
            switch (type)
            {
                case BattleUnitPropertyType.Power:
                    result = item.getPower();
                    break;
                case BattleUnitPropertyType.Hp:
                    result = item.Hp;
                    break;
                case BattleUnitPropertyType.PowerPercent:
	                if (item.getMaxPower() == 0)
	                {
		                result = 0;
	                }
	                else
		                result = (int)((float)item.GetTotalPower() / (float)item.getMaxPower() * 100);
	                break;
                case BattleUnitPropertyType.HpPercent:
                    result = (int) ((float) item.Hp / (float) item.getMaxHp() * 100);
                    break;
                case BattleUnitPropertyType.Def:
                    result = item.getDef();
                    break;
                case BattleUnitPropertyType.PowerMax:
                    result = item.getMaxPower();
                    break;
                case BattleUnitPropertyType.Atk:
                    result = item.Atk;
                    break;
                case BattleUnitPropertyType.Relation:
                    result = item.getRelation();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Collects every unit tied at the lowest value; an empty input gives an empty list.
        /// </summary>
        public static System.Collections.Generic.List<AbstractBattleUnit> GetMinByType(
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, BattleUnitPropertyType type)
        {
            
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            var min = int.MaxValue;
            for (int i = 0; i < allTargets.Count; i++)
            {
                AbstractBattleUnit item = allTargets[i];
                int val = GetPropertyByType(item, type);
                if (min > val)
                {
                    min = val;
                    result.Clear();
                    result.Add(item);
                }
                else if (min == val)
                {
                    result.Add(item);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Works on a copy so the caller's list is untouched; removes the first occurrence of
        /// target, then returns one random unit, the only one left, or nothing.
        /// </summary>
        public static System.Collections.Generic.List<AbstractBattleUnit> randomOtherTarget(AbstractBattleUnit target,
            System.Collections.Generic.List<AbstractBattleUnit> allTargetsSrc, BattleRandom rand, BattleLogicModel model)
        {
            var allTargets =
                new System.Collections.Generic.List<AbstractBattleUnit>(allTargetsSrc);
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            allTargets.Remove(target);
            if (allTargets.Count > 1)
            {
                AbstractBattleUnit item = allTargets[rand.nextInt(
                    model,
                    allTargets.Count,
                    BattleRandomType.SELECT_TARGET,
                    SelectTargetType.RANDOM_OTHER_TARGET,
                    allTargets.Count,
                    true)];
                result.Add(item);
            }
            else if (allTargets.Count == 1)
            {
                result.Add(allTargets[0]);
            }
            return result;
        }

        /// <summary>
        /// First and last units; a one-unit list yields that unit twice.
        /// </summary>
        public static System.Collections.Generic.List<AbstractBattleUnit> twoSideTarget(
            System.Collections.Generic.List<AbstractBattleUnit> allTargets)
        {
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            if (allTargets.Count > 1)
            {
                result.Add(allTargets[0]);
                result.Add(allTargets[allTargets.Count - 1]);
            }
            else
            {
                result.Add(allTargets[0]);
                result.Add(allTargets[0]);
            }

            return result;
        }

        //移除自己
        private static System.Collections.Generic.List<AbstractBattleUnit> randomHitBuffTarget(BattleLogicModel model, AbstractBattleUnit t, ConfImpact confImpact,
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, int targetType)
        {
            // Returns nothing when the primary unit has no good buff. Otherwise every other unit
            // with a good buff is returned in random order. When none of them has one, a single
            // random unit from the rest is returned instead.
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            var badBuffUnitList = new System.Collections.Generic.List<AbstractBattleUnit>();
            var goodBuffUnitList = new System.Collections.Generic.List<AbstractBattleUnit>();

            if (!t.haveGoodBuff())
            {
                return result;
            }

            for (int i = 0; i < allTargets.Count; i++)
            {
                var tempTarget = allTargets[i];
                if (tempTarget == t)
                {
                    continue;
                }
                
                if (tempTarget.haveGoodBuff())
                {
                    goodBuffUnitList.Add(tempTarget);
                }
                else
                {
                    badBuffUnitList.Add(tempTarget);
                }
            }

            goodBuffUnitList = CalculateManager.inst().randomize(model,model.getRand(),goodBuffUnitList);

            for (int i = 0; i < goodBuffUnitList.Count; i++)
            {
                var tempTarget = goodBuffUnitList[i];
                result.Add(tempTarget);
            }

            if (goodBuffUnitList.Count == 0 && badBuffUnitList.Count != 0)
            {
                var hitUnit =
                    badBuffUnitList[model.getRand().nextInt( model, badBuffUnitList.Count,BattleRandomType.SELECT_TARGET,targetType,badBuffUnitList.Count,true)];
                result.Add(hitUnit);
            }
               
            return result;
        }

        /// <summary>
        /// The extra hit count is the caster's good-buff count plus data3, capped at data2 + data3;
        /// zero means none. Example: 5 good buffs with data2 3 and data3 1 give 4 random picks,
        /// repeats allowed.
        /// </summary>
        private static System.Collections.Generic.List<AbstractBattleUnit> randomHitTargetByMineBuffCount(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit t, ConfImpact confImpact,
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, int targetType)
        {
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();

            var goodBuffCount = 0;
            if (mine != null)
            {
                goodBuffCount = mine.getGoodBuffCount();
            }

            goodBuffCount += confImpact.data3;
            if (goodBuffCount == 0)
            {
                return result;
            }

            var limitedCount = confImpact.data2 + confImpact.data3;
            if (goodBuffCount > limitedCount)
            {
                goodBuffCount = limitedCount;
            }

            for (int i = 0; i < goodBuffCount; i++)
            {
                int val =
                    model.getRand().nextInt( model, allTargets.Count, BattleRandomType.SELECT_TARGET,targetType,allTargets.Count,true);
                AbstractBattleUnit item = allTargets[val];
                result.Add(item);
            }

            return result;
        }
        
        //移除自己
        private static System.Collections.Generic.List<AbstractBattleUnit> randomHitMinionTarget( BattleLogicModel model, AbstractBattleUnit t, ConfImpact confImpact,
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, int targetType)
        {
            // Needs the primary unit to have friend minions. Units at other positions are
            // randomized and taken in order up to and including the first one without minions.
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            var aliveList = new System.Collections.Generic.List<AbstractBattleUnit>();
            if (t.getFriendMinionList().Count == 0)
            {
                return result;
            }

            for (int i = 0; i < allTargets.Count; i++)
            {
                var tempTarget = allTargets[i];
                if (tempTarget.getPosition() != t.getPosition())
                {
                    aliveList.Add(tempTarget);
                }
            }

            aliveList = CalculateManager.inst().randomize(model,model.rand,aliveList);

            for (int i = 0; i < aliveList.Count; i++)
            {
                var tempTarget = aliveList[i];
                result.Add(tempTarget);
                if (tempTarget.getFriendMinionList().Count == 0)
                {
                    break;
                }
            }

            return result;
        }
        

        /// <summary>
        /// Appends units whose relation equals the given value.
        /// </summary>
        private static void checkTypeItem(System.Collections.Generic.List<AbstractBattleUnit> allTargets, int relation,
            System.Collections.Generic.List<AbstractBattleUnit> result)
        {
            for (int i = 0; i < allTargets.Count; i++)
            {
                AbstractBattleUnit item = allTargets[i];
                if (relation == item.getRelation())
                {
                    result.Add(item);
                }
            }
        }
        /// <summary>
        /// Appends units whose relation differs from the given value.
        /// </summary>
        private static void checkItemExcludeType(System.Collections.Generic.List<AbstractBattleUnit> allTargets, int relation,
            System.Collections.Generic.List<AbstractBattleUnit> result)
        {
            for (int i = 0; i < allTargets.Count; i++)
            {
                AbstractBattleUnit item = allTargets[i];
                if (relation != item.getRelation())
                {
                    result.Add(item);
                }
            }
        }
        /// <summary>
        /// Friend-side counterpart of selectTargets. Random picks here use the SELECT_FRIENDS type
        /// and pass onlyDead through, and neighbour lookups honour onlyDead. Unknown types log an
        /// error and return an empty list.
        /// </summary>
        public static System.Collections.Generic.List<AbstractBattleUnit> selectFriends(BattleLogicModel model,
            System.Collections.Generic.List<AbstractBattleUnit> allTargets, AbstractBattleUnit mine,
            AbstractBattleUnit target, SelectTargetType targetType, bool onlyDead, BattleRandom rand)
        {
            var result = new System.Collections.Generic.List<AbstractBattleUnit>();
            switch (targetType)
            {
                // Random friend, ignoring any given target.
                case SelectTargetType.SELECT_TARGET_ONE:
                {
                    AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_FRIENDS,targetType,allTargets.Count,mine==null,onlyDead)];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.SELECT_ENEMY_NEAR_HALF:
                {
                    AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_FRIENDS,targetType,allTargets.Count,mine==null,onlyDead)];
                    result.Add(selected);
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = selected.getNearTarget(onlyDead);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                case SelectTargetType.SELECT_ENEMY_ALL:
                    if (allTargets != null)
                    {
                        result.AddRange(allTargets);
                    }
                    break;
                // Only the caster.
                case SelectTargetType.SELECT_MINE_ONE:
                    result.Add(mine);
                    break;
                // The caster followed by its neighbours.
                case SelectTargetType.SELECT_MINE_NEAR:
                {
                    result.Add(mine);
                    System.Collections.Generic.List<AbstractBattleUnit> nearTarget = mine.getNearTarget(onlyDead);
                    if (nearTarget != null)
                    {
                        result.AddRange(nearTarget);
                    }
                    break;
                }
                case SelectTargetType.SELECT_MINE_ALL:
                    if (allTargets != null)
                    {
                        result.AddRange(allTargets);
                    }
                    break;
                case SelectTargetType.SELECT_HP_HIGH:
                {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Hp);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType, maxByType.Count, true);
                    var selected = maxByType[random];
                    result.Add(selected);
                    break;
                }
                // Guarded for an empty list: random pick among the units tied for lowest HP.
                case SelectTargetType.SELECT_HP_LOW:
                {
                    if (allTargets.Count != 0)
                    {
                        var minByType = GetMinByType(allTargets, BattleUnitPropertyType.Hp);
                        if (minByType.Count != 0)
                        {
                            var random = rand.nextInt(model, minByType.Count, BattleRandomType.SELECT_TARGET, targetType, minByType.Count, true);
                            var selected = minByType[random];
                            result.Add(selected);
                        }
                    }
                    break;
                }
                case SelectTargetType.SELECT_RED:
                    checkTypeItem(allTargets, 1, result);
                    break;
                case SelectTargetType.SELECT_GREEN:
                    checkTypeItem(allTargets, 2, result);
                    break;
                case SelectTargetType.SELECT_BLUE:
                    checkTypeItem(allTargets, 3, result);
                    break;
                case SelectTargetType.SELECT_PURPLE:
                    checkTypeItem(allTargets, 4, result);
                    break;
                case SelectTargetType.SELECT_GOLD:
                    checkTypeItem(allTargets, 5, result);
                    break;
                // Only the caster.
                case SelectTargetType.MATCH3:
                    result.Add(mine);
                    break;
                // Living friends holding a buff of group 139.
                case SelectTargetType.HAVE_BUFF_GROUP139:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        var tempTarget = allTargets[i];
                        if (isHaveBuffWithGroup(tempTarget, 139))
                        {
                            result.Add(tempTarget);
                        }
                    }

                    break;
                // Every friend except the caster.
                case SelectTargetType.ALL_FRIEND:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        var tempTarget = allTargets[i];
                        if (tempTarget != mine)
                        {
                            result.Add(tempTarget);
                        }
                    }

                    break;
                case SelectTargetType.LESS_50P_HP:
                    selectLessHp50(allTargets, result);
                    break;
                case SelectTargetType.MAX_ATK_FRIEND:
                    SelectMaxAtkFriend(allTargets, result);
                    break;   
                // The given target when it is on the caster's side, otherwise the caster.
                case SelectTargetType.SELECT_ONE_FRIEND:
                    if (target != null && (target.isEnemy() == mine.isEnemy()))
                    {
                        result.Add(target);
                    }
                    else
                    {
                        result.Add(mine);
                    }

                    break;
                case SelectTargetType.SELECT_ENEMIES_HAVE_MINION:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        AbstractBattleUnit unit = allTargets[i];
                        if (unit.getMinionFullList().Count > 0)
                        {
                            result.Add(unit);
                        }
                    }

                    break;

                case SelectTargetType.SELECT_DRAGON_Target:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        AbstractBattleUnit unit = allTargets[i];
                        if (unit.getFamily() == 10)
                        {
                            result.Add(unit);
                        }
                    }

                    break;
                case SelectTargetType.SELECT_DEF_HIGHEST:
                {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Def);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType, maxByType.Count, true);
                    var selected = maxByType[random];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.SELECT_POWADD_FAST:
                {
                    var minByType = GetMinByType(allTargets, BattleUnitPropertyType.PowerMax);
                    var random = rand.nextInt(model, minByType.Count, BattleRandomType.SELECT_TARGET, targetType, minByType.Count, true);
                    var selected = minByType[random];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.SELECT_PowerPercent_HIGHEST:
                {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.PowerPercent);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType, maxByType.Count, true);
                    var selected = maxByType[random];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.SELECT_HpPercent_lowest:
                {
                    var minByType = GetMinByType(allTargets, BattleUnitPropertyType.HpPercent);
                    var random = rand.nextInt(model, minByType.Count, BattleRandomType.SELECT_TARGET, targetType, minByType.Count, true);
                    var selected = minByType[random];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.Select_AtkMax:
                {
                    var maxByType = GetMaxByType(allTargets, BattleUnitPropertyType.Atk);
                    var random = rand.nextInt(model, maxByType.Count, BattleRandomType.SELECT_TARGET, targetType, maxByType.Count, true);
                    var selected = maxByType[random];
                    result.Add(selected);
                    break;
                }
                case SelectTargetType.SELECT_FRIEND_RANDOM_TWO:
                {
	                var otherFriends = new System.Collections.Generic.List<AbstractBattleUnit>();
	                if (allTargets != null)
	                {
		                for (int i = 0; i < allTargets.Count; i++)
		                {
			                if (allTargets[i] != mine)
			                {
				                otherFriends.Add(allTargets[i]);
			                }
		                }
	                }

	                if (otherFriends.Count > 2)
	                {
		                while (result.Count < 2)
		                {
			                var selected =
				                otherFriends[rand.nextInt(model, otherFriends.Count, BattleRandomType.SELECT_TARGET,targetType,otherFriends.Count,target==null)];
			                result.Add(selected);
			                otherFriends.Remove(selected);
		                }
	                }
	                else
	                {
		                result.AddRange(otherFriends);
	                }

	                break;
                }
                case SelectTargetType.SELECT_WITHOUT_PURPLE:
	                if (allTargets != null)
	                {
		                for (int i = 0; i < allTargets.Count; i++)
		                {
			                AbstractBattleUnit unit = allTargets[i];
			                if (unit.getRelation() != 4)
			                {
				                result.Add(unit);
			                }
		                }
	                }

	                break;
                case SelectTargetType.SELECT_SINGLE_TARGET:
                {
	                AbstractBattleUnit selected = null;
	                if (target != null)
	                {
		                selected = target;
	                }
	                else
	                {
		                selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_FRIENDS,targetType,allTargets.Count,mine==null,onlyDead)];
	                }
	                result.Add(selected);
	                break;
                }
                case SelectTargetType.SELECT_SINGLE_NOFOCUS_TARGET:
	                {
		                AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_FRIENDS,targetType,allTargets.Count,mine==null,onlyDead)];
		                result.Add(selected);
		                break;
	                }
                case SelectTargetType.SELECT_CENTER_SINGLE_TARGET:
					if (allTargets != null)
                    {
                        int count = allTargets.Count;
                        if (count > 0 && count % 2 != 0)
                        {
                            int centerIndex = count / 2;
                            AbstractBattleUnit selected = allTargets[centerIndex];
                            result.Add(selected);
                        }
                    }
                    break;
                case SelectTargetType.SELECT_ALL_TARGET_EXCEPT_CENTER:
                    if (allTargets != null)
                    {
                        int count = allTargets.Count;
                        if (count > 0)
                        {
                            result.AddRange(allTargets);
                            if (count % 2 != 0 && count > 1)
                            {
                                int centerIndex = count / 2;
                                result.RemoveAt(centerIndex);
                            }
                        }
                    }
                    break;
                case SelectTargetType.SELECT_EXCLUDE_BLUE:
                {
                    checkItemExcludeType(allTargets, 3, result);
                    break;
                }
                // Other friends whose current power speed level is 0 to 2.
                case SelectTargetType.ALL_FRIEND_FAST:
                    if (allTargets != null)
                    {
                        for (int i = 0; i < allTargets.Count; i++)
                        {
                            AbstractBattleUnit friend = allTargets[i];
                            if (friend != null && friend != mine)
                            {
                                var val = friend.GetCurrentPowerSpeedLevel();
                                if (val <= 2 && val >= 0)
                                {
                                    result.Add(friend);
                                }
                            }
                        }
                    }

                    break;
                case SelectTargetType.SELECT_SINGLE_NOFOCUS_TARGET_NEW:
                {
                    AbstractBattleUnit selected = allTargets[rand.nextInt(model, allTargets.Count, BattleRandomType.SELECT_FRIENDS,targetType,allTargets.Count,mine==null,onlyDead)];
                    result.Add(selected);
                    break;
                }
                    
                case SelectTargetType.HAVE_BUFF_GROUP526:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        var tempTarget = allTargets[i];
                        if (isHaveBuffWithGroup(tempTarget, 526))
                        {
                            result.Add(tempTarget);
                        }
                    }

                    break;
                    
                case SelectTargetType.SELECT_SPECIAL_GEMS_Target:
                    for (int i = 0; i < allTargets.Count; i++)
                    {
                        AbstractBattleUnit unit = allTargets[i];
                        if (unit.getFamily() == 13)
                        {
                            result.Add(unit);
                        }
                    }
                    break;
                // Accepted on the friend side but yield no targets and no error.
                case SelectTargetType.SELECT_POW_HIGH:
                case SelectTargetType.SELECT_POW_LOW:
                    break;
                default:
                    LogUtil.LogError(string.Format("筛选目标规则类型{0}没有写对应的方法", targetType));
                    break;
            }

            return result;
        }


        /// <summary>
        /// Units below half of their max HP.
        /// </summary>
        public static void selectLessHp50(System.Collections.Generic.List<AbstractBattleUnit> allTargets,
            System.Collections.Generic.List<AbstractBattleUnit> result)
        {
            for (int i = 0; i < allTargets.Count; i++)
            {
                AbstractBattleUnit unit = allTargets[i];
                if (unit.GetCurPerHp() < 0.5f)
                {
                    result.Add(unit);
                }
            }
        }

        /// <summary>
        /// Highest-attack living unit; when no living unit has positive attack, the first unit in
        /// the list is used.
        /// </summary>
        private static void SelectMaxAtkFriend(System.Collections.Generic.List<AbstractBattleUnit> allTargets,
            System.Collections.Generic.List<AbstractBattleUnit> result)
        {
            if (allTargets.Count > 0)
            {
                int maxAtk = 0;
                AbstractBattleUnit item = allTargets[0];
                for (int i = 0; i < allTargets.Count; i++)
                {
                    AbstractBattleUnit unit = allTargets[i];
                    if (unit.Atk > maxAtk && !unit.isDead())
                    {
                        maxAtk = unit.Atk;
                        item = unit;
                    }
                }
                result.Add(item);
            }
        }

        /// <summary>
        /// Highest-attack unit among those at 0 HP or in martyr state, null slots skipped; a unit
        /// needs attack above 0 to be chosen.
        /// </summary>
        public static AbstractBattleUnit GetMaxAtk4Revive(System.Collections.Generic.List<AbstractBattleUnit> allTargets)
        {
            AbstractBattleUnit result = null;
            if (allTargets.Count > 0)
            {
                int maxAtk = 0;
                for (int i = 0; i < allTargets.Count; i++)
                {
                    AbstractBattleUnit unit = allTargets[i];
                    if (unit!=null)
                    {
                        if (unit.Hp <= 0 || unit.IsMartyrState())
                        {
                            if (unit.Atk > maxAtk)
                            {
                                maxAtk = unit.Atk;
                                result = unit;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Dead units (HP at or below 0) never match; otherwise true on the first buff in the
        /// group.
        /// </summary>
        public static bool isHaveBuffWithGroup(AbstractBattleUnit human, int groupId)
        {
            if (human.Hp <= 0)
            {
                return false;
            }

            var buffs = human.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].getBuffGroup() == groupId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// First enemy impact with a non-empty bulletID; missing sns are logged and skipped.
        /// </summary>
        public static ConfImpact getBulletImpact(int[] impactEnemy)
        {
            for (int i = 0; i < impactEnemy.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(impactEnemy[i]);
                if (confImpact == null)
                {
                    HotLog.Error("impact表没有sn:{0}", impactEnemy[i]);
                }
                else if (confImpact.bulletID.Length != 0)
                {
                    return confImpact;
                }
            }

            return null;
        }

        /// <summary>
        /// First friend impact of either DAMAGE_RECEIVE type.
        /// </summary>
        public static ConfImpact getXixueImpact(int[] impactFriend)
        {
            for (int i = 0; i < impactFriend.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(impactFriend[i]);
                if (confImpact == null)
                {
                    HotLog.Error("impact表没有sn:{0}", impactFriend[i]);
                }
                else if (confImpact.type == (int)ImpactType.DAMAGE_RECEIVE || confImpact.type == (int)ImpactType.DAMAGE_RECEIVE_NEW)
                {
                    return confImpact;
                }
            }

            return null;
        }

        /// <summary>
        /// True when any enemy impact is CLEAR_BUFF_HURT.
        /// </summary>
        public static bool getImpact88(int[] impactEnemy)
        {
            for (int i = 0; i < impactEnemy.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(impactEnemy[i]);
                if (confImpact == null)
                {
                    HotLog.Error("impact表没有sn:{0}", impactEnemy[i]);
                }
                else if (confImpact.type == (int)ImpactType.CLEAR_BUFF_HURT)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any enemy impact is KILL_UNIT_GET_MANA.
        /// </summary>
        public static bool getImpact133(int[] impactEnemy)
        {
            for (int i = 0; i < impactEnemy.Length; i++)
            {
                ConfImpact confImpact = ConfImpact.Get(impactEnemy[i]);
                if (confImpact == null)
                {
                    HotLog.Error("impact表没有sn:{0}", impactEnemy[i]);
                }
                else if (confImpact.type == (int)ImpactType.KILL_UNIT_GET_MANA)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any non-zero group counts as a buff.
        /// </summary>
        public static bool isBuffType(int impactbuffGroup)
        {
            return impactbuffGroup != 0;
        }

        /// <summary>
        /// Like getGridHitAttackReceive, but one hit scored with countCommonSkillHurt and the
        /// target's element defense. The value is computed once, lazily, so only one random draw is
        /// made, then shared across each NORMAL_ATTACK_RECEIVE buff as rate percent plus num.
        /// </summary>
        public static int getNormalAttackReceive(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit t, float pvpExtraDamage, float fact, int talent76_groupType, BattleRandom rand, BattleRandomType type, params object[] args)
        {
            if (!mine.isCanRecoverHp())
            {
                return 0;
            }

            int total = 0;
            int commonHurt = -1;
            System.Collections.Generic.List<BattleBuff> buffs = mine.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                if (battleBuff.getType() == (int)ImpactType.NORMAL_ATTACK_RECEIVE)
                {
                    if (commonHurt < 0)
                    {
                        commonHurt = countCommonSkillHurt(model, mine, t, getAtk(mine, false,true,t), getDef(t, false, talent76_groupType,mine),
                            fact, getElementDef(t, mine.getRelation(), talent76_groupType), pvpExtraDamage,
                            mine.getEquipmentAttackDamageValue(), t.getEquipmentAttackDamageValue(), rand, type, args);
                    }

                    total += (int) (commonHurt * battleBuff.getConf().rate[battleBuff.getLevel() - 1] / 100f) + battleBuff.getConf().num[battleBuff.getLevel() - 1];
                }
            }

            return total;
        }

        /// <summary>
        /// Resisted when a PROTECT_BUFF's data1 bitmask covers every bit of the debuff's
        /// resistGroup. Example: resistGroup 6 with data1 7 gives 6 &amp; 7 = 6, resisted; data1 4
        /// gives 4, not resisted. Group 0 is never resisted.
        /// </summary>
        public static bool isResistDebuff(AbstractBattleUnit t, BattleBuff battleBuff)
        {
            if (t.getResistBuffs().Count == 0)
            {
                return false;
            }

            ConfImpact confImpact = battleBuff.getConf();
            bool result = false;
            System.Collections.Generic.List<BattleBuff> resistBuffs = t.getResistBuffs();
            for (int i = 0; i < resistBuffs.Count; i++)
            {
                BattleBuff resistBuff = resistBuffs[i];
                if (resistBuff.getType() == (int)ImpactType.PROTECT_BUFF && confImpact.resistGroup != 0 && (confImpact.resistGroup & resistBuff.getConf().data1) == confImpact.resistGroup)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Same bitmask test, plus any RESIST_DEMANA_SKILL that Impact99 reports as immune for this
        /// impact.
        /// </summary>
        public static bool isResistReducePower(AbstractBattleUnit t, ConfImpact confImpact)
        {
            bool result = false;
            System.Collections.Generic.List<BattleBuff> resistBuffs = t.getResistBuffs();
            for (int i = 0; i < resistBuffs.Count; i++)
            {
                BattleBuff resistBuff = resistBuffs[i];
                if (resistBuff.getType() == (int)ImpactType.PROTECT_BUFF && confImpact.resistGroup != 0 && (confImpact.resistGroup & resistBuff.getConf().data1) == confImpact.resistGroup)
                {
                    result = true;
                    break;
                }
                if (resistBuff.getType() == (int)ImpactType.RESIST_DEMANA_SKILL)
                {
                    bool isImmune;
                    Impact99.getInstance().Execute(-1, -1, false, -1, t, confImpact, out isImmune);
                    if (isImmune)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// True when the target holds a resist Impact378 buff.
        /// </summary>
        public static bool isResistDemonMinion(AbstractBattleUnit target)
        {
            var resistBuffNo = target.GetResistBuff((int)ImpactType.Impact378_ResistDemonMinion);
            return resistBuffNo != null;
        }
        
        /// <summary>
        /// Special-skill hit starts at 100, adding HIT_BUFF and SKILL_MISS rates and the low-HP
        /// bonus; a minion with a godfather uses the godfather's buffs.
        /// </summary>
        public static int getSpecialSkillHit(AbstractBattleUnit h, AbstractBattleUnit t)
        {
            int hit = 100;
            System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
            if (h.isMinion() && h.getGodFather() != null)
            {
                buffs = h.getGodFather().getBuffs();
            }
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                ConfImpact confImpact = battleBuff.getConf();
                if (battleBuff.getType() == (int)ImpactType.HIT_BUFF || battleBuff.getType() == (int)ImpactType.SKILL_MISS)
                {
                    hit += confImpact.rate[battleBuff.getLevel() - 1];
                    continue;
                }
                if (battleBuff.getType() == (int)ImpactType.ADD_HIT_TARGET_LESS_HP && t != null && t.Hp > h.Hp)
                {
                    hit += confImpact.rate[battleBuff.getLevel() - 1];
                }
            }
            return hit;
        }
        // 技能反击系数
        public static int GetSkillThorns(AbstractBattleUnit t, int elementType, int talentsPassType, int elementPCount, bool isProtect, bool commonAttack)
        {
            // Thorns rate against a skill of elementType. It is -1 for common attacks, when a
            // counter value exists, or when protected. Otherwise it gives the first SKILL_THORNS
            // buff whose data1 equals the element or is 6, and that passes the pass-type filter.
            if (commonAttack)
            {
                return -1;
            }
            if (elementPCount > -1 | isProtect)
            {
                return -1;
            }
            System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                if (battleBuff.getType() == (int)ImpactType.SKILL_THORNS)
                {
                    if (elementType == battleBuff.getConf().data1 || battleBuff.getConf().data1 == 6)
                    {
                        talentsPassType = System.Math.Max(talentsPassType, 0);
                        if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
                        {
                            return battleBuff.getConf().rate[battleBuff.getLevel() - 1];
                        }
                    }
                }
            }
            return -1;
        }
        // 技能反击伤害
        public static int GetSkillThornsBuff_Damage(AbstractBattleUnit t, int talentsPassType, int elementPCount, bool isProtect, int elementReflectBuff)
        {
            // Gives -1 unless a non-negative reflect value was passed; then it returns the level
            // rate of the first SKILL_THORNS buff that passes the pass-type filter, whatever its
            // element.
            if (elementReflectBuff < 0) {
                return -1;
            }
            System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                if (battleBuff.getType() == (int)ImpactType.SKILL_THORNS)
                {
                    talentsPassType = System.Math.Max(talentsPassType, 0);
                    if (battleBuff.getConf().buffGroup2 == 0 || (battleBuff.getConf().buffGroup2 & talentsPassType) != battleBuff.getConf().buffGroup2)
                    {
                        return battleBuff.getConf().rate[battleBuff.getLevel() - 1];
                    }
                }
            }
            return -1;
        }

		/// <summary>
		/// Uses the receive buff's conf and level, with its attackedNum as the extra amount for
		/// LAST_RECOVER.
		/// </summary>
		public static int getCureMax(AbstractBattleUnit h, BattleBuff receiveBuff, int additionRate)
		{
			return GetCureMax(h, receiveBuff.getConf(), receiveBuff.getLevel(), additionRate, receiveBuff.attackedNum);
		}

		/// <summary>
		/// Cure = num + maxHp * (rate + additionRate + debuffRate) / 100. It is scaled by 100 plus
		/// the unit's revive bonus, held at 0 or above, then adjusted by CURE_PERCENT buffs.
		/// Example: max HP 5000, rate 10, addition 5, num 0 give 750 before scaling. Units that
		/// cannot recover HP get 0.
		/// </summary>
		public static int GetCureMax(AbstractBattleUnit h, ConfImpact confImpact, int level, int additionRate, int extraAddNum = 0)
		{
			if (!h.isCanRecoverHp())
			{
				return 0;
			}

			int debuffRate = 0;
			Utils.TryGetValue(confImpact.num, level - 1, out int baseValue);
			Utils.TryGetValue(confImpact.rate, level - 1, out int rate);
			// RECOVER with data1 3 adds data2 per debuff, counting at most data3 debuffs: 4
			// debuffs with data3 2 and data2 10 add 20.
			if (confImpact.type == (int)ImpactType.RECOVER && confImpact.data1 == 3)
			{
				int allDeBuffCount = h.getAllDeBuffCount();
				if (allDeBuffCount > confImpact.data3)
				{
					allDeBuffCount = confImpact.data3;
				}

				debuffRate = allDeBuffCount * confImpact.data2;
			}
			long cure = (long) (baseValue + h.getMaxHp() * (rate + additionRate + debuffRate) / 100);

			if (confImpact.type == (int)ImpactType.LAST_RECOVER && confImpact.data1 == 1)
			{
				cure += extraAddNum;
			}

			int recoverRate = FULL_PERCENT;
			recoverRate += h.getReviceAdd();
			// Impact424 heals gain data2 extra recovery percent when the unit's Impact419 has
			// data1 2.
			if (confImpact.type == (int)ImpactType.Impact424 && h != null)
			{
				BattleBuff tempBuff = h.GetResistBuffWithType((int)ImpactType.Impact419);
				if (tempBuff != null)
				{
					ConfImpact tempConf = tempBuff.getConf();
					if (tempConf != null && tempConf.data1 == 2)
					{
						recoverRate += tempConf.data2;
					}
				}
			}

			if (recoverRate < 0)
			{
				recoverRate = 0;
			}
			return modifyCureByBanCureBuff((int) (cure * recoverRate / 100f), h);
		}

		public static int getCureMax(AbstractBattleUnit h, BattleBuff receiveBuff)
		{
			return getCureMax(h, receiveBuff, 0);
		}

		/// <summary>
		/// Result = flat sum + result * rate / 100, where the rate starts at 100 plus the
		/// CURE_PERCENT rates; 1000 with rate -50 and num 0 gives 500.
		/// </summary>
		public static int modifyCureByBanCureBuff(int result, AbstractBattleUnit h)
		{
			int rate = 100;
			int addValue = 0;
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.CURE_PERCENT)
				{
					ConfImpact conf = battleBuff.getConf();
					rate += conf.rate[battleBuff.getLevel() - 1];
					addValue += conf.num[battleBuff.getLevel() - 1];
				}
			}
			result = addValue + (int) (result * rate / 100f);
			return result;
		}

		/// <summary>
		/// Applies, in order, the target's revive bonus, the CURE_PERCENT adjustment and the
		/// Impact450 progress adjustment; targets that cannot recover HP get 0.
		/// </summary>
		public static int GetRecoverModifyValue(int recoverValue, AbstractBattleUnit target)
		{
			if (!target.isCanRecoverHp())
			{
				return 0;
			}

			var result = recoverValue;
			
			var totalRecoverRate = FULL_PERCENT + target.getReviceAdd();
			
			result = (int)(result * totalRecoverRate / 100f);
			
			result = modifyCureByBanCureBuff(result, target);
			
			result = Impact450_UniverseCoreExtraSkillTrigger.getInstance().ExecuteCalculateByProgress(target, result, out _);

			return result;
		}
		
		
		/// <summary>
		/// Item variant of getAddPower. Buffs whose conf sn is 100120 are skipped.
		/// POWER_PERCENT_LAYER adds its rate per stack beyond the first, capped at data2 stacks.
		/// The Impact252 DOT bonus and the floor at 0 do not apply. Base 20 with rate 150 gives 30.
		/// </summary>
		public static int getAddPower_BattleItem(AbstractBattleUnit h, float baseValue)
		{
			int rate = FULL_PERCENT;
			rate += h.getPowerAdd();
			System.Collections.Generic.List<BattleBuff> buffs = h.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				// 没有特殊的道具 叠加能量 id
				if (battleBuff.getConf().sn != 100120)
				{
					if (battleBuff.getType() == (int)ImpactType.POWER_PERCENT || 
					    battleBuff.getType() == (int)ImpactType.TALENTS_Delay_79 ||
					    battleBuff.getType() == (int)ImpactType.Impact330_DotWithPowerPercent)
					{
						ConfImpact conf = battleBuff.getConf();
						rate += conf.rate[battleBuff.getLevel() - 1] + (battleBuff.getAttackNum() + battleBuff.getAttackedNum()) * battleBuff.getConf().data1;
					}else if (battleBuff.getType() == (int)ImpactType.POWER_PERCENT_LAYER)
					{
						ConfImpact conf = battleBuff.getConf();
						// Extra layers are AddNumber minus one: 4 stacks with data2 2 count as 2,
						// so rate 10 adds 20.
						var ctl = battleBuff.AddNumber - 1;
						if (ctl > conf.data2)
						{
							ctl = conf.data2;
						}
						var extral = conf.rate[battleBuff.getLevel() - 1] * ctl;
						rate += extral;
					}
					else if (battleBuff.getType() == (int)ImpactType.LIMIT_POWER)
					{
						rate = 0;
						break;
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact310_Sleeping ||
					         battleBuff.getType() == (int)ImpactType.Impact311_DeepSleeping)
					{
						rate = 0;
						break;
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact351_DizzinessBuff)
					{
						rate = 0;
						break;
					}
					else if (battleBuff.getType() == (int)ImpactType.POWER_PERCENT_BY_CELL_COUNT_202)
					{
						ConfImpact conf = battleBuff.getConf();
						rate += conf.rate[battleBuff.getLevel() - 1] + System.Math.Min(battleBuff.matchItemCount * conf.data2, conf.data3);
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact445_DaftnessBuff)
					{
						rate = 0;
						break;
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact494_LureDebuff)
					{
						rate = 0;
						break;
					}
					else if (battleBuff.getType() == (int)ImpactType.Impact507_MartyrBuff && battleBuff.leftCountNum !=0)
					{
						rate = 0;
						break;
					}
				}
			}
			return (int)(baseValue * rate / 100f);
		}

		/// <summary>
		/// Non-generic average-crit roll; integer average of the units' crit chances against a draw
		/// in 0..99.
		/// </summary>
		public static bool isCrit(BattleLogicModel model, System.Collections.Generic.List<AbstractBattleUnit> hList, BattleRandom rand, BattleRandomType type, AbstractBattleUnit target, params object[] args)
		{
			int crit = 0;
			for (int i = 0; i < hList.Count; i++)
			{
				AbstractBattleUnit unit = hList[i];
				crit += getCritNum(unit, target);
			}
			crit /= hList.Count;
			return rand.nextInt(model, 100, type, args) < crit;
		}
		

		/// <summary>
		/// Indexes IMPACT_HURT_LIST with elementType directly, without subtracting one, and returns
		/// 1 on a type match.
		/// </summary>
		public static int getElementExtraDamage(int impactType, int elementType)
		{
			if (GameConstants.IMPACT_HURT_LIST[elementType] == impactType)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// True when a draw in 0..99 is below percent.
		/// </summary>
		public static bool isSuccess(BattleLogicModel model, int percent, BattleRandom rand, BattleRandomType type, params object[] args)
		{
			return rand.nextInt(model,100, type, args) < percent;
		}

		/// <summary>
		/// num plus rate percent of damage at the skill level: num 10, rate 20, damage 500 give
		/// 110.
		/// </summary>
		public static int getDamageRecive(int damage, ConfImpact impact, int skillLevel)
		{
			return (int) (impact.num[skillLevel - 1] + impact.rate[skillLevel - 1] * damage / 100f);
		}

		/// <summary>
		/// The HP is cast to int before the multiply: 5000 HP at 20 percent gives 1000.
		/// </summary>
		public static int rateSkillHurt(long targetCurHp, int percent)
		{
			return (int) targetCurHp * percent / 100;
		}

		/// <summary>
		/// Collects buffs that pass on at death. BUFF_TRANSFER buffs with rounds left get
		/// attackedNum incremented and are returned as the same instance. Impact262 DOTs with data1
		/// 1 and rounds left are returned as new copies with the same conf, level, source and
		/// target.
		/// </summary>
		public static System.Collections.Generic.List<BattleBuff> getDeadTransferBuff(AbstractBattleUnit t)
		{
			System.Collections.Generic.List<BattleBuff> list = new System.Collections.Generic.List<BattleBuff>();
			System.Collections.Generic.List<BattleBuff> buffs = t.getBuffs();
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				if (battleBuff.getType() == (int)ImpactType.BUFF_TRANSFER && battleBuff.remainRound>0)
				{
					battleBuff.attackedNum++;
					list.Add(battleBuff);
				}

				if (battleBuff.getType() == (int)ImpactType.Impact262_Dot_Common && battleBuff.getConf().data1 ==1 && battleBuff.remainRound>0)
				{
					var newBuff = new BattleBuff(battleBuff.conf,battleBuff.level,battleBuff.getStartHuman(),battleBuff.getTargetHuman());
					list.Add(newBuff);
				}
			}
			return list;
		}

		/// <summary>
		/// Uses the first enemyListEnd entry of the level's battle data as the boss and returns the
		/// first titan difficulty whose monsterId matches it, or null.
		/// </summary>
		public static HotConfTitanDifficulties GetTitanDiffByLevelId(int levelId)
		{
			HotConfTitanDifficulties result = null;
			var actInfo = ConfActiveInfo.Get(levelId);
			if (actInfo != null)
			{
				var battleData = ConfLevelData.Get(actInfo.battleData);
				if (battleData != null && battleData.enemyListEnd.Length > 0)
				{
					int boss = battleData.enemyListEnd[0];
					for (int i = 0; i < HotConfTitanDifficulties.array.Count; i++)
					{
						var diff = HotConfTitanDifficulties.array[i];
						if (diff.monsterId == boss)
						{
							result = diff;
							break;
						}
					}
				}
			}
			return result;
		}
		

		/// <summary>
		/// 此时能量链条棋子数量
		/// </summary>
		/// <param name="model"></param>
		/// <param name="color"></param>
		/// <returns></returns>
		public static int GetResonanceGemCount(AbstractBattleUnit mine, BattleLogicModel model, int color)
		{
			// Counts resonance gems of the given color whose father is on the same side (monster
			// or not) as mine.
			int total = 0;
			var isMonster = mine.isMonster();
			for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
			{
				var item = model.getGridsModel().cellArr[i];
				if (item.isResonanceGem() &&
				    item.getResonanceData().getFather().isMonster() == isMonster &&
				    item.type == color)
				{
					total++;
				}
			}
			return total;
		}

		
		/// <summary>
		/// 此时特殊棋子数量
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static int GetSpecialGemCount(BattleLogicModel model)
		{
			// Counts special gems on the board.
			int total = 0;
			for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
			{
				var item = model.getGridsModel().cellArr[i];
				if (item.isSpecialGem())
				{
					total++;
				}
			}
			return total;
		}

		/// <summary>
		/// 此时宝石数量
		/// </summary>
		/// <param name="model"></param>
		/// <returns></returns>
		public static int GetDragonGemCount(AbstractBattleUnit mine,  BattleLogicModel model)
		{
			// Counts dragon gems whose father is on the same side as mine.
			int total = 0;
			var isMonster = mine.isMonster();
			for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
			{
				var item = model.getGridsModel().cellArr[i];
				if (item.isDragonGem() &&
				    item.getMiData().getFather().isMonster() == isMonster)
				{
					total++;
				}
			}
			return total;
		}

		/// <summary>
		/// Heroes, and units in the listed battle types, are in the middle only at position 3.
		/// Otherwise the enemy count has to be odd and the position equal to count / 2 + 1: 5
		/// enemies give 3, and 4 enemies give no middle.
		/// </summary>
		public static bool IsUnitAtTeamMidPosition(AbstractBattleUnit unit, BattleLogicModel model)
		{
			if (unit == null)
				return false;

			//竞技场和开启特殊阵法时，在队伍中间位置指的是3号位，否则指的是敌方总数量的中间位置
			if (!unit.isMonster() || model.getBattleTypeEnum() == 2 ||
			    model.getBattleTypeEnum() == 10 ||
			    model.getBattleTypeEnum() == 13 ||
			    model.getBattleTypeEnum() == 6 ||
			    model.getBattleTypeEnum() == 7)
			{
				return unit.getPosition() == 3;
			}

			var enemies = model.getEnemies();
			if (enemies == null)
				return false;
			if (enemies.Count % 2 == 0)
				return false;

			return unit.getPosition() == enemies.Count / 2 + 1;
		}

		/// <summary>
		/// 为任务记录至该英雄对应的影响类型中的数值
		/// </summary>
		/// <param name="model"></param>
		public static void RecordImpactTotalAmount4Hero(BattleLogicModel model, int mineConfId,int impactType, int recordValue)
		{
			// Adds only to hero and impact entries that already exist; unknown keys are ignored
			// instead of created.
			if (model.task_impactTotalAmount4Hero.ContainsKey(mineConfId) && model.task_impactTotalAmount4Hero[mineConfId].ContainsKey(impactType))
			{
				model.task_impactTotalAmount4Hero[mineConfId][impactType] += recordValue;
			}
		}
		
		public static void RecordHeroCleanBuff(BattleLogicModel model, int mineConfId, int recordValue)
		{
			// Only heroes already registered in heroCleanBuffDict are counted.
			if (model.heroCleanBuffDict.ContainsKey(mineConfId))
			{
				model.heroCleanBuffDict[mineConfId] += recordValue;
			}
		}

		public static void RecordBattleValueWithLimit(BattleLogicModel model, int mineConfId, int assignType, int recordValue, int heroId = -1, AbstractBattleUnit mine = null, AbstractBattleUnit target = null)
		{
			// Records only in battle type 1. With heroId set, the hero-keyed params are updated;
			// otherwise the entry keyed by mineConfId is. Each case stores the changed param back
			// under its key.
			if (model.getBattleType() == 1)
			{
				if (heroId != -1)
				{
					RecordBattleValueWithLimit.Param param;
					if (model.task_recordBattleValueWithLimitDic.TryGetValue(heroId, out param))
					{
						switch (param.recordBattleValueType)
						{
							case RecordBattleValueType.RecordDamageOnSpecifiedSkill:
							{
								if (param.heroConfId == mineConfId)
								{
									// assignType serves as a hit counter here; at limitValue,
									// achieveCount takes recordValue if the minimum has not yet
									// been met.
									param.assignType++;
									if (param.assignType == param.limitValue && param.achieveCount < param.minAchieveCount)
									{
										param.achieveCount = recordValue;
									}

									model.task_recordBattleValueWithLimitDic[heroId] = param;
								}

								break;
							}
							case RecordBattleValueType.RecordStealMana:
							{
								if (param.heroConfId == mineConfId && param.assignType == assignType)
								{
									param.achieveCount += recordValue;
									model.task_recordBattleValueWithLimitDic[heroId] = param;
								}

								break;
							}
						}
					}
				}
				else
				{
					RecordBattleValueWithLimit.Param param;
					if (model.task_recordBattleValueWithLimitDic.TryGetValue(mineConfId, out param))
					{
						switch (param.recordBattleValueType)
						{
							case RecordBattleValueType.RecordDamageOnSpecifiedSkill:
								break;
							case RecordBattleValueType.RecordStealMana:
								break;
							case RecordBattleValueType.RecordDotKillCount:
							{
								//limitValue当前运行的回合数 小于等于当前回合数  
								if (param.assignType == assignType && model.roundTimes <= param.limitValue)
								{
									param.achieveCount += recordValue;
									model.task_recordBattleValueWithLimitDic[mineConfId] = param;
								}

								break;
							}
							case RecordBattleValueType.RecordUseSkillTimesWithLimit:
							{
								// When called with assignType 0, the board is counted for cells of
								// the param's color; at least limitValue cells adds recordValue.
								if (assignType == 0)
								{
									int total = 0;
									for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
									{
										if (model.getGridsModel().cellArr[i].type == param.assignType)
										{
											total++;
										}
									}

									if (total >= param.limitValue)
									{
										param.achieveCount += recordValue;
										model.task_recordBattleValueWithLimitDic[mineConfId] = param;
									}
								}

								break;
							}
							case RecordBattleValueType.RecordMinionClearBuffCount:
							case RecordBattleValueType.RecordDotKillCountWithRound:
							{
								// limitValue holds the round of the last update: a new round
								// resets achieveCount, and once the minimum is reached further
								// calls return early.
								if (param.assignType == assignType)
								{
									if (param.achieveCount >= param.minAchieveCount)
									{
										return;
									}

									if (param.limitValue != model.roundTimes)
									{
										param.limitValue = model.roundTimes;
										param.achieveCount = 0;
									}

									param.achieveCount += recordValue;
									model.task_recordBattleValueWithLimitDic[mineConfId] = param;
								}

								break;
							}
							case RecordBattleValueType.RecordMinionReducePower:
							{
								if (param.heroConfId == mineConfId && param.assignType == assignType)
								{
									if (param.achieveCount >= param.minAchieveCount)
									{
										return;
									}

									// Same per-round reset as the clear-buff case, limited to the
									// matching hero.
									if (param.limitValue != model.roundTimes)
									{
										param.limitValue = model.roundTimes;
										param.achieveCount = 0;
									}

									param.achieveCount += recordValue;
									model.task_recordBattleValueWithLimitDic[mineConfId] = param;
								}

								break;
							}
							case RecordBattleValueType.RecordKillBossCountWithAtk:
							{
								if (mine != null && target != null && param.heroConfId == mineConfId &&
								    param.assignType == assignType)
								{
									BattleMonster mon = target as BattleMonster;
									if (mon == null || mon.getConfMonster() == null || mon.getConfMonster().boss == 0)
									{
										return;
									}

									if (param.achieveCount >= param.minAchieveCount)
									{
										return;
									}

									// Attack gain over base as a percent: base 1000 and buffed
									// 1300 give 30, which counts against limitValue. Only boss
									// kills qualify.
									int incAtk = getAtk(mine, true) - mine.Atk;
									if (incAtk > 0 && (int) ((float) incAtk / (float) mine.Atk * 100f) >= param.limitValue)
									{
										param.achieveCount += recordValue;
									}

									model.task_recordBattleValueWithLimitDic[mineConfId] = param;
								}

								break;
							}
							case RecordBattleValueType.RecordKillMonsterCountWithDef:
							{
								if (target != null && param.heroConfId == mineConfId && param.assignType == assignType)
								{
									if (param.achieveCount >= param.minAchieveCount)
									{
										return;
									}

									// getDef with special-skill defense also clears the target's
									// ARMOUR_PIERCING_198 buffs; the reduction percent is measured
									// against base defense.
									int reduceDef = (target.getDef() - getDef(target, true)) ;
									if (reduceDef > 0 && (int) ((float) reduceDef / (float) target.getDef() * 100f) >= param.limitValue)
									{
										param.achieveCount += recordValue;
									}

									model.task_recordBattleValueWithLimitDic[mineConfId] = param;
								}

								break;
							}
						}
					}
				}
			}
		}

		public static void HimikoBreakTask(BattleLogicModel model, AbstractBattleUnit mine, int recordValue)
		{
			// Only battle type 1 and non-monster units record.
			if (model.getBattleType() != 1 || mine.isMonster())
			{
				return;
			}

			// Adds recordValue while the task is open and the unit's special-skill attack reaches
			// limitValue.
			if (model.himikoBreakTask.isOpenTask && getAtk(mine, true) >= model.himikoBreakTask.limitValue)
			{
				model.himikoBreakTask.achieveCount += recordValue;
			}
		}

		/// <summary>
		/// Applies the comparison that ruleType names to left and right; an unlisted rule gives
		/// false.
		/// </summary>
		public static bool MatchValue(MatchRuleEnum ruleType, int left, int right)
		{
			bool bCheck = false;
			switch (ruleType)
			{
				case MatchRuleEnum.Less:
					bCheck = left < right;
					break;
				case MatchRuleEnum.Greater:
					bCheck = left > right;
					break;
				case MatchRuleEnum.LessOrEqual:
					bCheck = left <= right;
					break;
				case MatchRuleEnum.GreaterOrEqual:
					bCheck = left >= right;
					break;
				case MatchRuleEnum.Equal:
					bCheck = left == right;
					break;
				case MatchRuleEnum.Unequel:
					bCheck = left != right;
					break;
			}

			return bCheck;
		}

		/// <summary>
		/// Accumulator shared by the randomHit recursion: it counts the extra hits and collects
		/// their targets.
		/// </summary>
		private class RandomHitParams
		{
			public int randomHitNum;
			public System.Collections.Generic.List<AbstractBattleUnit> targets = new System.Collections.Generic.List<AbstractBattleUnit>();
		}
    }
}
