/*
 * Carries one monster's battle record as a flat protobuf message of nine scalars, nested in
 * DBattleResultWave's monsters list. Encode writes all nine in field order with no presence
 * checks, so zeros are sent too. Decode sets all nine to 0 before reading, so fields absent from
 * the stream come back as 0.
 */
namespace HotMsg
{
  public class DBattleResultMonster : MessageBase
  {
    public int monsterType { get; set; }
    public int id { get; set; }
    public int skillId { get; set; }
    public int skillLevel { get; set; }
    public int position { get; set; }
    public int startHp { get; set; }
    public int endHp { get; set; }
    public long totalHurt { get; set; }
    public int remainRound { get; set; }
    public override void Encode(Google.Protobuf.CodedOutputStream writer)
    {
      // Every tag here is the field number times 8, which is wire type 0 (varint). For example,
      // tag 72 is field 9.
      writer.WriteTag(8);
      writer.WriteInt32(monsterType);
      writer.WriteTag(16);
      writer.WriteInt32(id);
      writer.WriteTag(24);
      writer.WriteInt32(skillId);
      writer.WriteTag(32);
      writer.WriteInt32(skillLevel);
      writer.WriteTag(40);
      writer.WriteInt32(position);
      writer.WriteTag(48);
      writer.WriteInt32(startHp);
      writer.WriteTag(56);
      writer.WriteInt32(endHp);
      // totalHurt is the only 64-bit field, written with WriteInt64. Decode reads field 8 with
      // ReadInt64 to match, while startHp and endHp stay int32.
      writer.WriteTag(64);
      writer.WriteInt64(totalHurt);
      writer.WriteTag(72);
      writer.WriteInt32(remainRound);
    }


    public override void Decode(Google.Protobuf.CodedInputStream reader)
    {
      this.monsterType = 0;
      this.id = 0;
      this.skillId = 0;
      this.skillLevel = 0;
      this.position = 0;
      this.startHp = 0;
      this.endHp = 0;
      this.totalHurt = 0;
      this.remainRound = 0;
      uint tag;
      while ((tag = reader.ReadTag()) != 0)
      {
        switch (tag)
        {
          case 8:
            this.monsterType = reader.ReadInt32();
            break;
          case 16:
            this.id = reader.ReadInt32();
            break;
          case 24:
            this.skillId = reader.ReadInt32();
            break;
          case 32:
            this.skillLevel = reader.ReadInt32();
            break;
          case 40:
            this.position = reader.ReadInt32();
            break;
          case 48:
            this.startHp = reader.ReadInt32();
            break;
          case 56:
            this.endHp = reader.ReadInt32();
            break;
          case 64:
            this.totalHurt = reader.ReadInt64();
            break;
          case 72:
            this.remainRound = reader.ReadInt32();
            break;
          // Unknown tags are skipped, so extra fields in the stream leave these nine values
          // unchanged.
          default:
            reader.SkipLastField();
            break;
        }

      }
    }


  }

}
