namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// ID生成器
    /// 回合外战斗对象ID生成
    /// </summary>
    public static class IDGenerator
    {
        //自增索引初始化为0
        static int index = 0;

        /// <summary>
        /// 生成ID,索引自增
        /// </summary>
        /// <returns></returns>
        public static int GenerateID()
        {
            // Returns the value before incrementing, so the first ID after Reset is 0.
            return index++;
        }

        /// <summary>
        /// 重置索引
        /// </summary>
        public static void Reset()
        {
            // IDs issued before this call can repeat afterwards.
            index = 0;
        }
    }
}
