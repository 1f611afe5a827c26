/*
 * Grid-fight vanish sub-event. It carries the fight data list, the kill-check and after-attack
 * params, and lists of dead hero and enemy indices.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project.BattleLogic
{
    public class VanishGridFightSubEvent : VanishSubEvent
    {
   
        public List<VanishGridFightData>  fightDatas;
        public CheckHumanKillAnimParam checkHumanKillAniamParam;
        
        public object MinionData;
        
        public object roundEndInfo;
        
        public AfterCommonAttackParam afterCommonAttackParam;
        public List<int> deadHero = new List<int>();
        public List<int> deadEnemy = new List<int>();
        public bool isEnd = false;
        public int comboNum = 0;
        public bool allDead = false;
        public int num = 0;

        

        public VanishGridFightSubEvent(List<VanishGridFightData>  fightDatas):base(VanishSubEventType.GridFight)
        {
            this.fightDatas = fightDatas;
        }


        /// <summary>
        /// With this constructor, fightDatas stays null until assigned.
        /// </summary>
        public VanishGridFightSubEvent():base(VanishSubEventType.GridFight)
        {
            
        }

        public void AddDeadHero(BattleHero hero)
        {
            deadHero.Add(hero.getIndex());
        }
        
        public void AddDeadEnemy(BattleMonster monster)
        {
            
            // Enemy indices are stored one lower than getIndex, while hero indices are stored as
            // they are. For example, a monster with index 3 is recorded as 2.
            deadEnemy.Add(monster.getIndex()-1);
        }
    }

}
