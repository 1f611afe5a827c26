/*
 * Lets a unit set off skills held by its living friends. Each friend other than the unit itself
 * that has a 266 resist buff fires that buff's skill, and each resulting effect joins one group
 * played together. Friends without the buff are skipped, so the group can be empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 触发其他友方身上的技能
    /// </summary>
    public class Impact266_FriendSkillTriger : ImpactFuncInterface
    {
        private static Impact266_FriendSkillTriger instance;
        public object Execute(BattleLogicModel model, AbstractBattleUnit mine)
        {
            List<AbstractBattleUnit> friends = model.GetAliveFriend(mine);
            AnimParam4SameTimeShow animInfo = new AnimParam4SameTimeShow();
            for (int i = 0; i < friends.Count; i++)
            {
                AbstractBattleUnit friend = friends[i];
                // The unit's own buff is never fired here.
                if (friend == mine)
                {
                    continue;
                }
                BattleBuff friendSkillBuff = friend.GetResistBuff((int)ImpactType.Impact266_FriendSkillTriger);
                if (friendSkillBuff != null)
                {
                    friendSkillBuff.TriggerSkillImmediately = true;
                    // The triggering unit, not the friend, is passed to TriggerSkill.
                    friendSkillBuff.TriggerSkill(model, mine);
                    BattleSkillDoEffectAnimParam skillEffect = friendSkillBuff.skillEffect;
                    animInfo.Add(skillEffect);
                }
            }
            return animInfo;
        }

        public static Impact266_FriendSkillTriger getInstance()
        {
            if (instance == null)
            {
                instance = new Impact266_FriendSkillTriger();
            }
            return instance;
        }
    }
}
