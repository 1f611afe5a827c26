/*
 * Raises the gem-level skill's max mana according to how many members of the caster's family are
 * in the team, and animates the change. Execute looks up the family's member count in
 * model._memberHeroCount and stores rate[count - 1] in ExtraGemLevelMaxMana. It returns an
 * animation that plays a hit effect on the caster and refreshes the gem skill energy bar.
 */
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact421_AddGemLevelMaxMana : ImpactFuncInterface
    {
        static Impact421_AddGemLevelMaxMana instance = null;
        public object Execute(AbstractBattleUnit cast, ConfImpact confImpact, BattleLogicModel model)
        {
            if (cast == null)
            {
                return null;
            }
            if (cast.Hp <= 0)
            {
                return null;
            }
            // Only living, non-enemy casters with a nonzero family apply; a family missing from
            // the count table, or with a count of 0 or less, does nothing.
            if (cast.isEnemy())
            {
                return null;
            }

            var family = cast.getFamily();
            if (family == 0)
            {
                return null;
            }
            if (!model._memberHeroCount.TryGetValue(family, out var count))
            {
                return null;
            }

            if (count <=0)
            {
                return null;
            }
            // rate is indexed by count - 1, so count 3 reads rate[2]; the value overwrites
            // ExtraGemLevelMaxMana rather than adding to it.
            int value = confImpact.rate[count - 1];
            model.ExtraGemLevelMaxMana = value;
            return new Impact421_AddGemLevelMaxManaAnimParam()
            {
                BattleLogicModel = model,
                Impact = confImpact,
                Target = BattleUnitPos.Allocate(cast)
            };
        }
        
        public static Impact421_AddGemLevelMaxMana getInstance()
        {
            if (instance == null)
            {
                instance = new Impact421_AddGemLevelMaxMana();
            }
            return instance;
        }    
    }

    public class Impact421_AddGemLevelMaxManaAnimParam : AnimParamBase
    {
        public BattleLogicModel BattleLogicModel;
        /// <summary>
        /// Stored as a BattleUnitPos, so the displayed unit is looked up again when the animation
        /// plays.
        /// </summary>
        public BattleUnitPos Target;
        public ConfImpact Impact;
        public override IEnumerator ExecuteAnim()
        {
            if (BattleLogicModel.gemLevelSkillData == null)
            {
                yield break;
            }
            var targetUnit = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Target);
            if (targetUnit != null)
            {
                var confImpact = Impact;
                // delayEffect2 is in milliseconds, and only the first hitEffect is shown.
                if (confImpact.delayEffect2 > 0)
                {
                    yield return new WaitForSeconds(confImpact.delayEffect2 / 1000f);
                }

                if (confImpact.hitEffect.Length > 0)
                {
                    MatchEffectManager.showSKillEffect(targetUnit, confImpact.hitEffect[0],0, null, null);
                }
            }
            // Runs even when the displayed unit is not found, and reads CurrentMana and MaxMana at
            // playback time rather than when the impact was applied.
            HotSingleton<BattleManager>.Instance.BattleScene.UpdateSpecialGemSkillFullEnergy(BattleLogicModel.gemLevelSkillData.CurrentMana, BattleLogicModel.gemLevelSkillData.MaxMana);
            yield return null;
        }
    }
}
