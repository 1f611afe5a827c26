/*
 * Holds whether one hero's breakthrough task, identified by hero and task id, succeeded.
 */
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class HeroBreakTaskResult
    {
        public int heroId;                  
        public int taskId;                  
        public bool isSuccess; 
    }
}
