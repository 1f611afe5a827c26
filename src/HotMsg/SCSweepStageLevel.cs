/*
 * Server reply to a stage sweep, shaped like the chapter box reply: result always sent as field 1,
 * errorCode and levelId as optional fields 2 and 3 with presence flags, and a DDropInfo nested in
 * field 4. Zero ints and a null dropInfo are left out when encoding, and decoded fields pass
 * through setters that mark them Specified.
 */
namespace HotMsg
{
    public class SCSweepStageLevel : MessageBase
    {
        public override int MessageID
        {
            get { return 1616; }
        }

        public bool result { get; set; }

        bool has__pbn__errorCode;
        int __pbn__errorCode;

        public int errorCode
        {
            get { return __pbn__errorCode; }
            set
            {
                has__pbn__errorCode = true;
                __pbn__errorCode = value;
            }
        }

        public bool errorCodeSpecified
        {
            get { return has__pbn__errorCode; }
        }

        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }

        /// <summary>
        /// Set true by any assignment to levelId, zero included, and cleared only by ResetlevelId.
        /// </summary>
        bool has__pbn__levelId;
        int __pbn__levelId;

        public int levelId
        {
            get { return __pbn__levelId; }
            set
            {
                has__pbn__levelId = true;
                __pbn__levelId = value;
            }
        }

        public bool levelIdSpecified
        {
            get { return has__pbn__levelId; }
        }

        /// <summary>
        /// Leaves __pbn__levelId in place, so levelId still returns the old number and Encode still
        /// writes it if non-zero.
        /// </summary>
        public void ResetlevelId()
        {
            has__pbn__levelId = false;
        }

        public DDropInfo dropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1 << 3 | 0);
            writer.WriteBool(this.result);
            if (errorCode != default(int))
            {
                writer.WriteTag(2 << 3 | 0);
                writer.WriteInt32(this.errorCode);
            }
            // Example: assigning levelId = 0 makes levelIdSpecified true locally, yet nothing is
            // written, so the decoded copy reports levelIdSpecified false.
            if (levelId != default(int))
            {
                writer.WriteTag(3 << 3 | 0);
                writer.WriteInt32(this.levelId);
            }
            if (dropInfo != null)
            {
                // Tag 34 = 4 << 3 | 2, a length-delimited field whose bytes come from
                // dropInfo.Encode.
                writer.WriteTag(4 << 3 | 2);
                writer.WriteMessage(msrw =>
                {
                    if (dropInfo != null)
                        dropInfo.Encode(msrw);
                });
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Only result is reset before reading; other members keep prior values if absent, and
            // a repeated field 4 replaces dropInfo with a new object rather than merging.
            this.result = false;
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            this.result = reader.ReadBool();
                            continue;
                        }
                    case 16:
                        {
                            this.errorCode = reader.ReadInt32();
                            continue;
                        }
                    case 24:
                        {
                            this.levelId = reader.ReadInt32();
                            continue;
                        }
                    case 34:
                        {
                            reader.ReadMessage(msgr =>
                            {
                                dropInfo = new DDropInfo();
                                dropInfo.Decode(msgr);
                            });
                            continue;
                        }
                }
                reader.SkipLastField();
            }
        }
    }
}
