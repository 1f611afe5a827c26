/*
 * Routes three server messages to model objects: the client-reload push goes to
 * BattleReloginModel, and the birthday get and set replies go to BirthdayModel. Each callback gets
 * the payload as object, casts it with as, and forwards it only when the cast succeeds. A null or
 * mismatched payload is dropped with no log. Register and UnRigester list the same id and method
 * pairs, so the dispatcher can remove exactly the subscriptions it added.
 */
using Utils;
using Hot_Project;
using Hot_Project.BattleLogic;

namespace HotMsg
{
        public class HotSCAccountHandler:IMessageHandler
 {
        #region 标准消息入口/出口
        /// <summary>
        /// Each id is tied to one method of this instance. An id added here also needs its matching
        /// line in UnRigester.
        /// </summary>
        public void Register()
        {
            MsgHandler.RegIL((int)COM_PROTO.SC_PUSH_CLIENT_RELOAD, OnSCPushClientReload);
            MsgHandler.RegIL((int)COM_PROTO.SC_GET_BIRTHDAY, OnSCGetBirthday);
            MsgHandler.RegIL((int)COM_PROTO.SC_SET_BIRTHDAY, OnSCSetBirthday);
        }

        /// <summary>
        /// Mirrors Register pair for pair. A method group on the same instance builds a delegate
        /// equal to the one registered.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)COM_PROTO.SC_PUSH_CLIENT_RELOAD, OnSCPushClientReload);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_GET_BIRTHDAY, OnSCGetBirthday);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_SET_BIRTHDAY, OnSCSetBirthday);
        }
        #endregion
        #region 注册消息的消息流程
        void OnSCMsgFill(object obj)
        {
        }

        void OnSCLoginResult(object obj)
        {
        }

        void OnSCCharacterLoginResult(object obj)
        {
        }

        void OnSCAccountReconnectResult(object obj)
        {
        }

        void OnSCAccountLoginQueue(object obj)
        {
        }

        void OnSCChangeHumanImage(object obj)
        {
        }

        void OnSCChangeName(object obj)
        {
        }

        void OnSCHumanUpdate(object obj)
        {
        }

        void OnSCGetPlayerInfo(object obj)
        {
        }

        void OnSCChangeAvatar(object obj)
        {
        }

        void OnSCKeyActivate(object obj)
        {
        }

        void OnSCHumanRecordInit(object obj)
        {
        }

        void OnSCHumanRecordUpdate(object obj)
        {
        }

        void OnSCSaveClientSet(object obj)
        {
        }

        void OnSCPushTopics(object obj)
        {
        }

        void OnSCObtainFacebookReward(object obj)
        {
        }

        void OnSCCanBuyVip(object obj)
        {
        }

        void OnSCObtainVipDailyReward(object obj)
        {
        }

        void OnSCGameRate(object obj)
        {
        }

        void OnSCKickPlayer(object obj)
        {
        }

        void OnSCWatchVideoAdver(object obj)
        {
        }

        void OnSCInviteInfoMsg(object obj)
        {
        }

        void OnSCGetInviteReward(object obj)
        {
        }

        void OnSCInvitePushMsg(object obj)
        {
        }

        void OnSCObtainVideoAdverBoxReward(object obj)
        {
        }

        void OnSCWatchVideoAdverStart(object obj)
        {
        }

        void OnSCReportChat(object obj)
        {
        }

        void OnSCWatchAdverRewardStart(object obj)
        {
        }

        void OnSCWatchAdverReward(object obj)
        {
        }

        void OnSCHumanAdinfoUpdate(object obj)
        {
        }

        void OnSCHumanBaninfoUpdate(object obj)
        {
        }

        void OnSCRewardRecord(object obj)
        {
        }

        void OnSCUseGiftCode(object obj)
        {
        }

        void OnSCFriendInviteReport(object obj)
        {
        }
        

        void OnSCPushClientReload(object obj)
        {
            // as yields null instead of throwing when obj is null or another message type. The
            // null check below turns that case into a no-op.
            SCPushClientReload msg = obj as SCPushClientReload;
            if (null != msg)
            {
                // The model is looked up through HotSingleton's Instance on every call rather than
                // held in a field.
                HotSingleton<BattleReloginModel>.Instance.SCPushClientReload(msg);
            }
        }

        void OnSCGetBirthday(object obj)
        {
            SCGetBirthday msg = obj as SCGetBirthday;
            if (null != msg)
            {
                // Get and set replies go to two separate methods on BirthdayModel's Instance, each
                // named after its message.
                HotSingleton<BirthdayModel>.Instance.SCGetBirthday(msg);
            }
        }

        void OnSCSetBirthday(object obj)
        {
            SCSetBirthday msg = obj as SCSetBirthday;
            if (null != msg)
            {
                HotSingleton<BirthdayModel>.Instance.SCSetBirthday(msg);
            }
        }
        #endregion
    }

}
