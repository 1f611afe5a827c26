/*
 * Response message with ID 124 wrapping one nested DPlayerInfo, result, as field 1 under tag 10
 * (length-delimited). Encode omits the field when result is null.
 */
using Google.Protobuf;

namespace HotMsg
{
public class SCGetPlayerInfo : MessageBase
{

public override int MessageID {get{return 124;}}

public DPlayerInfo result {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{
            if (result != null)
            {
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (result != null)
                {
                    result.Encode(msrw);
                }
            }
            );
            }
}
/// <summary>
/// result is not cleared before reading, so it keeps its previous value when tag 10 is absent. Each
/// tag 10 present replaces it with a freshly decoded DPlayerInfo rather than merging into the old
/// one.
/// </summary>
public override void Decode(CodedInputStream reader)
{
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 10:
                        {
                                reader.ReadMessage((msgr) =>{
                                    result = new DPlayerInfo();
                                    result.Decode(msgr);
                                });
                            continue;
                        }
                }

                reader.SkipLastField();
            }
    }
}
}
