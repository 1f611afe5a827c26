/*
 * Message 5008 carrying buildingId as int32 field 1 and an optional workerId as int32 field 2.
 * Encode always writes buildingId and writes workerId only when it is nonzero. Decode reads by tag
 * and skips unknown fields.
 */
namespace HotMsg
{
  public class CSCompleteBuildingWorker : MessageBase
  {
    /// <summary>
    /// Set to true by the workerId setter, including during Decode, and cleared only by
    /// ResetworkerId; Encode does not consult it.
    /// </summary>
    private bool has__pbn__workerId;
    private int __pbn__workerId;

    public override int MessageID
    {
      get
      {
        return 5008;
      }
    }

    public int buildingId { get; set; }

    public int workerId
    {
      get
      {
        return this.__pbn__workerId;
      }

      set
      {
        this.has__pbn__workerId = true;
        this.__pbn__workerId = value;
      }
    }

    public bool workerIdSpecified
    {
      get
      {
        return this.has__pbn__workerId;
      }
    }

    public void ResetworkerId()
    {
      this.has__pbn__workerId = false;
    }

    public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
    {
      writer.WriteTag(8);
      writer.WriteInt32(this.buildingId);

      // A workerId of 0 is never sent, so a receiver cannot tell an explicit 0 from an absent
      // field.
      if (this.workerId != 0)
      {
        writer.WriteTag(16);
        writer.WriteInt32(this.workerId);
      }
    }

    public override void Decode(global::Google.Protobuf.CodedInputStream reader)
    {
      // Only buildingId is reset; workerId and its flag keep earlier values unless tag 16 is read.
      this.buildingId = 0;
      uint tag;

      while ((tag = reader.ReadTag()) != 0u)
        switch (tag)
        {
          case 8:
            {
              this.buildingId = reader.ReadInt32();
              break;
            }

          case 16:
            {
              this.workerId = reader.ReadInt32();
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
