/*
 * For each living friend of mine that holds an Impact486 resist buff, looks up the impact config
 * whose id is that buff's data1. It applies that config as a buff on the friend, at level 1, with
 * the friend as its own source. The animations from all applications are gathered into one
 * Impact486AnimParam, which is returned even when no friend qualified.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;

    /// <summary>
    /// 友军提升怒气速度等级时触发技能
    /// </summary>
    public class Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead()) return null;
            if (model == null) return null;

            // 友方
            List<AbstractBattleUnit> friends = mine.getFriends();
            if (friends == null || friends.Count == 0) return null;

            Impact486AnimParam animParam = new Impact486AnimParam
            {
               SameTimeShow = new AnimParam4SameTimeShow()
            };

            for (int i = 0; i < friends.Count; i++)
            {
                AbstractBattleUnit friendUnit = friends[i];
                if (friendUnit != null && friendUnit.Hp > 0 && !friendUnit.isDead())
                {
                    // The buff is looked up among resist buffs, not normal buffs.
                    BattleBuff buff486 = friendUnit.GetResistBuffWithType((int)ImpactType.Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel);
                    if (buff486 != null)
                    {
                        ConfImpact confImpact = buff486.getConf();
                        if (confImpact != null)
                        {
                            // data1 holds an impact id; friends whose id has no config are
                            // skipped.
                            ConfImpact skillConfImpact = ConfImpact.Get(confImpact.data1);
                            if (skillConfImpact != null)
                            {
                                // The friend is both target and source, so the added buff comes
                                // from the friend itself.
                                object impact1AnimParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, friendUnit, skillConfImpact, 1, friendUnit, model, 0, 0, null, null, -1, -1, -1);
                                if (impact1AnimParam != null)
                                {
                                    animParam.SameTimeShow.Add(impact1AnimParam);
                                }
                            }
                        }
                    }
                }
            }

            return animParam;
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel getInstance()
        {
            if (instance == null) instance = new Impact486_TriggerSkillWhenFriendImprovePowerSpeedLevel();
            return instance;
        }
    }
}
