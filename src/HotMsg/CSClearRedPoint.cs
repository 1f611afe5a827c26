/*
 * Request message with ID 158 holding one int, type, as protobuf field 1 (tag 8 = field 1 << 3,
 * varint). Encode writes it even when it is 0, and Decode zeroes it first and skips unknown
 * fields.
 */
using Google.Protobuf;

namespace HotMsg
{
public class CSClearRedPoint : MessageBase
{

public override int MessageID {get{return 158;}}

public int type {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{
            writer.WriteTag(8);
            writer.WriteInt32(type);
}
public override void Decode(CodedInputStream reader)
{
type = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 8:
                        {
                            type = reader.ReadInt32();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
}
}
}
