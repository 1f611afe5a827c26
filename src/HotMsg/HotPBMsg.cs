/*
 * Defines message classes that derive from MessageBase and write their own Encode and Decode over
 * Google.Protobuf coded streams. Encode writes each field as a tag followed by its value. The tag
 * is the field number shifted left three bits, ORed with the wire type: 0 for a varint, 2 for a
 * length-delimited block. Decode reads tags until ReadTag returns 0 and skips any tag it does not
 * recognise. Container messages nest the smaller ones: SCActivityBarrierInit holds a list of
 * DActivityBarrierInfo, SCActivityBarrierAdd holds one, and DActivityBarrierInfo embeds
 * DStagePoint and DMonthReward records, each written by its own Encode inside a WriteMessage
 * callback. Optional integers keep a has-flag set by their setter, but Encode decides on the value
 * alone.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    /// <summary>
    /// Fields 1 to 15: a nested activeRefresh, endTime, isNew, several int lists, nested record
    /// lists and five optional ints. Encode writes them in ascending field order.
    /// </summary>
    public class DActivityBarrierInfo : MessageBase
    {
        /// <summary>
        /// Field 1, length-delimited. May be null; Encode still writes its tag, with nothing inside
        /// the nested block.
        /// </summary>
        public DActiveRefreshInfo activeRefresh
        {
            get;
            set;
        }

        /// <summary>
        /// Field 2, written as a varint. Encode always writes it, even when it is 0.
        /// </summary>
        public long endTime
        {
            get;
            set;
        }

        /// <summary>
        /// Field 3. Encode always writes it, including false.
        /// </summary>
        public bool isNew
        {
            get;
            set;
        }

        /// <summary>
        /// Has-flag for easyRank. Only the setter sets it, so Decode sets it too when tag 56
        /// arrives, because Decode assigns through the setter.
        /// </summary>
        private bool has__pbn__easyRank;
        private int __pbn__easyRank;
        /// <summary>
        /// Field 7, optional. The getter returns 0 until a value is assigned.
        /// </summary>
        public int easyRank
        {
            get
            {
                return this.__pbn__easyRank;
            }
            set
            {
                this.has__pbn__easyRank = true;
                this.__pbn__easyRank = value;
            }
        }

        /// <summary>
        /// True once easyRank has been assigned since construction or since the last ReseteasyRank.
        /// Encode does not read this flag.
        /// </summary>
        public bool easyRankSpecified
        {
            get
            {
                return this.has__pbn__easyRank;
            }
        }
        /// <summary>
        /// Clears only the flag. The stored number stays, so the getter still returns it and Encode
        /// still writes it if it is nonzero.
        /// </summary>
        public void ReseteasyRank()
        {
            this.has__pbn__easyRank = false;
        }

        private bool has__pbn__hardRank;
        private int __pbn__hardRank;
        /// <summary>
        /// Field 8, optional. Uses the same has-flag pattern as easyRank: the setter marks it
        /// specified and ResethardRank clears only the flag.
        /// </summary>
        public int hardRank
        {
            get
            {
                return this.__pbn__hardRank;
            }
            set
            {
                this.has__pbn__hardRank = true;
                this.__pbn__hardRank = value;
            }
        }

        public bool hardRankSpecified
        {
            get
            {
                return this.has__pbn__hardRank;
            }
        }
        public void ResethardRank()
        {
            this.has__pbn__hardRank = false;
        }

        private bool has__pbn__legendRank;
        private int __pbn__legendRank;
        /// <summary>
        /// Field 9, optional. Same has-flag pattern, written under tag 72 only when nonzero.
        /// </summary>
        public int legendRank
        {
            get
            {
                return this.__pbn__legendRank;
            }
            set
            {
                this.has__pbn__legendRank = true;
                this.__pbn__legendRank = value;
            }
        }

        public bool legendRankSpecified
        {
            get
            {
                return this.has__pbn__legendRank;
            }
        }
        public void ResetlegendRank()
        {
            this.has__pbn__legendRank = false;
        }

        private bool has__pbn__currBabelFloor;
        private int __pbn__currBabelFloor;
        /// <summary>
        /// Field 12, optional. Same has-flag pattern, tag 96.
        /// </summary>
        public int currBabelFloor
        {
            get
            {
                return this.__pbn__currBabelFloor;
            }
            set
            {
                this.has__pbn__currBabelFloor = true;
                this.__pbn__currBabelFloor = value;
            }
        }

        public bool currBabelFloorSpecified
        {
            get
            {
                return this.has__pbn__currBabelFloor;
            }
        }
        public void ResetcurrBabelFloor()
        {
            this.has__pbn__currBabelFloor = false;
        }

        private bool has__pbn__remainSpecialMonster;
        private int __pbn__remainSpecialMonster;
        /// <summary>
        /// Field 15, optional. Same has-flag pattern, tag 120 = 15&lt;&lt;3 | 0.
        /// </summary>
        public int remainSpecialMonster
        {
            get
            {
                return this.__pbn__remainSpecialMonster;
            }
            set
            {
                this.has__pbn__remainSpecialMonster = true;
                this.__pbn__remainSpecialMonster = value;
            }
        }

        public bool remainSpecialMonsterSpecified
        {
            get
            {
                return this.has__pbn__remainSpecialMonster;
            }
        }
        public void ResetremainSpecialMonster()
        {
            this.has__pbn__remainSpecialMonster = false;
        }

        /// <summary>
        /// Writes fields 1 to 15 in ascending order. Fields 1, 2, 3 and the packed lists are always
        /// written. The nested lists write one entry per element. The five optional ints are
        /// written only when nonzero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            // 10 = 1<<3 | 2: field 1, length-delimited.
            writer.WriteTag(10);
            // The callback writes the nested body. When activeRefresh is null the block stays
            // empty, but the tag above has already gone out.
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (this.activeRefresh != null)
                {
                    this.activeRefresh.Encode(msrw);
                }
            });
            // 16 = 2<<3 | 0: field 2, varint.
            writer.WriteTag(16);
            writer.WriteInt64(this.endTime);
            // 24 = 3<<3 | 0: field 3, varint bool.
            writer.WriteTag(24);
            writer.WriteBool(this.isNew);
            // 34 = 4<<3 | 2: field 4 in packed form, with all stageSns values inside one
            // length-delimited block. The tag is written even when the list is empty.
            writer.WriteTag(34);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.stageSns.Count; i++)
                {
                    int item = this.stageSns[i];
                    listw.WriteInt32(item);
                }
            });
            // A repeated message field gets one tag 42 (5<<3 | 2) per element. A null element
            // still produces its own empty block instead of being dropped.
            for (int i = 0; i < this.stageRecords.Count; i++)
            {
                writer.WriteTag(42);
                // Declared inside the loop body, so each callback closes over its own element. A
                // callback capturing i would read a single variable shared by the whole loop.
                DStagePoint itor = this.stageRecords[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // Field 6, tag 50 = 6<<3 | 2, one block per DMonthReward. Null entries are handled the
            // same way as in stageRecords.
            for (int i = 0; i < this.reward.Count; i++)
            {
                writer.WriteTag(50);
                DMonthReward itor = this.reward[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // Optional fields are skipped when their value is 0, whatever their Specified flag
            // says. For example, easyRank set to 0 marks it specified, but nothing is written and
            // the receiver sees it absent.
            if (this.easyRank != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt32(this.easyRank);
            }
            if (this.hardRank != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32(this.hardRank);
            }
            if (this.legendRank != 0)
            {
                writer.WriteTag(72);
                writer.WriteInt32(this.legendRank);
            }
            // 82 = 10<<3 | 2: rewardRecord packed as field 10.
            writer.WriteTag(82);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.rewardRecord.Count; i++)
                {
                    int item = this.rewardRecord[i];
                    listw.WriteInt32(item);
                }
            });
            // 90 = 11<<3 | 2: heroRecord packed as field 11.
            writer.WriteTag(90);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.heroRecord.Count; i++)
                {
                    int item = this.heroRecord[i];
                    listw.WriteInt32(item);
                }
            });
            // 96 = 12<<3 | 0: currBabelFloor as a varint, only when nonzero.
            if (this.currBabelFloor != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32(this.currBabelFloor);
            }
            // 106 = 13<<3 | 2: takedBoxId packed as field 13.
            writer.WriteTag(106);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < this.takedBoxId.Count; i++)
                {
                    int item = this.takedBoxId[i];
                    listw.WriteInt32(item);
                }
            });
            // 114 = 14<<3 | 2: one nested block per heroRecordCount element.
            for (int i = 0; i < this.heroRecordCount.Count; i++)
            {
                writer.WriteTag(114);
                DHeroRecord itor = this.heroRecordCount[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // 120 = 15<<3 | 0: the last field written.
            if (this.remainSpecialMonster != 0)
            {
                writer.WriteTag(120);
                writer.WriteInt32(this.remainSpecialMonster);
            }
        }

        /// <summary>
        /// Resets fields 1 to 3 and clears every list, so reusing an instance does not append to
        /// earlier data. The five optional ints are not reset here: each keeps its prior value and
        /// Specified flag unless the stream carries its tag. A case that handles its tag continues
        /// the loop; any other tag falls through to SkipLastField.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.activeRefresh = null;
            this.endTime = 0L;
            this.isNew = false;
            this.stageSns.Clear();
            this.stageRecords.Clear();
            this.reward.Clear();
            this.rewardRecord.Clear();
            this.heroRecord.Clear();
            this.takedBoxId.Clear();
            this.heroRecordCount.Clear();
            uint tag;
            // ReadTag returns 0 at the end of the input being read, which ends the loop.
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                // Each tag 10 creates a fresh instance. If field 1 appears twice, the last one
                // wins.
                case 10u:
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        this.activeRefresh = new DActiveRefreshInfo();
                        this.activeRefresh.Decode(msgr);
                    });
                    continue;
                case 16u:
                    this.endTime = reader.ReadInt64();
                    continue;
                case 24u:
                    this.isNew = reader.ReadBool();
                    continue;
                // 32 = 4<<3 | 0 is the unpacked form of field 4, with one varint per tag. 34 is
                // the packed form. Both append to stageSns, so a sender using either encoding is
                // accepted.
                case 32u:
                    {
                        // The tag is passed so the reader can collect entries that share it.
                        reader.ReadRepeatedUnPacked(32u, delegate(CodedInputStream listr)
                        {
                            int key = listr.ReadInt32();
                            this.stageSns.Add(key);
                        });
                        continue;
                    }
                case 34u:
                    reader.ReadRepeated(delegate(CodedInputStream listr)
                    {
                        int key = listr.ReadInt32();
                        this.stageSns.Add(key);
                    });
                    continue;
                // val stays null until the callback runs, then is added to the list. Each tag 42
                // adds exactly one entry.
                case 42u:
                {
                    DStagePoint val = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        val = new DStagePoint();
                        val.Decode(msgr);
                    });
                    this.stageRecords.Add(val);
                    continue;
                }
                case 50u:
                {
                    DMonthReward dMonthReward = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        dMonthReward = new DMonthReward();
                        dMonthReward.Decode(msgr);
                    });
                    this.reward.Add(dMonthReward);
                    continue;
                }
                // Assigning through the setter also marks easyRankSpecified.
                case 56u:
                    this.easyRank = reader.ReadInt32();
                    continue;
                case 64u:
                    this.hardRank = reader.ReadInt32();
                    continue;
                case 72u:
                    this.legendRank = reader.ReadInt32();
                    continue;
                // 80 and 82 are the unpacked and packed forms of field 10. Both feed rewardRecord.
                case 80u:
                    {
                        reader.ReadRepeatedUnPacked(80u, delegate(CodedInputStream listr)
                        {
                            int key = listr.ReadInt32();
                            this.rewardRecord.Add(key);
                        });
                        continue;
                    }
                case 82u:
                    reader.ReadRepeated(delegate(CodedInputStream listr)
                    {
                        int key = listr.ReadInt32();
                        this.rewardRecord.Add(key);
                    });
                    continue;
                // 88 and 90 are the unpacked and packed forms of field 11, for heroRecord.
                case 88u:
                    {
                        reader.ReadRepeatedUnPacked(88u, delegate(CodedInputStream listr)
                        {
                            int key = listr.ReadInt32();
                            this.heroRecord.Add(key);
                        });
                        continue;
                    }
                case 90u:
                    reader.ReadRepeated(delegate(CodedInputStream listr)
                    {
                        int key = listr.ReadInt32();
                        this.heroRecord.Add(key);
                    });
                    continue;
                case 96u:
                    this.currBabelFloor = reader.ReadInt32();
                    continue;
                // 104 and 106 are the unpacked and packed forms of field 13, for takedBoxId.
                case 104u:
                    {
                        reader.ReadRepeatedUnPacked(104u, delegate(CodedInputStream listr)
                        {
                            int item = listr.ReadInt32();
                            this.takedBoxId.Add(item);
                        });
                        continue;
                    }
                case 106u:
                    reader.ReadRepeated(delegate(CodedInputStream listr)
                    {
                        int item = listr.ReadInt32();
                        this.takedBoxId.Add(item);
                    });
                    continue;
                // Field 14. One DHeroRecord is added per tag.
                case 114u:
                {
                    DHeroRecord dHeroRecord = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        dHeroRecord = new DHeroRecord();
                        dHeroRecord.Decode(msgr);
                    });
                    this.heroRecordCount.Add(dHeroRecord);
                    continue;
                }
                case 120u:
                    this.remainSpecialMonster = reader.ReadInt32();
                    continue;
                }
                // Reached only for tags no case handled. The value is skipped so that unknown
                // fields do not break parsing.
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Field 4. Starts as an empty list. Encode reads Count and Decode calls Clear on it
        /// without a null check, so it must not be set to null. Decode clears whatever list the
        /// property currently holds, including one the caller supplied.
        /// </summary>
        public List<int> stageSns
        {
            get;
            set;
        } = new List<int>();


        /// <summary>
        /// Field 5. Entries decoded from the stream are never null here, but entries added by
        /// callers may be.
        /// </summary>
        public List<DStagePoint> stageRecords
        {
            get;
            set;
        } = new List<DStagePoint>();


        /// <summary>
        /// Field 6, as nested DMonthReward records.
        /// </summary>
        public List<DMonthReward> reward
        {
            get;
            set;
        } = new List<DMonthReward>();


        /// <summary>
        /// Field 10. Decode accepts both packed and unpacked input for it.
        /// </summary>
        public List<int> rewardRecord
        {
            get;
            set;
        } = new List<int>();


        /// <summary>
        /// Field 11.
        /// </summary>
        public List<int> heroRecord
        {
            get;
            set;
        } = new List<int>();


        /// <summary>
        /// Field 13.
        /// </summary>
        public List<int> takedBoxId
        {
            get;
            set;
        } = new List<int>();


        /// <summary>
        /// Field 14, as nested DHeroRecord entries.
        /// </summary>
        public List<DHeroRecord> heroRecordCount
        {
            get;
            set;
        } = new List<DHeroRecord>();

    }
    /// <summary>
    /// Has levelId and activitySN (fields 1–2, always written), a roundInfo list (field 3) and
    /// eleven optional ints on fields 4 to 14. Each optional int is written only when nonzero. It
    /// does not override MessageID.
    /// </summary>
    public class DStageLevelActivityBattle : MessageBase
    {
        /// <summary>
        /// Field 1, tag 8.
        /// </summary>
        public int levelId
        {
            get;
            set;
        }
        /// <summary>
        /// Field 2, tag 16.
        /// </summary>
        public int activitySN
        {
            get;
            set;
        }

        /// <summary>
        /// Has-flag for itemAmount. The setter raises it and ResetitemAmount lowers it without
        /// touching the value.
        /// </summary>
        private bool has__pbn__itemAmount;
        private int __pbn__itemAmount;
        /// <summary>
        /// Field 4, tag 32 = 4&lt;&lt;3 | 0.
        /// </summary>
        public int itemAmount
        {
            get
            {
                return this.__pbn__itemAmount;
            }
            set
            {
                this.has__pbn__itemAmount = true;
                this.__pbn__itemAmount = value;
            }
        }

        /// <summary>
        /// Reports whether itemAmount has been assigned, including by Decode. Encode ignores it.
        /// </summary>
        public bool itemAmountSpecified
        {
            get
            {
                return this.has__pbn__itemAmount;
            }
        }
        public void ResetitemAmount()
        {
            this.has__pbn__itemAmount = false;
        }

        private bool has__pbn__item1Amount;
        private int __pbn__item1Amount;
        /// <summary>
        /// Field 5, tag 40. Same has-flag pattern.
        /// </summary>
        public int item1Amount
        {
            get
            {
                return this.__pbn__item1Amount;
            }
            set
            {
                this.has__pbn__item1Amount = true;
                this.__pbn__item1Amount = value;
            }
        }

        public bool item1AmountSpecified
        {
            get
            {
                return this.has__pbn__item1Amount;
            }
        }
        public void Resetitem1Amount()
        {
            this.has__pbn__item1Amount = false;
        }

        private bool has__pbn__item2Amount;
        private int __pbn__item2Amount;
        /// <summary>
        /// Field 6, tag 48.
        /// </summary>
        public int item2Amount
        {
            get
            {
                return this.__pbn__item2Amount;
            }
            set
            {
                this.has__pbn__item2Amount = true;
                this.__pbn__item2Amount = value;
            }
        }

        public bool item2AmountSpecified
        {
            get
            {
                return this.has__pbn__item2Amount;
            }
        }
        public void Resetitem2Amount()
        {
            this.has__pbn__item2Amount = false;
        }

        private bool has__pbn__heroAmount;
        private int __pbn__heroAmount;
        /// <summary>
        /// Field 7, tag 56.
        /// </summary>
        public int heroAmount
        {
            get
            {
                return this.__pbn__heroAmount;
            }
            set
            {
                this.has__pbn__heroAmount = true;
                this.__pbn__heroAmount = value;
            }
        }

        public bool heroAmountSpecified
        {
            get
            {
                return this.has__pbn__heroAmount;
            }
        }
        public void ResetheroAmount()
        {
            this.has__pbn__heroAmount = false;
        }

        private bool has__pbn__foodReward;
        private int __pbn__foodReward;
        /// <summary>
        /// Field 8, tag 64.
        /// </summary>
        public int foodReward
        {
            get
            {
                return this.__pbn__foodReward;
            }
            set
            {
                this.has__pbn__foodReward = true;
                this.__pbn__foodReward = value;
            }
        }

        public bool foodRewardSpecified
        {
            get
            {
                return this.has__pbn__foodReward;
            }
        }
        public void ResetfoodReward()
        {
            this.has__pbn__foodReward = false;
        }

        private bool has__pbn__ironReward;
        private int __pbn__ironReward;
        /// <summary>
        /// Field 9, tag 72.
        /// </summary>
        public int ironReward
        {
            get
            {
                return this.__pbn__ironReward;
            }
            set
            {
                this.has__pbn__ironReward = true;
                this.__pbn__ironReward = value;
            }
        }

        public bool ironRewardSpecified
        {
            get
            {
                return this.has__pbn__ironReward;
            }
        }
        public void ResetironReward()
        {
            this.has__pbn__ironReward = false;
        }

        private bool has__pbn__recruitReward;
        private int __pbn__recruitReward;
        /// <summary>
        /// Field 10, tag 80.
        /// </summary>
        public int recruitReward
        {
            get
            {
                return this.__pbn__recruitReward;
            }
            set
            {
                this.has__pbn__recruitReward = true;
                this.__pbn__recruitReward = value;
            }
        }

        public bool recruitRewardSpecified
        {
            get
            {
                return this.has__pbn__recruitReward;
            }
        }
        public void ResetrecruitReward()
        {
            this.has__pbn__recruitReward = false;
        }

        private bool has__pbn__diamondReward;
        private int __pbn__diamondReward;
        /// <summary>
        /// Field 11, tag 88.
        /// </summary>
        public int diamondReward
        {
            get
            {
                return this.__pbn__diamondReward;
            }
            set
            {
                this.has__pbn__diamondReward = true;
                this.__pbn__diamondReward = value;
            }
        }

        public bool diamondRewardSpecified
        {
            get
            {
                return this.has__pbn__diamondReward;
            }
        }
        public void ResetdiamondReward()
        {
            this.has__pbn__diamondReward = false;
        }

        private bool has__pbn__expReward;
        private int __pbn__expReward;
        /// <summary>
        /// Field 12, tag 96.
        /// </summary>
        public int expReward
        {
            get
            {
                return this.__pbn__expReward;
            }
            set
            {
                this.has__pbn__expReward = true;
                this.__pbn__expReward = value;
            }
        }

        public bool expRewardSpecified
        {
            get
            {
                return this.has__pbn__expReward;
            }
        }
        public void ResetexpReward()
        {
            this.has__pbn__expReward = false;
        }

        private bool has__pbn__troopAmount;
        private int __pbn__troopAmount;
        /// <summary>
        /// Field 13, tag 104.
        /// </summary>
        public int troopAmount
        {
            get
            {
                return this.__pbn__troopAmount;
            }
            set
            {
                this.has__pbn__troopAmount = true;
                this.__pbn__troopAmount = value;
            }
        }

        public bool troopAmountSpecified
        {
            get
            {
                return this.has__pbn__troopAmount;
            }
        }
        public void ResettroopAmount()
        {
            this.has__pbn__troopAmount = false;
        }

        private bool has__pbn__oreAmount;
        private int __pbn__oreAmount;
        /// <summary>
        /// Field 14, tag 112 = 14&lt;&lt;3 | 0. This is the highest field in this message.
        /// </summary>
        public int oreAmount
        {
            get
            {
                return this.__pbn__oreAmount;
            }
            set
            {
                this.has__pbn__oreAmount = true;
                this.__pbn__oreAmount = value;
            }
        }

        public bool oreAmountSpecified
        {
            get
            {
                return this.has__pbn__oreAmount;
            }
        }
        public void ResetoreAmount()
        {
            this.has__pbn__oreAmount = false;
        }

        /// <summary>
        /// Writes fields 1 and 2 unconditionally, then one nested block per roundInfo element, then
        /// each optional int that is nonzero, in field order.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.levelId);
            writer.WriteTag(16);
            writer.WriteInt32(this.activitySN);
            // 26 = 3<<3 | 2. Every element gets its own tag, and a null element gives an empty
            // block.
            for (int i = 0; i < this.roundInfo.Count; i++)
            {
                writer.WriteTag(26);
                // Per-iteration local, so each callback encodes its own element rather than a
                // shared loop index.
                DBattleRoundInfo itor = this.roundInfo[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            // A zero amount is left out of the stream even if it was explicitly set.
            if (this.itemAmount != 0)
            {
                writer.WriteTag(32);
                writer.WriteInt32(this.itemAmount);
            }
            if (this.item1Amount != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.item1Amount);
            }
            if (this.item2Amount != 0)
            {
                writer.WriteTag(48);
                writer.WriteInt32(this.item2Amount);
            }
            if (this.heroAmount != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt32(this.heroAmount);
            }
            if (this.foodReward != 0)
            {
                writer.WriteTag(64);
                writer.WriteInt32(this.foodReward);
            }
            if (this.ironReward != 0)
            {
                writer.WriteTag(72);
                writer.WriteInt32(this.ironReward);
            }
            if (this.recruitReward != 0)
            {
                writer.WriteTag(80);
                writer.WriteInt32(this.recruitReward);
            }
            if (this.diamondReward != 0)
            {
                writer.WriteTag(88);
                writer.WriteInt32(this.diamondReward);
            }
            if (this.expReward != 0)
            {
                writer.WriteTag(96);
                writer.WriteInt32(this.expReward);
            }
            if (this.troopAmount != 0)
            {
                writer.WriteTag(104);
                writer.WriteInt32(this.troopAmount);
            }
            if (this.oreAmount != 0)
            {
                writer.WriteTag(112);
                writer.WriteInt32(this.oreAmount);
            }
        }

        /// <summary>
        /// Resets only levelId, activitySN and roundInfo. The eleven optional ints keep their
        /// earlier values and flags unless their tags appear.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.levelId = 0;
            this.activitySN = 0;
            this.roundInfo.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                case 8u:
                    this.levelId = reader.ReadInt32();
                    continue;
                case 16u:
                    this.activitySN = reader.ReadInt32();
                    continue;
                // Builds one DBattleRoundInfo per tag 26 and appends it after the callback fills
                // it.
                case 26u:
                {
                    DBattleRoundInfo dBattleRoundInfo = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        dBattleRoundInfo = new DBattleRoundInfo();
                        dBattleRoundInfo.Decode(msgr);
                    });
                    this.roundInfo.Add(dBattleRoundInfo);
                    continue;
                }
                // Each optional case assigns through its setter, so the matching Specified flag
                // becomes true.
                case 32u:
                    this.itemAmount = reader.ReadInt32();
                    continue;
                case 40u:
                    this.item1Amount = reader.ReadInt32();
                    continue;
                case 48u:
                    this.item2Amount = reader.ReadInt32();
                    continue;
                case 56u:
                    this.heroAmount = reader.ReadInt32();
                    continue;
                case 64u:
                    this.foodReward = reader.ReadInt32();
                    continue;
                case 72u:
                    this.ironReward = reader.ReadInt32();
                    continue;
                case 80u:
                    this.recruitReward = reader.ReadInt32();
                    continue;
                case 88u:
                    this.diamondReward = reader.ReadInt32();
                    continue;
                case 96u:
                    this.expReward = reader.ReadInt32();
                    continue;
                case 104u:
                    this.troopAmount = reader.ReadInt32();
                    continue;
                case 112u:
                    this.oreAmount = reader.ReadInt32();
                    continue;
                }
                // Skips any tag outside 8–112.
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Field 3. Must stay non-null, since Encode and Decode use it directly.
        /// </summary>
        public List<DBattleRoundInfo> roundInfo
        {
            get;
            set;
        } = new List<DBattleRoundInfo>();

    }
    /// <summary>
    /// Holds two int fields, levelId (field 1) and point (field 2). Both are always written, even
    /// when zero.
    /// </summary>
    public class DStagePoint : MessageBase
    {
        public int levelId
        {
            get;
            set;
        }
        public int point
        {
            get;
            set;
        }

        /// <summary>
        /// 8 = 1&lt;&lt;3 | 0 and 16 = 2&lt;&lt;3 | 0, both varints.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.levelId);
            writer.WriteTag(16);
            writer.WriteInt32(this.point);
        }

        /// <summary>
        /// Resets both fields first, so a missing tag decodes as 0 rather than keeping an older
        /// value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.levelId = 0;
            this.point = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.levelId = reader.ReadInt32();
                        continue;
                    case 16u:
                        this.point = reader.ReadInt32();
                        continue;
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Holds eight int fields on field numbers 1 to 8 (tags 8, 16, …, 64), with no optional
    /// handling.
    /// </summary>
    public class DMonthReward : MessageBase
    {
        public int sn
        {
            get;
            set;
        }
        public int rewardGroup
        {
            get;
            set;
        }
        public int difficultyType
        {
            get;
            set;
        }
        public int rewardType
        {
            get;
            set;
        }
        public int rankMax
        {
            get;
            set;
        }
        public int rankMin
        {
            get;
            set;
        }
        public int dropId
        {
            get;
            set;
        }
        public int specialStage
        {
            get;
            set;
        }

        /// <summary>
        /// Writes all eight fields unconditionally, so zeros are sent explicitly. Each tag is the
        /// field number times 8.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.sn);
            writer.WriteTag(16);
            writer.WriteInt32(this.rewardGroup);
            writer.WriteTag(24);
            writer.WriteInt32(this.difficultyType);
            writer.WriteTag(32);
            writer.WriteInt32(this.rewardType);
            writer.WriteTag(40);
            writer.WriteInt32(this.rankMax);
            writer.WriteTag(48);
            writer.WriteInt32(this.rankMin);
            writer.WriteTag(56);
            writer.WriteInt32(this.dropId);
            writer.WriteTag(64);
            writer.WriteInt32(this.specialStage);
        }

        /// <summary>
        /// Zeroes every field before reading, so an absent field reads as 0.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.sn = 0;
            this.rewardGroup = 0;
            this.difficultyType = 0;
            this.rewardType = 0;
            this.rankMax = 0;
            this.rankMin = 0;
            this.dropId = 0;
            this.specialStage = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        this.sn = reader.ReadInt32();
                        continue;
                    case 16u:
                        this.rewardGroup = reader.ReadInt32();
                        continue;
                    case 24u:
                        this.difficultyType = reader.ReadInt32();
                        continue;
                    case 32u:
                        this.rewardType = reader.ReadInt32();
                        continue;
                    case 40u:
                        this.rankMax = reader.ReadInt32();
                        continue;
                    case 48u:
                        this.rankMin = reader.ReadInt32();
                        continue;
                    case 56u:
                        this.dropId = reader.ReadInt32();
                        continue;
                    case 64u:
                        this.specialStage = reader.ReadInt32();
                        continue;
                }
                // Unknown tags are skipped, so extra fields from the sender are ignored.
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Carries a list of DActivityBarrierInfo as repeated field 1.
    /// </summary>
    public class SCActivityBarrierInit : MessageBase
    {
        /// <summary>
        /// Returns a fixed constant for this message type.
        /// </summary>
        public override int MessageID
        {
            get
            {
                return 2601;
            }
        }

        /// <summary>
        /// Field 1. Encode and Decode assume it is non-null.
        /// </summary>
        public List<DActivityBarrierInfo> infos
        {
            get;
            set;
        } = new List<DActivityBarrierInfo>();


        /// <summary>
        /// One tag 10 (1&lt;&lt;3 | 2) per element. An empty list encodes to nothing at all.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            for (int i = 0; i < this.infos.Count; i++)
            {
                writer.WriteTag(10);
                DActivityBarrierInfo itor = this.infos[i];
                writer.WriteMessage(delegate(CodedOutputStream msrw)
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        /// <summary>
        /// Clears the list, then adds one freshly decoded DActivityBarrierInfo for every tag 10.
        /// With a single known field, an if/else replaces the switch.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.infos.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 10u)
                {
                    DActivityBarrierInfo val = null;
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        val = new DActivityBarrierInfo();
                        val.Decode(msgr);
                    });
                    this.infos.Add(val);
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Wraps a single DActivityBarrierInfo as field 1.
    /// </summary>
    public class SCActivityBarrierAdd : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 2602;
            }
        }

        /// <summary>
        /// Field 1. May be null; Encode then writes the tag with an empty nested block.
        /// </summary>
        public DActivityBarrierInfo barrierInfos
        {
            get;
            set;
        }

        /// <summary>
        /// The tag is written unconditionally, before the null check inside the callback.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(10);
            writer.WriteMessage(delegate(CodedOutputStream msrw)
            {
                if (this.barrierInfos != null)
                {
                    this.barrierInfos.Encode(msrw);
                }
            });
        }

        /// <summary>
        /// Starts from null, so the property stays null when tag 10 is absent. Repeated tags
        /// replace earlier values.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.barrierInfos = null;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 10u)
                {
                    reader.ReadMessage(delegate(CodedInputStream msgr)
                    {
                        this.barrierInfos = new DActivityBarrierInfo();
                        this.barrierInfos.Decode(msgr);
                    });
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Carries a single activitySN on field 1.
    /// </summary>
    public class SCActivityBarrierDel : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 2603;
            }
        }

        public int activitySN
        {
            get;
            set;
        }

        /// <summary>
        /// Always writes tag 8 and the value, including 0.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.activitySN);
        }

        /// <summary>
        /// Resets activitySN to 0, so a missing field decodes as 0.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.activitySN = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 8u)
                {
                    this.activitySN = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Has the same fields and byte layout as SCActivityBarrierDel. The two differ only in
    /// MessageID.
    /// </summary>
    public class CSClearActivityNewStatus : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 2604;
            }
        }

        public int activitySN
        {
            get;
            set;
        }

        /// <summary>
        /// Always writes tag 8 = 1&lt;&lt;3 | 0 followed by activitySN.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.activitySN);
        }

        public override void Decode(CodedInputStream reader)
        {
            this.activitySN = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                if (tag == 8u)
                {
                    this.activitySN = reader.ReadInt32();
                }
                else
                {
                    reader.SkipLastField();
                }
            }
        }
    }
    /// <summary>
    /// Carries result (field 1), activitySN (field 2) and an optional errorCode (field 3).
    /// </summary>
    public class SCClearActivityNewStatus : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 2605;
            }
        }

        public bool result
        {
            get;
            set;
        }
        public int activitySN
        {
            get;
            set;
        }

        /// <summary>
        /// Has-flag for errorCode, raised by the setter, including during Decode.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        /// <summary>
        /// Field 3. The getter returns 0 until a value is assigned.
        /// </summary>
        public int errorCode
        {
            get
            {
                return this.__pbn__errorCode;
            }
            set
            {
                this.has__pbn__errorCode = true;
                this.__pbn__errorCode = value;
            }
        }

        /// <summary>
        /// True once errorCode has been assigned since construction or the last ReseterrorCode.
        /// </summary>
        public bool errorCodeSpecified
        {
            get
            {
                return this.has__pbn__errorCode;
            }
        }
        /// <summary>
        /// Clears only the flag. The stored number stays and is still encoded if it is nonzero.
        /// </summary>
        public void ReseterrorCode()
        {
            this.has__pbn__errorCode = false;
        }

        /// <summary>
        /// result and activitySN are always written. errorCode is written only when nonzero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.result);
            writer.WriteTag(16);
            writer.WriteInt32(this.activitySN);
            // Checks the value, not errorCodeSpecified, so an explicit 0 is not sent.
            if (this.errorCode != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(this.errorCode);
            }
        }

        /// <summary>
        /// Resets result and activitySN but not errorCode. A reused instance keeps its earlier
        /// errorCode and flag unless tag 24 arrives.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.result = false;
            this.activitySN = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                case 8u:
                    this.result = reader.ReadBool();
                    continue;
                case 16u:
                    this.activitySN = reader.ReadInt32();
                    continue;
                case 24u:
                    this.errorCode = reader.ReadInt32();
                    continue;
                }
                reader.SkipLastField();
            }
        }
    }
    /// <summary>
    /// Holds four always-written ints (teamId, activitySN, difficultType, levelSN on fields 1–4)
    /// and an optional ident on field 5.
    /// </summary>
    public class CSStageLevelActivityBattle : MessageBase
    {
        public override int MessageID
        {
            get
            {
                return 2606;
            }
        }

        public int teamId
        {
            get;
            set;
        }
        public int activitySN
        {
            get;
            set;
        }
        public int difficultType
        {
            get;
            set;
        }
        public int levelSN
        {
            get;
            set;
        }

        /// <summary>
        /// Has-flag for ident. Only the setter raises it.
        /// </summary>
        private bool has__pbn__ident;
        private int __pbn__ident;
        /// <summary>
        /// Field 5, tag 40 = 5&lt;&lt;3 | 0.
        /// </summary>
        public int ident
        {
            get
            {
                return this.__pbn__ident;
            }
            set
            {
                this.has__pbn__ident = true;
                this.__pbn__ident = value;
            }
        }

        /// <summary>
        /// Reports whether ident has been assigned. Encode does not consult it.
        /// </summary>
        public bool identSpecified
        {
            get
            {
                return this.has__pbn__ident;
            }
        }
        /// <summary>
        /// Clears only the flag. The stored ident is kept.
        /// </summary>
        public void Resetident()
        {
            this.has__pbn__ident = false;
        }

        /// <summary>
        /// Writes fields 1 to 4 unconditionally, then ident only when nonzero.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.teamId);
            writer.WriteTag(16);
            writer.WriteInt32(this.activitySN);
            writer.WriteTag(24);
            writer.WriteInt32(this.difficultType);
            writer.WriteTag(32);
            writer.WriteInt32(this.levelSN);
            // An ident of 0 is omitted even when it has been set explicitly.
            if (this.ident != 0)
            {
                writer.WriteTag(40);
                writer.WriteInt32(this.ident);
            }
        }

        /// <summary>
        /// Resets fields 1 to 4 but not ident, so an earlier ident survives when tag 40 is absent.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            this.teamId = 0;
            this.activitySN = 0;
            this.difficultType = 0;
            this.levelSN = 0;
            uint tag;
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                case 8u:
                    this.teamId = reader.ReadInt32();
                    continue;
                case 16u:
                    this.activitySN = reader.ReadInt32();
                    continue;
                case 24u:
                    this.difficultType = reader.ReadInt32();
                    continue;
                case 32u:
                    this.levelSN = reader.ReadInt32();
                    continue;
                case 40u:
                    this.ident = reader.ReadInt32();
                    continue;
                }
                // Tags other than 8–40 are skipped.
                reader.SkipLastField();
            }
        }
    }
}
