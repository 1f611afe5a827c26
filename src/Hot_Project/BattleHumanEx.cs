/*
 * Extension methods that read a BattleHuman's second and third power bars and work out which stage
 * of its three-bar power gauge it has reached. A bar counts as full once it reaches getMaxPower(),
 * and the stage checks run from the third bar down to the first. The methods store nothing; every
 * value is read from the unit on each call.
 */
using UnityEngine;
namespace Hot_Project
{
    public static class BattleHumanEx
    {
        public static int getPower2(this BattleHuman self)
        {
            return self.power2;
        }
        public static int getPower3(this BattleHuman self)
        {
            return self.power3;
        }

        public static bool IsFullPower2(this BattleHuman self)
        {
            return self.power2 >= self.getMaxPower();
        }

        public static bool IsFullPower3(this BattleHuman self)
        {
            return self.power3 >= self.getMaxPower();
        }
        
        /// <summary>
        /// Example with max 100: power3 100 gives 3; power3 40 with power2 100 gives 2; both below
        /// 100 gives 1, even when the first bar is full.
        /// </summary>
        public static int GetStackLevel(this BattleHuman self)
        {
            //当前是几阶段
            if (self.IsFullPower3())
            {
                return 3;
            }
            if (self.IsFullPower2())
            {
                return 2;
            }
            return 1;
        }
        
        
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the result is true when the first bar equals max
        /// with ManaStack 1, or when the third bar equals max with ManaStack 3. A max of 0 or less
        /// always gives false.
        /// </summary>
        public static bool IsFullPowerMax(this BattleHuman h)
        {     
            if (h.getMaxPower() > 0)
            {
                if (h.getPower() == h.getMaxPower() && h.ManaStack == 1 || h.getPower3() == h.getMaxPower() && h.ManaStack == 3) {
                    return true;
                }
            }
            return false;
        }
        
        
        //获取当前能量条满了有几个，能量条为0也是特殊计算,机器人看起来所有角色第二段和第三段能量条会变动但是实际第一段已经变了没满状态
        public static int getPowerCurStackLevel(this BattleHuman h) 
        {
            // Example with max 100: power2 100 and power3 40 returns 40; with power3 0 it returns
            // power2, 100. If the first bar is not full the result is 0.
            if (h.IsFullPower3()) {
                return h.getPower3();
            }
            if (h.IsFullPower2()) {
                if (h.getPower3() > 0) {
                    return h.getPower3();
                }
                return h.getPower2();
            }
            
            if (h.isFullPower()){
                if (h.getPower2() > 0) {
                    return h.getPower2();
                }
                return h.getPower();
            }
            
            return 0;
        }
        
        // isFullPower 判断正在读条的阶段是否满约定为 0-1-2-3
        public static int getPowerCurStackLevel2(this BattleHuman h) {
                
            // Example: first bar full and power2 100 returns power3; first bar full and power2
            // below max returns power2; first bar not full returns getPower() itself.
            if (h.isFullPower()) {
                if (h.IsFullPower2()) {
                    return h.getPower3();
                }
                return h.getPower2();
            }
            return h.getPower();
        }
    }
}
