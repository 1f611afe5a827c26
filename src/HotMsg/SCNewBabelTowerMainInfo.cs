/*
 * Carries tower state: three always-written ints (fields 1 to 3), three packed int lists (fields
 * 4, 5 and 10), a repeated nested DStagePoint list (field 7), a result bool (field 8) and an
 * optional errorCode (field 9). Encode emits the fields in field-number order. Decode resets every
 * plain field and list, accepts each int list in both packed and unpacked form, and appends one
 * DStagePoint for each tag 58.
 */
namespace HotMsg
{
    public class SCNewBabelTowerMainInfo : MessageBase
    {
        public override int MessageID => 2902;

        public int currFloor { get; set; }

        public int score { get; set; }

        public int ranking { get; set; }

        /// <summary>
        /// The lists are created with the instance and are only ever cleared by Decode, never
        /// replaced, so references to them stay valid across decodes.
        /// </summary>
        public System.Collections.Generic.List<int> currBuff { get; set; } = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<int> openedBox { get; set; } = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<DStagePoint> floorScore { get; set; } = new System.Collections.Generic.List<DStagePoint>();

        public bool result { get; set; }

        /// <summary>
        /// This flag backs errorCodeSpecified. The errorCode setter sets it, including when Decode
        /// reads tag 72, and only ReseterrorCode clears it.
        /// </summary>
        private bool has__pbn__errorCode; 
        private int __pbn__errorCode;

        public int errorCode
        {
            get { return __pbn__errorCode; }
            set{ has__pbn__errorCode = true; __pbn__errorCode= value; }
        }

        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }

        public void ReseterrorCode() { has__pbn__errorCode = false; }

        public System.Collections.Generic.List<int> stageSns { get; set; } = new System.Collections.Generic.List<int>();

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(currFloor);
            writer.WriteTag(16);
            writer.WriteInt32(score);
            writer.WriteTag(24);
            writer.WriteInt32(ranking);
            // Tag 34 = field 4 << 3 | 2, so the currBuff list goes out as a single
            // length-delimited packed block. Tags 42 and 82 follow the same rule for fields 5 and
            // 10.
            writer.WriteTag(34);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.currBuff.Count;itor<_len;itor=itor+1){var item = currBuff[itor];listw.WriteInt32(item);}});
            writer.WriteTag(42);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.openedBox.Count;itor<_len;itor=itor+1){var item = openedBox[itor];listw.WriteInt32(item);}});
            // Nested messages cannot be packed, so each DStagePoint gets its own tag 58 (field 7,
            // wire type 2) and its own embedded message. Copying the element to a local gives each
            // callback its own captured value.
            for (int i=0,_len = floorScore.Count;i<_len;i=i+1)
            {
                writer.WriteTag(58);
                {
                    var itor = floorScore[i];
                    writer.WriteMessage((msrw)=>{if (itor != null) { itor.Encode(msrw); }});
                }
            }
            writer.WriteTag(64);
            writer.WriteBool(result);
            // Only a nonzero errorCode is written, so to the receiver an errorCode of 0 looks the
            // same as an absent one.
            if (errorCode !=0 )
            {
                writer.WriteTag(72);
                writer.WriteInt32(errorCode);
            }
            writer.WriteTag(82);
            writer.WriteRepeated((listw)=>{for (int itor=0,_len = this.stageSns.Count;itor<_len;itor=itor+1){var item = stageSns[itor];listw.WriteInt32(item);}});
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            currFloor= 0;
            score= 0;
            ranking= 0;
            currBuff.Clear();
            openedBox.Clear();
            floorScore.Clear();
            result= false;
            stageSns.Clear();
            uint color4f;
            while ((color4f= reader.ReadTag()) != 0)
            {
                switch(color4f)
                {
                    case 8:
                    currFloor=reader.ReadInt32();
                    break;
                    case 16:
                    score=reader.ReadInt32();
                    break;
                    case 24:
                    ranking=reader.ReadInt32();
                    break;
                    // Cases 32, 40 and 80 take values sent one per varint tag, and cases 34, 42
                    // and 82 take packed blocks. Both forms append to the same list.
                    case 32:
                    reader.ReadRepeatedUnPacked(32,(listr)=>{int __pbn__value = listr.ReadInt32();this.currBuff.Add(__pbn__value);});
                    break;
                    case 34:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.currBuff.Add(__pbn__value);});
                    break;
                    case 40:
                    reader.ReadRepeatedUnPacked(40,(listr)=>{int __pbn__value = listr.ReadInt32();this.openedBox.Add(__pbn__value);});
                    break;
                    case 42:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.openedBox.Add(__pbn__value);});
                    break;
                    case 58:
                    {
                        // The value is assigned inside the callback and appended only after
                        // ReadMessage returns, so the list receives the decoded object.
                        DStagePoint __pbn__value = null;
                        reader.ReadMessage((msgr)=>{__pbn__value = new DStagePoint();__pbn__value.Decode(msgr);});
                        this.floorScore.Add(__pbn__value);
                    }
                    break;
                    case 64:
                    result=reader.ReadBool();
                    break;
                    case 72:
                    errorCode=reader.ReadInt32();
                    break;
                    case 80:
                    reader.ReadRepeatedUnPacked(80,(listr)=>{int __pbn__value = listr.ReadInt32();this.stageSns.Add(__pbn__value);});
                    break;
                    case 82:
                    reader.ReadRepeated((listr)=>{int __pbn__value = listr.ReadInt32();this.stageSns.Add(__pbn__value);});
                    break;
                    default:
                    reader.SkipLastField();
                    break;
                }
            }
        }
    }
}
