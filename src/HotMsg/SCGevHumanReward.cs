/*
 * Holds the outcome for message ID 2765: result, resultCode, an optional nested DDropInfo, and
 * rewardSn, as protobuf fields 1 to 4. CSGevHumanReward uses ID 2764. The scalar fields are always
 * written. The nested record is encoded through DDropInfo.Encode inside a field-3 frame and
 * rebuilt through DDropInfo.Decode.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGevHumanReward : MessageBase
	{
		public override int MessageID {
			get {
				return 2765;
			}
		}
		
		public bool result { get; set; }
		public int resultCode { get; set; }
		public DDropInfo dropInfo { get; set; }
		public int rewardSn { get; set; }
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteBool(this.result);
		writer.WriteTag(16);
		writer.WriteInt32(this.resultCode);
		// Field 3 is left out entirely when dropInfo is null, so no tag 26 appears.
		if (this.dropInfo != null) {
			writer.WriteTag(26);
			writer.WriteMessage(msrw =>
    			{
        			// Repeats the outer null check inside the callback, so Encode is never called
        			// on null.
        			if (this.dropInfo != null)
        			{
            				this.dropInfo.Encode(msrw);
        			}
			});
		}
		// rewardSn is written after the nested message, which matches field order 4 following 3.
		writer.WriteTag(32);
		writer.WriteInt32(this.rewardSn);
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.result = default(bool);
			this.resultCode = default(int);
			this.rewardSn = default(int);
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
						// Tag 26 is (3 << 3) | 2, a length-delimited sub-message.
						reader.ReadMessage(msgr =>
						{
							// A new DDropInfo is created for each occurrence of field 3, so a
							// second one replaces the first instead of merging.
							this.dropInfo = new DDropInfo();
        						this.dropInfo.Decode(msgr);
						});
						break;
					case 32:
						this.rewardSn = reader.ReadInt32();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
