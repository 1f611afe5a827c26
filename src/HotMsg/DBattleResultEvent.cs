/*
 * Holds one battle event, three int32 scalars plus a repeated int32 list, as a protobuf message
 * nested in DBattleResultWave's events. Encode always writes the list packed under field 4, while
 * Decode accepts it either packed or as separate unpacked entries.
 */
using System.Collections.Generic;

namespace HotMsg
{
  public class DBattleResultEvent : MessageBase
  {
    public int round { get; set; }
    public int eventType { get; set; }
    public int eventTime { get; set; }
    public List<int> @params { get; set; } = new List<int>();
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(round);
      writer.WriteTag(16);
      writer.WriteInt32(eventType);
      writer.WriteTag(24);
      writer.WriteInt32(eventTime);
      // Tag 34 is field 4 length-delimited, holding every element in one packed block. The tag
      // goes out even when the list is empty.
      writer.WriteTag(34);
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
      this.round = 0;
      this.eventType = 0;
      this.eventTime = 0;
      this.@params.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
      {
        switch (tag)
        {
          case 8:
            this.round = reader.ReadInt32();
            break;
          case 16:
            this.eventType = reader.ReadInt32();
            break;
          case 24:
            this.eventTime = reader.ReadInt32();
            break;
          // Tag 32 is the same field 4 sent as one varint per element. Both branches append to
          // @params, so packed and unpacked runs in one stream combine in arrival order.
          case 32:
            reader.ReadRepeatedUnPacked(32, listr =>
            {
              int itor;
              itor = listr.ReadInt32();
              this.@params.Add(itor);
            }
            );
            break;
          case 34:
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
