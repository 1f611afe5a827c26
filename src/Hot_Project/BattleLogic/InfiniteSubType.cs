/*
 * Names sub-kinds valued 2 to 5; no member holds 0 or 1.
 */
namespace Hot_Project.BattleLogic
{
    public enum InfiniteSubType
    {
        EFFECT_TWO = 2,
        EFFECT_THREE = 3, //连胜
        EFFECT_FOUR = 4, //敌方击杀
        EFFECT_FIVE = 5, //杀猴戒
    }
}
