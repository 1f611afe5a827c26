/*
 * Same names and values as NewRemoveSingleType; converting between the two needs an explicit cast.
 */
namespace Hot_Project.BattleLogic
{
    public enum RemoveSingleType
    { 
        None =0,
        RemoveFriendMinion =1,//消灭衍生物
        RemoveBuff=2,//清除BUFF
    }
}
