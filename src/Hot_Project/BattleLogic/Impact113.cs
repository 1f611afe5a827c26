/*
 * Summons the minion that ConfHero sets for unit t's hero. Execute always returns an
 * Impact113AnimParam. It records whether summoning is allowed, and stops early when t is dead, has
 * no casterMinion, or is the same unit as mine. It then builds a BattleMinion; a demon minion on a
 * demon-resistant unit turns into a resist animation instead. Otherwise it logs the summon, adds
 * and refreshes the minions, and keeps their animation parameters and fresh snapshots. ExecuteAnim
 * shows the protect text, the resist animation, or the summon and refresh animations, in that
 * order of priority.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections;
    using UnityEngine;

    public class Impact113 : ImpactFuncInterface
    {
        private static Impact113 instance;

        public object Execute(
            AbstractBattleUnit t,
            ConfImpact confImpact,
            int level,
            AbstractBattleUnit mine,
            bool isDodge,
            BattleLogicModel model)
        {
            var canSummon = t.isCanSummonMinion();
            // The param is built first so every exit returns one. An IsCanSummonMinion of false
            // makes ExecuteAnim show the protect text.
            var animParam = new Impact113AnimParam
            {
                IsCanSummonMinion = canSummon, ConfImpact = confImpact, t = BattleUnitSnapshot.Allocate(t),
                Mine = BattleUnitSnapshot.Allocate(mine)
            };
            if (!canSummon)
            {
                return animParam;
            }

            // Exits after this point leave IsCanSummonMinion true with no minion, refresh or
            // resist parameter. ExecuteAnim then only syncs the units and plays nothing.
            if (t.isDead() || t.Hp == 0)
            {
                return animParam;
            }

            var casterMinion = 0;
            // A missing ConfHero entry leaves casterMinion at 0, which ends the summon below.
            ConfHero confHero = ConfHero.Get(t.getConfId());
            if (confHero != null)
            {
                casterMinion = confHero.casterMinion;
            }

            if (casterMinion == 0 || t == mine)
            {
                return animParam;
            }

            HotConfMinion confMinion = HotConfMinion.Get(casterMinion);
            // The minion is built before the resist check so its IsDemon flag can be tested. A
            // resisted minion is never added to t.
            BattleMinion battleMinion =
                new BattleMinion(confMinion, t, t, model, 0, (ConfImpact)null);
            if (battleMinion.IsDemon && BattleLogicUtils.isResistDemonMinion(t))
            {
                animParam.AnimParam4Resist = new AnimParam4Resist
                {
                    target = BattleUnitPos.Allocate(t)
                };
                return animParam;
            }

            if (model.pushLog)
            {
                // The log holds the minion sn, its HP as an int, its side (1 for a monster, 2
                // otherwise), and its owner's config id and position.
                model.detailLogs.Add(new BattleServerDetailLog((int)SkillLog.SUMMON_MINION,
                    new[]
                    {
                        confMinion.sn, (int)battleMinion.Hp,
                        battleMinion.isMonster() ? 1 : 2,
                        battleMinion.getGodFather().getConfId(),
                        battleMinion.getGodFather().getPosition()
                    }));
            }

            // The two animation parameters read next are taken from t after these calls, so they
            // must come after AddMinion and RefreshMinionList.
            t.AddMinion(battleMinion, null, false, false);
            t.RefreshMinionList();
            animParam.MinionAnimParam = t.AddMinionAnimParam;
            animParam.RefreshMinionListAnimParam = t.RefreshMinionListAnimParam;
            // The snapshots are taken again after the summon, so the view syncs to the state that
            // includes the new minion.
            animParam.Mine = BattleUnitSnapshot.Allocate(mine);
            animParam.t = BattleUnitSnapshot.Allocate(t);
            return animParam;
        }

        public static Impact113 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact113();
            }

            return instance;
        }
    }

    public class Impact113AnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        public ConfImpact ConfImpact;
        public bool IsCanSummonMinion;
        public BattleUnitAddMinionAnimParam MinionAnimParam;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam;
        public AnimParam4Resist AnimParam4Resist;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman t_battleHuman = HotSingleton<BattleManager>.Instance
                .battleInfo.GetBattleHuman(t);
            if (t_battleHuman == null)
            {
                yield break;
            }

            t_battleHuman.SyncWithLogic(t);
            if (Mine != null)
            {
                BattleHuman mine_battleHuman = HotSingleton<BattleManager>.Instance
                    .battleInfo.GetBattleHuman(Mine);
                mine_battleHuman?.SyncWithLogic(Mine);
            }

            // Priority: a blocked summon, then a resist, then the summon itself.
            if (!IsCanSummonMinion)
            {
                t_battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
            }
            else if (AnimParam4Resist != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                    .StartCoroutine(AnimParam4Resist.ExecuteAnim());
            }
            else
            {
                if (MinionAnimParam != null)
                {
                    ConfImpact confImpact = ConfImpact;
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(MinionAnimParam.ExecuteAnim());
                    // The hit effect plays only with a minion animation. A delayEffect2 of 200
                    // waits 0.2 s after the minion animation has started.
                    if (confImpact.hitEffect.Length > 0)
                    {
                        if (confImpact.delayEffect2 > 0)
                        {
                            yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                        }

                        MatchEffectManager.showSKillEffectNew(t_battleHuman, confImpact.hitEffect[0], confImpact.delayEffect2,
                            null, null);
                        
                        ShowWhiteColor(confImpact, t_battleHuman);
                    }
                }

                // When a delay was applied, the refresh starts after it, not together with the
                // minion animation.
                if (RefreshMinionListAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
                }
                
            }
        }
    }
}
