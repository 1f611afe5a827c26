
/*
 * Removes one randomly chosen buff from a target's type-1 buff list, using the battle's own random
 * source. Execute decides between immune, success or no-op. On success it may credit the father of
 * a minion caster, and it stores a snapshot of the target. ImpactClearRandomBuff151AnimParam syncs
 * the on-screen unit to that snapshot and plays the protect text or refreshes the buff UI,
 * followed by the hit effect.
 */
namespace Hot_Project.BattleLogic
{
    public class ImpactClearRandomBuff151 : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance created lazily by getInstance.
        /// </summary>
        private static ImpactClearRandomBuff151 instance;

        /// <summary>
        /// Gets the buff count and passes it as the bound to model.rand.nextInt, keyed by
        /// RANDOM_CLEAR_BUFF, the target's conf id and the impact sn. It then removes the buff at
        /// the drawn index. Returns false on an empty list or when clearBuffIndex reports failure.
        /// </summary>
        private bool LogicFun(AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model)
        {
            int count = t.getBuffsType1List().Count;
            if (count <= 0) return false;
            int index = model.rand.nextInt(model, count, BattleRandomType.RANDOM_CLEAR_BUFF, t.getConfId(), confImpact.sn);
            return t.clearBuffIndex(index);
        }
        
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, AbstractBattleUnit mine)
        {
            ImpactClearRandomBuff151AnimParam param = new ImpactClearRandomBuff151AnimParam() {IsSuccess = false, IsImmune = false, ConfImpact = confImpact};

            // Besides the resist signals, a target that cannot have buffs cleared is treated as
            // immune here.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1 || !t.isCanClearBuff())
            {
                param.IsImmune = true;
            }
            else
            {
                // With no type-1 buffs, both flags stay false, so the animation only syncs the
                // unit and shows nothing else.
                if (t.getBuffsType1List().Count > 0)
                {
                    var result = LogicFun(t, confImpact, model);
                
                    if (result)
                    {
                        param.IsSuccess = true;
                
                        #region 米歇尔战功记录
                        if (mine.isMinion())
                        {
                            BattleMinion minion = mine as BattleMinion;
                            if (minion != null && minion.father != null)
                            {
                                // The minion's father is credited with a battle value of 1, and
                                // both conf ids are passed to RecordBattleValueWithLimit.
                                BattleLogicUtils.RecordBattleValueWithLimit(model, minion.father.getConfId(), minion.getConfId(), 1, -1, null, null);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // A failed removal is shown the same way as immunity.
                        param.IsImmune = true;
                    }
                }
            }
            
            // The snapshot is taken after any removal, so the animation syncs to the post-clear
            // state.
            param.t = BattleUnitSnapshot.Allocate(t);

            return param;
        }

        public static ImpactClearRandomBuff151 getInstance()
        {
            if(instance == null)
            {
                instance = new ImpactClearRandomBuff151();
            }
            return instance;
        }
    }
    
    public class ImpactClearRandomBuff151AnimParam : BaseBattleImpactAnimParam
    {
        public bool IsSuccess;
        public bool IsImmune;
        public ConfImpact ConfImpact;
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            // The sync happens before either branch, so even the no-op case updates the unit from
            // the snapshot.
            target.SyncWithLogic(t);
            // Immunity is checked before success; Execute never sets both flags.
            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
            else if (IsSuccess)
            {
                // Redraws the buff icons to match the buff list synced above.
                target.refreshBuffUI();
                
                // delayEffect2 is in milliseconds; SetTimeOut delays the hit effect without
                // blocking this coroutine.
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
                
                // If the unit now blocks buff clearing, the protect text is shown as well.
                if (!target.IsCanClearBuff())
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                }
            }
        }
    }
}
