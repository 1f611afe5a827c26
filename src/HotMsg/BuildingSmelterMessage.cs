/*
 * Message classes for building backups, building conversion and smelter actions, each returning a
 * fixed MessageID and writing its properties by hand as protobuf fields through Google.Protobuf's
 * CodedOutputStream and CodedInputStream. Each Encode writes a tag and then a value for each
 * field. Each Decode loops until ReadTag returns 0, switches on the full tag value in most
 * classes, and passes unmatched tags to SkipLastField. Nested DCommonBuilding values go through
 * delegate callbacks that receive the inner stream, so the nested type encodes and decodes itself.
 * Repeated integer lists are always written packed but read in both packed and unpacked form.
 * Three classes pair a stored value with a has-flag so an assigned zero can be told apart from an
 * unset field, but their Encode methods test only the value.
 */
using System.Collections.Generic;


namespace HotMsg
{
    /// <summary>
    /// Carries a list of DCommonBuilding entries as repeated field 1. Decode clears the list first,
    /// so a reused instance does not keep entries from an earlier message.
    /// </summary>
    public class SCBackupBuildingInit : MessageBase
    {
        public List<DCommonBuilding> building { get; set; } = new List<DCommonBuilding>();

        /// <summary>
        /// Each class here returns a different MessageID. 5070 is the one value in the 5066–5080
        /// range that this file does not use.
        /// </summary>
        public override int MessageID => 5066;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Writes one length-delimited field per element, so this repeated message field is
            // unpacked. An empty list writes nothing at all.
            for (int i = 0; i < building.Count; ++i)
            {
                // Tag 10 is field 1 with wire type 2 (1 << 3 | 2 = 10), the length-delimited type
                // used for nested messages.
                writer.WriteTag(10);
                var writeData = building[i];
                writer.WriteMessage(msrw => 
                {
                    // A null element still gets its tag and a nested field. The callback simply
                    // encodes no content for it.
                    if (writeData != null)
                    {
                        writeData.Encode(msrw);
                    }
                });
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            building.Clear();
            uint key;
            // ReadTag returns 0 at the end of the input or the current limit, and that ends the
            // loop.
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 10:
                        // Starts as null and is replaced only inside the ReadMessage callback,
                        // which creates a fresh DCommonBuilding for each element, so list entries
                        // never share an instance.
                        DCommonBuilding DCommonBuildingVal = null;
                        reader.ReadMessage(msgr =>
                        {
                            DCommonBuildingVal = new DCommonBuilding();
                            DCommonBuildingVal.Decode(msgr);
                        });
                        building.Add(DCommonBuildingVal);
                        break;
                    default:
                        // Unknown tags are skipped rather than rejected, so a stream with fields
                        // this class does not know can still be read.
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Five optional fields: three nested buildings in fields 1, 2 and 4, and two integers in
    /// fields 3 and 5. Each is written only when it is non-null or non-zero, so an update with
    /// nothing set encodes to zero bytes.
    /// </summary>
    public class SCBackupBuildingUpdate : MessageBase
    {
        public DCommonBuilding modBackup { get; set; }
        public DCommonBuilding addBackup { get; set; }
        /// <summary>
        /// Backing flag set by the delBackup setter. It records that a value was assigned, even 0,
        /// and only ResetdelBackup clears it.
        /// </summary>
        private bool has__pbn__delBackup;
        private int __pbn__delBackup;
        public int delBackup
        {
            get
            {
                return __pbn__delBackup;
            }
            set
            {
                has__pbn__delBackup = true;
                __pbn__delBackup = value;
            }
        }
        /// <summary>
        /// Reports the flag, not the value. After delBackup = 0 this is true, yet Encode omits the
        /// field, so a decoded copy reports false.
        /// </summary>
        public bool delBackupSpecified => has__pbn__delBackup;
        public void ResetdelBackup() => has__pbn__delBackup = false;
        public DCommonBuilding add { get; set; }
        private bool has__pbn__del;
        private int __pbn__del;
        public int del
        {
            get
            {
                return __pbn__del;
            }
            set
            {
                has__pbn__del = true;
                __pbn__del = value;
            }
        }
        /// <summary>
        /// Works like delBackupSpecified. A del set to 0 is marked as specified here but is never
        /// written by Encode.
        /// </summary>
        public bool delSpecified => has__pbn__del;
        public void Resetdel() => has__pbn__del = false;

        public override int MessageID => 5067;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // Null nested fields are skipped entirely here, unlike SCBuildingSmelter, which writes
            // its building field even when it is null.
            if(modBackup != null)
            {
                writer.WriteTag(10);
                var writeData = modBackup;
                writer.WriteMessage(msrw =>
                {
                    if (writeData != null)
                    {
                        writeData.Encode(msrw);
                    }
                });
            }
            if(addBackup != null)
            {
                writer.WriteTag(18);
                var writeData = addBackup;
                writer.WriteMessage(msrw =>
                {
                    if (writeData != null)
                    {
                        writeData.Encode(msrw);
                    }
                });
            }
            // Tag 24 is field 3 with wire type 0 (varint). The test is on the value, not on
            // delBackupSpecified.
            if (delBackup != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(delBackup);
            }
            if(add != null)
            {
                writer.WriteTag(34);
                var writeData = add;
                writer.WriteMessage(msrw =>
                {
                    if (writeData != null)
                    {
                        writeData.Encode(msrw);
                    }
                });
            }
            // Tag 40 is field 5 as a varint (5 << 3 | 0 = 40). As with delBackup, a zero value
            // produces no bytes.
            if(del != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(del);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Nothing is reset before reading. Properties and has-flags whose tags are absent from
            // the stream keep whatever the instance already held.
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 10:
                        reader.ReadMessage(msgr =>
                        {
                            // A repeated occurrence of field 1 replaces modBackup with a new
                            // instance instead of merging into the previous one. The same holds
                            // for addBackup and add.
                            modBackup = new DCommonBuilding();
                            modBackup.Decode(msgr);
                        });
                        break;
                    case 18:
                        reader.ReadMessage(msgr =>
                        {
                            addBackup = new DCommonBuilding();
                            addBackup.Decode(msgr);
                        });
                        break;
                    case 24:
                        // Assigning through the setter marks delBackupSpecified true, including
                        // when the stream carries an explicit 0.
                        delBackup = reader.ReadInt32();
                        break;
                    case 34:
                        reader.ReadMessage(msgr =>
                        {
                            add = new DCommonBuilding();
                            add.Decode(msgr);
                        });
                        break;
                    case 40:
                        del = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// buildingId is a plain property and is written unconditionally. convertConfId, mode and
    /// targetBuildingId use has-flags and are written only when non-zero.
    /// </summary>
    public class CSConvertBuilding : MessageBase
    {
        public int buildingId { get; set; }
        private bool has__pbn__convertConfId;
        private int __pbn__convertConfId;
        public int convertConfId
        {
            get
            {
                return __pbn__convertConfId;
            }
            set
            {
                has__pbn__convertConfId = true;
                __pbn__convertConfId = value;
            }
        }
        /// <summary>
        /// Becomes true once convertConfId is assigned, including by Decode. ResetconvertConfId
        /// clears only the flag and leaves the stored value, which Encode still writes if it is
        /// non-zero.
        /// </summary>
        public bool convertConfIdSpecified => has__pbn__convertConfId;
        public void ResetconvertConfId() => has__pbn__convertConfId = false;
        private bool has__pbn__mode;
        private int __pbn__mode;
        public int mode
        {
            get
            {
                return __pbn__mode;
            }
            set
            {
                has__pbn__mode = true;
                __pbn__mode = value;
            }
        }
        public bool modeSpecified => has__pbn__mode;
        public void Resetmode() => has__pbn__mode = false;
        private bool has__pbn__targetBuildingId;
        private int __pbn__targetBuildingId;
        public int targetBuildingId
        {
            get
            {
                return __pbn__targetBuildingId;
            }
            set
            {
                has__pbn__targetBuildingId = true;
                __pbn__targetBuildingId = value;
            }
        }
        public bool targetBuildingIdSpecified => has__pbn__targetBuildingId;
        public void ResettargetBuildingId() => has__pbn__targetBuildingId = false;

        public override int MessageID => 5068;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // buildingId is written even when it is 0. For buildingId 7 the bytes are 0x08 and
            // then 0x07.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            if (convertConfId != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(convertConfId);
            }
            if (mode != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(mode);
            }
            // Tag 32 is field 4 as a varint. A targetBuildingId of 0 is never sent, so on the wire
            // it cannot be told apart from an absent one.
            if (targetBuildingId != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(targetBuildingId);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Only buildingId is reset. convertConfId, mode, targetBuildingId and their Specified
            // flags keep their prior values when their tags are absent.
            buildingId = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        convertConfId = reader.ReadInt32();
                        break;
                    case 24:
                        mode = reader.ReadInt32();
                        break;
                    case 32:
                        targetBuildingId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Result message with ret always in field 1 and optional buildingId and convertConfId in
    /// fields 2 and 3. The field numbers differ from CSConvertBuilding, where buildingId is field 1
    /// and convertConfId is field 2.
    /// </summary>
    public class SCConvertBuildingResult : MessageBase
    {
        public int ret { get; set; }
        private bool has__pbn__buildingId;
        private int __pbn__buildingId;
        public int buildingId
        {
            get
            {
                return __pbn__buildingId;
            }
            set
            {
                has__pbn__buildingId = true;
                __pbn__buildingId = value;
            }
        }
        /// <summary>
        /// Like the has-flags in CSConvertBuilding: ResetbuildingId clears only this flag, and
        /// Encode decides by value alone.
        /// </summary>
        public bool buildingIdSpecified => has__pbn__buildingId;
        public void ResetbuildingId() => has__pbn__buildingId = false;
        private bool has__pbn__convertConfId;
        private int __pbn__convertConfId;
        public int convertConfId
        {
            get
            {
                return __pbn__convertConfId;
            }
            set
            {
                has__pbn__convertConfId = true;
                __pbn__convertConfId = value;
            }
        }
        public bool convertConfIdSpecified => has__pbn__convertConfId;
        public void ResetconvertConfId() => has__pbn__convertConfId = false;

        public override int MessageID => 5069;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // ret is always written, so a zero ret still produces tag 8 followed by a 0 byte.
            writer.WriteTag(8);
            writer.WriteInt32(ret);
            if (buildingId != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(buildingId);
            }
            if (convertConfId != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(convertConfId);
            }
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // As in CSConvertBuilding, only the unconditional field is reset before the loop. ret
            // has no has-flag, so after decoding, 0 is its value whether or not tag 8 was present.
            ret = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        ret = reader.ReadInt32();
                        break;
                    case 16:
                        buildingId = reader.ReadInt32();
                        break;
                    case 24:
                        convertConfId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Snapshot message made of one nested building, a research id, an int64 remaining time and six
    /// repeated number lists. Encode writes every field whatever its value, including empty lists
    /// and a null building.
    /// </summary>
    public class SCBuildingSmelter : MessageBase
    {
        public DCommonBuilding building { get; set; }
        public List<int> unlockIds { get; set; } = new List<int>();
        public int researchId { get; set; }
        public long researchLeftTime { get; set; }
        public List<int> itemId { get; set; } = new List<int>();
        public List<int> itemCnt { get; set; } = new List<int>();
        public List<int> buildId { get; set; } = new List<int>();
        public List<long> leftTime { get; set; } = new List<long>();
        public List<int> itemSmlterSn { get; set; } = new List<int>();

        public override int MessageID => 5071;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(10);
            // Captured into a local so the callback encodes the value read at this point. A null
            // building yields field 1 with no content.
            var writeData = building;
            writer.WriteMessage(msrw =>
            {
                if (writeData != null)
                {
                    writeData.Encode(msrw);
                }
            });
            // Tag 18 is field 2 with wire type 2, so unlockIds is written packed, with all values
            // inside one length-delimited block produced by the callback. The tag is written even
            // when the list is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < unlockIds.Count; ++i)
                {
                    listw.WriteInt32(unlockIds[i]);
                }
            });
            writer.WriteTag(24);
            writer.WriteInt32(researchId);
            writer.WriteTag(32);
            // researchLeftTime is a long and goes out through WriteInt64 as a single varint under
            // tag 32 (field 4, wire type 0).
            writer.WriteInt64(researchLeftTime);
            // Tag 42 is 5 << 3 | 2, which is field 5 packed. The same pattern gives 50, 58, 66 and
            // 74 for fields 6 to 9.
            writer.WriteTag(42);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemId.Count; ++i)
                {
                    listw.WriteInt32(itemId[i]);
                }
            });
            writer.WriteTag(50);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemCnt.Count; ++i)
                {
                    listw.WriteInt32(itemCnt[i]);
                }
            });
            writer.WriteTag(58);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < buildId.Count; ++i)
                {
                    listw.WriteInt32(buildId[i]);
                }
            });
            writer.WriteTag(66);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < leftTime.Count; ++i)
                {
                    // leftTime holds long values, so its packed block uses WriteInt64, while the
                    // other lists use WriteInt32.
                    listw.WriteInt64(leftTime[i]);
                }
            });
            writer.WriteTag(74);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemSmlterSn.Count; ++i)
                {
                    listw.WriteInt32(itemSmlterSn[i]);
                }
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Every property is reset or cleared here, so a reused instance holds only what this
            // stream carries. The list cases below append, which is why the Clear calls must run
            // before the loop.
            building = null;
            unlockIds.Clear();
            researchId = 0;
            researchLeftTime = 0;
            itemId.Clear();
            itemCnt.Clear();
            buildId.Clear();
            leftTime.Clear();
            itemSmlterSn.Clear();
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 10:
                        reader.ReadMessage(msgr =>
                        {
                            building = new DCommonBuilding();
                            building.Decode(msgr);
                        });
                        break;
                    // Tag 16 is field 2 with wire type 0, the unpacked form of unlockIds. This
                    // case and tag 18 both append to the same list, so values from either encoding
                    // end up together in arrival order.
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var _read_unlockIds = listr.ReadInt32();
                            unlockIds.Add(_read_unlockIds);
                        });
                        break;
                    // Tag 18 is the packed form, the one this class's own Encode produces.
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_unlockIds = listr.ReadInt32();
                            unlockIds.Add(_read_unlockIds);
                        });
                        break;
                    case 24:
                        researchId = reader.ReadInt32();
                        break;
                    case 32:
                        researchLeftTime = reader.ReadInt64();
                        break;
                    // Each remaining list has an unpacked case (field << 3) and a packed case
                    // (field << 3 | 2): 40/42 for itemId, 48/50 for itemCnt, 56/58 for buildId,
                    // 64/66 for leftTime and 72/74 for itemSmlterSn.
                    case 40:
                        reader.ReadRepeatedUnPacked(40, listr =>
                        {
                            var _read_itemId = listr.ReadInt32();
                            itemId.Add(_read_itemId);
                        });
                        break;
                    case 42:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_itemId = listr.ReadInt32();
                            itemId.Add(_read_itemId);
                        });
                        break;
                    case 48:
                        reader.ReadRepeatedUnPacked(48, listr =>
                        {
                            var _read_itemCnt = listr.ReadInt32();
                            itemCnt.Add(_read_itemCnt);
                        });
                        break;
                    case 50:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_itemCnt = listr.ReadInt32();
                            itemCnt.Add(_read_itemCnt);
                        });
                        break;
                    case 56:
                        reader.ReadRepeatedUnPacked(56, listr => 
                        { 
                            var _read_buildId = listr.ReadInt32();
                            buildId.Add(_read_buildId);
                        });
                        break;
                    case 58:
                        reader.ReadRepeated(listr => 
                        {
                            var _read_buildId = listr.ReadInt32();
                            buildId.Add(_read_buildId);
                        });
                        break;
                    // leftTime uses ReadInt64 in both forms, matching the int64 values that Encode
                    // writes.
                    case 64:
                        reader.ReadRepeatedUnPacked(64, listr => 
                        { 
                            var _read_leftTime = listr.ReadInt64();
                            leftTime.Add(_read_leftTime);
                        });
                        break;
                    case 66:
                        reader.ReadRepeated(listr => 
                        { 
                            var _read_leftTime = listr.ReadInt64();
                            leftTime.Add(_read_leftTime);
                        });
                        break;
                    case 72:
                        reader.ReadRepeatedUnPacked(72, listr => 
                        { 
                            var _read_itemSmlterSn = listr.ReadInt32();
                            itemSmlterSn.Add(_read_itemSmlterSn);
                        });
                        break;
                    case 74:
                        reader.ReadRepeated(listr => 
                        {
                            var _read_itemSmlterSn = listr.ReadInt32();
                            itemSmlterSn.Add(_read_itemSmlterSn);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Two int32 fields, both always written and both reset before decoding, so a missing tag
    /// decodes as 0.
    /// </summary>
    public class CSSmelterDrawItem : MessageBase
    {
        public int buildingId { get; set; }
        public int confId { get; set; }

        public override int MessageID => 5072;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            // For buildingId 3 and confId 12 the bytes are 08 03 10 0C.
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(confId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            confId = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        confId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reply carrying a success flag, a building id, two repeated number lists and a formula id.
    /// All fields are written every time, with the lists in packed form.
    /// </summary>
    public class SCSmelterDrawItem : MessageBase
    {
        public bool success { get; set; }
        public int buildingId { get; set; }
        public List<int> itemId { get; set; } = new List<int>();
        public List<int> num { get; set; } = new List<int>();
        public int formulaId { get; set; }

        public override int MessageID => 5077;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            // WriteBool writes a varint 1 or 0, so a false success still takes two bytes together
            // with its tag.
            writer.WriteBool(success);
            writer.WriteTag(16);
            writer.WriteInt32(buildingId);
            // Tag 26 is field 3 packed (3 << 3 | 2). Decode also accepts tag 24, the unpacked form
            // of the same field.
            writer.WriteTag(26);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemId.Count; ++i)
                {
                    listw.WriteInt32(itemId[i]);
                }
            });
            writer.WriteTag(34);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < num.Count; ++i)
                {
                    listw.WriteInt32(num[i]);
                }
            });
            // Tag 40 is field 5 as a varint. formulaId is written after both lists, but Decode
            // matches by tag, so field order on the wire does not matter.
            writer.WriteTag(40);
            writer.WriteInt32(formulaId);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // All properties are reset first. itemId and num are appended to while reading, so
            // clearing them is needed when an instance is reused.
            success = false;
            buildingId = 0;
            itemId.Clear();
            num.Clear();
            formulaId = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        success = reader.ReadBool();
                        break;
                    case 16:
                        buildingId = reader.ReadInt32();
                        break;
                    case 24:
                        reader.ReadRepeatedUnPacked(24, listr =>
                        {
                            var _read_itemId = listr.ReadInt32();
                            itemId.Add(_read_itemId);
                        });
                        break;
                    case 26:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_itemId = listr.ReadInt32();
                            itemId.Add(_read_itemId);
                        });
                        break;
                    case 32:
                        reader.ReadRepeatedUnPacked(32, listr =>
                        {
                            var _read_num = listr.ReadInt32();
                            num.Add(_read_num);
                        });
                        break;
                    case 34:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_num = listr.ReadInt32();
                            num.Add(_read_num);
                        });
                        break;
                    case 40:
                        formulaId = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// smlterSn as an int32 in field 1, and consumeSn as repeated field 2.
    /// </summary>
    public class CSSmlterBuildItem : MessageBase
    {
        public int smlterSn { get; set; }
        public List<int> consumeSn { get; set; } = new List<int>();

        public override int MessageID => 5073;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(smlterSn);
            // consumeSn is written packed under tag 18, and the tag is still written when the list
            // is empty.
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < consumeSn.Count; ++i)
                {
                    listw.WriteInt32(consumeSn[i]);
                }
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            smlterSn = 0;
            consumeSn.Clear();
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        smlterSn = reader.ReadInt32();
                        break;
                    // Accepts consumeSn both unpacked (16) and packed (18), appending each value
                    // to the list cleared above.
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var _read_consumeSn = listr.ReadInt32();
                            consumeSn.Add(_read_consumeSn);
                        });
                        break;
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_consumeSn = listr.ReadInt32();
                            consumeSn.Add(_read_consumeSn);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries no fields. Encode writes nothing, so the message body is empty.
    /// </summary>
    public class CSSmlterAlkashardsComp : MessageBase
    {
        public override int MessageID => 5074;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {

        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            // Every tag is skipped, so any content in the stream is consumed and ignored.
            while (reader.ReadTag() != 0)
            {
                reader.SkipLastField();
            }
        }
    }

    /// <summary>
    /// Two repeated number lists in fields 1 and 2, written packed under tags 10 and 18 and read in
    /// either packed or unpacked form.
    /// </summary>
    public class SCSmlterAlkashardsComp : MessageBase
    {
        public List<int> itemsn { get; set; } = new List<int>();
        public List<int> itemNum { get; set; } = new List<int>();

        public override int MessageID => 5075;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(10);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemsn.Count; ++i)
                {
                    listw.WriteInt32(itemsn[i]);
                }
            });
            writer.WriteTag(18);
            writer.WriteRepeated(listw =>
            {
                for (int i = 0; i < itemNum.Count; ++i)
                {
                    listw.WriteInt32(itemNum[i]);
                }
            });
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            itemsn.Clear();
            itemNum.Clear();
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    // Tag 8 is field 1 unpacked and tag 10 is field 1 packed. Both append to
                    // itemsn, just as tags 16 and 18 both append to itemNum.
                    case 8:
                        reader.ReadRepeatedUnPacked(8, listr =>
                        {
                            var _read_itemsn = listr.ReadInt32();
                            itemsn.Add(_read_itemsn);
                        });
                        break;
                    case 10:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_itemsn = listr.ReadInt32();
                            itemsn.Add(_read_itemsn);
                        });
                        break;
                    case 16:
                        reader.ReadRepeatedUnPacked(16, listr =>
                        {
                            var _read_itemNum = listr.ReadInt32();
                            itemNum.Add(_read_itemNum);
                        });
                        break;
                    case 18:
                        reader.ReadRepeated(listr =>
                        {
                            var _read_itemNum = listr.ReadInt32();
                            itemNum.Add(_read_itemNum);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// buildingId and formulaSn, both always written and both reset to 0 before decoding.
    /// </summary>
    public class CSSmlterChangeCount : MessageBase
    {
        public int buildingId { get; set; }
        public int formulaSn { get; set; }

        public override int MessageID => 5076;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(formulaSn);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            formulaSn = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        formulaSn = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same field numbers as CSSmlterChangeCount for buildingId and formulaSn, with count
    /// added as field 3.
    /// </summary>
    public class SCSmlterChangeCount : MessageBase
    {
        public int buildingId { get; set; }
        public int formulaSn { get; set; }
        public int count { get; set; }

        public override int MessageID => 5078;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(buildingId);
            writer.WriteTag(16);
            writer.WriteInt32(formulaSn);
            writer.WriteTag(24);
            writer.WriteInt32(count);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            buildingId = 0;
            formulaSn = 0;
            count = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        buildingId = reader.ReadInt32();
                        break;
                    case 16:
                        formulaSn = reader.ReadInt32();
                        break;
                    case 24:
                        // count stays 0 when tag 24 is absent, because it was reset above.
                        count = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A single int32 chooseIndex in field 1. It is always written, so an index of 0 is still sent
    /// as the bytes 08 00.
    /// </summary>
    public class CSSmlterAlkashardsCompOpt : MessageBase
    {
        public int chooseIndex { get; set; }

        public override int MessageID => 5079;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(chooseIndex);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            chooseIndex = 0;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        chooseIndex = reader.ReadInt32();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// itemId, itemCount and the bool result in fields 1 to 3. All are written every time and all
    /// are reset before decoding.
    /// </summary>
    public class SCSmlterAlkashardsCompOpt : MessageBase
    {
        public int itemId { get; set; }
        public int itemCount { get; set; }
        public bool result { get; set; }

        public override int MessageID => 5080;

        public override void Encode(Google.Protobuf.CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(itemId);
            writer.WriteTag(16);
            writer.WriteInt32(itemCount);
            writer.WriteTag(24);
            // Tag 24 is field 3 as a varint. WriteBool stores true as 1 and false as 0, and
            // ReadBool turns any non-zero varint back into true.
            writer.WriteBool(result);
        }

        public override void Decode(Google.Protobuf.CodedInputStream reader)
        {
            itemId = 0;
            itemCount = 0;
            result = false;
            uint key;
            while ((key = reader.ReadTag()) != 0)
            {
                switch (key)
                {
                    case 8:
                        itemId = reader.ReadInt32();
                        break;
                    case 16:
                        itemCount = reader.ReadInt32();
                        break;
                    case 24:
                        result = reader.ReadBool();
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }
    }
}
