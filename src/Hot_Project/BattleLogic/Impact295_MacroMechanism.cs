/*
 * Impact295_MacroMechanism runs a configured impact against a target. It first applies the buff
 * impact named by data1 through ImpactAddBuff, then casts data2 to AdditionalEffects and does one
 * extra step: a second buff, direct damage, a minion skill, a power-speed change, or seeding
 * counters on the buff that was just added. The result of every step is collected into an
 * Impact295AnimParam, which is returned to the caller with a snapshot of the target. Several
 * branches look the buff up again by buffImplConf.sn, so they depend on the data1 buff having been
 * added before the switch runs. Impact295AnimParam.ExecuteAnim later replays the collected results
 * on the scene.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 重构logic:
    /// 执行impact时，向模拟系统中生成对应的animparam，返回到impactType，由上一层impactsProcesser进行组合
    /// 执行animparam时使用，播放逻辑（会考虑到播放组合impact，避免出现impact间的冲突）
    /// </summary>
    public class Impact295_MacroMechanism : ImpactFuncInterface
    {
        /// <summary>
        /// Created lazily by getInstance and shared by every caller; the class keeps no per-call
        /// state in fields.
        /// </summary>
        static Impact295_MacroMechanism instance;

        /// <summary>
        /// Returns null when the caster or target is null or when the data1 buff config is missing;
        /// otherwise it returns a filled Impact295AnimParam.
        /// </summary>
        public object Execute(BattleLogicModel model, int elementReflectBuff, int elementPCount,
            bool isProtect, AbstractBattleUnit target, ConfImpact confImpact,
            int level, AbstractBattleUnit mine, AbstractBattleUnit selectedTarget4Hurt, List<AbstractBattleUnit> oldSelectTargetList)
        {
            if (mine == null || target == null)
            {
                HotLog.Error("impact:{0}施法者或施法目标为空", confImpact.type);
                return null;
            }
            //向自己添加buff
            ConfImpact buffImplConf = ConfImpact.Get(confImpact.data1);
            // Without the data1 config nothing is applied and no animation data is built.
            if (buffImplConf == null)
            {
                HotLog.Error("impact:{0}生成buff的impact配置为空，sn为: {1}", confImpact.type, confImpact.data1);
                return null;
            }

            Impact295AnimParam impact295AnimParam = new Impact295AnimParam();
            impact295AnimParam.ConfImpact = confImpact;
            // The data1 buff goes onto target, with mine passed as the caster; its animation
            // result becomes the first entry in AddBuffListAnimParam.
            object addBuffAnimParam = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, target,
                buffImplConf, level, mine, model, 0, 0, selectedTarget4Hurt, oldSelectTargetList);
            {

                // On a freshly built param this field starts out null, so it is created here; the
                // AddBuff branch below adds to it without checking.
                if (impact295AnimParam.AddBuffListAnimParam == null)
                {
                    impact295AnimParam.AddBuffListAnimParam = new AnimParam4SameTimeShow();
                }
                impact295AnimParam.AddBuffListAnimParam.Add(addBuffAnimParam);
            }

            BattleBuff myBuff = null;
            //判断要添加的附加buff(如果有的话)
            AdditionalEffects additionalEffect = (AdditionalEffects)(byte)confImpact.data2;
            switch (additionalEffect)
            {
                // A missing data3 config skips the second buff silently; otherwise its animation
                // is played alongside the first buff's.
                case AdditionalEffects.AddBuff:
                    //添加附加buff
                    ConfImpact addBuffImplConf = ConfImpact.Get(confImpact.data3);
                    if (addBuffImplConf == null)
                    {
                        break;
                    }
                    {
                        object addConditionBuffAnimParam = ImpactAddBuff.getInstance().Execute(elementReflectBuff, elementPCount, isProtect, target,
                            addBuffImplConf, level, mine, model, 0, 0, selectedTarget4Hurt, oldSelectTargetList);
                        impact295AnimParam.AddBuffListAnimParam.Add(addConditionBuffAnimParam);
                    }
                    break;
                case AdditionalEffects.RealDamage:
                    // Damage is mine's attack times data3 percent, truncated: attack 1200 with
                    // data3 25 gives 300.
                    int dmgValue = (int)(BattleLogicUtils.getAtk(mine, true, true) * confImpact.data3 / 100f);
                    HurtParam hurtParam = new HurtParam();
                    hurtParam.damage = dmgValue;
                    hurtParam.isSpecialSkill = true;
                    hurtParam.playAnimDamage = 0;
                    // Both output fields are zeroed, and after Hurt they are read back to build
                    // the animation numbers.
                    hurtParam.realDamage = 0;
                    target.Hurt(hurtParam);
                    HurtDataAnimParam hurtDataAnimParam = new HurtDataAnimParam();
                    // playAnimDamage feeds damage and realDamage feeds playDamage; ExecuteAnim
                    // passes them to skillHurt in that order.
                    hurtDataAnimParam.damage = hurtParam.playAnimDamage;
                    hurtDataAnimParam.playDamage = hurtParam.realDamage;
                    hurtDataAnimParam.confImpact = confImpact;
                    hurtDataAnimParam.BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam;
                    impact295AnimParam.hurtDataAnim = hurtDataAnimParam;
                    break;
                case AdditionalEffects.RecordEnemyAliveCount:
                    // Stores the current wave and the live enemy count on the buff. The
                    // IsHaveDeadDuringBuff check in Impact296_SpellBuff compares against such a
                    // stored count while the wave is unchanged.
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    myBuff.setStartWave(model.waveAmount);
                    myBuff.attackedNum = target.getCurEmemyCount();
                    break;
                case AdditionalEffects.AddMinion:
                    // Casts the data3 skill at level 1 as mine. A monster caster targets heroes
                    // and has monsters as allies, while a hero caster does the reverse.
                    ConfSkill skillConfMinion = ConfSkill.Get(confImpact.data3);
                    BattleSkill skillInstMinion = new BattleSkill(model, skillConfMinion, mine, 1, false, 0, 0);
                    if (mine.isMonster())
                    {
                        skillInstMinion.SetTarget(mine, model.getAllHeros(), model.getEnemies(), true);
                    }
                    else
                    {
                        skillInstMinion.SetTarget(mine, model.getEnemies(), model.getAllHeros(), false);
                    }
                    skillInstMinion.DoEffect(target);
                    impact295AnimParam.sameTimeShow.Add(skillInstMinion.doEffectParam);
                    break;
                // Saves the target's current max power in attackedNum before changing it; the
                // ManaValue fallback in Impact296_SpellBuff passes attackedNum back to
                // ChangePowerSpeedByPowerNum.
                case AdditionalEffects.ChangePowerMax:
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff != null)
                    {
                        myBuff.attackedNum = target.getMaxPower();
                    }
                    object result = Impact235_ChangePowerMax.getInstance().ChangePowerSpeedByPowerNum(target, confImpact.data3, model);
                    if (result != null)
                    {
                        impact295AnimParam.sameTimeShow.Add(result);
                    }
                    // Read after the speed change. Only a negative result lowers power: data4 -50
                    // with max power 1000 gives -500, which is passed to ImpactSetPower.
                    float reducePowerValue = confImpact.data4 * target.getMaxPower() / 100f;
                    if (reducePowerValue < 0)
                    {
                        object impact129AnimParam = ImpactSetPower.getInstance().Execute(target, (int)reducePowerValue, model);
                        if (impact129AnimParam != null)
                        {
                            impact295AnimParam.sameTimeShow.Add(impact129AnimParam);
                        }
                    }
                    break;
                case AdditionalEffects.ChangePowerMaxMine:
                    // Fallback used when GameConstants.powerAddSpeed is null or has fewer than two
                    // entries; otherwise entry 1 is used.
                    int powerSpeedMine = 650;
                    if (GameConstants.powerAddSpeed != null && GameConstants.powerAddSpeed.Count > 1)
                    {
                        powerSpeedMine = GameConstants.powerAddSpeed[1];
                    }
                    {
                        myBuff = target.getBuffWithSn(buffImplConf.sn);
                        if (myBuff != null)
                        {
                            myBuff.attackedNum = 0;
                        }
                        object object299 = Impact235_ChangePowerMax.getInstance().ChangePowerSpeedByPowerNum(target, powerSpeedMine, model);
                        if (object299 != null)
                        {
                            impact295AnimParam.sameTimeShow.Add(object299);
                        }
                    }
                    break;

                // Resets the buff's counter. TriggerBeHurt in Impact296_SpellBuff increments
                // attackedNum on each trigger, and the TriggerTimes condition compares it.
                case AdditionalEffects.BeAttackedTriggerSkill:
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    myBuff.attackedNum = 0;
                    break;
                // Same reset as BeAttackedTriggerSkill, applied to a buff of this kind.
                case AdditionalEffects.AddBuffTriggerAddPower:

                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    myBuff.attackedNum = 0;
                    break;
                // Records the same wave and enemy count as RecordEnemyAliveCount and also marks
                // the buff with attackNum 9.
                case AdditionalEffects.TriggerSkill:
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    myBuff.setStartWave(model.waveAmount);
                    myBuff.attackedNum = target.getCurEmemyCount();
                    myBuff.attackNum = 9;
                    break;
                //search code:LinkDamage
                case AdditionalEffects.LinkDamage:
                    // Stores the friend count and attackNum 10. Impact296_SpellBuff's
                    // IsHaveDeadDuringBuff check looks for attackNum 10 and then moves the check
                    // onto the buff's startHuman.
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    myBuff.setStartWave(model.waveAmount);
                    myBuff.attackedNum = target.getCurFriendCount();
                    myBuff.attackNum = 10;
                    break;
                case AdditionalEffects.Bloodsucking:
                    myBuff = target.getBuffWithSn(buffImplConf.sn);
                    if (myBuff == null)
                    {
                        break;
                    }
                    // attackedNum holds this impact's sn rather than a count here.
                    myBuff.attackNum = 11;
                    myBuff.attackedNum = confImpact.sn;
                    break;
                case AdditionalEffects.None:
                    break;
                default:
                    HotLog.Error("impactSn:{0}配置的取值类型:{1},没有写相应的代码,需要检查一下", confImpact.sn, additionalEffect);
                    break;
            }
            // The snapshot is taken after every branch has run, so it carries post-damage and
            // post-power state; ExecuteAnim uses it to find and sync the scene unit.
            impact295AnimParam.t = BattleUnitSnapshot.Allocate(target);
            return impact295AnimParam;
        }


        /// <summary>
        /// Creates the shared instance on the first call.
        /// </summary>
        public static Impact295_MacroMechanism getInstance()
        {
            if (instance == null)
            {
                instance = new Impact295_MacroMechanism();
            }

            return instance;
        }

    }




    /// <summary>
    /// 宏机关,只能给一次addbuff想换策略:修改addbuff
    /// </summary>
    public class Impact295AnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Source of hit count, timing and icon for the hurt numbers shown in ExecuteAnim.
        /// </summary>
        public ConfImpact ConfImpact;
        /// <summary>
        /// Holds the animations of the buffs added by Execute; they play together in a single
        /// coroutine.
        /// </summary>
        public AnimParam4SameTimeShow AddBuffListAnimParam;
        /// <summary>
        /// Initialised here so branches can add to it without a null check.
        /// </summary>
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();



        /// <summary>
        /// Set only by the RealDamage branch; otherwise it stays null.
        /// </summary>
        public HurtDataAnimParam hurtDataAnim;


        /// <summary>
        /// Contains no yield return, so it finishes at once. Each part runs in its own coroutine
        /// started on battleScene, so the parts play concurrently rather than in sequence.
        /// </summary>
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // If the target's scene unit is missing, nothing plays, not even sameTimeShow.
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            // The unit is synced to the logic snapshot before any animation starts, so the
            // animations begin from the post-impact state.
            target.SyncWithLogic(t);
            if (AddBuffListAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(AddBuffListAnimParam.ExecuteAnim());
            }

            if (hurtDataAnim != null)
            {
                // Damage numbers, HP refresh and the hit movie appear only when Hurt produced a
                // hurt animation param.
                if (hurtDataAnim.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, ConfImpact));
                    if (target != null)
                    {
                        //来源于buffimpact，播放的是debuffkeep
                        target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null, null, ConfImpact.buffIcon);
                    }
                    if (target != null)
                    {
                        target.GetUI().RefreshHp(0, false);
                    }
                    target?.HurtMovie(null);
                }
            }

            // Started even when the list is empty.
            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
        }
    }
}
