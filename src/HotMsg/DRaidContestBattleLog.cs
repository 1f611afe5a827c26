/*
 * Describes one battle log entry as a nested message, which the log update message lists. Encode
 * writes every field in field order 1 to 10, except avatarInfo, which it leaves out when zero.
 * Decode first resets every property to its default, then fills fields from whichever tags arrive.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DRaidContestBattleLog : MessageBase
    {
        public int id
        {
            get;
            set;
        }
        public int type
        {
            get;
            set;
        }
        public bool isAttacker
        {
            get;
            set;
        }
        public bool isWin
        {
            get;
            set;
        }
        public long targetId
        {
            get;
            set;
        }
        public string targetName
        {
            get;
            set;
        }
        public int imageId
        {
            get;
            set;
        }
        /// <summary>
        /// avatarInfo is the only optional field here, and Decode resets it. On a reused
        /// instance it reads as zero and unspecified when the field is absent.
        /// </summary>
        bool has__pbn__avatarInfo;
        long __pbn__avatarInfo;
        public long avatarInfo
        {
            get
            {
                return __pbn__avatarInfo;
            }

            set
            {
                has__pbn__avatarInfo = true;
                __pbn__avatarInfo = value;
            }
        }
        public bool avatarInfoSpecified
        {
            get
            {
                return has__pbn__avatarInfo;
            }
        }
        public void ResetavatarInfo()
        {
            has__pbn__avatarInfo = false;
        }
        public long createTime
        {
            get;
            set;
        }
        public int addScore
        {
            get;
            set;
        }
        public override void Encode(CodedOutputStream writer)
        { 
			// Every field but avatarInfo is written even at its default, so a reader always gets
			// tags 8 to 56 and 72 to 80.
			writer.WriteTag(8);
			writer.WriteInt32(id);
			writer.WriteTag(16);
			writer.WriteInt32(type);
			writer.WriteTag(24);
			writer.WriteBool(isAttacker);
			writer.WriteTag(32);
			writer.WriteBool(isWin);
			writer.WriteTag(40);
			writer.WriteInt64(targetId);
			// Tag 50 is field 6 with wire type 2 (length-delimited); a null name is written as an
			// empty string.
			writer.WriteTag(50);
			writer.WriteString((targetName == null) ? "" : targetName);
			writer.WriteTag(56);
			writer.WriteInt32(imageId);
			// A zero avatarInfo is left out. The reader then reads it back as zero.
			if (avatarInfo != 0L)
			{
				writer.WriteTag(64);
				writer.WriteInt64(avatarInfo);
			}
			writer.WriteTag(72);
			writer.WriteInt64(createTime);
			writer.WriteTag(80);
			writer.WriteInt32(addScore);
        }
        public override void Decode(CodedInputStream reader)
        { 
			id = 0;
			type = 0;
			isAttacker = false;
			isWin = false;
			targetId = 0L;
			// Reset to empty rather than null, so targetName stays non-null after a decode that
			// has no tag 50.
			targetName = "";
			imageId = 0;
			createTime = 0L;
			addScore = 0;
			// The backing value is cleared directly and the flag through ResetavatarInfo, because
			// going through the setter would mark the field as specified.
			__pbn__avatarInfo = 0L;
			ResetavatarInfo();
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					id = reader.ReadInt32();
					break;
				case 16:
					type = reader.ReadInt32();
					break;
				case 24:
					isAttacker = reader.ReadBool();
					break;
				case 32:
					isWin = reader.ReadBool();
					break;
				case 40:
					targetId = reader.ReadInt64();
					break;
				case 50:
					targetName = reader.ReadString();
					break;
				case 56:
					imageId = reader.ReadInt32();
					break;
				// Set through the property, so a present tag 64 marks avatarInfo specified, even
				// when its value is 0.
				case 64:
					avatarInfo = reader.ReadInt64();
					break;
				case 72:
					createTime = reader.ReadInt64();
					break;
				case 80:
					addScore = reader.ReadInt32();
					break;
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
