/*
 * Player input events for a battle. Every event gets EventTime and InputWaveAmount through the
 * abstract base constructor and reports a fixed eventType. Each subclass adds its own payload:
 * grid coordinates for match moves, hero and target positions for skills, and item and target for
 * item use. CanInputWhenBattleEnd is false unless overridden; BattleEndInputEvent,
 * BattleHeroBreakTaskInputEvent and BattleReviveAllHeroInputEvent return true. InputEventRecorder
 * switches on eventType and then casts to the subclass, so each subclass's eventType must stay
 * distinct.
 */
namespace Hot_Project.BattleLogic {
    public class BattleClickMatchInputEvent : BattleInputEvent {
        public readonly int ClickItemIndexX;
        public readonly int ClickItemIndexY;

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.ClickMatch; }
        }

        /// <summary>
        /// orderIndexX and orderIndexY are stored as ClickItemIndexX and ClickItemIndexY, which
        /// InputEventRecorder records in that X, Y order.
        /// </summary>
        public BattleClickMatchInputEvent(int orderIndexX, int orderIndexY, int eventTime, int waveAmount) : base(eventTime, waveAmount) {
            this.ClickItemIndexX = orderIndexX;
            this.ClickItemIndexY = orderIndexY;
        }
    }

    public class BattleEndInputEvent : BattleInputEvent {
        public override BattleInputEventType eventType {
            get { return BattleInputEventType.BattleEnd; }
        }

        public override bool CanInputWhenBattleEnd {
            get { return true; }
        }

        public BattleEndInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) { }
    }

    public class BattleHeroBreakTaskInputEvent : BattleInputEvent {
        public override bool CanInputWhenBattleEnd {
            get { return true; }
        }

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.HeroBreakTask; }
        }

        public BattleHeroBreakTaskInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) {

        }
    }

    public abstract class BattleInputEvent {
        /// <summary>
        /// InputEventRecorder passes this time to AddBattleResultEvent alongside the payload.
        /// </summary>
        public int EventTime;

        public int InputWaveAmount;

        public abstract BattleInputEventType eventType { get; }

        /// <summary>
        /// 战斗结束时能否进行该操作
        /// </summary>
        public virtual bool CanInputWhenBattleEnd {
            get { return false; }
        }

        public BattleInputEvent(int eventTime, int waveAmount) {
            this.EventTime = eventTime;
            this.InputWaveAmount = waveAmount;
        }
    }

    public class BattleLevelSkillInputEvent : BattleInputEvent {
        public override BattleInputEventType eventType {
            get { return BattleInputEventType.LevelSkill; }
        }

        public BattleLevelSkillInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) {
        }
    }

    /// <summary>
    /// 移动消除输入
    /// </summary>
    public class BattleMoveMatchInputEvent : BattleInputEvent {
        /// <summary>
        /// These are the operated cell and the cell it is swapped with; InputEventRecorder writes
        /// them as OperationX, OperationY, ExchangeX, ExchangeY.
        /// </summary>
        public readonly int OperationItemIndexX;
        public readonly int OperationItemIndexY;
        public readonly int ExchangeItemIndexX;
        public readonly int ExchangeItemIndexY;

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.MoveMatch; }
        }

        public BattleMoveMatchInputEvent(int operationItemIndexX, int operationItemIndexY, int exchangeItemIndexX, int exchangeItemIndexY, int eventTime, int waveAmount) : base(eventTime, waveAmount) {
            this.OperationItemIndexX = operationItemIndexX;
            this.OperationItemIndexY = operationItemIndexY;
            this.ExchangeItemIndexX = exchangeItemIndexX;
            this.ExchangeItemIndexY = exchangeItemIndexY;

        }
    }

    public class BattleReviveAllHeroInputEvent : BattleInputEvent {
        /// <summary>
        /// This is an int, not a bool. It is the only value recorded for a revive and stays 0
        /// unless set after construction.
        /// </summary>
        public int isNewWave = 0;

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.AllHeroRevive; }
        }

        public override bool CanInputWhenBattleEnd {
            get { return true; }
        }

        public BattleReviveAllHeroInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) {
        }
    }

    public class BattleUseItemInputEvent : BattleInputEvent {
        /// <summary>
        /// The constructor does not set these payload fields, so callers assign them afterwards.
        /// The recorder writes them in the order itemId, targetType, targetPos.
        /// </summary>
        public int targetType;
        public int targetPos;
        public int itemId;

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.UseItem; }
        }

        public BattleUseItemInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) {
        }
    }

    public class BattleUseSkillInputEvent : BattleInputEvent {
        /// <summary>
        /// When targetPos is 0 or less, InputEventRecorder records only heroPos and drops
        /// targetType and targetPos.
        /// </summary>
        public int heroPos;
        public int targetType;
        public int targetPos;

        public override BattleInputEventType eventType {
            get { return BattleInputEventType.Skill_New; }
        }

        public BattleUseSkillInputEvent(int eventTime, int waveAmount) : base(eventTime, waveAmount) {
        }

        /// <summary>
        /// Prints the three payload fields; for example, heroPos 2, targetType 1 and targetPos 3
        /// print "[UseSkillInputEvent] heroPos:2 targetType:1  targetPos:3".
        /// </summary>
        public override string ToString() {
            return string.Format("[UseSkillInputEvent] heroPos:{0} targetType:{1}  targetPos:{2}",heroPos, targetType, targetPos);
        }
    }
}
