/*
 * Heals a target by a fixed amount per dragon gem on the grid owned by the caster's side, capped
 * by BattleLogicUtils.getCureMax. Impact225AnimParam syncs the target's view, waits for the
 * recover animation and then plays the heal movie.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact225_Gem_Num_Cure : ImpactFuncInterface
    {
        private static Impact225_Gem_Num_Cure instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            int dragonGemCount = 0;
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                // A gem counts when its owner is on the same side as mine, monster or hero.
                if (battleGridItem.isDragonGem() && battleGridItem.getMiData().getFather().isMonster() == mine.isMonster())
                {
                    dragonGemCount++;
                }
            }

            // The death checks come after the count, so the count runs even when null is returned.
            if (mine.isLogicDead())
            {
                return null;
            }

            if (target.isLogicDead())
            {
                return null;
            }

            // Example: data1 = 50 with 3 matching gems asks for 150 before the cap. With no gems
            // the cure is 0 and Recover still runs.
            int cure = confImpact.data1 * dragonGemCount;
            int cappedCure = BattleLogicUtils.getCureMax(target, new BattleBuff(confImpact, level), cure);
            target.Recover(cappedCure, RecoverType.RecoverSkill);
            return new Impact225AnimParam
            {
                t = BattleUnitSnapshot.Allocate(target),
                confImpact = confImpact,
                MBattleUnitRecoverAnimParam = target.MBattleUnitRecoverAnimParam
            };
        }

        public static Impact225_Gem_Num_Cure getInstance()
        {
            if (instance == null)
            {
                instance = new Impact225_Gem_Num_Cure();
            }

            return instance;
        }
    }

    public class Impact225AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact confImpact;

        public BattleUnitRecoverAnimParam MBattleUnitRecoverAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }

            target.SyncWithLogic(t);
            // Waits for the recover animation before the movie, which receives its RealRecover
            // amount.
            yield return MBattleUnitRecoverAnimParam.ExecuteAnim();
            target.PlayRecoverMovie(confImpact, MBattleUnitRecoverAnimParam.RealRecover, delegate
            {
				ShowWhiteColor(confImpact, target);
            });
        }
    }
}
