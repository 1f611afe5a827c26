// Stand-in for the main client's message dispatch: callbacks kept by message id, and the host's
// side that hands a received message to the main client's own handler and the callbacks of its id.
using System;
using System.Collections.Generic;

namespace Utils
{
    public static class MsgHandler
    {
        private static readonly Dictionary<int, List<Action<object>>> handlers = new Dictionary<int, List<Action<object>>>();

        /// <summary>The main client's own handlers of the messages it takes itself, by message id.</summary>
        private static readonly Dictionary<int, Action<object>> hostHandlers = new Dictionary<int, Action<object>>
        {
            { 1304, m => SummonModel.Instance.InitSCSummonHero((msg.SCSummonHero)m) },
        };

        public static void RegIL(int id, Action<object> callback)
        {
            List<Action<object>> list;
            if (!handlers.TryGetValue(id, out list))
                handlers[id] = list = new List<Action<object>>();
            list.Add(callback);
        }

        public static void UnRegIL(int id, Action<object> callback)
        {
            List<Action<object>> list;
            if (handlers.TryGetValue(id, out list) && list.Remove(callback) && list.Count == 0)
                handlers.Remove(id);
        }

        /// <summary>Ids that have callbacks.</summary>
        public static ICollection<int> Ids
        {
            get { return handlers.Keys; }
        }

        /// <summary>The host's side: hands a received message to the main client's own handler of its id,
        /// then to every callback of its id.</summary>
        public static int Dispatch(int id, object message)
        {
            Action<object> host;
            if (hostHandlers.TryGetValue(id, out host))
                host(message);
            List<Action<object>> list;
            if (!handlers.TryGetValue(id, out list))
                return 0;
            foreach (Action<object> callback in list.ToArray())
                callback(message);
            return list.Count;
        }
    }
}
