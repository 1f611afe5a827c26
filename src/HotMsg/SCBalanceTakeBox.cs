/*
 * Carries a reply with the same balanceSN and boxId at fields 1 and 2 as CSBalanceTakeBox, plus a
 * result flag, an integer code and an optional nested DDropInfo. Encode writes the four scalars
 * every time, zero and false included, and writes the drop only when it is non-null. Decode builds
 * the drop from its nested bytes through DDropInfo.Decode.
 */
namespace HotMsg
{
    using Google.Protobuf;

    public class SCBalanceTakeBox : MessageBase
    {
        public override int MessageID { get { return 3349; } }
        public int balanceSN { get; set; }
        public int boxId { get; set; }
        public bool result { get; set; }
        public int code { get; set; }
        public DDropInfo dropInfo { get; set; }
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.balanceSN);
            writer.WriteTag(16);
            writer.WriteInt32(this.boxId);
            writer.WriteTag(24);
            writer.WriteBool(this.result);
            writer.WriteTag(32);
            writer.WriteInt32(this.code);
            if(this.dropInfo != null)
            {
                // Tag 42 is field 5 with wire type 2, a length-delimited nested message whose
                // contents come from dropInfo.Encode inside the callback.
                writer.WriteTag(42);
                writer.WriteMessage((msrw) => { if(this.dropInfo != null) { this.dropInfo.Encode(msrw); } });
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // The four scalars and dropInfo are reset here, so a reused instance keeps no old
            // drop when field 5 is absent.
            this.balanceSN = default(int);
            this.boxId = default(int);
            this.result = default(bool);
            this.code = default(int);
            this.dropInfo = null;
            uint tag = 0;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                        {
                            this.balanceSN = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            this.boxId = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            this.result = reader.ReadBool();
                            break;
                        }
                    case 32:
                        {
                            this.code = reader.ReadInt32();
                            break;
                        }
                    case 42:
                        {
                            // Each tag 42 creates a new DDropInfo, so if field 5 arrives twice the
                            // later one replaces the earlier one instead of merging into it.
                            reader.ReadMessage((msgr) => { this.dropInfo = new DDropInfo(); this.dropInfo.Decode(msgr); });
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
