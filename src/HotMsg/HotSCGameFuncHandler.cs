/*
 * Routes beginner quest messages from MsgHandler to the QuestMapModel singleton. Register binds
 * codes 6111 and 6112, and UnRigester removes the same pairs. Each bound handler casts the object
 * payload to its message type and forwards it unchanged.
 */
using Hot_Project;
using Utils;

namespace HotMsg
{
    using QuestMapModel = Hot_Project.QuestMapModel;
    /// <summary>
    /// Only the beginner quest codes 6111 and 6112 are bound; the other methods here are never
    /// reached through MsgHandler.
    /// </summary>
    public class HotSCGameFuncHandler : IMessageHandler
    {
        public void Register()
        {
            MsgHandler.RegIL( 6111, OnSCBeginnerQuestInit );
            MsgHandler.RegIL( 6112, OnSCBeginnerQuestUpdate );
        }

        public void UnRigester()
        {
            MsgHandler.UnRegIL( 6111, OnSCBeginnerQuestInit );
            MsgHandler.UnRegIL( 6112, OnSCBeginnerQuestUpdate );
        }

        void OnSCSevenDailyInit(object obj)
        {

        }

        void OnSCSevenDailyUpdate(object obj)
        {

        }

        void OnSCObtainSevenDailyReward(object obj)
        {

        }

        void OnSCBeginnerQuestInit(object obj)
        {
            // as yields null both for a null payload and for a payload of another type. In either
            // case the message is dropped without an error, unlike the hero update handler, which
            // throws.
            SCBeginnerQuestInit SCBeginnerQuestInit = obj as SCBeginnerQuestInit;
            if (SCBeginnerQuestInit != null)
            {
                HotSingleton<QuestMapModel>.Instance.OnSCBeginnerQuestInit(SCBeginnerQuestInit);
            }
        }

        void OnSCBeginnerQuestUpdate(object obj)
        {
            SCBeginnerQuestUpdate SCBeginnerQuestUpdate = obj as SCBeginnerQuestUpdate;
            if(SCBeginnerQuestUpdate != null)
            {
                // Same cast-and-forward pattern as the init handler, for code 6112.
                HotSingleton<QuestMapModel>.Instance.OnSCBeginnerQuestUpdate(SCBeginnerQuestUpdate);
            }
        }

        void OnSCGiftSignInInit(object obj)
        {

        }

        void OnSCGiftSignInUpdate(object obj)
        {

        }

        void OnSCObtainGiftSignInReward(object obj)
        {

        }

        void OnSCGiftChain(object obj)
        {

        }

        void OnSCGiftChainUpdate(object obj)
        {

        }
    }
}
