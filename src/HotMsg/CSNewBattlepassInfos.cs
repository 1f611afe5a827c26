/*
 * Has no fields: Encode writes nothing, and Decode consumes its input by skipping every field
 * until ReadTag returns 0, so MessageID is all that distinguishes it.
 */
namespace HotMsg
{
    public class CSNewBattlepassInfos : MessageBase
    {
        public override int MessageID => 2775;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
