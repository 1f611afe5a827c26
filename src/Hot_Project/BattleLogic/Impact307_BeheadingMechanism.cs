/*
 * Battle impact handlers that apply an effect to units at once and return a parameter object that
 * replays the result on screen later. Each handler class is reached through its static
 * getInstance, which creates one shared instance on first use. Its Execute or LogicFun method
 * changes unit state through calls such as Hurt, Recover, AddPower or buff changes, then records
 * the outcome and a BattleUnitSnapshot. Several of the anim parameter classes have an ExecuteAnim
 * coroutine that finds the view for a snapshot, syncs it with that logic state, and then plays
 * numbers, effects and sub-animations. The logic step must run before ExecuteAnim, because the
 * coroutine only reads what was stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


namespace Hot_Project.BattleLogic {
	/// <summary>
	/// Beheading impact. A target at or above the data1 HP percent takes the fixed damage data2.
	/// Below that, it takes damage equal to everything it has left, and a kill heals the caster.
	/// </summary>
	public class Impact307_BeheadingMechanism:ImpactFuncInterface {
		/// <summary>
		/// Shared instance returned by getInstance. The handler keeps no per-call state, so every
		/// call can reuse it.
		/// </summary>
		static Impact307_BeheadingMechanism instance;

		/// <summary>
		/// Returns null when either unit is missing. Otherwise it returns an Impact307AnimParam
		/// whose hurt part is always filled and whose recover part is filled only on a kill.
		/// </summary>
		public object Execute(AbstractBattleUnit mine , AbstractBattleUnit t , ConfImpact confImpact , BattleLogicModel model )
		{
			if (mine == null || t == null ) {
				HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
				return null;
			}
			
			// Collects the results of both branches. The branch taken decides which fields end up
			// set.
			Impact307AnimParam a= new Impact307AnimParam
				{
					ConfImpact = confImpact,
				}; //1.Target HP percent at or above data1: deals the fixed damage data2

			// Chooses the branch. For example, with data1 = 50, a target reading 80 takes the
			// fixed data2 hit, and a target reading 30 gets the lethal sum.
			if (BattleLogicUtils.GetPropertyByType(t,BattleUnitPropertyType.HpPercent) >= confImpact.data1) {
				var damageValue = confImpact.data2;
				// realDamage and playAnimDamage start at 0. They are read back after Hurt, which
				// fills them with the applied and displayed amounts.
				var hurtParam = new HurtParam {damage = damageValue, realDamage = 0, playAnimDamage = 0 , isSpecialSkill = true};
				t.Hurt( hurtParam);
				var realDamage = hurtParam.realDamage;
				// The variable now holds the damage to display, not the configured amount.
				damageValue = hurtParam.playAnimDamage;
				// The snapshot is taken after Hurt, so the animation shows the target's
				// post-damage state.
				HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam{damage = damageValue,playDamage = realDamage,BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam, hurtTarget = BattleUnitSnapshot.Allocate(t), confImpact = confImpact};
				a.hurtDataAnimParam = hurtDataAnimParam;
			} else {
				int damage = 0;
				
				//2.Otherwise deals the target's HP + shield + minion HP
				if ((model.getBattleTypeEnum() == (int) BattleTypeEnum.BattleTypeRune && t.isMonster() && !t.isObserver()) || (model.getBattleTypeEnum() == (int) BattleTypeEnum.BattleType126 && t.isMonster())) {
					damage = confImpact.data2;
				} else {
					// Adds up non-demon minion HP, positive shield and positive own HP. For
					// example, minions at 200 HP and 150 HP (the 150 one a demon), shield 100 and
					// Hp 500 give 200 + 100 + 500 = 800.
					var minionList =t.getMinionList();
					if (minionList != null)
					{
						for (var i = 0; i < minionList.Count; i++)
						{
							var minion = minionList[i];
							if (!minion.IsDemon)
							{
								damage += minion.Hp;
							}
						}
					}

					var shieldHp = t.getShieldHp();
					// Only positive values are added, so a zero or negative shield or Hp can never
					// lower the total.
					if (shieldHp > 0) {
						damage += shieldHp;
					}

					if (t.Hp > 0) {
						damage += t.Hp;
					}
				}

				// hurtSource tags this hit as beheading damage, which lets Hurt handle it apart
				// from ordinary hits.
				var hurtDamage = new HurtParam{ damage = damage,realDamage = 0, playAnimDamage = 0, isSpecialSkill = true , hurtSource = HurtSource.BeheadingMechanism};
				t.Hurt( hurtDamage);
				int hurtRealDamage = hurtDamage.realDamage;
				damage = hurtDamage.playAnimDamage;
				var hurtDataAnimParam = new HurtDataAnimParam{damage = damage,playDamage = hurtRealDamage,BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam, hurtTarget = BattleUnitSnapshot.Allocate(t)};
				a.hurtDataAnimParam = hurtDataAnimParam;
				
				//3.When the target is killed, the caster recovers data3% of its max HP
				if (t.Hp <= 0) {
					// Float division before truncation. For example, max HP 10000 with data3 = 15
					// heals 1500, and max HP 333 with data3 = 10 gives 33.3, which becomes 33.
					int recover = (int)(mine.getMaxHp()*confImpact.data3/100f);
					mine.Recover(recover, RecoverType.RecoverSkill);
					a.isBeheadingSuccess = true;
					RecoverDataAnimParam recoverDataAnimParam = new RecoverDataAnimParam{recover = recover ,confImpact = confImpact, BattleUnitRecoverAnimParam = mine.MBattleUnitRecoverAnimParam, target = BattleUnitSnapshot.Allocate(mine)};
					a.recoverDataAnimParam = recoverDataAnimParam;
				}
			}

			// Taken last, after any heal, so ExecuteAnim finds and syncs the target's view with
			// its final state.
			a.t = BattleUnitSnapshot.Allocate(t);
			return a;
		}
		public static Impact307_BeheadingMechanism getInstance()
		{
			if (instance == null)
				instance = new Impact307_BeheadingMechanism();
			return instance;
		}
	}


	/// <summary>
	/// Replays one beheading. Execute fills the fields, and t holds the target snapshot.
	/// </summary>
	public class Impact307AnimParam : BaseBattleImpactAnimParam
	{
		public ConfImpact ConfImpact;
		public bool isBeheadingSuccess ; //是不是斩杀目标成功
		public HurtDataAnimParam hurtDataAnimParam;
		public RecoverDataAnimParam  recoverDataAnimParam;
		/// <summary>
		/// Stops if the target has no view. Otherwise it plays the kill effect, then the damage
		/// numbers and hurt animation, then the caster's heal.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
				yield break;

			target.SyncWithLogic(this.t);

            if (isBeheadingSuccess)
            {
                // delayEffect2 is in milliseconds and is divided by 1000 for WaitForSeconds, so
                // 500 waits 0.5 s. Both branches show the same effect; only the wait differs.
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(this.ConfImpact.delayEffect2 / 1000f);
                    // hitEffect[0] is indexed directly, so the config needs at least one hit
                    // effect when a kill can happen.
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    this.ShowWhiteColor(ConfImpact, target);
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    this.ShowWhiteColor(ConfImpact, target);
                }
            }

            if (hurtDataAnimParam != null) {
               if (hurtDataAnimParam.BattleUnitHurtAnimParam != null)
               {
                  // Started as a separate coroutine, so the number display below runs without
                  // waiting for the hurt animation.
                  HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                     BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam, this.ConfImpact));
               }

               target.GetUI().skillHurt(this.ConfImpact, this.ConfImpact.hitNum, this.ConfImpact.hitTime,
                  this.ConfImpact.delayTime, hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null, this.ConfImpact.buffIcon, "");
               target.GetUI().RefreshHp(0, false);
               target.HurtMovie(null, null, null, null);
            }
            if (recoverDataAnimParam != null)
            {
                var param = recoverDataAnimParam;
                // The heal belongs to the caster, so its view is found from the recover snapshot,
                // not from t.
                var caster = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.target);
                if (caster != null) {
                    caster.SyncWithLogic(param.target);

                    if (param.BattleUnitRecoverAnimParam != null) {
                        // The floating heal number shows only for a living caster. The recover
                        // animation still starts in either case.
                        if (caster.getHp() > 0) {
                            var showRecover = param.BattleUnitRecoverAnimParam.RealRecover;
                            caster.GetUI().skillRecover(showRecover, param.confImpact.delayTime, null, param.confImpact.buffIcon);
                        }

                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                           param.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }
		}
	}

	//符文关系满足时生成屠龙宝石
	public class Impact308_GreateDragonGemsByRuneRelation : ImpactFuncInterface
	{
		static Impact308_GreateDragonGemsByRuneRelation instance;

		/// <summary>
		/// Returns null if the caster is logically dead or the config is missing. Otherwise it
		/// returns a container that holds the Impact200 gem result only when the caster's relation
		/// equals data1. The container is empty when the relation does not match.
		/// </summary>
		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact, int level, BattleLogicModel model)
		{
			if (mine.isLogicDead())
				return null;
			if (confImpact == null)
				return null;

			var a = new AnimParam4SameTimeShow();
			if (mine.getRelation() == confImpact.data1) {
				// The as-cast yields null for any other result type. Such a result is then left
				// out instead of added.
				var gemParam = Impact200CreateDragonSlayerGem.getInstance().LogicFun(-1, false, target, confImpact, level, mine, model) as Impact200AnimParam;
				if (gemParam != null) {
					a.Add(gemParam);
				}
			}
			return a;
		}

		public static Impact308_GreateDragonGemsByRuneRelation getInstance()
		{
			if (instance == null)
				instance = new Impact308_GreateDragonGemsByRuneRelation();
			return instance;
		}
	}

	//死亡回复队友体力
	public class Impact314_DeathRestoresHealthToTeammates : ImpactFuncInterface {
		static Impact314_DeathRestoresHealthToTeammates instance;
		/// <summary>
		/// Driven by the caster's 314 resist buff config. data1 is the HP percent given to each
		/// living friend, data2 == 1 turns on power gain, data3 is the power percent, and data4 is
		/// an extra power percent for the dragon family list.
		/// </summary>
		public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
		{
			var buff = mine.GetResistBuff(314);
			if (buff == null)
				return null;
			var b = buff.conf;
			if (b == null)
				return null;

			var a = new Impact314AnimParam { RecoverDatalist = new List<RecoverDataAnimParam>(), sameTimeShow = new AnimParam4SameTimeShow()};  //死亡回复队友体力

			// Each friend is still checked with isLogicDead below, so units dead in logic terms
			// are skipped even if listed.
			var friends = model.getAliveFriend(mine);
			for (var i = 0; i < friends.Count; i++)
			{
				var friend = friends[i];
				if (friend.isLogicDead())
					continue;

				var getHpValue = 0;
				if (friend.isCanRecoverHp()) {
					// Integer math, multiplying before dividing. For example, max HP 8000 with
					// data1 = 20 heals 1600, and 999 with data1 = 10 heals 99.
					getHpValue = (friend.getMaxHp() * b.data1 / 100);
				}
				
				// A friend that cannot recover, or whose percent rounds to 0, gets no heal and no
				// recover animation entry.
				if (getHpValue> 0) {
					friend.Recover(getHpValue, RecoverType.RecoverSkill);
					var recoverDataAnimParam =
						new RecoverDataAnimParam {recover = getHpValue, confImpact = b, target = BattleUnitSnapshot.Allocate(friend), BattleUnitRecoverAnimParam = friend.MBattleUnitRecoverAnimParam};
					a.RecoverDatalist.Add(recoverDataAnimParam);
				}
				
				// The power step does not depend on the heal step, so a friend that could not heal
				// can still gain power.
				if (b.data2 == 1) {
					var addPowerValue = 0;
					// For example, max power 100 with data3 = 30 gives 30. A dragon family friend
					// with data4 = 20 gets another 20, for 50.
					addPowerValue = friend.getMaxPower() * b.data3 / 100;
					if (GameConstants.DRAGON_FAMILY_LIST.Contains(friend.getConfId()))
					{
						addPowerValue += friend.getMaxPower() * b.data4 / 100;
					}

					// ImpactSetPower applies the power and returns its own animation, which is
					// played in parallel at the end.
					object tempParam = ImpactSetPower.getInstance().Execute(friend, addPowerValue, model , b);
					if (tempParam != null) {
						a.sameTimeShow.Add(tempParam);
					}
				}
			}

			return a;
		}

		public static Impact314_DeathRestoresHealthToTeammates getInstance ()
		{
			if (instance == null)
				instance = new Impact314_DeathRestoresHealthToTeammates();
			return instance;
			
		}
	}


	public class Impact314AnimParam : AnimParamBase {
		public List<RecoverDataAnimParam> RecoverDatalist;
		public AnimParam4SameTimeShow sameTimeShow;

		/// <summary>
		/// Plays each heal entry in list order, then starts the power animations as one parallel
		/// group after all heals.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (RecoverDatalist != null && RecoverDatalist.Count > 0) {
				for (var i = 0; i < RecoverDatalist.Count; i++) {

					if(RecoverDatalist[i]!= null){
						var target2 =
							HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(RecoverDatalist[i].target);

                        // The wait is inside the loop, so delays add up. Three entries with
                        // delayEffect2 = 300 put the last effect about 0.9 s after the first wait
                        // starts.
                        yield return new WaitForSeconds(RecoverDatalist[i].confImpact.delayEffect2 / 1000f);
                        MatchEffectManager.showSKillEffectNew(target2, RecoverDatalist[i].confImpact.hitEffect[0], RecoverDatalist[i].confImpact.delayEffect2, null, null);
                        ShowWhiteColor(RecoverDatalist[i].confImpact, target2);

                        var caster = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(RecoverDatalist[i].target);
						// The null-conditional calls skip the sync and number for a missing view.
						// The recover animation below still starts.
						caster?.SyncWithLogic(RecoverDatalist[i].target);
						
						if (RecoverDatalist[i].BattleUnitRecoverAnimParam != null) {
							// A lifted comparison with a null caster gives false, so no number is
							// shown for a missing view.
							if (caster?.getHp() > 0)
							{
								var showRecover = RecoverDatalist[i].BattleUnitRecoverAnimParam.RealRecover;
								caster?.GetUI().skillRecover(showRecover, RecoverDatalist[i].confImpact.delayTime, null, "");
							}

							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RecoverDatalist[i].BattleUnitRecoverAnimParam.ExecuteAnim());
						}
					}
				}
			}

			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
		}
	}


	//弹射上一个技能技能释放后存在的debuff
	public class Impact315_DiffusiondebufftoEnemy : ImpactFuncInterface
	{
		static Impact315_DiffusiondebufftoEnemy instance;


		/// <summary>
		/// Acts only when elementPCount and elementReflectBuff are both at most -1 and isProtect is
		/// false. Otherwise it returns null. The non-short-circuit &amp; on bools gives the same
		/// result as &amp;&amp;.
		/// </summary>
		public object Execute(BattleSkill skill, int position, int elementReflectBuff, int elementPCount, bool isProtect,
			AbstractBattleUnit target , ConfImpact confImpact, AbstractBattleUnit mine, BattleLogicModel model, AbstractBattleUnit select, List<AbstractBattleUnit> oldSelelctOld) {
			if (elementPCount <= -1 & (isProtect == false & elementReflectBuff <= -1)) {
							var buffAll = target.getBuffs();
							// Units near the target get copies of its control buffs. The target
							// itself is skipped if it appears in this list.
							var attackToFriendList = target.getNearTarget(false);
							Impact315AnimParam a = new Impact315AnimParam {
								ImpactAddBuffAnimParams = new List<BaseBattleImpactAnimParam>()
							};
							if (attackToFriendList != null)
							{
								for (var buffIndex = 0; buffIndex < buffAll.Count; buffIndex++) {
									var buff = buffAll[buffIndex];
									//控制类型才赋予.
									if (buff.getConf().buffType == 2 || buff.getConf().buffType2 == 2) {
										var buffConf = buff.getConf();
										for (var j = 0; j < attackToFriendList.Count; j++){
											var attackToFriendTarget = attackToFriendList[j];
											if (attackToFriendTarget != target) {
												// Two dodge checks: isDodgedNew is asked only when
												// isDodged says no, so either one can mark the
												// neighbour as dodged.
												var passiveIsDodged = BattleLogicUtils.isDodged(model, attackToFriendTarget, mine, skill.skillSn);
												if (!passiveIsDodged) {
													passiveIsDodged = BattleLogicUtils.isDodgedNew(model, attackToFriendTarget, mine, skill.skillSn);
												}

												//先判断目标是否命中，闪避则不增加BUFF
												var success= BattleLogicUtils.CheckTargetSkillSuccess(model, skill, mine, buffConf, attackToFriendTarget, attackToFriendTarget.getConfId(), 1,  position,
													passiveIsDodged , true);
												//如果摸下来是false，代表抵抗成功，需要播放一下抵抗成功的动画，但是此时效果就是抵抗成功，无需添加BUFF
												if( success == false)
												{
													// A failed roll adds the resist animation object
													// held by BattleLogicUtils and moves on to the next
													// neighbour without adding a buff.
													a.sameTimeShow.Add(BattleLogicUtils.checkTargetSkillEffectSuccessAnimParam);
													continue;
												}
												else
												{
													// The copy keeps the source buff's level and passes
													// its remainRound, so it is tied to what is left of
													// the original on the target.
													object tempParam = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount,
														isProtect, attackToFriendTarget, buffConf, buff.getLevel(), target,
														model, buffConf.sn, 0, select, oldSelelctOld, -1,buff.remainRound);
													a.ImpactAddBuffAnimParams.Add(tempParam as BaseBattleImpactAnimParam);
												}
											}

										}
									}
								}
							}
							return a;
			}
			return null;
		}
		public static Impact315_DiffusiondebufftoEnemy getInstance()
		{
			if (instance == null)
				instance = new Impact315_DiffusiondebufftoEnemy();
			return instance;
			
		}

	}

	
	public class Impact315AnimParam : BaseBattleImpactAnimParam
	{
		public List<BaseBattleImpactAnimParam> ImpactAddBuffAnimParams ;
		/// <summary>
		/// Runs the add-buff animations one after another, waiting for each. Then it starts the
		/// resist animations in parallel.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (ImpactAddBuffAnimParams.Count > 0) {
				for (var i = 0; i < ImpactAddBuffAnimParams.Count; i++) {
					yield return ImpactAddBuffAnimParams[i].ExecuteAnim();
				}
			}
			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
		}
		
		/// <summary>
		/// Created with the object, so Execute can add to it without a null check.
		/// </summary>
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();//怒气播放型
	}








	//伤害规则：当获得保护类BUFF后，在收到伤害时，以友方死德拉的数量为依据，造成角色Hp+SLD的指定百分比（每个死德拉的百分比加成均不同）
	public class Impact318_SpecialBuff : ImpactFuncInterface
	{

		static Impact318_SpecialBuff instance;
		/// <summary>
		/// Redirects part of an incoming hit on a unit holding the 318 buff. It returns an empty
		/// anim when there is no buff or no friends, and null when the hit is below the data3
		/// threshold.
		/// </summary>
		public object LogicFun(AbstractBattleUnit t , HurtParam hurt, BattleLogicModel model)
        {
            var skillImpactUniqueIDBuff = t.getBuffWithType((int)ImpactType.Impact318_SpecialBuff, 0, false);
            var friends = t.getFriends();

			var anim = new Impact318AnimParam();
			if (skillImpactUniqueIDBuff != null && friends.Count > 0) {
				AbstractBattleUnit resultTarget = t;
				if (friends.Count > 1)
				{
					//如果地方死德拉大于1个，随机一个
					if (friends.Contains(t))
					{
						// Removing t means the random pick always lands on some other friend when
						// more than one exists.
						friends.Remove(t);
					}
					var randomValue = friends.Count;
					// The index is drawn from the model's random source with bound friends.Count,
					// using the SELECT_FRIENDS random type.
					var randIndex = model.rand.nextInt(model, randomValue , BattleRandomType.SELECT_FRIENDS , -1 , friends.Count , false);
					resultTarget = friends[randIndex];
				}
				else if (friends.Count == 1)  //如何只有一个，还有可能自己
				{
					// With a single friend, the redirect goes to that friend only if it is not t
					// itself. Otherwise t takes the damage.
					if (friends[0] != t)//不是自己，死德拉2选这个
					{
						resultTarget = friends[0];
					}
				}

				var confUniqueImpany = skillImpactUniqueIDBuff.getConf();
				if (confUniqueImpany != null) {
                    var limitHp = confUniqueImpany.data3;
                    // A data3 of 0 or less turns the threshold off. With data3 = 1000, a hit of
                    // 800 triggers nothing and returns null.
                    if(limitHp > 0 && hurt.damage < limitHp)
                    {
						//如果要求承受的伤害值，不满足，则不会触发
						return null;
                    }

					int damageValue = 0;
					if (resultTarget == t)//角色自己
					{
						// When the unit itself is chosen, it takes the fixed data2 instead of a
						// share of the hit.
						damageValue = confUniqueImpany.data2;
					}
					else
					{
                        // Integer percent of the incoming hit. A 2000 hit with data1 = 40 sends
                        // 800 to the chosen friend.
                        damageValue = hurt.damage * confUniqueImpany.data1 / 100;
					}

					var hurtParam = new HurtParam {damage = damageValue, realDamage = 0, playAnimDamage = 0, isSpecialSkill = true};
					resultTarget.Hurt(hurtParam);
					anim.hurtDataAnimParam = new HurtDataAnimParam
					{
						damage = hurtParam.playAnimDamage,
						playDamage = hurtParam.realDamage,
						confImpact = confUniqueImpany,
						BattleUnitHurtAnimParam = resultTarget.MBattleUnitHurtAnimParam
                    };
					// The snapshot is of the unit that really took damage, so the animation plays
					// on it rather than on t.
					anim.t = BattleUnitSnapshot.Allocate(resultTarget);
					anim.ConfImpact = confUniqueImpany;
				}
			}

			return anim;
		}

		public static Impact318_SpecialBuff getInstance()
		{
			if (instance == null)
				instance = new Impact318_SpecialBuff();
			return instance;
		}
	}

	public class Impact318AnimParam : BaseBattleImpactAnimParam
	{
		public HurtDataAnimParam hurtDataAnimParam;
		public ConfImpact ConfImpact;

		/// <summary>
		/// When LogicFun found no buff, t stays unset and this coroutine ends at once.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (this.t == null)
				yield break;
			var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
				yield break;
			target.SyncWithLogic(this.t);
			if (hurtDataAnimParam != null && hurtDataAnimParam.BattleUnitHurtAnimParam != null) {

				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
					BattleHuman.BattleUnitHurtAnim( hurtDataAnimParam.BattleUnitHurtAnimParam, this.ConfImpact));
				target?.GetUI().skillHurt(this.ConfImpact, this.ConfImpact.hitNum, this.ConfImpact.hitTime,  this.ConfImpact.delayTime,
					hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null ,null, this.ConfImpact.buffIcon);

				target?.GetUI().RefreshHp(0, false);
				target?.HurtMovie(null);
			}
		}
	}



	//族谱解锁
	public class Impact320_RewardFamilyMacroMechanism : ImpactFuncInterface
	{
		private static Impact320_RewardFamilyMacroMechanism instance;
		/// <summary>
		/// Progress counter for a reward buff on the target, picked by trigger type. When the count
		/// reaches data2, the buff is removed and the reward for that type is granted. Below the
		/// threshold it returns null and the buff stays.
		/// </summary>
		public object Execute(AbstractBattleUnit target, BattleLogicModel model, RewardFamilyTriggerType rewardFamilyTriggerType, int specialValue = -1)
		{
			if (target == null)
			{
				return null;
			}

			var buffList = target.getBuffWithType((int)ImpactType.Impact320_RewardFamilyMacroMechanism);
			if (buffList == null || buffList.Count == 0)
			{
				return null;
			}

			BattleBuff buff = null;

			// Only the first buff whose data1 matches the trigger type is used.
			for (var i = 0; i < buffList.Count; i++)
			{
				//不同类型
				if (buffList[i].conf.data1 == (int) rewardFamilyTriggerType)
				{
					buff = buffList[i];
					break;
				}
			}

			if (buff == null)
			{
				return null;
			}

            //为空则取目标，由于历史原因，buff.startHuman可能为空
			var casterHuman =  buff.startHuman == null ? target :buff.startHuman;
			if (casterHuman == null)
			{
				return null;
			}
			// Only buffs with buffAdd 15 move the count here. The default specialValue of -1 adds
			// one, and a given specialValue can only raise the count, never lower it.
			if (buff.conf.buffAdd == (int) 15) {
				if (specialValue == -1) {
					buff.addAttackedNum();
				} else {
					if (buff.attackedNum < specialValue) {
						buff.attackedNum = specialValue;
					}
				}
			}
			var confUniqueImpany = buff.getConf();
            // With data2 = 5 and one hit per call, calls one to four return null and the fifth
            // grants the reward.
            if(buff.getAttackedNum() < confUniqueImpany.data2)
            {
				return null;
            }

			var masterCanSkillParam = new Impact320AnimParam{ConfImpact = confUniqueImpany};

            // The buff is cleared before the buff snapshot below is taken, so the animation shows
            // it gone.
            target.clearBuffWithImpactSn(buff.conf.sn);

            masterCanSkillParam.ClearBuffAnimParam = new AnimParam4Buffs();
            masterCanSkillParam.ClearBuffAnimParam.Allocate(target, true, false);

            switch (rewardFamilyTriggerType)
			{
				case RewardFamilyTriggerType.HurtCount:
					//清除BUFF计算族谱
					var friends = target.getFriends();
					if (friends != null)
					{
						for (var i = 0; i < friends .Count; i++)
						{
							// Every unit in target.getFriends() takes caster Atk * data3 / 100.
							// Atk 1200 with data3 = 50 deals 600 to each.
							var hurtValue = (int) (casterHuman.Atk * confUniqueImpany.data3 / 100f);
							var friend = friends[i];
							var hurtParam = new HurtParam {damage = hurtValue, realDamage = 0, playAnimDamage = 0, isSpecialSkill = true};
							friend.Hurt(hurtParam);
							int realDamage = hurtParam.realDamage;
							hurtValue = hurtParam.playAnimDamage;
							var hurtDataAnimParam = new HurtDataAnimParam
							{
								damage = hurtValue, playDamage = realDamage, BattleUnitHurtAnimParam = friend.MBattleUnitHurtAnimParam , hurtTarget = BattleUnitSnapshot.Allocate(friend), confImpact = confUniqueImpany
							};
							if (masterCanSkillParam.hurtDataAnimParamList == null) {
								masterCanSkillParam.hurtDataAnimParamList = new List<HurtDataAnimParam>();
							}
							masterCanSkillParam.hurtDataAnimParamList.Add(hurtDataAnimParam);
						}
					}
					break;
				case RewardFamilyTriggerType.MinionCount:
				case RewardFamilyTriggerType.AddBuffCount:
					// For these two trigger types, data3 is an impact id. For HurtCount it is an
					// Atk percent, and for SkillCount a flat heal.
					var confImpact = ConfImpact.Get(confUniqueImpany.data3);
					
					if (confImpact != null)
					{
						// A replace-minion impact runs directly. Any other impact becomes a new
						// buff on the target, reusing the consumed buff's level, source, skill and
						// target lists.
						if (confImpact.type == (int)ImpactType.Impact293_ReplaceMinion)
						{
							var tempParam = Impact293_ReplaceMinion.getInstance().Execute(target, confImpact, buff.getLevel(),  casterHuman,model, true);
							if (tempParam != null) {
								masterCanSkillParam.SameTimeShowAnimParam.Add(tempParam);
							}
						}
						else
						{
							var impactBuff = new BattleBuff(confImpact, buff.getLevel(), buff.startHuman, buff.targetHuman,
								buff.getSkillId(), buff.selectTarget, buff.oldTargetlist);
							target.addBuff(impactBuff);
							masterCanSkillParam.AddBuffAnimParam = target.MBattleUnitAddBuffAnimParam;
						}
					}
					
					break;
				case RewardFamilyTriggerType.SkillCount:

					if (target.isCanRecoverHp())
					{
						// A flat heal of data3, given only to a target that can recover. The power
						// gain below is applied either way.
						int recover = confUniqueImpany.data3;
						target.Recover(recover, RecoverType.RecoverSkill);
						masterCanSkillParam.recoverDataAnimParam = new RecoverDataAnimParam{recover = recover, confImpact = confUniqueImpany, BattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam, target = BattleUnitSnapshot.Allocate(target)};
					}
					// For example, max power 100 with data4 = 25 gives 25 before getAddPower
					// adjusts it. Power is added only if the adjusted value is positive.
					int power = (int) (target.getMaxPower() * confUniqueImpany.data4 / 100f);
					power = BattleLogicUtils.getAddPower(target, power, model);
					if (power > 0) {
						target.AddPower(power);
						masterCanSkillParam.addPowerDataAnimParam = new AddPowerDataAnimParam{power = power, confImpact = confUniqueImpany , target = BattleUnitSnapshot.Allocate(target), BattleUnitAddPowerAnimParam = target.MBattleUnitAddPowerAnimParam};
					}
					break;
			}
			// Taken after every change, so ExecuteAnim syncs the target with its final state.
			masterCanSkillParam.t = BattleUnitSnapshot.Allocate(target);
			return masterCanSkillParam;
		}
		public static Impact320_RewardFamilyMacroMechanism getInstance()
		{
			if (instance == null)
				instance = new Impact320_RewardFamilyMacroMechanism();
			return instance;
		}
	}
	
	public class Impact320AnimParam : BaseBattleImpactAnimParam
	{
		public ConfImpact ConfImpact;
		public List<HurtDataAnimParam> hurtDataAnimParamList;
		public RecoverDataAnimParam  recoverDataAnimParam;
		public AddPowerDataAnimParam  addPowerDataAnimParam;
		public BattleUnitAddBuffAnimParam AddBuffAnimParam;
		public AnimParam4Buffs ClearBuffAnimParam;
		public AnimParam4SameTimeShow SameTimeShowAnimParam = new AnimParam4SameTimeShow();
		/// <summary>
		/// The order is: hurt numbers for each friend, the heal, the power gain, waiting for the
		/// buff-clear animation, waiting for the add-buff animation, and finally the parallel
		/// group.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.t);
			if (target == null)
				yield break;
			target.SyncWithLogic(this.t);
			if (hurtDataAnimParamList != null)
			{
				for (var i = 0; i < hurtDataAnimParamList.Count; i++)
				{
					var hurtDataAnimParam = hurtDataAnimParamList[i];
					var hurtTarget = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
					if (hurtTarget != null)
					{
						hurtTarget.SyncWithLogic(hurtDataAnimParam.hurtTarget);
						if (hurtDataAnimParam.BattleUnitHurtAnimParam != null)
						{
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
								BattleHuman.BattleUnitHurtAnim( hurtDataAnimParam.BattleUnitHurtAnimParam, this.ConfImpact));
						}

						hurtTarget.GetUI().skillHurt(this.ConfImpact, this.ConfImpact.hitNum,this.ConfImpact.hitTime, this.ConfImpact.delayTime,
							hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null ,null, this.ConfImpact.buffIcon);

						hurtTarget.GetUI().RefreshHp(0, false);
						hurtTarget.HurtMovie(null);
					}
				}
			}

			if (recoverDataAnimParam != null)
			{
				var param = recoverDataAnimParam;
				var caster = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.target);
				if (caster != null) {
					caster.SyncWithLogic(param.target);

					if (param.BattleUnitRecoverAnimParam != null) {
						if (caster.getHp() > 0) {
							var showRecover = param.BattleUnitRecoverAnimParam.RealRecover;
							caster.GetUI().skillRecover(showRecover, param.confImpact.delayTime, null, param.confImpact.buffIcon);
						}

						HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine( param.BattleUnitRecoverAnimParam.ExecuteAnim());
					}
				}
			}

			if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null) {
				var addpowerTarget =
					HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);

               addpowerTarget?.SyncWithLogic(addPowerDataAnimParam.target);
				var getPowerValue = addPowerDataAnimParam.power ;
				if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null) {
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
						 addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
				} 
				if (getPowerValue > 0) {
					addpowerTarget?.addPowerMovie(0);
				}
				var conf = addPowerDataAnimParam.confImpact;
				// hitEffect[0] must exist. The callback flashes white for cutTime[0], or for 0
				// when cutTime is empty.
				MatchEffectManager.showSKillEffect(addpowerTarget, conf.hitEffect[0], conf.delayEffect2, null, () =>
				{
					float delayTime = 0;
					if (conf.cutTime.Length > 0)
					{
						delayTime = conf.cutTime[0];
					}
					addpowerTarget?.GetUI().ShowWhiteColor(delayTime);
				});
			}

			if (ClearBuffAnimParam != null)
			{
				// A yielded enumerator runs to its end before the next step, so the add-buff
				// animation starts only after the clear animation finishes.
				yield return ClearBuffAnimParam.ExecuteAnim();
			}

			if (AddBuffAnimParam != null)
			{
				yield return AddBuffAnimParam.ExecuteAnim();
			}

			if (SameTimeShowAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
			}
		}
	}

	public class Impact322_GetDebuffRecoverEnergy : ImpactFuncInterface {
		static Impact322_GetDebuffRecoverEnergy instance;

		/// <summary>
		/// Reads the caster's 322 resist buff. data2 == 0 adds data1 power flat, and data2 == 1
		/// heals data1 percent of max HP. Any other data2 returns an empty anim.
		/// </summary>
		public object Execute(AbstractBattleUnit mine) {
			var buff = mine.GetResistBuff(322);
			if (buff == null)
				return null;
			var b = buff.conf;
			if (b == null)
				return null;

			var a = new Impact322AnimParam();

			if (b.data2 == 0) {
				var powerValue = b.data1;
				mine.AddPower(powerValue);
				a.addPowerDataAnimParam = new AddPowerDataAnimParam{power = powerValue, confImpact = b, target = BattleUnitSnapshot.Allocate(mine), BattleUnitAddPowerAnimParam=mine.MBattleUnitAddPowerAnimParam };
			}
			else if (b.data2 == 1)
			{
				// Float percent, then truncated. Max HP 5000 with data1 = 12 heals 600.
				var hp = (int) (mine.getMaxHp() * b.data1 / 100f);
				var tempParam = ImpactRecover.getInstance().Execute(mine, hp, b, false ,false);
				if (tempParam != null)
				{
					a.sameTimeShow.Add(tempParam);
				}
			}
			return a;
		}

		public static Impact322_GetDebuffRecoverEnergy getInstance()
		{
			if (instance == null)
				instance = new Impact322_GetDebuffRecoverEnergy();
			return instance;
		}
	}
    
	
	
	public class Impact322AnimParam : AnimParamBase {
		public AddPowerDataAnimParam addPowerDataAnimParam;
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
		/// <summary>
		/// Plays the power gain first, then waits for the heal animations collected in
		/// sameTimeShow.
		/// </summary>
		public override IEnumerator ExecuteAnim()
		{
			if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null) {
				var target =
					HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(addPowerDataAnimParam.target);
				// A missing view ends the coroutine here, which also skips the sameTimeShow heal
				// animations.
				if (target == null )
					yield break;

				target.SyncWithLogic(addPowerDataAnimParam.target);
				var getPowerValue = addPowerDataAnimParam.power ;
				if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null) {
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
					     addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
				} 
				if (getPowerValue > 0) {
					target?.addPowerMovie(0);
				}
				var conf = addPowerDataAnimParam.confImpact;
				MatchEffectManager.showSKillEffect(target, conf.hitEffect[0], conf.delayEffect2, null, () =>
				{
					float delayTime = 0;
					if (conf.cutTime.Length > 0)
					{
						delayTime = conf.cutTime[0];
					}
					target?.GetUI().ShowWhiteColor(delayTime);
				});
			}
			
			yield return sameTimeShow.ExecuteAnim();
		}
	}
	public class Impact323_LengthenBUFF_TYPE_BUFFRemainRound : ImpactFuncInterface
	{
		static Impact323_LengthenBUFF_TYPE_BUFFRemainRound instance;
		/// <summary>
		/// Lengthens each buff that has impactType or buffType2 equal to 1 and a nonzero buffType,
		/// unless it is protected from clearing or triggers a skill at once. Both round setters get
		/// the same value.
		/// </summary>
		public void logicFun(AbstractBattleUnit t, ConfImpact confImpact)
		{
			var allBuff = t.getBuffs();
			for (int i = 0; i < allBuff.Count; i++)
			{
				var buff = allBuff[i];
				if (buff.conf.impactType == 1 || buff.conf.buffType2 == 1)
				{
					if (buff.conf.buffType != 0 && buff.IsProtectFromClear == false && !buff.TriggerSkillImmediately)
					{
						int currRund = buff.getRound();
						// For example, a buff with 2 rounds left and data1 = 3 ends up at 5. A
						// negative data1 would shorten it.
						buff.setRound(currRund + confImpact.data1);
						buff.SetRoundByExtra(currRund + confImpact.data1);
					}
				}
			}
		}

		/// <summary>
		/// Changes the rounds first, then snapshots the target's buffs, so the animation shows the
		/// lengthened durations.
		/// </summary>
		public object Excute(ConfImpact confImpact , AbstractBattleUnit target) {
			//延长目标所有BUF的持续回合
			logicFun( target ,  confImpact);
			AnimParam4Buffs a = new AnimParam4Buffs();
			a.Allocate(target, true, false);
			return a;
		}
		public static Impact323_LengthenBUFF_TYPE_BUFFRemainRound getInstance()
		{
			if (instance == null)
				instance = new Impact323_LengthenBUFF_TYPE_BUFFRemainRound();
			return instance;
		}
	}
}
