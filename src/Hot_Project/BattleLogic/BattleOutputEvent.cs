/*
 * Defines an abstract output event and a singleton dispatcher. The static Register, UnRegister and
 * SendEvent methods forward to inst(), which keeps one listener list. Before calling every
 * listener in registration order, it stamps each sent event with a running index.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic {
    public abstract class BattleOutputEvent {
        public int index;

        public abstract BattleOutputEventType eventType { get; }

        protected BattleOutputEvent() { }
    }

    public class BattleOutputEventDispacther : ManagerBase<BattleOutputEventDispacther> {
        private List<Action<BattleOutputEvent>> m_eventListeners = new List<Action<BattleOutputEvent>>();

        private int index = 0;

        public static void Register(Action<BattleOutputEvent> callback) {

            inst().DoRegister(callback);
        }

        public static void UnRegister(Action<BattleOutputEvent> callback) {

            inst().DoUnRegister(callback);
        }

        public static void SendEvent(BattleOutputEvent battleEvent) {

            inst().DoSend(battleEvent);
        }

        private void DoRegister(Action<BattleOutputEvent> callback) {
            // Registering the same delegate twice keeps a single entry, so it is called once per
            // event.
            if (!m_eventListeners.Contains(callback)) {
                m_eventListeners.Add(callback);
            }
        }

        private void DoUnRegister(Action<BattleOutputEvent> callback) {
            m_eventListeners.Remove(callback);
        }

        private void DoSend(BattleOutputEvent battleEvent) {
            // The counter starts at 0 and goes up by one per send, so the third event sent gets
            // index 2.
            battleEvent.index = index++;
            for (int i = 0; i < m_eventListeners.Count; i++) {
                m_eventListeners[i](battleEvent);
            }
        }
    }
}
