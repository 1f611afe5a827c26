/*
 * Message 3339, with a result code ret (field 1) and an optional opponent description as an
 * embedded DMatchInfo (field 2). Encode always writes ret and writes field 2 only when
 * opponentInfo is not null. Decode resets ret to 0 and builds a new DMatchInfo for each tag 18 it
 * reads.
 */
using Google.Protobuf;

namespace HotMsg
{
    //太玄镜匹配返回
    public class SCRaceBalanceMatchResult : MessageBase
    {

        public override int MessageID => 3339;

        public int ret
        {
            get;
            set;
        }

        public DMatchInfo opponentInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8u);
            writer.WriteInt32(ret);
            if (opponentInfo != null)
            {
                writer.WriteTag(18u);
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (opponentInfo != null)
                    {
                        opponentInfo.Encode(msrw);
                    }
                });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only ret is reset here; opponentInfo keeps its earlier value unless tag 18 appears
            // in this input.
            ret = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            ret = reader.ReadInt32();
                            continue;
                        }
                    case 18u:
                        {
                            reader.ReadMessage(delegate (CodedInputStream msgr)
                            {
                                opponentInfo = new DMatchInfo();
                                opponentInfo.Decode(msgr);
                            });
                            continue;
                        }
                }
                // Other tags are skipped.
                reader.SkipLastField();
            }
        }

    }
}
