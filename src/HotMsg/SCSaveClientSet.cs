/*
 * Response message with ID 160 holding one bool, result, as field 1 (tag 8). Unlike
 * SCChangeAvatar, it writes the bool even when false, and Decode sets it to false before reading.
 */
using Google.Protobuf;

namespace HotMsg
{
public class SCSaveClientSet : MessageBase
{

public override int MessageID {get{return 160;}}

public bool result {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{
            writer.WriteTag(8);
            writer.WriteBool(result);
}
public override void Decode(CodedInputStream reader)
{
result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 8:
                        {
                            result = reader.ReadBool();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
}
}
}
