/*
 * Connects nineteen league message ids, 2101 through 2134, to private callbacks of this instance
 * via Utils.MsgHandler. Register and UnRigester walk the same list in the same order, and the
 * pairs have to match one for one, because equality-based removal can only find an entry
 * registered with an equal delegate. Callbacks get the payload as object.
 */
using Hot_Project;
using ProtoBuf;
namespace HotMsg
{
    public class HotSCLeagueHandler : IMessageHandler
    {
        /// <summary>
        /// The id list is sparse: 2104 follows 2102, while 2122 and 2123 are adjacent. Each id is
        /// therefore taken as given and must be repeated verbatim in UnRigester, not inferred from
        /// its neighbours.
        /// </summary>
        public void Register()
        {
            Utils.MsgHandler.RegIL(2101, OnSCLeagueInit);
            Utils.MsgHandler.RegIL(2102, OnSCLeagueUpdate);
            Utils.MsgHandler.RegIL(2104, OnSCLeagueSearch);
            Utils.MsgHandler.RegIL(2106, OnSCCreateLeague);
            Utils.MsgHandler.RegIL(2108, OnSCLeagueRequest);
            Utils.MsgHandler.RegIL(2110, OnSCLeagueRequestAccept);
            Utils.MsgHandler.RegIL(2112, OnSCLeagueRequestReject);
            Utils.MsgHandler.RegIL(2114, OnSCLeagueLeave);
            Utils.MsgHandler.RegIL(2116, OnSCLeagueKick);
            Utils.MsgHandler.RegIL(2118, OnSCLeagueChangeRank);
            Utils.MsgHandler.RegIL(2120, OnSCLeagueDismiss);
            Utils.MsgHandler.RegIL(2122, OnSCLeagueChangeSetting);
            Utils.MsgHandler.RegIL(2123, OnSCLeagueNotice);
            Utils.MsgHandler.RegIL(2125, OnSCLeagueChangeLabel);
            Utils.MsgHandler.RegIL(2127, OnSCGetLeagueInfo);
            Utils.MsgHandler.RegIL(2129, OnSCCanRequest);
            Utils.MsgHandler.RegIL(2131, OnSCLeagueBossInfo);
            Utils.MsgHandler.RegIL(2132, OnSCLeagueBossResultMsg);
            Utils.MsgHandler.RegIL(2134, OnSCRecommendLeague);
        }

        /// <summary>
        /// Mirrors Register entry for entry. Changing this list without Register, or the reverse,
        /// leaves a callback attached to a handler that is meant to be detached.
        /// </summary>
        public void UnRigester()
        {
            Utils.MsgHandler.UnRegIL(2101, OnSCLeagueInit);
            Utils.MsgHandler.UnRegIL(2102, OnSCLeagueUpdate);
            Utils.MsgHandler.UnRegIL(2104, OnSCLeagueSearch);
            Utils.MsgHandler.UnRegIL(2106, OnSCCreateLeague);
            Utils.MsgHandler.UnRegIL(2108, OnSCLeagueRequest);
            Utils.MsgHandler.UnRegIL(2110, OnSCLeagueRequestAccept);
            Utils.MsgHandler.UnRegIL(2112, OnSCLeagueRequestReject);
            Utils.MsgHandler.UnRegIL(2114, OnSCLeagueLeave);
            Utils.MsgHandler.UnRegIL(2116, OnSCLeagueKick);
            Utils.MsgHandler.UnRegIL(2118, OnSCLeagueChangeRank);
            Utils.MsgHandler.UnRegIL(2120, OnSCLeagueDismiss);
            Utils.MsgHandler.UnRegIL(2122, OnSCLeagueChangeSetting);
            Utils.MsgHandler.UnRegIL(2123, OnSCLeagueNotice);
            Utils.MsgHandler.UnRegIL(2125, OnSCLeagueChangeLabel);
            Utils.MsgHandler.UnRegIL(2127, OnSCGetLeagueInfo);
            Utils.MsgHandler.UnRegIL(2129, OnSCCanRequest);
            Utils.MsgHandler.UnRegIL(2131, OnSCLeagueBossInfo);
            Utils.MsgHandler.UnRegIL(2132, OnSCLeagueBossResultMsg);
            Utils.MsgHandler.UnRegIL(2134, OnSCRecommendLeague);
        }

        /// <summary>
        /// Receives the message for id 2101 as an object; reading its fields requires casting it to
        /// the message type first.
        /// </summary>
        private void OnSCLeagueInit(object obj)
        {
        }

        private void OnSCLeagueUpdate(object obj)
        {
        }

        private void OnSCLeagueSearch(object obj)
        {
        }

        private void OnSCCreateLeague(object obj)
        {
        }

        private void OnSCLeagueRequest(object obj)
        {
        }

        private void OnSCLeagueRequestAccept(object obj)
        {
        }

        private void OnSCLeagueRequestReject(object obj)
        {
        }

        private void OnSCLeagueLeave(object obj)
        {
        }

        private void OnSCLeagueKick(object obj)
        {
        }

        private void OnSCLeagueChangeRank(object obj)
        {
        }

        private void OnSCLeagueDismiss(object obj)
        {
        }

        private void OnSCLeagueChangeSetting(object obj)
        {
        }

        private void OnSCLeagueNotice(object obj)
        {
        }

        private void OnSCLeagueChangeLabel(object obj)
        {
        }

        private void OnSCGetLeagueInfo(object obj)
        {
        }

        private void OnSCCanRequest(object obj)
        {
        }

        private void OnSCLeagueBossInfo(object obj)
        {
        }

        private void OnSCLeagueBossResultMsg(object obj)
        {
        }

        /// <summary>
        /// Last of the nineteen pairs. A new league callback needs matching entries in both
        /// Register and UnRigester, not only a method here.
        /// </summary>
        private void OnSCRecommendLeague(object obj)
        {
        }
    }
}
