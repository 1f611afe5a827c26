/*
 * Records player input events into the battle result held by HotSingleton<BattleServerModel>. The
 * static RecodInputEvent forwards to one shared instance. That instance switches on eventType,
 * casts to the matching subclass and calls AddBattleResultEvent with the type, EventTime and a
 * list of ints whose layout depends on the type. Only MoveMatch, ClickMatch, UseItem, Skill_New,
 * AllHeroRevive and LevelSkill are recorded; every other type adds nothing.
 */
namespace Hot_Project.BattleLogic {
    public class InputEventRecorder {
        private static InputEventRecorder instance = new InputEventRecorder();

        public static void RecodInputEvent(BattleInputEvent inputEvent) {
            instance.DoRecordInputEvent(inputEvent);
        }

        private void DoRecordInputEvent(BattleInputEvent inputEvent) {
            // A null event records nothing.
            if (inputEvent == null) return;
            int eventTime = inputEvent.EventTime;
            switch (inputEvent.eventType) {
                case BattleInputEventType.MoveMatch:
                    // Each as-cast depends on eventType matching the subclass, which holds for the
                    // event classes in this document.
                    BattleMoveMatchInputEvent e1 = inputEvent as BattleMoveMatchInputEvent;
                    // The payload order is operation X, operation Y, then exchange X, exchange Y.
                    HotSingleton<BattleServerModel>.Instance.
                        AddBattleResultEvent(BattleInputEventType.MoveMatch, eventTime,
                            new System.Collections.Generic.List<int>() {
                                e1.OperationItemIndexX, e1.OperationItemIndexY, e1.ExchangeItemIndexX,
                                e1.ExchangeItemIndexY
                            });
                    break;
                case BattleInputEventType.ClickMatch:
                    BattleClickMatchInputEvent e2 = inputEvent as BattleClickMatchInputEvent;
                    HotSingleton<BattleServerModel>.Instance.
                        AddBattleResultEvent(BattleInputEventType.ClickMatch, eventTime,
                            new System.Collections.Generic.List<int>() {e2.ClickItemIndexX, e2.ClickItemIndexY});
                    break;
                case BattleInputEventType.UseItem:
                    BattleUseItemInputEvent e3 = inputEvent as BattleUseItemInputEvent;
                    // The item payload puts itemId first, ahead of targetType and targetPos.
                    HotSingleton<BattleServerModel>.Instance.
                        AddBattleResultEvent(BattleInputEventType.UseItem, eventTime,
                            new System.Collections.Generic.List<int>() { e3.itemId, e3.targetType, e3.targetPos });
                    break;
                case BattleInputEventType.Skill_New:
                    BattleUseSkillInputEvent e4 = inputEvent as BattleUseSkillInputEvent;
                    // With a target, three values are recorded; with targetPos 0 or below, only
                    // heroPos is. For example, heroPos 2, targetType 1 and targetPos 0 record [2].
                    if (e4.targetPos > 0) {

                        HotSingleton<BattleServerModel>.Instance.
                            AddBattleResultEvent(BattleInputEventType.Skill_New, eventTime,
                                new System.Collections.Generic.List<int>() { e4.heroPos, e4.targetType, e4.targetPos });
                    }
                    else {
                        HotSingleton<BattleServerModel>.Instance.
                            AddBattleResultEvent(BattleInputEventType.Skill_New, eventTime,
                                new System.Collections.Generic.List<int>() { e4.heroPos });
                    }
                    break;
                case BattleInputEventType.AllHeroRevive:
                    BattleReviveAllHeroInputEvent eventReviveAllHero = inputEvent as BattleReviveAllHeroInputEvent;
                    HotSingleton<BattleServerModel>.Instance.
                        AddBattleResultEvent(BattleInputEventType.AllHeroRevive, eventTime,
                            new System.Collections.Generic.List<int> { eventReviveAllHero != null ? eventReviveAllHero.isNewWave : 0 });
                    break;
                case BattleInputEventType.LevelSkill:
                    HotSingleton<BattleServerModel>.Instance.
                        AddBattleResultEvent(BattleInputEventType.LevelSkill, eventTime,
                            new System.Collections.Generic.List<int>());
                    break;
                // These types record nothing. Break and the default return end the same way, since
                // nothing follows the switch.
                case BattleInputEventType.Skill:
                    break;
                case BattleInputEventType.MonsterDead:
                    break;
                case BattleInputEventType.HeroDead:
                    break;
                case BattleInputEventType.BattleEnd:
                    break;
                case BattleInputEventType.HeroBreakTask:
                    break;
                default:
                    return;
            }
        }
    }
}
