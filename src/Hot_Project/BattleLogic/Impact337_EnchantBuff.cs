/*
 * Passes an infection buff from a unit to its target. It removes the buff from the holder, then
 * casts the skill named by the buff's data2 on the target, with the unit that first applied the
 * buff as the caster. If the target then holds a buff of the same type, the remaining round count
 * is copied onto it. Buff refreshes and the skill's effect are gathered into one group that plays
 * together.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// impact337 感染
    /// </summary>
    public class Impact337_EnchantBuff : ImpactFuncInterface
    {
        private static Impact337_EnchantBuff instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model)
        {
            if (mine == null || t == null)
            {
                return null;
            }

            // Only the first buff of this type is used. Without one nothing changes and null is
            // returned.
            BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact337_EnchantBuff, 0);
            if (buff == null)
            {
                return null;
            }
            Impact337AnimParam animParam = new Impact337AnimParam();
            // The buff is removed by config sn before the skill is cast, and a buff refresh for
            // the holder is queued right after.
            mine.clearBuffWithImpactSn(buff.conf.sn);
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(mine);
            animParam.sameTimeShow.Add(animParam4Buffs);

            // The skill is cast by the unit that applied the buff, at the buff's level. The
            // monster/hero branch sets that caster's enemy and ally lists.
            AbstractBattleUnit skillMine = buff.startHuman;
            BattleSkill battleSkill = new BattleSkill(model, ConfSkill.Get(buff.conf.data2), skillMine, buff.level, false);
            if (skillMine.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(skillMine, model.getAllHeros(), model.getEnemies(), true);
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(skillMine, model.getEnemies(), model.getAllHeros(), false);
            }

            battleSkill.DoEffect(t);
            animParam.sameTimeShow.Add(battleSkill.doEffectParam);

            // If the target has a buff of this type after the skill, its round count is set to the
            // holder's, so the infection keeps its old remaining duration.
            BattleBuff buff2 = t.getBuffWithType((int)ImpactType.Impact337_EnchantBuff, 0);
            if (buff2 != null)
            {
                buff2.setRound(buff.getRound());
                AnimParam4Buffs animParam4Buffs2 = new AnimParam4Buffs();
                animParam4Buffs2.Allocate(t);
                animParam.sameTimeShow.Add(animParam4Buffs2);
            }

            return animParam;
        }

        public static Impact337_EnchantBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact337_EnchantBuff();
            }
            return instance;
        }
    }
}
