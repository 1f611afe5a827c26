/*
 * Defines three building-related messages, a bonus, a building record and a worker, each turning
 * its properties into protobuf varint fields and back through the Encode and Decode overrides of
 * MessageBase. Plain properties are always written. Properties with a Specified flag are written
 * only when nonzero, and Decode fills them through their setters so the flag reports whether the
 * stream carried them. Each Decode loops over tags until ReadTag returns 0 and skips any tag it
 * does not know.
 */
using Google.Protobuf;

namespace HotMsg
{
    public class DBonus : MessageBase
    {
        /// <summary>
        /// Each optional field pairs a presence flag with its backing value. The setter raises the
        /// flag, and the Reset method clears only the flag, so the getter still returns the old
        /// value.
        /// </summary>
        private bool has__pbn__amountType;
        private int __pbn__amountType;
        private bool has__pbn__amount;
        private int __pbn__amount;
        public int type { get; set; }
        public int amountType
        {
            get => __pbn__amountType;
            set { has__pbn__amountType = true; __pbn__amountType = value; }
        }

        public bool amountTypeSpecified
        {
            get => has__pbn__amountType;
        }
        public void ResetamountType() { has__pbn__amountType = false; }
        public int amount
        {
            get => __pbn__amount;
            set { has__pbn__amount = true; __pbn__amount = value; }
        }

        public bool amountSpecified
        {
            get => has__pbn__amount;
        }
        public void Resetamount() { has__pbn__amount = false; }
        /// <summary>
        /// Tag 8 is field 1 as a varint, so type is written even when it is 0. amountType (tag 16)
        /// and amount (tag 24) are tested by value rather than by their Specified flag, so an
        /// amount explicitly set to 0 is left off the wire and reads back as unspecified.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(type);
            if (amountType != 0)
            {
                writer.WriteTag(16);
                writer.WriteInt32(amountType);
            }
            if (amount != 0)
            {
                writer.WriteTag(24);
                writer.WriteInt32(amount);
            }
        }
        public override void Decode(CodedInputStream reader)
        {
            // Only type is reset here. On a reused instance, amountType and amount keep their
            // earlier value and flag when the stream has no tag 16 or 24.
            type = (int)default;
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            type = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            // Assigning through the property setter marks amountType as specified,
                            // even when the decoded value is 0.
                            amountType = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            amount = reader.ReadInt32();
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

    /// <summary>
    /// Holds five int fields numbered 1 to 5 with varint tags 8 to 40. All of them are written
    /// unconditionally, so a receiver always sees each one.
    /// </summary>
    public class DCommonBuilding : MessageBase
    {
        public int id { get; set; }
        public int buildingId { get; set; }
        public int confId { get; set; }
        public int typeId { get; set; }
        public int status { get; set; }
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(id);
            writer.WriteTag(16);
            writer.WriteInt32(buildingId);
            writer.WriteTag(24);
            writer.WriteInt32(confId);
            writer.WriteTag(32);
            writer.WriteInt32(typeId);
            writer.WriteTag(40);
            writer.WriteInt32(status);
        }
        /// <summary>
        /// All five are zeroed before reading, so a field missing from the stream reads as 0 rather
        /// than a stale value.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            id = (int)default;
            buildingId = (int)default;
            confId = (int)default;
            typeId = (int)default;
            status = (int)default;
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            id = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            buildingId = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            confId = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            typeId = reader.ReadInt32();
                            break;
                        }
                    case 40:
                        {
                            status = reader.ReadInt32();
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

    public class DBuildingWorker : MessageBase
    {
        /// <summary>
        /// Presence flag for the one optional field: the targetBuildingId setter sets it, and only
        /// ResettargetBuildingId clears it.
        /// </summary>
        private bool has__pbn__targetBuildingId;
        private int __pbn__targetBuildingId;
        public int id { get; set; }
        public int status { get; set; }
        public int buildingId { get; set; }
        /// <summary>
        /// The three time fields are 64-bit and travel as int64 varints under tags 32, 40 and 48,
        /// unlike the int32 fields before them.
        /// </summary>
        public long leftTime { get; set; }
        public long lifeTime { get; set; }
        public long leftLifeTime { get; set; }
        public int targetBuildingId
        {
            get => __pbn__targetBuildingId;
            set { has__pbn__targetBuildingId = true; __pbn__targetBuildingId = value; }
        }

        public bool targetBuildingIdSpecified
        {
            get => has__pbn__targetBuildingId;
        }
        public void ResettargetBuildingId() { has__pbn__targetBuildingId = false; }
        /// <summary>
        /// Fields 1 to 6 are always written. targetBuildingId (field 7, tag 56) is written only
        /// when nonzero, so a worker with target 0 round-trips as unspecified.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {

            writer.WriteTag(8);
            writer.WriteInt32(id);
            writer.WriteTag(16);
            writer.WriteInt32(status);
            writer.WriteTag(24);
            writer.WriteInt32(buildingId);
            writer.WriteTag(32);
            writer.WriteInt64(leftTime);
            writer.WriteTag(40);
            writer.WriteInt64(lifeTime);
            writer.WriteTag(48);
            writer.WriteInt64(leftLifeTime);
            if (targetBuildingId != 0)
            {
                writer.WriteTag(56);
                writer.WriteInt32(targetBuildingId);
            }
        }
        /// <summary>
        /// targetBuildingId is not reset with the others, so on a reused instance both its value
        /// and its Specified flag survive when tag 56 is absent.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            id = (int)default;
            status = (int)default;
            buildingId = (int)default;
            leftTime = (long)default;
            lifeTime = (long)default;
            leftLifeTime = (long)default;
            while (reader.ReadTag() is var __tag__ && __tag__ > 0)
            {
                switch (__tag__)
                {
                    case 8:
                        {
                            id = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            status = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            buildingId = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            leftTime = reader.ReadInt64();
                            break;
                        }
                    case 40:
                        {
                            lifeTime = reader.ReadInt64();
                            break;
                        }
                    case 48:
                        {
                            leftLifeTime = reader.ReadInt64();
                            break;
                        }
                    case 56:
                        {
                            // Going through the setter marks targetBuildingId as specified.
                            targetBuildingId = reader.ReadInt32();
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
}
