/*
 * Server reply to an activity stage sweep: a success flag that is always written, three optional
 * integers with presence flags, and an optional nested drop record. Encode writes result as field
 * 1 (tag 8) every time, writes the integers under tags 16 to 32 only when they are nonzero, and
 * writes dropInfo as length-delimited field 5 (tag 42) only when it is non-null. Decode resets
 * result to false, then reads tags until zero and skips unknown ones.
 */
using Google.Protobuf;

namespace HotMsg
{
    //扫荡活动关卡返回
    public class SCSweepActivityStageLevel : MessageBase
    {
        public override int MessageID { get { return 1670; } }
        public bool result { get; set; }
        /// <summary>
        /// Presence flag set by any assignment. errorCodeSpecified reports it, but Encode decides
        /// by value, so an errorCode assigned 0 is never sent.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public int errorCode
        {
          get => __pbn__errorCode;
          set
          {
              has__pbn__errorCode = true;
              __pbn__errorCode = value;
          }
        }
        public bool errorCodeSpecified => has__pbn__errorCode;

        /// <summary>
        /// Clears only the flag. The code value stays and is still encoded if it is nonzero.
        /// </summary>
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }

        private bool has__pbn__activitySN;
        private int __pbn__activitySN;
        public int activitySN
        {
          get => __pbn__activitySN;
          set
          {
              has__pbn__activitySN = true;
              __pbn__activitySN = value;
          }
        }
        public bool activitySNSpecified => has__pbn__activitySN;

        public void ResetactivitySN()
        {
            has__pbn__activitySN = false;
        }

        private bool has__pbn__levelSN;
        private int __pbn__levelSN;
        public int levelSN
        {
          get => __pbn__levelSN;
          set
          {
              has__pbn__levelSN = true;
              __pbn__levelSN = value;
          }
        }
        public bool levelSNSpecified => has__pbn__levelSN;

        public void ResetlevelSN()
        {
            has__pbn__levelSN = false;
        }

        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            // result goes out even when false, as a single-byte varint 0, so the receiver always
            // gets an explicit value.
            writer.WriteBool(result);
            if (errorCode != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            if (activitySN != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(activitySN);
            }
            if (levelSN != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(levelSN);
            }
            if (dropInfo != null)
            {
                writer.WriteTag(42);
                writer.WriteMessage(msrw => { dropInfo?.Encode(msrw); });
            }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only result is reset. If the stream lacks them, errorCode, activitySN, levelSN,
            // dropInfo and their flags carry over from earlier use of the instance.
            result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 8:
                        result = reader.ReadBool();
                        break;
                    case 16:
                        errorCode = reader.ReadInt32();
                        break;
                    case 24:
                        activitySN = reader.ReadInt32();
                        break;
                    case 32:
                        levelSN = reader.ReadInt32();
                        break;
                    case 42:
                        // A new DDropInfo is created for each tag 42, replacing any previous one
                        // instead of merging into it.
                        reader.ReadMessage(msgr =>
                        {
                            dropInfo = new DDropInfo();
                            dropInfo.Decode(msgr);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

}
