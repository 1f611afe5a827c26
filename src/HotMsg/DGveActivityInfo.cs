/*
 * Holds one task record with no MessageID override. It is nested as a sub-message in
 * SCGveActivityInfo (humanTask, leagueTasks) and SCGveDeleteLeagueTask. taskSn is always encoded.
 * taskCount, taskEndTime and refreshTime each pair a backing field with a flag, so callers can
 * tell a value that was set from one that was never set.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class DGveActivityInfo : MessageBase
	{
		public int taskSn { get; set; }
		/// <summary>
		/// The setter marks the field specified even when it assigns 0.
		/// </summary>
		public int taskCount
		{
			get { return __pbn__taskCount; }
			set { has__pbn__taskCount = true; __pbn__taskCount = value; }
		} private bool has__pbn__taskCount;
		private int __pbn__taskCount;
		
		
		public bool taskCountSpecified
		{
			get { return has__pbn__taskCount; }
		}
		/// <summary>
		/// Clears only the flag, so the getter still returns the last value assigned.
		/// </summary>
		public void ResettaskCount()
		{
			has__pbn__taskCount = false;
		}
	
		public long taskEndTime
		{
			get { return __pbn__taskEndTime; }
			set { has__pbn__taskEndTime = true; __pbn__taskEndTime = value; }
		} private bool has__pbn__taskEndTime;
		private long __pbn__taskEndTime;
		
		
		public bool taskEndTimeSpecified
		{
			get { return has__pbn__taskEndTime; }
		}
		public void ResettaskEndTime()
		{
			has__pbn__taskEndTime = false;
		}
	
		public long refreshTime
		{
			get { return __pbn__refreshTime; }
			set { has__pbn__refreshTime = true; __pbn__refreshTime = value; }
		} private bool has__pbn__refreshTime;
		private long __pbn__refreshTime;
		
		
		public bool refreshTimeSpecified
		{
			get { return has__pbn__refreshTime; }
		}
		public void ResetrefreshTime()
		{
			has__pbn__refreshTime = false;
		}
	
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.taskSn);
		// Whether an optional field is written depends on its value, not on its Specified flag. A
		// taskCount set to 0 is left off the wire, and the reader then sees it as unspecified.
		if (this.taskCount != default(int)) {
			writer.WriteTag(16);
			writer.WriteInt32(this.taskCount);
		}
		if (this.taskEndTime != default(long)) {
			// Tag 24 is field 3 as a varint, written as a 64-bit value.
			writer.WriteTag(24);
			writer.WriteInt64(this.taskEndTime);
		}
		if (this.refreshTime != default(long)) {
			writer.WriteTag(32);
			writer.WriteInt64(this.refreshTime);
		}
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.taskSn = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.taskSn = reader.ReadInt32();
						break;
					case 16:
						// Assigning through the property also sets the specified flag for fields
						// that arrive.
						this.taskCount = reader.ReadInt32();
						break;
					case 24:
						this.taskEndTime = reader.ReadInt64();
						break;
					case 32:
						this.refreshTime = reader.ReadInt64();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
