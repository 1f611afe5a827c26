/*
 * Response message with ID 156 wrapping one DHumanRecord as field 1 (tag 10). It matches
 * SCHumanRecordUpdate in layout and differs only in ID.
 */
using Google.Protobuf;

namespace HotMsg
{
public class SCHumanRecordInit : MessageBase
{

public override int MessageID {get{return 156;}}

public DHumanRecord humanRecord {
get;
set;
}
public override void Encode(CodedOutputStream writer)
{

            // The tag is written even when humanRecord is null; in that case the callback writes
            // nothing for the nested body.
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
// Clearing first ensures that a message without tag 10 decodes to null rather than keeping an
// earlier record.
humanRecord = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {             

                switch (tag)
                {
                        case 10:
                        {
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
