/*
 * Message 5014 wraps one embedded DBuildingWorker as protobuf field 1. Encode writes it as a
 * length-delimited message. Decode resets it to null and then rebuilds it from any tag 10 it
 * finds.
 */
namespace HotMsg
{
    public class SCBuildingWorker : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 5014;
            }
        }
        public DBuildingWorker workers { get; set; }
        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 10 is field 1 with wire type 2. A null workers value still writes the tag with
            // an empty body instead of omitting the field.
            writer.WriteTag(10);
            writer.WriteMessage(msrw =>
            {
                if (workers != null)
                {
                    workers.Encode(msrw);
                }
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            workers = null;
            uint tag;
            while((tag = reader.ReadTag()) != 0)
            {
                if(tag == 10)
                {
                    reader.ReadMessage(msgr =>
                    {
                        // A new instance is made for each occurrence, so a repeated field 1
                        // replaces the earlier value instead of merging into it.
                        workers = new DBuildingWorker();
                        workers.Decode(msgr);
                    });
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
}
