/*
 * Records one impact's result in the battle replay: damage dealt and damage actually taken,
 * element resistance and reflection, damage shared or spread to other units, counter and rebound
 * values, revive data, and nested records for the power gain, recovery, overflow conversion and
 * hurt animations that follow it.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Hot_Project.BattleLogic
{
    public class ImpactAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot mine;
        public int damage;      //本次伤害
        public int realDamage;  //真实伤害
        public bool isProtect;

        public int elementPCount;       //激活了抗性
        public int elementReflectBuff;  //激活了反弹
        public int elementReflectBuffDamage; //反弹了伤害
        
        /// <summary>
        /// Starts empty on each instance, so damage entries can be added without a null check.
        /// </summary>
        public List<int> sharedDamages = new List<int>();       
        public List<BattleUnitPos> sharedDamageUnits = new List<BattleUnitPos>();       
        
        public int realCounterNum;
        public int counterNum;
        
        public float reboundHurtRate;
        public int reboundHurt;
        public int realReboundHurt;
        public bool isManaBuffAdd;
        
        public List<int> diffusionDamages = new List<int>();
        public List<int> diffusionPlayDamages = new List<int>();
        public List<BattleUnitSnapshot> diffusionDamageUnits = new List<BattleUnitSnapshot>();
        public bool shareBuff;
        public ConfImpact diffusionBuff;
        public int receiveBuffNum;
        /// <summary>
        /// Unlike the lists above, this starts null and must be checked before use.
        /// </summary>
        public List<BattleUnitRecoverAnimParam> BattleUnitRecoverAnimParamList;

        public int power;
        public bool canCanRevive;
        public int reviveHp;
        public AnimParam4Revive animParam4Revive;

        public BattleUnitAddPowerAnimParam MBattleUnitAddPowerAnimParam;
        public BattleUnitRecoverAnimParam BattleUnitRecoverAnimParam;
        public ImpactOverFlowConvertAnimParam OverFlowConvertAnimParam;
        public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;
        
        public AnimParam4SameTimeShow sameTimeShow;
    }
}
