/*
 * Integer codes for unit kinds; BattleMonster's hero init assigns HERO.
 */
namespace Hot_Project.BattleLogic{	
public class BattleUnitType
    {

        public static int  MONSTER = 1;
        public static int  HERO = 2;

        public static int  BOSS = 3; // Boss

        public static int  ALLIANCE_BOSS = 4; // Alliance Boss
    }
}
