/*
 * Holds the battle state of one player hero and ties it to its on-screen view. The constructor
 * copies identity from the hero config and the server data. init then works out base hp, attack
 * and defense, and applies equipment, talent, troop and, in world boss battles, assist bonuses
 * before it sets mana, skills and speed. Once setUI supplies the BattleHero view, the power,
 * death, revival, ghost and taunt methods update battle state through the base class and show the
 * same change on that view. Buff icon redraws are batched into one LateUpdate pass over a pooled
 * list of images, and skill effect anchor points are cached from the view's image position.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project
{
	/// <summary>
	/// 战斗英雄数据
	/// </summary>
	public class BattleHeroData : BattleHuman
	{
		private BattleSHero heroData;//服务器发送数据
		public ConfHero confHero;
		/// <summary>
		/// View object supplied by setUI. Most methods here use it without a null check, so setUI
		/// must run before them; only ResetPowerAnim, getSkillBottomPoint, DelayRefreshBuffUI and
		/// UpdateFamilyIconText guard against it being null.
		/// </summary>
		private BattleHero battleHero;
		private Vector2 globalPoint;

		private List<BattleHuman> nearTargets = new List<BattleHuman>();//能链接的对象
		/// <summary>
		/// Set by refreshBuffUI and cleared by DelayRefreshBuffUI, so several refresh requests made
		/// before the next LateUpdate lead to a single redraw.
		/// </summary>
		private bool needRefreshBuffUI;
		/// <summary>
		/// True while DelayRefreshBuffUI is subscribed to RunTimer's OnLateUpdate, so the handler
		/// is never added twice.
		/// </summary>
		private bool hasBuffRefreshAddListener;

		/// <summary>
		/// Pool of buff icon views, reused by index on each redraw and grown only when a redraw
		/// needs more slots than it holds.
		/// </summary>
		private List<BuffImage> _buffImageList = new List<BuffImage>();

		/// <summary>
		/// Cached skill effect anchors. Vector3.zero means not yet computed; ClearOldImagePoint
		/// sets them back to zero so the next getter reads the image position again.
		/// </summary>
		private Vector3 skillStartPoint = Vector3.zero;
		private Vector3 skillEndPoint = Vector3.zero;
		private Vector3 skillBottomPoint = Vector3.zero;
		public int atkedWorldBossCount;
		// Set up with the hero and kept with it; no battle rule reads them.
		public int PowerNoClear;
		public int skillConfId;
		public int speed;

		/// <summary>
		/// Speed from the hero's own bonuses, before the config's flat speed; no bonus adds speed.
		/// </summary>
		private int CalcSpeed()
		{
			return 0;
		}

		/// <summary>
		/// confHero must not be null, because its sn and star are read here and init reads many
		/// more of its fields. The unit is marked as neither a minion nor an enemy.
		/// </summary>
		public BattleHeroData(int unitIdValue, BattleSHero heroData, ConfHero confHero, int position)
		{
			this.unitId = unitIdValue;
			IsMinion = false;
			IsEnemy = false;
			this.heroData = heroData;
			this.confHero = confHero;
			this.position = position;
			this.confSn = confHero.sn;
			this.confStar = confHero.star;
			init();
		}

		/// <summary>
		/// 典藏英雄数据
		/// </summary>
		public BattleSHero DheroData
		{
			get { return this.heroData; }
		}

		public void tick()
		{
			if (dead)
			{
				return;
			}

			// Dead heroes skip the view tick altogether.
			battleHero.tick();
		}


		public void setUI(BattleHero battleHero)
		{
			this.battleHero = battleHero;
		}

		public override IBattleUnit GetUI()
		{
			return battleHero;
		}

		public override void ChangeLayer(bool isChange)
		{
			battleHero.ChangeLayer(isChange);
		}

		/// <summary>
		/// 初始化角色
		/// </summary>
		private void init()
		{
			// Base stats come from the config together with rank, level and the two break values.
			// maxHp is taken from this base hp before any bonus step runs.
			hp = BattleLogic.BattleLogicUtils.getBaseHp(confHero, heroData.getRank(), heroData.getLevel(), heroData.Dhero.breakCount,
				heroData.Dhero.breakHeroLevel);//初始血量
			maxHp = hp;
			atk = BattleLogic.BattleLogicUtils.getBaseAtk(confHero, heroData.getRank(), heroData.getLevel(), heroData.Dhero.breakCount,
				heroData.Dhero.breakHeroLevel);//攻击力
			def = BattleLogic.BattleLogicUtils.getBaseDef(confHero, heroData.getRank(), heroData.getLevel(), heroData.Dhero.breakCount,
				heroData.Dhero.breakHeroLevel);//防御力
			InitSkillLevel();


			//装备效果开始处理
			AddEquipmentData(heroData);

			// The talent addition table and the ref skill id and level are filled here, just
			// before AddTalentsBonus runs.
			TalentsAddDictionary  =  Singleton<TalentModel>.Instance.GetTalentAddition(heroData.TalentsList, ref TalentsSkillId, ref TalentsSkillLv);
			
			//天赋效果处理
			AddTalentsBonus(heroData);

			//添加兵团技能的加成
			AddTroopBuff();
			BattleModel curBInfo = HotSingleton<BattleManager>.Instance.battleInfo;
			if (curBInfo.battleType == BattleLogic.BattleType.WORLDBOSS_BATTLE)
			{
				AddAssistData(heroData); 
			}

			PowerNoClear = 0;
			power = 0;
			power2 = 0;
			power3 = 0;

			maxPower = confHero.manaPool;
			relation = confHero.relation;
			skillConfId = confHero.specialSkill;
			commonSkillId = confHero.atkSkill;
			skillId = confHero.specialSkill;

			// hp is set to maxHp again after all bonus steps, so the hero starts at full health
			// with whatever maxHp those steps leave.
			hp = maxHp;

			RealMId = confHero.realm;
			FamilyId = confHero.family;
			// A realm id of 0 or less loads no realm config and leaves the active skill type and
			// id unchanged.
			if (RealMId > 0)
			{
				var confRealm = ConfRealm.Get(RealMId);
				_activeSkillType = confRealm.active;
				_activeSkillId = confRealm.activeSkill;
			}

			InitResistBuff(confHero.resist);

			// CalcSpeed adds nothing, so speed equals the config's flat speed.
			speed = CalcSpeed() + confHero.speed;

			SetManaStack(confHero.manaStack);
		}

		public void RefreshPowerAnim()
		{
			// At full power the view shows only the full effect. Otherwise any full effect is
			// cleared and the bar is redrawn from the current power.
			if (isFullPower())
			{
				this.battleHero.fullPower();
				return;
			}

			this.battleHero.clearPowerFullEffect();
			this.battleHero.setPower(this.power);
		}
		
		/// <summary>
		/// 此方法不会开放给外部使用
		/// </summary>
		protected override void ResetMaxPowerConf()
		{
			base.ResetMaxPowerConf();
			// Runs after the base reset, so maxPower always ends up as the config's manaPool,
			// whatever the base set.
			maxPower = confHero.manaPool;
		}

		public void ResetPowerAnim()
		{
			if (battleHero == null || battleHero.hpUI == null)
			{
				return;
			}

			battleHero.hpUI.ResetPowerAnim();
		}

		/// <summary>
		/// 添加行动次数
		/// </summary>
		/// <param name="num"></param>
		public override void AddAttackRound(int num)
		{
		}

		/// <summary>
		/// Goes straight to the base addPower, the same call the addPower override makes.
		/// </summary>
		public void AddPowerNoCheckBuff(int power)
		{
			base.addPower(power);
		}

		public override void addPower(int power)
		{
			base.addPower(power);
		}

		/// <summary>
		/// 增加王者之力
		/// </summary>
		public override void addPowerMovieNoBuff(int addPower = 0)
		{
			// Skips base.addPowerMovie and only updates the view through AddPowerM.
			AddPowerM(addPower);
		}

		/// <summary>
		/// 增加王者之力
		/// </summary>
		public override void addPowerMovie(int addPower = 0)
		{
			// With the value -44444 the base call is skipped and addPower is treated as 0, so the
			// view just redraws the bar from the current power.
			if (addPower == -44444)
			{
				addPower = 0;
			}
			else
			{
				base.addPowerMovie(addPower);
			}


			// Full power shows the full effect, a zero amount sets the bar to the absolute value,
			// and any other amount animates the increase, for example AddPower(20) when 20 is
			// gained.
			if (power == maxPower)
			{
				battleHero.fullPower();
			}
			else if (addPower == 0)
			{
				battleHero.setPower(power);
			}
			else
			{
				battleHero.AddPower(addPower);
			}

			this.FullPowerEffect();
		}

		/// <summary>
		/// 增加王者之力
		/// </summary>
		private void AddPowerM(int addPower)
		{
			if (power == maxPower)
			{
				battleHero.fullPower();
			}
			else if (addPower == 0)
			{
				battleHero.setPower(power);
			}
			else
			{
				battleHero.AddPower(addPower);
			}

			this.FullPowerEffect();
		}

		/// <summary>
		/// 减少王者之力
		/// </summary>
		public override void reducePowerMovie(int reducePower)
		{
			// Ignores reducePower and redraws the bar from the power field as it stands when the
			// call is made.
			battleHero.clearPowerFullEffect();
			battleHero.setPower(power);
		}

		public override void clearPower()
		{
			base.clearPower();
			battleHero.clearPower();
		}

		/// <summary>
		/// 粒子系统点
		/// </summary>
		public Transform ParticalPos
		{
			get { return battleHero.ParticalPos; }
		}

		public override Transform GetTransform()
		{
			return battleHero.transform;
		}

		public override void itemChoose()
		{
			// A hidden hero cannot be highlighted as a choice.
			if (IsHiding)
			{
				return;
			}

			battleHero.itemChoose();
		}

		public override void clearItemChoose()
		{
			battleHero.clearItemChoose();
		}

		/// <summary>
		/// 放技能动作
		/// </summary>
		public override void skillAttackMovie(Action callBack)
		{
			battleHero.skillAttackMovie(callBack);
		}

		public override void kill(CallBackContext context = null)
		{
			// Marks the unit dead and asks for a deferred buff redraw. The view then plays the
			// ghost death when IsTriggerActiveSkill3 is set, and the normal death otherwise.
			base.kill(null);

			HotLog.Info("杀死npc，表现执行");

			//播放动画
			this.hasPlayedDead = true;
			dead = true;
			refreshBuffUI();
			if (this.IsTriggerActiveSkill3)
			{
				battleHero.DeadGhost();
			}
			else
			{
				battleHero.setDead();
			}
		}

		public override void reviveMovie(int hp)
		{
			this.ShowSilenceUI(false, isRevive: true);

			this.hasPlayedDead = false;
			this.GetUI().RefreshMana();
			// The view revives with getHp() and not with the hp argument.
			battleHero.revive((int)getHp());
		}


		public override bool isDead()
		{
			return dead;
		}

		public Vector2 getGlobalPoint()
		{
			// Read again from the hero image on every call. The field only keeps the last result.
			globalPoint = new Vector2(battleHero.heroImage.transform.position.x,
				battleHero.heroImage.transform.position.y);
			return globalPoint;
		}

		public override List<BattleHuman> getNearTarget(bool onlyDead = true)
		{
			// With no neighbours the internal list itself is returned, not a new one.
			if (nearTargets.Count == 0)
			{
				return nearTargets;
			}

			List<BattleHuman> result = new List<BattleHuman>();
			for (int i = 0; i < this.nearTargets.Count; i++)
			{
				BattleHuman battleHuman = this.nearTargets[i];
				// A neighbour counts as dead if isDead() is true or its hp is 0. onlyDead true
				// returns those, and false returns the living ones.
				if (battleHuman.isDead() || battleHuman.getHp() == 0L)
				{
					if (onlyDead)
					{
						result.Add(battleHuman);
					}
				}
				else if (!onlyDead)
				{
					result.Add(battleHuman);
				}
			}

			return result;
		}

		/// <summary>
		/// Links the hero to the entries beside it in hs, skipping null ones. For example, pos 2 in
		/// a list of five links hs[1] and hs[3], pos 0 links only hs[1], and the last position
		/// links only the one before it.
		/// </summary>
		public void initNear(int pos, List<BattleHeroData> hs)
		{
			nearTargets.Clear();
			if (pos == 0)
			{
				if (hs[1] != null)
				{
					nearTargets.Add(hs[1]);
				}
			}
			else if (pos == hs.Count - 1)
			{
				if (hs[pos - 1] != null)
				{
					nearTargets.Add(hs[pos - 1]);
				}
			}
			else
			{
				if (hs[pos - 1] != null)
				{
					nearTargets.Add(hs[pos - 1]);
				}

				if (hs[pos + 1] != null)
				{
					nearTargets.Add(hs[pos + 1]);
				}
			}
		}

		/// <summary>
		/// 获取队伍id
		/// </summary>
		public override int getRelation()
		{
			return confHero.relation;
		}

		public override int getAtk()
		{
			return atk;
		}

		public override int getDef()
		{
			return def;
		}

		public int getAssistAtk()
		{
			return this.heroData.Dhero.assistAtk;
		}

		public int getAssistDef()
		{
			return this.heroData.Dhero.assistDef;
		}

		public int getAssistHp()
		{
			return this.heroData.Dhero.assistHp;
		}
		

		public override Vector3 getSkillStartPoint()
		{
			// Computed once from the hero image position with z fixed at 10, then served from the
			// cache until ClearOldImagePoint resets it.
			if (skillStartPoint.Equals(Vector3.zero))
			{
				Transform transform = battleHero.heroImage.transform;
				skillStartPoint = new Vector3(transform.position.x, transform.position.y, 10f);
			}

			return skillStartPoint;
		}

		public override Vector3 getSkillEndPoint()
		{
			if (skillEndPoint.Equals(Vector3.zero))
			{
				Transform transform = battleHero.heroImage.transform;
				skillEndPoint = new Vector3(transform.position.x, transform.position.y, 10f);
			}

			return skillEndPoint;
		}

		/// <summary>
		/// 获取技能底部的点
		/// </summary>
		/// <returns></returns>
		public override Vector3 getSkillBottomPoint()
		{
			// One half unit below the hero image, keeping the image's own z. Nothing is cached
			// while there is no view.
			if (skillBottomPoint.Equals(Vector3.zero) && battleHero != null)
			{
				skillBottomPoint = new Vector3(battleHero.heroImage.transform.position.x,
					battleHero.heroImage.transform.position.y - 0.5f, battleHero.heroImage.transform.position.z);
			}

			return skillBottomPoint;
		}

		/// <summary>
		/// 刷新buffUI
		/// </summary>
		public override void refreshBuffUI()
		{
			// Defers the redraw to the next LateUpdate, so several buff changes in one frame cost
			// only one rebuild.
			this.needRefreshBuffUI = true;
			if (!this.hasBuffRefreshAddListener)
			{
				RunTimer.Instance.OnLateUpdate += new Action(this.DelayRefreshBuffUI);
				this.hasBuffRefreshAddListener = true;
			}
		}

		private void DelayRefreshBuffUI()
		{
			if (this.hasBuffRefreshAddListener)
			{
				// Unsubscribes first so the handler runs once for each request batch. Removal
				// works because delegates to the same method on the same instance compare equal.
				RunTimer.Instance.OnLateUpdate -= new Action(this.DelayRefreshBuffUI);
				this.hasBuffRefreshAddListener = false;
			}

			if (!this.needRefreshBuffUI)
			{
				return;
			}

			this.needRefreshBuffUI = false;
			if (this.battleHero == null)
			{
				return;
			}

			// The silence count is rebuilt from zero during this pass and read through IsSiliceUI
			// at the end.
			this.SiliceUiNum = 0;
			if (buffs == null)
			{
				// With no buff list every pooled icon is hidden, and the early return skips the
				// taunt and silence updates below.
				for (int j = 0; j < this._buffImageList.Count; j++)
				{
					UGUIHelper.SetGameActive(this._buffImageList[j].gameObject, false);
				}

				return;
			}

			bool hasLock = false;
			GameObject buffGroup = this.battleHero.buffGroup;
			int slotCount = 0;
			for (int i = 0; i < buffs.Count; i++)
			{
				BattleBuff battleBuff = buffs[i];
				ConfImpact confImpact = battleBuff.getConf();
				string icon = battleBuff.getIcon();
				// An icon is shown only when the buff has a config and an icon, is not hidden
				// (hide 1), is not buffType 4, and the icon template exists.
				if (!(confImpact == null) && !string.IsNullOrEmpty(icon) && confImpact.hide != 1 &&
				    confImpact.buffType != 4 && MatchEffectManager.screenBattle.BuffImage)
				{
					if (this.IsGrayPowerShowBuff(battleBuff))
					{
						this.AddSiliceBuffUINum();
					}

					// While any shown buff has buffType 108, hasLock stays true and the taunt
					// animation is kept.
					if (confImpact.buffType == 108)
					{
						hasLock = true;
					}

					GameObject buffImgObj;
					BuffImage buffImage;
					// The image list is a pool: slots are reused by index and a new one is cloned
					// only when the list runs short. slotCount counts the slots used so far across both
					// loops.
					if (slotCount >= this._buffImageList.Count)
					{
						buffImgObj = UnityEngine.Object.Instantiate<GameObject>(
							MatchEffectManager.screenBattle.BuffImage.gameObject,
							buffGroup.transform, false);
						buffImage = BuffImage.GetByComponent(buffImgObj);
						this._buffImageList.Add(buffImage);
					}
					else
					{
						buffImage = this._buffImageList[slotCount];
						buffImgObj = buffImage.gameObject;
					}

					if (buffImgObj != null)
					{
						slotCount++;
						buffImage.LoadSprite(icon);
						buffImage.SetNumText(battleBuff);
						var buffImg = buffImage.Image_BuffImage;
						buffImg.SetNativeSize();
						buffImg.raycastTarget = false;

						// Flash for a newly added buff, played once, since AddbuffId is cleared
						// here. _FillPhase starts at 1 and drops by 0.034 on each tween update,
						// clamped at 0 after about 30 updates, and is set to 0 when the tween
						// completes.
						if (this.AddbuffId == confImpact.sn)
						{
							this.AddbuffId = 0;
							ShaderManager.SetEffect(buffImg.transform,
								ShaderType.Stink_Phase);
							var colorNum = 1.0f;
							var tweener = buffImg.DOColor(Color.white, 0.5f);
							tweener.OnUpdate(new TweenCallback(() =>
							{
								if (colorNum < 0)
								{
									colorNum = 0;
								}
								
								if (buffImg && buffImg.material)
								{
									buffImg.material.SetFloat("_FillPhase", colorNum);
								}
								colorNum -= 0.034f;
							}));
							tweener.OnComplete(new TweenCallback(() =>
							{
								if (buffImg && buffImg.material)
								{
									buffImg.material.SetFloat("_FillPhase", 0f);
								}
							}));
							tweener.Play();

						}

						UGUIHelper.SetGameActive(buffImgObj, true);
					}
				}
			}

			// Four fixed resist buffs, looked up by id, are drawn after the regular buffs in the
			// same pool. Missing ones are skipped, and none is drawn once hp reaches 0.
			List<BattleBuff> resistBuffs = new List<BattleBuff>();
			BattleBuff resistBuff = GetResistBuff(288);
			resistBuffs.Add(resistBuff);
			BattleBuff resistBuff2 = GetResistBuff(303);
			resistBuffs.Add(resistBuff2);
			BattleBuff resistBuff3 = GetResistBuff(344);
			resistBuffs.Add(resistBuff3);
			BattleBuff resistBuff4 = GetResistBuff(518);
			resistBuffs.Add(resistBuff4);
			for (int i = 0; i < resistBuffs.Count; i++)
			{
				BattleBuff battleBuff = resistBuffs[i];
				if (battleBuff != null && this.hp > 0L)
				{
					ConfImpact confImpact = battleBuff.getConf();
					string icon = battleBuff.getIcon();
					if (!(confImpact == null) && !string.IsNullOrEmpty(icon) &&
					    MatchEffectManager.screenBattle.BuffImage != null)
					{
						GameObject buffImgObj;
						BuffImage buffImage;
						if (slotCount >= this._buffImageList.Count)
						{
							buffImgObj = UnityEngine.Object.Instantiate<GameObject>(
								MatchEffectManager.screenBattle.BuffImage.gameObject,
								buffGroup.transform, false);
							buffImage = BuffImage.GetByComponent(buffImgObj);
							this._buffImageList.Add(buffImage);
						}
						else
						{
							buffImage = this._buffImageList[slotCount];
							buffImgObj = buffImage.gameObject;
						}

						if (buffImgObj != null)
						{
							slotCount++;
							buffImage.LoadSprite(icon);
							buffImage.SetNumText(battleBuff);

							var buffImg = buffImage.Image_BuffImage;
							buffImg.SetNativeSize();
							buffImg.raycastTarget = false;
							UGUIHelper.SetGameActive(buffImgObj, true);
						}
					}
				}
			}

			// Pooled slots beyond those used in this pass are reset so icons from the previous
			// pass disappear.
			if (slotCount < this._buffImageList.Count)
			{
				for (int j = slotCount; j < this._buffImageList.Count; j++)
				{
					BuffImage buffImage = this._buffImageList[j];
					if (buffImage.gameObject != null)
					{
						buffImage.Reset();
					}
				}
			}

			if (!hasLock)
			{
				this.CancelTauntAnim();
			}

			this.ShowSilenceUI(this.IsSiliceUI);
		}

		/// <summary>
		/// 行动所需初始化数据
		/// </summary>
		private void InitSkillLevel()
		{
			// A skill level of 0 is raised to 1.
			if (heroData != null)
			{
				SkillLevel = heroData.Dhero.skillLevel;
			}

			if (SkillLevel == 0)
			{
				SkillLevel = 1;
			}
		}


		//加成装备效果
		public bool IsAddEquipmentSkillLevel()
		{
			// True only when the hero has equipment that adds a special skill level above 0.
			if (heroData != null && heroData.IsHaveEquipment() && heroData.equipmentSData.SpecialSkillAddLevel > 0)
			{
				return true;
			}

			return false;
		}

		public EquipmentSData GetEquipmentSData()
		{
			if (heroData .IsHaveEquipment())
			{
				return heroData.equipmentSData;
			}

			return null;
		}

		public ConfTroops GetTroopData()
		{
			return heroData.ConfTroopData;
		}

		public int GetTroopLevel()
		{
			return heroData.getTroopLevel();
		}

		public override ConfBuffUp GetTroopBuffData()
		{
			// Cached on first use. A null result is fetched again on the next call.
			if (confBuffUp == null)
			{
				confBuffUp = heroData.GetTroopBuffUp();
			}

			return confBuffUp;
		}

		public override ConfTroopsEvolve GetTroopEvolveData()
		{
			if (confTroopsEvolve == null)
			{
				confTroopsEvolve = heroData.GetTroopEvolve();
			}

			return confTroopsEvolve;
		}

		public string GetTroopCard()
		{
			return heroData.ConfTroopData.card;
		}

		public override void ShowSilenceUI(bool isSilence , bool isRevive = false)
		{
			battleHero.ShowSilenceUI(isSilence,isRevive);
		}

		public void UpdateFamilyIconText()
		{
			if (this.battleHero == null || this.getHp() <= 0L)
			{
				return;
			}

			// Only family 14 shows this text. It gives the share of the data1 target reached by
			// the resist buff's attacked count, truncated and capped at 100: with data1 3 and 2
			// hits, 100*2/3 gives 66%.
			if (FamilyId == 14)
			{
				BattleBuff resistBuff = GetResistBuff(449);
				if (resistBuff == null)
				{
					return;
				}

				ConfImpact confImpact = resistBuff.getConf();
				if (confImpact == null)
				{
					return;
				}

				float totalNum = (float)confImpact.data1;
				if (totalNum == 0)
				{
					return;
				}

				int currentNum = (int)(100f * resistBuff.GetAttackedNum() / totalNum);
				if (currentNum > 100)
				{
					currentNum = 100;
				}

				string value = string.Format("{0}%", currentNum);
				battleHero.SetFamilyIconText(value);
			}
		}

		public override void DodgeDamage()
		{
			this.battleHero.DodgeDamage();
		}

		public override void DeadGhost()
		{
			base.DeadGhost();

			battleHero.DeadGhost();
		}


		public override void SkillGhost()
		{
			base.SkillGhost();

			battleHero.SkillGhost();
		}


		protected override void GhostToNormal()
		{
			base.GhostToNormal();

			battleHero.GhostToNormal();
		}


		public override void SetMinionGroup(bool bb)
		{
			battleHero.SetMinionGroup(bb);
		}
		
		/// <summary>
		/// 刷新势力图标
		/// </summary>
		public void RefreshFamilyIcon()
		{
			battleHero.RefreshFamilyIcon();
		}

		public override int GetElementDamage(int targetRelation)
		{
			if (heroData.IsHaveEquipment())
			{
				// Target relation n reads ElementalDamage[n-1], so relation 1 maps to the first
				// entry.
				return heroData.equipmentSData.ElementalDamage[targetRelation - 1];
			}

			return 0;
		}

		/// <summary>
		/// This and the equipment getters below return 0, null or an empty string when the hero has
		/// no equipment.
		/// </summary>
		public override int GetEquipmentSkillDamageValue()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillDamageValue;
			}

			return 0;
		}

		public override int GetEquipmentAttackDamageValue()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.AttackDamageValue;
			}

			return 0;
		}


		public override int GetEquipmentSkillPerId()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillPer;
			}

			return 0;
		}

		public override int GetEquipmentSkillResistId()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillResisit;
			}

			return 0;
		}

		public override int GetEquipmentSkillTalentId()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillTalent;
			}

			return 0;
		}

		public override ConfImpact GetEquipmentSkillTalentImpact()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillConfImpact;
			}

			return null;
		}

		public override string GetEquipmentSkillTalentEffect()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.SkillTalentEffect;
			}

			return "";
		}

		public int GetEquipmentCritDamageValue()
		{
			if (heroData.IsHaveEquipment())
			{
				return heroData.equipmentSData.CritDamageValue;
			}

			return 0;
		}

		//获取需要清空的图片坐标
		public void ClearOldImagePoint()
		{
			skillStartPoint = Vector3.zero;
			skillBottomPoint = Vector3.zero;
			skillEndPoint = Vector3.zero;
		}

		public override void ShowTauntAnim()
		{
			this.battleHero.AddTauntMovie();
		}

		public override void CancelTauntAnim()
		{
			this.battleHero.RemoveTauntMovie();
		}
        /// <summary>
        /// Base cleanup runs first, then the view's resources are destroyed.
        /// </summary>
        public override void DisposeSelf()
		{
            base.DisposeSelf();
			battleHero.DestroyResource();
        }
		
		/// <summary>
		/// 增加主动技能的使用次数
		/// </summary>
		/// <param name="confSkillSn"></param>
		public override void AddAtkNum(int confSkillSn)
		{
			// Only uses of the hero's own special skill are counted. Any other skill id is
			// ignored.
			if (confHero.specialSkill == confSkillSn)
			{
				base.AddAtkNum(confSkillSn);
			}
		}
	}
}
