
/*
 * Creates confImpact.data1 dragon-slayer gems by calling Impact200CreateDragonSlayerGem.LogicFun
 * once per gem, with -1 and false as its first two arguments. Each non-null result is gathered
 * into one AnimParam4SameTimeShow.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact228_CreateDragonSlayerGem_Spell : ImpactFuncInterface
    {
        private static Impact228_CreateDragonSlayerGem_Spell instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            if (mine.isLogicDead())
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }
            // A data1 of zero or less returns null instead of an empty group.
            if (confImpact.data1 <= 0)
            {
                return null;
            }

            AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0; i < confImpact.data1; i++)
            {
                Impact200AnimParam impact200AnimParam = Impact200CreateDragonSlayerGem.getInstance().LogicFun(-1, false, target, confImpact,
                    level, mine, model) as Impact200AnimParam;
                // Calls that return no Impact200AnimParam are dropped: data1 = 3 with one failed
                // call yields a group of two.
                if (impact200AnimParam != null)
                {
                    animParam4SameTimeShow.Add(impact200AnimParam);
                }
            }
            
            return animParam4SameTimeShow;
        }

        public static Impact228_CreateDragonSlayerGem_Spell getInstance()
        {
            if (instance == null)
            {
                instance = new Impact228_CreateDragonSlayerGem_Spell();
            }

            return instance;
        }
    }
}
