/*
 * Subscribes seven new Babel tower server messages and hands each one to BabylonTowerNewModel.
 * Each callback casts the object payload with as. Unlike the silent handlers elsewhere, a null
 * result writes an error naming the message type through HotLog.Error and returns before the model
 * is touched. The model method names often differ from the message names, so each pairing has to
 * be read from its callback rather than assumed.
 */
using Hot_Project;
using Hot_Project.BattleLogic;
using Utils;

namespace HotMsg
{
    public class HotSCNewbabeltowerHandler : IMessageHandler

    {
        #region

        ///主界面信息///
        private void OnSCNewBabelTowerMainInfo(object obj)
        {
            // A null here means either no payload or a payload of another type. Both cases end in
            // the same log line and early return.
            SCNewBabelTowerMainInfo msg = obj as SCNewBabelTowerMainInfo;
            if (null == msg)
            {
                HotLog.Error("SCNewBabelTowerMainInfo 消息为空");
                return;
            }
            // Main-info messages go to SCBabelTowerMainInfo, without the New from the message
            // name.
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCBabelTowerMainInfo(msg);
        }

        private void OnSCNewBabelSelectBuff(object obj)
        {
            SCNewBabelSelectBuff msg = obj as SCNewBabelSelectBuff;
            if (null == msg)
            {
                HotLog.Error("SCNewBabelSelectBuff 消息为空");
                return;
            }
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCBabelSelectBuff(msg);
        }
        private void OnSCNewBabelRankInfo(object obj)
        {
            SCNewBabelRankInfo msg = obj as SCNewBabelRankInfo;
            if (null == msg)
            {
                HotLog.Error("SCNewBabelRankInfo 消息为空");
                return;
            }
            // Rank-info messages are forwarded to SCBTRanking, not to a method named after the
            // message.
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCBTRanking(msg);
        }
        private void OnSCNewSendSettlementUI(object obj)
        {
            SCNewSendSettlementUI msg = obj as SCNewSendSettlementUI;
            if (null == msg)
            {
                HotLog.Error("SCNewSendSettlementUI 消息为空");
                return;
            }
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCSendSettlementUI(msg);
        }
        private void OnSCNewRankReward(object obj)
        {
            SCNewRankReward msg = obj as SCNewRankReward;
            if (null == msg)
            {
                HotLog.Error("SCNewRankReward 消息为空");
                return;
            }
            // Rank-reward messages go to SCBTRankReward.
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCBTRankReward(msg);
        }
        private void OnSCNewBabelBattleStart(object obj)
        {
            SCNewBabelBattleStart msg = obj as SCNewBabelBattleStart;
            if (null == msg)
            {
                HotLog.Error("SCNewBabelBattleStart 消息为空");
                return;
            }
            // The battle-start message is handed to SCBabylonTowerBattle on the model.
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCBabylonTowerBattle(msg);
        }
        private void OnSCNewTowerBuff(object obj)
        {
            SCNewTowerBuff msg = obj as SCNewTowerBuff;
            if (null == msg)
            {
                HotLog.Error("SCNewTowerBuff 消息为空");
                return;
            }
            // Tower-buff messages go to SCTowerBuff, separate from the select-buff path that feeds
            // SCBabelSelectBuff.
            Hot_Project.HotSingleton<Hot_Project.BabylonTowerNewModel>.Instance.SCTowerBuff(msg);
        }

        #endregion


        #region 标准消息入口/出口
        /// <summary>
        /// Only these seven ids are routed by this class. A callback added above has no effect
        /// until it is paired with an id here and in UnRigester.
        /// </summary>
        public void Register()
        {

            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_BABEL_TOWER_MAIN_INFO, OnSCNewBabelTowerMainInfo);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_BABEL_SELECT_BUFF, OnSCNewBabelSelectBuff);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_BABEL_RANK_INFO, OnSCNewBabelRankInfo);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_SEND_SETTLEMENT_UI, OnSCNewSendSettlementUI);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_RANK_REWARD, OnSCNewRankReward);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_BABEL_BATTLE_START, OnSCNewBabelBattleStart);
            MsgHandler.RegIL((int)COM_PROTO.SC_NEW_TOWER_BUFF, OnSCNewTowerBuff);
        }



        /// <summary>
        /// Removes the same seven pairs Register added. It uses method groups on this instance, so
        /// the delegates compare equal to the registered ones.
        /// </summary>
        public void UnRigester()
        {
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_BABEL_TOWER_MAIN_INFO, OnSCNewBabelTowerMainInfo);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_BABEL_SELECT_BUFF,OnSCNewBabelSelectBuff);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_BABEL_RANK_INFO, OnSCNewBabelRankInfo);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_SEND_SETTLEMENT_UI, OnSCNewSendSettlementUI);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_RANK_REWARD, OnSCNewRankReward);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_BABEL_BATTLE_START, OnSCNewBabelBattleStart);
            MsgHandler.UnRegIL((int)COM_PROTO.SC_NEW_TOWER_BUFF, OnSCNewTowerBuff);
        }






        #endregion


    }
}
