/*
 * Response message with ID 157 carrying one DHumanRecord as field 1 (tag 10), laid out identically
 * to SCHumanRecordInit.
 */
using Google.Protobuf;

namespace HotMsg
{
public class SCHumanRecordUpdate : MessageBase
{

public override int MessageID {get{return 157;}}

public DHumanRecord humanRecord {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{

            // Field 1 is emitted unconditionally; with a null humanRecord, the nested body
            // receives nothing from the callback.
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (humanRecord != null)
                {
                    humanRecord.Encode(msrw);
                }
            }
            );
}
public override void Decode(CodedInputStream reader)
{
humanRecord = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 10:
                        {
                                // Each tag 10 builds a new DHumanRecord, whose own Decode clears
                                // its lists before filling it.
                                reader.ReadMessage((msgr) =>{
                                    humanRecord = new DHumanRecord();
                                    humanRecord.Decode(msgr);
                                });
                            continue;
                        }
                }

                reader.SkipLastField();
            }
    }
}
}
