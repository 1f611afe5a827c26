/*
 * Counts kills that qualify by the layer count of a buff. The constructor registers this instance
 * with the model's kill-count list, CheckDead judges each dead monster, and Check compares the
 * inherited maxKillCount with data2 using the data1 rule.
 */
namespace Hot_Project.BattleLogic
{
    /// <summary>
	/// 计算杀敌,根据层数计算(杀死身上有指定buff并且层数不超过x并且在回合内)
	/// </summary>
    class RecordKillCountOnRoundWithBuffLayerLimit : RecordKillCountOnRoundBase
    {
        public RecordKillCountOnRoundWithBuffLayerLimit(ConfBreakThroughCondition confCondition, BattleLogicModel model)
        {
            this.confCondition = confCondition;
            model.AddRecordKillCountList(this);
        }


        public override bool Check(BattleLogicModel model, AbstractBattleUnit hero)
        {
            var matchRuleType = (MatchRuleType) confCondition.data1;
            var left = maxKillCount;
            var right = confCondition.data2;//杀敌数
            return Match(matchRuleType, left, right);
        }


        public override bool CheckDead(AbstractBattleUnit monsterDead)
        {
            var buffs = monsterDead.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                var buff = buffs[i];
                if (buff.conf.sn == confCondition.data3)
                {
                    HotLog.Info("#任务# buff:{0}当前叠加数:{1},需要的叠加数:{2}", confCondition.data3, (buff.attackNum + buff.attackedNum), confCondition.data4);
                    // Only the first buff with sn data3 decides. Its layer count is attackNum plus
                    // attackedNum, so 1 + 1 = 2 passes when data4 is 2. A monster with no such
                    // buff returns false.
                    return (buff.attackNum + buff.attackedNum) <= confCondition.data4;
                }
            }

            return false;
        }
    }
}
