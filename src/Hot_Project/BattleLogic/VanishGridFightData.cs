/*
 * Records what a grid fight shows as data and replays it later. ActionData holds one presentation
 * step made of unit and observer snapshots, numbers and nested params. Its ExecuteAnim resolves
 * the live units from those snapshots through BattleManager and dispatches on type. Static factory
 * methods build each kind of step, setting only the fields its case reads. actions is a list of
 * step lists, sameTimeActions is a flat list, and GeneratePowerData collects per-hero power
 * amounts in five slots indexed by hero position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
	public class VanishGridFightData
	{
		public List<int> enemys = new List<int>();
		public List<List<ActionData>> actions = new List<List<ActionData>>();
	
		public enum actionType
		{
			commonHurtMovie,
			showHurtText,
			showDamageUI,
			HurtMovie,
			commonHurtMovePos,
			recover,
			ShowImpact,
			ShowRecover,
			ShowHurt,
			ShowAddPower,
			Dead,
			CellAtkAddBuffLayer,
			ShowSameTimeParam,
		}

		/// <summary>
		/// Snapshots are taken when a step is built. The live BattleHuman and observer are looked
		/// up only when the step is played.
		/// </summary>
		public class ActionData : AnimParamBase
		{
			public actionType type;
			public BattleUnitSnapshot target;
			public BattleObserverSnapshot observer;
			public int damage = 0;
			public int realDamage = 0;
			public int playAnimDamage = 0;
			public bool cirit = false;
			public bool doge = false;
			public bool mianyi = false;
			public bool kezhi = false;
			public int realRecover;
			public string damageText;
			public string damageSkin;
			public bool repeat;
			public string bufferIamge;
			public int targetId;

			public string ImpactId;

			// 表现用
			public AnimParamBase BaseBattleImpactAnimParam;
			public BattleUnitRecoverAnimParam
				MBattleUnitRecoverAnimParam;

			// 表现用
			public BattleUnitHurtAnimParam
				MBattleUnitHurtAnimParam;

			public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;

			public AnimParamBase sameShowParam;

			public BattleUnitDeadAnimParam dead;

			public AnimParamBase cellAtkAddBuffLayer;


			// 表现
			public override System.Collections.IEnumerator ExecuteAnim()
			{
				// battleEnemy is null when the unit is not a BattleEnemy. In the cases that check
				// it, a non-null observerData takes precedence over the unit.
				BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(target);
				BattleEnemy battleEnemy = battleHuman as BattleEnemy;
				BattleObserverData observerData = HotSingleton<BattleManager>.Instance.battleInfo
					.GetObserver(observer);

				switch (type)
				{
					case actionType.commonHurtMovie:
						if (observerData == null)
						{

							if (battleEnemy != null)
							{
								battleEnemy.SyncWithLogic(target);
								// The call returns a callable that the trailing () runs at once.
								// Only an enemy target plays this step; other units are skipped.
								battleEnemy.commonHurtMovie(realDamage, damage, null
									, LanguageManager.Instance.GetLanguageText(damageText)
									, damageSkin)();
							}
						}
						else
						{

							observerData.SyncWithLogicObserverData(observer);
							observerData.commonHurtMovie(realDamage, damage, null
								, LanguageManager.Instance.GetLanguageText(damageText)
								, damageSkin)();
						}

						break;

					case actionType.showHurtText:
						if (observerData == null)
						{
							// damageText is a language key, turned into display text here at play
							// time.
							battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText(damageText),
								damageSkin, repeat, null);
						}
						else
						{

							observerData.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText(damageText),
								damageSkin, repeat, null);
						}

						break;

					case actionType.showDamageUI:

						// This case ignores any observer and always draws on the unit's UI.
						battleHuman.GetUI().showDamageUI(realDamage, damage, null, bufferIamge, false, "");

						break;

					case actionType.HurtMovie:

						battleHuman.SyncWithLogic(target);
						battleHuman.HurtMovie(null);
						battleHuman.GetUI().RefreshHp(0);

						break;

					case actionType.commonHurtMovePos:
						if (observerData == null)
						{
							battleEnemy.SyncWithLogic(target);
							// Aims at the enemy's boss weak position. The observer branch below
							// falls back to the plain commonHurtMovie, which takes no position.
							battleEnemy.commonHurtMoviePos(realDamage, damage, null, battleEnemy.GetBossWeakPos()
								, LanguageManager.Instance.GetLanguageText(damageText)
								, damageSkin)();
						}
						else
						{

							observerData.SyncWithLogicObserverData(observer);
							observerData.commonHurtMovie(realDamage, damage, null
								, LanguageManager.Instance.GetLanguageText(damageText)
								, damageSkin)();
						}


						break;

					case actionType.recover:

						// Plays directly on the unit's UI, unlike ShowRecover, which runs a
						// BattleUnitRecoverAnimParam as its own coroutine.
						battleHuman.SyncWithLogic(target);
						battleHuman.GetUI().ShowWhiteColor(100f);
						battleHuman.GetUI().skillRecover(realRecover, 30f, null, "", 0f, "huixue_fnt", true);
						break;
					case actionType.ShowImpact:
						string impactid = this.ImpactId;
						AnimParamBase baseparam = this.BaseBattleImpactAnimParam;
						// A missing param only logs an error naming the impact id, and playback
						// carries on.
						if (baseparam != null)
						{
							// The nested animation is started on the battle scene and not waited
							// on, so this ExecuteAnim finishes in the same step while it runs on.
							// The same holds for every case below that calls StartCoroutine.
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene
								.StartCoroutine(baseparam.ExecuteAnim());
						}
						else
						{
							LogUtil.LogError("传入的id:" + impactid + "没有给对应的显示数据");
						}

						break;
					case actionType.ShowRecover:
						BattleUnitRecoverAnimParam
							unitRecoverAnimParam = this.MBattleUnitRecoverAnimParam;

						HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
							unitRecoverAnimParam != null
								? unitRecoverAnimParam.ExecuteAnim()
								: null);

						break;
					case actionType.ShowHurt:

						HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
							BattleHuman.BattleUnitHurtAnim(MBattleUnitHurtAnimParam));

						break;
					case actionType.ShowAddPower:

						if (this.MBattleUnitAddPowerAnimParam != null)
						{
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
								MBattleUnitAddPowerAnimParam.ExecuteAnim());
						}

						break;
					case actionType.ShowSameTimeParam:
						if (sameShowParam != null)
						{
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
								sameShowParam.ExecuteAnim());
						}

						break;

					case actionType.Dead:
						if (dead != null)
						{
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
								dead.ExecuteAnim());
						}

						break;
					case actionType.CellAtkAddBuffLayer:
						if (cellAtkAddBuffLayer != null)
						{
							HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
								cellAtkAddBuffLayer.ExecuteAnim());
						}

						break;
					default:
						// A type value outside the enum's named members throws here.
						throw new ArgumentOutOfRangeException();
				}

				// All the work above runs on the first MoveNext, after which the iterator ends.
				yield break;
			}
		}

		public List<ActionData> sameTimeActions = new List<ActionData>();

		public GeneratePowerData generatePowerData;

		/// <summary>
		/// Five-slot arrays indexed by hero.getIndex(). A position outside 0 to 4 throws
		/// IndexOutOfRangeException, and adding a hero at a taken position overwrites that slot.
		/// For example, a hero at index 2 with amount 30 fills slot 2 of all three arrays.
		/// </summary>
		public class GeneratePowerData
		{
			/// <summary>
			/// Returns a new instance on each call; nothing is pooled.
			/// </summary>
			public static GeneratePowerData Allocate()
			{
				GeneratePowerData data = new GeneratePowerData();
				return data;
			}

			public BattleUnitSnapshot[] heroSnapShotMap = new BattleUnitSnapshot[5];
			public int[] amountMap = new int[5];

			public AnimParamBase[] cellAddBuffLayerMap = new AnimParamBase[5];

			public void AddHero(BattleHero hero, int amount, AnimParamBase cellAddBuffLayer)
			{
				int pos = hero.getIndex();
				BattleUnitSnapshot snapshot = BattleUnitSnapshot.Allocate(hero);

				heroSnapShotMap[pos] = snapshot;

				amountMap[pos] = amount;
				cellAddBuffLayerMap[pos] = cellAddBuffLayer;
			}
		}

		/// <summary>
		/// Sets no target, since the ShowHurt case reads only the hurt param.
		/// </summary>
		public static ActionData ShowHurt(BattleUnitHurtAnimParam animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.ShowHurt,

				MBattleUnitHurtAnimParam = animParam,
			};

			return ret;
		}

		public static ActionData ShowRecover(AbstractBattleUnit target, BattleUnitRecoverAnimParam animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.ShowRecover,

				MBattleUnitRecoverAnimParam = animParam,

				target = BattleUnitSnapshot.Allocate(target)
			};

			return ret;
		}
		
		public static ActionData ShowAddPower(BattleUnitAddPowerAnimParam animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.ShowAddPower,

				MBattleUnitAddPowerAnimParam = animParam,

			};

			return ret;
		}

		public static ActionData ShowSameTimeParam(AnimParamBase animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.ShowSameTimeParam,
				sameShowParam = animParam,
			};

			return ret;
		}

		public static ActionData ShowCellAddBufflayer(AnimParamBase animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.CellAtkAddBuffLayer,
				cellAtkAddBuffLayer = animParam,
			};
			return ret;
		}



		/// <summary>
		/// impactId is kept so the ShowImpact case can name it in its error log when animParam is
		/// null.
		/// </summary>
		public static ActionData ShowImpact(string impactId,AnimParamBase animParam)
		{
			ActionData ret = new ActionData()
			{
				type = actionType.ShowImpact,
				ImpactId = impactId,
				BaseBattleImpactAnimParam = animParam,
				
			};

			return ret;
		}

		/// <summary>
		/// The unit and the observer are both snapshotted now. damageText and damageSkin stay null
		/// when they are omitted.
		/// </summary>
		public static ActionData commonHurtMovie(AbstractBattleUnit target, BattleObserver observer, int realDamage, int damage,
			string damageText = null,
			string damageSkin = null)
		{
			ActionData data = new ActionData()
			{
				type = actionType.commonHurtMovie,
				target = BattleUnitSnapshot.Allocate(target),
				observer = BattleObserverSnapshot.Allocate(observer),
				realDamage = realDamage,
				damage = damage,
				damageText = damageText,
				damageSkin = damageSkin,
			};

			return data;
		}

		/// <summary>
		/// Overload that passes observer as null.
		/// </summary>
		public static ActionData showHurtText(AbstractBattleUnit target, string damageText, string damageSkin, bool repeat = false)
		{
			return showHurtText(target, null, damageText, damageSkin, repeat);
		}

		public static ActionData showHurtText(AbstractBattleUnit target, BattleObserver observer, string damageText, string damageSkin, bool repeat = false)
		{
			ActionData data = new ActionData()
			{
				type = actionType.showHurtText,
				target = BattleUnitSnapshot.Allocate(target),
				observer = BattleObserverSnapshot.Allocate(observer),
				damageText = damageText,
				damageSkin = damageSkin,
				repeat = repeat,
			};

			return data;
		}

		public static ActionData showDamageUI(AbstractBattleUnit target, int realDamage, int damage,
			ActionData subData, string bufferImage)
		{
			ActionData data = new ActionData()
			{
				type = actionType.showDamageUI,
				target = BattleUnitSnapshot.Allocate(target),
				realDamage = realDamage,
				damage = damage,
				bufferIamge = bufferImage
			};

			return data;
		}

		public static ActionData HurtMovie(AbstractBattleUnit target, ActionData action)
		{
			ActionData data = new ActionData()
			{
				type = actionType.HurtMovie,
				target = BattleUnitSnapshot.Allocate(target)
			};

			return data;
		}

		public static ActionData commonHurtMovePos(AbstractBattleUnit target, BattleObserver observer, int realDamage, int damage,
			ActionData subData, int index, string damageText, string damageSkin)
		{
			ActionData data = new ActionData()
			{
				type = actionType.commonHurtMovePos,
				target = BattleUnitSnapshot.Allocate(target),
				observer = BattleObserverSnapshot.Allocate(observer),
				realDamage = realDamage,
				damage = damage,
				targetId = index,
				damageText = damageText,
				damageSkin = damageSkin,
			};

			return data;
		}

		/// <summary>
		/// realRevocer is stored as realRecover, the value the recover case shows.
		/// </summary>
		public static ActionData recover(AbstractBattleUnit target, int realRevocer)
		{
			ActionData data = new ActionData()
			{
				type = actionType.recover,
				target = BattleUnitSnapshot.Allocate(target),
				realRecover = realRevocer,
			};

			return data;
		}
		
		/// <summary>
		/// Wraps a dead param. The Dead case starts it only if it is non-null.
		/// </summary>
		public static ActionData ShowDead(BattleUnitDeadAnimParam battleUnitDeadAnimParam)
		{
			ActionData data = new ActionData()
			{
				type = actionType.Dead,
				dead = battleUnitDeadAnimParam,
			};

			return data;
		}

		public int x;
		public int y;
		public int relation;
		public bool notarget;
	}
}
