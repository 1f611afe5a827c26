/*
 * Integer impact-kind constants plus a base animation parameter whose default coroutine only logs
 * an error naming the concrete type, so subclasses must override it.
 */
namespace Hot_Project.BattleLogic
{
    public class BattleImpactType
    {
        public const int EnemyCommonAttack=0; //普攻
        public const int AddBuffImpact=1; //加buff
    }
    /// <summary>
    /// 基类
    /// </summary>
    public class BaseBattleImpactAnimParam : AnimParamBase
    {
        public BattleUnitSnapshot t;
        public int type;
        
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            LogUtil.LogError(string.Format("{0}没有添加具体显示逻辑",GetType()));
            yield break;
        }
    }
}
