/*
 * When a unit's buff fires its skill, gives power to each of the unit's other living allies that
 * holds a type 546 resist buff. The resist buff's data1 mask must overlap the fired buff's
 * Praytype. The amount is a percent of the ally's max power, read from the resist buff's rate
 * table at the fired buff's level, and is applied through ImpactSetPower.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 抢能
    /// </summary>
    public class Impact546_AddPowerWhenTriggleBuffSkill : ImpactFuncInterface
    {
        private static Impact546_AddPowerWhenTriggleBuffSkill instance;

        /// <summary>
        /// buff is the buff whose skill fired. Returns null for a dead caster, a null buff or a
        /// null model, and otherwise a group that may be empty.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, BattleBuff buff)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;

            if (buff == null)
                return null;

            if (model == null)
                return null;

            var friends = model.getAliveFriend(mine);
            if (friends == null || friends.Count <= 0)
                return null;

            Impact544AnimParam animParam = new Impact544AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = friends.Count; i < n; i++)
            {
                var friend = friends[i];
                if (friend == mine)
                    continue;

                var resistBuff = friend.GetResistBuffWithType((int)ImpactType.Impact546_AddPowerWhenTriggleBuffSkill);
                if (resistBuff == null)
                    continue;

                var conf = resistBuff.getConf();
                if (conf == null)
                    continue;

                // This is the same bit-overlap test used elsewhere: any bit shared by Praytype and
                // data1 lets the ally gain power.
                if ((buff.getConf().Praytype & resistBuff.getConf().data1) <= 0)
                    continue;

                // The index comes from the fired buff's level and the table from the ally's resist
                // buff. Example: rate 20 with max power 1000 gives 200.
                var value = (int)(conf.rate[buff.getLevel() - 1] * friend.getMaxPower() / 100f);

                var impactAnimParam = ImpactSetPower.getInstance().Execute(friend, value, model, conf);
                if (impactAnimParam != null)
                    animParam.SameTimeShow.Add(impactAnimParam);
            }

            return animParam;
        }

        public static Impact546_AddPowerWhenTriggleBuffSkill getInstance()
        {
            if (instance == null)
                instance = new Impact546_AddPowerWhenTriggleBuffSkill();
            return instance;
        }
    }
    
    public class Impact546AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public AnimParam4DelayTimeShow DelayTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
