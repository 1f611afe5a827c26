/*
 * Request message with ID 161 carrying one int, guideId, as field 1 under tag 8. Encode writes it
 * even when it is 0, and Decode zeroes it before reading and skips any other field.
 */
using Google.Protobuf;

namespace HotMsg
{
public class CSSetGuide : MessageBase
{

public override int MessageID {get{return 161;}}

public int guideId {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{
            writer.WriteTag(8);
            writer.WriteInt32(guideId);
}
public override void Decode(CodedInputStream reader)
{
guideId = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 8:
                        {
                            guideId = reader.ReadInt32();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
}
}
}
