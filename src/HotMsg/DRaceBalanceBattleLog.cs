/*
 * Encodes one battle-log entry as a nested protobuf message; SCRaceBalanceLogUpdate holds a list
 * of them in battleLog. Encode writes fields 1 to 7, 9 and 10 unconditionally, and writes
 * avatarInfo (field 8) only when it is nonzero. Decode resets those nine fields to their defaults,
 * then assigns each field whose tag it reads. avatarInfo keeps its earlier value unless tag 64
 * appears.
 */
using Google.Protobuf;

namespace HotMsg
{
    //极域擂台赛战报信息
    public class DRaceBalanceBattleLog : MessageBase
    {

        public int id
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public bool isAttacker
        {
            get;
            set;
        }

        public bool isWin
        {
            get;
            set;
        }

        public long targetId
        {
            get;
            set;
        }

        public string targetName
        {
            get;
            set;
        }

        public int imageId
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the avatarInfo setter and cleared by ResetavatarInfo; Encode ignores it and tests
        /// the value instead.
        /// </summary>
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;

        public long avatarInfo
        {
            get
            {
                return __pbn__avatarInfo;
            }
            set
            {
                has__pbn__avatarInfo = true;
                __pbn__avatarInfo = value;
            }
        }

        public bool avatarInfoSpecified => has__pbn__avatarInfo;

        public void ResetavatarInfo()
        {
            has__pbn__avatarInfo = false;
        }

        public long createTime
        {
            get;
            set;
        }

        public int addScore
        {
            get;
            set;
        }

        /// <summary>
        /// Fields are written in ascending field order. Bools go out as varints, so a false
        /// isAttacker still takes two bytes: tag 24, then 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(id);
            writer.WriteTag(16u);
            writer.WriteInt32(type);
            writer.WriteTag(24u);
            writer.WriteBool(isAttacker);
            writer.WriteTag(32u);
            writer.WriteBool(isWin);
            writer.WriteTag(40u);
            writer.WriteInt64(targetId);
            // Tag 50 is field 6 with length-delimited wire type. A null name is written as an
            // empty string, so WriteString is never passed null.
            writer.WriteTag(50u);
            writer.WriteString(targetName ?? "");
            writer.WriteTag(56u);
            writer.WriteInt32(imageId);
            // Zero is treated as absent and is not sent, so a reader sees the default 0 either
            // way.
            if (avatarInfo != 0L)
            {
                writer.WriteTag(64u);
                writer.WriteInt64(avatarInfo);
            }
            writer.WriteTag(72u);
            writer.WriteInt64(createTime);
            writer.WriteTag(80u);
            writer.WriteInt32(addScore);
        }

        public override void Decode(CodedInputStream reader)
        {
            // Defaults are reset before reading so that fields missing from the input do not keep
            // values from an earlier Decode on this instance.
            id = 0;
            type = 0;
            isAttacker = false;
            isWin = false;
            targetId = 0L;
            // Set to an empty string rather than null, so targetName is non-null after a Decode
            // that has no tag 50.
            targetName = "";
            imageId = 0;
            createTime = 0L;
            addScore = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            id = reader.ReadInt32();
                            continue;
                        }
                    case 16u:
                        {
                            type = reader.ReadInt32();
                            continue;
                        }
                    case 24u:
                        {
                            isAttacker = reader.ReadBool();
                            continue;
                        }
                    case 32u:
                        {
                            isWin = reader.ReadBool();
                            continue;
                        }
                    case 40u:
                        {
                            targetId = reader.ReadInt64();
                            continue;
                        }
                    case 50u:
                        {
                            targetName = reader.ReadString();
                            continue;
                        }
                    case 56u:
                        {
                            imageId = reader.ReadInt32();
                            continue;
                        }
                    // Assigning through the property marks avatarInfo specified whenever tag 64 is
                    // read, even when the value is 0.
                    case 64u:
                        {
                            avatarInfo = reader.ReadInt64();
                            continue;
                        }
                    case 72u:
                        {
                            createTime = reader.ReadInt64();
                            continue;
                        }
                    case 80u:
                        {
                            addScore = reader.ReadInt32();
                            continue;
                        }
                }
                // Any tag with no case is skipped, and decoding continues.
                reader.SkipLastField();
            }
        }
    }
}
