/*
 * Carries a defense ratio and a list of battle log entries under message ID 3303. Encode writes
 * defenseRatio only when non-zero, then writes each battleLog entry as its own tag 18 nested
 * message. Decode clears the list, then appends one decoded entry per tag 18 in wire order.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCRaidContestLogUpdate : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 3303;
            }
        }
        bool has__pbn__defenseRatio;
        int __pbn__defenseRatio;
        public int defenseRatio
        {
            get
            {
                return __pbn__defenseRatio;
            }

            set
            {
                has__pbn__defenseRatio = true;
                __pbn__defenseRatio = value;
            }
        }
        public bool defenseRatioSpecified
        {
            get
            {
                return has__pbn__defenseRatio;
            }
        }
        public void ResetdefenseRatio()
        {
            has__pbn__defenseRatio = false;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			if (defenseRatio != 0)
			{
				writer.WriteTag(8);
				writer.WriteInt32(defenseRatio);
			}
			for (int index = 0; index < battleLog.Count; index++)
			{
				writer.WriteTag(18);
				// A local per iteration gives each delegate its own entry, rather than capturing
				// the shared loop index.
				DRaidContestBattleLog itor = battleLog[index];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
        }
        public override void Decode(CodedInputStream reader)
        { 
			// Clearing first makes each decode replace the list rather than append to an earlier
			// one.
			battleLog.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					defenseRatio = reader.ReadInt32();
					break;
				case 18:
				{
					DRaidContestBattleLog logEntry = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						// Each entry starts as a new DRaidContestBattleLog, whose Decode also
						// resets all its fields before reading.
						logEntry = new DRaidContestBattleLog();
						logEntry.Decode(msgr);
					});
					battleLog.Add(logEntry);
					break;
				}
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
        public System.Collections.Generic.List<DRaidContestBattleLog> battleLog
        {
            get;
            set;
        } = new System.Collections.Generic.List<DRaidContestBattleLog>();

    }
}
