/*
 * Client-side record of a gem item: its owner, gem type, impact config, an enhancing unit,
 * special-gem type and owner, and a round counter. SyncWithLogic copies all of them from a logic
 * snapshot and resolves the two unit ids through BattleManager.GetBattleHuman. Setting Round fires
 * onRoundChange every time, even when the value is unchanged.
 */
using UnityEngine;
using Hot_Project.BattleLogic;
namespace Hot_Project
{
    public class MatchItemData
    {
        private BattleHuman father;
        public BattleHuman Father
        {
            get { return this.father ; }
            internal set { this.father = value; }
        }

        private DragonSlayerGemType gemType;
        public DragonSlayerGemType GemType
        {
            get { return this.gemType; }
            internal set { this.gemType = value; }
        }

        private BattleHuman enhanceDragonHuman; //增强龙人
        public ConfImpact confImpact { get; set; }

        SpecialGemOwnerType _specialGemOwnerType;   //超时空宝石 来源角色
        public SpecialGemOwnerType specialGemOwnerType
        {
            get { return this._specialGemOwnerType; }
            internal set { this._specialGemOwnerType = value; }
        }
        SpecialGemType _specialGemType;             //超时空宝石 具体类型
        public SpecialGemType specialGemType
        {
            get { return this._specialGemType; }
            internal set { this._specialGemType = value; }
        }

        public BattleHuman EnhanceDragonHuman
        {
            get { return this.enhanceDragonHuman; }
            internal set { this.enhanceDragonHuman = value; }
        }  
        
        /// <summary>
        /// 回合
        /// </summary>
        public System.Action<int> onRoundChange;
        int _round;
        public int Round
        {
            get {
            
                return this._round;
            }
            set {
                this._round = value;
                onRoundChange?.Invoke(value);
            }
        }

        /// <summary>
        /// Round is set before the father, the enhancing unit and the special types, so
        /// onRoundChange handlers still see their old values.
        /// </summary>
        public void SyncWithLogic(MatchItemDataSnapshot item)
        {
            this.confImpact = item.config;
            this.GemType = item.relation;
            this.Round = item.round;
            // Writes the backing fields directly; the property setters for these two only store
            // the value.
            this.father = HotSingleton<BattleManager>.Instance.GetBattleHuman(item.father);
            this.enhanceDragonHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(item.ehanceDragonHuman);
            this.specialGemType = item.specialGemType;
            this.specialGemOwnerType = item.specialGemOwnerType;
        }
    }
}
