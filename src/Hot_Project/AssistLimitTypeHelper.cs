/*
 * Maps each assist-limit attribute kind to a localization key template and tests a hero's stats
 * against a limit value of that kind.
 */
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 助战限制英雄属性枚举扩展方法
    /// </summary>
    public static class AssistLimitTypeHelper
    {
        /// <summary>
        /// 获取助战限制英雄属性描述key
        /// </summary>
        public static string GetLimitDescKey(this AssistLimitType assistLimitType)
        {
            // Any enum value without a case below returns this empty string. Each returned
            // template keeps a {0} placeholder for the caller to fill with string.Format.
            string result = string.Empty;
            switch (assistLimitType)
            {
                case AssistLimitType.Attack:
                    result = "assist_limit_attack_{0}_desc";
                    break;
                case AssistLimitType.Defence:
                    result = "assist_limit_defence_{0}_desc";
                    break;
                case AssistLimitType.Hp:
                    result = "assist_limit_hp_{0}_desc";
                    break;
                case AssistLimitType.Power:
                    result = "assist_limit_power_{0}_desc";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 判断英雄数据是否符合属性要求
        /// </summary>
        public static bool IsHeroLimit(HeroData heroData, AssistLimitType limitType, int limitValue)
        {
            // A missing hero counts as hitting the limit, so callers get true rather than an
            // exception.
            if (heroData == null)
            {
                return true;
            }
            switch (limitType)
            {
                case AssistLimitType.Attack:
                    return heroData.Attack < limitValue;
                case AssistLimitType.Defence:
                    return heroData.Defence < limitValue;
                case AssistLimitType.Hp:
                    return heroData.Hp < limitValue;
                case AssistLimitType.Power:
                    // Power reads manaPool from the hero's config rather than a stat on HeroData.
                    // It returns true when that value is above the limit, the opposite direction
                    // from the three cases above.
                    return (heroData.ConfHero).manaPool > limitValue;
            }
            // Types not handled above never count as limited.
            return false;
        }
    }
}
