/*
 * Three reset targets valued 1 to 3; the default 0 matches no member.
 */
namespace Hot_Project.BattleLogic
{
    public enum ResetBuffType
    {
        ResetEnemyDebuff = 1, //敌方效果
        ResetFriendBuff = 2, //我方效果
        ResetLowestRoundBuff = 3, //最低回合效果
    }
}
