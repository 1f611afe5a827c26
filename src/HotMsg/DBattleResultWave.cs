/*
 * Groups one wave of a battle: three int32 scalars plus lists of nested DBattleResultEvent and
 * DBattleResultMonster messages, itself carried in DBattleResult's waves. Encode writes the
 * scalars unconditionally, then each event under tag 34 and each monster under tag 42, calling the
 * child's own Encode inside a length-delimited block. Decode clears both lists, then appends one
 * decoded child per tag, so list order matches stream order.
 */
using System.Collections.Generic;

namespace HotMsg
{
  public class DBattleResultWave : MessageBase
  {
    public int wave { get; set; }
    public int arraySn { get; set; }
    public int useTime { get; set; }
    public List<DBattleResultEvent> events { get; set; } = new List<DBattleResultEvent>();
    public List<DBattleResultMonster> monsters { get; set; } = new List<DBattleResultMonster>();
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(wave);
      writer.WriteTag(16);
      writer.WriteInt32(arraySn);
      writer.WriteTag(24);
      writer.WriteInt32(useTime);
      for (int i = 0; i < events.Count; i++)
      {
        writer.WriteTag(34);
        // Copying the entry into a local on each pass gives each callback its own reference. A
        // null entry is sent with no content.
        var itor = events[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
      for (int i = 0; i < monsters.Count; i++)
      {
        writer.WriteTag(42);
        var itor = monsters[i];
        writer.WriteMessage(msrw =>
        {
          if (itor != null)
          { itor.Encode(msrw); }
        });
      }
    }


    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.wave = 0;
      this.arraySn = 0;
      this.useTime = 0;
      // Both lists are cleared because the tag branches only append. Without this, a reused wave
      // would keep its old events and monsters.
      this.events.Clear();
      this.monsters.Clear();
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
      {
        switch (tag)
        {
          case 8:
            this.wave = reader.ReadInt32();
            break;
          case 16:
            this.arraySn = reader.ReadInt32();
            break;
          case 24:
            this.useTime = reader.ReadInt32();
            break;
          case 34:
          {
            DBattleResultEvent itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultEvent();
              itor.Decode(msgr);
            }
            );
            this.events.Add(itor);
            break;
          }
          case 42:
          {
            DBattleResultMonster itor = null;
            reader.ReadMessage(msgr =>
            {
              itor = new DBattleResultMonster();
              itor.Decode(msgr);
            }
            );
            this.monsters.Add(itor);
            break;
          }
          default:
            reader.SkipLastField();
            break;
        }

      }
    }


  }

}
