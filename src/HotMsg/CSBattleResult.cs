/*
 * Carries a battle-result report as a protobuf message whose single field 1 wraps a DBattleResult,
 * which encodes and decodes its own bytes.
 */
namespace HotMsg
{
    /* 战斗结束上报 */
    public class CSBattleResult : MessageBase
    {
        public override int MessageID
        {
            get { return 1620; }
        }

        public DBattleResult result { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Tag 10 = field 1 << 3 | wire type 2 (length-delimited); it is written even when
            // result is null, leaving an empty nested message.
            writer.WriteTag(1 << 3 | 2);
            writer.WriteMessage(msrw =>
            {
                if (result != null)
                    result.Encode(msrw);
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            this.result = null;
            uint tag;
            // ReadTag returns 0 at end of input; unknown tags are skipped, and a repeated field 1
            // replaces result with a fresh object.
            while ((tag = reader.ReadTag()) != 0)
            {
                if (tag == 10)
                {
                    reader.ReadMessage(msgr =>
                    {
                        result = new DBattleResult();
                        result.Decode(msgr);
                    });
                }
                else
                    reader.SkipLastField();
            }
        }
    }
}
