namespace Hot_Project
{
    /// <summary>
    /// 普通关卡信息
    /// </summary>
    public class CommonLevelInfo
    {
        /// <summary>
        /// 关卡数据
        /// </summary>
        public ConfLevelData LevelData;
        /// <summary>
        /// 图标id
        /// </summary>
        public int SuperElement;

        /// <summary>
        /// 初始化关卡数据
        /// </summary>
        /// <param name="levelInfo"></param>
        public void Init(ConfLevelInfo levelInfo)
        {
            // Overwrites LevelData on every call, so re-initialising an instance replaces the
            // previous stage's battle data.
            LevelData = ConfLevelData.Get(levelInfo.battleData);
            SuperElement = levelInfo.superElement;
        }

        /// <summary>
        /// 初始化关卡数据
        /// </summary>
        /// <param name="levelInfo"></param>
        public void Init(ConfActiveInfo levelInfo)
        {
            // SuperElement is not assigned here, so it keeps whatever value it already had. An
            // instance reused after a ConfLevelInfo init still carries that stage's element id.
            LevelData = ConfLevelData.Get(levelInfo.battleData);
        }
    }
}
