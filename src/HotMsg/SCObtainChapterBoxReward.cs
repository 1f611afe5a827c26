/*
 * Server reply to a chapter box claim: a result flag, optional errorCode and chapterId tracked
 * with presence flags, and an optional nested DDropInfo in field 6. Encode writes result always
 * and the other fields only when non-zero or non-null. Decode assigns values through the property
 * setters, so any field that arrives also turns on its Specified flag.
 */
namespace HotMsg
{
    /* 章节宝箱奖励结果 */
    public class SCObtainChapterBoxReward : MessageBase
    {
        public override int MessageID
        {
            get { return 1614; }
        }

        public bool result { get; set; }

        /// <summary>
        /// has__pbn__errorCode becomes true on any assignment, including assigning 0, so it records
        /// that a value was set, not that it is non-zero.
        /// </summary>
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

        /// <summary>
        /// Clears only the presence flag; __pbn__errorCode keeps its value, so the getter and
        /// Encode still see it.
        /// </summary>
        public void ReseterrorCode()
        {
            has__pbn__errorCode = false;
        }

        bool has__pbn__chapterId;
        int __pbn__chapterId;

        public int chapterId
        {
            get { return __pbn__chapterId; }
            set
            {
                has__pbn__chapterId = true;
                __pbn__chapterId = value;
            }
        }

        public bool chapterIdSpecified
        {
            get { return has__pbn__chapterId; }
        }

        public void ResetchapterId()
        {
            has__pbn__chapterId = false;
        }

        public DDropInfo dropInfo { get; set; }

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(1 << 3 | 0);
            writer.WriteBool(this.result);
            // Omission tests the value, not errorCodeSpecified: an errorCode set to 0 is not sent,
            // so the receiver's errorCodeSpecified stays false.
            if (errorCode != default(int))
            {
                writer.WriteTag(2 << 3 | 0);
                writer.WriteInt32(this.errorCode);
            }
            if (chapterId != default(int))
            {
                writer.WriteTag(3 << 3 | 0);
                writer.WriteInt32(this.chapterId);
            }
            if (dropInfo != null)
            {
                // Tag 50 = 6 << 3 | 2, a length-delimited field whose bytes come from
                // dropInfo.Encode.
                writer.WriteTag(6 << 3 | 2);
                writer.WriteMessage(msrw =>
                {
                    if (dropInfo != null)
                        dropInfo.Encode(msrw);
                });
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Only result is reset; errorCode, chapterId, their Specified flags and dropInfo keep
            // earlier values when this instance is decoded again and the stream lacks those
            // fields.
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
                            this.chapterId = reader.ReadInt32();
                            continue;
                        }
                    case 50:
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
