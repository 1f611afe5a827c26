/*
 * Routes battle-logic output events into per-type consumer queues. Start subscribes
 * LogicEventChacher to the dispatcher, and each incoming event is enqueued into the consumer for
 * its eventType. Clear unsubscribes and empties every consumer's pending events. The consumers
 * themselves live as long as the singleton and keep their identity across battles.
 */
using Hot_Project.BattleLogic;
using System.Collections.Generic;
namespace Hot_Project
{
    /// <summary>
    /// 战斗事件中心
    /// </summary>
    public class BattleEventCenter : HotSingleton<BattleEventCenter>
    {
        /// <summary>
        /// Eight types are created up front, so subscribers can fetch their consumer before any
        /// event of that type arrives; other types are added on demand by GetConsumer.
        /// </summary>
        private Dictionary<BattleOutputEventType, BattleOutputEventConsumer> m_consumers = new Dictionary<BattleOutputEventType, BattleOutputEventConsumer>()
        {
            {BattleOutputEventType.Vanish,new BattleOutputEventConsumer()},
            {BattleOutputEventType.ItemUse,new BattleOutputEventConsumer()},
            {BattleOutputEventType.MapInit,new BattleOutputEventConsumer()},
            {BattleOutputEventType.MapRefresh,new BattleOutputEventConsumer()},
            {BattleOutputEventType.SkillUse,new BattleOutputEventConsumer()},
            {BattleOutputEventType.BattleEnd,new BattleOutputEventConsumer()},
            {BattleOutputEventType.HeroBreakTask,new BattleOutputEventConsumer()},
            {BattleOutputEventType.LevelSkill,new BattleOutputEventConsumer()},
        };

        public BattleOutputEventConsumer GetConsumer(BattleOutputEventType type)
        {
            BattleOutputEventConsumer consumer = null;
            // A missing type gets a new consumer that is stored in the map. Later lookups for the
            // same type, from both producers and readers, then share that one instance.
            if (!m_consumers.TryGetValue(type, out consumer))
            {
                consumer = new BattleOutputEventConsumer();
                m_consumers[type] = consumer;
            }

            return consumer;
        }

        public void Start()
        {
            BattleOutputEventDispacther.Register(LogicEventChacher);
        }

        public void Clear()
        {
            // Unregistering first stops new events from arriving while the queues are emptied.
            // Only the queued events are cleared; the consumer objects stay in the map.
            BattleOutputEventDispacther.UnRegister(LogicEventChacher);

            Dictionary<BattleOutputEventType, BattleOutputEventConsumer>.Enumerator enumerator = m_consumers.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.ClearEvents();
            }
        }

        /// <summary>
        /// 缓存战斗中的事件到各个消费者里
        /// </summary>
        /// <param name="battleEvent"></param>
        public void LogicEventChacher(BattleOutputEvent battleEvent)
        {
            //放入消费者
            var dispacher = GetConsumer(battleEvent.eventType);
            dispacher.EnqueueEvent(battleEvent);
        }
    }

}
