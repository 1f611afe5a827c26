/*
 * Works out how many times a randomized effect should run. data1 selects what to count: own-side
 * dragon slayer gems, opposing units with max power from 1 to 800, enemies or friends whose
 * relation equals data5, or minions held by enemies. data4 is added to the count and also serves
 * as the floor, and data2 is the ceiling. A null config or one of another type gives 1.
 */
using System;
using System.Collections.Generic;
using Hot_Project;
using Hot_Project.BattleLogic;


namespace Hot_Project.BattleLogic
{
    public class Impact273_GetRandomTimes : ImpactFuncInterface
    {
        //取值类型
        public enum GetValueType : byte
        {
            GemNum = 0,        //我方屠龙宝石数量：当前回合的数值 + “自定义保底数值”
            EnemyMpSpeed = 1,  //敌方正在战斗的英雄的满蓝值都在800以内数量
            EnemyRelation = 2, //符合指定阵营标签的敌人数量
            MineRelation = 3,  //符合指定阵营标签的我方数量
            EnemyMinionCount = 4,
        }
        private static Impact273_GetRandomTimes instance;
        public int Execute(BattleLogicModel model, AbstractBattleUnit mine, ConfImpact confImpact)
        {
            if(confImpact == null)
            {
                return 1;
            }
            if  (confImpact.type != (int)ImpactType.Impact273_GetRandomTimes)
            {
                HotLog.Error("impact:{0}不应该调用Impact273_GetRandomTimes特用的方法", confImpact.type);
                return 1;
            }
            int randomTimes = 0;
            // data1 is cast through byte, so values above 255 wrap before the switch.
            GetValueType valueType = (GetValueType)(byte)confImpact.data1;
            switch(valueType)
            {
                case GetValueType.GemNum:
                    int gemNum = 0;
                    for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
                    {
                        BattleGridItem gem = model.getGridsModel().cellArr[i];
                        // A gem counts when its owner's isMonster matches the caster's.
                        if (gem.isDragonGem() && gem.getMiData().getFather().isMonster() == mine.isMonster())
                        {
                            gemNum++;
                        }
                    }
                    randomTimes = gemNum + confImpact.data4;
                    break;
                //奔雷刃 EnemyMpSpeed  找敌人正在战斗的所有英雄
                case GetValueType.EnemyMpSpeed:
                    int enemyMpSpeedNum = 0;
                    // A monster caster counts heroes and any other caster counts enemies. Both
                    // branches require Hp above 0 and max power in 1..800.
                    if (mine.isMonster())
                    {
                        List<BattleHero> heroList = model.getAllHeros();
                        foreach (BattleHero enemy in heroList)
                        {
                            if (enemy.Hp > 0 && enemy.getMaxPower() > 0 && enemy.getMaxPower() <= 800)
                            {
                                enemyMpSpeedNum++;
                            }
                        }
                    }
                    else
                    {
                        List<BattleMonster> monsterList = model.getEnemies();
                        foreach (BattleMonster enemy in monsterList)
                        {
                            if (enemy.Hp > 0 && enemy.getMaxPower() > 0 && enemy.getMaxPower() <= 800)
                            {
                                enemyMpSpeedNum++;
                            }
                        }
                    }
                    randomTimes = enemyMpSpeedNum + confImpact.data4;
                    break;
                //遗孤武士 EnemyRelation  敌方符合标签的英雄数量
                case GetValueType.EnemyRelation:
                    int enemyRelationNum = 0;
                    List<AbstractBattleUnit> materialList = mine.getEnemies();
                    for(int i = 0; i < materialList.Count; i++)
                    {
                        if (materialList[i].getRelation() == confImpact.data5)
                        {
                            enemyRelationNum++;
                        }
                    }
                    randomTimes = enemyRelationNum + confImpact.data4;
                    break;
                //行会代表 MineRelation  我方的剑阵营数量
                case GetValueType.MineRelation:
                    int mineRelationNum = 0;
                    List<AbstractBattleUnit> friendsList = mine.getFriends();
                    for (int i = 0; i < friendsList.Count; i++)
                    {
                        if (friendsList[i].getRelation() == confImpact.data5)
                        {
                            mineRelationNum++;
                        }
                    }
                    randomTimes = mineRelationNum + confImpact.data4;
                    break;
                //真理法师 敌方傀儡数量
                case GetValueType.EnemyMinionCount:
                    int enemyMinionsNum = 0;
                    List<AbstractBattleUnit> enemieses = mine.getEnemies();
                    for (int i = 0; i < enemieses.Count; i++)
                    {
                        // Sums the lengths of every enemy's friend minion list.
                        enemyMinionsNum += enemieses[i].getFriendMinionList().Count;
                    }
                    randomTimes = enemyMinionsNum + confImpact.data4;
                    break;
                default:
                    // An unsupported kind leaves randomTimes at 0, so the clamp below yields
                    // data4, limited by data2.
                    HotLog.Error("impactSn:{0}配置的取值类型:{1},没有写相应的代码,需要检查一下", confImpact.sn, valueType);
                    break;
            }
            // Example: 3 gems, data4 2 and data2 4 give 5, clamped to 4. If data2 is below data4,
            // data2 wins because Min is applied last.
            randomTimes = Math.Min(Math.Max(randomTimes, confImpact.data4), confImpact.data2);
            return randomTimes;
        }

        public static Impact273_GetRandomTimes getInstance()
        {
            if (instance == null)
            {
                instance = new Impact273_GetRandomTimes();
            }
            return instance;
        }
    }
}
