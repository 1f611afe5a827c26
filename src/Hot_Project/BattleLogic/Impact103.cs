/*
 * Implements an equipment talent that sends part of the damage a unit takes back to its attacker.
 * LogicFunNew checks that the defender's talent impact is TALENT_REFLECT and rolls its rate while
 * the attacker is alive. It then works out the rebound from the damage, capped by the defender's
 * HP, and applies it to the attacker through Hurt. Execute turns the resulting pair into an
 * Impact103AnimParam with snapshots of both units. ExecuteAnim syncs both visible units, shows the
 * counter-attack damage on the attacker (on its owner when the attacker is a minion), handles
 * death, and then plays the defender's effects.
 */
namespace Hot_Project.BattleLogic
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class Impact103 : ImpactFuncInterface
    {
        private static Impact103 instance;

        /// <summary>
        /// Returns {real damage, displayed damage} as Hurt fills them in. Returns null when the
        /// talent is missing or of another type, the attacker is dead, the rate list is empty or
        /// the roll misses.
        /// </summary>
        private int[] LogicFunNew(AbstractBattleUnit t, AbstractBattleUnit mine, int damage, BattleLogicModel model)
        {
            ConfImpact confImpact = t.getEquipmentSkillTalentImpact();
            if (confImpact == null || confImpact.type != (int)ImpactType.TALENT_REFLECT)
            {
                return null;
            }

            int equSkillId = t.getEquipmentSkillTalentId();

            bool isHit = false;
            if (mine.Hp > 0 && confImpact.talentRate.Length > 0)
            {
                int confId = t.getConfId();
                int pos = t.getPosition();
                bool isMonster = t.isMonster();
                isHit = BattleLogicUtils.isSuccess(model, confImpact.talentRate[0], model.rand, BattleRandomType.EQUIPMENT_HIT, confId, pos,
                    isMonster, equSkillId);
                if (isHit && model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog((int)SkillLog.EFFECT_4,
                        new int[] { confId, pos, isMonster ? 1 : 2, equSkillId}));
                }
            }

            if (!isHit)
            {
                return null;
            }

            // rate[0] is a percentage. With rate[0] 30, damage 500 and t.Hp 400, the rebound is
            // Floor(400 * 0.3) = 120.
            var rate = confImpact.rate[0] / 100f;
            var reboundDamage = (int)Math.Floor(Math.Min(damage, t.Hp) * rate);
            // realDamage and playAnimDamage start at 0 and are outputs that mine.Hurt writes back
            // into this object.
            var data = new HurtParam()
            {
                damage = reboundDamage,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = true
            };
            // isSpecialSkill is true, which matters to damage checks such as Impact107, where a
            // buff with data2 of 1 rolls only for special-skill hits.
            mine.Hurt(data);
            int realDamage = data.realDamage;
            reboundDamage = data.playAnimDamage;
                                                                               
            // Order matters: ExecuteAnim reads index 0 as real damage and index 1 as displayed
            // damage.
            return new int[2]{realDamage,reboundDamage};
        }
        
        public object Execute(AbstractBattleUnit t, AbstractBattleUnit mine, int damage, 
           BattleLogicModel model)
        {
            var reboundDamages = LogicFunNew(t, mine, damage, model);
            if (reboundDamages != null)
            {
                return new Impact103AnimParam
                {
                    Vector2 = reboundDamages, t = BattleUnitSnapshot.Allocate(t), Mine = BattleUnitSnapshot.Allocate(mine),
                    ConfImpact = t.getEquipmentSkillTalentImpact()
                };
            }

            return null;
        }

        public static Impact103 getInstance()
        {
            if (instance == null)
            {
                instance = new Impact103();
            }
            
            return instance;
        }
    }

    public class Impact103AnimParam : BaseBattleImpactAnimParam
    {
        /// <summary>
        /// Holds {realDamage, displayedDamage} from LogicFunNew.
        /// </summary>
        public int[] Vector2;
        public ConfImpact ConfImpact;
        public BattleUnitSnapshot Mine;

        public override IEnumerator ExecuteAnim()
        {
            if (t == null || Mine == null)
            {
                yield break;
            }

            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo
                .GetBattleHuman(t);
            BattleHuman mine = HotSingleton<BattleManager>.Instance.battleInfo
                .GetBattleHuman(Mine);
            if (target == null || mine == null)
            {
                yield break;
            }

            target.SyncWithLogic(t);
            mine.SyncWithLogic(Mine);

            // An array that is null or shorter than two falls back to 0 for both numbers.
            int realDamage = Vector2 != null && Vector2.Length > 1 ? Vector2[0] : 0;
            int damage = Vector2 != null && Vector2.Length > 1 ? Vector2[1] : 0;
            IBattleUnit ui2 = mine.GetUI();
            // A minion's damage numbers are shown on its owner's UI.
            if (mine.IsMinion)
            {
                ui2 = mine.GetGodFather().GetUI();
            }

            // The callback plays minion death on the owner or the unit itself. It then kills the
            // attacker once if its HP is 0 or less; hasPlayedDead keeps a later callback from
            // killing it again.
            ui2.showDamageUI(realDamage, damage, delegate
            {
                if (mine.IsMinion)
                {
                    mine.GetGodFather().PlayDeadMinion();
                }
                else
                {
                    mine.PlayDeadMinion();
                }

                if (mine.getHp() <= 0L && !mine.hasPlayedDead)
                {
                    mine.hasPlayedDead = true;
                    mine.kill(null);
                }

            }, "icon_buff_counterAtk");
            mine.PlayImpact107Action();
            
            // The defender's effects start only after the damage display has been started, and
            // they wait delayEffect2 ms first when it is positive.
            if (ConfImpact != null)
            {
                if (ConfImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(ConfImpact.delayEffect2 / 1000f);
                }

                MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2, null, null);
                
                ShowWhiteColor(ConfImpact, target);
                
                MatchEffectManager.showSKillEffectNew2(target, target.GetEquipmentSkillTalentEffect());
            }
        }
    }
}
