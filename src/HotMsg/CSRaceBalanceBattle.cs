/*
 * Serializes a battle request (message 3340) carrying a team number, a target id and an optional
 * ident as protobuf fields 1, 5 and 2. Encode always writes teamId and targetId but writes ident
 * only when it is nonzero. Decode zeroes teamId and targetId, then reads tags until the stream
 * ends, skipping any tag it does not handle.
 */
using Google.Protobuf;

namespace HotMsg
{
    //太玄镜战斗
    public class CSRaceBalanceBattle : MessageBase
    {
        public override int MessageID => 3340;

        public int teamId
        {
            get;
            set;
        }

        public long targetId
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the ident setter and cleared by Resetident; Encode tests the value of ident, not
        /// this flag.
        /// </summary>
        private bool has__pbn__ident;
        private int __pbn__ident;

        public int ident
        {
            get
            {
                return __pbn__ident;
            }
            set
            {
                has__pbn__ident = true;
                __pbn__ident = value;
            }
        }
        public bool identSpecified => has__pbn__ident;

        public void Resetident()
        {
            has__pbn__ident = false;
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(teamId);
            // Tag 40 is field 5 with varint wire type. Decode matches fields by tag, not by
            // position, so writing field 5 before field 2 is accepted.
            writer.WriteTag(40u);
            writer.WriteInt64(targetId);
            if (ident != 0)
            {
                writer.WriteTag(16u);
                writer.WriteInt32(ident);
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            teamId = 0;
            targetId = 0L;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            teamId = reader.ReadInt32();
                            continue;
                        }
                    case 40u:
                        {
                            targetId = reader.ReadInt64();
                            continue;
                        }
                    case 16u:
                        {
                            ident = reader.ReadInt32();
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
