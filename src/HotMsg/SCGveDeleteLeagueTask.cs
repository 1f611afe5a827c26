/*
 * Holds the outcome for message ID 2759: result, resultCode and the remaining league tasks, as
 * protobuf fields 1 to 3. CSGveDeleteLeagueTask uses ID 2758. Each DGveActivityInfo is written
 * under its own tag 26 and decoded back in order into leagueTasks.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGveDeleteLeagueTask : MessageBase
	{
		public override int MessageID {
			get {
				return 2759;
			}
		}
		
		public bool result { get; set; }
		public int resultCode { get; set; }
		public List<DGveActivityInfo> leagueTasks { get; set; } = new List<DGveActivityInfo>();
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteBool(this.result);
		writer.WriteTag(16);
		writer.WriteInt32(this.resultCode);
		// Tag 26 is (3 << 3) | 2, repeated once per task. An empty list writes no field 3 at all.
		for(int __i_ = 0; __i_ < this.leagueTasks.Count; ++__i_)
		{
			var  itor = this.leagueTasks[__i_];
			writer.WriteTag(26);
			writer.WriteMessage(msrw =>
			{
    				// A null list entry still emits tag 26, but DGveActivityInfo.Encode is
    				// skipped.
    				if (itor != null)
    				{
        				itor.Encode(msrw);
    				}
			});
		}
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.result = default(bool);
			this.resultCode = default(int);
			// Cleared so that tasks from a previous Decode on the same instance are not kept.
			this.leagueTasks.Clear();
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.result = reader.ReadBool();
						break;
					case 16:
						this.resultCode = reader.ReadInt32();
						break;
					case 26:
						reader.ReadMessage(msgr =>
						{
							// A fresh record is built for each tag-26 frame and appended, so
							// duplicates in the input become duplicate entries.
							var vlist = new DGveActivityInfo();
        						vlist.Decode(msgr);
							this.leagueTasks.Add(vlist);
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
