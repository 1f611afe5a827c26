/*
 * Request message with ID 159 that sends a settings string as field 1 (tag 10). Encode writes the
 * field every time and sends null as "". Decode sets settings to "" before reading, so a missing
 * field yields an empty string.
 */
using Google.Protobuf;

namespace HotMsg
{
public class CSSaveClientSet : MessageBase
{

public override int MessageID {get{return 159;}}

public string settings {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{
            writer.WriteTag(10);
            writer.WriteString(settings??"");
}
public override void Decode(CodedInputStream reader)
{
settings = "";
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 10:
                        {
                            settings = reader.ReadString();
                            continue;
                        }
                }

                reader.SkipLastField();
            }
}
}
}
