/*
 * Plain data holders for tower floors: assist hero seats per floor, floor reward state and ranking
 * entries. Only the seat check in InfiniteTowerAssistData has logic; the rest are public fields.
 */
using msg;
namespace Hot_Project
{
    public class InfiniteTowerAssistSeatItemData
    {
        public int index;
        public int assistID;
        public HeroData heroData;

        /// <summary>
        /// Replaces the seat's hero reference. Passing null makes the seat count as empty for
        /// HasNoHeroSeat.
        /// </summary>
        public void UpdateHeroData(HeroData heroData)
        {
            this.heroData = heroData;
        }
    }

    // 记录关卡的辅助英雄数据
    public class InfiniteTowerAssistData
    {
        // 楼层
        public int floor;
        // 辅助属性配置
        public ConfAssistAttribute confAssistAttribute;
        // 辅助英雄位置以及数据
        public InfiniteTowerAssistSeatItemData[] infiniteTowerAssistHeroItemDatas;

        /// <summary>
        /// Returns true at the first seat whose heroData is null. It returns false only when every
        /// seat holds a hero, which includes an empty array. It throws if the array or one of its
        /// elements is null.
        /// </summary>
        public bool HasNoHeroSeat()
        {
            for (var j = 0; j < infiniteTowerAssistHeroItemDatas.Length; j++)
            {
                if (infiniteTowerAssistHeroItemDatas[j].heroData == null)
                {
                    return true;
                }
            }
            return false;
        }
    }

    // 记录楼层基本信息
    public class InfiniteTowerRewardInfo
    {
        // 楼层
        public int floor;
        // 关卡ID
        public int levelId;
        // 奖励ID
        public int rewardId;
        // 是否可领取奖励
        public bool canClaim;
        // 奖励信息
        public DDropInfo reward;
    }

    // 排行信息
    public class InfiniteTowerRankingInfo
    {
        public long id;
        public string name;
        public int level;
        public int icon;
        public long avatarInfo; // 头像英雄的信息
        public int ranking;
        public int score;
    }
}
