/*
 * Spreads a damage-over-time buff from a living unit to one randomly chosen living ally. Allies
 * for which both the LAST_HURT_PLUS and Change_Dot_To_Hot_219 lookups return null are preferred.
 * If no ally qualifies, the full ally list is used. The chosen ally gets the buff configured by
 * data1 at the given skill level, unless it already has an Impact334 buff.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// impact 334 科技尘：DOT传导
    /// </summary>
    public class Impact334_DotDiffusion : ImpactFuncInterface
    {
        private static Impact334_DotDiffusion instance;
        public object Execute(AbstractBattleUnit mine, ConfImpact confImpact, BattleLogicModel model, int skillLevel)
        {
            // data1 is the id of the buff config to spread. The caster's HP is checked first, and
            // an unknown id returns null.
            ConfImpact confImpact1 = ConfImpact.Get(confImpact.data1);
            if (mine.Hp <= 0)
            {
                return null;
            }
            if (confImpact1 == null)
            {
                return null;
            }
            List<AbstractBattleUnit> friends = model.getAliveFriend(mine);
            List<AbstractBattleUnit> notdebuffFriends = new List<AbstractBattleUnit>();
            int count = friends.Count;
            AbstractBattleUnit battleUnitSelect;
            for (int i = 0; i < count; i++)
            {
                AbstractBattleUnit item = friends[i];//检测是否有不灭 永生的
                List<BattleBuff> bbImmortal = item.getBuffWithType((int)ImpactType.LAST_HURT_PLUS);
                List<BattleBuff> useEatBuff = item.getBuffWithType((int)ImpactType.Change_Dot_To_Hot_219);
                if (bbImmortal == null && useEatBuff == null)
                {
                    notdebuffFriends.Add(item);
                }
            }
            // If no ally qualifies as preferred, the full list of living allies is used.
            if (notdebuffFriends.Count == 0)
            {
                notdebuffFriends = friends;
            }
            count = notdebuffFriends.Count;
            // The pick goes through the battle model's random source with the SELECT_FRIENDS tag,
            // and the result indexes into the candidate list.
            int indexFriend = model.rand.nextInt(model, count, BattleRandomType.SELECT_FRIENDS, -1, count, false);
            // An ally that already has an Impact334 buff gets nothing and null is returned, so the
            // buff does not stack on one unit.
            battleUnitSelect = notdebuffFriends[indexFriend];
            //判定两次不抵挡
            if (battleUnitSelect != null && battleUnitSelect.getBuffWithType((int)ImpactType.Impact334_DotDiffusion) == null)
            {
                return ImpactAddBuff.getInstance().Execute(-1, -1, false, battleUnitSelect, confImpact1, skillLevel, mine, model, 0, 0);
            }
            return null;
        }

        public static Impact334_DotDiffusion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact334_DotDiffusion();
            }
            return instance;
        }
    }
}
