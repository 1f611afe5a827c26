/*
 * Runs the presentation side of one battle and sits between the screen, the battle model and the
 * logic event bridge. Start builds a BattleModel for the battle type, registers two notification
 * handlers, begins the first round and starts a timer that ticks the model. Hero skills go through
 * ScheduleInput, which runs one action at a time: each sends an input event to BattleRenderBridge,
 * waits for the matching output event from BattleEventCenter, plays its animation and calls
 * InputHasCompleted to release the next action. finishBattle stops the timer, locks input, waits
 * for the logic's end event, plays the win, loss or titan animation and then sends the result.
 * FreeBattle chooses the screen to return to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hot_Project;
using Hot_Project.BattleLogic;
using Spine.Unity;
using UnityEngine;

namespace Hot_Project
{
	/// <summary>
	/// Singleton that holds the state of the current battle; most members read battleInfo and
	/// _battleScene, which Start sets.
	/// </summary>
	public class BattleManager : HotSingleton<BattleManager>
	{
		/// <summary>
		/// Static hook invoked by FinishiBattleAnimFun just before the result is sent, and only
		/// while battleFinish is true.
		/// </summary>
		public static Action BattleEndAction;

		/// <summary>
		/// Built by GetBattleModel in Start and set to null by OnDestroy; canOperate, isBattleEnd
		/// and several other members dereference it without a null check.
		/// </summary>
		public BattleModel battleInfo;

		/// <summary>
		/// Set to true by finishBattle and OnDestroy, and back to false by Start and ReviveAllHero.
		/// While true it blocks skills, item and level attacks, and the enemy refresh in runBgEnd.
		/// </summary>
		public bool battleFinish;

		/// <summary>
		/// Cleared by Start and ReviveAllHero. When true, the end sequence skips the result
		/// animations, FinishBattle offers no revive, and FreeBattle jumps back to the stage
		/// chapter.
		/// </summary>
		public bool isFledBattle;

		/// <summary>
		/// Counts hero skill animations in progress. HeroSkillAttackAnim adds one on entry and
		/// removes one at its end, so overlapping animations can raise it above 1.
		/// </summary>
		public int skillComFlag;

		/// <summary>
		/// Unscaled time of the last skill action. IsSkillTimeOver compares against it for a
		/// 0.1-second debounce.
		/// </summary>
		private float _skillTime = 0f;

		public int WorldBossTotalDamage = 0;

		public int AllianceTitanTotalDamage = 0;

		/// <summary>
		/// Copied from the init info in Start. EnterBattleCollection, runBgEnd and FreeBattle read
		/// it, while the end-of-battle code reads _battleScene.GetBattleType instead.
		/// </summary>
		public int currentBattleType;

		/// <summary>
		/// Created with id 2 in Start or ReviveAllHero, but only when null. finishBattle stops it,
		/// removes id 2 and sets it to null so the next Start or revive builds a new one.
		/// </summary>
		private TimerClock timer;

		private bool m_isInBattle;

		/// <summary>
		/// Reset by Start; set only in WaitForBattleEndOutputEvent, and only when the battle was
		/// not fled.
		/// </summary>
		public bool IsBattleEnd;

		/// <summary>
		/// Reset by Start; while true, isCanSkill rejects every hero.
		/// </summary>
		public bool BattleTimeOut;

		/// <summary>
		/// 0 after Start and 1 after any ReviveAllHero; passed to the victory and failure data
		/// collection calls.
		/// </summary>
		public int IsGemRevive;

		/// <summary>
		/// Number of revives in this battle. FinishBattle clamps it to 0..4 and uses it to index
		/// the revive cost list.
		/// </summary>
		public int GemReviveNum;

		/// <summary>
		/// True only when no hero skill animation is running.
		/// </summary>
		public bool isSkillCom => skillComFlag == 0;

		/// <summary>
		/// Uses unscaled time so the debounce does not depend on Time.timeScale.
		/// </summary>
		public void UpdateSkillTime()
		{
			_skillTime = Time.unscaledTime;
		}

		/// <summary>
		/// True once more than 0.1 s has passed since UpdateSkillTime. Example: recorded at 12.00,
		/// a call at 12.05 returns false and a call at 12.11 returns true.
		/// </summary>
		public bool IsSkillTimeOver()
		{
			return Time.unscaledTime - _skillTime > 0.1f;
		}

		private void InitHeroForReplay(BattleInitInfo initInfo)
		{
			battleInfo.InitHeroForReplay(initInfo);
		}

		public void initItemsForReplay(BattleInitInfo initInfo)
		{
			battleInfo.initItemForReplay(initInfo);
		}

		/// <summary>
		/// The setter also writes the value into the global-namespace BattleManager singleton, so
		/// both flags always hold the same value.
		/// </summary>
		public bool IsInBattle
		{
			get
			{
				return m_isInBattle;
			}
			set
			{
				m_isInBattle = value;
				Singleton<global::BattleManager>.Instance.IsInBattle = value;
			}
		}
		
		public ScreenBattle BattleScene => _battleScene;

		/// <summary>
		/// Multiplier for enemy skills. Values at or below zero are stored as 1.0, so setting 0 or
		/// -2 gives 1.0 and setting 1.5 gives 1.5. Every set writes a log line.
		/// </summary>
		public double EnemySkillRate
		{
			get
			{
				return _enemySkillRate;
			}
			set
			{
				// Covers zero and negative input, which fall back to the neutral rate.
				if (value <= 0.0) {
					_enemySkillRate = 1.0;
				}
				else {
					_enemySkillRate = value;
				}

				LogUtil.LogInfo($"<color=red>当前怪物的倍率：{_enemySkillRate}</color>");
			}
		}

		/// <summary>
		/// Both collect points start at Vector2.zero, which their getters read as "not cached yet".
		/// </summary>
		public Vector2 globalMarterialCollectPoint = Vector2.zero;
		public Vector2 globalBoxCollectPoint = Vector2.zero;
		private double _enemySkillRate = 1.0;
		/// <summary>
		/// Actions waiting while m_workingAction is in progress; InputHasCompleted drains it in
		/// FIFO order.
		/// </summary>
		private Queue<Action> m_waitQueue = new Queue<Action>();
		/// <summary>
		/// Revive costs, filled lazily from the BATTLE_RELIVE_COST constant split on commas and
		/// kept for the life of the singleton.
		/// </summary>
		private List<string> costList = new List<string>();
		
		#region 背景任务线程

		/// <summary>
		/// Screen set in Start; it hosts most of the coroutines started here.
		/// </summary>
		private ScreenBattle _battleScene;

		/// <summary>
		/// Created once by InitBackThread, which Start calls. Until then AddBackGroundTask drops
		/// actions silently because of the null-conditional call.
		/// </summary>
		private BackgroundTasks _backgroundTasks = null;

		private void InitBackThread()
		{
			if (_backgroundTasks == null) {
				_backgroundTasks = new BackgroundTasks();
			}
		}

		public void AddBackGroundTask(Action action)
		{
			_backgroundTasks?.Add(action);
		}
		#endregion

		
		/// <summary>
		/// Marks the battle finished, removes the two handlers that Start and ReviveAllHero
		/// register, and clears the model's enemies and heroes before releasing it. After this,
		/// members that read battleInfo without a null check throw.
		/// </summary>
		public void OnDestroy()
		{
			battleFinish = true;
			NotificationManager.Instance.Remove("ApplicationCMD_MATCH3_RESULT", match3Result);
			NotificationManager.Instance.Remove("ApplicationCMD_BG_ROAD_END_RUN", runBgEnd);
			battleInfo.clearEnemy();
			battleInfo.clearHeros();
			battleInfo = null;
		}

		/// <summary>
		/// Linear search of the scene's item list by sn; returns the first match or null.
		/// </summary>
		public BattleItem GetBattleItemById(int id)
		{
			BattleItem result = null;
			for (int i = 0; i < _battleScene.battleItemList.Count; i++)
			{
				BattleItem battleItem = _battleScene.battleItemList[i];
				if (battleItem.sn == id)
				{
					result = battleItem;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Searches only alive heroes, so a dead hero at that position gives null.
		/// </summary>
		public BattleHeroData GetHeroDataByIndex(int index)
		{
			BattleHeroData result = null;
			List<BattleHeroData> aliveHeros = battleInfo.getAliveHeros();
			for (int i = 0; i < aliveHeros.Count; i++)
			{
				if (aliveHeros[i].GetPosition == index)
				{
					result = aliveHeros[i];
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first alive hero that passes isCanSkill and whose ManaStack rule allows a
		/// cast. ManaStack 1 casts as soon as it passes isCanSkill, ManaStack 3 needs a stack level
		/// drawn at random, and any other ManaStack value is never chosen. The draw happens again
		/// on every call, so repeated calls can give different heroes.
		/// </summary>
		public BattleHeroData getCanSkillHero()
		{
			BattleHeroData result = null;
			List<BattleHeroData> aliveHeros = battleInfo.getAliveHeros();
			for (int i = 0; i < aliveHeros.Count; i++)
			{
				if (isCanSkill(aliveHeros[i]))
				{
					if (aliveHeros[i].ManaStack == 1)
					{
						result = aliveHeros[i];
					}
					else if (aliveHeros[i].ManaStack == 3)
					{
						float curPerHp = aliveHeros[i].GetCurPerHp();
						int stackLevel = BattleHumanEx.GetStackLevel(aliveHeros[i]);
						bool canCast = false;
						// At half HP or below, the required stack is 1 or 2 with equal chance. A
						// hero at stack level 1 casts about half the time; one at level 2 always
						// casts.
						if (curPerHp <= 0.5f)
						{
							int neededStack = 1;
							if (UnityEngine.Random.Range(0, 100) < 50)
							{
								neededStack = 2;
							}
							if (stackLevel >= neededStack)
							{
								canCast = true;
							}
						}
						else
						{
							int neededStack = 2;
							if (UnityEngine.Random.Range(0, 100) < 50)
							{
								neededStack = 3;
							}
							if (stackLevel >= neededStack)
							{
								canCast = true;
							}
						}
						if (canCast)
						{
							result = aliveHeros[i];
						}
					}
					// result is set only when a hero qualifies, so the first hit ends the scan.
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Checks are ordered battle-wide first (operable, not finished, not timed out) and then
		/// per hero (control effects, full power, alive). canOperate needs battleInfo to be set.
		/// </summary>
		public bool isCanSkill(BattleHeroData hero)
		{
			if (!canOperate())
			{
				return false;
			}
			if (battleFinish)
			{
				return false;
			}
			if (BattleTimeOut)
			{
				return false;
			}
			if (hero.silence)
			{
				return false;
			}
			if (hero.sleep)
			{
				return false;
			}
			if (hero.dizziness)
			{
				return false;
			}
			// Power must be full; any value below getMaxPower blocks the skill.
			if (hero.getPower() < hero.getMaxPower())
			{
				return false;
			}
			// Checks both the dead flag and zero HP.
			if (hero.isDead() || hero.getHp() == 0L)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs one input at a time. When nothing is in progress, the action runs at once and
		/// synchronously, and it stays the working action until InputHasCompleted clears it.
		/// Otherwise it waits in the queue. Each action must lead to InputHasCompleted, as
		/// HeroSkillAttack does through WaitForSkillEvent; if it does not, later inputs never run.
		/// </summary>
		public void ScheduleInput(Action inputAction)
		{
			if (m_workingAction == null) {
				m_workingAction = inputAction;
				try
				{
					inputAction.Invoke();
				}
				catch (Exception ex)
				{
					// A throwing action is cleared so the next ScheduleInput can run immediately.
					m_workingAction = null;
					HotLog.Error(ex.Message + "\n" + ex.StackTrace);
				}
				return;
			}
			m_waitQueue.Enqueue(inputAction);
		}
		
		/// <summary>
		/// Called when an input finishes. It clears the working action and starts the next queued
		/// one.
		/// </summary>
		public void InputHasCompleted()
		{
			m_workingAction = null;
			if (m_waitQueue.Count == 0) {
				return;
			}

			// While match-3 input is locked, pending inputs are discarded instead of run later.
			if (Match3Manager.isLocked) {
				m_waitQueue.Clear();
				return;
			}
			
			Action action = m_waitQueue.Dequeue();
			m_workingAction = action;
			try
			{
				action.Invoke();
			}
			catch (Exception ex)
			{
				// A failure here also drops every remaining queued action.
				m_workingAction = null;
				m_waitQueue.Clear();
				HotLog.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Non-null while a scheduled input is in progress; ScheduleInput and InputHasCompleted are
		/// its only writers.
		/// </summary>
		private System.Action m_workingAction;


		/// <summary>
		/// Checks that both the real skill id and the hero's special skill exist in ConfSkill. It
		/// then fixes the target: type 1 with the selected enemy's position, or 0 and 0 when no
		/// enemy is selected. The input is sent through ScheduleInput.
		/// </summary>
		public void HeroSkillAttack(BattleHeroData hero)
		{
			if (battleInfo == null || hero == null)
			{
				return;
			}

			ConfSkill skill = ConfSkill.Get(hero.RealSkillId);
			ConfSkill confSkill = ConfSkill.Get(hero.confHero.specialSkill);
			if (skill == null || confSkill == null)
			{
				Log.Error($"#Battle# 技能表没有这个技能 ， 技能id： {hero.RealSkillId},{hero.confHero.specialSkill}");
				return;
			}

			int targetType = 0;
			int targetPos = 0;
			BattleEnemy selectedTarget = battleInfo.getSelectedTarget();
			if (selectedTarget != null)
			{
				targetType = 1;
				targetPos = selectedTarget.GetPosition;
			}

			// The queued action sends the use-skill input stamped with the current battle time and
			// wave, then starts WaitForSkillEvent, which ends with InputHasCompleted.
			ScheduleInput(delegate
			{
				HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleUseSkillInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount)
				{
					heroPos = hero.GetPosition,
					targetType = targetType,
					targetPos = targetPos
				});
				// The skill animation runs only after the logic answers, not when the input is
				// sent.
				_battleScene.StartCoroutine(WaitForSkillEvent());
			});
			
		}

		/// <summary>
		/// Each guard ends the call silently. The item attack is refused when the battle cannot be
		/// operated, is finished, the item is not usable, the debounce is active, auto battle is
		/// on, or the round is ending quickly.
		/// </summary>
		public void itemSkillAttack(BattleItem it)
		{
			if (it == null)
				return;
			
			if (!canOperate())
				return;
			
			if (battleFinish)
				return;
			
			if (!it.canUse())
				return;
			
			if (!IsSkillTimeOver())
				return;
			
			if (Match3Manager.isAutoBattle)
				return;
			
			if (battleInfo.IsRoundOverQuickly())
				return;
			
			// The debounce is recorded before the aim coroutine starts, so a second tap within 0.1
			// s is refused.
			UpdateSkillTime();
			_battleScene.StartCoroutine(battleInfo.ItemSkillAttackAim(it, delegate
			{
			}));
		}

		/// <summary>
		/// Same guards as itemSkillAttack, without the item check, before starting the level skill
		/// aim.
		/// </summary>
		public void levelSkillAttack()
		{
			if (!canOperate())
				return;
			
			if (battleFinish)
				return;

			if (!IsSkillTimeOver())
				return;
			
			if (Match3Manager.isAutoBattle)
				return;
			
			if (battleInfo.IsRoundOverQuickly())
				return;
			
			UpdateSkillTime();
			_battleScene.StartCoroutine(battleInfo.LevelSkillAttackAim());
		}

		/// <summary>
		/// Does nothing after the battle is finished or while it cannot be operated; otherwise it
		/// starts the request-and-wait coroutine.
		/// </summary>
		public void syncHeroBreakTaskData(Action<object> syncCallBack)
		{
			if (!canOperate())
				return;
			
			if (battleFinish)
				return;
			_battleScene.StartCoroutine(SyncHeroBreakTaskAnimImp(syncCallBack));
		}

		/// <summary>
		/// Fetches the HeroBreakTask consumer, sends the input, then waits for the response. The
		/// callback runs only when the event, its param and the callback are all non-null.
		/// </summary>
		private IEnumerator SyncHeroBreakTaskAnimImp(Action<object> syncCallBack)
		{
			BattleOutputEventConsumer outputEventConsumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.HeroBreakTask);
			HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleHeroBreakTaskInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount));
			yield return outputEventConsumer.WaitItor("BattleHeroBreakTaskInputEvent");
			BattleHeroBreakTaskOutputEvent battleHeroBreakTaskOutputEvent = outputEventConsumer.DequeueFirst() as BattleHeroBreakTaskOutputEvent;
			if (battleHeroBreakTaskOutputEvent != null && battleHeroBreakTaskOutputEvent.param != null && syncCallBack != null)
			{
				syncCallBack.Invoke(battleHeroBreakTaskOutputEvent.param);
			}
		}

		/// <summary>
		/// Timer update handler that ticks the model and then lets OutEventImmediateManager process
		/// it. It does nothing once OnDestroy has released the model.
		/// </summary>
		private void timerFunc(float a)
		{
			if (battleInfo != null)
			{
				battleInfo.tick();
				HotSingleton<OutEventImmediateManager>.Instance.OnUpdate(battleInfo);
			}
		}

		/// <summary>
		/// Handler for ApplicationCMD_MATCH3_RESULT; the payload must be the Hashtable that
		/// Match3ResultAnim expects.
		/// </summary>
		public void match3Result(object d)
		{
			Match3ResultAnim(d);
		}

		public void match3End()
		{
			battleInfo.resultEnd();
		}

		/// <summary>
		/// Returns null for every argument, so callers receive no callback.
		/// </summary>
		public Action RoundRealmDeadSkill(bool whichRound, bool isRoundEnd)
		{
			return null;
		}

		public void enemyRoundEnd()
		{
		}

		/// <summary>
		/// True when the current wave equals the total wave count, or when the battle is already
		/// finished.
		/// </summary>
		public bool isBattleEnd()
		{
			return battleInfo.waveAmount == battleInfo.waveAmountTotal || battleFinish;
		}

		public bool isBattleEndQuickly()
		{
			return battleInfo.IsRoundOverQuickly() && isBattleEnd();
		}

		/// <summary>
		/// When a fled battle is on its last wave and the round is ending quickly, the flag is
		/// forced to true before it is sent. Nothing happens unless battleFinish is set.
		/// </summary>
		private void FinishiBattleAnimFun(bool booll)
		{
			if (isFledBattle && battleInfo.waveAmount == battleInfo.waveAmountTotal && battleInfo.IsRoundOverQuickly())
			{
				booll = true;
			}
			if (battleFinish)
			{
				if (BattleEndAction != null)
				{
					BattleEndAction();
				}
				// Runs on RunTimer rather than the battle screen.
				RunTimer.Instance.StartCoroutine(SendBattleResultEndIEnumerator(booll));
			}
		}
		/// <summary>
		/// Waits while battle logic is still running, but for no more than 0.45 s of real time,
		/// then sends the result. Example: if logic stops after 0.2 s the result goes then; if it
		/// is still running at 0.45 s the result is sent anyway.
		/// </summary>
		private IEnumerator SendBattleResultEndIEnumerator(bool booll)
		{
			var startTime = Time.realtimeSinceStartup;
			while (BattleLogicManager.Instance.IsRunning) {
				if (Time.realtimeSinceStartup - startTime >= 0.45f)
					break;
				yield return null;
			}

			HotSingleton<BattleServerModel>.Instance.SendBattleResultEnd(true, booll, SysModel.HighestCombo, HotSingleton<QuestMapModel>.Instance.CurQuestId);
		}

		/// <summary>
		/// Ordering matters. The timer stops first so the model is no longer ticked. Input is
		/// locked and battleFinish set before the handlers are removed, and only then is the logic
		/// asked for the end event.
		/// </summary>
		public void finishBattle(bool isWin, Action finishBattleCallBack = null)
		{
			if (timer != null)
			{
				timer.Stop();
				// Id 2 is the same id Start and ReviveAllHero pass to TimerManager.Add.
				TimerManager.Remove(2);
				timer = null;
			}
			// In replays the caller's win value is stored immediately, before the logic answers.
			if (ScreenBattle.IsReplay)
			{
				HotSingleton<BattleServerModel>.Instance.SetBattleResultWin4Replay(isWin);
			}
			Match3Manager.isLocked = true;
			battleFinish = true;
			NotificationManager.Instance.Remove("ApplicationCMD_MATCH3_RESULT", match3Result);
			NotificationManager.Instance.Remove("ApplicationCMD_BG_ROAD_END_RUN", runBgEnd);
			_battleScene.StartCoroutine(WaitForBattleEndOutputEvent(isWin,finishBattleCallBack));
		
		
		}

		/// <summary>
		/// Sends the BattleEnd input and waits for the logic's answer. The answer's IsWin replaces
		/// the isWin passed in. It stores per-type results, then plays the end animation whose
		/// callback sends the result. For a fled battle it jumps straight to FinishiBattleAnimFun
		/// and returns, so it sets no IsBattleEnd, sends no notifications and never invokes
		/// finishBattleCallBack.
		/// </summary>
		private IEnumerator WaitForBattleEndOutputEvent(bool isWin, Action finishBattleCallBack)
		{
			BattleOutputEventConsumer outputEventConsumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.BattleEnd);
			HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleEndInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount));
			yield return outputEventConsumer.WaitItor("BattleEndInputEvent");
			// The wave is reported only if OnDestroy has not cleared the model while this was
			// waiting.
			if (battleInfo != null)
			{
				HotSingleton<BattleServerModel>.Instance.UpdateBattleWaveEnd(battleInfo.waveAmount);
			}
			BattleEndOutputEvent battleEndOutputEvent = outputEventConsumer.DequeueFirst() as BattleEndOutputEvent;
			if (battleEndOutputEvent != null)
			{
				isWin = battleEndOutputEvent.IsWin;
				int battleType = _battleScene.GetBattleType;
				// Only titan, world boss, month race and stage battles store extra end data; PVP,
				// activity levels and other types store nothing.
				switch (battleType)
				{
				case BattleType.PVP:
				case BattleType.QUEST_ACTIVITY_LEVEL:
					break;
				case BattleType.ALLIANCE_TITAN:
					HotSingleton<BattleServerModel>.Instance.SetBossHp(battleEndOutputEvent.TitanCurrentHp);
					break;
				case BattleType.WORLDBOSS_BATTLE:
					HotSingleton<BattleServerModel>.Instance.SetWorldBossDamage(battleEndOutputEvent.Damage);
					break;
				case BattleType.QUEST_MONTH_RACE:
					HotSingleton<BattleServerModel>.Instance.SetHeroesHp(battleEndOutputEvent.BattleUnitIds, battleEndOutputEvent.BattleUnitHp);
					break;
				case BattleType.STAGE_LEVEL:
					HotSingleton<BattleServerModel>.Instance.ClearBreakTaskAnimParam();
					// Break-task animation data is cleared first, so a battle without any leaves
					// no stale value behind.
					if (battleEndOutputEvent.BreakTaskAnimParam != null)
					{
						HotSingleton<BattleServerModel>.Instance.SetHeroBreakTaskAnim(battleEndOutputEvent.BreakTaskAnimParam);
					}
					break;
				}
			}
			bool playTitanAnim = _battleScene.GetBattleType == BattleType.ALLIANCE_TITAN || _battleScene.GetBattleType == BattleType.WORLDBOSS_BATTLE;
			if (HotSingleton<BattleManager>.Instance.isFledBattle)
			{
				FinishiBattleAnimFun(isWin);
				yield break;
			}
			IsBattleEnd = true;
			// Titan and world boss battles always show the titan animation, win or lose, and skip
			// data collection.
			if (playTitanAnim)
			{
				SoundManager.Instance.PlaySound(4);
				MatchEffectManager.ShowTitanAnim(delegate
				{
					FinishiBattleAnimFun(isWin);
				});
			}
			else if (isWin)
			{
				SoundManager.Instance.PlaySound(4);
				MatchEffectManager.ShowVictoryAnim(delegate
				{
					FinishiBattleAnimFun(true);
				});
				BattleEndDataCollection(isWin);
			}
			else
			{
				SoundManager.Instance.PlaySound(5);
				MatchEffectManager.ShowDefailAnim(delegate
				{
					FinishiBattleAnimFun(false);
				});
				BattleEndDataCollection(isWin);
			}
			
			NotificationManager.Instance.Notify("ApplicationCMD_STOP_PVP_BATTLE_UPDATE");
			NotificationManager.Instance.Notify("ApplicationCMD_STOP_TITAN_BATTLE_UPDATE");
			// Replays unlock match-3 input 10 seconds after the end sequence starts.
			if (ScreenBattle.IsReplay)
			{
				UnityUtil.SetTimeOut(10f, delegate
				{
					Match3Manager.isLocked = false;
				});
			}
			if (finishBattleCallBack != null)
			{
				finishBattleCallBack();
			}
		}

		/// <summary>
		/// For a month race that was not fled, it shows the revive offer and defers callback to
		/// that window, returning true. In all other cases it runs callback at once and returns
		/// false. Cost index example: GemReviveNum 0 uses costList[0], 2 uses costList[2], 7 is
		/// clamped to costList[4]. The constant needs enough entries for the clamped index.
		/// </summary>
		private bool FinishBattle(Action callback)
		{
			if (!HotSingleton<BattleManager>.Instance.isFledBattle)
			{
				if (_battleScene.GetBattleType == BattleType.QUEST_MONTH_RACE)
				{
					if (costList.Count <= 0)
					{
						costList = ConfConstants.Get("BATTLE_RELIVE_COST").value.Split(',').ToList();
					}
					int num = (GemReviveNum < 4) ? GemReviveNum : 4;
					num = ((num <= 0) ? 0 : num);
					int num2 = int.Parse(costList[num]);
					WindowTokTwiceNotarize(num2, callback);
					return true;
				}
			}
			callback();
			return false;
		}

		/// <summary>
		/// Revive prompt. Close and Cancel hide it and run callback. Notarize opens a second
		/// confirm whose close reopens this prompt and whose confirm sends CSResurrectBattle
		/// without running callback. Shop reopens the prompt when the shop closes.
		/// </summary>
		private void WindowTokTwiceNotarize(int tokenNum, Action callback)
		{
			WindowManager.ShowWindow(WindowID.WindowID_ScTokTwiceNotarize, new Window_TokTwiceNotarizeScript.Param
			{
				TitleID = "event_quest_defeated_title",
				InfoID = LanguageManager.Instance.GetLanguageText("event_quest_defeated_desc"),
				CancelID = "battle_report_lose_btn_001",
				NotarizeID = "battle_report_lose_btn_002",
				TokenIcon = "icon_resource_gem",
				TokenNum = tokenNum,
				CloseAc = delegate
				{
					WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
					callback();
				},
				CancelAc = delegate
				{
					WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
					callback();
				},
				IsGoHeroList = false,
				NotarizeAc = delegate
				{
					WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
					{
						Action_Close = delegate
						{
							WindowTokTwiceNotarize(tokenNum, callback);
						},
						Action_Confirm = delegate
						{
							WindowManager.HideWindow(WindowID.WindowID_ScTokTwiceNotarize);
							Functions.Net.Send(new msg.CSResurrectBattle(), true);
						},
						NeedGemNum = tokenNum
					}, null, -1, AlignType.Default);
				},
				ShopAc = delegate
				{
					WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
					{
						OpenShopType = OpenShopType.Gem,
						CloseCallBack = delegate
						{
							WindowTokTwiceNotarize(tokenNum, callback);
						}
					}, null, -1, AlignType.Default);
				}
			}, null, -1, AlignType.Default);
		}

		/// <summary>
		/// Records victory or failure analytics. Stage-like types use the level's mission data and
		/// record only positive ids. Newbie and activity levels use ConfActiveInfo quest data.
		/// Month race and family quest reach the ConfActiveInfo lookup but match neither branch, so
		/// they record nothing. A fled battle records nothing.
		/// </summary>
		private void BattleEndDataCollection(bool booll)
		{
			if (!HotSingleton<BattleManager>.Instance.isFledBattle)
			{
				if (_battleScene.GetBattleType != BattleType.QUEST_ACTIVITY_LEVEL && _battleScene.GetBattleType != BattleType.QUEST_MONTH_RACE && _battleScene.GetBattleType != BattleType.FAMILY_QUEST)
				{
					if (_battleScene.GetBattleType != BattleType.NEWBIE_BATTLE)
					{
						LevelInfo levelInfo = Singleton<WorldMapModel>.Instance.GetLevelInfo(_battleScene.GetLevelId);
						if (levelInfo != null)
						{
							if (booll)
							{
								// A null level config counts as 0, so nothing is recorded.
								if (((levelInfo.ConfLevelInfo != null) ? levelInfo.ConfLevelInfo.victoryMissionData : 0) > 0)
								{
									Singleton<DataCollectionManager>.Instance.VictoryMissionDataCollection(levelInfo.ConfLevelInfo.victoryMissionData, IsGemRevive, levelInfo.ConfLevelInfo.sn);
								}
							}
							else if (((levelInfo.ConfLevelInfo != null) ? levelInfo.ConfLevelInfo.failedMissionData : 0) > 0)
							{
								Singleton<DataCollectionManager>.Instance.FailedMissionDataCollection(levelInfo.ConfLevelInfo.failedMissionData, IsGemRevive, levelInfo.ConfLevelInfo.sn);
							}
						}
						return;
					}
				}
				ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(_battleScene.GetLevelId);
				if (confActiveInfo != null)
				{
					if (_battleScene.GetBattleType == BattleType.QUEST_ACTIVITY_LEVEL || _battleScene.GetBattleType == BattleType.NEWBIE_BATTLE)
					{
						if (booll)
						{
							int victoryQuestData = confActiveInfo.victoryQuestData;
							Singleton<DataCollectionManager>.Instance.VictoryQuestDataCollection(victoryQuestData, IsGemRevive, _battleScene.GetLevelId);
						}
						else
						{
							int failedQuestData = confActiveInfo.failedQuestData;
							Singleton<DataCollectionManager>.Instance.FailedQuestDataCollection(failedQuestData, IsGemRevive, _battleScene.GetLevelId);
						}
					}
				}
			}
		}

		public void AddMoveTroop(CommonAttackItem item)
		{
			if (battleInfo != null)
			{
				battleInfo.CurMoveTroopList.Add(item);
			}
		}

		/// <summary>
		/// Removes the item only if the model exists and the list contains it.
		/// </summary>
		public void RemoveMoveTroop(CommonAttackItem item)
		{
			if (battleInfo != null && battleInfo.CurMoveTroopList.Contains(item))
			{
				battleInfo.CurMoveTroopList.Remove(item);
			}
		}

		/// <summary>
		/// Delegates to the model's waiting state; it needs battleInfo to be set.
		/// </summary>
		public bool canOperate()
		{
			return battleInfo.isWaitingResult();
		}

		/// <summary>
		/// Handler for the end of the background scroll. It refreshes enemies unless the battle is
		/// finished, and for world boss battles it also plays the boss init animation taken from
		/// Match3Manager.InitEvent.
		/// </summary>
		private void runBgEnd()
		{
			HotLog.Info("背景动画滚动完成，执行回调");
			if (battleInfo != null)
			{
				if (!battleFinish)
				{
					battleInfo.refreshEnemy();
					if (currentBattleType == BattleType.WORLDBOSS_BATTLE)
					{
						BMBattleWorldBossInitLogicAnimParam bMWorldBossInitLogicAnimParam = Match3Manager.InitEvent.beginRoundAnimParam.refreshEnemyAnimParam.BMWorldBossInitLogicAnimParam;
						if (bMWorldBossInitLogicAnimParam != null)
						{
							battleInfo.battleScene.StartCoroutine(bMWorldBossInitLogicAnimParam.ExecuteAnim());
						}
					}
				}
			}
		}

		/// <summary>
		/// Caches the screen's material position on first use. If that position is itself zero, it
		/// is read again on every call.
		/// </summary>
		public Vector2 getMarterialPoint()
		{
			if (globalMarterialCollectPoint.Equals(Vector2.zero))
			{
				globalMarterialCollectPoint = _battleScene.material.position;
			}
			return globalMarterialCollectPoint;
		}

		public Vector2 getBoxPoint()
		{
			if (globalBoxCollectPoint.Equals(Vector2.zero))
			{
				globalBoxCollectPoint = _battleScene.box.position;
			}
			return globalBoxCollectPoint;
		}

		public bool isBattleFinish()
		{
			return battleFinish;
		}

		/// <summary>
		/// Computed on each access from the model.
		/// </summary>
		public List<BattleEnemy> aliveEnemys => battleInfo.getAliveEnemies();

		/// <summary>
		/// Returns the alive enemy at pos, or null when none is there.
		/// </summary>
		public BattleEnemy GetAliveEnemyByPos(int pos)
		{
			BattleEnemy result = null;
			List<BattleEnemy> aliveEnemies = battleInfo.getAliveEnemies();
			for (int i = 0; i < aliveEnemies.Count; i++)
			{
				if (aliveEnemies[i].GetPosition == pos)
				{
					result = aliveEnemies[i];
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// True only when the model's SuperElement value is 0.
		/// </summary>
		public bool IsCanSpecialElement()
		{
			return battleInfo.SuperElement == 0;
		}

		/// <summary>
		/// Revives after a defeat. It re-registers the handlers finishBattle removed, recreates the
		/// timer, and clears the end flags. It sends the revive input with isNewWave 1 when every
		/// enemy is dead, revives heroes locally, and 0.5 s later begins a round with that same
		/// flag.
		/// </summary>
		public void ReviveAllHero()
		{
			IsGemRevive = 1;
			GemReviveNum++;
			NotificationManager.Instance.Add("ApplicationCMD_MATCH3_RESULT", match3Result);
			NotificationManager.Instance.Add("ApplicationCMD_BG_ROAD_END_RUN", runBgEnd);
			if (timer == null)
			{
				timer = TimerManager.Add(2, 6000f, -1f, 1, 60);
				timer.OnUpdate += timerFunc;
			}
			IsInBattle = true;
			isFledBattle = false;
			skillComFlag = 0;
			battleFinish = false;
			// Read before the revive input is sent, so the input and the delayed beginRound get
			// the same value.
			bool isAllEnemyDead = HotSingleton<BattleManager>.Instance.battleInfo.IsAllEnemyDead();
			HotSingleton<BattleRenderBridge>.Instance.AddInput(new BattleReviveAllHeroInputEvent(HotSingleton<BattleServerModel>.Instance.GetCurBattleTime(), HotSingleton<BattleManager>.Instance.battleInfo.waveAmount)
			{
				isNewWave = (isAllEnemyDead ? 1 : 0)
			});
			battleInfo.ReviveAllHero();
			TimeUtil.SetTimeOut(0.5f, delegate
			{
				battleInfo.beginRound(isAllEnemyDead);
			});
		}

		public Action CheckRealMSkill2_ClearBuff()
		{
			if (battleInfo != null)
			{
				return battleInfo.CheckRealMSkill2_ClearBuff();
			}
			return null;
		}

		/// <summary>
		/// Returns the model's RefreshBuffUI callback only when clearing the dead human's realm
		/// buff reports a change; otherwise it returns null.
		/// </summary>
		public Action CheckRealMSkill2_ClearBuff(BattleHuman human)
		{
			if (battleInfo != null)
			{
				bool isClear = battleInfo.ClearRealmBuff_Dead(human);
				if (isClear)
				{
					return battleInfo.RefreshBuffUI;
				}
			}
			return null;
		}

		/// <summary>
		/// Appends deferred effects to the caller's list. A clear-buff effect is added only when a
		/// callback exists; the round-dead effect is added every time.
		/// </summary>
		public void CheckRealmSkill(ref List<Action> effects)
		{
			Action ClearBuffCallBack = HotSingleton<BattleManager>.Instance.CheckRealMSkill2_ClearBuff();
			if (ClearBuffCallBack != null)
			{
				effects.Add(delegate
				{
					EventHelper.Instance.Do(ClearBuffCallBack);
				});
			}
			Action roundDeadCallBack = RoundRealmDeadSkill(false, false);
			effects.Add(delegate
			{
				EventHelper.Instance.Do(roundDeadCallBack);
			});
		}

		/// <summary>
		/// Records entry analytics. Types other than activity, month race, newbie and new PVE use
		/// the level config: the first-entry id only when the server model reports a first entry,
		/// and each id only if positive. The remaining types use ConfActiveInfo ids and skip
		/// everything when that config is missing.
		/// </summary>
		private void EnterBattleCollection(int levelId)
		{
			if (currentBattleType != BattleType.QUEST_ACTIVITY_LEVEL && currentBattleType != BattleType.QUEST_MONTH_RACE && currentBattleType != BattleType.NEWBIE_BATTLE && currentBattleType != BattleType.NEW_PVE_BATTLE)
			{
				LevelInfo levelInfo = Singleton<WorldMapModel>.Instance.GetLevelInfo(levelId);
				if (levelInfo != null)
				{
					if (HotSingleton<BattleServerModel>.Instance.IsFrist)
					{
						int firstEnterBattleData = levelInfo.ConfLevelInfo.firstEnterBattleData;
						if (firstEnterBattleData > 0)
						{
							Singleton<DataCollectionManager>.Instance.FirstEnterBattleCollection(firstEnterBattleData);
						}
					}
					int enterBattleData = levelInfo.ConfLevelInfo.enterBattleData;
					if (enterBattleData > 0)
					{
						Singleton<DataCollectionManager>.Instance.EnterBattleCollection(enterBattleData, levelId);
					}
				}
				return;
			}
			ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
			int activeFirstEnterData = 0;
			int activeEnterData = 0;
			if (confActiveInfo != null)
			{
				activeFirstEnterData = confActiveInfo.firstEnterBattleData;
				activeEnterData = confActiveInfo.enterBattleData;
				if (currentBattleType == BattleType.QUEST_ACTIVITY_LEVEL)
				{
					Singleton<DataCollectionManager>.Instance.QuestFirstEnterBattleCollection(activeFirstEnterData, levelId);
					Singleton<DataCollectionManager>.Instance.QuestEnterBattleCollection(activeEnterData, levelId);
				}
				else if (currentBattleType == BattleType.QUEST_MONTH_RACE)
				{
					Singleton<DataCollectionManager>.Instance.EQuestFirstEnterBattleCollection(activeFirstEnterData, levelId);
					Singleton<DataCollectionManager>.Instance.EQuestEnterBattleCollection(activeEnterData, levelId);
				}
				else if (currentBattleType == BattleType.FAMILY_QUEST)
				{
					Singleton<DataCollectionManager>.Instance.EQuestFirstEnterBattleCollection(activeFirstEnterData, levelId);
					Singleton<DataCollectionManager>.Instance.EQuestEnterBattleCollection(activeEnterData, levelId);
				}
				else if (currentBattleType == BattleType.NEWBIE_BATTLE)
				{
					Singleton<DataCollectionManager>.Instance.EQuestFirstEnterBattleCollection(activeFirstEnterData, levelId);
					Singleton<DataCollectionManager>.Instance.EQuestEnterBattleCollection(activeEnterData, levelId);
				}
				else if (currentBattleType == BattleType.NEW_PVE_BATTLE)
				{
					Singleton<DataCollectionManager>.Instance.EQuestFirstEnterBattleCollection(activeFirstEnterData, levelId);
					Singleton<DataCollectionManager>.Instance.EQuestEnterBattleCollection(activeEnterData, levelId);
				}
			}
		}

		/// <summary>
		/// Static helper that does nothing when the singleton has no model.
		/// </summary>
		public static void ClearTap()
		{
			HotSingleton<BattleManager>.Instance.battleInfo?.clearTap();
		}

		/// <summary>
		/// Picks the screen to return to after a battle, from currentBattleType and the quest
		/// models. A stage level moves only when fled, jumping to its chapter map. Types with no
		/// branch, and activity quests that were not fled, stay where they are.
		/// </summary>
		public void FreeBattle(int levelId)
		{
			int questId = HotSingleton<QuestMapModel>.Instance.CurQuestId;
			if (currentBattleType == BattleType.STAGE_LEVEL)
			{
				if (HotSingleton<BattleManager>.Instance.isFledBattle)
				{
					int chapterId = Singleton<WorldMapModel>.Instance.GetLevelInfo(levelId).ChapterId;
					Singleton<JumpManager>.Instance.JumpMapChapter(chapterId);
				}
				return;
			}
			if (currentBattleType == BattleType.PVP)
			{
				ScreenManager.HideScreen(ScreenID.Battle);
				WindowManager.ShowWindow(WindowID.WindowID_Pvp_BattleResult, new Window_PvpBattleResultScript.Param
				{
					isLoading = true
				});
				return;
			}
			if (currentBattleType == BattleType.MINE_BATTLE)
			{
				// The mine list is requested before leaving, whichever screen follows.
				Singleton<MineBattleModel>.Instance.RequestMineInfo(Singleton<MineBattleModel>.Instance.mineListCurPage, false, true, true);
				if (Singleton<MineBattleModel>.Instance.IsMineWarSwitch)
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
					return;
				}
				// Mine battle type 1 opens the mine screen with argument 2, and type 2 with
				// argument 1.
				if (Singleton<MineBattleModel>.Instance.mineBattleType == 1)
				{
					Singleton<JumpManager>.Instance.EnterQuestMineBattleScreen(false, true, 2);
					return;
				}
				if (Singleton<MineBattleModel>.Instance.mineBattleType == 2)
				{
					Singleton<JumpManager>.Instance.EnterQuestMineBattleScreen(false, true, 1);
					return;
				}
				return;
			}
			if (currentBattleType == BattleType.ALLIANCE_TITAN)
			{
				// Home is the fallback for any titan back-screen other than the world map.
				if (Singleton<AllianceModel>.Instance.TitanBackScreenId == ScreenID.Home)
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, false);
				}
				else if (Singleton<AllianceModel>.Instance.TitanBackScreenId == ScreenID.WorldMap)
				{
					Singleton<JumpManager>.Instance.EnterMapS1Screen(false, 0, false, false);
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, false);
				}
				return;
			}
			if (currentBattleType == BattleType.WORLDBOSS_BATTLE)
			{
				Singleton<JumpManager>.Instance.EnterHomeScreen(true, false);
				return;
			}
			if (currentBattleType == BattleType.ALLIANCE_BATTLE)
			{
				if (Singleton<AllianceModel>.Instance.HasLeague)
				{
					ScreenManager.ShowScreen(7, new Screen_AllianceWarMap.Param
					{
						ScreenId = Singleton<AllianceModel>.Instance.WarBackScreenId,
						IsBattle = true
					});
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
				}
				return;
			}
			if (currentBattleType == BattleType.QUEST_ACTIVITY_LEVEL || currentBattleType == BattleType.NEWBIE_BATTLE)
			{
				if (currentBattleType == BattleType.NEWBIE_BATTLE)
				{
					// Newbie battles take the quest id from NewbieQuestId instead of CurQuestId.
					questId = HotSingleton<QuestMapModel>.Instance.NewbieQuestId;
				}
				QuestInfo questInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(questId);
				if (questInfo != null)
				{
					// For these quest types a normal finish stays put, while a fled battle jumps
					// straight back into the same quest level.
					if (questInfo.MainType == QuestMainType.ActiveLevel || questInfo.MainType == QuestMainType.Season || questInfo.MainType == QuestMainType.SuperElement || questInfo.MainType == QuestMainType.SpecialGem)
					{
						if (!HotSingleton<BattleManager>.Instance.isFledBattle)
						{
							return;
						}
						Singleton<JumpManager>.Instance.Jump(eJumpType.Battle, questId, levelId, false);
						return;
					}
				}
				// Anniversary quests reopen their info window at the level's difficulty. When the
				// level info is missing, or the quest is of some other type, the player goes home.
				if (questInfo != null && questInfo.MainType == QuestMainType.AnniversaryQuest)
				{
					QuestLevelInfo questLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(levelId);
					if (questLevelInfo != null)
					{
						Singleton<JumpManager>.Instance.EnterQuestScreen(false, 0);
						WindowManager.ShowWindow(HotWindowType.Window_AnniversaryQuestInfo, new Window_AnniversaryQuestInfoScript.Param
						{
							QuestInfo = questInfo,
							Difficulty = questLevelInfo.Difficult
						});
					}
					else
					{
						Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
					}
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
				}
				return;
			}
			if (currentBattleType == BattleType.QUEST_MONTH_RACE)
			{
				QuestInfo monthRaceQuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(questId);
				if (monthRaceQuestInfo != null && monthRaceQuestInfo.MainType == QuestMainType.MonthRace)
				{
					Singleton<JumpManager>.Instance.EnterQuestScreen(false, 0);
					WindowManager.ShowWindow(WindowID.WindowID_MonthRaceInfo, monthRaceQuestInfo);
					Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.MonthRaceRank);
					Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.MonthRaceReward);
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
				}
				return;
			}
			if (currentBattleType == BattleType.FAMILY_QUEST)
			{
				QuestInfo familyQuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(questId);
				if (familyQuestInfo != null && familyQuestInfo.MainType == QuestMainType.FamilyQuest)
				{
					Singleton<JumpManager>.Instance.EnterQuestScreen(false, 0);
					WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestInfo, familyQuestInfo);
					Singleton<MessageQueueManager>.Instance.CheckMessageQueue(901);
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
				}
				return;
			}
			if (currentBattleType == BattleType.NEW_PVE_BATTLE)
			{
				QuestInfo newPveQuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(questId);
				if (newPveQuestInfo != null && newPveQuestInfo.MainType == QuestMainType.NewPVE)
				{
					Singleton<JumpManager>.Instance.EnterQuestScreen(false, 0);
					// The active config's stageSE is copied into the quest info before the window
					// opens with it.
					ConfActiveInfo confActiveInfo = ConfActiveInfo.Get(levelId);
					if (confActiveInfo != null)
					{
						newPveQuestInfo.tempIndex = confActiveInfo.stageSE;
					}
					WindowManager.ShowWindow(7001, newPveQuestInfo);
				}
				else
				{
					Singleton<JumpManager>.Instance.EnterHomeScreen(false, true);
				}
			}
		}
		public static void LogInfo(object param)
		{
			BattleModel.LogInfo(param);
		}

		/// <summary>
		/// Unpacks the ApplicationCMD_MATCH3_RESULT payload. isLastAttack is the inverse of
		/// iscombonext. It ends the match-3 result in the model before starting the common attack
		/// animation. The casts throw if a key is missing or has another type.
		/// </summary>
		public void Match3ResultAnim(object d)
		{
			var param = (Hashtable)d;

			var anim = (BMMatch3ResultAnimParam)param["match3ResultAnimParam"];
			bool isLastAttack = !(bool)param["iscombonext"];
			
			if (isLastAttack)
			{
				HotLog.Info("本次为结束攻击，攻击完成后进入下一回合");
			}

			match3End();
			
			battleInfo.CommonActtackAnim(
				(List<MatchFightData>)param["sl"], 
				isLastAttack, 
				(int)param["comboNum"], 
				(Dictionary<int, MoveTeam>)param["moveDic"], 
				(Dictionary<int, MoveTeam>)param["removePreDic"], anim
				);
		}
		
		/// <summary>
		/// Thin lookups that map a logic snapshot or position to its view-side object through the
		/// model.
		/// </summary>
		public SkillPoint GetSkillPoint(BattleUnitSnapshot snapshot)
		{
			return battleInfo.GetSkillPoint(snapshot);
		}        
		public BattleHuman GetBattleHuman(BattleUnitSnapshot snapshot)
		{
			return battleInfo.GetBattleHuman(snapshot);
		}        
		public BattleHuman GetBattleHuman(BattleUnitPos humanPos)
		{
			return battleInfo.GetBattleHuman(humanPos);
		}

		/// <summary>
		/// Waits for the SkillUse output event. On success it plays the skill animation without
		/// waiting for it. On failure it syncs the caster to the logic snapshot and redraws its
		/// power bar. InputHasCompleted runs in every case, including when no event arrives.
		/// </summary>
		private IEnumerator WaitForSkillEvent()
		{
			BattleOutputEventConsumer outputEventConsumer = HotSingleton<BattleEventCenter>.Instance.GetConsumer(BattleOutputEventType.SkillUse);
			yield return outputEventConsumer.WaitItor("HeroSkillAttackAnim");
			BattleUseSkillOutputEvent battleUseSkillOutputEvent = outputEventConsumer.DequeueFirst() as BattleUseSkillOutputEvent;
			if (battleUseSkillOutputEvent != null) {
				if (battleUseSkillOutputEvent.UseSkillSuccess) {
					BMHeroSkillAttackAnimParam battleMapTaskSkillHeroSkillAttackAnimParam = battleUseSkillOutputEvent.param;
					if (battleMapTaskSkillHeroSkillAttackAnimParam != null)
					{
						// Any round-end data locks input, so InputHasCompleted drops queued skills
						// instead of running them during the round change.
						if (battleMapTaskSkillHeroSkillAttackAnimParam.bMHumanRoundEndParam != null || battleMapTaskSkillHeroSkillAttackAnimParam.BMEnemyRoundEndAnimParam != null || battleMapTaskSkillHeroSkillAttackAnimParam.bMEndRoundAnimParam != null)
						{
							Match3Manager.isLocked = true;
						}
						_battleScene.StartCoroutine(HeroSkillAttackAnim(battleMapTaskSkillHeroSkillAttackAnimParam));
						yield return null;
					}
				}
				else if (battleUseSkillOutputEvent.CastBattleUnitSnapshot != null)
				{
					BattleHuman battleHuman = GetBattleHuman(battleUseSkillOutputEvent.CastBattleUnitSnapshot);
					if (battleHuman != null)
					{
						battleHuman.SyncWithLogic(battleUseSkillOutputEvent.CastBattleUnitSnapshot);
						BattleHeroData battleHeroData = battleHuman as BattleHeroData;
						if (battleHeroData != null)
						{
							BattleHero battleHero = battleHeroData.GetUI() as BattleHero;
							if (battleHero != null)
							{
								battleHero.RefreshPowerView();
							}
						}
					}
				}
			}
			InputHasCompleted();
		}

		/// <summary>
		/// Plays one hero skill in order: clear the caster's power, play the totem and attack
		/// movie, run the effect, then any debuff trigger, one queued buff sync, a 1 s pause if the
		/// round is over, and finally the human, enemy and round-end animations.
		/// </summary>
		public IEnumerator HeroSkillAttackAnim(BMHeroSkillAttackAnimParam skillAttackAnimParam)
		{
			BattleHuman battleHuman = GetBattleHuman(skillAttackAnimParam.battleSkillDoEffectAnimParam.origin);
			if (battleHuman != null)
			{
				battleHuman.clearPower();
			}
			UpdateSkillTime();
			skillComFlag++;
			if (!skillAttackAnimParam.battleSkillDoEffectAnimParam.NotShowAnim)
			{
				HeroBattleSkill oneHeroBattleSkill = HeroBattleSkill.GetOneHeroBattleSkill(skillAttackAnimParam.battleSkillDoEffectAnimParam);
				if (oneHeroBattleSkill != null)
				{
					oneHeroBattleSkill.PlayTotemAnim(oneHeroBattleSkill._selectedTarget, skillAttackAnimParam.battleSkillDoEffectAnimParam.randomSkillIndex);
					if (oneHeroBattleSkill.mine != null)
					{
						// The movie reports completion through a callback, so the coroutine polls
						// the flag once per frame.
						bool movieDone = false;
						oneHeroBattleSkill.mine.skillAttackMovie(delegate
						{
							movieDone = true;
						});
						while (!movieDone)
						{
							yield return null;
						}
					}
				}
			}
			yield return skillAttackAnimParam.battleSkillDoEffectAnimParam.ExecuteAnim();
			if (skillAttackAnimParam.triggerSkillAnimParam != null)
			{
				var triAniParam = skillAttackAnimParam.triggerSkillAnimParam;
				var conf = triAniParam.conf;
				// Only the Impact290 trigger-debuff type with a target snapshot gets its own hurt
				// display.
				if (conf != null && conf.type == (int)ImpactType.Impact290_TriggerSkill_Debuff && triAniParam.t != null)
				{
					var target = GetBattleHuman(triAniParam.t);
					int hitBackDmg = triAniParam.damage;
					int playDamage = triAniParam.playDamage;
					target?.SyncWithLogic(triAniParam.t);
					// A 0.16 s pause after syncing the target and before showing the buff damage.
					yield return new WaitForSeconds(0.16f);
					var cutTime = 0;
					// Uses the first cutTime entry, or 0 when the array is empty.
					if (conf.cutTime.Length > 0)
					{
						cutTime = conf.cutTime[0];
					}
					target?.GetUI().buffHurt(playDamage, hitBackDmg, null, conf.buffIcon, cutTime, true);
					if (triAniParam.BattleUnitHurtAnimParam != null)
					{
						yield return BattleUnitHurtAnim(triAniParam.BattleUnitHurtAnimParam, conf);
					}
					if (triAniParam.SameTimeShow != null)
					{
						yield return HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(triAniParam.SameTimeShow.ExecuteAnim());
					}
				}
			}
			// Plays at most one queued buff sync per skill.
			AnimParamBase d = HotSingleton<SyncBuffAnimParamManager>.Instance.DequeueData();
			if (d != null)
			{
				yield return battleInfo.battleScene.StartCoroutine(d.ExecuteAnim());
			}
			
			if (HotSingleton<BattleManager>.Instance.battleInfo.IsRoundOver()) {
				yield return new WaitForSeconds(1f);
			}
			
			if (skillAttackAnimParam.bMHumanRoundEndParam != null)
			{
				yield return HumanRoundEndAnim(skillAttackAnimParam.bMHumanRoundEndParam);
			}
			if (skillAttackAnimParam.BMEnemyRoundEndAnimParam != null)
			{
				yield return battleInfo.BMEnemyRoundEnd(skillAttackAnimParam.BMEnemyRoundEndAnimParam);
			}
			if (skillAttackAnimParam.bMEndRoundAnimParam != null)
			{
				yield return battleInfo.BMEndRoundAnim(skillAttackAnimParam.bMEndRoundAnimParam);
			}
			// Reached only when every step above completes; until then isSkillCom stays false.
			skillComFlag--;
		}

		/// <summary>
		/// Depth first: every chained hurt in the list plays fully before this unit's own hurt.
		/// Only observer hurts are awaited; death and minion animations start without waiting.
		/// </summary>
		public IEnumerator BattleUnitHurtAnim(BattleUnitHurtAnimParam param, ConfImpact confImpact = null)
		{
			if (param == null)
			{
				yield break;
			}
			List<BattleUnitHurtAnimParam> nextBattleUnitHurtAnimParamList = param.NextBattleUnitHurtAnimParamList;
			if (nextBattleUnitHurtAnimParamList != null)
			{
				int i = 0;
				
				while (i < nextBattleUnitHurtAnimParamList.Count)
				{
					yield return BattleUnitHurtAnim(nextBattleUnitHurtAnimParamList[i], confImpact);
					i++;
				}
			}
			if (param.isObserver)
			{
				// The impact config is assigned to the hurt before it executes.
				param.skillHurt.confImpact = confImpact;
				yield return param.skillHurt.ExecuteAnim();
			}
			if (param.talentSnapshot != null)
			{
				param.talentSnapshot.ExcuteAnim();
			}
			if (param.MBattleUnitDeadAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MBattleUnitDeadAnimParam.ExecuteAnim());
			}
			if (param.MinionHurtAnimParam != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(param.MinionHurtAnimParam.ExecuteAnim());
			}
		}

		/// <summary>
		/// Plays the human round end. Count-buff effects start one per frame. Skill, Impact279 and
		/// add-buff animations start together without waiting. The buff refresh is awaited. Queued
		/// skills start one per frame, and later count buffs are awaited one by one. The remaining
		/// effects start in parallel, and power bar refreshes go through BattleTask.
		/// </summary>
		public IEnumerator HumanRoundEndAnim(BMHumanRoundEndParam param)
		{
			BattleManager.LogInfo(param);
			if (param.countBuffEffectAnimParams != null)
			{
				int index = 0;
				while (index < param.countBuffEffectAnimParams.Count)
				{
					BattleCountBuffEffectAnimParam battleCountBuffEffectAnimParam = param.countBuffEffectAnimParams[index];
					if (battleCountBuffEffectAnimParam != null)
					{
						BattleHuman battleHuman = GetBattleHuman(battleCountBuffEffectAnimParam.enemy);
						if (battleHuman != null)
						{
							_battleScene.StartCoroutine(battleHuman.CountBuffEffectAnim(battleCountBuffEffectAnimParam));
							yield return null;
						}
					}
					index++;
				}
			}
			if (param.BattleSkillDoEffectAnimParams != null)
			{
				for (int i = 0; i < param.BattleSkillDoEffectAnimParams.Count; i++)
				{
					BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam = param.BattleSkillDoEffectAnimParams[i];
					if (battleSkillDoEffectAnimParam != null)
					{
						_battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
					}
				}
			}
			if (param.Impact279AnimParams != null)
			{
				for (int j = 0; j < param.Impact279AnimParams.Count; j++)
				{
					Impact279AnimParam impact279AnimParam = param.Impact279AnimParams[j];
					if (impact279AnimParam != null)
					{
						_battleScene.StartCoroutine(impact279AnimParam.ExecuteAnim());
					}
				}
			}
			if (param.ImpactAddBuffAnimParams != null)
			{
				for (int k = 0; k < param.ImpactAddBuffAnimParams.Count; k++)
				{
					BaseBattleImpactAnimParam baseBattleImpactAnimParam = param.ImpactAddBuffAnimParams[k];
					if (baseBattleImpactAnimParam != null)
					{
						_battleScene.StartCoroutine(baseBattleImpactAnimParam.ExecuteAnim());
					}
				}
			}
			if (param.refreshHumanBuffAnimParam != null)
			{
				yield return param.refreshHumanBuffAnimParam.ExecuteAnim();
			}
			if (param.doskillList != null)
			{
				int index = 0;
				while (index < param.doskillList.Count)
				{
					BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam2 = param.doskillList[index];
					if (battleSkillDoEffectAnimParam2 != null)
					{
						_battleScene.StartCoroutine(battleSkillDoEffectAnimParam2.ExecuteAnim());
					}
					yield return null;
					index++;
				}
			}
			if (param.countBufflaterParam != null)
			{
				int index = 0;
				while (index < param.countBufflaterParam.Count)
				{
					BattleUnitCountBuffAnimParam battleUnitCountBuffAnimParam = param.countBufflaterParam[index];
					if (battleUnitCountBuffAnimParam != null)
					{
						BattleHuman human = battleInfo.GetBattleHuman(battleUnitCountBuffAnimParam.t);
						// When the human is not found, this yields null and waits one frame.
						yield return human?.CountBuffAnim(battleUnitCountBuffAnimParam);
					}
					index++;
				}
			}
			if (param.sameTimeShow != null)
			{
				_battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
			}
			if (param.checkRealMSkill2ClearBuffParam != null)
			{
				_battleScene.StartCoroutine(param.checkRealMSkill2ClearBuffParam.ExecuteAnim());
			}
			if (param.checkRealMSkill2Param != null)
			{
				_battleScene.StartCoroutine(param.checkRealMSkill2Param.ExecuteAnim());
			}
			if (param.MRoundRealmDeadSkillParam != null)
			{
				_battleScene.StartCoroutine(RoundRealmDeadSkillAnim(param.MRoundRealmDeadSkillParam));
			}
			if (param.impact200TryCastGemSkillAnimParam != null)
			{
				_battleScene.StartCoroutine(param.impact200TryCastGemSkillAnimParam.ExecuteAnim());
			}
			if (param.impact372TryCastGemSkillAnimParam != null)
			{
				_battleScene.StartCoroutine(param.impact372TryCastGemSkillAnimParam.ExecuteAnim());
			}
			if (param.pumpkin != null)
			{
				_battleScene.StartCoroutine(param.pumpkin.ExecuteAnim());
			}
			if (param.specialGem != null)
			{
				_battleScene.StartCoroutine(param.specialGem.ExecuteAnim());
			}
			if (param.HeroSnapshotList != null)
			{
				for (int l = 0; l < param.HeroSnapshotList.Count; l++)
				{
					BattleUnitPos battleUnitPos = param.HeroSnapshotList[l];
					BattleHeroData battleHeroData = GetBattleHuman(battleUnitPos) as BattleHeroData;
					if (battleHeroData != null)
					{
						BattleHero battleHero = battleHeroData.GetUI() as BattleHero;
						if (battleHero != null)
						{
							HotSingleton<BattleTask>.Instance.Schedule(delegate
							{
								battleHero.RefreshPowerView();
							});
						}
					}
				}
			}
			if (param.allHeroDead)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Unlike HumanRoundEndAnim, this awaits each realm step in turn.
		/// </summary>
		public IEnumerator CheckRealmSkillAnim(CheckRealMSkillAnimParam param)
		{
			if (param == null)
			{
				yield break;
			}
			if (param.checkRealMSkill2ClearBuffParam != null)
			{
				yield return param.checkRealMSkill2ClearBuffParam.ExecuteAnim();
			}
			if (param.checkRealMSkill2Param != null)
			{
				yield return param.checkRealMSkill2Param.ExecuteAnim();
			}
			yield return RoundRealmDeadSkillAnim(param.MRoundRealmDeadSkillParam);
		}

		/// <summary>
		/// Starts every effect at once and returns without waiting for any of them.
		/// </summary>
		public IEnumerator RoundRealmDeadSkillAnim(RoundRealmDeadSkillParam param)
		{
			if (param == null)
			{
				yield break;
			}
			List<BattleSkillDoEffectAnimParam> battleSkillDoEffectAnimParamList = param.BattleSkillDoEffectAnimParamList;
			if (battleSkillDoEffectAnimParamList != null)
			{
				for (int i = 0; i < battleSkillDoEffectAnimParamList.Count; i++)
				{
					BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam = battleSkillDoEffectAnimParamList[i];
					if (battleSkillDoEffectAnimParam != null)
					{
						_battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
					}
				}
			}
		}

		/// <summary>
		/// Waits the model's EnemyRoundTime first. If every enemy is dead, only the end-round
		/// animation plays. A match item starts the next round at once. Otherwise it plays the
		/// special gem power update and skill, then the enemy attack.
		/// </summary>
		public IEnumerator EnemyRoundAnim(BMEnemyRoundParam param)
		{
			BattleManager.LogInfo(param);
			yield return new WaitForSeconds(battleInfo.EnemyRoundTime);
			if (param.isAllEnemyDead)
			{
				yield return battleInfo.BMEndRoundAnim(param.BMEndRoundAnimParam);
			}
			else
			{
				if (param.isUseMatchItem)
				{
					yield return battleInfo.BeginRoundAnim(param.beginRoundAnimParam);
					yield break;
				}
				if (param.specialGemSkillPowerUpdate != null)
				{
					yield return param.specialGemSkillPowerUpdate.ExecuteAnim();
				}
				if (param.specialGemSkillSuccess)
				{
					// A 0.3 s pause, then the full-energy display is cleared before the special
					// gem skill plays.
					yield return new WaitForSeconds(0.3f);
					BattleScene.ClearSpecialGemSkillFullEnergy();
					BattleSkillDoEffectAnimParam battleSkillDoEffectAnimParam = param.specialGemSkillAnimParam;
					if (battleSkillDoEffectAnimParam != null)
					{
						yield return battleInfo.battleScene.StartCoroutine(battleSkillDoEffectAnimParam.ExecuteAnim());
					}
				}
				yield return battleInfo.EnemyAttackAnim(param.enemyAttackAnimParam);
				
				if (param.sameTimeShow != null)
				{
					battleInfo.battleScene.StartCoroutine(param.sameTimeShow.ExecuteAnim());
				}
			}
		}

		public IEnumerator NextWaveAnim(BMNextWaveAnimParam param)
		{
			BattleManager.LogInfo(param);
			yield return battleInfo.BeginRoundAnim(param.beginRoundAnimParam);
		}

		/// <summary>
		/// Always builds a BattleModelReplay with wave and round counters at 0. Quest-like types
		/// use the active config, stage and unlisted types use the level config, and the remaining
		/// types use initPvp. Tournament, balance and alliance battles pass the alliance skill id;
		/// the others pass 0. Entry analytics are skipped in replays, and for PVP they run only for
		/// PvpStage.
		/// </summary>
		private BattleModel GetBattleModel(BattleInitInfo battleInitInfo, int teamId, RectTransform enemyStage, GameObject heroGroup, ScreenBattle battleScene, int dropAmount, int dropMaterialAmount, string token)
		{
			BattleModelReplay battleModel = new BattleModelReplay();
			battleModel.battleType = battleInitInfo.battleType;
			battleModel.waveAmount = 0;
			battleModel.roundTimes = 0;
			CommonLevelInfo commonLevelInfo = new CommonLevelInfo();
			int levelID = battleInitInfo.levelID;
			switch (battleModel.battleType)
			{
			case BattleType.QUEST_ACTIVITY_LEVEL:
			case BattleType.QUEST_MONTH_RACE:
			case BattleType.QUEST_BABYLONTOWER:
			case BattleType.NEWBIE_BATTLE:
			case BattleType.NEW_PVE_BATTLE:
			case BattleType.QUEST_BABYLONTOWER_NEW:
			case BattleType.QUEST_INFINITE_TOWER:
			case BattleType.FAMILY_QUEST:
				if (!ScreenBattle.IsReplay)
				{
					EnterBattleCollection(levelID);
				}
				commonLevelInfo.Init(ConfActiveInfo.Get(levelID));
				battleModel.init(levelID, teamId, enemyStage, battleScene, heroGroup, commonLevelInfo);
				break;
			case BattleType.STAGE_LEVEL:
				if (!ScreenBattle.IsReplay)
				{
					EnterBattleCollection(levelID);
				}
				commonLevelInfo.Init(ConfLevelInfo.Get(levelID));
				battleModel.init(levelID, teamId, enemyStage, battleScene, heroGroup, commonLevelInfo);
				break;
			case BattleType.PVP:
				if (HotSingleton<RaidsModel>.Instance.pvpBattleType == PvpBattleType.PvpStage && !ScreenBattle.IsReplay)
				{
					EnterBattleCollection(levelID);
				}
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, 0);
				break;
			case BattleType.TOURNAMENT_BATTLE:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, battleInitInfo.allianceSkillId);
				break;
			case BattleType.BALANCE_BATTLE:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, battleInitInfo.allianceSkillId);
				break;
			case BattleType.MINE_BATTLE:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, 0);
				break;
			case BattleType.ALLIANCE_BATTLE:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, battleInitInfo.allianceSkillId);
				break;
			case BattleType.ALLIANCE_TITAN:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, 0);
				break;
			case BattleType.WORLDBOSS_BATTLE:
				battleModel.initPvp(teamId, enemyStage, battleScene, heroGroup, 0);
				// World boss damage is reset when the model is built.
				HotSingleton<WorldBossModel>.Instance.totalWorldBossDamage = 0;
				break;
			default:
				commonLevelInfo.Init(ConfLevelInfo.Get(levelID));
				battleModel.init(levelID, teamId, enemyStage, battleScene, heroGroup, commonLevelInfo);
				break;
			}
			battleModel.dropAmount = dropAmount;
			battleModel.dropMaterialAmount = dropMaterialAmount;
			battleModel.token = token;
			return battleModel;
		}

		/// <summary>
		/// Sets up a battle. The scene and type are stored before the model is built. Replay heroes
		/// and items are loaded into the new model, and the handlers are registered before the
		/// first round begins. The timer is created only if none exists, and flags and revive
		/// counters are reset after beginRound. Energy is spent last.
		/// </summary>
		public void Start(BattleInitInfo battleInitInfo, int teamId, RectTransform enemyStage, GameObject heroGroup, ScreenBattle battleScene, int dropAmount, int dropMaterialAmount, string token)
		{
			int battleType = battleInitInfo.battleType;
			InitBackThread();
			_battleScene = battleScene;
			currentBattleType = battleType;
			battleInfo = GetBattleModel(battleInitInfo, teamId, enemyStage, heroGroup, battleScene, dropAmount, dropMaterialAmount, token);
			InitHeroForReplay(battleInitInfo);
			initItemsForReplay(battleInitInfo);
			NotificationManager.Instance.Add("ApplicationCMD_MATCH3_RESULT", match3Result);
			NotificationManager.Instance.Add("ApplicationCMD_BG_ROAD_END_RUN", runBgEnd);
			battleInfo.beginRound(true);
			if (timer == null)
			{
				timer = TimerManager.Add(2, 6000f, -1f, 1, 60);
				timer.OnUpdate += timerFunc;
			}
			IsInBattle = true;
			IsBattleEnd = false;
			isFledBattle = false;
			skillComFlag = 0;
			battleFinish = false;
			BattleTimeOut = false;
			IsGemRevive = 0;
			GemReviveNum = 0;
			HotSingleton<BattleServerModel>.Instance.UseBattleEnergy();
		}
	}
}
