/*
 * Queued round-number update. When OnUpdate runs it, it sets the battle scene's round to
 * roundTimesInput, skipping the call if the model or the scene is null, and then resets itself
 * through Dispose.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 更新回合数数据类
    /// </summary>
    public class UpdateRoundTimeImmediate : OutEventImmediateDataBase
    {
        /// <summary>
        /// 输入的回合数
        /// </summary>
        public int roundTimesInput;

        /// <summary>
        /// 执行数据对应的逻辑
        /// </summary>
        public override void Excute(BattleModel model)
        {
            if(model != null)
            {
                if (model.battleScene != null)
                {
                    model.battleScene.SetRound(roundTimesInput);
                }
            }
            // Dispose runs even when the null checks skip SetRound, so roundTimesInput is back to
            // 0 after every Excute.
            Dispose();
        }
        /// <summary>
        /// 释放数据
        /// </summary>
        public override void Dispose()
        {
            roundTimesInput = 0;
        }
    }
}
