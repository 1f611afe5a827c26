/*
 * Holds the full activity state for message ID 2750 across protobuf fields 1 to 12. These are
 * scalars, a repeated int list, one nested task record, a repeated list of task records, and four
 * optional values. Encode always writes the non-optional scalars and the packed list. It writes
 * optional values only when they are nonzero or true, and the nested record only when non-null.
 * Decode clears both lists and resets the required scalars, then fills fields in whatever order
 * tags arrive, appending repeated entries.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using HotMsg;

namespace HotMsg
{
	public class SCGveActivityInfo : MessageBase
	{
		public override int MessageID {
			get {
				return 2750;
			}
		}
		
		public int activitySn { get; set; }
		public int gveStatus { get; set; }
		public long statusEndTime { get; set; }
		public int humanScore { get; set; }
		/// <summary>
		/// Field 5 is encoded packed under tag 42. Decode accepts it either packed or one element
		/// per tag 40.
		/// </summary>
		public List<int> humanRewards { get; set; } = new List<int>();
		/// <summary>
		/// Field 6 is written only when non-null. On decode, each occurrence replaces the instance
		/// with a new DGveActivityInfo.
		/// </summary>
		public DGveActivityInfo humanTask { get; set; }
		/// <summary>
		/// Optional field 7. The setter sets the specified flag even for 0, and ResethumanEnergy
		/// clears only the flag.
		/// </summary>
		public int humanEnergy
		{
			get { return __pbn__humanEnergy; }
			set { has__pbn__humanEnergy = true; __pbn__humanEnergy = value; }
		} private bool has__pbn__humanEnergy;
		private int __pbn__humanEnergy;
		
		
		public bool humanEnergySpecified
		{
			get { return has__pbn__humanEnergy; }
		}
		public void ResethumanEnergy()
		{
			has__pbn__humanEnergy = false;
		}
	
		public List<DGveActivityInfo> leagueTasks { get; set; } = new List<DGveActivityInfo>();
		public int leagueScore { get; set; }
		public int errorCode
		{
			get { return __pbn__errorCode; }
			set { has__pbn__errorCode = true; __pbn__errorCode = value; }
		} private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		
		
		public bool errorCodeSpecified
		{
			get { return has__pbn__errorCode; }
		}
		public void ReseterrorCode()
		{
			has__pbn__errorCode = false;
		}
	
		public int lastGveLevel
		{
			get { return __pbn__lastGveLevel; }
			set { has__pbn__lastGveLevel = true; __pbn__lastGveLevel = value; }
		} private bool has__pbn__lastGveLevel;
		private int __pbn__lastGveLevel;
		
		
		public bool lastGveLevelSpecified
		{
			get { return has__pbn__lastGveLevel; }
		}
		public void ResetlastGveLevel()
		{
			has__pbn__lastGveLevel = false;
		}
	
		/// <summary>
		/// Uses a single int for value and presence: -1 means unspecified, 0 false, 1 true.
		/// Assigning false therefore marks the field specified.
		/// </summary>
		public bool leagueScoreReward
		{
    			get  { return this.__pbn__leagueScoreReward == 1; }
    			set  { this.__pbn__leagueScoreReward = value ? 1 : 0; }
		}
		public bool leagueScoreRewardSpecified
		{
    			get  { return this.__pbn__leagueScoreReward != -1; }
    		}
		public void ResetleagueScoreReward()
		{
    			// The field initializer also starts at -1, so a new instance reports
    			// leagueScoreReward as false and unspecified.
    			this.__pbn__leagueScoreReward = -1;
		} private int __pbn__leagueScoreReward = -1;
		
		public override void Encode(CodedOutputStream writer)
        	{
        		writer.WriteTag(8);
		writer.WriteInt32(this.activitySn);
		writer.WriteTag(16);
		writer.WriteInt32(this.gveStatus);
		writer.WriteTag(24);
		writer.WriteInt64(this.statusEndTime);
		writer.WriteTag(32);
		writer.WriteInt32(this.humanScore);
		// Tag 42 is (5 << 3) | 2, the packed form. It is written even when humanRewards is empty,
		// with nothing inside.
		writer.WriteTag(42);
		writer.WriteRepeated(listw =>
		{
			for(int __i_ = 0; __i_ < this.humanRewards.Count; ++__i_)
			{
				var  itor = this.humanRewards[__i_];
				listw.WriteInt32(itor);
			}
		});
		// Field 6 is omitted when humanTask is null. The inner check only guards the callback.
		if (this.humanTask != null) {
			writer.WriteTag(50);
			writer.WriteMessage(msrw =>
    			{
        			if (this.humanTask != null)
        			{
            				this.humanTask.Encode(msrw);
        			}
			});
		}
		// humanEnergy is written only when nonzero, whatever its specified flag says.
		if (this.humanEnergy != default(int)) {
			writer.WriteTag(56);
			writer.WriteInt32(this.humanEnergy);
		}
		// Each league task gets its own tag 66, which is (8 << 3) | 2. A null entry still gets the
		// tag but no encoded content.
		for(int __i_ = 0; __i_ < this.leagueTasks.Count; ++__i_)
		{
			var  itor = this.leagueTasks[__i_];
			writer.WriteTag(66);
			writer.WriteMessage(msrw =>
			{
    				if (itor != null)
    				{
        				itor.Encode(msrw);
    				}
			});
		}
		writer.WriteTag(72);
		writer.WriteInt32(this.leagueScore);
		if (this.errorCode != default(int)) {
			writer.WriteTag(80);
			writer.WriteInt32(this.errorCode);
		}
		if (this.lastGveLevel != default(int)) {
			writer.WriteTag(88);
			writer.WriteInt32(this.lastGveLevel);
		}
		// Only true is written as tag 96, which is (12 << 3) | 0. A false value is not sent, so
		// the receiver sees it as unspecified.
		if (this.leagueScoreReward) {
			writer.WriteTag(96);
			writer.WriteBool(this.leagueScoreReward);
		}
        	}
        	
        	public override void Decode(CodedInputStream reader)
		{
            	this.activitySn = default(int);
			this.gveStatus = default(int);
			this.statusEndTime = default(long);
			this.humanScore = default(int);
			// Both lists are cleared so that reusing the instance doesn't accumulate entries.
			// humanRewards may then be filled from both tag 40 and tag 42 in the same input.
			this.humanRewards.Clear();
			this.leagueTasks.Clear();
			this.leagueScore = default(int);
			uint t;
			while((t = reader.ReadTag()) != 0)
			{
                   		switch(t)
                   		{
                       
					case 8:
						this.activitySn = reader.ReadInt32();
						break;
					case 16:
						this.gveStatus = reader.ReadInt32();
						break;
					case 24:
						this.statusEndTime = reader.ReadInt64();
						break;
					case 32:
						this.humanScore = reader.ReadInt32();
						break;
					// Tag 40 is field 5 with varint wire type, the unpacked form, and its values
					// are appended to the same list as the packed form.
					case 40:
						reader.ReadRepeatedUnPacked(40, listr=>
						{
							var vlist = listr.ReadInt32();
							this.humanRewards.Add(vlist);
						});
						break;
					// Tag 42 is the packed form: one length-delimited run of varints, each
					// appended in order.
					case 42:
						reader.ReadRepeated(listr =>
						{
							var vlist = listr.ReadInt32();
							this.humanRewards.Add(vlist);
						});
						break;
					case 50:
						reader.ReadMessage(msgr =>
						{
							this.humanTask = new DGveActivityInfo();
        						this.humanTask.Decode(msgr);
						});
						break;
					case 56:
						this.humanEnergy = reader.ReadInt32();
						break;
					// Tag 66 entries are appended in arrival order, so the list keeps the sender's
					// order.
					case 66:
						reader.ReadMessage(msgr =>
						{
							var vlist = new DGveActivityInfo();
        						vlist.Decode(msgr);
							this.leagueTasks.Add(vlist);
						});
						break;
					case 72:
						this.leagueScore = reader.ReadInt32();
						break;
					case 80:
						this.errorCode = reader.ReadInt32();
						break;
					case 88:
						this.lastGveLevel = reader.ReadInt32();
						break;
					case 96:
						// Assigning through the property stores 1 or 0, which also marks the field
						// specified.
						this.leagueScoreReward = reader.ReadBool();
						break;
                       			default:
                           			reader.SkipLastField();
                           			break;
                   		}
			}
		}
		
		
	} 
}
