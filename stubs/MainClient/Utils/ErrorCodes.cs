// Stand-in for the error codes of the main client's protocol that the tower battle replies use.
namespace HotMsg
{
    public enum BattleError
    {
        GameFreeze = 2,
    }

    public enum BabelError
    {
        FloorError = 1,
        OpenError = 4,
    }
}
