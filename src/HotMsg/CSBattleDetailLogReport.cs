/*
 * Client-to-server report that carries a battle's detail logs, serialized by hand in protobuf wire
 * format. Encode always writes battleType and token, then one length-delimited entry per battleLog
 * item, and adds enemySkillRate and clientInitInfo only when they hold non-default values. Decode
 * reads tags until it gets zero, dispatches on each tag and skips unknown ones.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    //客户端上报战斗问题
    public class CSBattleDetailLogReport : MessageBase
    {
        public override int MessageID { get { return 1668; } }
        /// <summary>
        /// 报告 战斗详细日志
        /// </summary>
        public int battleType { get; set; }
        public string token { get; set; }
        public List<DBattleResultLog> battleLog { get; set; } = new List<DBattleResultLog>();
        /// <summary>
        /// Presence flag for enemySkillRate. Every assignment sets it, including an assignment of
        /// zero, and only ResetenemySkillRate clears it.
        /// </summary>
        private bool has__pbn__enemySkillRate;
        private double __pbn__enemySkillRate;
        public double enemySkillRate
        {
          get => __pbn__enemySkillRate;
          set
          {
              has__pbn__enemySkillRate = true;
              __pbn__enemySkillRate = value;
          }
        }
        public bool enemySkillRateSpecified => has__pbn__enemySkillRate;

        /// <summary>
        /// Clears only the presence flag. The stored rate is kept, so the getter and Encode still
        /// see it.
        /// </summary>
        public void ResetenemySkillRate()
        {
            has__pbn__enemySkillRate = false;
        }

        private bool has__pbn__clientInitInfo;
        private string __pbn__clientInitInfo;
        public string clientInitInfo
        {
            // A null backing value reads as the empty string, so Encode's empty-string test also
            // covers null.
            get => __pbn__clientInitInfo ?? "";
            set
            {
                has__pbn__clientInitInfo = true;
                __pbn__clientInitInfo = value;
            }
        }
        public bool clientInitInfoSpecified => has__pbn__clientInitInfo;

        public void ResetclientInitInfo()
        {
            has__pbn__clientInitInfo = false;
        }


        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(battleType);
            writer.WriteTag(18);
            writer.WriteString(token ?? "");
            // Each list entry gets its own tag 26 (field 3, length-delimited). A null entry still
            // emits the tag, and the callback writes nothing for it because of the
            // null-conditional call.
            for (int i = 0; i < battleLog.Count; ++i)
            {
                writer.WriteTag(26);
                DBattleResultLog itor = battleLog[i];
                writer.WriteMessage(msrw => { itor?.Encode(msrw); });
            }
            // Tag 33 is field 4 with wire type 1, a fixed 64-bit double. A rate of exactly 0 is
            // not written, even if it was assigned.
            if (enemySkillRate != 0)
            {
                writer.WriteTag(33);
                writer.WriteDouble(enemySkillRate);
            }
            if (clientInitInfo != "")
            {
                writer.WriteTag(42);
                writer.WriteString(clientInitInfo ?? "");
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only the unconditionally written fields and the list are reset here. If the stream
            // omits them, enemySkillRate, clientInitInfo and their flags keep any earlier values
            // on a reused instance.
            battleType = 0;
            token = "";
            battleLog.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    default:
                        reader.SkipLastField();
                        break;
                    case 8U:
                        battleType = reader.ReadInt32();
                        break;
                    case 18U:
                        token = reader.ReadString();
                        break;
                    case 26U:
                    {
                        DBattleResultLog itor = null;
                        reader.ReadMessage(msgr =>
                        {
                            itor = new DBattleResultLog();
                            itor.Decode(msgr);
                        });
                        battleLog.Add(itor);
                        break;
                    }
                    case 33U:
                        enemySkillRate = reader.ReadDouble();
                        break;
                    case 42U:
                        clientInitInfo = reader.ReadString();
                        break;
                }
            }
        }
    }

}
