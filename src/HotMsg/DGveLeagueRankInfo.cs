/*
 * Holds one member row of a league ranking. Five values are always encoded: id, level, name, task
 * count and score. imageId, avatarInfo and medal are optional, each with a backing field and a
 * specified flag set by its setter. Rows are nested inside SCGevLeagueRankInfo.rankInfos. Encode
 * writes an optional field only when its value is nonzero, so the flags don't affect what goes on
 * the wire.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class DGveLeagueRankInfo : MessageBase
	{
		public long humanId { get; set; }
		public int level { get; set; }
		public string name { get; set; }
		public int taskCount { get; set; }
		public int score { get; set; }
		/// <summary>
		/// Tracks presence separately: imageIdSpecified turns true on any assignment, including 0.
		/// </summary>
		public int imageId
		{
			get { return __pbn__imageId; }
			set { has__pbn__imageId = true; __pbn__imageId = value; }
		} private bool has__pbn__imageId;
		private int __pbn__imageId;
		
		
		public bool imageIdSpecified
		{
			get { return has__pbn__imageId; }
		}
		/// <summary>
		/// Only clears the flag, so imageId still returns its previous value until it is assigned
		/// again.
		/// </summary>
		public void ResetimageId()
		{
			has__pbn__imageId = false;
		}
	
		public long avatarInfo
		{
			get { return __pbn__avatarInfo; }
			set { has__pbn__avatarInfo = true; __pbn__avatarInfo = value; }
		} private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		
		
		public bool avatarInfoSpecified
		{
			get { return has__pbn__avatarInfo; }
		}
		public void ResetavatarInfo()
		{
			has__pbn__avatarInfo = false;
		}
	
		public int medal
		{
			get { return __pbn__medal; }
			set { has__pbn__medal = true; __pbn__medal = value; }
		} private bool has__pbn__medal;
		private int __pbn__medal;
		
		
		public bool medalSpecified
		{
			get { return has__pbn__medal; }
		}
		public void Resetmedal()
		{
			has__pbn__medal = false;
		}
	
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt64(this.humanId);
		writer.WriteTag(16);
		writer.WriteInt32(this.level);
		writer.WriteTag(26);
		// A null name is written as "", so receivers never decode null here.
		writer.WriteString(this.name ?? "");
		writer.WriteTag(32);
		writer.WriteInt32(this.taskCount);
		writer.WriteTag(40);
		writer.WriteInt32(this.score);
		// An imageId set explicitly to 0 is not written, so the receiver decodes it as
		// unspecified.
		if (this.imageId != default(int)) {
			writer.WriteTag(48);
			writer.WriteInt32(this.imageId);
		}
		// Tag 56 is field 7 as a varint. avatarInfo is a 64-bit value, so large ids take up to ten
		// bytes.
		if (this.avatarInfo != default(long)) {
			writer.WriteTag(56);
			writer.WriteInt64(this.avatarInfo);
		}
		if (this.medal != default(int)) {
			writer.WriteTag(64);
			writer.WriteInt32(this.medal);
		}
        	}
        	
        	/// <summary>
        	/// The required fields are reset before reading, so a field missing from the input ends
        	/// up at its default. The optional fields are reset to their defaults and unspecified.
        	/// </summary>
        	public override void Decode(CodedInputStream reader)
		{
            	this.humanId = default(long);
			this.level = default(int);
			this.name = "";
			this.taskCount = default(int);
			this.score = default(int);
			// The backing field is cleared directly, because assigning through imageId would set
			// the specified flag again. Reset then clears the flag.
			this.__pbn__imageId = default(int);
			this.ResetimageId();
			this.__pbn__avatarInfo = default(long);
			this.ResetavatarInfo();
			this.__pbn__medal = default(int);
			this.Resetmedal();
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.humanId = reader.ReadInt64();
						break;
					case 16:
						this.level = reader.ReadInt32();
						break;
					case 26:
						this.name = reader.ReadString();
						break;
					case 32:
						this.taskCount = reader.ReadInt32();
						break;
					case 40:
						this.score = reader.ReadInt32();
						break;
					case 48:
						// A field present in the input is assigned through its property, so
						// imageIdSpecified becomes true even if the value read is 0.
						this.imageId = reader.ReadInt32();
						break;
					case 56:
						this.avatarInfo = reader.ReadInt64();
						break;
					case 64:
						this.medal = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
