/*
 * Message 3335, carrying an optional defenseRatio (field 1) and a list of DRaceBalanceBattleLog
 * entries (repeated field 2). Encode writes defenseRatio only when it is nonzero. It then writes
 * one tag 18 plus an embedded body for each list element, in list order. Decode clears the list
 * and appends one entry for each tag 18 it reads.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    //更新太玄镜战报信息
    public class SCRaceBalanceLogUpdate : MessageBase
    {
        public override int MessageID => 3335;

        public List<DRaceBalanceBattleLog> battleLog { get; set; } = new List<DRaceBalanceBattleLog>();

        /// <summary>
        /// Set by the defenseRatio setter and cleared by ResetdefenseRatio; Encode checks the value
        /// instead.
        /// </summary>
        private bool has__pbn__defenseRatio;
        private int __pbn__defenseRatio;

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

        public bool defenseRatioSpecified => has__pbn__defenseRatio;

        public void ResetdefenseRatio()
        {
            has__pbn__defenseRatio = false;
        }

        public override void Encode(CodedOutputStream writer)
        {
            if (defenseRatio != 0)
            {
                writer.WriteTag(8u);
                writer.WriteInt32(defenseRatio);
            }
            // An empty list writes nothing for field 2. A null element still gets its tag, and the
            // callback encodes no fields into its body.
            for (int i = 0; i < battleLog.Count; i++)
            {
                writer.WriteTag(18u);
                // Copied into a local declared inside the loop, so the callback sees this
                // iteration's element.
                DRaceBalanceBattleLog itor = battleLog[i];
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
            battleLog.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            defenseRatio = reader.ReadInt32();
                            continue;
                        }
                    case 18u:
                        {
                            // The callback assigns the new entry, which is appended after
                            // ReadMessage returns.
                            DRaceBalanceBattleLog oPtmp = null;
                            reader.ReadMessage(delegate (CodedInputStream msgr)
                            {
                                oPtmp = new DRaceBalanceBattleLog();
                                oPtmp.Decode(msgr);
                            });
                            battleLog.Add(oPtmp);
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
