/*
 * Runs the battle rules for a grid-matching combat mode. Player and system inputs enter through
 * CheckInput, which updates a BattleLogicModel and sends output events. Round transitions chain
 * through humanRoundEnd, enemyRound, enemyRoundEnd and endRound. Each step method writes its
 * outcome into a new animation-parameter object held in one of the manager's fields, and the
 * caller reads that field right after the call to nest it into a larger parameter, so each field
 * holds only the latest result. Apart from the init flag, the running flag and these parameters,
 * all state lives in the model passed to each call.
 */
using System;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
  public class BattleLogicManager : ManagerBase<BattleLogicManager>
  {
    /// <summary>
    /// Set by Init so that GameConstants.Init runs only once per manager instance. The flag is set
    /// only after that call returns, so if it throws, the next Init tries again.
    /// </summary>
    private bool m_inited;
    /// <summary>
    /// True while CheckInput is working through an input: it is set at the start of CheckInput and
    /// cleared after the dispatch switch.
    /// </summary>
    public bool IsRunning;
    public BMMatch3ResultAnimParam match3ResultParam;
    /// <summary>
    /// Rebuilt by every heroSkillAttack call before its guards run. CheckInput copies it into the
    /// skill output event straight after the call, so it stays empty when the hero could not cast.
    /// </summary>
    private BMHeroSkillAttackAnimParam heroSkillAttackParam;
    /// <summary>
    /// Rebuilt by itemSkillAttack on each call; its canUse is false when the item is missing or
    /// refuses use.
    /// </summary>
    public BMItemSkillAttackAnimParam itemSkillAttackParam;
    /// <summary>
    /// Rebuilt by levelSkillAttack; CheckInput attaches it to the level skill output event straight
    /// after the call.
    /// </summary>
    public BMLevelSkillAttackAnimParam levelSkillAttackParam;
    public BMNextWaveAnimParam nextWaveParam;
    public BMRefreshHumanBuffAnimParam refreshHumanBuffParam;
    /// <summary>
    /// Its effect list is created together with the object, so after RoundRealmDeadSkill runs the
    /// list is never null, though it may be empty.
    /// </summary>
    public RoundRealmDeadSkillParam MRoundRealmDeadSkillParam;
    /// <summary>
    /// These four are replaced at the start of their own methods and read by whichever step called
    /// them, which nests them into its own parameter; for example heroSkillAttack stores
    /// endRoundParam just after calling endRound.
    /// </summary>
    public BMHumanRoundEndParam humanRoundEndParam;
    public BMEnemyRoundParam enemyRoundParam;
    public BMEnemyRoundEndAnimParam enemyRoundEndParam;
    public BMEndRoundAnimParam endRoundParam;
    /// <summary>
    /// Both are copied from the model's same-named fields after the model runs the matching check,
    /// rather than built here.
    /// </summary>
    public AnimParam4SameTimeShow checkRealMSkill2Param;
    public AnimParam4SameTimeShow checkRealMSkill2ClearBuffParam;
    /// <summary>
    /// Set only by CheckRealmSkill; humanRoundEnd copies the three realm parameters individually
    /// instead of using this bundle.
    /// </summary>
    public CheckRealMSkillAnimParam checkRealmSkillParam;
    /// <summary>
    /// worldBossInitLogicParam comes from worldBossInitLogic, while worldBossRoundBeginLogicParam
    /// is rebuilt by enemyRoundEnd every round, whatever the battle type.
    /// </summary>
    public BMBattleWorldBossInitLogicAnimParam worldBossInitLogicParam;
    public BMBattleWorldBossRoundBeginLogicAnimParam worldBossRoundBeginLogicParam;
    public void Init()
    {
      if (m_inited) return;
      GameConstants.Init();
      this.m_inited = true;
    }
    /// <summary>
    /// Answers an input that arrives after the battle ended or for a stale wave, without changing
    /// the model, logging or recording it. A click gets a vanish begin and end pair with nothing
    /// between. A move gets a go-back event between that pair, built from the input that holds the
    /// swap cells. Item, skill and level-skill inputs get a default output event with no parameter
    /// set. Any other event type gets no reply.
    /// </summary>
    private void CheckInputWhenBattleEnd(BattleInputEvent input)
    {
      switch (input.eventType)
      {
        case BattleInputEventType.MoveMatch:
          {
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_Begin());
            BattleMoveMatchInputEvent battleMoveMatchInputEvent = input as BattleMoveMatchInputEvent;
            if (battleMoveMatchInputEvent != null)
            {
              BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.CreateGoBack(battleMoveMatchInputEvent));
            }

            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
            break;
          }

        case BattleInputEventType.ClickMatch:
          {
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_Begin());
            BattleOutputEventDispacther.SendEvent(BattleVanishOutputEvent.Create_End());
            break;
          }

        case BattleInputEventType.UseItem:
          {
            BattleOutputEventDispacther.SendEvent(new BattleUseItemOutputEvent());
            break;
          }

        case BattleInputEventType.Skill_New:
          {
            BattleOutputEventDispacther.SendEvent(new BattleUseSkillOutputEvent());
            break;
          }

        case BattleInputEventType.LevelSkill:
          {
            BattleOutputEventDispacther.SendEvent(new BattleLevelSkillOutEvent());
            break;
          }
      }
    }

    /// <summary>
    /// Entry point for one input. It first diverts inputs for a finished battle or another wave,
    /// then dispatches on eventType. Accepted inputs are added to the detail log when model.pushLog
    /// is set and passed to InputEventRecorder before they change the model. Most cases report back
    /// through an output event whose param is read from the field that the matching step method has
    /// just rebuilt.
    /// </summary>
    public void CheckInput(BattleInputEvent input, BattleLogicModel model)
    {
      IsRunning = true;
      // An input is diverted in two cases unless its CanInputWhenBattleEnd flag is set: the battle
      // has already finished, or the input's InputWaveAmount differs from model.waveAmount. For
      // example, a swap made during wave 2 that reaches the model after it moved to wave 3 fails
      // the second test and is only answered by CheckInputWhenBattleEnd.
      if ((model.isBattleFinish() && !input.CanInputWhenBattleEnd) ||
          (input.InputWaveAmount != model.waveAmount && !input.CanInputWhenBattleEnd))
      {
        this.CheckInputWhenBattleEnd(input);
        return;
      }

      BattleInputEventType eventType = input.eventType;
      switch (eventType)
      {
        case BattleInputEventType.MoveMatch:
          {
            // If a MoveMatch input is not a BattleMoveMatchInputEvent, the case does nothing: no
            // logging, recording, counting or output.
            BattleMoveMatchInputEvent battleMoveMatchInputEvent = input as BattleMoveMatchInputEvent;
            if (battleMoveMatchInputEvent != null)
            {
              BattleGridsModel gridsModel = model.getGridsModel();
              BattleGridItem operationItem =
                gridsModel.getItem(battleMoveMatchInputEvent.OperationItemIndexX,
                  battleMoveMatchInputEvent.OperationItemIndexY);
              BattleGridItem exchangeItem = gridsModel.getItem(battleMoveMatchInputEvent.ExchangeItemIndexX,
                battleMoveMatchInputEvent.ExchangeItemIndexY);
              if (model.pushLog)
              {
                // The log entry takes a numeric tag followed by the operation cell's coordinates
                // and then the exchange cell's.
                model.detailLogs.Add(new BattleServerDetailLog(9, battleMoveMatchInputEvent.OperationItemIndexX,
                  battleMoveMatchInputEvent.OperationItemIndexY, battleMoveMatchInputEvent.ExchangeItemIndexX,
                  battleMoveMatchInputEvent.ExchangeItemIndexY));
              }

              // The input round counter, the recorder, the snapshot pool round and the immediate
              // round-time event are all updated before CheckOperate resolves the swap.
              // roundTimesInput is the value that endRound and finishBattle compare with the round
              // limit.
              model.roundTimesInput++;
              InputEventRecorder.RecodInputEvent(input);
              HotSingleton<BattleSnapshotPoolManager>.Instance.IncrementRound();
              HotSingleton<OutEventImmediateManager>.Instance.Add(new UpdateRoundTimeImmediate()
              {
                roundTimesInput = model.roundTimesInput
              });
              // The grid model resolves the swap of the two cells; this case sends no output event
              // of its own.
              gridsModel.CheckOperate(operationItem, exchangeItem);
            }

            break;
          }

        case BattleInputEventType.ClickMatch:
          {
            BattleClickMatchInputEvent battleClickMatchInputEvent = input as BattleClickMatchInputEvent;
            BattleGridsModel gridsModel = model.getGridsModel();
            BattleGridItem item =
              gridsModel.getItem(battleClickMatchInputEvent.ClickItemIndexX,
                battleClickMatchInputEvent.ClickItemIndexY);
            if (model.pushLog)
            {
              model.detailLogs.Add(new BattleServerDetailLog(10, battleClickMatchInputEvent.ClickItemIndexX,
                battleClickMatchInputEvent.ClickItemIndexY));
            }

            model.roundTimesInput++;
            InputEventRecorder.RecodInputEvent(input);
            HotSingleton<BattleSnapshotPoolManager>.Instance.IncrementRound();
            HotSingleton<OutEventImmediateManager>.Instance.Add(new UpdateRoundTimeImmediate()
            {
              roundTimesInput = model.roundTimesInput
            });
            // A click has no second cell, so null is passed as the exchange item; the same
            // counting and recording steps as a move run first.
            gridsModel.CheckOperate(item, null);
            break;
          }

        case BattleInputEventType.UseItem:
          {
            // The output event is sent whatever the outcome; when the item is missing or cannot be
            // used, its param carries canUse false.
            BattleUseItemOutputEvent battleUseItemOutputEvent = new BattleUseItemOutputEvent();
            BattleUseItemInputEvent battleUseItemInputEvent = input as BattleUseItemInputEvent;
            if (model.pushLog)
            {
              model.detailLogs.Add(new BattleServerDetailLog(12, battleUseItemInputEvent.itemId,
                battleUseItemInputEvent.targetType, battleUseItemInputEvent.targetPos));
            }

            InputEventRecorder.RecodInputEvent(input);
            BattleItem itemBySn = model.getItemBySn(battleUseItemInputEvent.itemId);
            AbstractBattleUnit selected = null;
            // A targetType of 0 looks up a hero by position and any other value looks up a
            // monster. The result may be null if nothing stands at targetPos, and it is passed on
            // as it is.
            switch (battleUseItemInputEvent.targetType)
            {
              case 0:
                selected = model.getHeroByPos(battleUseItemInputEvent.targetPos);
                break;

              default:
                selected = model.getMonsterByPos(battleUseItemInputEvent.targetPos);
                break;
            }

            // itemSkillAttack rebuilds itemSkillAttackParam, which is read on the next line, so
            // these two lines must keep their order.
            this.itemSkillAttack(itemBySn, model, selected);
            battleUseItemOutputEvent.param = this.itemSkillAttackParam;
            BattleOutputEventDispacther.SendEvent(battleUseItemOutputEvent);
            break;
          }

        case BattleInputEventType.AllHeroRevive:
          {
            // No output event is sent for a revive. reviveAllHero receives true only when the
            // input is a BattleReviveAllHeroInputEvent whose isNewWave equals 1.
            if (model.pushLog)
            {
              model.detailLogs.Add(new BattleServerDetailLog(13, new int[0]));
            }

            BattleReviveAllHeroInputEvent battleReviveAllHeroInputEvent = input as BattleReviveAllHeroInputEvent;
            InputEventRecorder.RecodInputEvent(battleReviveAllHeroInputEvent);
            model.reviveAllHero(battleReviveAllHeroInputEvent != null && battleReviveAllHeroInputEvent.isNewWave == 1);
            model.OnResurrectBattle();
            break;
          }

        case BattleInputEventType.Skill_New:
          {
            BattleUseSkillOutputEvent battleSkillOutputEvent = new BattleUseSkillOutputEvent();
            BattleUseSkillInputEvent battleSkillInputEvent = input as BattleUseSkillInputEvent;
            int heroPos = battleSkillInputEvent.heroPos;
            BattleHero hero = model.getHeroByPos(heroPos);
            BattleMonster monster = model.getMonsterByPos(battleSkillInputEvent.targetPos);
            // A target that is dead or has Hp at or below zero is set to null before the checks,
            // so the skill runs with no explicit target instead of a dead one.
            if (monster != null)
            {
              if (monster.isDead() || monster.Hp <= 0)
              {
                monster = null;
              }
            }

            // On failure only a snapshot of the caster is sent and UseSkillSuccess keeps its
            // default value; the input is neither written to the detail log nor recorded.
            if (!CheckCanUseSkill(hero, model, monster))
            {
              battleSkillOutputEvent.CastBattleUnitSnapshot = BattleUnitSnapshot.Allocate(hero);
              BattleOutputEventDispacther.SendEvent(battleSkillOutputEvent);
            }
            else
            {
              if (model.pushLog)
              {
                model.detailLogs.Add(new BattleServerDetailLog(11, battleSkillInputEvent.heroPos,
                  battleSkillInputEvent.targetPos, battleSkillInputEvent.targetPos));
              }

              InputEventRecorder.RecodInputEvent(input);
              // heroSkillAttack checks the same caster conditions again itself and then writes
              // heroSkillAttackParam, which is read right below.
              this.heroSkillAttack(hero, model, monster);
              battleSkillOutputEvent.param = this.heroSkillAttackParam;
              battleSkillOutputEvent.UseSkillSuccess = true;
              BattleOutputEventDispacther.SendEvent(battleSkillOutputEvent);
            }

            break;
          }

        case BattleInputEventType.BattleEnd:
          {
            // A BattleEnd input on a battle still running counts as a loss. The end event is sent
            // in both cases, carrying the model.
            if (!model.isBattleFinish())
            {
              this.finishBattle(model, false);
            }

            BattleOutputEventDispacther.SendEvent(new BattleEndOutputEvent(model));
            break;
          }

        case BattleInputEventType.HeroBreakTask:
          {
            // The nested initializer param = { ... } does not create a new object. It assigns
            // these members on the param that the new event already holds, so the constructor must
            // leave param non-null.
            BattleOutputEventDispacther.SendEvent(new BattleHeroBreakTaskOutputEvent()
            {
              param =
              {
                impactTotalAmount4HeroDic = model.task_impactTotalAmount4Hero,
                monsterDebuffLastRoundMax = model.monsterDebuffLastRoundMax,
                heroDebuffLastRoundMax = model.heroDebuffLastRoundMax,
                maxKillCount = model.maxKillCount,
                task_AssignHeroReleaseSkill = model.task_AssignHeroReleaseSkill,
                task_RecordLossblood = model.task_RecordLossblood,
                task_ReduceEnemyAttact = model.task_ReduceEnemyAttact,
                task_recordImpactValidTimes4HeroDic = model.task_recordImpactValidTimes4HeroDic,
                maxDotCount = model.maxDotTriggerCount,
                task_SkillDamage = model.task_SkillDamage,
                task_recordBattleValueWithLimitDic = model.task_recordBattleValueWithLimitDic,
                task_MinionRecoverHp = model.task_MinionRecoverHp,
                himikoBreakTask = model.himikoBreakTask,
                task_JimmyBreakTask = model.task_JimmyBreakTask,
                cyrusTheGreat = model.cyrusTheGreat,
                anneTask = model.anneTask,
                hero5217Task = model.hero5217Task,
                ulupiTask = model.ulupiTask,
                totalRecoverHpOnce = model.totalRecoverOnce,
                enemyRoundBuffCountTask = model.buffRoundCountTask,
                addAndTransDemonMinionTask = model.addAndTransDemonMinionTask,
                immediateHurtCountTask = model.immediateHurtCountTask,
                immediateHurtCountWholeBattleTask = model.immediateHurtCountWholeBattleaTask,
                totalDamageDuringSpellBuffTask = model.totalDamageDuringSpellBuffTask,
              }
            });
            break;
          }

        case BattleInputEventType.LevelSkill:
          {
            // levelSkillAttack rebuilds levelSkillAttackParam, which is attached straight after,
            // and an unusable level skill still sends the event with canUse false.
            BattleLevelSkillOutEvent battleLevelSkillOutEvent = new BattleLevelSkillOutEvent();
            if (model.pushLog)
            {
              model.detailLogs.Add(new BattleServerDetailLog(31, new int[0]));
            }

            InputEventRecorder.RecodInputEvent(input);
            this.levelSkillAttack(model);
            battleLevelSkillOutEvent.param = this.levelSkillAttackParam;
            BattleOutputEventDispacther.SendEvent(battleLevelSkillOutEvent);
            break;
          }
      }

      IsRunning = false;
    }

    public bool CheckResult(object inputs, BattleLogicModel model)
    {
      return false;
    }

    public void start(BattleLogicModel logicModel)
    {
    }


    /// <summary>
    /// Applies the common attack for one batch of matched grids, passing the negation of
    /// isComboNext, then adds this batch's time to model.matchNeedTime. waveNum counts batches in
    /// the grid model: the call that makes it 1 adds MOVE_TIME and every later one adds WAVE_TIME.
    /// Starting from 0, three cascading batches add MOVE_TIME + 2 × WAVE_TIME. endRound later folds
    /// matchNeedTime into the server time and resets it.
    /// </summary>
    public void match3Result(bool isComboNext, List<BattleSolderGrid> grids, int comboNum, BattleLogicModel model)
    {
      model.commonActtack(grids, !isComboNext, comboNum);
      model.getGridsModel().waveNum++;
      if (model.getGridsModel().waveNum == 1)
      {
        model.matchNeedTime += BattleValidateTimeConst.MOVE_TIME;
      }
      else
      {
        model.matchNeedTime += BattleValidateTimeConst.WAVE_TIME;
      }
    }

    /// <summary>
    /// A hero may cast only when it is not silenced, asleep or dizzy, its power equals its maximum
    /// exactly, and its Hp is not zero. For example, power 100 of a maximum of 100 passes, while 99
    /// of 100 fails.
    /// </summary>
    private bool CheckCanUseSkill(BattleHero hero, BattleLogicModel model, BattleMonster monster)
    {
      if (hero.Silence)
      {
        return false;
      }

      if (hero.Sleep)
      {
        return false;
      }

      if (hero.Dizziness)
      {
        return false;
      }

      if (hero.getPower() != hero.getMaxPower())
      {
        return false;
      }

      if (hero.Hp == 0)
      {
        return false;
      }

      return true;
    }


    /// <summary>
    /// Casts the hero's active skill and gathers its display data in heroSkillAttackParam. The
    /// parameter is replaced before the guards, so an early return leaves an empty one rather than
    /// the previous cast's. After the effect it refreshes forced buff displays. If the cast wiped
    /// out a side, it runs the matching close: humanRoundEnd then enemyRoundEnd when all enemies
    /// died, or endRound when all heroes died.
    /// </summary>
    public void heroSkillAttack(BattleHero hero, BattleLogicModel model, BattleMonster monster)
    {
      this.heroSkillAttackParam = new BMHeroSkillAttackAnimParam();
      BMHeroSkillAttackAnimParam bMHeroSkillAttackAnimParam = this.heroSkillAttackParam;
      if (hero.Silence)
      {
        return;
      }

      if (hero.Sleep)
      {
        return;
      }

      if (hero.Dizziness)
      {
        return;
      }

      if (hero.getPower() != hero.getMaxPower())
      {
        return;
      }

      if (hero.Hp == 0)
      {
        return;
      }

      if (Loggers.battleLogger.isDebugEnabled())
      {
        Loggers.battleLogger.debug("执行====》heroSkill:{0}, target:{1}", new object[]
          { hero.getIndex(), (monster == null) ? -1 : monster.getIndex() });
      }

      // Power is emptied before the skill is built and applied rather than afterwards, so this
      // call does not wipe any power gained during DoEffect.
      hero.clearPower();
      BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(hero.getSkillId()), hero, hero.getSkillLevel(),
        false, 0, 0);
      // Targets are picked with the enemies as the opposing list and all heroes as allies; the
      // explicit monster, which may be null, goes to DoEffect.
      battleSkill.SetTarget<BattleMonster, BattleHero>(hero, model.getEnemies(), model.getAllHeros(), false);
      battleSkill.DoEffect(monster);
      hero.OnActiveSkills();
      bMHeroSkillAttackAnimParam.battleSkillDoEffectAnimParam = battleSkill.doEffectParam;
      // hero.TriggerSkillAnimParam is read after OnActiveSkills and merged into the main effect
      // parameter. A fresh hero snapshot replaces the origin when IsClearAccumulate is set, and
      // any extra effect params are appended to sameShowParam so they show together with the main
      // effect.
      if (hero.TriggerSkillAnimParam != null)
      {
        if (hero.TriggerSkillAnimParam.IsClearAccumulate)
        {
          bMHeroSkillAttackAnimParam.battleSkillDoEffectAnimParam.origin =
            BattleUnitSnapshot.Allocate(hero, true);
        }

        if (hero.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams != null)
        {
          for (int i = 0; i < hero.TriggerSkillAnimParam.BattleSkillDoEffectAnimParams.Count; i++)
          {
            bMHeroSkillAttackAnimParam.battleSkillDoEffectAnimParam.sameShowParam.Add(hero.TriggerSkillAnimParam
              .BattleSkillDoEffectAnimParams[i]);
          }
        }

        bMHeroSkillAttackAnimParam.triggerSkillAnimParam = hero.TriggerSkillAnimParam;
      }

      // When SetForceRefreshBuff flags the model, a buff snapshot of each unit from
      // getAliveEnemiesHuman is queued on SyncBuffAnimParamManager as one simultaneous group;
      // nothing is queued when that list is empty.
      BattleLogicUtils.SetForceRefreshBuff(model);
      if (model.isForceRefreshBuffs)
      {
        List<AbstractBattleUnit> aliveEnemiesHuman = model.getAliveEnemiesHuman();
        if (aliveEnemiesHuman.Count > 0)
        {
          AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
          for (int j = 0; j < aliveEnemiesHuman.Count; j++)
          {
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(aliveEnemiesHuman[j], true, true);
            animParam4SameTimeShow.Add(animParam4Buffs);
          }

          HotSingleton<SyncBuffAnimParamManager>.Instance.EnqueueData(animParam4SameTimeShow);
        }
      }

      // The enemy-death test comes first. enemyRoundEnd itself finishes by calling endRound, so a
      // wiped enemy side still goes through the full round close.
      if (model.isAllEnemiesDead())
      {
        this.humanRoundEnd(model);
        bMHeroSkillAttackAnimParam.bMHumanRoundEndParam = this.humanRoundEndParam;
        this.enemyRoundEnd(model);
        bMHeroSkillAttackAnimParam.BMEnemyRoundEndAnimParam = this.enemyRoundEndParam;
      }
      else if (model.isAllHeroDead())
      {
        this.endRound(model);
        bMHeroSkillAttackAnimParam.bMEndRoundAnimParam = this.endRoundParam;
      }
    }


    /// <summary>
    /// canUse starts false and becomes true only once the item exists and its canUse reports true.
    /// From then on, the item amount is reduced and the use is added to the battle result even if
    /// doEffect returns false. The death checks run only when the effect reports success, and they
    /// test heroes before enemies, in the opposite order to heroSkillAttack.
    /// </summary>
    public void itemSkillAttack(BattleItem it, BattleLogicModel model, AbstractBattleUnit selected)
    {
      this.itemSkillAttackParam = new BMItemSkillAttackAnimParam();
      BMItemSkillAttackAnimParam bMItemSkillAttackAnimParam = this.itemSkillAttackParam;
      bMItemSkillAttackAnimParam.canUse = false;
      if (it == null)
      {
        Logger.Log("item is null ");
        return;
      }

      if (!it.canUse())
      {
        return;
      }

      bMItemSkillAttackAnimParam.canUse = true;
      if (Loggers.battleLogger.isDebugEnabled())
      {
        Loggers.battleLogger.debug("使用道具, item:{0}, target:{1}", new object[] { it, selected });
      }

      // Nothing in this class resets isUsedItem. humanRoundEnd reads it to rule out the full-mana
      // task for the hero.
      model.isUsedItem = true;
      it.reduceAmount();
      ConfItem confItem = ConfItem.Get(it.getSn());
      // The item's skill comes from the skill id in its ConfItem entry, is built at level 1 and is
      // aimed at the selected unit, which may be null.
      BattleItemSkill battleItemSkill = new BattleItemSkill(model, ConfSkill.Get(confItem.skill), 1);
      battleItemSkill.setTarget(selected);
      bool itemUsed = battleItemSkill.doEffect(null, false);
      bMItemSkillAttackAnimParam.doEffectAnimParam = battleItemSkill.doEffectParam;
      bMItemSkillAttackAnimParam.result = itemUsed;
      if (itemUsed)
      {
        bool allHeroDead = model.isAllHeroDead();
        bMItemSkillAttackAnimParam.allHeroDead = allHeroDead;
        if (allHeroDead)
        {
          this.endRound(model);
          bMItemSkillAttackAnimParam.BMEndRoundAnimParam = this.endRoundParam;
        }
        else if (model.isAllEnemiesDead())
        {
          bMItemSkillAttackAnimParam.allEnemyDead = true;
          this.humanRoundEnd(model);
          bMItemSkillAttackAnimParam.BMHumanRoundEndParam = this.humanRoundEndParam;
          this.enemyRoundEnd(model);
          bMItemSkillAttackAnimParam.BmEnemyRoundEndAnimParam = this.enemyRoundEndParam;
        }
      }

      model.getBattleResult().addItemUse(it.getSn());
    }

    /// <summary>
    /// Fires the quest level skill when questLevelSkillData exists and IsCanSkill is true;
    /// otherwise the parameter keeps canUse false. The skill power is cleared first.
    /// CalculateManager then randomises match item colours using TargetColor and TargetCount, and
    /// its randomMatchItemColorParam4LevelSkill field is read after that call, so these steps must
    /// stay in order.
    /// </summary>
    public void levelSkillAttack(BattleLogicModel model)
    {
      this.levelSkillAttackParam = new BMLevelSkillAttackAnimParam();
      BMLevelSkillAttackAnimParam bMLevelSkillAttackAnimParam = this.levelSkillAttackParam;
      bMLevelSkillAttackAnimParam.canUse = false;
      if (model.questLevelSkillData == null)
      {
        Logger.Log("questLevelSkillData is null ");
        return;
      }

      if (!model.questLevelSkillData.IsCanSkill)
      {
        return;
      }

      bMLevelSkillAttackAnimParam.canUse = true;
      if (Loggers.battleLogger.isDebugEnabled())
      {
        Loggers.battleLogger.debug("使用战斗关卡技能", new object[0]);
      }

      model.questLevelSkillData.ClearSkillPower();
      ManagerBase<CalculateManager>.inst().RandomMatchItemColorByLevelSkill(
        model.questLevelSkillData.TargetColor, model.questLevelSkillData.TargetCount, model,
        model.getGridsModel());
      bMLevelSkillAttackAnimParam.confSkill = model.questLevelSkillData.confSkill;
      bMLevelSkillAttackAnimParam.randomMatchItemColorParam4LevelSkill =
        ManagerBase<CalculateManager>.inst().randomMatchItemColorParam4LevelSkill;
      // As in itemSkillAttack, the all-heroes-dead test runs before the all-enemies-dead test.
      bool allHeroDead = model.isAllHeroDead();
      bMLevelSkillAttackAnimParam.allHeroDead = allHeroDead;
      if (allHeroDead)
      {
        this.endRound(model);
        bMLevelSkillAttackAnimParam.BMEndRoundAnimParam = this.endRoundParam;
      }
      else if (model.isAllEnemiesDead())
      {
        bMLevelSkillAttackAnimParam.allEnemyDead = true;
        this.humanRoundEnd(model);
        bMLevelSkillAttackAnimParam.BMHumanRoundEndParam = this.humanRoundEndParam;
        this.enemyRoundEnd(model);
        bMLevelSkillAttackAnimParam.BmEnemyRoundEndAnimParam = this.enemyRoundEndParam;
      }
    }

    /// <summary>
    /// Starts the next wave through beginRound with its first flag set. beginRoundParam is read
    /// after that call because beginRound is what fills it.
    /// </summary>
    public void nextWave(BattleLogicModel model)
    {
      model.beginRound(true, false, false);
      this.nextWaveParam = new BMNextWaveAnimParam();
      this.nextWaveParam.beginRoundAnimParam = model.beginRoundParam;
    }

    /// <summary>
    /// whichRound true is the enemy-round-end pass and false the hero-round-end pass. Each side
    /// runs its round-specific impacts only on the opposite pass, and curAttackList is cleared
    /// there. ghostReviveTriggered makes the ghost revive trigger fire at most once across heroes and monsters
    /// together, and it also gates Impact402.
    /// </summary>
    private void refreshHumanBuff(BattleLogicModel model, bool whichRound)
    {
      // The parameter is rebuilt on each call. HeroList and MonsterList are created only when a
      // living unit is found, so either stays null when its side has none left.
      this.refreshHumanBuffParam = new BMRefreshHumanBuffAnimParam();
      BMRefreshHumanBuffAnimParam bMRefreshHumanBuffAnimParam = this.refreshHumanBuffParam;
      bMRefreshHumanBuffAnimParam.whichRound = whichRound;
      bool ghostReviveTriggered = false;
      List<BattleHero> allHeros = model.getAllHeros();
      for (int i = 0; i < allHeros.Count; i++)
      {
        BattleHero specificHero = allHeros[i];
        // Heroes are filtered by Hp alone, while the monster loop below also requires isDead() to
        // be false.
        if (specificHero.Hp != 0)
        {
          // countBuff runs for every living hero on both passes; only the extra impacts that
          // follow depend on whichRound.
          specificHero.countBuff(whichRound);
          if (bMRefreshHumanBuffAnimParam.HeroList == null)
          {
            bMRefreshHumanBuffAnimParam.HeroList =
              new List<BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX>();
          }

          BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX battleUnitCountBuffAnimParamX =
            new BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX()
            {
              BuffAnimParam = specificHero.countBuffParam
            };
          bMRefreshHumanBuffAnimParam.HeroList.Add(battleUnitCountBuffAnimParamX);
          // Within one hero, Impact44 runs first, then the attacked impacts, then the revive
          // check, and playGhostToNormal comes after the check has read isGhost.
          if (whichRound)
          {
            if (specificHero.isFullPower())
            {
              object impact44Result = Impact44.getInstance().LogicFun(specificHero, null, 1, null, model);
              if (impact44Result != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact44Result as Impact44AnimParam);
              }
            }

            // isAttcked is cleared at the end of each living hero's block on both passes, so the
            // attacked impacts here see only attacks made since the previous pass.
            if (specificHero.isAttcked)
            {
              // All four impacts run before any result is checked, in the order 73, 73Epm, 72,
              // 72Epm; each result is added only when it has its expected anim-param type.
              object impact73Result = Impact73.getInstance().Execute(-1, false, null, null, 1, specificHero, model);
              object impact73EpmResult = Impact73Epm.getInstance().Execute(-1, false, null, null, 1, specificHero, model);
              object impact72Result = Impact72.getInstance().Execute(-1, false, null, null, 1, specificHero, model);
              object impact72EpmResult = Impact72Epm.getInstance().Execute(-1, false, null, null, 1, specificHero, model);
              Impact73AnimParam impact73AnimParam = impact73Result as Impact73AnimParam;
              if (impact73AnimParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact73AnimParam);
              }

              Impact73EpmAnimParam impact73EpmAnimParam = impact73EpmResult as Impact73EpmAnimParam;
              if (impact73EpmAnimParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact73EpmAnimParam);
              }

              Impact72AnimParam impact72AnimParam = impact72Result as Impact72AnimParam;
              if (impact72AnimParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact72AnimParam);
              }

              Impact72EpmAnimParam impact72EpmAnimParam = impact72EpmResult as Impact72EpmAnimParam;
              if (impact72EpmAnimParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact72EpmAnimParam);
              }
            }

            if (!ghostReviveTriggered && specificHero.isGhost && specificHero.isSkillRevive)
            {
              ghostReviveTriggered = true;
              object enemyReviveParam = Impact529_TriggerSkillWhenEnemyRevive.getInstance().Execute(specificHero, model);
              if (enemyReviveParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(enemyReviveParam);
              }
            }

            specificHero.playGhostToNormal();
          }
          else
          {
            if (specificHero.IsNormalAttcked)
            {
              Impact102AnimParam impact102AnimParam =
                Impact102.getInstance().Execute(-1, -1, false, specificHero, null, 1, model) as Impact102AnimParam;
              if (impact102AnimParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact102AnimParam);
              }
            }

            // Dead or zero-Hp units in curAttackList get no Impact79 or Impact79Epm.
            List<AbstractBattleUnit> curAttackList = specificHero.curAttackList;
            for (int j = 0; j < curAttackList.Count; j++)
            {
              AbstractBattleUnit specificMonster = curAttackList[j];
              if (!specificMonster.isDead() && specificMonster.Hp != 0)
              {
                object impact79Result =
                  Impact79.getInstance().Execute(-1, false, specificMonster, null, 1, specificHero, model);
                object impact79EpmResult = Impact79Epm.getInstance()
                  .Execute(-1, false, specificMonster, null, 1, specificHero, model);
                Impact79AnimParam impact79AnimParam = impact79Result as Impact79AnimParam;
                if (impact79AnimParam != null)
                {
                  battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact79AnimParam);
                }

                Impact79EpmAnimParam impact79EpmAnimParam = impact79EpmResult as Impact79EpmAnimParam;
                if (impact79EpmAnimParam != null)
                {
                  battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact79EpmAnimParam);
                }
              }
            }

            curAttackList.Clear();
          }

          specificHero.isAttcked = false;
        }
      }

      List<BattleMonster> enemies = model.getEnemies();
      for (int k = 0; k < enemies.Count; k++)
      {
        BattleMonster specificMonster = enemies[k];

        // The monster block mirrors the hero block with whichRound reversed, so monsters fire
        // their power, attacked and ghost impacts on the hero-round-end pass.
        if (!specificMonster.isDead() && specificMonster.Hp != 0)
        {
          specificMonster.countBuff(whichRound);
          if (bMRefreshHumanBuffAnimParam.MonsterList == null)
          {
            bMRefreshHumanBuffAnimParam.MonsterList =
              new List<BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX>();
          }

          BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX battleUnitCountBuffAnimParamX =
            new BMRefreshHumanBuffAnimParam.BattleUnitCountBuffAnimParamX()
            {
              BuffAnimParam = specificMonster.countBuffParam
            };
          bMRefreshHumanBuffAnimParam.MonsterList.Add(battleUnitCountBuffAnimParamX);
          if (!whichRound)
          {
            if (specificMonster.isFullPower())
            {
              object impact44Result = Impact44.getInstance().LogicFun(specificMonster, null, 1, null, model);
              if (impact44Result != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact44Result as Impact44AnimParam);
              }
            }

            if (specificMonster.isAttcked)
            {
              object impact73Result = Impact73.getInstance().Execute(-1, false, null, null, 1, specificMonster, model);
              object impact73EpmResult =
                Impact73Epm.getInstance().Execute(-1, false, null, null, 1, specificMonster, model);
              object impact72Result = Impact72.getInstance().Execute(-1, false, null, null, 1, specificMonster, model);
              object impact72EpmResult = Impact72Epm.getInstance().Execute(-1, false, null, null, 1, specificMonster, model);
              Impact73AnimParam impact73AnimParam2 = impact73Result as Impact73AnimParam;
              if (impact73AnimParam2 != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact73AnimParam2);
              }

              Impact73EpmAnimParam impact73EpmAnimParam2 = impact73EpmResult as Impact73EpmAnimParam;
              if (impact73EpmAnimParam2 != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact73EpmAnimParam2);
              }

              Impact72AnimParam impact72AnimParam2 = impact72Result as Impact72AnimParam;
              if (impact72AnimParam2 != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact72AnimParam2);
              }

              Impact72EpmAnimParam impact72EpmAnimParam2 = impact72EpmResult as Impact72EpmAnimParam;
              if (impact72EpmAnimParam2 != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact72EpmAnimParam2);
              }
            }

            // Heroes are scanned before monsters, so if a hero has already fired the ghost revive
            // trigger in this call, no monster can fire it.
            if (!ghostReviveTriggered && specificMonster.isGhost && specificMonster.isSkillRevive)
            {
              ghostReviveTriggered = true;
              object enemyReviveParam =
                Impact529_TriggerSkillWhenEnemyRevive.getInstance().Execute(specificMonster, model);
              if (enemyReviveParam != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(enemyReviveParam);
              }
            }

            specificMonster.playGhostToNormal();
          }
          else
          {
            if (specificMonster.IsNormalAttcked)
            {
              Impact102AnimParam impact102AnimParam2 =
                Impact102.getInstance().Execute(-1, -1, false, specificMonster, null, 1, model) as
                  Impact102AnimParam;
              if (impact102AnimParam2 != null)
              {
                battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact102AnimParam2);
              }
            }

            List<AbstractBattleUnit> curAttackList2 = specificMonster.curAttackList;
            for (int l = 0; l < curAttackList2.Count; l++)
            {
              AbstractBattleUnit specificHero2 = curAttackList2[l];
              if (!specificHero2.isDead() && specificHero2.Hp != 0)
              {
                object impact79Result =
                  Impact79.getInstance().Execute(-1, false, specificHero2, null, 1, specificMonster, model);
                object impact79EpmResult = Impact79Epm.getInstance()
                  .Execute(-1, false, specificHero2, null, 1, specificMonster, model);
                Impact79AnimParam impact79AnimParam2 = impact79Result as Impact79AnimParam;
                if (impact79AnimParam2 != null)
                {
                  battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact79AnimParam2);
                }

                Impact79EpmAnimParam impact79EpmAnimParam2 = impact79EpmResult as Impact79EpmAnimParam;
                if (impact79EpmAnimParam2 != null)
                {
                  battleUnitCountBuffAnimParamX.sameTimeShow.Add(impact79EpmAnimParam2);
                }
              }
            }

            curAttackList2.Clear();
          }

          specificMonster.isAttcked = false;
        }
      }

      // The parameter's own sameTimeShow is created only when Impact402 returns a result.
      if (ghostReviveTriggered)
      {
        object resistReviveParam = Impact402_ResistWithRevive.getInstance().Execute(model);
        if (resistReviveParam != null)
        {
          if (bMRefreshHumanBuffAnimParam.sameTimeShow == null)
          {
            bMRefreshHumanBuffAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
          }

          bMRefreshHumanBuffAnimParam.sameTimeShow.Add(resistReviveParam);
        }
      }
    }

    /// <summary>
    /// Handles units whose Hp is at or below zero while isTriggerActiveSkill3 is set. The flag is
    /// always cleared, and the skill is cast through model.ActiveSkillAttack only when isRoundEnd
    /// is false. Enemies are scanned before heroes and each cast appends its effect param, so the
    /// list follows that order. With isRoundEnd true the flags are used up and the list stays
    /// empty.
    /// </summary>
    public void RoundRealmDeadSkill(BattleLogicModel model, bool whichRound, bool isRoundEnd)
    {
      this.MRoundRealmDeadSkillParam = new RoundRealmDeadSkillParam()
      {
        BattleSkillDoEffectAnimParamList = new List<BattleSkillDoEffectAnimParam>()
      };
      RoundRealmDeadSkillParam mRoundRealmDeadSkillParam = this.MRoundRealmDeadSkillParam;
      List<BattleMonster> enemies = model.getEnemies();
      for (int i = 0; i < enemies.Count; i++)
      {
        BattleMonster battleMonster = enemies[i];
        if (battleMonster != null && battleMonster.Hp <= 0 && battleMonster.isTriggerActiveSkill3())
        {
          battleMonster.setTriggerActiveSkill3(false);
          if (!isRoundEnd)
          {
            // ActiveSkillAttackDoEffectParam is read straight after the call so that it is the
            // parameter this cast produced.
            model.ActiveSkillAttack(battleMonster);
            mRoundRealmDeadSkillParam.BattleSkillDoEffectAnimParamList
              .Add(model.ActiveSkillAttackDoEffectParam);
          }
        }
      }

      List<BattleHero> allHeros = model.getAllHeros();
      for (int j = 0; j < allHeros.Count; j++)
      {
        BattleHero battleHero = allHeros[j];
        if (battleHero != null && battleHero.Hp <= 0 && battleHero.isTriggerActiveSkill3())
        {
          battleHero.setTriggerActiveSkill3(false);
          if (!isRoundEnd)
          {
            model.ActiveSkillAttack(battleHero);
            mRoundRealmDeadSkillParam.BattleSkillDoEffectAnimParamList
              .Add(model.ActiveSkillAttackDoEffectParam);
          }
        }
      }
    }

    /// <summary>
    /// Closes the players' round. With a match item in use it returns at once with an empty
    /// parameter and leaves roundType untouched. Otherwise, unless all enemies are dead and the
    /// battle is over, it settles hero buff effects and refreshes buffs on the hero-round-end pass.
    /// It also runs equipment skills and the spread, position, power and minion impacts. It always
    /// clears round data, runs the friendly gem and realm steps, lists living heroes, and calls
    /// endRound if every hero has died.
    /// </summary>
    public void humanRoundEnd(BattleLogicModel model)
    {
      this.humanRoundEndParam = new BMHumanRoundEndParam();
      BMHumanRoundEndParam bMHumanRoundEndParam = this.humanRoundEndParam;
      if (model.isUseMatchItem)
      {
        return;
      }

      model.roundType = true;
      // The per-hero work is skipped only when both tests hold: all enemies are dead and
      // isBattleEnd is true. If the enemies are dead but more waves remain, the work still runs.
      if (!model.isAllEnemiesDead() || !model.isBattleEnd())
      {
        List<BattleHero> allHeros = model.getAllHeros();
        for (int i = 0; i < allHeros.Count; i++)
        {
          BattleHero hero = allHeros[i];
          if (hero.Hp != 0)
          {
            RecordRoundFullOfMana4Hero.Param manaParam;
            // The full-mana task is checked only for a hero at full max power, in a battle where
            // no item has been used, with a task entry that exists and has not yet succeeded. It
            // succeeds when a living enemy carries a STEAL_MANA buff started by this hero, the
            // hero's config id matches the task's, and the buff's runRound is within
            // taskRoundCountLimit. With a limit of 3, a runRound of 2 passes and 4 does not.
            if (hero.isFullPowerMax() && !model.isUsedItem &&
                model.task_recordRoundFullOfMana4Hero.TryGetValue(hero.heroId, out manaParam) &&
                !manaParam.IsSuccess)
            {
              List<BattleMonster> enemies = model.getEnemies();
              for (int x = 0; x < enemies.Count; x++)
              {
                BattleMonster enemy = enemies[x];
                if (enemy.Hp > 0)
                {
                  List<BattleBuff> buffs = enemy.getBuffWithType((int)ImpactType.STEAL_MANA);
                  if (buffs != null && buffs.Count > 0)
                  {
                    for (int y = 0; y < buffs.Count; y++)
                    {
                      BattleBuff buff = buffs[y];
                      if (buff.startHuman != null && buff.startHuman.heroId == hero.heroId &&
                          hero.getConfId() == manaParam.heroConfId &&
                          buff.runRound <= manaParam.taskRoundCountLimit)
                      {
                        manaParam.IsSuccess = true;
                        // The entry is written back into the dictionary because manaParam was
                        // copied out by TryGetValue; if Param is a value type, the change would
                        // otherwise be lost.
                        model.task_recordRoundFullOfMana4Hero[hero.heroId] = manaParam;
                      }
                    }
                  }
                }
              }
            }

            // countBuffEffect fills CountBuffEffectParam, and its enemy field is then set to this
            // hero's position before the parameter is collected.
            hero.countBuffEffect();
            if (bMHumanRoundEndParam.countBuffEffectAnimParams == null)
            {
              bMHumanRoundEndParam.countBuffEffectAnimParams =
                new List<BattleCountBuffEffectAnimParam>();
            }

            hero.CountBuffEffectParam.enemy = BattleUnitPos.Allocate(hero);
            bMHumanRoundEndParam.countBuffEffectAnimParams.Add(hero.CountBuffEffectParam);
          }
        }

        // The buff refresh runs only after every living hero's buff effects have been settled in
        // the loop above.
        this.refreshHumanBuff(model, false);
        bMHumanRoundEndParam.refreshHumanBuffAnimParam = this.refreshHumanBuffParam;
        model.equipmentRoundSkillHero(bMHumanRoundEndParam);
        List<BattleHero> spreadDebuffUnits = new List<BattleHero>();
        AbstractBattleUnit abstractBattleUnit = null;
        // The second hero pass runs after the refresh and the equipment skills, over the same
        // allHeros list fetched earlier.
        for (int j = 0; j < allHeros.Count; j++)
        {
          BattleHero battleHero = allHeros[j];
          if (battleHero.Hp != 0)
          {
            battleHero.countBuff_Later(false);
            bMHumanRoundEndParam.countBufflaterParam.Add(battleHero.countBufflaterParam);
            battleHero.CheckVanishOrAtkBuff();
            // A vanish-or-attack trigger contributes one of two things. If it has skill effect
            // params, each gets a new snapshot of this hero as origin. Only when those are absent
            // are its Impact279 params taken, all sharing one caster snapshot.
            if (battleHero.TriggerSkill4VanishOrAtkAnimParam != null)
            {
              if (battleHero.TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams != null)
              {
                if (bMHumanRoundEndParam.BattleSkillDoEffectAnimParams == null)
                {
                  bMHumanRoundEndParam.BattleSkillDoEffectAnimParams =
                    new List<BattleSkillDoEffectAnimParam>();
                }

                List<BattleSkillDoEffectAnimParam> battleSkillDoEffectAnimParams =
                  battleHero.TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams;
                for (int k = 0; k < battleSkillDoEffectAnimParams.Count; k++)
                {
                  battleSkillDoEffectAnimParams[k].origin = BattleUnitSnapshot.Allocate(battleHero, true);
                  bMHumanRoundEndParam.BattleSkillDoEffectAnimParams.Add(battleSkillDoEffectAnimParams[k]);
                }
              }
              else
              {
                if (battleHero.TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams != null)
                {
                  if (bMHumanRoundEndParam.Impact279AnimParams == null)
                  {
                    bMHumanRoundEndParam.Impact279AnimParams = new List<Impact279AnimParam>();
                  }

                  List<Impact279AnimParam> impact279AnimParams =
                    battleHero.TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams;
                  BattleUnitSnapshot caster = BattleUnitSnapshot.Allocate(battleHero, true);
                  for (int l = 0; l < impact279AnimParams.Count; l++)
                  {
                    impact279AnimParams[l].Caster = caster;
                    bMHumanRoundEndParam.Impact279AnimParams.Add(impact279AnimParams[l]);
                  }
                }
              }
            }

            // Units carrying the Impact290 debuff are only collected here. Spreading waits until
            // the loop ends, so every hero's later buff count has already run.
            if (battleHero.getBuffWithType((int)ImpactType.Impact290_TriggerSkill_Debuff, 0, false) != null)
            {
              spreadDebuffUnits.Add(battleHero);
            }

            // Only the first living hero with an Impact368 buff is kept, and Impact368 runs once
            // for that hero below.
            if (abstractBattleUnit == null && battleHero.Hp > 0 &&
                battleHero.getBuffWithType((int)ImpactType.Impact368_HurtByPosChange, 0, false) != null)
            {
              abstractBattleUnit = battleHero;
            }
          }
        }

        if (spreadDebuffUnits != null && spreadDebuffUnits.Count > 0)
        {
          for (int m = 0; m < spreadDebuffUnits.Count; m++)
          {
            BattleHero battleHero2 = spreadDebuffUnits[m];
            battleHero2.CheckSpreadDebuff();
            if (battleHero2.ImpactAddBuffAnimParams != null && battleHero2.ImpactAddBuffAnimParams.Count > 0)
            {
              if (bMHumanRoundEndParam.ImpactAddBuffAnimParams == null)
              {
                bMHumanRoundEndParam.ImpactAddBuffAnimParams = new List<BaseBattleImpactAnimParam>();
              }

              bMHumanRoundEndParam.ImpactAddBuffAnimParams.AddRange(battleHero2.ImpactAddBuffAnimParams);
            }
          }
        }

        if (abstractBattleUnit != null)
        {
          object posChangeHurtParam = Impact368_HurtByPosChange.getInstance().Execute(abstractBattleUnit, model);
          if (posChangeHurtParam != null)
          {
            bMHumanRoundEndParam.sameTimeShow.Add(posChangeHurtParam);
          }
        }

        // These four impacts receive false here, while enemyRoundEnd passes true; each result is
        // added only when it is not null.
        object spellBuffPowerParam = Impact498_AddPowerForSpellBuffHolder.getInstance().Execute(false, model);
        if (spellBuffPowerParam != null)
        {
          bMHumanRoundEndParam.sameTimeShow.Add(spellBuffPowerParam);
        }

        object minionCopyParam = ImpactDemonMinionCopy.getInstance().Execute(false, model);
        if (minionCopyParam != null)
        {
          bMHumanRoundEndParam.sameTimeShow.Add(minionCopyParam);
        }

        object minionFissionParam = ImpactDemonMinionFission.getInstance().Execute(false, model);
        if (minionFissionParam != null)
        {
          bMHumanRoundEndParam.sameTimeShow.Add(minionFissionParam);
        }

        object minionEnhanceParam = ImpactDemonMinionEnhance.getInstance().Execute(false, model);
        if (minionEnhanceParam != null)
        {
          bMHumanRoundEndParam.sameTimeShow.Add(minionEnhanceParam);
        }
      }

      // The steps from here run whether or not the per-hero block ran, and round data is cleared
      // before the gem skills and realm checks.
      model.clearRoundData();
      object dragonSlayerGemParam = Impact200CreateDragonSlayerGem.getInstance()
        .tryCastGemSkill(DragonSlayerGemType.Friend, model);
      object resonanceGemParam = Impact372_GenerateResonanceGem.getInstance()
        .tryCastResonanceGemSkill(DragonSlayerGemType.Friend, model);
      // The realm steps run in the same order as in CheckRealmSkill: checkRealMSkill2ClearBuff,
      // then checkRealMSkill2, then RoundRealmDeadSkill. Each leaves its parameter in a field that
      // is copied just below.
      checkRealMSkill2ClearBuff(model);
      checkRealMSkill2(model);
      RoundRealmDeadSkill(model, false, false);
      object pumpkinCountParam = Impact218_Pumpkin_Bomb.getInstance().countRound(DragonSlayerGemType.Friend, model);
      object specialGemCountParam = ImpactCreateSpecialGem.getInstance()
        .countRound(SpecialGemOwnerType.Friend, model);
      bMHumanRoundEndParam.checkRealMSkill2ClearBuffParam = checkRealMSkill2ClearBuffParam;
      bMHumanRoundEndParam.checkRealMSkill2Param = checkRealMSkill2Param;
      bMHumanRoundEndParam.MRoundRealmDeadSkillParam = MRoundRealmDeadSkillParam;
      // The gem, pumpkin and special-gem results are converted with as, so a null result or one of
      // another type leaves the matching field null.
      bMHumanRoundEndParam.impact200TryCastGemSkillAnimParam =
        dragonSlayerGemParam as Impact200TryCastGemSkillAnimParam;
      bMHumanRoundEndParam.impact372TryCastGemSkillAnimParam =
        resonanceGemParam as Impact372TryCastGemSkillAnimParam;
      bMHumanRoundEndParam.pumpkin = pumpkinCountParam as CellCountRound4Pumpkin;
      bMHumanRoundEndParam.specialGem = specialGemCountParam as CellCountRound4Special;
      List<BattleHero> heroList = model.getAllHeros();
      for (int n = 0; n < heroList.Count; n++)
      {
        BattleHero hero = heroList[n];
        if (!hero.isDead())
        {
          bMHumanRoundEndParam.HeroSnapshotList.Add(BattleUnitPos.Allocate(hero));
        }
      }

      // If hero-side effects this round killed the last hero, endRound runs now and decides the
      // outcome.
      if (model.isAllHeroDead())
      {
        this.endRound(model);
        bMHumanRoundEndParam.allHeroDead = true;
        bMHumanRoundEndParam.BMEndRoundAnimParam = this.endRoundParam;
      }
    }

    /// <summary>
    /// Runs the enemy turn. If all enemies are dead, the round ends at once. If a match item is
    /// pending, the enemy attack is skipped: the flag is cleared and a new round begins. Otherwise
    /// the gem level skill data and super element resistance are updated before enemyAttack, and
    /// each result is copied into enemyRoundParam.
    /// </summary>
    public void enemyRound(BattleLogicModel model)
    {
      this.enemyRoundParam = new BMEnemyRoundParam();
      BMEnemyRoundParam bMEnemyRoundParam = this.enemyRoundParam;
      Logger.Log("BattleLogicManager enemyRound");
      if (model.isAllEnemiesDead())
      {
        this.endRound(model);
        bMEnemyRoundParam.isAllEnemyDead = true;
        bMEnemyRoundParam.BMEndRoundAnimParam = this.endRoundParam;
        return;
      }

      if (model.isUseMatchItem)
      {
        // The flag is cleared before beginRound is called with its third argument set; endRound
        // handles the same flag in the same way.
        model.isUseMatchItem = false;
        model.beginRound(false, false, true);
        bMEnemyRoundParam.isUseMatchItem = true;
        bMEnemyRoundParam.beginRoundAnimParam = model.beginRoundParam;
        return;
      }

      model.UpdateGemLevelSkillData();
      if (model.gemLevelSkillData != null)
      {
        // The power update is copied only when it is present, and the skill animation only when
        // specialGemSkillSuccess is true.
        if (model.gemLevelSkillData.questLevelSkillCurPower != null)
        {
          bMEnemyRoundParam.specialGemSkillPowerUpdate = model.gemLevelSkillData.questLevelSkillCurPower;
        }

        bMEnemyRoundParam.specialGemSkillSuccess = model.specialGemSkillSuccess;
        if (model.specialGemSkillSuccess)
        {
          bMEnemyRoundParam.specialGemSkillAnimParam = model.specialGemSkillAnimParam;
        }
      }

      // Resistance is triggered before the attack. Its parameter group is nested into
      // sameTimeShow, which is created the first time it is needed.
      model.TriggerSuperElementResist(true);
      if (model.sameTimeShow4SuperElementResist != null)
      {
        if (bMEnemyRoundParam.sameTimeShow == null)
        {
          bMEnemyRoundParam.sameTimeShow = new AnimParam4SameTimeShow();
        }

        bMEnemyRoundParam.sameTimeShow.Add(model.sameTimeShow4SuperElementResist);
      }

      model.enemyAttack();
      bMEnemyRoundParam.enemyAttackAnimParam = model.enemyAttackParam;
    }

    /// <summary>
    /// Closes the enemy turn as the monster-side mirror of humanRoundEnd. After the per-monster
    /// block, it runs the buff refresh, equipment skills, world boss logic, enemy-side gem and
    /// counter updates, the buff round task and endRound whether or not that block ran.
    /// </summary>
    public void enemyRoundEnd(BattleLogicModel model)
    {
      this.enemyRoundEndParam = new BMEnemyRoundEndAnimParam();
      BMEnemyRoundEndAnimParam bMEnemyRoundEndAnimParam = this.enemyRoundEndParam;
      // The per-monster work is skipped only when every hero is dead and isBattleEnd is true.
      if (!model.isAllHeroDead() || !model.isBattleEnd())
      {
        List<BattleMonster> spreadDebuffUnits = new List<BattleMonster>();
        AbstractBattleUnit abstractBattleUnit = null;
        List<BattleMonster> enemies = model.getEnemies();
        for (int i = 0; i < enemies.Count; i++)
        {
          BattleMonster battleMonster = enemies[i];
          // Monsters must be both not dead and at non-zero Hp, the same filter refreshHumanBuff
          // uses for them.
          if (!battleMonster.isDead() && battleMonster.Hp != 0)
          {
            battleMonster.countBuffEffect();
            if (bMEnemyRoundEndAnimParam.monsterEffectList == null)
            {
              bMEnemyRoundEndAnimParam.monsterEffectList = new List<BattleCountBuffEffectAnimParam>();
            }

            battleMonster.CountBuffEffectParam.enemy = BattleUnitPos.Allocate(battleMonster);
            bMEnemyRoundEndAnimParam.monsterEffectList.Add(battleMonster.CountBuffEffectParam);
            battleMonster.CheckVanishOrAtkBuff();
            if (battleMonster.TriggerSkill4VanishOrAtkAnimParam != null)
            {
              if (battleMonster.TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams != null)
              {
                if (bMEnemyRoundEndAnimParam.BattleSkillDoEffectAnimParams == null)
                {
                  bMEnemyRoundEndAnimParam.BattleSkillDoEffectAnimParams =
                    new List<BattleSkillDoEffectAnimParam>();
                }

                List<BattleSkillDoEffectAnimParam> battleSkillDoEffectAnimParams =
                  battleMonster.TriggerSkill4VanishOrAtkAnimParam.BattleSkillDoEffectAnimParams;
                for (int j = 0; j < battleSkillDoEffectAnimParams.Count; j++)
                {
                  battleSkillDoEffectAnimParams[j].origin =
                    BattleUnitSnapshot.Allocate(battleMonster, true);
                  bMEnemyRoundEndAnimParam.BattleSkillDoEffectAnimParams.Add(battleSkillDoEffectAnimParams[j]);
                }
              }
              else
              {
                if (battleMonster.TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams != null)
                {
                  if (bMEnemyRoundEndAnimParam.Impact279AnimParams == null)
                  {
                    bMEnemyRoundEndAnimParam.Impact279AnimParams = new List<Impact279AnimParam>();
                  }

                  List<Impact279AnimParam> impact279AnimParams =
                    battleMonster.TriggerSkill4VanishOrAtkAnimParam.Impact279AnimParams;
                  BattleUnitSnapshot caster =
                    BattleUnitSnapshot.Allocate(battleMonster, true);
                  for (int k = 0; k < impact279AnimParams.Count; k++)
                  {
                    impact279AnimParams[k].Caster = caster;
                    bMEnemyRoundEndAnimParam.Impact279AnimParams.Add(impact279AnimParams[k]);
                  }
                }
              }
            }

            if (battleMonster.getBuffWithType((int)ImpactType.Impact290_TriggerSkill_Debuff, 0, false) != null)
            {
              spreadDebuffUnits.Add(battleMonster);
            }

            if (abstractBattleUnit == null && battleMonster.Hp > 0 &&
                battleMonster.getBuffWithType((int)ImpactType.Impact368_HurtByPosChange, 0, false) != null)
            {
              abstractBattleUnit = battleMonster;
            }
          }
        }

        if (spreadDebuffUnits != null && spreadDebuffUnits.Count > 0)
        {
          for (int l = 0; l < spreadDebuffUnits.Count; l++)
          {
            BattleMonster battleMonster2 = spreadDebuffUnits[l];
            battleMonster2.CheckSpreadDebuff();
            if (battleMonster2.ImpactAddBuffAnimParams != null && battleMonster2.ImpactAddBuffAnimParams.Count > 0)
            {
              if (bMEnemyRoundEndAnimParam.ImpactAddBuffAnimParams == null)
              {
                bMEnemyRoundEndAnimParam.ImpactAddBuffAnimParams = new List<BaseBattleImpactAnimParam>();
              }

              bMEnemyRoundEndAnimParam.ImpactAddBuffAnimParams
                .AddRange(battleMonster2.ImpactAddBuffAnimParams);
            }
          }
        }

        if (abstractBattleUnit != null)
        {
          object posChangeHurtParam = Impact368_HurtByPosChange.getInstance().Execute(abstractBattleUnit, model);
          if (posChangeHurtParam != null)
          {
            bMEnemyRoundEndAnimParam.sameTimeShow.Add(posChangeHurtParam);
          }
        }

        object spellBuffPowerParam = Impact498_AddPowerForSpellBuffHolder.getInstance().Execute(true, model);
        if (spellBuffPowerParam != null)
        {
          bMEnemyRoundEndAnimParam.sameTimeShow.Add(spellBuffPowerParam);
        }

        object minionCopyParam = ImpactDemonMinionCopy.getInstance().Execute(true, model);
        if (minionCopyParam != null)
        {
          bMEnemyRoundEndAnimParam.sameTimeShow.Add(minionCopyParam);
        }

        object minionFissionParam = ImpactDemonMinionFission.getInstance().Execute(true, model);
        if (minionFissionParam != null)
        {
          bMEnemyRoundEndAnimParam.sameTimeShow.Add(minionFissionParam);
        }

        object minionEnhanceParam = ImpactDemonMinionEnhance.getInstance().Execute(true, model);
        if (minionEnhanceParam != null)
        {
          bMEnemyRoundEndAnimParam.sameTimeShow.Add(minionEnhanceParam);
        }
      }

      // The refresh runs with true, the pass in which heroes fire their round impacts, and it runs
      // even when the block above was skipped.
      this.refreshHumanBuff(model, true);
      bMEnemyRoundEndAnimParam.refreshHumanBuffAnimParam = this.refreshHumanBuffParam;
      model.equipmentRoundSkillEnemy(bMEnemyRoundEndAnimParam);
      // worldBossRoundBeginLogic runs before endRound adds one to roundTimes, so roundTimes + 1
      // there equals the value the next round will carry.
      this.worldBossRoundBeginLogic(model);
      object dragonSlayerGemParam = Impact200CreateDragonSlayerGem.getInstance()
        .tryCastGemSkill(DragonSlayerGemType.Enemy, model);
      object resonanceGemParam = Impact372_GenerateResonanceGem.getInstance()
        .tryCastResonanceGemSkill(DragonSlayerGemType.Enemy, model);
      object pumpkinCountParam = Impact218_Pumpkin_Bomb.getInstance().countRound(DragonSlayerGemType.Enemy, model);
      object specialGemCountParam = ImpactCreateSpecialGem.getInstance().countRound(SpecialGemOwnerType.Enemy, model);
      HeroBreakThroughManager.EnemyBuffRoundCountTask(model);
      this.endRound(model);
      bMEnemyRoundEndAnimParam.BMWorldBossRoundBeginLoigcAnimParam = this.worldBossRoundBeginLogicParam;
      // The four gem and counter results were computed before endRound but are appended in this
      // order only after it has run.
      bMEnemyRoundEndAnimParam.sameTimeShow.Add(dragonSlayerGemParam);
      bMEnemyRoundEndAnimParam.sameTimeShow.Add(resonanceGemParam);
      bMEnemyRoundEndAnimParam.sameTimeShow.Add(pumpkinCountParam);
      bMEnemyRoundEndAnimParam.sameTimeShow.Add(specialGemCountParam);
      bMEnemyRoundEndAnimParam.BMEndRoundAnimParam = this.endRoundParam;
    }

    /// <summary>
    /// Settles the round and decides what follows. Infinite level skills fire only while both sides
    /// live, then time is folded in and reset, and deaths are read again. With all enemies dead, it
    /// finishes the battle as a win when isBattleEnd is true, or as a loss on dead heroes or the
    /// round limit; otherwise it starts the next wave. If enemies remain, it finishes as a loss,
    /// begins a match-item round, or begins a normal round with enemy power, round counting and
    /// battle-type extras.
    /// </summary>
    public void endRound(BattleLogicModel model)
    {
      this.endRoundParam = new BMEndRoundAnimParam();
      BMEndRoundAnimParam bMEndRoundAnimParam = this.endRoundParam;
      bool allHeroDead = model.isAllHeroDead();
      bool allEnemiesDead = model.isAllEnemiesDead();
      if (!allHeroDead && !allEnemiesDead)
      {
        // Each hero's infinite level skills trigger with the current roundTimes, and only the
        // non-null effect params are kept.
        foreach (KeyValuePair<BattleHero, List<InfiniteLevelSkillData>> kwp in model.infiniteLevelDict)
        {
          BattleHero key = kwp.Key;
          List<InfiniteLevelSkillData> value = kwp.Value;
          if (value != null && key != null)
          {
            for (int i = 0; i < value.Count; i++)
            {
              InfiniteLevelSkillData infiniteLevelSkillData = value[i];
              infiniteLevelSkillData.Trigger(model, model.roundTimes, key);
              if (infiniteLevelSkillData.doEffectParam != null)
              {
                bMEndRoundAnimParam.battleSkillEffectList.Add(infiniteLevelSkillData.doEffectParam);
              }
            }
          }
        }
      }

      // Server time gains the larger of match time and skill time, then enemy time. With match
      // 800, skill 1200 and enemy 500, the model gains 1200 and then 500. All three are then set
      // to 0 for the next round.
      model.addServerUseTime(Math.Max(model.matchNeedTime, model.skillNeedTime));
      model.addServerUseTime(model.enemyUseTime);
      model.matchNeedTime = 0;
      model.skillNeedTime = 0;
      model.enemyUseTime = 0;
      // Deaths are read again because the infinite level skills above run effects that can kill.
      allHeroDead = model.isAllHeroDead();
      allEnemiesDead = model.isAllEnemiesDead();
      bMEndRoundAnimParam.allEnemiesDead = allEnemiesDead;
      bMEndRoundAnimParam.allHeroDead = allHeroDead;
      bMEndRoundAnimParam.isBattleEnd = false;
      if (allEnemiesDead)
      {
        // isBattleEnd is tested before allHeroDead, so a cleared last wave is recorded as a win
        // even if every hero also died.
        if (model.isBattleEnd())
        {
          this.finishBattle(model, true);
          bMEndRoundAnimParam.isBattleEnd = true;
          return;
        }

        if (allHeroDead)
        {
          this.finishBattle(model, false);
          return;
        }

        // A GetRoundLimit result of 0 or less means there is no limit. With a limit of 20, a
        // roundTimesInput of 20 ends the battle as a loss and finishBattle records defeat reason
        // 2.
        if (model.GetRoundLimit() > 0 && model.roundTimesInput >= model.GetRoundLimit())
        {
          this.finishBattle(model, false);
          bMEndRoundAnimParam.roundTransfinite = true;
          return;
        }

        this.nextWave(model);
        bMEndRoundAnimParam.BMNextWaveAnimParam = this.nextWaveParam;
        return;
      }
      else
      {
        if (allHeroDead)
        {
          this.finishBattle(model, false);
          return;
        }

        if (model.isUseMatchItem)
        {
          // The same handling as in enemyRound: the flag is cleared and the round begins with
          // beginRound's third flag set. The return skips the enemy power gain and round counting
          // below.
          model.isUseMatchItem = false;
          model.beginRound(false, false, true);
          bMEndRoundAnimParam.useItem = true;
          bMEndRoundAnimParam.beginRoundAnimParam = model.beginRoundParam;
          return;
        }

        model.beginRound(false, false, false);
        bMEndRoundAnimParam.beginRoundAnimParam = model.beginRoundParam;
        List<BattleMonster> enemies = model.getEnemies();
        for (int j = 0; j < enemies.Count; j++)
        {
          BattleMonster battleMonster = enemies[j];
          // Each living enemy counts down its round and runs its later buff count. Snapshots,
          // later-buff params and power params are collected in scan order.
          if (!battleMonster.isDead() && battleMonster.Hp != 0)
          {
            battleMonster.reduceRound();
            if (bMEndRoundAnimParam.enemySnapshotList == null)
            {
              bMEndRoundAnimParam.enemySnapshotList = new List<BattleUnitSnapshot>();
            }

            if (bMEndRoundAnimParam.AddPowerAnimParamList == null)
            {
              bMEndRoundAnimParam.AddPowerAnimParamList = new List<BattleUnitAddPowerAnimParam>();
            }

            // Enemies whose unit type is HERO skip the config lookup. A monster whose ConfMonster
            // boss value equals 2 counts its later buffs and is snapshotted, but gains no power
            // and adds no power param.
            if (battleMonster.getUnitType() != BattleUnitType.HERO)
            {
              ConfMonster confMonster = ConfMonster.Get(battleMonster.getConfId());
              if (confMonster != null && confMonster.boss == 2)
              {
                battleMonster.countBuff_Later(true);
                bMEndRoundAnimParam.enemySnapshotList
                  .Add(BattleUnitSnapshot.Allocate(battleMonster, true));
                bMEndRoundAnimParam.countBufflaterParamList.Add(battleMonster.countBufflaterParam);
                continue;
              }
            }

            // Base power gain per surviving enemy per round before BattleLogicUtils.getAddPower
            // applies its modifiers. addPowerNoCheckBuff is used because those modifiers are
            // already in addPower.
            int addPower = 75;
            addPower = BattleLogicUtils.getAddPower(battleMonster, addPower, model);
            battleMonster.addPowerNoCheckBuff(addPower);
            battleMonster.countBuff_Later(true);
            bMEndRoundAnimParam.AddPowerAnimParamList.Add(battleMonster.MBattleUnitAddPowerAnimParam);
            bMEndRoundAnimParam.enemySnapshotList
              .Add(BattleUnitSnapshot.Allocate(battleMonster, true));
            bMEndRoundAnimParam.countBufflaterParamList
              .Add(battleMonster.countBufflaterParam);
          }
        }

        // Every entry in specialZhuFuList triggers on each normal round, using roundTimes before
        // it is incremented.
        for (int k = 0; k < model.specialZhuFuList.Count; k++)
        {
          SpecialZhuFuSkillData specialZhuFuSkillData = model.specialZhuFuList[k];
          specialZhuFuSkillData.Trigger(model, model.roundTimes);
          if (specialZhuFuSkillData.doEffectParam != null)
          {
            bMEndRoundAnimParam.skillEffectList.Add(specialZhuFuSkillData.doEffectParam);
          }
        }

        // roundTimes goes up only on this normal-round path; new waves, match-item rounds and
        // finished battles leave it unchanged.
        model.roundTimes++;

        // endRound never changes roundTimesInput. This second test catches a limit reached while
        // enemies are still alive, which the test in the enemies-dead branch cannot see.
        if (model.GetRoundLimit() > 0 && model.roundTimesInput >= model.GetRoundLimit())
        {
          this.finishBattle(model, false);
          bMEndRoundAnimParam.roundTransfinite = true;
          return;
        }

        // Four battle types share the rising damage update, and every other type skips it.
        switch (model.getBattleType())
        {
          case BattleType.PVP:
            this.updatePvpRoundTimes(model);
            break;
          case BattleType.MINE_BATTLE:
            this.updatePvpRoundTimes(model);
            break;
          case BattleType.TOURNAMENT_BATTLE:
            this.updatePvpRoundTimes(model);
            break;
          case BattleType.BALANCE_BATTLE:
            this.updatePvpRoundTimes(model);
            break;
        }

        if (model.getBattleType() == BattleType.QUEST_ACTIVITY_LEVEL)
        {
          if (model.gemLevelSkillData != null && model.gemLevelSkillData.SkillId3 != 0)
          {
            // The special gem summon chance defaults to 50 and is replaced by the GEM_SUMMON_RATE
            // constant when that entry exists; its value must be an integer string or int.Parse
            // throws. The roll goes through BattleLogicUtils.isSuccess with the model's random
            // source, and a success fires SkillId3 at level 1.
            int specialGemRate = 50;
            ConfConstants confConstants = ConfConstants.Get("GEM_SUMMON_RATE");
            if (confConstants != null)
            {
              specialGemRate = int.Parse(confConstants.value);
            }

            if (BattleLogicUtils.isSuccess(model, specialGemRate, model.rand, BattleRandomType.IS_SUCCESS_GEN_SPECIAL_GEM, new object[]
                {
                    specialGemRate
                }))
            {
              SpecialGemSkillData specialGemSkillData = new SpecialGemSkillData();
              specialGemSkillData.skillId = model.gemLevelSkillData.SkillId3;
              specialGemSkillData.level = 1;
              specialGemSkillData.Trigger(model, model.roundTimes);
              if (specialGemSkillData.doEffectParam != null)
              {
                bMEndRoundAnimParam.skillEffectList.Add(specialGemSkillData.doEffectParam);
              }
            }
          }
        }
        else if (model.getBattleType() == BattleType.FAMILY_QUEST && model.dragonGemLevelSkillData != null && model.dragonGemLevelSkillData.SkillId > 0)
        {
          // In family quests with a dragon gem skill, mana goes down every normal round, and the
          // non-null update params are added to beforeBattleSkillEffect.
          var town = model.dragonGemLevelSkillData.ReduceMana();
          if (town != null)
          {
            bMEndRoundAnimParam.beforeBattleSkillEffect.Add(town);
          }
          // When mana reaches zero and the combo is not at its maximum, the dragon gem skill fires
          // at level 1. Then mana is reset and the combo cleared, in that order.
          if (model.dragonGemLevelSkillData.IsManaZero() && !model.dragonGemLevelSkillData.IsComboMax())
          {
            var dragonGemSkillData = new DragonGemSkillData();
            dragonGemSkillData.skillId = model.dragonGemLevelSkillData.SkillId;
            dragonGemSkillData.level = 1;
            dragonGemSkillData.Trigger(model);
            if (dragonGemSkillData.doEffectParam != null)
            {
              bMEndRoundAnimParam.skillEffectList.Add(dragonGemSkillData.doEffectParam);
            }
            var resetMana = model.dragonGemLevelSkillData.ResetMana();
            if (resetMana != null)
            {
              bMEndRoundAnimParam.beforeBattleSkillEffect.Add(resetMana);
            }
            var clearCombo = model.dragonGemLevelSkillData.ClearCombo();
            if (clearCombo != null)
            {
              bMEndRoundAnimParam.beforeBattleSkillEffect.Add(clearCombo);
            }

            // The dragon gem skill can wipe out a side, so deaths are read again. Dead heroes mean
            // a loss. Dead enemies mean a win on the last wave and the next wave otherwise, tested
            // in that order.
            bool allHero = model.isAllHeroDead();
            bool isAllEnemies = model.isAllEnemiesDead();
            if (allHero)
            {
              this.finishBattle(model, false);
              bMEndRoundAnimParam.isAllHeroDeadAfterSkill = allHero;
              return;
            }
            if (isAllEnemies)
            {
              bMEndRoundAnimParam.isAllEnemyDeadAfterSkill = isAllEnemies;
              if (model.isBattleEnd())
              {
                this.finishBattle(model, true);
                bMEndRoundAnimParam.isBattleEnd = true;
                return;
              }
              this.nextWave(model);
              bMEndRoundAnimParam.BMNextWaveAnimParam = this.nextWaveParam;
              return;
            }
          }
        }
      }
    }


    /// <summary>
    /// The rising damage starts only once roundTimes is strictly above the threshold:
    /// INIT_3V3_BUFF_ROUND_NUM for tournament battles with TournamentModel 3, and
    /// INIT_PVP_BUFF_ROUND_NUM for every other caller.
    /// </summary>
    private void updatePvpRoundTimes(BattleLogicModel model)
    {
      if (model.getBattleType() == BattleType.TOURNAMENT_BATTLE && model.TournamentModel == 3)
      {
        if (model.roundTimes > GameConstants.INIT_3V3_BUFF_ROUND_NUM)
        {
          this.updatePvpRoundText(model);
        }
      }
      else if (model.roundTimes > GameConstants.INIT_PVP_BUFF_ROUND_NUM)
      {
        this.updatePvpRoundText(model);
      }
    }

    /// <summary>
    /// pvpIncreaseDmg starts at 100 and grows by INIT_PVP_BUFF_VALUE × 100 for each round past the
    /// threshold. With 3 rounds past it and a buff value of 0.1, it is 3 × 0.1 × 100 + 100 = 130.
    /// The int cast cuts off any fraction.
    /// </summary>
    private void updatePvpRoundText(BattleLogicModel model)
    {
      float increaseDmg;
      if (model.getBattleType() == BattleType.TOURNAMENT_BATTLE && model.TournamentModel == 3)
      {
        increaseDmg = (float)(model.roundTimes - GameConstants.INIT_3V3_BUFF_ROUND_NUM) *
              GameConstants.INIT_PVP_BUFF_VALUE * 100f + 100f;
        model.pvpIncreaseDmg = (int)increaseDmg;
      }
      else
      {
        increaseDmg = (float)(model.roundTimes - GameConstants.INIT_PVP_BUFF_ROUND_NUM) *
              GameConstants.INIT_PVP_BUFF_VALUE * 100f + 100f;
        model.pvpIncreaseDmg = (int)increaseDmg;
      }
    }


    /// <summary>
    /// Records the outcome only once: a second call logs and returns, keeping the first result. The
    /// defeat reason is 0 for a win; for a loss it is 2 when roundTimesInput has reached a positive
    /// round limit, and 1 otherwise. The round count, limit and a server result of 1 or 0 are
    /// stored, and ChkHeroBreak runs last, after the win flag is set.
    /// </summary>
    public void finishBattle(BattleLogicModel model, bool isWin)
    {
      Logger.Log("[BattleLogicManager][finishBattle] b:" + isWin);
      if (model.isBattleFinish())
      {
        return;
      }

      model.setBattleFinish(true);
      model.setWin(isWin);
      model.getBattleResult().setWin(isWin);
      int defeatReason = 0;
      if (!isWin)
      {
        if (model.GetRoundLimit() > 0 && model.roundTimesInput >= model.GetRoundLimit())
        {
          defeatReason = 2;
        }
        else
        {
          defeatReason = 1;
        }
      }

      model.battleResult.battleDefeatReason = defeatReason;
      model.battleResult.roundTime = model.roundTimesInput;
      model.battleResult.roundLimit = model.GetRoundLimit();
      model.getBattleResult().setServerResult(isWin ? 1 : 0);
      model.ChkHeroBreak();
    }


    /// <summary>
    /// Forwards to the model only when it is non-null.
    /// </summary>
    public void checkHunmanKill(BattleLogicModel model)
    {
      if (model != null)
      {
        model.checkHunmanKill();
      }
    }

    /// <summary>
    /// When model is null the field keeps its earlier value; otherwise the model runs the check and
    /// its checkRealMSkill2Param is copied across.
    /// </summary>
    public void checkRealMSkill2(BattleLogicModel model)
    {
      if (model == null)
      {
        return;
      }

      model.checkRealMSkill2();
      this.checkRealMSkill2Param = model.checkRealMSkill2Param;
    }

    public void checkRealMSkill2ClearBuff(BattleLogicModel model)
    {
      if (model != null)
      {
        model.checkRealMSkill2ClearBuff();
        this.checkRealMSkill2ClearBuffParam = model.checkRealMSkill2ClearBuffParam;
        return;
      }
    }

    /// <summary>
    /// This overload takes one unit, forwards it to clearRealmBuffDead and produces no parameter.
    /// </summary>
    public void checkRealMSkill2ClearBuff(AbstractBattleUnit human, BattleLogicModel model)
    {
      if (model != null)
      {
        model.clearRealmBuffDead(human);
        return;
      }
    }

    /// <summary>
    /// Runs the three realm steps in the same order humanRoundEnd uses, with no round clearing or
    /// gem steps around them, and bundles their three parameters into checkRealmSkillParam.
    /// </summary>
    public void CheckRealmSkill(BattleLogicModel model)
    {
      this.checkRealmSkillParam = new CheckRealMSkillAnimParam();
      CheckRealMSkillAnimParam checkRealMSkillAnimParam = this.checkRealmSkillParam;
      this.checkRealMSkill2ClearBuff(model);
      this.checkRealMSkill2(model);
      this.RoundRealmDeadSkill(model, false, false);
      checkRealMSkillAnimParam.checkRealMSkill2ClearBuffParam = this.checkRealMSkill2ClearBuffParam;
      checkRealMSkillAnimParam.checkRealMSkill2Param = this.checkRealMSkill2Param;
      checkRealMSkillAnimParam.MRoundRealmDeadSkillParam = this.MRoundRealmDeadSkillParam;
    }

    /// <summary>
    /// Places the opening observers on the first entry of getEnemies when any enemy is alive, and
    /// records that unit's position as worldBoss. Observer i goes to watcherPosition[i], so that
    /// array needs at least watcherInit entries.
    /// </summary>
    public void worldBossInitLogic(BattleLogicModel model)
    {
      this.worldBossInitLogicParam = new BMBattleWorldBossInitLogicAnimParam();
      BMBattleWorldBossInitLogicAnimParam bMBattleWorldBossInitLogicAnimParam = this.worldBossInitLogicParam;
      HotConfTitanDifficulties titanDiffByLevelId = BattleLogicUtils.GetTitanDiffByLevelId(model.initInfo.levelID);
      if (model.getAliveEnemyNum() > 0)
      {
        BattleMonster monster = model.getEnemies()[0];
        for (int i = 0; i < titanDiffByLevelId.watcherInit; i++)
        {
          BattleObserver battleObserver = monster.AddObserver(titanDiffByLevelId,
              titanDiffByLevelId.watcherPosition[i]);
          bMBattleWorldBossInitLogicAnimParam.observerList
            .Add(BattleObserverSnapshot.Allocate(battleObserver));
        }

        bMBattleWorldBossInitLogicAnimParam.worldBoss = BattleUnitPos.Allocate(monster);
      }
    }

    /// <summary>
    /// levelId is set for every battle type, but the rest runs only for world boss battles. Every
    /// item's ban counter goes down each round, observers appear on rounds set by watcherRound, and
    /// one random item with stock is banned on rounds set by itemCd. Both values are used as
    /// modulus divisors, so they must not be zero.
    /// </summary>
    public void worldBossRoundBeginLogic(BattleLogicModel model)
    {
      this.worldBossRoundBeginLogicParam = new BMBattleWorldBossRoundBeginLogicAnimParam();
      BMBattleWorldBossRoundBeginLogicAnimParam bMBattleWorldBossRoundBeginLogicAnimParam =
        this.worldBossRoundBeginLogicParam;
      bMBattleWorldBossRoundBeginLogicAnimParam.levelId = model.initInfo.levelID;
      if (model.getBattleTypeEnum() != BattleTypeEnum.WorldBoss)
      {
        return;
      }

      List<BattleItem> items = model.items;
      for (int i = 0; i < model.items.Count; i++)
      {
        model.items[i].reduceBanRound();
      }

      HotConfTitanDifficulties titanDiffByLevelId =
        BattleLogicUtils.GetTitanDiffByLevelId(model.initInfo.levelID);
      // The test uses roundTimes + 1, so with a watcherRound of 3, calls at roundTimes 2, 5 and 8
      // add watcherNum observers each, provided an enemy still lives.
      if ((model.roundTimes + 1) % titanDiffByLevelId.watcherRound == 0)
      {
        HotLog.Info(
          string.Format("#WorldBoss# 每隔{0}回合召唤观察者,当前是{1}回合", titanDiffByLevelId.watcherRound,
            model.roundTimes + 1), new object[0]);
        if (!model.isAllEnemiesDead())
        {
          BattleMonster battleMonster = model.getEnemies()[0];
          for (int j = 0; j < titanDiffByLevelId.watcherNum; j++)
          {
            BattleObserver battleObserver = battleMonster.AddObserver(titanDiffByLevelId);
            bMBattleWorldBossRoundBeginLogicAnimParam.observerList
              .Add(BattleObserverSnapshot.Allocate(battleObserver));
          }
        }
      }

      // This test uses roundTimes itself, so with an itemCd of 4, bans fall at roundTimes 0, 4, 8
      // and so on.
      if (model.roundTimes % titanDiffByLevelId.itemCd == 0)
      {
        List<BattleItem> list = new List<BattleItem>(4);
        for (int k = 0; k < items.Count; k++)
        {
          BattleItem battleItem = items[k];
          // Only items whose amount is not zero can be banned. The list is shuffled through
          // CalculateManager with the model's random source, and its first entry is banned for
          // itemDuration rounds.
          if (battleItem.getAmount() != 0)
          {
            list.Add(battleItem);
          }
        }

        if (list.Count != 0)
        {
          list = ManagerBase<CalculateManager>.inst().randomize(model, model.getRand(), list);
          list[0].banItem(titanDiffByLevelId.itemDuration);
          bMBattleWorldBossRoundBeginLogicAnimParam.banItems.Add(list[0].getSn());
        }
      }
    }

    /// <summary>
    /// Drops the references held by the parameter fields named below so that their objects can be
    /// collected.
    /// </summary>
    public void DisposeAnimParam()
    {
      match3ResultParam = null;
      heroSkillAttackParam = null;
      itemSkillAttackParam = null;
      nextWaveParam = null;
      refreshHumanBuffParam = null;
      MRoundRealmDeadSkillParam = null;
      humanRoundEndParam = null;
      enemyRoundParam = null;
      enemyRoundEndParam = null;
      endRoundParam = null;
      checkRealmSkillParam = null;
      worldBossInitLogicParam = null;
      worldBossRoundBeginLogicParam = null;
    }
  }
}
