/*
 * Summons minions onto a unit and builds the param that animates them. If the unit cannot summon,
 * Execute returns a snapshot marked as blocked, and the animation shows the protect text instead.
 * Otherwise, when data1 is 1, it creates data2 minions from the minion config picked by level,
 * owned by the caster's root unit. It collects each minion's add animation, refreshes the minion
 * list once and snapshots the unit. Impact148AnimParam starts those animations together, checks
 * the minion group and then plays the hit effect.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact148 : ImpactFuncInterface
        {
            static Impact148 instance;
            public object Execute(AbstractBattleUnit t,
                ConfImpact confImpact, int level, AbstractBattleUnit mine, bool isDodge, BattleLogicModel model)
            {
                var animParam = new Impact148AnimParam
                {
                    ConfImpact = confImpact,
                    MinionAnimParamList = new List<BattleUnitAddMinionAnimParam>()
                };
                // This runs before the death check, so a dead unit that cannot summon still
                // returns a blocked param instead of null.
                if (!t.isCanSummonMinion())
                {
                    animParam.t = BattleUnitSnapshot.Allocate(t);
                    animParam.IsCanSummonMinion = false;
                    return animParam;
                }

                // A unit that is dead or at 0 Hp gets no summon and no animation.
                if (t.isDead() || t.Hp == 0)
                {
                    return null;
                }
                // The second clause can only be true when data1 is already 1, so the test comes
                // down to data1 == 1. Any other data1 adds no minions but still returns a param
                // marked as able to summon.
                if (confImpact.data1 == 1 || (isDodge && confImpact.type == (int)BattleLogic.ImpactType.DODGE_BUFF && confImpact.data1 == 1))//不用做特殊判断，这样设计是为了方便
                {
                    // data2 is the number of minions; 0 or a negative value adds none.
                    for (int i = 0; i < confImpact.data2; i++)
                    {
                        // rate is indexed by level - 1, so level 1 uses rate[0]; level must be
                        // between 1 and rate's length.
                        var confInfo = HotConfMinion.Get(confImpact.rate[level - 1]);
                        // When the caster is itself a minion, its godfather becomes the owner, so
                        // summons always hang off the root unit.
                        var minion = new BattleMinion(confInfo, mine.isMinion() ? mine.getGodFather() : mine, t, model);
                        if (model.pushLog)
                        {
                            // Log entry 20 holds the minion's sn, its Hp, 1 for a monster or 2
                            // otherwise, and the owner's conf id and position.
                            model.detailLogs.Add(
                                 new BattleServerDetailLog(20,
                                new int[] { confInfo.sn, minion.Hp, minion.isMonster() ? 1 : 2, minion.getGodFather().getConfId(), minion.getGodFather().getPosition() }));
                        }
                        t.AddMinion(minion);

                        // The unit's add-minion param is read right after each AddMinion, which
                        // gives one animation entry per summoned minion.
                        animParam.MinionAnimParamList.Add(t.AddMinionAnimParam);
                    }

                    // The list is refreshed once, after all minions are added.
                    t.RefreshMinionList();
                    animParam.RefreshMinionListAnimParam = t.RefreshMinionListAnimParam;
                }
                animParam.t = BattleUnitSnapshot.Allocate(t);
                animParam.IsCanSummonMinion = true;
                return animParam;
            }

            public static Impact148 getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact148();
                }
                return instance;
            }
        }

        public class Impact148AnimParam : BaseBattleImpactAnimParam
        {
            public bool IsCanSummonMinion;
            public ConfImpact ConfImpact;
            public List<BattleUnitAddMinionAnimParam> MinionAnimParamList;
            public AnimParam4SameTimeShow RefreshMinionListAnimParam;
            public override System.Collections.IEnumerator ExecuteAnim()
            {
                var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }
                target.SyncWithLogic(t);
                // A blocked summon only shows the protect text in the miss skin and stops.
                if (!IsCanSummonMinion)
                {
                    target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                    yield break;
                }

                // Each minion's animation is started as its own coroutine, so all of them play at
                // once.
                for (int i = 0; i < MinionAnimParamList.Count; i++)
                {
                    var item = MinionAnimParamList[i];
                    if (item != null)
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(item.ExecuteAnim());
                }

                if (RefreshMinionListAnimParam != null)
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());

                // The minion group check is handed to EventHelper after the refresh animation has
                // been started.
                EventHelper.Instance.Do(target.CheckMinionGroup);
                if (ConfImpact.hitEffect.Length > 0)
                {
                    if (ConfImpact.delayEffect2 > 0)
                    {
                        // delayEffect2 is in milliseconds; 0 or less shows the effect at once.
                        yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                    }
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
        }
    }
}
