/*
 * Holds one battle log entry, a type code plus a repeated int32 list, as a protobuf message
 * carried in DBattleResult's battleLog. Encode always writes the list packed under field 2, and
 * Decode accepts it packed (tag 18) or unpacked (tag 16).
 */
using System.Collections.Generic;

namespace HotMsg
{
  public class DBattleResultLog : MessageBase
  {
    public int logType { get; set; }
    public List<int> @params { get; set; } = new List<int>();
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(logType);
      writer.WriteTag(18);
      writer.WriteRepeated(msrw =>
      {
        for (int i = 0; i < @params.Count; i++)
        {
          var itor = @params[i];
          msrw.WriteInt32(itor);
        }
      }
      );
    }


    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.logType = 0;
      // The list is cleared first because both list branches only append. A reused instance
      // therefore ends up with only the values in this stream.
      this.@params.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
      {
        switch (tag)
        {
          case 8:
            this.logType = reader.ReadInt32();
            break;
          case 16:
            reader.ReadRepeatedUnPacked(16, listr =>
            {
              int itor;
              itor = listr.ReadInt32();
              this.@params.Add(itor);
            }
            );
            break;
          case 18:
            reader.ReadRepeated(listr =>
            {
              int itor;
              itor = listr.ReadInt32();
              this.@params.Add(itor);
            }
            );
            break;
          default:
            reader.SkipLastField();
            break;
        }

      }
    }


  }

}
